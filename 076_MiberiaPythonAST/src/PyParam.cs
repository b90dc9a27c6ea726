/*
 * Defines the parse-tree node for a parameter: a required name and an optional annotation held in
 * an Option, with its factory, serializer and builder. Only Name is validated, because an empty
 * Option is a legal annotation. The filler constructor stores children unchecked for
 * deserialization, and the other non-validating constructors build error nodes. Slot 1 and the
 * serializer delegate to the Option, so an absent annotation still occupies its slot position. The
 * Builder keeps Name in a plain field and Annotation in a builder member. Building goes through
 * Copy when an origin exists and through PyEmit.Param otherwise.
 */
namespace Miberia.Python.AST {
    public class PyParam : PyCompound {
        public readonly PyName Name;
        public readonly Zenletia.Common.AST.Option<PyAnnotation> Annotation;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyParam(PyName name, Zenletia.Common.AST.Option<PyAnnotation> annotation) : this(MemberValidation(name) ? name : null, annotation, 0) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name) {
            // Name is the only child tested, so the exception can only ever name Name.
            string __missingMemberName = name == null ? "Name" : null;
            if (__missingMemberName != null) throw new System.ArgumentNullException(__missingMemberName, "PyParam must not contain null members.");
            return true;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyParam(PyName name, Zenletia.Common.AST.Option<PyAnnotation> annotation, int __filler) : base(0) {
            Name = name;
            Annotation = annotation;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyParam(PyName name, Zenletia.Common.AST.Option<PyAnnotation> annotation, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null, annotation) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyParam(ref Zenletia.Common.AST.LocationInfo locationInfo, PyName name, Zenletia.Common.AST.Option<PyAnnotation> annotation) : base(ref locationInfo, false) {
            Name = name;
            Annotation = annotation;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyParam(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyParam(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyParam(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyParam(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return PyConstants.Param;  
        } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            // Slot 1 is filled by the Option itself, so SlotCount stays 2 whether or not an
            // annotation is present.
            if (index == 0) return slot.Fill(Name);
            else if (index == 1) return Annotation.Fill(ref slot);
            else throw new System.ArgumentException("Index out of bounds");
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
            return 2;
        } }
    
        /// <summary>
        /// Created by the Factory getter on first use and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyParam, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyParam Copy(PyName name = null, Zenletia.Common.AST.Option<PyAnnotation>? annotation = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            PyParam copy = PyEmit.Instance.CreateParam(name != null ? name : Name, annotation != null ? annotation.Value : Annotation);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateParam(ctx.Apply(Name), ctx.Apply(Annotation));

        /// <summary>
        /// Name of the node's type as a parse tree, missing or skipped element.
        /// </summary>
        public const string NodeName = "Param";
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PyParam, Builder> {
    
            protected override PyParam CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyParam(ref location);
    
            protected override PyParam CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyParam(text);
    
            public override Builder CreateBuilder(PyParam node) => new Builder(node);
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyParam> {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(PyParam node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // Name is written first and the Option serializes itself second. CreateObject
                // reads them back in that order with a cast and Option.Read, so the two must stay
                // in step.
                ctx.Write(node.Name);
                node.Annotation.Serialize(ctx);
            }
    
            protected override PyParam CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Goes through the unchecked filler constructor, so the stored Name is not
                // validated again.
                var result = new PyParam((PyName)ctx.Read(), Zenletia.Common.AST.Option<PyAnnotation>.Read(ctx), 0);
                return result;
            }
        }
        
        private const long uniqueKey = 637828442845467503L;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyParam> {
            /// <summary>
            /// Copies Name directly. The origin's annotation is copied only when present, so an
            /// absent annotation leaves the member empty.
            /// </summary>
            public Builder(PyParam origin = null) : base(origin) {
                if (origin != null) {
                    name = origin.Name;
                    if (origin.Annotation.HasValue) annotation.Value = origin.Annotation.Value;
                }
            }
    
            public override int TypeId {
                get { return PyConstants.Param; }
            }
            /// <summary>
            /// A plain field rather than a builder member, so Name cannot have a nested builder.
            /// </summary>
            private PyName name;
            public PyName Name {
                get { return name; }
                set {
                    // Null is refused only when there is no origin. With an origin, null makes
                    // Copy keep the origin's Name; for example, setting Name to null and building
                    // returns the origin's Name.
                    if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
                    name = value; SetModified();
                }
            }
            
            private Zenletia.Common.AST.BaseBuilder.Member<PyAnnotation> annotation;
            public PyAnnotation Annotation {
                get { return annotation.Value; }
                // Accepts null, since the annotation is optional.
                set { annotation.SetValue(value, this); }
            }
            
            public TBuilder GetAnnotationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAnnotation where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyAnnotation, TNode, TBuilder>(factory, ref annotation);
            public void SetAnnotationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyAnnotation => annotation.SetBuilder(builder, this);

            public Zenletia.Common.AST.MemberProxy<PyAnnotation> GetAnnotationSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyAnnotation, PyParam.Builder>((builder) => ref builder.annotation));
            
            protected override PyParam BuildImpl() {
                // An attached annotation builder is built first, and its result wins over the
                // stored value. The result is always wrapped in a non-null Option, so Copy
                // replaces the origin's annotation with the builder's current one instead of
                // keeping it.
                if (Origin != null) return Origin.Copy(name, Zenletia.Common.AST.Option.New<PyAnnotation>(((Zenletia.Common.AST.IBuilder<PyAnnotation>)annotation.Builder)?.Build() ?? annotation.Value), CopyTrackerToken);
    
                try {
                    // Without an origin, the name and the resolved annotation go to PyEmit.Param,
                    // which raises ArgumentNullException for a missing name.
                    return PyEmit.Instance.Param(name, ((Zenletia.Common.AST.IBuilder<PyAnnotation>)annotation.Builder)?.Build() ?? annotation.Value);
                }
                catch (System.ArgumentNullException e) {
                    // That ArgumentNullException is converted into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
