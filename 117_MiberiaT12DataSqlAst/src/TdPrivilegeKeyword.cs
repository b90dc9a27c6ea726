/*
 * Represents one PrivilegesKeywords value as a keyword atom in the syntax tree, built on
 * TdKeyword. New atoms come from the implicit conversion, which defers to TdEmit.Instance, or from
 * the internal constructors. The nested Serializer produces a blank object under this class's own
 * key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdPrivilegeKeyword : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// The nested Serializer reports this constant as its Key, and each keyword class in this
        /// group carries a different one.
        /// </summary>
        private const long uniqueKey = 639276723624456532;
        private TdPrivilegeKeyword() : base() { }

        /// <summary>
        /// The cast to Keyword keeps kind's underlying number, so each PrivilegesKeywords member
        /// maps to the Keyword member with the same value.
        /// </summary>
        internal TdPrivilegeKeyword(PrivilegesKeywords kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdPrivilegeKeyword(string text, PrivilegesKeywords kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdPrivilegeKeyword(PrivilegesKeywords kind)
        {
            return TdEmit.Instance.PrivilegeKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.PrivilegeKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdPrivilegeKeyword>
        {
            protected override TdPrivilegeKeyword CreateObject(SerializerContext ctx)
            {
                return new TdPrivilegeKeyword();
            }

            public override long Key { get { return TdPrivilegeKeyword.uniqueKey; } }
        }
    }
}
