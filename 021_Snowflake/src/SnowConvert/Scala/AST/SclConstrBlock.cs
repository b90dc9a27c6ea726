/*
 * Models a block-bodied node holding an opening brace, a self-invocation, a sequence of statements
 * and a closing brace, along with the machinery to create, copy, rewrite, serialize and build it.
 * The validating constructors check all four members for null before storing them, while the
 * filler and location overloads store them unchecked. Slots, replacement and serialization all
 * walk the members in the fixed order opening brace, self-invocation, statements, closing brace.
 * Copy and the Builder expose only the self-invocation and the statements, so a node edited
 * through them keeps the braces of the node it started from.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Alternate constructor declared with block body
    /// </summary>
    /// <remarks>
    /// Defines the type unique Id, and add a 'filler' parameter to the
    /// inherited class DSL constructor to receive the Id and use it without
    /// the need for override in a derived class.
    ///
    /// Declare as public to allow derived types defined in other packages.
    ///
    /// Factories are needed to overcome limitations in mixing CLR features
    /// (like the 'new' operator) and generics.
    /// </remarks>
    public class SclConstrBlock : SclCompound
    {
        ///<summary>
        /// Fields
        ///</summary>
        /// <remarks>Declare as public to allow derived types defined in other packages.</remarks>
        public readonly SclPunctuator Lbrace;
        /// <summary>
        /// Required in a validated node; it sits between the opening brace and the statements in
        /// slot order.
        /// </summary>
        public readonly SclSelfInvocation SelfInvocation;
        /// <summary>
        /// Only null is rejected, so an empty statement sequence passes validation.
        /// </summary>
        public readonly Sequence<SclSemiBlockStat> BlockStats;
        public readonly SclPunctuator Rbrace;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "ConstrBlock";

        /// <summary>
        /// Constructors
        /// </summary>
        /// <remarks>Declare as public to allow derived types defined in other packages.</remarks>
        [ExcludeFromCodeCoverage]
        internal SclConstrBlock(SclPunctuator lbrace, SclSelfInvocation selfInvocation, Sequence<SclSemiBlockStat> blockStats, SclPunctuator rbrace)
            : this(MemberValidation(lbrace, selfInvocation, blockStats, rbrace) ? lbrace : null, selfInvocation, blockStats, rbrace, 0) { }

        /// <summary>
        /// Called from the constructor chain, so it runs before any member is stored. The first
        /// null in the order Lbrace, SelfInvocation, BlockStats, Rbrace is reported; for example, a
        /// null self-invocation and a null closing brace together report SelfInvocation. It returns
        /// true or throws, so the chained call always receives lbrace as passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SclPunctuator lbrace, SclSelfInvocation selfInvocation, Sequence<SclSemiBlockStat> blockStats, SclPunctuator rbrace)
        {
            var paramName =
                lbrace == null? nameof(Lbrace) :
                selfInvocation == null? nameof(SelfInvocation) :
                blockStats == null? nameof(BlockStats) :
                rbrace == null? nameof(Rbrace) :
                null;

            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SclConstrBlock must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload from the validating one; its value is
        /// unused and no member is checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrBlock(SclPunctuator lbrace, SclSelfInvocation selfInvocation, Sequence<SclSemiBlockStat> blockStats, SclPunctuator rbrace, int __filler) : base(0)
        {
            Lbrace = lbrace;
            SelfInvocation = selfInvocation;
            BlockStats = blockStats;
            Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        internal SclConstrBlock(SclPunctuator lbrace, SclSelfInvocation selfInvocation, Sequence<SclSemiBlockStat> blockStats, SclPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbrace, selfInvocation, blockStats, rbrace) ? lbrace : null, selfInvocation, blockStats, rbrace) { }

        /// <summary>
        /// Passes false as the error flag, producing a regular node anchored at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrBlock(ref LocationInfo locationInfo, SclPunctuator lbrace, SclSelfInvocation selfInvocation, Sequence<SclSemiBlockStat> blockStats, SclPunctuator rbrace) : base(ref locationInfo, false)
        {
            Lbrace = lbrace;
            SelfInvocation = selfInvocation;
            BlockStats = blockStats;
            Rbrace = rbrace;
        }

        /// <summary>
        /// Leaves all four members null; the text and location-only overloads below also create
        /// nodes without members, and Factory50 uses them for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SclConstrBlock(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SclConstrBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclConstrBlock(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ConstrBlock; } }

        /// <summary>
        /// Indices 0 and 3 are the braces, 1 is the self-invocation, and 2 is the statement
        /// sequence, which fills the slot itself; any other index throws. This mapping has to agree
        /// with SlotCount of 4 and with the serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbrace);
                case 1: return slot.Fill(SelfInvocation);
                case 2: return BlockStats.Fill(ref slot);
                case 3: return slot.Fill(Rbrace);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Cached factory instance, built on the first access of Factory.
        /// </summary>
        static private Factory50 factory;
        private const long uniqueKey = 637662671005519998L;
        [ExcludeFromCodeCoverage]
        public static Factory<SclConstrBlock, Builder> Factory => factory ?? (factory = new Factory50());

        /// <summary>
        /// The braces always come from this node; only the self-invocation and the statements can
        /// be replaced, and a null argument keeps the existing value. The new node is emitted
        /// through SclEmit and linked to this one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclConstrBlock Copy(
        SclSelfInvocation selfInvocation = null,
        Sequence<SclSemiBlockStat> blockStats = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SclEmit.Instance.CreateConstrBlock(
                Lbrace,
                selfInvocation ?? SelfInvocation,
                blockStats ?? BlockStats,
                Rbrace);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, replacement passes all four children through the context, braces included,
        /// and emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateConstrBlock(
                ctx.Apply( Lbrace ),
                ctx.Apply( SelfInvocation ),
                ctx.Apply( BlockStats ),
                ctx.Apply( Rbrace ));

        /// <summary>
        /// Builds error nodes from a location or raw text and wraps an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory50 : Factory<SclConstrBlock, Builder>
        {
            protected override SclConstrBlock CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SclConstrBlock(ref location);
            }

            protected override SclConstrBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclConstrBlock(text);
            }

            public override Builder CreateBuilder(SclConstrBlock node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclConstrBlock>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the four children in slot order; CreateObject reads them back in that
            /// identical order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(SclConstrBlock node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.SelfInvocation);
                node.BlockStats.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }

            /// <summary>
            /// Uses the filler overload, so members read from the stream are not null-checked; each
            /// cast throws if the value read is not of the expected node type.
            /// </summary>
            protected override SclConstrBlock CreateObject(SerializerContext ctx)
            {
                return new SclConstrBlock(
                    (SclPunctuator)ctx.Read(), (SclSelfInvocation)ctx.Read(), global::Zenletia.Common.AST.Sequence<SclSemiBlockStat>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclConstrBlock>
        {
            /// <summary>
            /// Only the self-invocation and the statements are held here; the braces are not part
            /// of the builder's state.
            /// </summary>
            Member<SclSelfInvocation> selfInvocation;
            Sequence<SclSemiBlockStat> blockStats;

            /// <summary>
            /// Copying the origin's members means any member left untouched survives the build
            /// unchanged.
            /// </summary>
            public Builder(SclConstrBlock origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.selfInvocation.Value = origin.SelfInvocation;
                    this.blockStats = origin.BlockStats;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.ConstrBlock;
                }
            }

            /// <summary>
            /// Null is rejected on set, so the member can be null only if it was never assigned.
            /// </summary>
            public SclSelfInvocation SelfInvocation
            {
                get
                {
                    return selfInvocation.Value;
                }
                set
                {
                    selfInvocation.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SelfInvocation value can't be null."), this);
                }
            }
            public TBuilder GetSelfInvocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSelfInvocation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSelfInvocation, TNode, TBuilder>(factory, ref selfInvocation);
            }
            public SclSelfInvocation.Builder GetSelfInvocationBuilder()
            {
                return GetSelfInvocationBuilder<SclSelfInvocation, SclSelfInvocation.Builder>(SclSelfInvocation.Factory);
            }
            public void SetSelfInvocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSelfInvocation
            {
                selfInvocation.SetBuilder(builder, this);
            }
            /// <summary>
            /// Exposes the selfInvocation field by reference through a proxy, so writes made
            /// through it update this builder.
            /// </summary>
            public MemberProxy<SclSelfInvocation> GetSelfInvocationSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.selfInvocation);
            }
            SequenceBuilder<SclSemiBlockStat> blockStatsBuilder;
            /// <summary>
            /// Lazily wraps the current statement sequence and keeps that builder until BlockStats
            /// is reassigned.
            /// </summary>
            public SequenceBuilder<SclSemiBlockStat> BlockStatsBuilder
            {
                get
                {
                    return blockStatsBuilder ?? (blockStatsBuilder = CreateSequenceBuilder<SclSemiBlockStat>(this.blockStats));
                }
            }

            public Sequence<SclSemiBlockStat> BlockStats
            {
                get { return this.blockStats; }
                set
                {
                    this.blockStats = value;
                    SetModified();
                    // Clearing the cached builder makes the next BlockStatsBuilder access start
                    // from the new sequence, and it makes BuildImpl use that sequence instead of
                    // stale edits.
                    blockStatsBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SclConstrBlock BuildImpl()
            {
                // With an origin, a nested self-invocation builder, if one is set, is built and
                // takes precedence over the stored value, and the statements follow the same rule;
                // Copy then supplies the origin's braces.
                if (Origin != null)
                {
                    return Origin.Copy(
                        selfInvocation.Builder?.Build() ?? selfInvocation.Value,
                        blockStatsBuilder?.Build() ?? blockStats,
                        CopyTrackerToken);
                }

                // Without an origin, the node is emitted fresh together with this builder's
                // comments, and no braces are passed from here. An ArgumentNullException raised
                // while emitting is rethrown through GetMissingMemberException.
                try
                {
                    return SclEmit.Instance.ConstrBlock(
                        selfInvocation.Builder?.Build() ?? selfInvocation.Value,
                        blockStatsBuilder?.Build() ?? blockStats,
                        base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
