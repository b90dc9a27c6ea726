/*
 * Holds a syntax-tree node made of a required keyword, two optional keywords and a comma-separated
 * sequence of expressions. The internal constructors reject a null required keyword or a null
 * sequence, while the protected constructor with the extra int argument stores members without
 * checks, and the serializer uses it. GetSlot exposes the four children in fixed order. Copy and
 * the Builder describe each optional keyword as a nullable bool, meaning keep it, include it or
 * drop it. Both of them and Replace create new nodes through OraEmit.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraXMLPassingClause : OraCompound
    {
        public readonly SqlKeyword Passing;
        public readonly Option<SqlKeyword> By;
        public readonly Option<SqlKeyword> Value;
        public readonly Sequence<OraExprAsIdentifier, SqlComma> ExpressionsSequence;
        public const string NodeName = "XMLPassingClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723779850155L;

        [ExcludeFromCodeCoverage]
        internal OraXMLPassingClause(SqlKeyword passing, Option<SqlKeyword> by, Option<SqlKeyword> value, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence)
            : this(MemberValidation(passing, expressionsSequence) ? passing : null, by, value, expressionsSequence, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword passing, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence)
        {
            // Only the required keyword and the sequence are checked, in that order; the two
            // Option members are never checked.
            var parameterName = (passing == null ? "Passing" : (expressionsSequence == null ? "ExpressionsSequence" : null));
            if (parameterName != null)
                throw new System.ArgumentNullException(parameterName, "OraXMLPassingClause must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLPassingClause(SqlKeyword passing, Option<SqlKeyword> by, Option<SqlKeyword> value, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence, int __filler)
            : base(0)
        {
            Passing = passing;
            By = by;
            Value = value;
            ExpressionsSequence = expressionsSequence;
        }

        [ExcludeFromCodeCoverage]
        internal OraXMLPassingClause(SqlKeyword passing, Option<SqlKeyword> by, Option<SqlKeyword> value, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(passing, expressionsSequence) ? passing : null, by, value, expressionsSequence) { }

        [ExcludeFromCodeCoverage]
        protected OraXMLPassingClause(ref LocationInfo locationInfo, SqlKeyword passing, Option<SqlKeyword> by, Option<SqlKeyword> value, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence)
            : base(ref locationInfo, false)
        {
            Passing = passing;
            By = by;
            Value = value;
            ExpressionsSequence = expressionsSequence;
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLPassingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLPassingClause(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLPassingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraXMLPassingClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.XMLPassingClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The optional keywords fill the slot through Option.Fill and the sequence through
            // Sequence.Fill. The order must match the serializer. An index outside 0 to 3 throws
            // ArgumentException.
            return
                index == 0 ? slot.Fill(Passing) :
                index == 1 ? By.Fill(ref slot) :
                index == 2 ? Value.Fill(ref slot) :
                index == 3 ? ExpressionsSequence.Fill(ref slot) :
                throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        new public static Factory<OraXMLPassingClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraXMLPassingClause Copy(bool? by = null, bool? value = null, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateXMLPassingClause(Passing, by != null ? (by == true ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.By : Option.Empty) : By, value != null ? (value == true ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Value : Option.Empty) : Value, expressionsSequence ?? ExpressionsSequence);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every member, including both Options, through the context so replacements
            // anywhere below produce a new clause.
            return OraEmit.Instance.CreateXMLPassingClause(ctx.Apply(Passing), ctx.Apply(By), ctx.Apply(Value), ctx.Apply(ExpressionsSequence));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraXMLPassingClause, Builder>
        {
            /// <summary>
            /// Error nodes built here hold only a location or the unparsed text.
            /// </summary>
            protected override OraXMLPassingClause CreateErrorNode(ref LocationInfo location) { return new OraXMLPassingClause(ref location); }
            protected override OraXMLPassingClause CreateErrorNode(Sequence<PlainAtom> text) { return new OraXMLPassingClause(text); }

            public override Builder CreateBuilder(OraXMLPassingClause node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXMLPassingClause>
        {
            /// <summary>
            /// Constant key that pairs this serializer with the OraXMLPassingClause node type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraXMLPassingClause node, SerializerContext ctx)
            {
                ctx.Write(node.Passing);
                // Options and the sequence serialize themselves. CreateObject must read them back
                // in exactly this order: keyword, option, option, sequence.
                node.By.Serialize(ctx);
                node.Value.Serialize(ctx);
                node.ExpressionsSequence.Serialize(ctx);
            }

            protected override OraXMLPassingClause CreateObject(SerializerContext ctx)
            {
                return new OraXMLPassingClause(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<OraExprAsIdentifier, SqlComma>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLPassingClause>
        {
            /// <summary>
            /// Null means no choice was made. From an origin, each flag is set to true only when
            /// that keyword is present, so an absent keyword stays null and Copy keeps it absent.
            /// </summary>
            private bool? by;
            private bool? value;
            private Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence;
            private SequenceBuilder<OraExprAsIdentifier, SqlComma> expressionsSequenceBuilder;

            public Builder(OraXMLPassingClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Absent keywords are left null rather than set to false. With an origin
                    // either value makes Copy produce no keyword, but without an origin the null
                    // is handed on to the emitter as it is.
                    if (origin.By.HasValue) by = true;
                    if (origin.Value.HasValue) value = true;
                    expressionsSequence = origin.ExpressionsSequence;
                }
            }

            public override int TypeId => OraConstants.XMLPassingClause;

            public bool? By { get { return by; } set { by = value; SetModified(); } }
            public bool? Value { get { return value; } set { this.value = value; SetModified(); } }
            public SequenceBuilder<OraExprAsIdentifier, SqlComma> ExpressionsSequenceBuilder => expressionsSequenceBuilder ?? (expressionsSequenceBuilder = CreateSequenceBuilder(expressionsSequence));
            /// <summary>
            /// Assigning a sequence discards the lazily created builder, so its pending edits no
            /// longer take precedence.
            /// </summary>
            public Sequence<OraExprAsIdentifier, SqlComma> ExpressionsSequence { get { return expressionsSequence; } set { expressionsSequence = value; SetModified(); expressionsSequenceBuilder = null; } }

            protected override OraXMLPassingClause BuildImpl()
            {
                // With an origin, the flags and the sequence are applied through Copy. The
                // required keyword comes from the origin.
                if (Origin != null)
                    return Origin.Copy(by, value, expressionsSequenceBuilder?.Build() ?? expressionsSequence, CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.XMLPassingClause(by, value, expressionsSequenceBuilder?.Build() ?? expressionsSequence, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Converts the emitter's null-member failure into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
