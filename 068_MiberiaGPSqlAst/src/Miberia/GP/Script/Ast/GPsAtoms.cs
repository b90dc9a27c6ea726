// Added: the Greenplum script AST (namespace Miberia.GP.Script.Ast) is used by the first commit (115 GPToSnow:
// GPLoaderProvider's GPsParser, GPsUnitReplacer, the GPsStatWithTermination replacers and GPsEmit,
// GPsFunctionalEquivalentNodes) but not held by it; written from those callers on the pattern of the Greenplum
// script AST (040), with only the members they use. This file: the script's tokens.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.GP.Script.Ast
{
    /// <summary>A keyword of the script level.</summary>
    public class GPsKeyword : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639331130000000005L;
        private ushort kind;

        public GPsKeyword(string text, Keyword kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        private GPsKeyword()
        {
        }

        public Keyword Kind => (Keyword)kind;

        public override LanguageServices Services => GPsLanguageServices.Instance;

        protected override int AstType => GPsConstants.Keyword;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Keyword)value).ToString() : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<GPsKeyword>
        {
            public override long Key => uniqueKey;

            protected override GPsKeyword CreateObject(SerializerContext ctx) => new GPsKeyword();
        }
    }

    /// <summary>A punctuator of the script level (the statement terminator).</summary>
    public class GPsPunctuator : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639331130000000006L;
        private ushort kind;

        public GPsPunctuator(string text, Punctuator kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        internal GPsPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }

        private GPsPunctuator()
        {
        }

        public Punctuator Kind => (Punctuator)kind;

        public override LanguageServices Services => GPsLanguageServices.Instance;

        protected override int AstType => GPsConstants.Punctuator;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Punctuator)value == Punctuator.SEMICOLON ? ";" : null) : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<GPsPunctuator>
        {
            public override long Key => uniqueKey;

            protected override GPsPunctuator CreateObject(SerializerContext ctx) => new GPsPunctuator();
        }
    }
}
