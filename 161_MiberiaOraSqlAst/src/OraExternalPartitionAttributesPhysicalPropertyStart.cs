/*
 * Represents one parsed "EXTERNAL PARTITION ATTRIBUTES" physical property as an immutable tree
 * node. The node holds an optional deferred-segment child from its base class, three keywords, a
 * required external table clause and an optional reject limit. Internal constructors check the
 * required members for null before they chain to protected constructors that only assign fields.
 * GetSlot, the serializer and Replace all walk the six children in the same fixed order. Nodes are
 * made through OraEmit, the Serializer or the nested Builder, and the Builder routes through Copy
 * when it starts from an existing node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// <para>"EXTERNAL PARTITION ATTRIBUTES" -- external table: phys. prop.:</para>
    /// </summary>
    public partial class OraExternalPartitionAttributesPhysicalPropertyStart : OraDeferredSegmentPhysicalPropertyStart
    {
        /// <summary>
        /// Required member: MemberValidation rejects a null value, so a node built by a validating
        /// constructor always has it.
        /// </summary>
        public readonly SqlKeyword External = default!;

        public readonly SqlKeyword Partition = default!;

        public readonly SqlKeyword Attributes = default!;

        public readonly OraExternalTableClause ExternalTableClause = default!;

        /// <summary>
        /// Optional member. The Option wrapper may hold no value, which is why MemberValidation
        /// does not check it.
        /// </summary>
        public readonly Option<OraRejectLimit> RejectLimit = default!;

        public const string NodeName = @"ExternalPartitionAttributesPhysicalPropertyStart";
        private static NodeFactory? factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778715543L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword external, SqlKeyword partition, SqlKeyword attributes, OraExternalTableClause externalTableClause)
        {
            // Only the first null member in declaration order is reported. For example, if both
            // partition and attributes are null, the exception names Partition.
            var memberName = external is null ? nameof(External) : partition is null ? nameof(Partition) : attributes is null ? nameof(Attributes) : externalTableClause is null ? nameof(ExternalTableClause) : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraExternalPartitionAttributesPhysicalPropertyStart must not contain null members.");
            }

            // Returning true lets the call sit inside the constructor-chaining conditional, since
            // a ternary needs a bool. The null branch of that conditional is never reached because
            // a failure throws instead.
            return true;
        }
        /// <summary>
        /// Validating entry point. The trailing 0 selects the protected overload that does no
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExternalPartitionAttributesPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, SqlKeyword external, SqlKeyword partition, SqlKeyword attributes, OraExternalTableClause externalTableClause, Option<OraRejectLimit> rejectLimit) : this(deferredSegment, MemberValidation(external, partition, attributes, externalTableClause) ? external : null, partition, attributes, externalTableClause, rejectLimit, 0)
        {
        }
        /// <summary>
        /// The unused __filler parameter only sets this signature apart from the validating one.
        /// Callers such as the serializer use it to skip null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExternalPartitionAttributesPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, SqlKeyword external, SqlKeyword partition, SqlKeyword attributes, OraExternalTableClause externalTableClause, Option<OraRejectLimit> rejectLimit, int __filler) : base(deferredSegment, 0)
        {
            this.External = external;
            this.Partition = partition;
            this.Attributes = attributes;
            this.ExternalTableClause = externalTableClause;
            this.RejectLimit = rejectLimit;
        }
        /// <summary>
        /// Location-aware variant of the validating constructor. Putting the ref parameter first in
        /// the protected target keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExternalPartitionAttributesPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, SqlKeyword external, SqlKeyword partition, SqlKeyword attributes, OraExternalTableClause externalTableClause, Option<OraRejectLimit> rejectLimit, ref LocationInfo locationInfo) : this(ref locationInfo, deferredSegment, MemberValidation(external, partition, attributes, externalTableClause) ? external : null, partition, attributes, externalTableClause, rejectLimit)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraExternalPartitionAttributesPhysicalPropertyStart(ref LocationInfo locationInfo, Option<OraDeferredSegmentCreation> deferredSegment, SqlKeyword external, SqlKeyword partition, SqlKeyword attributes, OraExternalTableClause externalTableClause, Option<OraRejectLimit> rejectLimit) : base(ref locationInfo, deferredSegment)
        {
            this.External = external;
            this.Partition = partition;
            this.Attributes = attributes;
            this.ExternalTableClause = externalTableClause;
            this.RejectLimit = rejectLimit;
        }
        [ExcludeFromCodeCoverage]
        protected OraExternalPartitionAttributesPhysicalPropertyStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds a node from raw text atoms. NodeFactory uses it for error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExternalPartitionAttributesPhysicalPropertyStart(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node for a location. NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExternalPartitionAttributesPhysicalPropertyStart(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraExternalPartitionAttributesPhysicalPropertyStart(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            OraConstants.ExternalPartitionAttributesPhysicalPropertyStart;
        /// <summary>
        /// Child slots follow the syntax order: 0 is the deferred segment, 1 to 3 are the keywords,
        /// 4 is the table clause and 5 is the reject limit. The Option children fill the slot
        /// through their own Fill method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return DeferredSegment.Fill(ref slot);

                case 1:
                    return slot.Fill(External);

                case 2:
                    return slot.Fill(Partition);

                case 3:
                    return slot.Fill(Attributes);

                case 4:
                    return slot.Fill(ExternalTableClause);

                case 5:
                    return RejectLimit.Fill(ref slot);

                default:
                    // Any index outside 0 to 5, including a negative one, throws here.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount =>
            6;
        /// <summary>
        /// The factory is created lazily on first access and then reused.
        /// </summary>
        public static new Factory<OraExternalPartitionAttributesPhysicalPropertyStart, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get => factory ?? (factory = new NodeFactory());
        }
        /// <summary>
        /// Base-class copy hook. It passes null and default for the clause and reject limit so that
        /// Copy keeps this node's current values for them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraDeferredSegmentPhysicalPropertyStart CopyDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation>? deferredSegment, ICopyTrackerTokenSource? trackerTokenSource)
        {
            var __local__deferredSegment = deferredSegment;
            var __local__trackerTokenSource = trackerTokenSource;
            return Copy(__local__deferredSegment, null, default, __local__trackerTokenSource);
        }
        /// <summary>
        /// <para>Creates a copy of this OraExternalPartitionAttributesPhysicalPropertyStart object.</para>
        /// <para>This bypasses the node factory methods and returns a direct instance of OraExternalPartitionAttributesPhysicalPropertyStart.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExternalPartitionAttributesPhysicalPropertyStart Copy(Option<OraDeferredSegmentCreation>? deferredSegment = default, OraExternalTableClause? externalTableClause = null, Option<OraRejectLimit>? rejectLimit = default, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Each null or default argument falls back to the current member, and the keywords are
            // always reused. For example, Copy(rejectLimit: x) keeps DeferredSegment and
            // ExternalTableClause and swaps only the limit.
            var replacement = OraEmit.Instance.CreateExternalPartitionAttributesPhysicalPropertyStart(deferredSegment ?? DeferredSegment, External, Partition, Attributes, externalTableClause ?? ExternalTableClause, rejectLimit ?? RejectLimit);
            // Records the new node against the token source, so callers can link the copy to this
            // original.
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        /// <summary>
        /// Applies the context to every child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateExternalPartitionAttributesPhysicalPropertyStart(ctx.Apply(this.DeferredSegment), ctx.Apply(this.External), ctx.Apply(this.Partition), ctx.Apply(this.Attributes), ctx.Apply(this.ExternalTableClause), ctx.Apply(this.RejectLimit));
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraExternalPartitionAttributesPhysicalPropertyStart, Builder>
        {
            protected override OraExternalPartitionAttributesPhysicalPropertyStart CreateErrorNode(ref LocationInfo location) =>
                new OraExternalPartitionAttributesPhysicalPropertyStart(ref location);
            protected override OraExternalPartitionAttributesPhysicalPropertyStart CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraExternalPartitionAttributesPhysicalPropertyStart(text);
            public override Builder CreateBuilder(OraExternalPartitionAttributesPhysicalPropertyStart node) =>
                new Builder(node);
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found through MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraExternalPartitionAttributesPhysicalPropertyStart>
        {
            public override long Key =>
                uniqueKey;
            protected override void WriteChildren(OraExternalPartitionAttributesPhysicalPropertyStart node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or fields are read
                // back into the wrong members.
                node.DeferredSegment.Serialize(ctx);
                ctx.Write(node.External);
                ctx.Write(node.Partition);
                ctx.Write(node.Attributes);
                ctx.Write(node.ExternalTableClause);
                node.RejectLimit.Serialize(ctx);
            }
            /// <summary>
            /// Uses the __filler constructor, so the nodes read back skip the null validation.
            /// </summary>
            protected override OraExternalPartitionAttributesPhysicalPropertyStart CreateObject(SerializerContext ctx) =>
                new OraExternalPartitionAttributesPhysicalPropertyStart(Option<OraDeferredSegmentCreation>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraExternalTableClause)ctx.Read(), Option<OraRejectLimit>.Read(ctx), 0);
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraExternalPartitionAttributesPhysicalPropertyStart>
        {
            /// <summary>
            /// Only the non-keyword members have holders. The keywords come from Origin when there
            /// is one and are not passed to OraEmit when there isn't.
            /// </summary>
            private BaseBuilder.Member<OraDeferredSegmentCreation> deferredSegment = default!;
            private BaseBuilder.Member<OraExternalTableClause> externalTableClause = default!;
            private BaseBuilder.Member<OraRejectLimit> rejectLimit = default!;
            public Builder(OraExternalPartitionAttributesPhysicalPropertyStart? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Optional members are copied only when the origin actually holds a value,
                    // which leaves the holder at its default otherwise.
                    if (origin.DeferredSegment.HasValue)
                    {
                        this.deferredSegment.Value = origin.DeferredSegment.Value;
                    }

                    this.externalTableClause.Value = origin.ExternalTableClause;
                    if (origin.RejectLimit.HasValue)
                    {
                        this.rejectLimit.Value = origin.RejectLimit.Value;
                    }

                }
            }
            public override int TypeId =>
                OraConstants.ExternalPartitionAttributesPhysicalPropertyStart;
            public OraDeferredSegmentCreation DeferredSegment
            {
                get => this.deferredSegment.Value;
                set => this.deferredSegment.SetValue(value, this);
            }
            public TBuilder GetDeferredSegmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraDeferredSegmentCreation
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref this.deferredSegment);
            public void SetDeferredSegmentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraDeferredSegmentCreation =>
                this.deferredSegment.SetBuilder(builder, this);
            public MemberProxy<OraDeferredSegmentCreation> GetDeferredSegmentSlot() =>
                CreateMemberProxy<Builder, OraDeferredSegmentCreation>(this, static builder => ref builder.deferredSegment);
            public OraExternalTableClause ExternalTableClause
            {
                get => this.externalTableClause.Value;
                // The required clause rejects null at assignment time, while the DeferredSegment
                // and RejectLimit setters accept null.
                set => this.externalTableClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExternalTableClause value can't be null."), this);
            }
            public TBuilder GetExternalTableClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraExternalTableClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref this.externalTableClause);
            public void SetExternalTableClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraExternalTableClause =>
                this.externalTableClause.SetBuilder(builder, this);
            public MemberProxy<OraExternalTableClause> GetExternalTableClauseSlot() =>
                CreateMemberProxy<Builder, OraExternalTableClause>(this, static builder => ref builder.externalTableClause);
            public OraRejectLimit RejectLimit
            {
                get => this.rejectLimit.Value;
                set => this.rejectLimit.SetValue(value, this);
            }
            public TBuilder GetRejectLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraRejectLimit
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref this.rejectLimit);
            public void SetRejectLimitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraRejectLimit =>
                this.rejectLimit.SetBuilder(builder, this);
            public MemberProxy<OraRejectLimit> GetRejectLimitSlot() =>
                CreateMemberProxy<Builder, OraRejectLimit>(this, static builder => ref builder.rejectLimit);
            /// <summary>
            /// For each member, a nested builder's result takes precedence over a directly set
            /// value.
            /// </summary>
            protected override OraExternalPartitionAttributesPhysicalPropertyStart BuildImpl()
            {
                if (this.Origin != null)
                {
                    // When the builder started from an existing node, this builds through Copy, so
                    // the origin's keywords are kept and the copy is tracked with
                    // CopyTrackerToken.
                    return this.Origin.Copy(Option.New(deferredSegment.Builder?.Build() ?? deferredSegment.Value), externalTableClause.Builder?.Build() ?? externalTableClause.Value, Option.New(rejectLimit.Builder?.Build() ?? rejectLimit.Value), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is created from the members and the builder's
                    // Comments.
                    return OraEmit.Instance.ExternalPartitionAttributesPhysicalPropertyStart(deferredSegment.Builder?.Build() ?? deferredSegment.Value, externalTableClause.Builder?.Build() ?? externalTableClause.Value, rejectLimit.Builder?.Build() ?? rejectLimit.Value, Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // A null required member comes back as ArgumentNullException and is turned
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
