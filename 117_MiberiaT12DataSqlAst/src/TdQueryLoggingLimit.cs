/*
 * Represents one parsed LIMIT clause of a query-logging statement as an immutable syntax node. The
 * node holds the LIMIT keyword, a required first condition and an optional second one. Nodes come
 * from constructors that reject null members, from Copy and Replace, which rebuild through
 * TdEmit.Instance, or from the nested Builder. The Builder either copies its origin node or emits
 * a new node with its collected comments. GetSlot and SlotCount expose the three members by
 * position, and the nested Serializer writes and reads them in that same order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Syntax: {LIMIT [!]{DEFAULT | NONE | SQL}}
    /// </summary>
    public class TdQueryLoggingLimit : TdCompound
    {
        /// <summary>
        /// The set [LIMIT] of node's members.
        /// </summary>
        public readonly SqlKeyword Limit;
        /// <summary>
        /// The set [{DEFAULT | NONE | SQL}] of node's members.
        /// </summary>
        public readonly TdQueryLoggingLimitCondition Condition1;
        /// <summary>
        /// The set [[!]{DEFAULT | NONE | SQL}] of node's members.
        /// </summary>
        public readonly Option<TdQueryLoggingLimitCondition> Condition2;
        
        public const string NodeName = "QueryLoggingLimit";
        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null Limit or Condition1 throws
        /// before the base constructor runs; the ternary always yields limit, because validation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingLimit(SqlKeyword limit, TdQueryLoggingLimitCondition condition1, Option<TdQueryLoggingLimitCondition> condition2) : this(MemberValidation(limit, condition1) ? limit : default, condition1, condition2, 0) { }
        /// <summary>
        /// Reports only the first null member, checking Limit before Condition1: if both are null,
        /// the exception names "Limit". Condition2 is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword limit, TdQueryLoggingLimitCondition condition1)
        {
            var missingMemberName =
                limit == null ? "Limit" :
                condition1 == null ? "Condition1" :
                null;
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, $"{nameof(TdQueryLoggingLimit)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The trailing int only gives this overload a distinct signature; this path stores the
        /// members with no null check and is the one the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimit(SqlKeyword limit, TdQueryLoggingLimitCondition condition1, Option<TdQueryLoggingLimitCondition> condition2, int __filler) : base(0)
        {
            this.Limit = limit;
            this.Condition1 = condition1;
            this.Condition2 = condition2;
        }
        /// <summary>
        /// Applies the same validation as the unlocated overload, then records the source location
        /// on a node not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdQueryLoggingLimit(SqlKeyword limit, TdQueryLoggingLimitCondition condition1, Option<TdQueryLoggingLimitCondition> condition2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(limit, condition1) ? limit : default, condition1, condition2) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimit(ref LocationInfo locationInfo, SqlKeyword limit, TdQueryLoggingLimitCondition condition1, Option<TdQueryLoggingLimitCondition> condition2) : base(ref locationInfo, false)
        {
            this.Limit = limit;
            this.Condition1 = condition1;
            this.Condition2 = condition2;
        }
        /// <summary>
        /// The error-node constructors leave all three members unset; NodeFactory uses the ones
        /// that take only a location or only text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingLimit(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdQueryLoggingLimit(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingLimit(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.QueryLoggingLimit; } }
        /// <summary>
        /// Maps positions 0, 1 and 2 to Limit, Condition1 and Condition2; any index outside 0..2
        /// throws, so SlotCount must stay at 3 if the members change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Limit);
                case 1: return slot.Fill(Condition1);
                // The Option fills the slot itself, so an absent second condition is handled by
                // its own Fill rather than by slot.Fill.
                case 2: return Condition2.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        [ExcludeFromCodeCoverage]
        public static new Factory<TdQueryLoggingLimit, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }
        /// <summary>
        /// A null condition1 keeps the current value. condition2 is a nullable Option, so leaving
        /// it out keeps Condition2, while passing any Option, even an empty one, replaces it. Limit
        /// is always reused as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryLoggingLimit Copy(TdQueryLoggingLimitCondition condition1 = default, Option<TdQueryLoggingLimitCondition>? condition2 = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateQueryLoggingLimit(Limit, (condition1 ?? Condition1), (condition2.HasValue ? condition2.Value : Condition2));
            // Links the new node to this one through the given token source once it has been
            // created.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Rebuilds the node from the replacer's result for each of the three members, keeping
        /// their order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateQueryLoggingLimit(ctx.Apply(Limit), ctx.Apply(Condition1), ctx.Apply(Condition2));
        }
        /// <summary>
        /// Supplies error nodes and builders for this type to the generic Factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdQueryLoggingLimit, Builder>
        {
            protected override TdQueryLoggingLimit CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryLoggingLimit(ref location);
            }
            protected override TdQueryLoggingLimit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryLoggingLimit(text);
            }
            public override Builder CreateBuilder(TdQueryLoggingLimit node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Builds TdQueryLoggingLimit nodes, and serves as a base class for other builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdQueryLoggingLimit>
        {
            /// <summary>
            /// Starting from an existing node preloads Condition1 and, only when it is present,
            /// Condition2. Limit has no builder member, so it comes from the origin or from TdEmit.
            /// </summary>
            public Builder(TdQueryLoggingLimit origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.condition1.Value = origin.Condition1;
                    if (origin.Condition2.HasValue)
                        this.condition2.Value = origin.Condition2.Value;
                }
            }
            public override int TypeId { get { return TdConstants.QueryLoggingLimit; } }
            private Member<TdQueryLoggingLimitCondition> condition1;
            public TdQueryLoggingLimitCondition Condition1
            {
                get { return this.condition1.Value; }
                // Condition1 rejects null here, while the Condition2 setter below accepts it
                // because that member is optional.
                set { this.condition1.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Condition1)} value can't be null."), this); }
            }
            public TBuilder GetCondition1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryLoggingLimitCondition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.condition1); }
            public void SetCondition1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryLoggingLimitCondition
            { condition1.SetBuilder(builder, this); }
            public MemberProxy<TdQueryLoggingLimitCondition> GetCondition1Slot() { return CreateMemberProxy(this, b => ref b.condition1); }
            private Member<TdQueryLoggingLimitCondition> condition2;
            public TdQueryLoggingLimitCondition Condition2
            {
                get { return this.condition2.Value; }
                set { this.condition2.SetValue(value, this); }
            }
            public TBuilder GetCondition2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdQueryLoggingLimitCondition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.condition2); }
            public void SetCondition2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdQueryLoggingLimitCondition
            { condition2.SetBuilder(builder, this); }
            public MemberProxy<TdQueryLoggingLimitCondition> GetCondition2Slot() { return CreateMemberProxy(this, b => ref b.condition2); }
            /// <summary>
            /// With an origin, the build copies it. A pending sub-builder for Condition2 is
            /// preferred over the stored value, and the result is always wrapped in an Option, so
            /// it replaces the origin's Condition2. Without an origin, the build emits a new node
            /// with the builder's comments, and an ArgumentNullException from a missing member is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdQueryLoggingLimit BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        condition1.GetValue(), Option.New(condition2.Builder?.Build() ?? condition2.Value), CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.QueryLoggingLimit(
                        condition1.GetValue(), condition2.Builder?.Build() ?? condition2.Value, Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
        /// <summary>
        /// This class defines how to serialize 'TdQueryLoggingLimit' nodes.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdQueryLoggingLimit>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Limit, then Condition1, then Condition2; CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(TdQueryLoggingLimit node, SerializerContext ctx)
            {
                ctx.Write(node.Limit);
                ctx.Write(node.Condition1);
                node.Condition2.Serialize(ctx);
            }
            protected override TdQueryLoggingLimit CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node gets no null checks and no
                // location.
                return new TdQueryLoggingLimit((SqlKeyword)ctx.Read(), (TdQueryLoggingLimitCondition)ctx.Read(), Option<TdQueryLoggingLimitCondition>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Identifies this node type's serializer through Key.
        /// </summary>
        const long uniqueKey = 639276723623800429;
    }
}
