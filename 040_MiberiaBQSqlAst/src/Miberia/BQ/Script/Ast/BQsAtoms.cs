// Added: the BigQuery script AST (namespace Miberia.BQ.Script.Ast) is used by the first commit (199 BQToSnow:
// BQLoaderProvider's BQsParser, BQsUnitReplacer, the BQsStatWithTermination replacers, BQsFunctionalEquivalentNodes)
// but not held by it; written from those callers on the pattern of the Vertica script AST (101), with only the
// members they use. This file: the script's tokens.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Script.Ast
{
    /// <summary>A keyword of the script level.</summary>
    public class BQsKeyword : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639331120000000005L;
        private ushort kind;

        public BQsKeyword(string text, Keyword kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        private BQsKeyword()
        {
        }

        public Keyword Kind => (Keyword)kind;

        public override LanguageServices Services => BQsLanguageServices.Instance;

        protected override int AstType => BQsConstants.Keyword;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Keyword)value).ToString() : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<BQsKeyword>
        {
            public override long Key => uniqueKey;

            protected override BQsKeyword CreateObject(SerializerContext ctx) => new BQsKeyword();
        }
    }

    /// <summary>A punctuator of the script level (the statement terminator).</summary>
    public class BQsPunctuator : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639331120000000006L;
        private ushort kind;

        public BQsPunctuator(string text, Punctuator kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        internal BQsPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }

        private BQsPunctuator()
        {
        }

        public Punctuator Kind => (Punctuator)kind;

        public override LanguageServices Services => BQsLanguageServices.Instance;

        protected override int AstType => BQsConstants.Punctuator;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Punctuator)value == Punctuator.SEMICOLON ? ";" : null) : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<BQsPunctuator>
        {
            public override long Key => uniqueKey;

            protected override BQsPunctuator CreateObject(SerializerContext ctx) => new BQsPunctuator();
        }
    }
}
