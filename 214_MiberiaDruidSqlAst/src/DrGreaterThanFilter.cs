/*
 * Defines an immutable Druid SQL filter node that compares an Aggregation expression against a
 * Value expression, and both of them are required. The validating constructors throw on the first
 * null member, while the serializer and the error-node paths bypass that check. A cached
 * NodeFactory creates error nodes and builders. The Builder gathers both members, possibly
 * starting from an existing node, and on Build either copies that origin or asks DrEmit for a new
 * node. Both children are exposed as slots 0 and 1, serialized in that order, and rebuilt by Copy
 * and Replace.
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
    public class DrGreaterThanFilter
    : DrFilter
    {
        public readonly SqlExpr Aggregation;
        public readonly SqlExpr Value;

        [ExcludeFromCodeCoverage]
        internal DrGreaterThanFilter(
            SqlExpr aggregation,
            SqlExpr value)
        : 
        this(
            MemberValidation(aggregation, value)
                ? aggregation
                : default
        , value
        , default)
        {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlExpr aggregation,
            SqlExpr value)
        {
            // Members are checked in declaration order, so when both are null the exception names
            // Aggregation; for example, a null aggregation with a null value reports
            // "Aggregation", while a valid aggregation with a null value reports "Value".
            string nullName = null
                ?? (aggregation is null ? nameof(Aggregation) : null)
                ?? (value is null ? nameof(Value) : null);
            if (nullName != null)
            {
            throw new ArgumentNullException(nullName, $"{nameof(DrGreaterThanFilter)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this overload from the validating one, so the
        /// serializer can create nodes without calling MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrGreaterThanFilter(
            SqlExpr aggregation,
            SqlExpr value,
            int __filler)
        : base(0)
        {
            this.Aggregation = aggregation;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal DrGreaterThanFilter(
            SqlExpr aggregation,
            SqlExpr value,
            ref LocationInfo locationInfo)
        : 
        this(
            ref locationInfo
        ,
            MemberValidation(aggregation, value)
                ? aggregation
                : default
        , value)
        {}

        /// <summary>
        /// Taking locationInfo first keeps this signature distinct from the internal overload; the
        /// false argument marks a regular node rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrGreaterThanFilter(
            ref LocationInfo locationInfo,
            SqlExpr aggregation,
            SqlExpr value)
        : base(ref locationInfo, false)
        {
            this.Aggregation = aggregation;
            this.Value = value;
        }

        /// <summary>
        /// Forwards isError as given and leaves Aggregation and Value null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrGreaterThanFilter(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }


        const long uniqueKey = 639276723716742790L;
        public const string NodeName = "GreaterThanFilter";

        [ExcludeFromCodeCoverage]
        protected internal DrGreaterThanFilter(
            Sequence<PlainAtom> text)
        : base(text) {}

        /// <summary>
        /// Always flags the node as an error; this overload and the text-based one above are the
        /// ones NodeFactory.CreateErrorNode calls, and neither sets the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrGreaterThanFilter(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected DrGreaterThanFilter(PlainAtom node)
        : base(node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DrConstants.GreaterThanFilter; } }
        /// <summary>
        /// Slot 0 is Aggregation and slot 1 is Value; any other index throws, and SlotCount has to
        /// stay at 2 to agree with this mapping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Aggregation);
            }
            if (index == 1)
            {
                return slot.Fill(this.Value);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }



        /// <summary>
        /// Filled on the first access to Factory, then shared by every later caller.
        /// </summary>
        static NodeFactory factory
            ;
        [ExcludeFromCodeCoverage]
        public static Factory<DrGreaterThanFilter, Builder> Factory
            => factory
                ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<DrGreaterThanFilter, Builder>
        {

            protected override DrGreaterThanFilter CreateErrorNode(ref LocationInfo location)
            {
                return new DrGreaterThanFilter(ref location);
            }

            protected override DrGreaterThanFilter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrGreaterThanFilter(text);
            }

            public override Builder CreateBuilder(DrGreaterThanFilter node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : Compound.CompoundSerializer<DrGreaterThanFilter>
        {
            public override long Key => uniqueKey;
            

            /// <summary>
            /// Aggregation is written first and Value second; CreateObject reads two expressions
            /// back positionally, so swapping either order would silently exchange the operands.
            /// </summary>
            protected override void WriteChildren(DrGreaterThanFilter node, SerializerContext ctx)
            {
                ctx.Write(node.Aggregation);
                ctx.Write(node.Value);
            }

            protected override DrGreaterThanFilter CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized filter is not rechecked for null
                // members.
                return new DrGreaterThanFilter
                    (
                        (SqlExpr)ctx.Read(),
                        (SqlExpr)ctx.Read(),
                        0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<DrGreaterThanFilter>
        {
            public Builder(
            DrGreaterThanFilter origin = null
            )
            : base(origin)
            {
                // Preloading both members from origin lets a caller change one operand and keep
                // the other.
                if (origin != null)
                {
                    this.aggregation.Value = origin.Aggregation;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId => DrConstants.GreaterThanFilter;

            Member<SqlExpr> aggregation;
            public SqlExpr Aggregation
            {
                get => aggregation.Value;
                set
                {
                    // Null is rejected at assignment, so an explicit null never reaches BuildImpl;
                    // a member that was never set is left to the catch in BuildImpl.
                    aggregation.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Aggregation value can't be null."), this);
                }
            }
            public TBuilder GetAggregationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.aggregation);
            }

            public void SetAggregationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.aggregation.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetAggregationSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.aggregation);
            }
            Member<SqlExpr> value;
            public SqlExpr Value
            {
                // The qualifier this. is needed because the setter's implicit parameter is also
                // named value and would shadow the field.
                get => this.value.Value;
                set
                {
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // The static lambda yields a ref to the field, so the proxy edits this builder's
                // own value member.
                return CreateMemberProxy(this, static builder => ref builder.value);
            }

            protected override DrGreaterThanFilter BuildImpl()
            {
                // With an origin, the result comes from Copy, tracked through CopyTrackerToken;
                // the ArgumentNullException conversion below applies only to the path without an
                // origin.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                    aggregation: this.aggregation.GetValue()
                    ,
                    value: this.value.GetValue()
                    , trackerTokenSource: this.CopyTrackerToken);
                }

                // DrEmit builds the node, and an ArgumentNullException from that call is turned
                // into the builder's missing-member exception.
                try
                {
                    return DrEmit.Instance.GreaterThanFilter(
                    aggregation: this.aggregation.GetValue()
                    ,
                    value: this.value.GetValue()
                    );
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public DrGreaterThanFilter Copy(
            SqlExpr aggregation = null,
            SqlExpr value = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null argument falls back to this node's current operand, so either side can be
            // replaced alone, but neither can be cleared through Copy.
            DrGreaterThanFilter copy = DrEmit.Instance.CreateGreaterThanFilter(
                aggregation: aggregation ?? this.Aggregation,
                value: value ?? this.Value
                );
           
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both operands are mapped through the replacer context into a newly created filter,
            // and the original node is left unchanged.
            return DrEmit
            .Instance.CreateGreaterThanFilter
            (
                aggregation: ctx.Apply(this.Aggregation)
                ,
                value: ctx.Apply(this.Value)
            );
        }
    }
}
