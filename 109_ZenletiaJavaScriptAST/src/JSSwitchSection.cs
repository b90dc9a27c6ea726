/*
 * Represents one section of a switch body: a sequence of labels followed by a sequence of
 * statements. It also exposes its statements through IJSBlock, so code that handles statement
 * blocks in general can read and replace them. Construction, slots, serialization, Replace and
 * Copy all treat the labels as child 0 and the statements as child 1. The nested builder keeps
 * each sequence either as a value or as a lazily made sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Zenletia.JavaScript.AST {
    public  class JSSwitchSection : JSCompound, IJSBlock { 
        public readonly  Sequence<JSSwitchLabel> Labels;
        public readonly  Sequence<JSStat> Stats;
    
        public  const string NodeName = "SwitchSection";
        
        private  static NodeFactory factory;
        
        /// <summary>
        /// The explicit IJSBlock members map onto Stats. The block copy replaces only the
        /// statements and keeps Labels, because a null labels argument falls back to the current
        /// labels.
        /// </summary>
        Sequence<JSStat> IJSBlock.Stats { get { return Stats; } }
        
        IJSBlock IJSBlock.Copy(Sequence<JSStat> stats) { return Copy(default(Sequence<JSSwitchLabel>), stats, default(ICopyTrackerTokenSource)); }
        
        [ExcludeFromCodeCoverage]
        internal JSSwitchSection(Sequence<JSSwitchLabel> labels, Sequence<JSStat> stats):
            this(MemberValidation(labels, stats)? labels:default(Sequence<JSSwitchLabel>), stats, __filler:0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<JSSwitchLabel> labels, Sequence<JSStat> stats) {
            // Labels is checked first, so when both are null the exception names "Labels".
            var nullMember = labels == null? "Labels":
                stats == null? "Stats":
                null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "JSSwitchSection must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchSection(Sequence<JSSwitchLabel> labels, Sequence<JSStat> stats, int __filler): base(0) {
            this.Labels = labels;
            this.Stats = stats;
        }
        
        [ExcludeFromCodeCoverage]
        internal JSSwitchSection(Sequence<JSSwitchLabel> labels, Sequence<JSStat> stats, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(labels, stats)? labels:default(Sequence<JSSwitchLabel>), stats) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchSection(ref LocationInfo locationInfo, Sequence<JSSwitchLabel> labels, Sequence<JSStat> stats): base(ref locationInfo, false) {
            this.Labels = labels;
            this.Stats = stats;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchSection(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
            
        [ExcludeFromCodeCoverage]
        protected internal JSSwitchSection(Sequence<PlainAtom> text): base(text) { }
         
        [ExcludeFromCodeCoverage]
        protected internal JSSwitchSection(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchSection(PlainAtom node): base(node) { }
         
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.SwitchSection; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 fills from Labels and index 1 from Stats, each through the sequence's own
            // Fill. Index 2 or above throws, which matches SlotCount of 2.
            if (index == 0) return Labels.Fill(ref slot); else if (index == 1) return Stats.Fill(ref slot); else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        [ExcludeFromCodeCoverage]
        public static Factory<JSSwitchSection, Builder> Factory { get { return factory?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        public JSSwitchSection Copy(Sequence<JSSwitchLabel> labels = null, Sequence<JSStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = JSEmit.Instance.CreateSwitchSection(labels?? Labels, stats?? Stats);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
         
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateSwitchSection(ctx.Apply(Labels), ctx.Apply(Stats));

        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<JSSwitchSection, Builder> {
            protected override JSSwitchSection CreateErrorNode(ref LocationInfo location){
                return new JSSwitchSection(ref location);
            }
            
            protected override JSSwitchSection CreateErrorNode(Sequence<PlainAtom> text){
                return new JSSwitchSection(text);
            }
            
            public override Builder CreateBuilder(JSSwitchSection node){
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<JSSwitchSection> { 
            public override long Key { get { return JSSwitchSection.uniqueKey; } }
            
            protected override void WriteChildren(JSSwitchSection node, SerializerContext ctx) {
                // Labels are written before Stats, and CreateObject reads them back in that order
                // because C# evaluates arguments left to right.
                node.Labels.Serialize(ctx);
                node.Stats.Serialize(ctx);
            }
            
            protected override JSSwitchSection CreateObject(SerializerContext ctx) {
                var result = new JSSwitchSection(Sequence<JSSwitchLabel>.Read(ctx), Sequence<JSStat>.Read(ctx), __filler:0);
                return result;
            }
        } 
        
        private  const long uniqueKey = 635931956087602750L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSSwitchSection> {
            private  Sequence<JSSwitchLabel> labels;
            /// <summary>
            /// Each sequence has a plain value and an optional builder. Once a builder is created,
            /// BuildImpl uses its result instead of the value.
            /// </summary>
            private  SequenceBuilder<JSSwitchLabel> labelsBuilder;
            private  Sequence<JSStat> stats;
            private  SequenceBuilder<JSStat> statsBuilder;
            
            
            public Builder(JSSwitchSection origin = null) : base(origin) {
                if (origin != null) {
                    this.labels = origin.Labels;
                    this.stats = origin.Stats;
                }
            }
            
            public override int TypeId { get { return JSConstants.SwitchSection; } }    
                
                public SequenceBuilder<JSSwitchLabel> LabelsBuilder {
                    // Created on first access from the current labels and cached until Labels is
                    // assigned.
                    get { return labelsBuilder?? (labelsBuilder = CreateSequenceBuilder(labels)); }
                }

                public Sequence<JSSwitchLabel> Labels {
                    get { return labels; }
                    // Assigning replaces the value, marks the builder modified and drops the
                    // sequence builder, discarding any edits made through it.
                    set {labels = value; SetModified(); labelsBuilder = null; }
                }
                
                public SequenceBuilder<JSStat> StatsBuilder {
                    // Created lazily from the current statements in the same way as LabelsBuilder.
                    get { return statsBuilder?? (statsBuilder = CreateSequenceBuilder(stats)); }
                }

                public Sequence<JSStat> Stats {
                    get { return stats; }
                    set {stats = value; SetModified(); statsBuilder = null; }
                }
            
            protected override JSSwitchSection BuildImpl() {
                    // Each sequence resolves to its builder's result when a builder exists, and to
                    // the stored value otherwise. With an origin, the result comes from Copy.
                    // Without one, it comes from JSEmit.Instance.SwitchSection, and any
                    // ArgumentNullException from that call is turned into a missing-member error.
                    if(Origin != null) return Origin.Copy(labelsBuilder?.Build() ?? labels, statsBuilder?.Build() ?? stats, CopyTrackerToken);
                    else {try {return JSEmit.Instance.SwitchSection(labelsBuilder?.Build() ?? labels, statsBuilder?.Build() ?? stats);}catch(ArgumentNullException ex){throw GetMissingMemberException(ex);}}
            }

        }
    }
}
