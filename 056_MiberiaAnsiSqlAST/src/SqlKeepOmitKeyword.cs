/*
 * Keyword atom for KeepOmitKeyword values, layered on SqlKeyword, which keeps the value as a
 * Keyword kind. Nodes are made by the internal constructors, by the implicit conversion that calls
 * SqlEmit.Instance.KeepOmitKeyword, or by the nested MEF-exported serializer. AstType and
 * NodeIndex give the class-specific constant and index.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlKeepOmitKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486646041L;

        #region Factory methods
    	protected SqlKeepOmitKeyword() : base() { }
        internal SqlKeepOmitKeyword(KeepOmitKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlKeepOmitKeyword(string text, KeepOmitKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        /// <summary>
        /// Example: assigning a KeepOmitKeyword value to a SqlKeepOmitKeyword variable invokes this
        /// operator and yields the emitter's node with default comments.
        /// </summary>
        public static implicit operator SqlKeepOmitKeyword(KeepOmitKeyword kind)
        {
            return SqlEmit.Instance.KeepOmitKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.KeepOmitKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlKeepOmitKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlKeepOmitKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Returns a node whose kind is still the ushort default 0; ctx is unused.
                return new SqlKeepOmitKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
