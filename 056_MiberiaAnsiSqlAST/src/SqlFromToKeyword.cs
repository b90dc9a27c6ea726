/*
 * Keyword atom for FromToKeyword values. Its constructors forward the value, cast to Keyword, to
 * SqlKeyword, and the implicit conversion gets a finished node from the shared SqlEmit instance
 * instead of constructing one directly. AstType returns SqlConstants.FromToKeyword, and NodeIndex
 * returns a per-class index fixed at type initialization.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlFromToKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486645585L;

        #region Factory methods
    	protected SqlFromToKeyword() : base() { }
        internal SqlFromToKeyword(FromToKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        /// <summary>
        /// This overload also forwards the source text and takes AtomMetadata, whereas the one
        /// above takes EmitMetadata and no text.
        /// </summary>
        internal SqlFromToKeyword(string text, FromToKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlFromToKeyword(FromToKeyword kind)
        {
            return SqlEmit.Instance.FromToKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.FromToKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlFromToKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlFromToKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the protected parameterless constructor; the kind field keeps its default
                // until SetKind is called.
                return new SqlFromToKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
