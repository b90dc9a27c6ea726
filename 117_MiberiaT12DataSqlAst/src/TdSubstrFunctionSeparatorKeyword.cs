/*
 * Represents a FromForKeyword value as a keyword atom on top of TdKeyword. Unlike most of these
 * classes, the enum it wraps does not share the class's name, and its conversion calls
 * TdEmit.Instance.SubstrFunctionSeparatorKeyword. Construction and serialization otherwise follow
 * the same layout as the other keyword atoms here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSubstrFunctionSeparatorKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624457410;
        private TdSubstrFunctionSeparatorKeyword() : base() { }

        /// <summary>
        /// The cast to Keyword is by underlying value, so each FromForKeyword member lands on the
        /// Keyword member with the same number.
        /// </summary>
        internal TdSubstrFunctionSeparatorKeyword(FromForKeyword kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdSubstrFunctionSeparatorKeyword(string text, FromForKeyword kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdSubstrFunctionSeparatorKeyword(FromForKeyword kind)
        {
            return TdEmit.Instance.SubstrFunctionSeparatorKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.SubstrFunctionSeparatorKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdSubstrFunctionSeparatorKeyword>
        {
            protected override TdSubstrFunctionSeparatorKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSubstrFunctionSeparatorKeyword();
            }

            /// <summary>
            /// Returns this class's own constant, which differs from the keys used by the other
            /// keyword serializers shown here.
            /// </summary>
            public override long Key { get { return TdSubstrFunctionSeparatorKeyword.uniqueKey; } }
        }
    }
}
