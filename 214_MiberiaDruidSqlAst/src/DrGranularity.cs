/*
 * Defines an immutable Druid SQL syntax-tree node that holds a required Period expression and an
 * optional TimeZone expression. The validating constructors reject a null Period, while the
 * serializer and the error-node paths use constructors that skip that check. A lazily created
 * NodeFactory supplies error nodes and builders. The Builder collects members, optionally
 * preloaded from an existing node, and either copies that origin or emits a fresh node through
 * DrEmit. Children are exposed as two indexed slots, serialized Period first and TimeZone second,
 * and rebuilt by Copy and Replace.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Expression = System.Linq.Expressions.Expression;

namespace Miberia.Druid.Sql.Ast
{
    public class DrGranularity
    : DrCompound
    {
        public readonly SqlExpr Period;
        /// <summary>
        /// TimeZone is an Option rather than a nullable reference, so an absent time zone travels
        /// as an empty Option; GetSlot, the serializer and the builder each handle that empty case
        /// on their own.
        /// </summary>
        public readonly Option<SqlExpr> TimeZone;

        [ExcludeFromCodeCoverage]
        internal DrGranularity(
            SqlExpr period,
            Option<SqlExpr> timeZone)
        : 
        this(
            MemberValidation(period)
                ? period
                : default
            , timeZone
        , default)
        {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlExpr period)
        {
            // The null seed lets each member check be chained with ??, so the first null member in
            // declaration order names the exception's parameter; with only one required member,
            // Period is the only name that can be reported.
            string nullName = null
                ?? (period is null ? nameof(Period) : null);
            if (nullName != null)
            {
            throw new ArgumentNullException(nullName, $"{nameof(DrGranularity)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter gives this overload a signature distinct from the
        /// validating two-argument constructor, so the serializer can build a node without
        /// rerunning MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrGranularity(
            SqlExpr period,
            Option<SqlExpr> timeZone,
            int __filler)
        : base(0)
        {
            this.Period = period;
            this.TimeZone = timeZone;
        }

        [ExcludeFromCodeCoverage]
        internal DrGranularity(
            SqlExpr period,
            Option<SqlExpr> timeZone,
            ref LocationInfo locationInfo)
        : 
        this(
            ref locationInfo
        ,
            MemberValidation(period)
                ? period
                : default
        , timeZone)
        {}

        /// <summary>
        /// Putting locationInfo first keeps this signature distinct from the internal overload
        /// above; passing false to the base marks the node as a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrGranularity(
            ref LocationInfo locationInfo,
            SqlExpr period,
            Option<SqlExpr> timeZone)
        : base(ref locationInfo, false)
        {
            this.Period = period;
            this.TimeZone = timeZone;
        }

        /// <summary>
        /// Forwards the caller's isError flag unchanged and sets neither member, so Period stays
        /// null and TimeZone keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrGranularity(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }


        const long uniqueKey = 639276723716740915L;
        public const string NodeName = "Granularity";

        [ExcludeFromCodeCoverage]
        protected internal DrGranularity(
            Sequence<PlainAtom> text)
        : base(text) {}

        /// <summary>
        /// Passes true to the base so the node is flagged as an error; NodeFactory.CreateErrorNode
        /// uses this overload and the text-based one above, and both leave Period unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrGranularity(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected DrGranularity(PlainAtom node)
        : base(node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DrConstants.Granularity; } }
        /// <summary>
        /// Index 0 always fills Period; index 1 delegates to the Option, so an empty TimeZone is
        /// handled by Option.Fill. Any other index, including a negative one, throws, and SlotCount
        /// must stay at 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Period);
            }
            if (index == 1)
            {
                return this.TimeZone.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }



        /// <summary>
        /// Created on the first read of Factory and then reused for every later call.
        /// </summary>
        static NodeFactory factory
            ;
        [ExcludeFromCodeCoverage]
        public static Factory<DrGranularity, Builder> Factory
            => factory
                ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<DrGranularity, Builder>
        {

            protected override DrGranularity CreateErrorNode(ref LocationInfo location)
            {
                return new DrGranularity(ref location);
            }

            protected override DrGranularity CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrGranularity(text);
            }

            public override Builder CreateBuilder(DrGranularity node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : Compound.CompoundSerializer<DrGranularity>
        {
            public override long Key => uniqueKey;
            

            /// <summary>
            /// Period is written before TimeZone, and CreateObject reads them back in that same
            /// order, so the two methods must always change together.
            /// </summary>
            protected override void WriteChildren(DrGranularity node, SerializerContext ctx)
            {
                ctx.Write(node.Period);
                node.TimeZone.Serialize(ctx);
            }

            protected override DrGranularity CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node skips the null check
                // on Period.
                return new DrGranularity
                    (
                        (SqlExpr)ctx.Read(),
                        Option<SqlExpr>.Read(ctx),
                        0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<DrGranularity>
        {
            public Builder(
            DrGranularity origin = null
            )
            : base(origin)
            {
                // When editing an existing node, its members are preloaded; an empty TimeZone is
                // left unset, so the builder's timeZone member keeps its default.
                if (origin != null)
                {
                    this.period.Value = origin.Period;
                    if (origin.TimeZone.HasValue)
                    {
                        this.timeZone.Value = origin.TimeZone.Value;
                    }
                }
            }

            public override int TypeId => DrConstants.Granularity;

            Member<SqlExpr> period;
            public SqlExpr Period
            {
                get => period.Value;
                set
                {
                    // Period rejects null at assignment, whereas the TimeZone setter below passes
                    // null straight through.
                    period.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Period value can't be null."), this);
                }
            }
            public TBuilder GetPeriodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.period);
            }

            public void SetPeriodBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.period.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetPeriodSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's own period member rather than a copy of it.
                return CreateMemberProxy(this, static builder => ref builder.period);
            }
            Member<SqlExpr> timeZone;
            public SqlExpr TimeZone
            {
                get => timeZone.Value;
                set
                {
                    timeZone.SetValue(value, this);
                }
            }
            public TBuilder GetTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.timeZone);
            }

            public void SetTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.timeZone.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetTimeZoneSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.timeZone);
            }

            protected override DrGranularity BuildImpl()
            {
                // With an origin, the result is a Copy of that node, recorded through
                // CopyTrackerToken. For TimeZone, a node built by a nested builder takes
                // precedence over a value set directly.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                    period: this.period.GetValue()
                    ,
                    timeZone: Option.New(this.timeZone.Builder?.Build()??this.timeZone.Value)
                    , trackerTokenSource: this.CopyTrackerToken);
                }

                // Without an origin, DrEmit builds the node, and any ArgumentNullException raised
                // while doing so is rethrown as the builder's missing-member exception.
                try
                {
                    return DrEmit.Instance.Granularity(
                    period: this.period.GetValue()
                    ,
                    timeZone: this.timeZone.Builder?.Build()??this.timeZone.Value
                    );
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public DrGranularity Copy(
            SqlExpr period = null,
            Option<SqlExpr>? timeZone = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null argument keeps this node's current member, so calling Copy() with no
            // arguments gives a node with the same children. It also means Period cannot be
            // cleared through Copy.
            DrGranularity copy = DrEmit.Instance.CreateGranularity(
                period: period ?? this.Period,
                timeZone: timeZone ?? this.TimeZone
                );
           
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context before a fresh node is created, so
            // this node is never mutated; TimeZone goes in as an Option, leaving its empty case to
            // ctx.Apply.
            return DrEmit
            .Instance.CreateGranularity
            (
                period: ctx.Apply(this.Period)
                ,
                timeZone: ctx.Apply(this.TimeZone)
            );
        }
    }
}
