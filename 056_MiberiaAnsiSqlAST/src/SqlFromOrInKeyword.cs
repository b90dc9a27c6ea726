/*
 * Wraps a FromOrInKeyword in the keyword node type, storing it as a Keyword via SqlKeyword. The
 * implicit conversion lets callers pass the enum where a node is expected, and SqlEmit.Instance
 * does the actual construction. The nested serializer is exported for MEF discovery and creates
 * empty instances keyed by uniqueKey.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlFromOrInKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486645475L;

        #region Factory methods
    	protected SqlFromOrInKeyword() : base() { }
        /// <summary>
        /// The cast to Keyword keeps the numeric value, so the stored kind is the same number as
        /// the FromOrInKeyword value.
        /// </summary>
        internal SqlFromOrInKeyword(FromOrInKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlFromOrInKeyword(string text, FromOrInKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlFromOrInKeyword(FromOrInKeyword kind)
        {
            return SqlEmit.Instance.FromOrInKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.FromOrInKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Each keyword class declares its own copy of this field, so each makes its own
        /// Atom.GetNodeIndex call.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlFromOrInKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlFromOrInKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlFromOrInKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
