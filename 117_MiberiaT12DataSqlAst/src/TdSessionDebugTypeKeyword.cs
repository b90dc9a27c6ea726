/*
 * Represents a SessionDebugType value as a keyword atom on top of TdKeyword. It has the same
 * constructors, conversion and serializer layout as the other keyword atoms here, plus a
 * name-based mapping from SessionDebugType to Keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSessionDebugTypeKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624456675;
        private TdSessionDebugTypeKeyword() : base() { }

        internal TdSessionDebugTypeKeyword(SessionDebugType kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdSessionDebugTypeKeyword(string text, SessionDebugType kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Maps kind to Keyword by member name, not by number as the constructors do: ToString
        /// gives the member name, and TryParse matches it case-sensitively.
        /// </summary>
        public static new Keyword NormalizeKeywordKind(SessionDebugType kind)
        {
            // The bool from TryParse is dropped, so a name with no Keyword match returns
            // default(Keyword), the value 0. An undefined kind prints as digits, and TryParse
            // reads those back as that same number.
            System.Enum.TryParse(kind.ToString(), out Keyword result);
            return result;
        }
        public static implicit operator TdSessionDebugTypeKeyword(SessionDebugType kind)
        {
            return TdEmit.Instance.SessionDebugTypeKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.SessionDebugTypeKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdSessionDebugTypeKeyword>
        {
            protected override TdSessionDebugTypeKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSessionDebugTypeKeyword();
            }

            public override long Key { get { return TdSessionDebugTypeKeyword.uniqueKey; } }
        }
    }
}
