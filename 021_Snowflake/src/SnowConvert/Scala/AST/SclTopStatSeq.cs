/*
 * Represents a sequence of top-level statements separated by semicolons. It is a node with a
 * single required child, TopStats. The internal constructors run MemberValidation before the base
 * constructor. The serializer uses an unchecked protected constructor, and error nodes come from
 * location or text constructors with no child. The nested Builder holds the statement sequence or
 * a lazily made sequence builder. It builds either by copying its origin or by calling SclEmit.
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
    /// Nodes made by the internal constructors always have a non-null TopStats.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001: Should not contain disposable members (by proxy)."), SuppressMessage(
         "Microsoft.Naming", "CA1720:Identifiers should not contain type names")]
    public class SclTopStatSeq: SclCompound
    {
        public readonly Sequence<SclTopStat, SclSemi> TopStats;
        public const string NodeName = "TopStatSeq";
        /// <summary>
        /// Created on first access of Factory and reused after that.
        /// </summary>
        private static TopStatSeqFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637637463347381738L;

        /// <summary>
        /// Because MemberValidation runs inside the chained-constructor argument, a null topStats
        /// throws before the base constructor runs. Otherwise the value passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTopStatSeq(Sequence<SclTopStat, SclSemi> topStats) : this(MemberValidation(topStats) ? topStats : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming TopStats when it is null, and otherwise returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Design", "IDE0060:Remove unused parameter")]
        static bool MemberValidation(Sequence<SclTopStat, SclSemi> topStats)
        {
            string paramName = null;
            if(topStats == null)
            paramName = "TopStats";
            if( paramName != null )
                throw new System.ArgumentNullException(paramName, "SclTopStatSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument separates this unchecked constructor's signature from the
        /// validating internal one. The serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTopStatSeq(Sequence<SclTopStat, SclSemi> topStats, int __filler) : base(0)
        {
            TopStats = topStats;
        }

        [ExcludeFromCodeCoverage]
        internal SclTopStatSeq(Sequence<SclTopStat, SclSemi> topStats, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(topStats) ? topStats : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTopStatSeq(ref LocationInfo locationInfo, Sequence<SclTopStat, SclSemi> topStats) : base(ref locationInfo, false)
        {
            TopStats = topStats;
        }

        /// <summary>
        /// The constructors below create nodes without TopStats. The factory uses them for error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTopStatSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclTopStatSeq(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclTopStatSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTopStatSeq(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.TopStatSeq;

        /// <summary>
        /// Only index 0, the statement sequence, exists. Any other index throws, which keeps
        /// GetSlot consistent with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return TopStats.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SclTopStatSeq, Builder> Factory => factory ?? (factory = new TopStatSeqFactory());
        
        /// <summary>
        /// A null topStats keeps the current sequence, so Copy cannot produce a node without
        /// statements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTopStatSeq Copy(Sequence<SclTopStat, SclSemi> topStats = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateTopStatSeq(topStats ?? TopStats);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Applies the replacer to the statement sequence and wraps the result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            SclEmit.Instance.CreateTopStatSeq(ctx.Apply(TopStats));

        [ExcludeFromCodeCoverage]
        private class TopStatSeqFactory : Factory<SclTopStatSeq, Builder>
        {
            protected override SclTopStatSeq CreateErrorNode(ref LocationInfo location) => new SclTopStatSeq(ref location);

            protected override SclTopStatSeq CreateErrorNode(Sequence<PlainAtom> text) => new SclTopStatSeq(text);

            public override Builder CreateBuilder(SclTopStatSeq node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclTopStatSeq>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The sequence is the only child written. CreateObject reads it back in the same
            /// position.
            /// </summary>
            protected override void WriteChildren(SclTopStatSeq node, SerializerContext ctx)
            {
                node.TopStats.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the unchecked constructor, so the deserialized sequence is not
            /// null-checked.
            /// </summary>
            protected override SclTopStatSeq CreateObject(SerializerContext ctx) =>
                new SclTopStatSeq(Sequence<SclTopStat, SclSemi>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTopStatSeq>
        {
            private Sequence<SclTopStat, SclSemi> topStats;
            private SequenceBuilder<SclTopStat, SclSemi> topStatsBuilder;

            /// <summary>
            /// Starts from the origin's sequence when one is given. Otherwise topStats stays null
            /// until it is set.
            /// </summary>
            public Builder(SclTopStatSeq origin = null) : base(origin)
            {
                if (origin != null)
                    topStats = origin.TopStats;
            }

            public override int TypeId => SclConstants.TopStatSeq;

            /// <summary>
            /// Made from the current topStats on first access. Any edits through it are picked up
            /// by BuildImpl in preference to topStats.
            /// </summary>
            public SequenceBuilder<SclTopStat, SclSemi> TopStatsBuilder =>
                topStatsBuilder ?? (topStatsBuilder = CreateSequenceBuilder(topStats));

            public Sequence<SclTopStat, SclSemi> TopStats
            {
                get => topStats;
                set
                {
                    topStats = value;
                    SetModified();
                    // Dropping the old sequence builder keeps it from overriding the sequence just
                    // assigned.
                    topStatsBuilder = null;
                }
            }

            protected override SclTopStatSeq BuildImpl()
            {
                // With an origin, the node is copied so copy tracking is recorded through
                // CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(topStatsBuilder?.Build() ?? topStats, CopyTrackerToken);
                try
                {
                    // Without an origin, SclEmit builds the node. A null sequence surfaces as
                    // ArgumentNullException, which is converted below.
                    return SclEmit.Instance.TopStatSeq(topStatsBuilder?.Build() ?? topStats);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
