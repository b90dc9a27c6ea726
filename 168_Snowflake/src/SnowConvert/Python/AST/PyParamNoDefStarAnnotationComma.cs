/*
 * Represents one parsed parameter made of a star annotation, a comma and an optional type comment,
 * as an immutable node derived from PyParamNoDefaultStarAnnotation. Nodes come from the validating
 * internal constructors, from PyEmit through Copy, Replace and the Builder, or from the
 * Serializer. The Serializer writes the three children in slot order and reads them back through
 * the unvalidated filler constructor. The Builder holds editable copies of the annotation and type
 * comment, and BuildImpl either copies its origin node or asks PyEmit for a new one. The private
 * NodeFactory creates error nodes through the location-only or text constructors.
 */
namespace Snowflake.SnowConvert.Python.AST {
    using System;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Language = System.String;
    using Zenletia.Common.Tools;
    
    
    public class PyParamNoDefStarAnnotationComma : PyParamNoDefaultStarAnnotation {
        
        /// <summary>
        /// Required child; both validating constructors throw if it is null, and GetName delegates
        /// to it.
        /// </summary>
        public readonly PyParamStarAnnotation ParamStarAnnotation;
        
        /// <summary>
        /// Required child; Copy always reuses this node's comma, and the Builder has no member for
        /// it.
        /// </summary>
        public readonly PyComma Comma;
        
        /// <summary>
        /// Optional child; MemberValidation does not check it, so an empty Option is accepted.
        /// </summary>
        public readonly Option<PyTypeComment> TypeComment;
        
        public const string NodeName = "ParamNoDefStarAnnotationComma";
        
        /// <summary>
        /// Null until the Factory property is first read, then holds the cached NodeFactory.
        /// </summary>
        private static PyParamNoDefStarAnnotationComma.NodeFactory factory;
        
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638368474653795440;
        
        public override string GetName() {
            return ParamStarAnnotation.GetName();
        }

        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null member throws
        /// before any base constructor executes. Its true result only lets the original argument
        /// pass through.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyParamNoDefStarAnnotationComma(PyParamStarAnnotation paramStarAnnotation, PyComma comma, Option<PyTypeComment> typeComment) : 
                this(MemberValidation(paramStarAnnotation, comma) ? paramStarAnnotation : default(PyParamStarAnnotation), comma, typeComment, 0) {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyParamStarAnnotation paramStarAnnotation, PyComma comma) {
            // Checks ParamStarAnnotation before Comma, so when both are null the exception names
            // ParamStarAnnotation.
            String errorParameter = paramStarAnnotation is null ? "ParamStarAnnotation" : (comma is null ? "Comma" : null);
            if ((errorParameter != null)) {
                throw new ArgumentNullException(errorParameter, "PyParamNoDefStarAnnotationComma must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Skips validation; __filler only selects this overload, and the Serializer uses it to
        /// rebuild nodes from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyParamNoDefStarAnnotationComma(PyParamStarAnnotation paramStarAnnotation, PyComma comma, Option<PyTypeComment> typeComment, int __filler) : 
                base(0) {
            this.ParamStarAnnotation = paramStarAnnotation;
            this.Comma = comma;
            this.TypeComment = typeComment;
        }
        
        /// <summary>
        /// Applies the same validation as the three-argument constructor, and also records the
        /// source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyParamNoDefStarAnnotationComma(PyParamStarAnnotation paramStarAnnotation, PyComma comma, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(paramStarAnnotation, comma) ? paramStarAnnotation : default(PyParamStarAnnotation), comma, typeComment) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParamNoDefStarAnnotationComma(ref LocationInfo locationInfo, PyParamStarAnnotation paramStarAnnotation, PyComma comma, Option<PyTypeComment> typeComment) : 
                base(ref locationInfo, false) {
            this.ParamStarAnnotation = paramStarAnnotation;
            this.Comma = comma;
            this.TypeComment = typeComment;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParamNoDefStarAnnotationComma(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal PyParamNoDefStarAnnotationComma(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Passes isError true to the base and leaves every child unset; NodeFactory uses it to
        /// create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyParamNoDefStarAnnotationComma(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParamNoDefStarAnnotationComma(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return Python.AST.PyConstants.ParamNoDefStarAnnotationComma;
            }
        }
        
        /// <summary>
        /// Indexes 0 to 2 match SlotCount and the child order the Serializer writes, and any other
        /// index throws. The optional type comment fills the slot through its own Option.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.ParamStarAnnotation);
                case 1:
                    return slot.Fill(this.Comma);
                case 2:
                    return this.TypeComment.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance on every later
        /// read.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<PyParamNoDefStarAnnotationComma, PyParamNoDefStarAnnotationComma.Builder> Factory {
            get {
                if ((PyParamNoDefStarAnnotationComma.factory == null)) {
                    return (PyParamNoDefStarAnnotationComma.factory = new PyParamNoDefStarAnnotationComma.NodeFactory());
                }
                else {
                    return PyParamNoDefStarAnnotationComma.factory;
                }
            }
        }
        
        /// <summary>
        /// A null annotation, or a Nullable without a value, keeps the current child, so passing an
        /// explicit empty Option is how a caller drops the type comment. The comma can't be
        /// replaced here. PyEmit creates the new node, and TrackCopy links it to this one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyParamNoDefStarAnnotationComma Copy(PyParamStarAnnotation paramStarAnnotation = null, Nullable<Option<PyTypeComment>> typeComment = default(Nullable<Option<PyTypeComment>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            PyParamNoDefStarAnnotationComma result = Python.AST.PyEmit.Instance.CreateParamNoDefStarAnnotationComma((paramStarAnnotation != null ? paramStarAnnotation : this.ParamStarAnnotation), this.Comma, (typeComment.HasValue ? typeComment.Value : this.TypeComment));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Passes each child through the replacer context and emits a fresh node, so a replacement
        /// anywhere below yields a new parent.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return Python.AST.PyEmit.Instance.CreateParamNoDefStarAnnotationComma(ctx.Apply<PyParamStarAnnotation>(this.ParamStarAnnotation), ctx.Apply<PyComma>(this.Comma), ctx.Apply<PyTypeComment>(this.TypeComment));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PyParamNoDefStarAnnotationComma, PyParamNoDefStarAnnotationComma.Builder> {
            
            protected override PyParamNoDefStarAnnotationComma CreateErrorNode(ref LocationInfo location) {
                return new PyParamNoDefStarAnnotationComma(ref location);
            }
            
            protected override PyParamNoDefStarAnnotationComma CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyParamNoDefStarAnnotationComma(text);
            }
            
            public override PyParamNoDefStarAnnotationComma.Builder CreateBuilder(PyParamNoDefStarAnnotationComma node) {
                return new PyParamNoDefStarAnnotationComma.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamNoDefStarAnnotationComma> {
            
            public override long Key {
                get {
                    return PyParamNoDefStarAnnotationComma.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in the same order CreateObject reads them; changing one side
            /// without the other breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(PyParamNoDefStarAnnotationComma node, SerializerContext ctx) {
                ctx.Write(node.ParamStarAnnotation);
                ctx.Write(node.Comma);
                node.TypeComment.Serialize(ctx);
            }
            
            protected override PyParamNoDefStarAnnotationComma CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so stored children are not checked for null on the
                // way back in.
                return new PyParamNoDefStarAnnotationComma(((PyParamStarAnnotation)(ctx.Read())), ((PyComma)(ctx.Read())), Option<PyTypeComment>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyParamNoDefStarAnnotationComma> {
            
            /// <summary>
            /// Member slot that holds either a plain value or a nested builder for that child.
            /// </summary>
            private Member<PyParamStarAnnotation> paramStarAnnotation;
            
            private Member<PyTypeComment> typeComment;
            
            /// <summary>
            /// With an origin, copies its annotation and copies the type comment only when one is
            /// present; without an origin, both members start empty.
            /// </summary>
            public Builder(PyParamNoDefStarAnnotationComma origin = default(PyParamNoDefStarAnnotationComma)) : 
                    base(origin) {
                if ((origin != null)) {
                    this.paramStarAnnotation.Value = origin.ParamStarAnnotation;
                    if (origin.TypeComment.HasValue) {
                        this.typeComment.Value = origin.TypeComment.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return Python.AST.PyConstants.ParamNoDefStarAnnotationComma;
                }
            }
            
            public PyParamStarAnnotation ParamStarAnnotation {
                get {
                    return this.paramStarAnnotation.Value;
                }
                set {
                    // Rejects null here, while the TypeComment setter below accepts null to mean
                    // no type comment.
                    this.paramStarAnnotation.SetValue(value ?? throw new ArgumentNullException("value", "ParamStarAnnotation value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Creates or fetches, through the given factory, a builder kept inside the annotation
            /// member itself, which is passed by ref.
            /// </summary>
            public TBuilder GetParamStarAnnotationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParamStarAnnotation where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyParamStarAnnotation, TNode, TBuilder>(factory, ref this.paramStarAnnotation);
            }
            
            public void SetParamStarAnnotationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParamStarAnnotation {
                this.paramStarAnnotation.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyParamStarAnnotation> GetParamStarAnnotationSlot() {
                // Creates the accessor once and caches it in a static field shared by every
                // builder. It wraps a method that returns a ref to the builder's member, so the
                // proxy edits that member in place.
                return CreateMemberProxy(this, PyParamNoDefStarAnnotationComma.Builder.MemberAccessors.ParamStarAnnotationAccessor ?? (PyParamNoDefStarAnnotationComma.Builder.MemberAccessors.ParamStarAnnotationAccessor = new BaseBuilder.MemberAccessor<PyParamStarAnnotation, PyParamNoDefStarAnnotationComma.Builder>(PyParamNoDefStarAnnotationComma.Builder.MemberAccessors.Instance.GetParamStarAnnotation)));
            }
            
            public PyTypeComment TypeComment {
                get {
                    return this.typeComment.Value;
                }
                set {
                    this.typeComment.SetValue(value, this);
                }
            }
            
            public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref this.typeComment);
            }
            
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeComment {
                this.typeComment.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyTypeComment> GetTypeCommentSlot() {
                return CreateMemberProxy(this, PyParamNoDefStarAnnotationComma.Builder.MemberAccessors.TypeCommentAccessor ?? (PyParamNoDefStarAnnotationComma.Builder.MemberAccessors.TypeCommentAccessor = new BaseBuilder.MemberAccessor<PyTypeComment, PyParamNoDefStarAnnotationComma.Builder>(PyParamNoDefStarAnnotationComma.Builder.MemberAccessors.Instance.GetTypeComment)));
            }
            
            /// <summary>
            /// With an origin, builds through Copy, which reuses the comma and tracks the copy; a
            /// type-comment builder, if set, takes precedence over the stored value. Without an
            /// origin, PyEmit creates the node using the builder's comments. Any
            /// ArgumentNullException raised there is turned into a missing-member exception by
            /// GetMissingMemberException.
            /// </summary>
            protected override PyParamNoDefStarAnnotationComma BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.paramStarAnnotation.GetValue(), ((Option<PyTypeComment>)(this.typeComment.Builder?.Build() ?? this.typeComment.Value)), this.CopyTrackerToken);
                }
                try {
                    return Python.AST.PyEmit.Instance.ParamNoDefStarAnnotationComma(this.paramStarAnnotation.GetValue(), this.typeComment.Builder?.Build() ?? this.typeComment.Value, this.Comments);
                }
                catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }

            [Serializable()]
            internal sealed class MemberAccessors {
                
                /// <summary>
                /// Single instance whose ref-returning methods back the cached accessors below.
                /// </summary>
                public static readonly PyParamNoDefStarAnnotationComma.Builder.MemberAccessors Instance = new PyParamNoDefStarAnnotationComma.Builder.MemberAccessors();
                
                public static BaseBuilder.MemberAccessor<PyParamStarAnnotation, PyParamNoDefStarAnnotationComma.Builder> ParamStarAnnotationAccessor;
                
                public static BaseBuilder.MemberAccessor<PyTypeComment, PyParamNoDefStarAnnotationComma.Builder> TypeCommentAccessor;
                
                internal ref Member<PyParamStarAnnotation> GetParamStarAnnotation(PyParamNoDefStarAnnotationComma.Builder builder) {
                    return ref builder.paramStarAnnotation;
                }
                
                internal ref Member<PyTypeComment> GetTypeComment(PyParamNoDefStarAnnotationComma.Builder builder) {
                    return ref builder.typeComment;
                }
            }
        }
    }
}
