/*
 * Models a Python block as a compound node that holds one sequence of statements, Stats. Each
 * construction path either validates the sequence, throwing ArgumentNullException when it is null,
 * or takes it unchecked for the serializer; the error and dummy constructors build placeholder
 * nodes instead. Tree walkers see the sequence as a single slot. Copy and Replace build new blocks
 * through PyEmit.Instance. The nested Builder gathers changes and then produces either a tracked
 * copy of its origin block or a new block.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyBlock : PyCompound
    {
        public readonly Sequence<PyStat> Stats;

        public const string NodeName = "Block";

        /// <summary>
        /// The name comes from the first statement, so an empty Stats yields null and callers must
        /// cope with a null name.
        /// </summary>
        public override string GetName()
        {
            return Stats.FirstOrDefault()?.GetName();
        }

        #region auto-generated

        #region constructor
        /// <summary>
        /// MemberValidation runs while the chained call's arguments are evaluated, so a null
        /// sequence throws before any base constructor runs; because it either returns true or
        /// throws, the value stored is always the argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyBlock(Sequence<PyStat> stats) : this(MemberValidation(stats) ? stats : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyStat> stats)
        {
            string name =
                stats == null ? nameof(Stats) :
                null;

            if (name != null)
                throw new ArgumentNullException(name, "PyBlock must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter exists only to select this overload over the validating one; the
        /// serializer calls it, so stats is stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBlock(Sequence<PyStat> stats, int __filler) : base(0)
        {
            this.Stats = stats;
        }

        [ExcludeFromCodeCoverage]
        internal PyBlock(Sequence<PyStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null)
        {
        }

        /// <summary>
        /// Passes isError false to mark a real node, whereas the dummy constructor passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBlock(ref LocationInfo locationInfo, Sequence<PyStat> stats) : base(ref locationInfo, false)
        {
            this.Stats = stats;
        }

        #region Null location constructors
        [ExcludeFromCodeCoverage]
        protected PyBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from parsed text. Used by the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyBlock(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a dummy node to permit incomplete definitions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBlock(PlainAtom node) : base(node)
        {
        }
        #endregion
        #endregion

        #region IAst implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Block; }
        }

        /// <summary>
        /// Stats is slot 0, the only slot SlotCount reports, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Stats.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        #region IFactoryCreator implementation
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static Factory416 factory;
        [ExcludeFromCodeCoverage]
        private class Factory416 : Factory<PyBlock, PyBlock.Builder>
        {
            protected override PyBlock CreateErrorNode(ref LocationInfo location)
            {
                return new PyBlock(ref location);
            }

            protected override PyBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyBlock(text);
            }

            #region BuilderFactory

            public override Builder CreateBuilder(PyBlock node)
            {
                return new Builder(node);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyBlock, Builder> Factory
        {
            get { return factory ?? (factory = new Factory416()); }
        }
        #endregion

        #region Copy methods
        /// <summary>
        /// A null argument keeps the current Stats, so Copy() with no arguments duplicates the
        /// block; the copy is then handed to TrackCopy together with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBlock Copy(Sequence<PyStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateBlock(stats ?? Stats);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new block from Stats after ctx has applied its replacements to the sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateBlock(ctx.Apply(Stats));
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyBlock>
        {
            /// <summary>
            /// Key reports this fixed constant, distinct from the other serializer keys shown here.
            /// </summary>
            const long uniqueKey = 638309936253283510L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Only the statement sequence is written, and CreateObject reads it back in the same
            /// shape through Sequence&lt;PyStat&gt;.Read.
            /// </summary>
            protected override void WriteChildren(PyBlock node, SerializerContext ctx)
            {
                SequenceExt.Serialize(node.Stats, ctx);
            }

            protected override PyBlock CreateObject(SerializerContext ctx)
            {
                return new PyBlock(Sequence<PyStat>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyBlock>
        {
            /// <summary>
            /// StatsBuilder creates this lazily from stats; once it exists, BuildImpl uses its
            /// result in place of stats.
            /// </summary>
            SequenceBuilder<PyStat> statsBuilder;

            public Builder(PyBlock origin = null) : base(origin)
            {

                if (origin != null)
                {
                    stats = origin.Stats;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.Block; }
            }

            public SequenceBuilder<PyStat> StatsBuilder
            {
                get { return statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats)); }
            }

            Sequence<PyStat> stats;
            public Sequence<PyStat> Stats
            {
                get { return stats; }
                // Clearing statsBuilder makes the newly assigned sequence the one BuildImpl uses;
                // without this, earlier edits made through StatsBuilder would win.
                set { stats = value; SetModified(); statsBuilder = null; }
            }

            /// <summary>
            /// With an origin, this returns a tracked copy of that block; without one, it emits a
            /// new block and turns an ArgumentNullException for a missing Stats into the builder's
            /// missing-member exception.
            /// </summary>
            protected override PyBlock BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.Block(statsBuilder?.Build() ?? stats);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #endregion
    }
}
