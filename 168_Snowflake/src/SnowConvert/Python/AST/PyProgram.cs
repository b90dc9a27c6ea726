/*
 * Represents a whole Python program as a compound syntax node whose only child is its sequence of
 * statements. The public-facing constructors check that the sequence is not null before any field
 * is set. The protected constructors skip that check, and the serializer and the error-node
 * factory use them. The node itself is never changed after construction: Copy, Replace and Builder
 * each produce a new node through PyEmit.Instance. The Builder holds either a plain statement
 * sequence or a sequence builder created on demand, and it prefers the builder's result when it
 * builds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Program node.
    /// </summary>
    public class PyProgram
        : PyCompound
    {
        /// <summary>
        /// Returns the name of the first statement, or null when the program has no statements,
        /// because FirstOrDefault then yields null and the null-conditional stops there.
        /// </summary>
        public override string GetName() => this.Stats.FirstOrDefault()?.GetName();


        /// <summary>
        /// Set only by the non-error constructors; the error-node constructors leave it null.
        /// </summary>
        public readonly Sequence<PyStat> Stats;
        public const string NodeName = "Program";



        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor-chaining expression; the
        /// argument is evaluated before the chained constructor runs, so a null sequence fails
        /// before any base initialisation. The ArgumentNullException carries the member name
        /// "Stats", which the builder later turns into its missing-member error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyStat> stats)
        {
            string memberName = null
                ?? (stats == null ? "Stats" : null)
            ;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "PyProgram must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int argument only picks the unvalidated overload below; 0 carries no meaning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyProgram(Sequence<PyStat> stats)
            : this(MemberValidation(stats: stats) ? stats : null, 0)
        {
        }
        /// <summary>
        /// Skips validation, so a null sequence read by the serializer is stored as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyProgram(Sequence<PyStat> stats, int __filler)
            : base(0)
        {
            this.Stats = stats;
        }

        /// <summary>
        /// Same validation as above, for nodes that carry a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyProgram(Sequence<PyStat> stats, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stats: stats) ? stats : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyProgram(ref LocationInfo locationInfo, Sequence<PyStat> stats)
            : base(ref locationInfo, isError: false)
        {
            this.Stats = stats;
        }

        /// <summary>
        /// Leaves Stats null; for location-only nodes built by subclasses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyProgram(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atoms; Factory420 uses it when parsing produced only text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyProgram(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error; Stats stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyProgram(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyProgram(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Program;

        /// <summary>
        /// Slot 0 is the statement sequence and is the only valid index, which matches SlotCount of
        /// 1; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Stats.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Returned as the serializer's Key; each node type in these files has its own distinct
        /// value.
        /// </summary>
        const long uniqueKey = 638309936253288990L;

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyProgram>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyProgram node, SerializerContext ctx)
            {
                node.Stats.Serialize(ctx);
            }

            /// <summary>
            /// Reads back the sequence written by WriteChildren and uses the unvalidated
            /// constructor.
            /// </summary>
            protected override PyProgram CreateObject(SerializerContext ctx) => new PyProgram(
                Sequence<PyStat>.Read(ctx),
                0
            );
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static PyProgram.Factory420 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyProgram, Builder> Factory => 
            factory ?? (factory = new Factory420());

        /// <summary>
        /// A null stats argument keeps the current sequence, so Copy cannot set Stats to null.
        /// TrackCopy records the new node as a copy, using the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyProgram Copy(
            Sequence<PyStat> stats = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var obj = PyEmit.Instance.CreateProgram(
                stats ?? this.Stats
            );
            TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        /// <returns>
        /// A new instance of the class containing the substituted nodes.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the context's substituted statements; unlike Copy, it does
            // not call TrackCopy.
            return PyEmit.Instance.CreateProgram(
                ctx.Apply(this.Stats)
            );
        }
        [ExcludeFromCodeCoverage]
        private class Factory420 : Factory<PyProgram, PyProgram.Builder>
        {
            protected override PyProgram CreateErrorNode(ref LocationInfo location)
            {
                return new PyProgram(ref location);
            }

            protected override PyProgram CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyProgram(text);
            }

            public override PyProgram.Builder CreateBuilder(PyProgram node)
            {
                return new PyProgram.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyProgram>
        {
            /// <summary>
            /// Stays null until StatsBuilder is read, so a builder that only sets Stats never
            /// allocates one.
            /// </summary>
            SequenceBuilder<PyStat> statsBuilder;

            Sequence<PyStat> stats;

            public Builder(PyProgram origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.stats = origin.Stats;
                }
            }

            public override int TypeId => PyConstants.Program;

            /// <summary>
            /// On first access, the sequence builder starts from the current stats value.
            /// </summary>
            public SequenceBuilder<PyStat> StatsBuilder => statsBuilder ??
                (statsBuilder = base.CreateSequenceBuilder(stats));

            public Sequence<PyStat> Stats
            {
                get => stats;
                // Discarding the sequence builder makes sure that edits made through it earlier do
                // not override the newly assigned sequence at build time.
                set
                {
                    this.stats = value;
                    this.SetModified();
                    statsBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, the node is copied: the sequence builder's result wins, then stats,
            /// and if both are null Copy falls back to the origin's statements.
            /// </summary>
            protected override PyProgram BuildImpl() =>
                this.Origin != null
                    ? this.Origin.Copy(
                        stats: statsBuilder?.Build() ?? stats,
                        trackerTokenSource: this.CopyTrackerToken
                    )
                    : BuildImplHelper();

            /// <summary>
            /// Without an origin, a null sequence makes the emitter throw ArgumentNullException,
            /// which is rethrown as the builder's missing-member exception.
            /// </summary>
            PyProgram BuildImplHelper()
            {
                try
                {
                    return PyEmit.Instance.Program(
                        statsBuilder?.Build() ?? stats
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
