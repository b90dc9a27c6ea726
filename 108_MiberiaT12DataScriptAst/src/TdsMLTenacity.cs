namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System;
    using System.CodeDom;
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// Represents a TdsMLTenacity that defines a tenacity in a TdsMLBeginOption.
    /// </summary>
    public class TdsMLTenacity : TdsMLBeginOption
    {
        /// <summary>
        /// The tenacity.
        /// </summary>
        public readonly TdsCommonTenacity Tenacity;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "MLTenacity";

        /// <summary>
        /// The unique serialization key.
        /// </summary>
        private const long uniqueKey = 639276723739062614L;

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Gets the member at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot containing the member.</param>
        /// <returns>
        /// The size of the slot returned.
        /// </returns>
        /// <exception cref="System.ArgumentException">Index out of bounds</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The single slot holds Tenacity. It must match the serialized layout.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Tenacity);
                // Any index other than 0 throws, since SlotCount is 1.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTenacity" /> class.
        /// </summary>
        /// <param name="tenacity">The tenacity.</param>
        [ExcludeFromCodeCoverage]
        internal TdsMLTenacity(TdsCommonTenacity tenacity)
            : this(MemberValidation(tenacity) ? tenacity : null, 0)
        {
        }

        /// <summary>
        /// Member validation.
        /// </summary>
        /// <param name="tenacity">The tenacity.</param>
        /// <returns>Wether the new node can be constructed.</returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsCommonTenacity tenacity)
        {
            // Tenacity is the only required member, so a null one is named "Tenacity" in the
            // exception.
            string name =
                tenacity == null ? "Tenacity" :
                null;

            if (name != null)
                throw new ArgumentNullException(name, "TdsMLTenacity must not contain null members.");

            // This method returns true only when tenacity is present, letting the calling
            // constructors pass it through.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TdsMLTenacity"/> class.
        /// </summary>
        /// <param name="tenacity">The tenacity.</param>
        /// <param name="__filler">Argument filler.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTenacity(TdsCommonTenacity tenacity, int __filler)
            : base(0)
        {
            // This constructor stores Tenacity without validation. It is used when deserializing.
            this.Tenacity = tenacity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTenacity" /> class.
        /// </summary>
        /// <param name="tenacity">The tenacity.</param>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        internal TdsMLTenacity(TdsCommonTenacity tenacity, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tenacity) ? tenacity : null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTenacity" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="tenacity">The tenacity.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTenacity(ref LocationInfo locationInfo, TdsCommonTenacity tenacity)
            : base(ref locationInfo, false)
        {
            // The member was validated by the calling internal constructor before reaching here.
            this.Tenacity = tenacity;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTenacity" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">If set to <c>true</c> is a error node.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTenacity(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTenacity" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLTenacity(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTenacity" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLTenacity(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="node">The node to copy.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTenacity(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the type of the ast.
        /// </summary>
        /// <value>The type of the ast.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLTenacity; } }

        /// <summary>
        /// The singleton factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLTenacity, TdsMLTenacity.Builder> Factory
        {
            // The factory is created lazily on first access, with no lock.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new node with the same content of this node.
        /// </summary>
        /// <param name="hours">when `null`, use the same value as the calling node.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        /// <returns>The copy.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLTenacity Copy(TdsLiteralExpr hours = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy delegates to the nested Tenacity's own Copy, forwarding hours and the
            // tracker source, and wraps the result in a new node.
            var result = TdsEmit.Instance.CreateMLTenacity(this.Tenacity.Copy(hours, trackerTokenSource));
            // Records this node's copy in addition to whatever the nested copy tracked.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces members immutably.
        /// </summary>
        /// <param name="ctx">The replacement context.</param>
        /// <returns>The replaced node, or when no replacements are made, the same node.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the nested Tenacity passes through the replacer context.
            return TdsEmit.Instance.CreateMLTenacity(ctx.Apply(this.Tenacity));
        }

        /// <summary>
        /// A factory for TdsMLTenacity. Implements <see cref="Factory{TI, TB}"/> .
        /// </summary>
        /// <seealso cref="Factory{TI, TB}"/>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLTenacity, TdsMLTenacity.Builder>
        {
            /// <summary>
            /// Creates and error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>The created node.</returns>
            protected override TdsMLTenacity CreateErrorNode(ref LocationInfo location)
            {
                // This builds a location-only error node with no members.
                return new TdsMLTenacity(ref location);
            }

            /// <summary>
            /// Creates an error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>The created node.</returns>
            protected override TdsMLTenacity CreateErrorNode(Sequence<PlainAtom> text)
            {
                // This builds an error node that keeps only the raw text.
                return new TdsMLTenacity(text);
            }

            /// <summary>
            /// Creates a builder over the given node.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns>The builder.</returns>
            public override TdsMLTenacity.Builder CreateBuilder(TdsMLTenacity node)
            {
                // The builder is seeded from the node's Tenacity.
                return new TdsMLTenacity.Builder(node);
            }
        }

        /// <summary>
        /// Defines the <see cref="ISerializerDelegate"/> serializer for <see cref="TdsMLTenacity"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLTenacity>
        {
            /// <summary>
            /// The serialization key.
            /// </summary>
            public override long Key { get { return TdsMLTenacity.uniqueKey; } }

            /// <summary>
            /// Writes child members.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The context.</param>
            protected override void WriteChildren(TdsMLTenacity node, SerializerContext ctx)
            {
                // Tenacity is the only child written, and CreateObject reads exactly one value
                // back.
                ctx.Write(node.Tenacity);
            }

            /// <summary>
            /// Constructs a new instance of TdsMLTenacity with the data read from the context.
            /// </summary>
            /// <param name="ctx">Describes the serialization context.</param>
            /// <returns>The new instance.</returns>
            protected override TdsMLTenacity CreateObject(SerializerContext ctx)
            {
                // Reads the single child and builds through the unvalidated filler constructor.
                return new TdsMLTenacity(
                (TdsCommonTenacity)ctx.Read(), /*tenacity*/
                0);
            }
        }

        /// <summary>
        /// Defines a base class for the <see cref="TdsMLTenacity"/> mutable builder.
        ///  Implements <see cref="CompoundBuilder{TN}"/>.
        /// </summary>
        /// <seealso cref="CompoundBuilder{T}"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLTenacity>
        {
            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="Builder"/> class over a given builder and origin.
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(TdsMLTenacity origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin's Tenacity is copied into the member, so an untouched builder
                    // holds the same child.
                    this.tenacity.Value = origin.Tenacity;
                }
            }

            /// <summary>
            /// Gets a unique type whose pourpose is to identify the implementation type.
            ///  Use instead of <see cref="IAst.Accept{TResult}(Zenletia.Common.Visitor.IVisitor{TResult})"/> .
            /// </summary>
            /// <value>The type identifier.</value>
            public override int TypeId { get { return TdsConstants.MLTenacity; } }

            /// <summary>
            /// Gets or sets the Tenacity.
            /// </summary>
            /// <value>The Tenacity.</value>
            public TdsCommonTenacity Tenacity
            {
                get { return this.tenacity.Value; }
                // A null Tenacity is rejected at assignment.
                set { this.tenacity.SetValue(value ?? throw new ArgumentNullException("value", "Tenacity value can't be null."), this); }
            }
            /// <summary>
            /// This member holds either a value or a sub-builder, resolved by GetValue.
            /// </summary>
            private Member<TdsCommonTenacity> tenacity;

            /// <summary>
            /// Get the sub-builder for TdsCommonTenacity element.
            /// </summary>
            /// <param name="factory">The builders factory.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetTenacityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonTenacity where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The created sub-builder is kept in the member and used at build time.
                return this.GetBuilder(factory, ref this.tenacity);
            }

            /// <summary>
            /// Set the sub-builder for TdsCommonTenacity element.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public void SetTenacityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonTenacity
            {
                // The given builder supplies Tenacity when this builder is built.
                this.tenacity.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a proxy to the TdsCommonTenacity child member.
            /// </summary>
            /// <returns>The member proxy.</returns>
            public MemberProxy<TdsCommonTenacity> GetTenacitySlot()
            {
                // The proxy reads and writes this builder's field by reference.
                return CreateMemberProxy(this, delegate
(Builder builder) { return ref builder.tenacity; });
            }

            /// <summary>
            /// Creates an immutable node resulting from the current state of the
            ///  builder.
            /// </summary>
            /// <returns>The new node.</returns>
            protected override TdsMLTenacity BuildImpl()
            {
                try
                {
                    // The node is always emitted fresh from the current Tenacity value, with no
                    // comments passed.
                    return TdsEmit.Instance.MLTenacity(this.tenacity.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    // A missing Tenacity is reported as the builder's missing-member exception.
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
