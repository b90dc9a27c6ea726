// Added: the Vertica script AST (namespace Miberia.Vt.Script.Ast) is used by the first commit (049's VtsParser)
// but not held by it; written from its caller on the pattern of the Hive and Pg script twins (176, 048). This
// file: the script's tokens.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Vt.Script.Ast
{
    /// <summary>A keyword of the script level.</summary>
    public class VtsKeyword : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639311210000000005L;
        private ushort kind;

        public VtsKeyword(string text, Keyword kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        private VtsKeyword()
        {
        }

        public Keyword Kind => (Keyword)kind;

        public override LanguageServices Services => VtsLanguageServices.Instance;

        protected override int AstType => VtsConstants.Keyword;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Keyword)value).ToString() : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<VtsKeyword>
        {
            public override long Key => uniqueKey;

            protected override VtsKeyword CreateObject(SerializerContext ctx) => new VtsKeyword();
        }
    }

    /// <summary>A punctuator of the script level (the statement terminator).</summary>
    public class VtsPunctuator : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639311210000000006L;
        private ushort kind;

        public VtsPunctuator(string text, Punctuator kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        private VtsPunctuator()
        {
        }

        public Punctuator Kind => (Punctuator)kind;

        public override LanguageServices Services => VtsLanguageServices.Instance;

        protected override int AstType => VtsConstants.Punctuator;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Punctuator)value == Punctuator.SEMICOLON ? ";" : null) : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<VtsPunctuator>
        {
            public override long Key => uniqueKey;

            protected override VtsPunctuator CreateObject(SerializerContext ctx) => new VtsPunctuator();
        }
    }
}
