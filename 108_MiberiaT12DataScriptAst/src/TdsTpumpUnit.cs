/*
 * Defines the node for a TPump top-level script unit: a TdsUnit whose only child is its sequence
 * of script statements. It reports element kind Tpump and the fixed code unit category "SCRIPT".
 * The internal constructors null-check the statements. The protected constructors hand them to
 * TdsUnit or build error nodes from a location or from text. CopyUnit lets generic TdsUnit code
 * request a copy with new statements and still get a Tpump unit back. The Builder holds either a
 * whole sequence or a lazily created sequence builder, and when it has an origin it builds through
 * Copy so that copy tracking applies.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTpumpUnit : TdsUnit,
        ISqlCodeUnit, IScriptTopLevelElement
    {
        public const string NodeName = "TpumpUnit";

        /// <summary>
        /// The same constant is returned for every instance.
        /// </summary>
        public string CodeUnitCategory => "SCRIPT";

        public ElementKind GetElementKind() => ElementKind.Tpump;

        /// <summary>
        /// Passing null stats throws ArgumentNullException in MemberValidation, before the base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTpumpUnit(Sequence<IScriptStat> stats)
            : this(MemberValidation(stats) ? stats : null, default) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<IScriptStat> stats)
        {
            string nullArg = stats == null ? "Stats" : null;
            if (nullArg != null)
            {
                throw new System.ArgumentNullException(nullArg, "TdsTpumpUnit must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload. Stats are passed on unchecked, as the
        /// serializer needs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTpumpUnit(Sequence<IScriptStat> stats, int __filler)
          : base(stats, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal TdsTpumpUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(stats) ? stats : null) { }

        [ExcludeFromCodeCoverage]
        protected TdsTpumpUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats)
          : base(ref locationInfo, stats)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTpumpUnit(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTpumpUnit(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTpumpUnit(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTpumpUnit(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TpumpUnit;

        /// <summary>
        /// The whole statement sequence occupies slot 0. The sequence fills the slot itself instead
        /// of being stored as a single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Stats.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;


        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTpumpUnit, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Routes the base class's copy request to Copy, so the result keeps this concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsUnit CopyUnit(Sequence<IScriptStat> stats, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(stats, trackerTokenSource);
        }

        /// <summary>
        /// A null stats argument means keep the current Stats, so this method cannot clear the
        /// statements. Copy() rebuilds the unit around the same sequence, while Copy(s) swaps in s.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTpumpUnit Copy(
          Sequence<IScriptStat> stats = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance
                         .CreateTpumpUnit(
                              stats ?? Stats
                          );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTpumpUnit>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTpumpUnit node, SerializerContext ctx)
            {
                // The statements are written as a sequence. CreateObject must read them back with
                // Sequence.Read in the same form.
                node.Stats.Serialize(ctx);
            }

            protected override TdsTpumpUnit CreateObject(SerializerContext ctx)
            {
                return new TdsTpumpUnit(Sequence<IScriptStat>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723739510844L;

        /// <summary>
        /// Applies the replacer to every statement in the sequence and emits a new unit from the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTpumpUnit(
                        ctx.Apply<IScriptStat>(Stats)
                        );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTpumpUnit, Builder>
        {
            protected override TdsTpumpUnit CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTpumpUnit(ref location);
            }

            protected override TdsTpumpUnit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTpumpUnit(text);
            }

            public override Builder CreateBuilder(TdsTpumpUnit node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTpumpUnit>
        {
            /// <summary>
            /// The statements live in two forms. stats is a whole sequence, while statsBuilder is
            /// created from it on first use of StatsBuilder for per-element edits. At build time
            /// the pending builder wins over stats.
            /// </summary>
            private Sequence<IScriptStat> stats;
            private SequenceBuilder<IScriptStat> statsBuilder;

            public Builder(TdsTpumpUnit origin = default)
              : base(origin)
            {
                if (origin != null)
                {
                    this.stats = origin.Stats;
                }
            }

            public override int TypeId => TdsConstants.TpumpUnit;

            public SequenceBuilder<IScriptStat> StatsBuilder => this.statsBuilder ?? (this.statsBuilder = CreateSequenceBuilder(this.stats));
            public Sequence<IScriptStat> Stats
            {
                get
                {
                    return this.stats;
                }
                // Setting a whole sequence drops any statsBuilder, so edits already made through
                // it are discarded. The builder is also marked modified.
                set
                {
                    this.stats = value;
                    this.SetModified();
                    this.statsBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, the build goes through Copy so the result is tracked with
            /// CopyTrackerToken. Because Copy treats null as keep, setting Stats to null on a
            /// builder made from a node still yields that node's statements. Without an origin,
            /// null statements reach TdsEmit and become a missing-member exception.
            /// </summary>
            protected override TdsTpumpUnit BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                          stats: ((BaseBuilder<Sequence<IScriptStat>>)this.statsBuilder)?.Build() ?? this.stats,
                          trackerTokenSource: this.CopyTrackerToken
                          );
                }
                try
                {
                    return TdsEmit.Instance.TpumpUnit(
                          ((BaseBuilder<Sequence<IScriptStat>>)this.statsBuilder)?.Build() ?? this.stats
                          );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
