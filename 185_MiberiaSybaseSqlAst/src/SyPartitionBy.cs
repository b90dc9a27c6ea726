/*
 * Holds a Sybase PARTITION BY create-table option as an immutable syntax node: a PARTITION
 * keyword, a BY keyword and a partition specification. Nodes come from internal constructors that
 * reject null members, or from the serializer, which reads the three children back in the same
 * order it writes them. The nested Builder edits only the specification. It then either copies an
 * origin node or asks SyEmit for a fresh one. GetSlot exposes the same three children by index,
 * and Copy and Replace rebuild through SyEmit instead of changing the node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;


namespace Miberia.Sybase.Sql.Ast
{
    public class SyPartitionBy:SyCompound, ISqlCreateTableOption
    {
        /// <summary>
        /// Node Name
        /// </summary>
        public const string NodeName = "PartitionBy";

        /// <summary>
        /// Root tag for PartitionBy production
        /// </summary>
        public readonly SqlKeyword Partition;

        /// <summary>
        /// Portion of PartitionBy production containing text "BY"
        /// </summary>
        public readonly SqlKeyword By;

        /// <summary>
        ///Portion of PartitionBy production containing text "HASH", "LIST", or "RANGE"
        /// </summary>
        public readonly ISyPartitionSpecification Specification;

        /// <summary>
        /// Factory for the SyPartitionBy
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Checks all three members before chaining. MemberValidation either throws or returns
        /// true, so the conditional always forwards partition unchanged, and the trailing 0 only
        /// selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyPartitionBy(SqlKeyword partition, SqlKeyword by, ISyPartitionSpecification specification
            )
            :this(
                MemberValidation(
                    partition, by, specification
                    )
                    ? partition
                    : null
                    , by, specification, 0)
        {
        }


        [ExcludeFromCodeCoverage] 
        static private bool MemberValidation(SqlKeyword partition, SqlKeyword @by, ISyPartitionSpecification specification)
        {
            // Picks the first null member in declaration order, so when both partition and by are
            // null the exception names only Partition.
            var name = partition == null
                ? nameof(Partition)
                : by == null
                    ? nameof(By)
                    : specification == null
                        ? nameof(Specification)
                        : null;
            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(SyPartitionBy)} must not contain null members.");
            // Returning true lets the check sit inside a constructor initializer, where no
            // statement can run before chaining.
            return true;
        }

        /// <summary>
        /// Assigns members with no null check. The int parameter only tells this overload apart
        /// from the validating internal one, and the serializer reaches it directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyPartitionBy(SqlKeyword partition, SqlKeyword by, ISyPartitionSpecification specification, int __filler
            )
            :base( 0)
        {
            this.Partition = partition;
            this.By = by;
            this.Specification = specification;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, but the node also gets its
        /// source position through the location-aware base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyPartitionBy(SqlKeyword partition, SqlKeyword by, ISyPartitionSpecification specification, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(
                    partition, by, specification
                    )
                    ? partition
                    : null
                    , by, specification)
        {
        }

        /// <summary>
        /// Passes false for the base error flag, marking a well-formed node with a known location;
        /// the error-node constructor below passes true instead.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyPartitionBy(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, ISyPartitionSpecification specification)
            :base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.Specification = specification;
        }

        [ExcludeFromCodeCoverage] 
        protected SyPartitionBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// NodeFactory uses this constructor for error nodes built from raw text atoms; the three
        /// readonly members stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected internal SyPartitionBy(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage] 
        protected internal SyPartitionBy(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SyPartitionBy(PlainAtom node) : base(node) { }

        /// <summary>
        /// AstType and the builder's TypeId both return SyConstants.PartitionBy, so the node and
        /// its builder share one type code.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected override int AstType { get { return SyConstants.PartitionBy; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order PARTITION, BY, specification; any index outside 0
            // to 2 throws, and SlotCount must stay 3 to match.
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.By);
                case 2: return slot.Fill(this.Specification);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 3; } }


        /// <summary>
        /// Gets factory object that can create a SyPartitionBy node and a builder object for the node.
        /// </summary>
        /// <seealso cref="Factory" />
        [ExcludeFromCodeCoverage] public static Factory<SyPartitionBy, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Partition and By are always taken from this node, and a null specification argument
        /// keeps the current one. Copy() with no arguments therefore yields an equal new node,
        /// which is handed to TrackCopy with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyPartitionBy Copy(ISyPartitionSpecification specification = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SyEmit.Instance.CreatePartitionBy(Partition, By, specification ?? Specification);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and the node is reassembled from
            // whatever the context returns for it.
            return SyEmit.Instance.CreatePartitionBy(ctx.Apply(this.Partition), ctx.Apply(this.By), ctx.Apply(this.Specification));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyPartitionBy, Builder>
        {
            /// <summary>
            /// Both error-node overloads map onto the unvalidated constructors, one from a location
            /// and one from raw text.
            /// </summary>
            protected override SyPartitionBy CreateErrorNode(ref LocationInfo location) { return new SyPartitionBy(ref location); }
            protected override SyPartitionBy CreateErrorNode(Sequence<PlainAtom> text) { return new SyPartitionBy(text); }
            public override Builder CreateBuilder(SyPartitionBy node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyPartitionBy>
        {
            /// <summary>
            /// Write order here must match the read order in CreateObject. Swapping two writes
            /// would make the casts in CreateObject receive the wrong child.
            /// </summary>
            protected override void WriteChildren(SyPartitionBy node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                ctx.Write(node.Specification);
            }

            protected override SyPartitionBy CreateObject(SerializerContext ctx)
            {
                // Goes through the filler overload, so deserialized nodes skip MemberValidation
                // and a stored null member is not rejected here.
                return new SyPartitionBy((SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (ISyPartitionSpecification) ctx.Read(),
                    0
                );
            }

            public override long Key { get { return uniqueKey; } }
        }

        private const long uniqueKey = 639276723919639793;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyPartitionBy>
        {
            public Builder(SyPartitionBy origin = null)
                : base(origin)
            {
                // Only the specification is seeded from the origin. PARTITION and BY cannot be
                // edited through the builder; BuildImpl gets them from the origin through Copy.
                if (origin != null)
                {
                    this.specification.Value = origin.Specification;
                }
            }

            public override int TypeId { get { return SyConstants.PartitionBy; } }

            public ISyPartitionSpecification Specification
            {
                get { return specification.Value; }
                // Null is refused at assignment, so the value can stay unset only if it is never
                // assigned or is supplied through a sub-builder.
                set { specification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Specification value can't be null."), this); }
            }

            public TBuilder GetSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISyPartitionSpecification
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a typed sub-builder for the specification. The field is passed by
                // reference so that GetBuilder works on this builder's own member.
                return GetBuilder(factory, ref specification);
            }

            public void SetSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISyPartitionSpecification
            {
                specification.SetBuilder(builder, this);
            }


            private Member<ISyPartitionSpecification> specification;
            /// <summary>
            /// The ref-returning lambda lets the proxy reach the specification field itself rather
            /// than a snapshot of it.
            /// </summary>
            public MemberProxy<ISyPartitionSpecification> GetSpecificationSlot() { return CreateMemberProxy(this, b => ref b.specification); }

            protected override SyPartitionBy BuildImpl()
            {
                // With an origin, Copy keeps the origin's keywords, and a null specification value
                // falls back to the origin's own through Copy's null check.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.specification.GetValue(), this.CopyTrackerToken
                    );
                }
                // Without an origin, SyEmit receives only the specification and the collected
                // comments. Any ArgumentNullException raised while emitting is rethrown as the
                // builder's missing-member exception.
                try
                {
                    return SyEmit.Instance.PartitionBy(
                        this.specification.GetValue(), this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
