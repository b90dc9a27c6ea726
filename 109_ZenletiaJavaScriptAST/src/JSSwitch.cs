/*
 * Represents a JavaScript switch statement as a node with seven ordered children: the switch
 * keyword, parentheses around the tested expression, and braces around a sequence of sections. The
 * internal constructors reject null children before storing them. The slot accessor, the
 * serializer and Replace all walk the children in that same order. Copy lets only the expression
 * and the sections change and reuses the original tokens. The nested builder holds the expression
 * as a member that can carry either a value or a builder, keeps the sections as a sequence or a
 * lazily made sequence builder, and resolves both when it builds.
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
    public  class JSSwitch : JSStat { 
        public readonly  JSKeyword Switch;
        public readonly  JSPunctuator Lpar;
        public readonly  JSExpr Expr;
        public readonly  JSPunctuator Rpar;
        public readonly  JSPunctuator Lbrace;
        public readonly  Sequence<JSSwitchSection> Sections;
        public readonly  JSPunctuator Rbrace;
    
        public  const string NodeName = "Switch";
        
        private  static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        internal JSSwitch(JSKeyword @switch, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSPunctuator lbrace, Sequence<JSSwitchSection> sections, JSPunctuator rbrace):
            this(MemberValidation(@switch, lpar, expr, rpar, lbrace, sections, rbrace)? @switch:default(JSKeyword), lpar, expr, rpar, lbrace, sections, rbrace, __filler:0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @switch, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSPunctuator lbrace, Sequence<JSSwitchSection> sections, JSPunctuator rbrace) {
            // Checks run in field order and only the first null is reported. For example, with
            // lpar and sections both null, the exception names "Lpar". A null keyword is reported
            // under NodeName, which is "Switch".
            var nullMember = @switch == null? NodeName:
                lpar == null? "Lpar":
                expr == null? "Expr":
                rpar == null? "Rpar":
                lbrace == null? "Lbrace":
                sections == null? "Sections":
                rbrace == null? "Rbrace":
                null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "JSSwitch must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitch(JSKeyword @switch, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSPunctuator lbrace, Sequence<JSSwitchSection> sections, JSPunctuator rbrace, int __filler): base(0) {
            this.Switch = @switch;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
            this.Lbrace = lbrace;
            this.Sections = sections;
            this.Rbrace = rbrace;
        }
        
        [ExcludeFromCodeCoverage]
        internal JSSwitch(JSKeyword @switch, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSPunctuator lbrace, Sequence<JSSwitchSection> sections, JSPunctuator rbrace, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(@switch, lpar, expr, rpar, lbrace, sections, rbrace)? @switch:default(JSKeyword), lpar, expr, rpar, lbrace, sections, rbrace) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitch(ref LocationInfo locationInfo, JSKeyword @switch, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSPunctuator lbrace, Sequence<JSSwitchSection> sections, JSPunctuator rbrace): base(ref locationInfo, false) {
            this.Switch = @switch;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
            this.Lbrace = lbrace;
            this.Sections = sections;
            this.Rbrace = rbrace;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitch(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
            
        [ExcludeFromCodeCoverage]
        protected internal JSSwitch(Sequence<PlainAtom> text): base(text) { }
         
        /// <summary>
        /// Builds an error node from a location only, leaving every child field unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSSwitch(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitch(PlainAtom node): base(node) { }
         
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Switch; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Each index maps to a field in order, from 0 for Switch to 6 for Rbrace. Index 5
            // hands the slot to the Sections sequence to fill. Index 7 and above, or a negative
            // index, throws, which matches SlotCount of 7.
            switch (index) {
                case 0: return slot.Fill(Switch);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Expr);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(Lbrace);
                case 5: return Sections.Fill(ref slot);
                case 6: return slot.Fill(Rbrace);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }
        
        [ExcludeFromCodeCoverage]
        public static Factory<JSSwitch, Builder> Factory { get { return factory?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        public JSSwitch Copy(JSExpr expr = null, Sequence<JSSwitchSection> sections = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = JSEmit.Instance.CreateSwitch(Switch, Lpar, expr?? Expr, Rpar, Lbrace, sections?? Sections, Rbrace);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
         
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateSwitch(ctx.Apply(Switch), ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar), ctx.Apply(Lbrace), ctx.Apply(Sections), ctx.Apply(Rbrace));

        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<JSSwitch, Builder> {
            protected override JSSwitch CreateErrorNode(ref LocationInfo location){
                return new JSSwitch(ref location);
            }
            
            protected override JSSwitch CreateErrorNode(Sequence<PlainAtom> text){
                return new JSSwitch(text);
            }
            
            public override Builder CreateBuilder(JSSwitch node){
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<JSSwitch> { 
            public override long Key { get { return JSSwitch.uniqueKey; } }
            
            protected override void WriteChildren(JSSwitch node, SerializerContext ctx) {
                // The write order must match the read order in CreateObject, because children are
                // read back by position. Sections goes through the sequence's own serializer.
                ctx.Write(node.Switch);
                ctx.Write(node.Lpar);
                ctx.Write(node.Expr);
                ctx.Write(node.Rpar);
                ctx.Write(node.Lbrace);
                node.Sections.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }
            
            protected override JSSwitch CreateObject(SerializerContext ctx) {
                // C# evaluates the arguments left to right, so each Read call takes the next child
                // in write order. The filler overload skips null validation.
                var result = new JSSwitch((JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), (JSExpr)ctx.Read(), (JSPunctuator)ctx.Read(), (JSPunctuator)ctx.Read(), Sequence<JSSwitchSection>.Read(ctx), (JSPunctuator)ctx.Read(), __filler:0);
                return result;
            }
        } 
        
        private  const long uniqueKey = 635931956087446499L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSSwitch> {
            /// <summary>
            /// Can hold an expression value, or a builder set through SetExprBuilder; BuildImpl
            /// resolves it through GetValue.
            /// </summary>
            private  Member<JSExpr> expr;
            private  Sequence<JSSwitchSection> sections;
            /// <summary>
            /// Created only on first access to SectionsBuilder. While it exists, BuildImpl uses its
            /// built result instead of sections.
            /// </summary>
            private  SequenceBuilder<JSSwitchSection> sectionsBuilder;
            
            
            public Builder(JSSwitch origin = null) : base(origin) {
                // Seeds only the editable members from the origin, because Copy takes the tokens
                // from the origin itself.
                if (origin != null) {
                    this.expr.Value = origin.Expr;
                    this.sections = origin.Sections;
                }
            }
            
            public override int TypeId { get { return JSConstants.Switch; } }    
                
                public JSExpr Expr {
                    get { return this.expr.Value; }
                    // A null value throws here rather than at build time; SetValue also receives
                    // this builder.
                    set { this.expr.SetValue(value?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
                }
                
                /// <summary>
                /// Returns a builder for the expression made through the given factory and bound to
                /// the expr member by reference.
                /// </summary>
                public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : JSExpr
                        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return GetBuilder<JSExpr, TNode, TBuilder>(factory, ref this.expr);
                }
                
                public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                            where TNode : JSExpr {
                    this.expr.SetBuilder(builder, this);
                }
                
                public MemberProxy<JSExpr> GetExprSlot(){
                    // The lambda returns the expr field by reference, so the proxy reads and
                    // writes this builder's own member.
                    return CreateMemberProxy(this, b => ref b.expr);
                }
                
                public SequenceBuilder<JSSwitchSection> SectionsBuilder {
                    get { return sectionsBuilder?? (sectionsBuilder = CreateSequenceBuilder(sections)); }
                }

                public Sequence<JSSwitchSection> Sections {
                    get { return sections; }
                    // Assigning a sequence drops any existing sequence builder, so edits made
                    // through an earlier SectionsBuilder are discarded and the new value is what
                    // BuildImpl uses.
                    set {sections = value; SetModified(); sectionsBuilder = null; }
                }
            
            protected override JSSwitch BuildImpl() {
                    // With an origin, Copy keeps the origin's tokens and takes the resolved
                    // expression and sections. Otherwise JSEmit.Instance.Switch builds from those
                    // two values plus Comments, and any ArgumentNullException it throws is turned
                    // into a missing-member error.
                    if(Origin != null) return Origin.Copy(expr.GetValue(), sectionsBuilder?.Build() ?? sections, CopyTrackerToken);
                    else {try {return JSEmit.Instance.Switch(expr.GetValue(), sectionsBuilder?.Build() ?? sections, Comments);}catch(ArgumentNullException ex){throw GetMissingMemberException(ex);}}
            }

        }
    }
}
