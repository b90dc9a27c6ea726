/*
 * Represents a two-digit-year option as an immutable tree node: a keyword, an equals operator and
 * a comma-separated sequence of expressions. The internal constructors reject null children and
 * then pass them to protected constructors, which fill the readonly fields. Traversal,
 * serialization and Replace all visit the children in the same keyword, operator, sequence order.
 * The nested Builder edits only the value sequence, either by assigning a whole sequence or
 * through a lazily created sequence builder. On build it prefers that builder's output and copies
 * from its origin when one is set.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;
using Contracts = Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlTwoDigitYear: TSqlCompound, ITSqlOptionSpec
    {
        public readonly TSqlKeyword Two_Digit_Year_Cutoff;

        public readonly AnsiSql.AST.SqlOperator Equal;

        /// <summary>
        /// Expressions with their separating commas. MemberValidation rejects only a null sequence,
        /// not an empty one.
        /// </summary>
        public readonly Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> ValueSeq;

        public const string NodeName = "TwoDigitYear";

        private static Factory<TSqlTwoDigitYear, Builder> factory;

        private const long uniqueKey = 639276723841985110L;

        /// <summary>
        /// Validation runs in the this(...) argument list, so the fields are set only after all
        /// three children pass. The conditional always yields two_Digit_Year_Cutoff, because
        /// MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTwoDigitYear(TSqlKeyword two_Digit_Year_Cutoff, AnsiSql.AST.SqlOperator equal, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq) : 
                this(MemberValidation(two_Digit_Year_Cutoff, equal, valueSeq) ? two_Digit_Year_Cutoff : default(TSqlKeyword), equal, valueSeq, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword two_Digit_Year_Cutoff, AnsiSql.AST.SqlOperator equal, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq)
        {
            // Only the first null member is named, in order keyword, operator, sequence. For
            // example, a null operator and a null sequence report "Equal".
            string paramName; if ((paramName = 
          two_Digit_Year_Cutoff == null ? "Two_Digit_Year_Cutoff" 
          :equal == null ? "Equal" 
          :valueSeq == null ? "ValueSeq" : (string)null) != null) 
            {
                throw new System.ArgumentNullException(paramName, "TSqlTwoDigitYear must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler only separates this unvalidated overload from the internal one.
        /// Serializer.CreateObject calls it with 0 and so bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTwoDigitYear(TSqlKeyword two_Digit_Year_Cutoff, AnsiSql.AST.SqlOperator equal, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq, int __filler) : 
                base(default(int))
        {
            Two_Digit_Year_Cutoff = two_Digit_Year_Cutoff;
            Equal = equal;
            ValueSeq = valueSeq;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTwoDigitYear(TSqlKeyword two_Digit_Year_Cutoff, AnsiSql.AST.SqlOperator equal, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(two_Digit_Year_Cutoff, equal, valueSeq) ? two_Digit_Year_Cutoff : default(TSqlKeyword), equal, valueSeq)
        {
        }

        /// <summary>
        /// Passes false as the base isError flag, which marks a well-formed node with location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTwoDigitYear(ref LocationInfo locationInfo, TSqlKeyword two_Digit_Year_Cutoff, AnsiSql.AST.SqlOperator equal, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq) : 
                base(ref locationInfo, false)
        {
            Two_Digit_Year_Cutoff = two_Digit_Year_Cutoff;
            Equal = equal;
            ValueSeq = valueSeq;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTwoDigitYear(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTwoDigitYear(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory. It passes true for isError and leaves every
        /// child field null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTwoDigitYear(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTwoDigitYear(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TwoDigitYear;

        /// <summary>
        /// Slot 2 is filled by the sequence itself rather than by slot.Fill, and SlotCount must
        /// stay equal to the three cases. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Two_Digit_Year_Cutoff);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return ValueSeq.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTwoDigitYear, Builder> Factory => TSqlTwoDigitYear.factory ?? (TSqlTwoDigitYear.factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlTwoDigitYear Copy(
            Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the sequence can be replaced; a null argument keeps this.ValueSeq, while the
            // keyword and operator are always reused.
            var result = TSqlEmit.Instance.CreateTwoDigitYear(Two_Digit_Year_Cutoff, Equal, valueSeq ?? this.ValueSeq);
            ((Compound)this).TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before a new node is built, so this node is left
            // unchanged.
            return TSqlEmit.Instance.CreateTwoDigitYear(ctx.Apply(Two_Digit_Year_Cutoff),
                ctx.Apply(Equal),
                ctx.Apply(ValueSeq));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTwoDigitYear, Builder>
        {
            protected override TSqlTwoDigitYear CreateErrorNode(ref LocationInfo location) => new TSqlTwoDigitYear(ref location);

            protected override TSqlTwoDigitYear CreateErrorNode(Sequence<PlainAtom> text) => new TSqlTwoDigitYear(text);

            public override Builder CreateBuilder(TSqlTwoDigitYear node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTwoDigitYear>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlTwoDigitYear node, SerializerContext ctx)
            {
                ctx.Write(node.Two_Digit_Year_Cutoff);
                ctx.Write(node.Equal);
                // The sequence serializes itself after the two single children, matching the Read
                // calls in CreateObject.
                node.ValueSeq.Serialize(ctx);
            }

            protected override TSqlTwoDigitYear CreateObject(SerializerContext ctx)
            {
                return new TSqlTwoDigitYear((TSqlKeyword)ctx.Read(), (AnsiSql.AST.SqlOperator)ctx.Read(), Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTwoDigitYear>
        {
            /// <summary>
            /// The assigned sequence, used at build time only when no sequence builder exists.
            /// </summary>
            private Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeq;

            private SequenceBuilder<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> valueSeqBuilder;

            public Builder(TSqlTwoDigitYear origin = null) : base(origin)
            {
                if (origin != null)
                {
                    valueSeq = origin.ValueSeq;
                }
            }

            public override int TypeId => TSqlConstants.TwoDigitYear;

            public SequenceBuilder<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> ValueSeqBuilder
            {
                get
                {
                    // The sequence builder is created on first access, starting from the current
                    // valueSeq. From then on BuildImpl uses its output instead of valueSeq.
                    return this.valueSeqBuilder ?? (this.valueSeqBuilder = base.CreateSequenceBuilder(this.valueSeq));
                }
            }

            public Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> ValueSeq
            {
                get
                {
                    return this.valueSeq;
                }
                set
                {
                    this.valueSeq = value;
                    this.SetModified();
                    // Dropping the sequence builder makes a later build use the newly assigned
                    // sequence. Without this, earlier builder edits would override it.
                    valueSeqBuilder = null;
                }
            }

            protected override TSqlTwoDigitYear BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The builder's result wins over valueSeq when a builder exists. For example,
                    // after ValueSeqBuilder is read once, Build uses its output even if nothing
                    // was added.
                    return this.Origin.Copy(this.valueSeqBuilder?.Build() ?? this.valueSeq, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the sequence and Comments go to TSqlEmit.Instance. A
                    // missing sequence surfaces as ArgumentNullException and is rethrown through
                    // GetMissingMemberException.
                    return TSqlEmit.Instance.TwoDigitYear(this.valueSeqBuilder?.Build() ?? this.valueSeq, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
