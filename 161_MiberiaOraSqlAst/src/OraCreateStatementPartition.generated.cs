/*
 * Models one hash partition entry as an immutable syntax-tree node: a required
 * partition-or-subpartition keyword followed by five optional clauses (name, read-only, indexing,
 * deferred segment, partitioning storage). The internal constructors null-check the keyword and
 * then chain to protected constructors that only assign fields, while the remaining constructors
 * build error nodes whose members stay unassigned. GetSlot, the serializer's write order and its
 * read order all walk the six members in the same fixed sequence, so these must change together.
 * Copy and Replace produce new nodes through OraEmit.Instance, and the nested Builder collects
 * values or child builders before producing a node either by copying its origin or by emitting a
 * fresh one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Instances are never modified after construction; every change goes through Copy, Replace or
    /// the Builder, each of which returns a new node.
    /// </summary>
    public class OraIndividualHashPartitionItem : OraSubpartsSequence
    {
        /// <summary>
        /// The only required member; the internal constructors reject null, but the protected
        /// constructors and the serializer's CreateObject assign it without a check.
        /// </summary>
        public readonly OraPartitionSubpartitionKeyword Partition;
        public readonly Option<SqlName> PartitionName;
        public readonly Option<OraReadOnlyClause> ReadOnlyClause;
        public readonly Option<OraIndexingClause> IndexingClause;
        public readonly Option<OraDeferredSegmentCreation> Segment;
        public readonly Option<OraPartitioningStorageClause> PartitioningStorageClause;
        public const string NodeName = "IndividualHashPartitionItem";
        /// <summary>
        /// Filled on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key so a stream entry can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723778825582L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// partition through; it exists only to run the check before chaining. Example: a null
        /// partition throws ArgumentNullException naming "Partition".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndividualHashPartitionItem(OraPartitionSubpartitionKeyword partition, Option<SqlName> partitionName, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraDeferredSegmentCreation> segment, Option<OraPartitioningStorageClause> partitioningStorageClause) : this((MemberValidation(partition) ? partition : null), partitionName, readOnlyClause, indexingClause, segment, partitioningStorageClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPartitionSubpartitionKeyword partition)
        {
            // The member name becomes the exception's parameter name, so the caller sees which
            // member was missing.
            string messageIfThrow = partition == null ? "Partition" : null;
            if (messageIfThrow != null) throw new ArgumentNullException(messageIfThrow, "OraIndividualHashPartitionItem must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only separates this unchecked overload from the internal checked one
        /// with the same member parameters; its value is ignored. Copy-free paths such as
        /// deserialization use it to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndividualHashPartitionItem(OraPartitionSubpartitionKeyword partition, Option<SqlName> partitionName, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraDeferredSegmentCreation> segment, Option<OraPartitioningStorageClause> partitioningStorageClause, int __filler) : base(0)
        {
            this.Partition = partition;
            this.PartitionName = partitionName;
            this.ReadOnlyClause = readOnlyClause;
            this.IndexingClause = indexingClause;
            this.Segment = segment;
            this.PartitioningStorageClause = partitioningStorageClause;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but the resulting node also carries
        /// source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndividualHashPartitionItem(OraPartitionSubpartitionKeyword partition, Option<SqlName> partitionName, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraDeferredSegmentCreation> segment, Option<OraPartitioningStorageClause> partitioningStorageClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition) ? partition : null, partitionName, readOnlyClause, indexingClause, segment, partitioningStorageClause)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed node that has a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndividualHashPartitionItem(ref LocationInfo locationInfo, OraPartitionSubpartitionKeyword partition, Option<SqlName> partitionName, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraDeferredSegmentCreation> segment, Option<OraPartitioningStorageClause> partitioningStorageClause) : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.PartitionName = partitionName;
            this.ReadOnlyClause = readOnlyClause;
            this.IndexingClause = indexingClause;
            this.Segment = segment;
            this.PartitioningStorageClause = partitioningStorageClause;
        }

        /// <summary>
        /// Lets derived types choose whether the located node is flagged as an error; no members
        /// are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndividualHashPartitionItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the six members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndividualHashPartitionItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Located error node with isError true; NodeFactory uses it when it needs an error
        /// placeholder at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndividualHashPartitionItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndividualHashPartitionItem(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must match Builder.TypeId so a builder and the node it produces report the same type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndividualHashPartitionItem;

        /// <summary>
        /// Index order is the canonical child order: 0 is the keyword, filled directly, and 1–5 are
        /// the optional members, which fill the slot themselves. Any index outside 0–5 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return this.PartitionName.Fill(ref slot);
                case 2: return this.ReadOnlyClause.Fill(ref slot);
                case 3: return this.IndexingClause.Fill(ref slot);
                case 4: return this.Segment.Fill(ref slot);
                case 5: return this.PartitioningStorageClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot, or slot walks will hit the
        /// out-of-range throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<OraIndividualHashPartitionItem, OraIndividualHashPartitionItem.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep the current value. The options are nullable wrappers so that
        /// "not given" (null) differs from passing an explicit option. Because partition is a plain
        /// reference, Copy cannot clear it. Example: node.Copy(readOnlyClause: r) keeps the other
        /// five members and replaces only the read-only clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIndividualHashPartitionItem Copy(OraPartitionSubpartitionKeyword partition = null, Option<SqlName>? partitionName = null, Option<OraReadOnlyClause>? readOnlyClause = null, Option<OraIndexingClause>? indexingClause = null, Option<OraDeferredSegmentCreation>? segment = null, Option<OraPartitioningStorageClause>? partitioningStorageClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateIndividualHashPartitionItem(partition == null ? this.Partition : partition, partitionName.HasValue ? partitionName.Value : this.PartitionName, readOnlyClause.HasValue ? readOnlyClause.Value : this.ReadOnlyClause, indexingClause.HasValue ? indexingClause.Value : this.IndexingClause, segment.HasValue ? segment.Value : this.Segment, partitioningStorageClause.HasValue ? partitioningStorageClause.Value : this.PartitioningStorageClause);
            // Records the new node as a copy of this one, using the token source when one is
            // given.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and rebuilds the node from the
            // results.
            return OraEmit.Instance.CreateIndividualHashPartitionItem(ctx.Apply(this.Partition), ctx.Apply(this.PartitionName), ctx.Apply(this.ReadOnlyClause), ctx.Apply(this.IndexingClause), ctx.Apply(this.Segment), ctx.Apply(this.PartitioningStorageClause));
        }

        /// <summary>
        /// Supplies error nodes for the location and text cases, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIndividualHashPartitionItem, OraIndividualHashPartitionItem.Builder>
        {
            protected override OraIndividualHashPartitionItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndividualHashPartitionItem(ref location);
            }

            protected override OraIndividualHashPartitionItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndividualHashPartitionItem(text);
            }

            public override OraIndividualHashPartitionItem.Builder CreateBuilder(OraIndividualHashPartitionItem node)
            {
                return new OraIndividualHashPartitionItem.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets a MEF composition pick this up as an ISerializerDelegate
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraIndividualHashPartitionItem>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must stay identical to the read order in CreateObject, because
            /// the stream holds members positionally.
            /// </summary>
            protected override void WriteChildren(OraIndividualHashPartitionItem node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                node.PartitionName.Serialize(ctx);
                node.ReadOnlyClause.Serialize(ctx);
                node.IndexingClause.Serialize(ctx);
                node.Segment.Serialize(ctx);
                node.PartitioningStorageClause.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unchecked filler constructor, so a stream with a null keyword yields a node
            /// without throwing here.
            /// </summary>
            protected override OraIndividualHashPartitionItem CreateObject(SerializerContext ctx)
            {
                return new OraIndividualHashPartitionItem((OraPartitionSubpartitionKeyword)ctx.Read(), Option<SqlName>.Read(ctx), Option<OraReadOnlyClause>.Read(ctx), Option<OraIndexingClause>.Read(ctx), Option<OraDeferredSegmentCreation>.Read(ctx), Option<OraPartitioningStorageClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each optional member holds either a plain value or a
        /// child builder, and BuildImpl resolves them into a new node or a copy of the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndividualHashPartitionItem>
        {
            /// <summary>
            /// Stored as a plain reference because it is required; the optional members use Member
            /// slots, which can hold a value or a nested builder.
            /// </summary>
            private OraPartitionSubpartitionKeyword partition;
            private Member<SqlName> partitionName;
            private Member<OraReadOnlyClause> readOnlyClause;
            private Member<OraIndexingClause> indexingClause;
            private Member<OraDeferredSegmentCreation> segment;
            private Member<OraPartitioningStorageClause> partitioningStorageClause;

            /// <summary>
            /// Only present options are transferred from the origin; absent ones leave their Member
            /// slot at its default, so an unedited builder rebuilds equivalent options.
            /// </summary>
            public Builder(OraIndividualHashPartitionItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.partition = origin.Partition;
                    if (origin.PartitionName.HasValue)
                    {
                        this.partitionName.Value = origin.PartitionName.Value;
                    }
                    if (origin.ReadOnlyClause.HasValue)
                    {
                        this.readOnlyClause.Value = origin.ReadOnlyClause.Value;
                    }
                    if (origin.IndexingClause.HasValue)
                    {
                        this.indexingClause.Value = origin.IndexingClause.Value;
                    }
                    if (origin.Segment.HasValue)
                    {
                        this.segment.Value = origin.Segment.Value;
                    }
                    if (origin.PartitioningStorageClause.HasValue)
                    {
                        this.partitioningStorageClause.Value = origin.PartitioningStorageClause.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.IndividualHashPartitionItem;

            public OraPartitionSubpartitionKeyword Partition
            {
                get { return this.partition; }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, null is allowed
                    // because BuildImpl hands it to Copy, which then keeps the origin's keyword.
                    // Example: a builder from node n with Partition set to null builds a node with
                    // n.Partition.
                    if (this.Origin == null && value == null) throw new global::System.ArgumentNullException("value", "Partition value can't be null.");
                    this.partition = value;
                    // Marks the builder as changed after the new value is stored.
                    SetModified();
                }
            }

            public SqlName PartitionName
            {
                get { return this.partitionName.Value; }
                set
                {
                    this.partitionName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a child builder of the requested type inside the partitionName slot.
            /// While that builder is set, BuildImpl uses its Build result in place of the stored
            /// value.
            /// </summary>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.partitionName);
            }

            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Attaches an existing builder to the slot; the cast widens it to the slot's
                // SqlName element type.
                this.partitionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetPartitionNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's field in
                // place rather than a copy of the Member struct.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.partitionName);
            }

            public OraReadOnlyClause ReadOnlyClause
            {
                get { return this.readOnlyClause.Value; }
                set
                {
                    this.readOnlyClause.SetValue(value, this);
                }
            }

            public TBuilder GetReadOnlyClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReadOnlyClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same get-or-create pattern as the name slot, here for the read-only clause.
                return ((IBaseBuilder)this).GetBuilder<OraReadOnlyClause, TNode, TBuilder>(factory, ref this.readOnlyClause);
            }

            public void SetReadOnlyClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReadOnlyClause
            {
                this.readOnlyClause.SetBuilder((IAstBuilder<OraReadOnlyClause>)builder, this);
            }

            public MemberProxy<OraReadOnlyClause> GetReadOnlyClauseSlot()
            {
                return CreateMemberProxy<Builder, OraReadOnlyClause>(this, builder => ref builder.readOnlyClause);
            }

            public OraIndexingClause IndexingClause
            {
                get { return this.indexingClause.Value; }
                set
                {
                    this.indexingClause.SetValue(value, this);
                }
            }

            public TBuilder GetIndexingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIndexingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern for the indexing clause; the built child takes precedence over the
                // stored value.
                return ((IBaseBuilder)this).GetBuilder<OraIndexingClause, TNode, TBuilder>(factory, ref this.indexingClause);
            }

            public void SetIndexingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIndexingClause
            {
                this.indexingClause.SetBuilder((IAstBuilder<OraIndexingClause>)builder, this);
            }

            public MemberProxy<OraIndexingClause> GetIndexingClauseSlot()
            {
                return CreateMemberProxy<Builder, OraIndexingClause>(this, builder => ref builder.indexingClause);
            }

            public OraDeferredSegmentCreation Segment
            {
                get { return this.segment.Value; }
                set
                {
                    this.segment.SetValue(value, this);
                }
            }

            public TBuilder GetSegmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDeferredSegmentCreation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern for the deferred segment member.
                return ((IBaseBuilder)this).GetBuilder<OraDeferredSegmentCreation, TNode, TBuilder>(factory, ref this.segment);
            }

            public void SetSegmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDeferredSegmentCreation
            {
                this.segment.SetBuilder((IAstBuilder<OraDeferredSegmentCreation>)builder, this);
            }

            public MemberProxy<OraDeferredSegmentCreation> GetSegmentSlot()
            {
                return CreateMemberProxy<Builder, OraDeferredSegmentCreation>(this, builder => ref builder.segment);
            }

            public OraPartitioningStorageClause PartitioningStorageClause
            {
                get { return this.partitioningStorageClause.Value; }
                set
                {
                    this.partitioningStorageClause.SetValue(value, this);
                }
            }

            public TBuilder GetPartitioningStorageClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitioningStorageClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Generic form; the parameterless overload below calls it with the default
                // factory.
                return ((IBaseBuilder)this).GetBuilder<OraPartitioningStorageClause, TNode, TBuilder>(factory, ref this.partitioningStorageClause);
            }

            /// <summary>
            /// Convenience overload for the default OraPartitioningStorageClause builder type. It
            /// is the only member here with such a shortcut.
            /// </summary>
            public OraPartitioningStorageClause.Builder GetPartitioningStorageClauseBuilder()
            {
                return GetPartitioningStorageClauseBuilder<OraPartitioningStorageClause, OraPartitioningStorageClause.Builder>(OraPartitioningStorageClause.Factory);
            }

            public void SetPartitioningStorageClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPartitioningStorageClause
            {
                this.partitioningStorageClause.SetBuilder((IAstBuilder<OraPartitioningStorageClause>)builder, this);
            }

            public MemberProxy<OraPartitioningStorageClause> GetPartitioningStorageClauseSlot()
            {
                // Proxy over the storage-clause slot, built with the same ref-lambda technique as
                // the other slot getters.
                return CreateMemberProxy<Builder, OraPartitioningStorageClause>(this, builder => ref builder.partitioningStorageClause);
            }

            /// <summary>
            /// Each optional member resolves to its child builder's Build result when a builder is
            /// present and returns non-null, and otherwise to the stored Value.
            /// </summary>
            protected override OraIndividualHashPartitionItem BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, every option is passed explicitly to Copy, so Copy's "null
                    // means keep" rule applies only to the keyword. The copy tracker token links
                    // the result to the origin.
                    return this.Origin.Copy(this.partition, Zenletia.Common.AST.Option.New<SqlName>(((IBuilder<SqlName>)this.partitionName.Builder)?.Build() ?? this.partitionName.Value), Zenletia.Common.AST.Option.New<OraReadOnlyClause>(((IBuilder<OraReadOnlyClause>)this.readOnlyClause.Builder)?.Build() ?? this.readOnlyClause.Value), Zenletia.Common.AST.Option.New<OraIndexingClause>(((IBuilder<OraIndexingClause>)this.indexingClause.Builder)?.Build() ?? this.indexingClause.Value), Zenletia.Common.AST.Option.New<OraDeferredSegmentCreation>(((IBuilder<OraDeferredSegmentCreation>)this.segment.Builder)?.Build() ?? this.segment.Value), Zenletia.Common.AST.Option.New<OraPartitioningStorageClause>(((IBuilder<OraPartitioningStorageClause>)this.partitioningStorageClause.Builder)?.Build() ?? this.partitioningStorageClause.Value), base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted from the resolved members, and a
                    // null keyword causes an ArgumentNullException.
                    return OraEmit.Instance.IndividualHashPartitionItem(this.partition, ((IBuilder<SqlName>)this.partitionName.Builder)?.Build() ?? this.partitionName.Value, ((IBuilder<OraReadOnlyClause>)this.readOnlyClause.Builder)?.Build() ?? this.readOnlyClause.Value, ((IBuilder<OraIndexingClause>)this.indexingClause.Builder)?.Build() ?? this.indexingClause.Value, ((IBuilder<OraDeferredSegmentCreation>)this.segment.Builder)?.Build() ?? this.segment.Value, ((IBuilder<OraPartitioningStorageClause>)this.partitioningStorageClause.Builder)?.Build() ?? this.partitioningStorageClause.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception. For example, this happens when Partition was never set on a fresh
                    // builder.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
