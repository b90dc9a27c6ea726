/*
 * Represents a parsed TPT script as a node with one child, the statement sequence, and supplies
 * what the AST framework needs around it. The internal constructors check that the statements are
 * not null before delegating. The protected filler constructor, used by deserialization, skips
 * that check. Copies and rewritten nodes are created by TdsEmit and then recorded with TrackCopy.
 * The nested Builder collects edits and produces either a copy of its origin or a fresh node, and
 * the nested Serializer writes and reads the statement sequence under a fixed key.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Teradata Parallel Transporter (TPT) Unit (<see cref="NodeName"/>).
    /// </summary>
    public class TdsTptUnit : TdsUnit, ISqlCodeUnit
    {
        public string CodeUnitCategory => "SCRIPT";

        public ElementKind GetElementKind()
        {
            return ElementKind.Tpt;
        }

        /// <summary>
        /// Validates first, then forwards to the protected filler constructor; MemberValidation is
        /// called inside the initializer because that is the only code that runs before the chained
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptUnit(Sequence<IScriptStat> stats)
            : this(MemberValidation(stats) ? stats : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<IScriptStat> stats)
        {
            // Throws ArgumentNullException naming Stats when the sequence is null and otherwise
            // returns true, so it never yields false and the callers' null branch is never taken.
            var identifier =
                stats == null ? "Stats" :
                default;
            if (identifier != null) throw new ArgumentNullException(identifier, "TdsTptUnit must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one; no null check runs
        /// here, which lets the serializer rebuild a node from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUnit(Sequence<IScriptStat> stats, int __filler)
            : base(stats, 0)
        {
        }

        /// <summary>
        /// Same validation as above, but keeps the source location by chaining to the
        /// location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stats) ? stats : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats)
            : base(ref locationInfo, stats)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUnit(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so a node built from a location alone is marked as an error
        /// node; NodeFactory uses this form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUnit(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptUnit;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the statement sequence, which fills the slot itself; any other index,
            // including 1 since SlotCount is 1, throws.
            if (index == 0)
            {
                return Stats.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "TptUnit";

        private const long uniqueKey = 639276723739298447L;

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field, so later reads return the same
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdsTptUnit, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Lets code working against the TdsUnit base copy this unit; it forwards to Copy, so a
        /// null stats keeps the current statements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsUnit CopyUnit(Sequence<IScriptStat> stats, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(stats, trackerTokenSource);
        }

        

        /// <summary>
        /// Copies the current node instance with changes to its direct children nodes.
        /// </summary>
        /// <param name="stats">Node to replace field <see cref="Stats"/>.</param>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        [ExcludeFromCodeCoverage]
        public TdsTptUnit Copy(Sequence<IScriptStat> stats = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null stats, the default, falls back to the current Stats, so Copy() yields a node
            // with the same statements.
            var newNode = TdsEmit.Instance.CreateTptUnit(stats ?? Stats);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new unit from whatever the replacer returns for the statement sequence.
            return TdsEmit.Instance.CreateTptUnit
                (ctx.Apply(Stats));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptUnit, Builder>
        {
            protected override TdsTptUnit CreateErrorNode(ref LocationInfo location) { return new TdsTptUnit(ref location); }

            protected override TdsTptUnit CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptUnit(text); }

            public override Builder CreateBuilder(TdsTptUnit node) { return new Builder(node); }
        }

        /// <summary>
        /// <see cref="TdsTptUnit"/> Serializer (<see cref="TdsTptUnit"/>).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptUnit>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptUnit node, SerializerContext ctx)
            {
                node.Stats.Serialize(ctx);
            }

            protected override TdsTptUnit CreateObject(SerializerContext ctx)
            {
                // Reads the sequence in the position WriteChildren wrote it and builds through the
                // filler constructor, so no null validation runs on deserialized data.
                return new TdsTptUnit(Sequence<IScriptStat>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// <see cref="TdsTptUnit"/> Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptUnit>
        {
            /// <summary>
            /// Seeded from the origin; once StatsBuilder exists, its result takes precedence over
            /// this field at build time.
            /// </summary>
            private Sequence<IScriptStat> stats;

            private SequenceBuilder<IScriptStat> statsBuilder;

            public Builder(TdsTptUnit origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.stats = origin.Stats;
                }
            }

            public override int TypeId => TdsConstants.TptUnit;

            /// <summary>
            /// Created lazily from the current stats; from then on its result wins over the stats
            /// field until Stats is set again.
            /// </summary>
            public SequenceBuilder<IScriptStat> StatsBuilder => statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats));

            /// <summary>
            /// Sequence of statements that make up the TPT script.
            /// </summary>
            public Sequence<IScriptStat> Stats
            {
                get
                {
                    return stats;
                }
                set
                {
                    stats = value;
                    SetModified();
                    // Dropping the sequence builder makes the value just assigned the one
                    // BuildImpl uses.
                    statsBuilder = null;
                }
            }

            protected override TdsTptUnit BuildImpl()
            {
                // With an origin, a null result keeps the origin's statements: setting Stats to
                // null and building yields a copy with the origin's Stats, because Copy falls back
                // on null.
                if (this.Origin != null) return this.Origin.Copy(statsBuilder?.Build() ?? this.stats, this.CopyTrackerToken);

                try
                {
                    return TdsEmit.Instance.TptUnit(statsBuilder?.Build() ?? this.stats);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
