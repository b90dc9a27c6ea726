/*
 * Represents a ShowObjectKeyword value as a keyword atom on top of TdKeyword. It is created
 * through the internal constructors or the implicit conversion, and the nested Serializer creates
 * blank instances of it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdShowObjectKeyword : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// This is the Key reported by the nested Serializer, and it differs from the constants of
        /// the other keyword classes in this group.
        /// </summary>
        private const long uniqueKey = 639276723624457114;
        private TdShowObjectKeyword() : base() { }

        internal TdShowObjectKeyword(ShowObjectKeyword kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// Unlike the EmitMetadata overload, this one forwards a text string along with the kind.
        /// Both overloads cast kind to Keyword by numeric value.
        /// </summary>
        internal TdShowObjectKeyword(string text, ShowObjectKeyword kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdShowObjectKeyword(ShowObjectKeyword kind)
        {
            return TdEmit.Instance.ShowObjectKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.ShowObjectKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        /// <summary>
        /// The MEF Export lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdShowObjectKeyword>
        {
            protected override TdShowObjectKeyword CreateObject(SerializerContext ctx)
            {
                return new TdShowObjectKeyword();
            }

            public override long Key { get { return TdShowObjectKeyword.uniqueKey; } }
        }
    }
}
