/*
 * Represents the JavaScript super keyword as an expression node holding one keyword token.
 * Internal constructors null-check the token and then hand it to protected constructors that only
 * store it. The error-node constructors are reached through the nested factory. The nested
 * serializer writes and reads the single child, and the builder either copies an origin node or
 * asks JSEmit.Instance for a fresh one.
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
    public  class JSSuper : JSExpr { 
        public readonly  JSKeyword Super;
    
        public  const string NodeName = "Super";
        
        private  static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        internal JSSuper(JSKeyword super):
            this(MemberValidation(super)? super:default(JSKeyword), __filler:0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword super) {
            // A null keyword is reported under the parameter name NodeName, which is "Super".
            var nullMember = super == null? NodeName: null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "JSSuper must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSuper(JSKeyword super, int __filler): base(0) {
            this.Super = super;
        }
        
        [ExcludeFromCodeCoverage]
        internal JSSuper(JSKeyword super, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(super)? super:default(JSKeyword)) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSuper(ref LocationInfo locationInfo, JSKeyword super): base(ref locationInfo, false) {
            this.Super = super;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSuper(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
            
        [ExcludeFromCodeCoverage]
        protected internal JSSuper(Sequence<PlainAtom> text): base(text) { }
         
        /// <summary>
        /// Builds an error node from a location alone by passing isError true to the base, so Super
        /// stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSSuper(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSuper(PlainAtom node): base(node) { }
         
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Super; } }
        
        /// <summary>
        /// Slot 0 is the only child, matching SlotCount of 1, so any other index, such as 1,
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(Super); else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSSuper, Builder> Factory { get { return factory?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Creates a new node through JSEmit.Instance with the same keyword token, then passes the
        /// result and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSSuper Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = JSEmit.Instance.CreateSuper(Super);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
         
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateSuper(ctx.Apply(Super));

        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<JSSuper, Builder> {
            protected override JSSuper CreateErrorNode(ref LocationInfo location){
                return new JSSuper(ref location);
            }
            
            protected override JSSuper CreateErrorNode(Sequence<PlainAtom> text){
                return new JSSuper(text);
            }
            
            public override Builder CreateBuilder(JSSuper node){
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<JSSuper> { 
            public override long Key { get { return JSSuper.uniqueKey; } }
            
            /// <summary>
            /// Writes the keyword as the only child. CreateObject reads it back from the same
            /// position, so the two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(JSSuper node, SerializerContext ctx) {
                ctx.Write(node.Super);
            }
            
            protected override JSSuper CreateObject(SerializerContext ctx) {
                var result = new JSSuper((JSKeyword)ctx.Read(), __filler:0);
                return result;
            }
        } 
        
        private  const long uniqueKey = 637496841226246026L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSSuper> {
            
            public Builder(JSSuper origin = null) : base(origin) {
            }
            
            public override int TypeId { get { return JSConstants.Super; } }    
            
            /// <summary>
            /// With an origin, the builder returns a copy of it. Otherwise it creates the node from
            /// Comments alone, and an ArgumentNullException from that call is rethrown as the error
            /// built by GetMissingMemberException.
            /// </summary>
            protected override JSSuper BuildImpl() {
                    if(Origin != null) return Origin.Copy(CopyTrackerToken);
                    else {try {return JSEmit.Instance.Super(Comments);}catch(ArgumentNullException ex){throw GetMissingMemberException(ex);}}
            }

        }
        
        /// <summary>
        /// Atomic precedence, because the node is a single keyword.
        /// </summary>
        public override Precedence Precedence {  get { return Precedence.Atomic;}  }
    }
}
