/*
 * Represents a SetRoleValues value as a keyword atom derived from TdKeyword. The internal
 * constructors and the implicit conversion create instances, and AstType and NodeIndex report
 * fixed per-class values. The nested Serializer builds blank instances under its own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSetRoleValuesKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624456969;
        private TdSetRoleValuesKeyword() : base() { }

        /// <summary>
        /// kind is cast to Keyword by number, so a SetRoleValues member becomes whichever Keyword
        /// member shares its underlying value.
        /// </summary>
        internal TdSetRoleValuesKeyword(SetRoleValues kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdSetRoleValuesKeyword(string text, SetRoleValues kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdSetRoleValuesKeyword(SetRoleValues kind)
        {
            return TdEmit.Instance.SetRoleValuesKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.SetRoleValuesKeyword; }
        }

        /// <summary>
        /// Static, so GetNodeIndex runs once for the class rather than once per instance, and
        /// NodeIndex hands back that stored value.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdSetRoleValuesKeyword>
        {
            protected override TdSetRoleValuesKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSetRoleValuesKeyword();
            }

            public override long Key { get { return TdSetRoleValuesKeyword.uniqueKey; } }
        }
    }
}
