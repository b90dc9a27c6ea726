/*
 * Represents a Python parameter as an immutable syntax node: a required name, an optional
 * backslash punctuator and an optional annotation. The optional children are stored as Option
 * values. Because of this, the slot table, Replace and the serializer handle all three positions
 * whether or not the optional children are present. Copy and the Builder treat the punctuator as a
 * nullable flag instead of a node, and treat null arguments as "keep the current value". The
 * Builder stores the name and the flag as plain fields. The annotation can be given as a node or
 * as a nested builder, and a nested builder takes precedence at build time.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class PyParam : PyCompound
    {
        
        /// <summary>
        /// Only required child. It sits in slot 0, is checked by MemberValidation and supplies the
        /// node's name.
        /// </summary>
        public readonly PyName Name;
        
        /// <summary>
        /// Optional punctuator in slot 1. Copy and the Builder only ask whether it is present, and
        /// they recreate it from Punctuator.BackSlash when it is set.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<PyPunctuator> BackSlash;
        
        /// <summary>
        /// Optional annotation in slot 2, read by GetTypeName.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<PyAnnotation> Annotation;
        
        public const string NodeName = "Param";
        
        private static PyParam.Factory450 factory;
        
        private const long uniqueKey = 638309936253322120L;
        
        /// <summary>
        /// Uses the name child's own name.
        /// </summary>
        public override string GetName()
        {
            return Name.GetName()
              ;
        }

        /// <summary>
        /// Returns the annotation's type name, or null when the parameter has no annotation.
        /// </summary>
        public string GetTypeName()
        {
            string typeName = null;
            if (this.Annotation.HasValue) {
                typeName = this.Annotation.Value.GetTypeName();
            }
            return typeName;

        }
        
        /// <summary>
        /// Only Name is checked for null. Empty options for BackSlash and Annotation are valid
        /// input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal PyParam(PyName name, Zenletia.Common.AST.Option<PyPunctuator> backSlash, Zenletia.Common.AST.Option<PyAnnotation> annotation) : 
                this(MemberValidation(name) ? name : null, backSlash, annotation, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(PyName name)
        {
            // With a single required member, the only possible report is "Name".
            string member = name == null ? "Name" : null;
            if (member != null) {
                throw new System.ArgumentNullException(member, "PyParam must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor that stores all three values as given. The int only sets it apart
        /// from the validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyParam(PyName name, Zenletia.Common.AST.Option<PyPunctuator> backSlash, 
                Zenletia.Common.AST.Option<PyAnnotation> annotation, int __filler) : 
                base(0)
        {
            this.Name = name;
            this.BackSlash = backSlash;
            this.Annotation = annotation;
        }

        /// <summary>
        /// Checks Name as above and also records the source location, creating a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal PyParam(PyName name, Zenletia.Common.AST.Option<PyPunctuator> backSlash, 
                Zenletia.Common.AST.Option<PyAnnotation> annotation, ref Zenletia.Common.AST.LocationInfo 
                locationInfo) : 
                this(ref locationInfo, MemberValidation(name) ? name : null, backSlash, annotation)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyParam(ref Zenletia.Common.AST.LocationInfo locationInfo, PyName name, 
                Zenletia.Common.AST.Option<PyPunctuator> backSlash, Zenletia.Common.AST.Option<PyAnnotation> 
                annotation) : 
                base(ref locationInfo, false)
        {
            this.Name = name;
            this.BackSlash = backSlash;
            this.Annotation = annotation;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyParam(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text atoms, also used by Factory450, with no children set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal PyParam(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node at a location. Factory450 creates these, so Name is null and both options
        /// keep their default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal PyParam(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyParam(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return PyConstants.Param;
            }
        }
        
        /// <summary>
        /// The optional children fill the slot through their Option. SlotCount stays 3 even when
        /// they are absent, so the index of Annotation is always 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(Name);
            }
            if ((index == 1)) {
                return this.BackSlash.Fill(ref slot);
            }
            if ((index == 2)) {
                return this.Annotation.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<PyParam, PyParam.Builder> Factory
        {
            get
            {
                if ((factory == null)) {
                    factory = new PyParam.Factory450();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// Every null argument keeps the current value. backSlash works as a three-way switch: null
        /// keeps the current punctuator, true inserts Punctuator.BackSlash, and false empties it.
        /// For example, Copy(backSlash: false) on a parameter that has the punctuator keeps the
        /// same name and annotation and drops the punctuator. The annotation is a nullable Option,
        /// so passing Option.Empty removes it, while null leaves it as it is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public PyParam Copy(PyName name = null, bool? backSlash = null, Zenletia.Common.AST.Option<PyAnnotation>? annotation = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyParam copiedNode = PyEmit.Instance.CreateParam(name == null ? this.Name : name, (backSlash == null ? this.BackSlash : backSlash.Value ? ((Zenletia.Common.AST.Option<PyPunctuator>)((PyPunctuator)(Punctuator.BackSlash))) : Zenletia.Common.AST.Option.Empty), annotation == null ? this.Annotation : annotation.Value);
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Maps each child through the replacer context, including the two options, and
            // rebuilds the node in slot order.
            return PyEmit.Instance.CreateParam(ctx.Apply(Name), ctx.Apply(this.BackSlash), ctx.Apply(this.Annotation));
        }
        
        /// <summary>
        /// Factory for this node kind, handing out childless error nodes and builders seeded from a
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class Factory450 : Zenletia.Common.AST.Factory<PyParam, PyParam.Builder>
        {
            
            protected override PyParam CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyParam(ref location);
            }
            
            protected override PyParam CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyParam(text);
            }

            public override PyParam.Builder CreateBuilder(PyParam node)
            {
                return new PyParam.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyParam>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(PyParam node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The order is Name, BackSlash, Annotation. Each option serializes itself, and
                // CreateObject reads the three values in the same order with Option.Read.
                ctx.Write(node.Name);
                node.BackSlash.Serialize(ctx);
                node.Annotation.Serialize(ctx);
            }
            
            protected override PyParam CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Built through the unchecked constructor, so MemberValidation does not run on
                // deserialized data.
                return new PyParam(((PyName)(ctx.Read())), Zenletia.Common.AST.Option<PyPunctuator>.Read(ctx), Zenletia.Common.AST.Option<PyAnnotation>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Mutable builder for PyParam. The name is a plain field, the punctuator is a nullable
        /// flag, and the annotation is a member that can also hold a nested builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyParam> 
        {
            
            private PyName name;
            
            /// <summary>
            /// null means "not specified". With an origin, that falls through Copy and keeps the
            /// origin's punctuator.
            /// </summary>
            private bool? backSlash;
            
            private BaseBuilder.Member<PyAnnotation> annotation;
            
            public Builder(PyParam origin = null) : 
                    base(origin)
            {
                if ((origin != null)) {
                    this.name = origin.Name;
                    if (origin.BackSlash.HasValue) {
                        // HasValue is true inside this branch, so the flag becomes true. A node
                        // without the punctuator leaves the flag null rather than false.
                        this.backSlash = origin.BackSlash.HasValue;
                    }
                    if (origin.Annotation.HasValue) {
                        // The annotation is copied only when present; otherwise the member stays
                        // empty.
                        this.annotation.Value = origin.Annotation.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.Param;
                }
            }

            public PyName Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null name
                    // makes Copy keep the origin's name.
                    if (((base.Origin == null) 
                                && (value == null))) {
                        throw new System.ArgumentNullException("value", "Name value can\'t be null.");
                    }
                    this.name = value;
                    // Name and BackSlash are plain fields, so their setters mark the builder as
                    // modified themselves.
                    base.SetModified();
                }
            }

            public bool? BackSlash
            {
                get
                {
                    return this.backSlash;
                }
                set
                {
                    this.backSlash = value;
                    base.SetModified();
                }
            }

            public PyAnnotation Annotation
            {
                get
                {
                    return this.annotation.Value;
                }
                set
                {
                    // No null check here, unlike Name, because the annotation is optional.
                    this.annotation.SetValue(value, this);
                }
            }
            
            public TBuilder GetAnnotationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: PyAnnotation
            where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Creates or reuses a nested annotation builder through the given factory and
                // stores it in the annotation member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAnnotation, TNode, TBuilder>(factory, ref this.annotation);
            }
            
            public void SetAnnotationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: PyAnnotation
            {
                this.annotation.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<PyAnnotation> GetAnnotationSlot()
            {
                // Gives the member proxy by-reference access to the annotation field of this
                // builder.
                return CreateMemberProxy(this, static (builder) => ref builder.annotation);
            }

            protected override PyParam BuildImpl()
            {
                if ((base.Origin != null)) {
                    // A nested annotation builder, when one is set, is built first and wins over
                    // the stored value. A null name or flag then keeps the origin's value inside
                    // Copy, and the copy is tracked with the builder's token.
                    return base.Origin.Copy(this.name, this.backSlash, this.annotation.Builder?.Build() ?? this.annotation.Value, base.CopyTrackerToken);
                }
                try {
                    // Without an origin, the raw name, flag and annotation go to PyEmit along with
                    // the comments. A null-argument exception from that call is rethrown as the
                    // builder's missing-member exception.
                    return PyEmit.Instance.Param(this.name, this.backSlash, this.annotation.Builder?.Build() ?? this.annotation.Value, base.Comments);
                }
                catch (System.ArgumentNullException vmember) {
                    throw base.GetMissingMemberException(vmember);
                }
            }
        }
    }
}
