#pragma warning disable 1591
namespace Miberia.SnowFlake.Script.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using _ = Zenletia.Common.Nil;

    public abstract class SfsAtom : Atom, ISfsAtom
    {
        private static readonly _ InitToken = SfsLanguageServices.InitToken;

        protected SfsAtom()
        {
        }

        protected SfsAtom(string text, ref EmitMetadata md) : base(text, ref md)
        {
        }

        protected SfsAtom(string text, ref AtomMetadata md) : base(text, ref md)
        {
        }

        protected SfsAtom(int kind, ref EmitMetadata md) : base(kind, ref md)
        {
        }

        protected SfsAtom(int kind, ref AtomMetadata md) : base(kind, ref md)
        {
        }

        protected SfsAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
        {
        }

        protected SfsAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
        {
        }
    }

    public class SfsIdent : SfsAtom, IUnfixedAtom
    {
        private const long uniqueKey = 639276724058075475;

        private SfsIdent()
        {
        }

        internal SfsIdent(string text, ref EmitMetadata md) : base(text, ref md)
        {
        }

        public override bool SEquals(IAst other) => other != null && other.TypeId == SfsConstants.Ident && other is SfsIdent id && id.Text == Text;

        [ExcludeFromCodeCoverage] protected override int AstType => SfsConstants.Ident;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<SfsIdent>
        {
            protected override SfsIdent CreateObject(SerializerContext ctx) => new SfsIdent();

            public override long Key => uniqueKey;
        }
    }
    
    public class SfsKeyword : SfsAtom
    {
        private ushort kind;

        private const long uniqueKey = 639276724058075599;

        private SfsKeyword()
        {
        }

        internal SfsKeyword(Keyword kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md)
        {
        }

        internal SfsKeyword(string text, Keyword kind, ref EmitMetadata md) : base(text, (int)kind, ref md)
        {
        }

        public static implicit operator SfsKeyword(Keyword keyword) => SfsEmit.Instance.Keyword(keyword);

        [ExcludeFromCodeCoverage] protected override int AstType => SfsConstants.Keyword;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
        [ExcludeFromCodeCoverage] public Keyword Kind => (Keyword)kind;
        [ExcludeFromCodeCoverage] protected override int IntKind => kind;
        [ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;

            if (!getText)
            {
                return null;
            }

            return ((Keyword)kind).ToText();
        }

        [ExcludeFromCodeCoverage] public override bool SEquals(IAst other) => other is SfsKeyword kw && kw.kind == kind;
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<SfsKeyword>
        {
            protected override SfsKeyword CreateObject(SerializerContext ctx) => new SfsKeyword();

            public override long Key => uniqueKey;
        }
    }
    
    public class SfsPunctuator : SfsAtom
    {
        private ushort kind;

        private const long uniqueKey = 639276724058075693;

        private SfsPunctuator()
        {
        }

        internal SfsPunctuator(Punctuator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md)
        {
        }

        internal SfsPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        public static implicit operator SfsPunctuator(Punctuator punctuator) => SfsEmit.Instance.Punctuator(punctuator);

        [ExcludeFromCodeCoverage] protected override int AstType => SfsConstants.Punctuator;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
        [ExcludeFromCodeCoverage] public Punctuator Kind => (Punctuator)kind;
        [ExcludeFromCodeCoverage] protected override int IntKind => kind;
        [ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;

            if (!getText)
            {
                return null;
            }

            return ((Punctuator)kind).ToText();
        }

        [ExcludeFromCodeCoverage] public override bool SEquals(IAst other) => other is SfsPunctuator p && p.kind == kind;
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SfsPunctuator>
        {
            protected override SfsPunctuator CreateObject(SerializerContext ctx) => new SfsPunctuator();

            public override long Key => uniqueKey;
        }
    }
    
    public static class SfsPunctuatorExt
    {
        public static string ToText(this Punctuator punctuator)
        {
            switch (punctuator)
            {
                case Punctuator.Assign: return "=";
                case Punctuator.ExclamationMark: return "!";
                case Punctuator.Comma: return ",";
                case Punctuator.Lpar: return "(";
                case Punctuator.Rpar: return ")";
                case Punctuator.Semicolon: return ";";
                case Punctuator.Slash: return "/";
            }

            throw new System.InvalidOperationException("Missing case for " + punctuator + ".");
        }
    }
    
    public class SfsStatementTermination : SfsAtom, IUnfixedAtom, IAtomWithKind<StatementTerminationEnum>
    {
        private ushort kind;

        private const long uniqueKey = 639276724058075803;

        internal SfsStatementTermination(string text, StatementTerminationEnum kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        internal SfsStatementTermination(StatementTerminationEnum kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md)
        {
        }

        protected SfsStatementTermination()
        {
        }

        public static implicit operator SfsStatementTermination(StatementTerminationEnum value) => SfsEmit.Instance.StatementTermination(value);

        [ExcludeFromCodeCoverage] protected override int AstType => SfsConstants.StatementTermination;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
        [ExcludeFromCodeCoverage] public StatementTerminationEnum Kind => (StatementTerminationEnum)kind;
        [ExcludeFromCodeCoverage] protected override int IntKind => kind;
        [ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return null;
        }

        [ExcludeFromCodeCoverage] public override bool SEquals(IAst other) => other is SfsStatementTermination st && st.kind == kind && st.Text == Text;
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<SfsStatementTermination>
        {
            protected override SfsStatementTermination CreateObject(SerializerContext ctx) => new SfsStatementTermination();

            public override long Key => uniqueKey;
        }
    }
    
    public static class SfsStatementTerminationExt
    {
        public static string ToText(this StatementTerminationEnum kind)
        {
            switch (kind)
            {
                case StatementTerminationEnum.BlankLine: return "\n\n";
                case StatementTerminationEnum.SlashLine: return "\n/\n";
                case StatementTerminationEnum.Semicolon: default: return ";";
            }
        }
    }

    public class SfsTextArgument : SfsAtom, IUnfixedAtom
    {
        private const long uniqueKey = 639276724058076013;

        protected SfsTextArgument()
        {
        }

        internal SfsTextArgument(string value, ref AtomMetadata md) : base(value, ref md)
        {
        }

        internal SfsTextArgument(string value, ref EmitMetadata md) : base(value, ref md)
        {
        }

        public override bool SEquals(IAst other) => other is SfsTextArgument tat && tat.Text == Text;

        [ExcludeFromCodeCoverage] protected override int AstType => SfsConstants.TextArgument;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SfsTextArgument>
        {
            protected override SfsTextArgument CreateObject(SerializerContext ctx) => new SfsTextArgument();

            public override long Key => uniqueKey;
        }
    }
    
}
