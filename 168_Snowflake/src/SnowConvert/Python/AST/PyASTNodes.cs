/*
 * Defines two immutable Python syntax tree node types. One pairs a primary expression with a
 * dotted name and reads back as "primary.name". The other wraps a primary-with-braced-slices node
 * as a single subscript or attribute target. Each type checks for null children in its validating
 * constructors, exposes its children to generic traversal through numbered slots, and can be
 * copied, rewritten through a replacer context, serialized and read back, or edited through a
 * nested builder. Builders hold child values or child builders and produce new nodes through the
 * shared PyEmit instance, so every edit yields a fresh node instead of changing an existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
#nullable disable
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Dotted access on a primary expression, with exactly two children in slot order: TPrimary,
    /// then DotName.
    /// </summary>
    public class PyTPrimaryDotName : PyCompound
    {
        
        /// <summary>
        /// Left side of the dot: slot 0, and the first child written by the serializer. It stays
        /// null on nodes made by the error, text and atom constructors, because those never assign
        /// it.
        /// </summary>
        public readonly PyTPrimary TPrimary;
        
        /// <summary>
        /// Name after the dot: slot 1, and the second child written by the serializer.
        /// </summary>
        public readonly PyDotName DotName;
        
        public const string NodeName = "TPrimaryDotName";
        
        /// <summary>
        /// Stays null until the Factory property is first read, which stores a new instance here.
        /// </summary>
        private static Factory286 factory;
        
        /// <summary>
        /// Returned by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 638309936253142950L;
        
        /// <summary>
        /// Joins the two children's names with a dot: if TPrimary reports "obj" and DotName reports
        /// "attr", the result is "obj.attr".
        /// </summary>
        public override string GetName()
        {
            return (TPrimary.GetName() + ("." + DotName.GetName()));
        }
        
        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation runs inside the
        /// argument expression. A null child therefore throws before the chained constructor runs.
        /// The trailing 0 only selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName) : 
                this(
                MemberValidation(tPrimary, dotName) ? tPrimary : default, 
                dotName, 
                0)
        {
        }
        
        /// <summary>
        /// Checks TPrimary first, so when both children are null the exception names "TPrimary". It
        /// returns true only so it can sit in a conditional expression; it never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyTPrimary tPrimary, PyDotName dotName)
        {
            string param = tPrimary is null ? "TPrimary" : dotName is null ? "DotName" : default;
            if (!(param is null))
            {
                throw new ArgumentNullException(param, "PyTPrimaryDotName must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns both children without validation. The validating constructor above and the
        /// serializer's CreateObject both use it. The __filler argument only gives this overload a
        /// signature distinct from the internal two-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName, int __filler) : 
                base(0)
        {
            this.TPrimary = tPrimary;
            this.DotName = dotName;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but it also records the source location,
        /// through the overload below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName, ref LocationInfo locationInfo) : 
                this(
                ref locationInfo, 
                MemberValidation(tPrimary, dotName) ? tPrimary : default, 
                dotName)
        {
        }
        
        /// <summary>
        /// Stores the children along with the location and tells the base type that this node is
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyTPrimaryDotName(ref LocationInfo locationInfo, PyTPrimary tPrimary, PyDotName dotName) : 
                base(ref locationInfo, false)
        {
            this.TPrimary = tPrimary;
            this.DotName = dotName;
        }
        
        /// <summary>
        /// Lets subclasses choose the error flag explicitly. Both children are left null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyTPrimaryDotName(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds a node from raw atoms; the factory's text-based CreateErrorNode uses it. No child
        /// fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyTPrimaryDotName(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes isError true, so the node is marked as an error at the given location with both
        /// children null. The factory's location-based CreateErrorNode calls this.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyTPrimaryDotName(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyTPrimaryDotName(PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Type tag from PyConstants. Builder.TypeId returns the same constant, which keeps a
        /// builder matched to the nodes it produces.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.TPrimaryDotName;
            }
        }
        
        /// <summary>
        /// Maps slot indexes to children for generic traversal: 0 gives TPrimary, 1 gives DotName,
        /// and any other index throws ArgumentException. It must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(TPrimary);
            }
            if ((index == 1))
            {
                return slot.Fill(DotName);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Count of valid GetSlot indexes, so traversal visits 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// The first read creates Factory286 and stores it in the static field; later reads return
        /// that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<PyTPrimaryDotName, Builder> Factory
        {
            get
            {
                return factory = (factory ?? new Factory286());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current child, so Copy(dotName: d) replaces only DotName, and
        /// a child cannot be cleared through Copy. The new node is made through PyEmit and then
        /// passed to TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyTPrimaryDotName Copy(PyTPrimary tPrimary = default, PyDotName dotName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            PyTPrimaryDotName result = PyEmit.Instance.CreateTPrimaryDotName((tPrimary ?? TPrimary), (dotName ?? DotName));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results. This node itself is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTPrimaryDotName(ctx.Apply(TPrimary), ctx.Apply(DotName));
        }
        
        /// <summary>
        /// Supplies this type's error nodes, made from a location or from raw text, and its
        /// builders to the shared factory base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class Factory286 : Factory<PyTPrimaryDotName, Builder>
        {
            
            protected override PyTPrimaryDotName CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPrimaryDotName(ref location);
            }
            
            protected override PyTPrimaryDotName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPrimaryDotName(text);
            }
            
            public override Builder CreateBuilder(PyTPrimaryDotName node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through composition as an ISerializerDelegate so that a container can discover
        /// it. Key ties it to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTPrimaryDotName>
        {
            
            public override long Key
            {
                get
                {
                    return PyTPrimaryDotName.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes TPrimary, then DotName. CreateObject reads in the same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(PyTPrimaryDotName node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimary);
                ctx.Write(node.DotName);
            }
            
            /// <summary>
            /// C# evaluates arguments left to right, so the first Read gives TPrimary and the
            /// second gives DotName. The filler constructor used here skips null validation.
            /// </summary>
            protected override PyTPrimaryDotName CreateObject(SerializerContext ctx)
            {
                return new PyTPrimaryDotName(((PyTPrimary)(ctx.Read())), ((PyDotName)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Mutable counterpart for editing or assembling the node. Each child is held in a Member
        /// that can carry a finished value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyTPrimaryDotName>
        {
            
            private Member<PyTPrimary> tPrimary;
            
            private Member<PyDotName> dotName;
            
            /// <summary>
            /// With an origin, both members start from its current children, so members left
            /// untouched keep the original values. Without an origin, both members start empty.
            /// </summary>
            public Builder(PyTPrimaryDotName origin = default) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    this.tPrimary.Value = origin.TPrimary;
                    this.dotName.Value = origin.DotName;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return PyConstants.TPrimaryDotName;
                }
            }
            
            /// <summary>
            /// The setter rejects null with ArgumentNullException and passes this builder to
            /// SetValue along with the value.
            /// </summary>
            public PyTPrimary TPrimary
            {
                get
                {
                    return this.tPrimary.Value;
                }
                set
                {
                    this.tPrimary.SetValue((value ?? throw new ArgumentNullException("value", "TPrimary value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Gets a nested builder for TPrimary from the given factory. The field is passed by
            /// reference so GetBuilder can update the member in place.
            /// </summary>
            public TBuilder GetTPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : PyTPrimary
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<PyTPrimary, TNode, TBuilder>(factory, ref this.tPrimary);
            }
            
            /// <summary>
            /// Shorthand that uses PyTPrimary's own factory to create the nested builder.
            /// </summary>
            public PyTPrimary.Builder GetTPrimaryBuilder()
            {
                return GetTPrimaryBuilder<PyTPrimary, PyTPrimary.Builder>(PyTPrimary.Factory);
            }
            
            /// <summary>
            /// Attaches an existing builder as the source of the TPrimary member.
            /// </summary>
            public void SetTPrimaryBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : PyTPrimary
            {
                this.tPrimary.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy read or replace the tPrimary member
            /// directly, without going through the property.
            /// </summary>
            public MemberProxy<PyTPrimary> GetTPrimarySlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, PyTPrimary>(this, (x => ref x.tPrimary));
            }
            
            /// <summary>
            /// Same null rejection as TPrimary, applied to the DotName member.
            /// </summary>
            public PyDotName DotName
            {
                get
                {
                    return this.dotName.Value;
                }
                set
                {
                    this.dotName.SetValue((value ?? throw new ArgumentNullException("value", "DotName value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Same pattern as GetTPrimaryBuilder, working on the dotName member by reference.
            /// </summary>
            public TBuilder GetDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : PyDotName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<PyDotName, TNode, TBuilder>(factory, ref this.dotName);
            }
            
            public void SetDotNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : PyDotName
            {
                this.dotName.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Proxy over the dotName field through a ref-returning lambda.
            /// </summary>
            public MemberProxy<PyDotName> GetDotNameSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, PyDotName>(this, (x => ref x.dotName));
            }
            
            /// <summary>
            /// With an origin, copies it using the current member values and this builder's
            /// CopyTrackerToken; because Copy keeps a child when passed null, an unset member falls
            /// back to the origin's child. Without an origin, a fresh node is built through PyEmit,
            /// and an ArgumentNullException from a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override PyTPrimaryDotName BuildImpl()
            {
                if ((this.Origin is not null))
                {
                    return Origin.Copy(this.tPrimary.GetValue(), this.dotName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.TPrimaryDotName(this.tPrimary.GetValue(), this.dotName.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    
    /// <summary>
    /// Single subscript or attribute target whose only child, in slot 0, is a
    /// PyTPrimaryBracedSlices. GetName returns that child's name unchanged.
    /// </summary>
    public class PySingleSubsAttribTargetBrace : PySingleSubscriptAttributeTarget
    {
        
        /// <summary>
        /// The only child. It stays null on nodes made by the error, text and atom constructors.
        /// </summary>
        public readonly PyTPrimaryBracedSlices TPrimaryBracedSlices;
        
        public const string NodeName = "SingleSubsAttribTargetBrace";
        
        /// <summary>
        /// Stays null until the Factory property is first read.
        /// </summary>
        private static Factory287 factory;
        
        private const long uniqueKey = 638309936253143910L;
        
        public override string GetName()
        {
            return TPrimaryBracedSlices.GetName();
        }
        
        /// <summary>
        /// Validates first and then delegates to the filler constructor, following the same
        /// initializer pattern as the dotted-name node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PySingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices) : 
                this(
                MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : default, 
                0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming "TPrimaryBracedSlices" when the child is null;
        /// otherwise returns true so it can be used inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyTPrimaryBracedSlices tPrimaryBracedSlices)
        {
            string param = tPrimaryBracedSlices is null ? "TPrimaryBracedSlices" : default;
            if (!(param is null))
            {
                throw new ArgumentNullException(param, "PySingleSubsAttribTargetBrace must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns the child without validation. The validating constructor and the serializer's
        /// CreateObject both use it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PySingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, int __filler) : 
                base(0)
        {
            this.TPrimaryBracedSlices = tPrimaryBracedSlices;
        }
        
        /// <summary>
        /// Validates the child, then stores it with its source location through the protected
        /// overload below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PySingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, ref LocationInfo locationInfo) : 
                this(
                ref locationInfo, 
                MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : default)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PySingleSubsAttribTargetBrace(ref LocationInfo locationInfo, PyTPrimaryBracedSlices tPrimaryBracedSlices) : 
                base(ref locationInfo, false)
        {
            this.TPrimaryBracedSlices = tPrimaryBracedSlices;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PySingleSubsAttribTargetBrace(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal PySingleSubsAttribTargetBrace(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Marks the node as an error at the location by passing isError true; the child is left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PySingleSubsAttribTargetBrace(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PySingleSubsAttribTargetBrace(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.SingleSubsAttribTargetBrace;
            }
        }
        
        /// <summary>
        /// Only index 0 is valid, which matches SlotCount 1. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(TPrimaryBracedSlices);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<PySingleSubsAttribTargetBrace, Builder> Factory
        {
            get
            {
                return factory = (factory ?? new Factory287());
            }
        }
        
        /// <summary>
        /// The parameters belong to the inner node, not to this one: they are forwarded, with the
        /// tracker source, to the child's own Copy. The copied child is then wrapped in a new node,
        /// which is tracked as well.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PySingleSubsAttribTargetBrace Copy(PyTPrimary tPrimary = default, PyBracedSlices bracedSlices = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            PySingleSubsAttribTargetBrace result = PyEmit.Instance.CreateSingleSubsAttribTargetBrace(TPrimaryBracedSlices.Copy(tPrimary, bracedSlices, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the single child and wraps the result in a new node.
            return PyEmit.Instance.CreateSingleSubsAttribTargetBrace(ctx.Apply(TPrimaryBracedSlices));
        }
        
        [ExcludeFromCodeCoverage()]
        private class Factory287 : Factory<PySingleSubsAttribTargetBrace, Builder>
        {
            
            protected override PySingleSubsAttribTargetBrace CreateErrorNode(ref LocationInfo location)
            {
                return new PySingleSubsAttribTargetBrace(ref location);
            }
            
            protected override PySingleSubsAttribTargetBrace CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySingleSubsAttribTargetBrace(text);
            }
            
            public override Builder CreateBuilder(PySingleSubsAttribTargetBrace node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySingleSubsAttribTargetBrace>
        {
            
            public override long Key
            {
                get
                {
                    return PySingleSubsAttribTargetBrace.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the single child. CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(PySingleSubsAttribTargetBrace node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimaryBracedSlices);
            }
            
            /// <summary>
            /// The read value is cast to PyTPrimaryBracedSlices and passed to the unvalidated
            /// filler constructor.
            /// </summary>
            protected override PySingleSubsAttribTargetBrace CreateObject(SerializerContext ctx)
            {
                return new PySingleSubsAttribTargetBrace(((PyTPrimaryBracedSlices)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PySingleSubsAttribTargetBrace>
        {
            
            private Member<PyTPrimaryBracedSlices> tPrimaryBracedSlices;
            
            /// <summary>
            /// With an origin, the member starts from the origin's child; otherwise it starts
            /// empty.
            /// </summary>
            public Builder(PySingleSubsAttribTargetBrace origin = default) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    this.tPrimaryBracedSlices.Value = origin.TPrimaryBracedSlices;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return PyConstants.SingleSubsAttribTargetBrace;
                }
            }
            
            public PyTPrimaryBracedSlices TPrimaryBracedSlices
            {
                get
                {
                    return this.tPrimaryBracedSlices.Value;
                }
                // The setter rejects null with ArgumentNullException before storing the value.
                set
                {
                    this.tPrimaryBracedSlices.SetValue((value ?? throw new ArgumentNullException("value", "TPrimaryBracedSlices value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Gets a nested builder from the given factory, passing the member by reference so
            /// GetBuilder can update it in place.
            /// </summary>
            public TBuilder GetTPrimaryBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : PyTPrimaryBracedSlices
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<PyTPrimaryBracedSlices, TNode, TBuilder>(factory, ref this.tPrimaryBracedSlices);
            }
            
            public PyTPrimaryBracedSlices.Builder GetTPrimaryBracedSlicesBuilder()
            {
                return GetTPrimaryBracedSlicesBuilder<PyTPrimaryBracedSlices, PyTPrimaryBracedSlices.Builder>(PyTPrimaryBracedSlices.Factory);
            }
            
            public void SetTPrimaryBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : PyTPrimaryBracedSlices
            {
                this.tPrimaryBracedSlices.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyTPrimaryBracedSlices> GetTPrimaryBracedSlicesSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, PyTPrimaryBracedSlices>(this, (x => ref x.tPrimaryBracedSlices));
            }
            
            /// <summary>
            /// Origin is not consulted here, so the result is always built fresh through PyEmit
            /// from the current member value. An ArgumentNullException from a missing member is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override PySingleSubsAttribTargetBrace BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.SingleSubsAttribTargetBrace(this.tPrimaryBracedSlices.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
