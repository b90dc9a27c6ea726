/*
 * Defines the root node of a script: a single required sequence of statements, also offered
 * through the IScriptUnit interface via GetStatements. It follows the same lifecycle as the other
 * nodes: validating internal constructors and unchecked ones for deserialization and error
 * recovery. It has one traversal slot and a MEF-exported serializer that writes only the sequence.
 * New nodes come from Copy, Replace and a Builder, which edits the sequence either whole or
 * through a lazily created SequenceBuilder.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Visitor;
namespace Miberia.SnowFlake.Script.Ast {
    public class SfsUnit: SfsCompound, IScriptUnit {
        public readonly Sequence<IScriptStat> Stats;
        /// <summary>
        /// Returns the stored sequence itself as the interface's enumerable, without copying. The
        /// error-node constructors never assign Stats, so on such nodes this returns null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<global::SnowFlake.Common.Script.Ast.IScriptStat> GetStatements () {
            return Stats;
        }
        public const string NodeName = "Unit";
        /// <summary>
        /// Rejects a null sequence before chaining; an empty sequence passes validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfsUnit(Sequence<IScriptStat> stats):this(
                MemberValidation(stats) ? stats : null, 0)
            {}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<IScriptStat> stats)
        {
            string paramName;
            if (null != (paramName =
                     null == stats ? "Stats" :
                    null))
                throw new ArgumentNullException(paramName,
                    "SfsUnit must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked storing constructor used by the serializer's CreateObject; the int only
        /// separates the overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsUnit(Sequence<IScriptStat> stats, int __filler):
            base(0)
            {
                this.Stats = stats;
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfsUnit(Sequence<IScriptStat> stats,
            ref LocationInfo locationInfo):this(ref locationInfo,
                MemberValidation(stats) ? stats : null)
            {}
        /// <summary>
        /// Passes false as the error flag to the base, marking a well-formed node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsUnit(ref LocationInfo locationInfo,
                Sequence<IScriptStat> stats):base(ref locationInfo, false)
            {
                this.Stats = stats;
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsUnit(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
            {}
        /// <summary>
        /// Error node built from raw text; Stats stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal
        SfsUnit(Sequence<PlainAtom> text):base(text){}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfsUnit(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
            {
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsUnit(PlainAtom node):base(node){}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfsConstants.Unit;} }
        /// <summary>
        /// Only index 0 exists, matching SlotCount 1, and the whole sequence fills that one slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override
        int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return Stats.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {get {return 1;}}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfsUnit> {
            public override long Key { get {return uniqueKey;}}
            /// <summary>
            /// Only the sequence is written, and CreateObject reads it back with
            /// Sequence&lt;IScriptStat&gt;.Read.
            /// </summary>
            protected override void WriteChildren(SfsUnit node,
                    SerializerContext ctx)
            {
                node.Stats.Serialize(ctx);
            }
            protected override SfsUnit
                CreateObject(SerializerContext ctx) {
                return new SfsUnit(Sequence<IScriptStat>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfsUnit, Builder> Factory {
            // The factory is created on first access and cached in the static field.
            get {return factory ?? (factory = new NodeFactory());}
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfsUnit, Builder> {
            protected override SfsUnit
                CreateErrorNode(ref LocationInfo location) {
                return new SfsUnit(ref location);
            }
            protected override SfsUnit
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                    return new SfsUnit(text);
            }
            public override Builder
                CreateBuilder(SfsUnit node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        const long uniqueKey = 639276724058053298L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfsUnit Copy(
                Sequence<IScriptStat> stats = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var news = SfsEmit.Instance.CreateUnit(
                    stats ?? Stats
                );
            TrackCopy(news, trackerTokenSource);
            return news;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SfsEmit.Instance.CreateUnit(
                    ctx.Apply(Stats));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfsUnit>
        {

            /// <summary>
            /// Seeds the builder with the origin's sequence so that unchanged builds reproduce it.
            /// </summary>
            public Builder(SfsUnit origin = null): base(origin)
            {
                if (origin != null)
                {
                    stats = origin.Stats;
                }
            }
            public override int TypeId { get { return SfsConstants.Unit;}}
            /// <summary>
            /// Provides a SequenceBuilder for 
            /// <see cref="SfsUnit.Stats">Stats</see> child.
            /// </summary>
            public SequenceBuilder<IScriptStat> StatsBuilder {
                get {
                    return statsBuilder ?? (statsBuilder =
                        CreateSequenceBuilder(stats));
                }
            }

            /// <summary>
            ///  Gets or sets the value of 
            ///  <see cref="SfsUnit.Stats">this.Stats</see> child.
            /// </summary>
            public Sequence<IScriptStat> Stats {
                get { return stats; }
                // Setting a whole sequence drops any pending StatsBuilder, so the new value is
                // what gets built.
                set {
                    stats = value;
                    SetModified();
                    statsBuilder = null;
                }
            }
            private Sequence<IScriptStat> stats;
            private SequenceBuilder<IScriptStat> statsBuilder;
            
            /// <summary>
            /// With an Origin, Copy carries the tracker token. Unlike the other builders shown, the
            /// path without an origin passes no Comments to SfsEmit.Unit, and an
            /// ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override SfsUnit BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                            statsBuilder?.Build() ?? stats,
                        CopyTrackerToken
                    );
                }
                try {
                    return SfsEmit.Instance.Unit(
                            statsBuilder?.Build() ?? stats
                        );
                }
                catch(ArgumentNullException missing) {
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }
}
