/*
 * Holds a FirstNextKeyword as a SQL keyword atom by casting it to the wider Keyword enum, which
 * SqlKeyword stores as its kind. Nodes come from the internal constructors, from the implicit
 * conversion that calls SqlEmit.Instance, or from the nested serializer. AstType and NodeIndex tag
 * the node with this class's constant and index.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlFirstNextKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486645253L;

        #region Factory methods
    	/// <summary>
    	/// Protected, so subclasses may chain to it; the nested Serializer uses it to create blank
    	/// nodes.
    	/// </summary>
    	protected SqlFirstNextKeyword() : base() { }
        internal SqlFirstNextKeyword(FirstNextKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlFirstNextKeyword(string text, FirstNextKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlFirstNextKeyword(FirstNextKeyword kind)
        {
            return SqlEmit.Instance.FirstNextKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.FirstNextKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlFirstNextKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlFirstNextKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // ctx is unused and no kind is set, so the returned node starts with the default
                // kind value.
                return new SqlFirstNextKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
