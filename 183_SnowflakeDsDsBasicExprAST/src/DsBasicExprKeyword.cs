/*
 * Keyword leaf of DsBasicExpr, plus the mapping from each Keyword value to its spelling. A node
 * keeps only its kind in a 16-bit field. When asked, SetKind stores the kind and returns the
 * spelling from ToText, so the kind alone can produce the text. Equality looks only at the kind,
 * and an explicit cast builds a keyword through the shared emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public static class KeywordExt
    {
        /// <summary>
        /// Maps a keyword to the text printed for it; for example, Keyword.Ge gives "GE". Operator
        /// and MatchKeyword give an empty string, and any value not listed throws
        /// NotImplementedException.
        /// </summary>
        public static string ToText(this Keyword kw)
        {
            return kw switch
            {
                Keyword.And => "AND",

                Keyword.Or => "OR",

                Keyword.Not => "NOT",

                Keyword.Cat => "CAT",

                Keyword.Match => "MATCH",

                Keyword.Matches => "MATCHES",

                Keyword.Eq => "EQ",

                Keyword.Ne => "NE",

                Keyword.Lt => "LT",

                Keyword.Gt => "GT",

                Keyword.Le => "LE",

                Keyword.Ge => "GE",

                Keyword.If => "If",

                Keyword.Then => "Then",

                Keyword.Else => "Else",

                Keyword.Operator => string.Empty,

                Keyword.MatchKeyword => string.Empty,

                Keyword.Is => "IS",

                Keyword.Null => "NULL",

                _ => throw new NotImplementedException(),
            };
        }
    }

    public class DsBasicExprKeyword : DsBasicExprAtom, IAtomWithKind<Keyword>
    {
        /// <summary>
        /// Backing store for Kind and IntKind; kind values must fit in 0–65535, since SetKind casts
        /// to ushort.
        /// </summary>
        ushort kind;

        const long uniqueKey = 639276723402052060;

        protected DsBasicExprKeyword()
        {
        }

        internal DsBasicExprKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }

        internal DsBasicExprKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        internal DsBasicExprKeyword(Keyword kind, ref AtomMetadata md) : base((int)kind, ref md)
        {
        }

        /// <summary>
        /// Lets (DsBasicExprKeyword)Keyword.And build a node through DsBasicExprEmit.Instance with
        /// empty comments.
        /// </summary>
        public static explicit operator DsBasicExprKeyword(Keyword keyword)
        {
            return DsBasicExprEmit.Instance.Keyword(keyword, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DsBasicExprConstants.Keyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Keyword Kind => (Keyword)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        /// <summary>
        /// Example: SetKind((int)Keyword.Not, true) stores the kind and returns "NOT"; with getText
        /// false it returns null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Keyword)kind).ToText() : null;
        }

        /// <summary>
        /// Only the kind decides equality, so two AND keywords with different source text still
        /// match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst? other)
        {
            return other is DsBasicExprKeyword keyword && keyword.kind == kind;
        }

        static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<DsBasicExprKeyword>
        {
            protected override DsBasicExprKeyword CreateObject(SerializerContext ctx) => new DsBasicExprKeyword();

            public override long Key => uniqueKey;
        }
    }
}
