/*
 * Atom for a Punctuator token, built like GPOperator. It holds the kind as a ushort, looks up text
 * in PunctuatorExt only when asked, and treats two punctuators as equal when their kinds match.
 * Instances come from GPEmit on explicit conversion, from the internal constructors, or blank from
 * the exported serializer.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Miberia.GP.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
    public class GPPunctuator : SqlAtom
    {
        private static readonly Zenletia.Common.Nil InitToken = GPLanguageServices.InitToken;

        protected GPPunctuator() : base() { }

        internal GPPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        internal GPPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }


        /// <summary>
        /// Explicit, so a Punctuator value is never turned into an atom without a cast.
        /// </summary>
        public static explicit operator GPPunctuator(Punctuator keyword)
        {
            return GPEmit.Instance.Punctuator(keyword);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.Punctuator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        [ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            // Casts the stored ushort back, so any number set through SetKind reads back as a
            // Punctuator value even if no member has it.
            get { return (Punctuator)kind; }
        }
        private ushort kind;


        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The int is narrowed without a check, so 65536 would be stored as 0.
            kind = (ushort)value;
            return getText ? PunctuatorExt.ToText((Punctuator)kind) : null;
        }


        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var lo = other as GPPunctuator;
            // Only kind matters; two punctuators parsed from different text but with one kind are
            // equal.
            return lo != null && lo.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<GPPunctuator>
        {
            protected override GPPunctuator CreateObject(SerializerContext ctx)
            {
                return new GPPunctuator();
            }
            public override long Key { get { return uniqueKey; } }

        }
        private const long uniqueKey = 639276723828086575;

    }
}
