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
    /// Represents a TdsMLTableWait that defines a tablewait in a TdsMLBeginOption.
    /// </summary>
    public class TdsMLTableWait : TdsMLBeginOption
    {
        /// <summary>
        /// The TABLEWAIT keyword.
        /// </summary>
        public readonly TdsKeyword Tablewait;

        /// <summary>
        /// The hours.
        /// </summary>
        public readonly TdsLiteralExpr Hours;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "MLTableWait";

        /// <summary>
        /// The unique serialization key.
        /// </summary>
        private const long uniqueKey = 639276723739061051L;

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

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
            // Slot order is Tablewait then Hours. It must match WriteChildren and CreateObject.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Tablewait);
                case 1:
                    return slot.Fill(this.Hours);
                // Indexes other than 0 and 1 throw, consistent with SlotCount being 2.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTableWait" /> class.
        /// </summary>
        /// <param name="tablewait">The tablewait.</param>
        /// <param name="hours">The hours.</param>
        [ExcludeFromCodeCoverage]
        internal TdsMLTableWait(TdsKeyword tablewait, TdsLiteralExpr hours)
            : this(MemberValidation(tablewait, hours) ? tablewait : null, hours, 0)
        {
        }

        /// <summary>
        /// Member validation.
        /// </summary>
        /// <param name="tablewait">The tablewait.</param>
        /// <param name="hours">The hours.</param>
        /// <returns>Wether the new node can be constructed.</returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword tablewait, TdsLiteralExpr hours)
        {
            // Only the first null member is named. With both null, the exception names
            // "Tablewait".
            string name =
                tablewait == null ? "Tablewait" :
                hours == null ? "Hours" :
                null;

            // Any null member throws before the node is built, so no partial node exists.
            if (name != null)
                throw new ArgumentNullException(name, "TdsMLTableWait must not contain null members.");

            // This method returns true only after both checks pass. The ternary in the calling
            // constructors relies on that to pass tablewait through.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TdsMLTableWait"/> class.
        /// </summary>
        /// <param name="tablewait">The tablewait.</param>
        /// <param name="hours">The hours.</param>
        /// <param name="__filler">Argument filler.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTableWait(TdsKeyword tablewait, TdsLiteralExpr hours, int __filler)
            : base(0)
        {
            // This constructor does no validation. It is used by deserialization, with the filler
            // only selecting the overload.
            this.Tablewait = tablewait;
            this.Hours = hours;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTableWait" /> class.
        /// </summary>
        /// <param name="tablewait">The tablewait.</param>
        /// <param name="hours">The hours.</param>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        internal TdsMLTableWait(TdsKeyword tablewait, TdsLiteralExpr hours, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tablewait, hours) ? tablewait : null, hours)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTableWait" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="tablewait">The tablewait.</param>
        /// <param name="hours">The hours.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTableWait(ref LocationInfo locationInfo, TdsKeyword tablewait, TdsLiteralExpr hours)
            : base(ref locationInfo, false)
        {
            // The node built here is not an error node, as the false passed to the base shows.
            // Members were already validated by the calling constructor.
            this.Tablewait = tablewait;
            this.Hours = hours;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTableWait" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">If set to <c>true</c> is a error node.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTableWait(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTableWait" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLTableWait(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLTableWait" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLTableWait(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="node">The node to copy.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLTableWait(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the type of the ast.
        /// </summary>
        /// <value>The type of the ast.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLTableWait; } }

        /// <summary>
        /// The singleton factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLTableWait, TdsMLTableWait.Builder> Factory
        {
            // The factory is created lazily on first access, with no synchronization around the
            // assignment.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new node with the same content of this node.
        /// </summary>
        /// <param name="hours">when `null`, use the same value as the calling node.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        /// <returns>The copy.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLTableWait Copy(TdsLiteralExpr hours = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Tablewait keyword is always reused, and a null hours keeps the current Hours.
            // For example, Copy() duplicates the node, while Copy(h) changes only the hour value.
            var result = TdsEmit.Instance.CreateMLTableWait(this.Tablewait, hours ?? this.Hours);
            // Records the copy against the tracker source.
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
            // Both children pass through the replacer context, and a new node is emitted from the
            // results.
            return TdsEmit.Instance.CreateMLTableWait(ctx.Apply(this.Tablewait), ctx.Apply(this.Hours));
        }

        /// <summary>
        /// A factory for TdsMLTableWait. Implements <see cref="Factory{TI, TB}"/> .
        /// </summary>
        /// <seealso cref="Factory{TI, TB}"/>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLTableWait, TdsMLTableWait.Builder>
        {
            /// <summary>
            /// Creates and error node.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>The created node.</returns>
            protected override TdsMLTableWait CreateErrorNode(ref LocationInfo location)
            {
                // This builds a location-only error node with no members.
                return new TdsMLTableWait(ref location);
            }

            /// <summary>
            /// Creates an error node.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns>The created node.</returns>
            protected override TdsMLTableWait CreateErrorNode(Sequence<PlainAtom> text)
            {
                // This builds an error node that keeps only the raw text.
                return new TdsMLTableWait(text);
            }

            /// <summary>
            /// Creates a builder over the given node.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <returns>The builder.</returns>
            public override TdsMLTableWait.Builder CreateBuilder(TdsMLTableWait node)
            {
                // The builder is seeded from the node, so building it unchanged yields a copy.
                return new TdsMLTableWait.Builder(node);
            }
        }

        /// <summary>
        /// Defines the <see cref="ISerializerDelegate"/> serializer for <see cref="TdsMLTableWait"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLTableWait>
        {
            /// <summary>
            /// The serialization key.
            /// </summary>
            public override long Key { get { return TdsMLTableWait.uniqueKey; } }

            /// <summary>
            /// Writes child members.
            /// </summary>
            /// <param name="node">The node.</param>
            /// <param name="ctx">The context.</param>
            protected override void WriteChildren(TdsMLTableWait node, SerializerContext ctx)
            {
                // The write order Tablewait, Hours must match the reads in CreateObject.
                ctx.Write(node.Tablewait);
                ctx.Write(node.Hours);
            }

            /// <summary>
            /// Constructs a new instance of TdsMLTableWait with the data read from the context.
            /// </summary>
            /// <param name="ctx">Describes the serialization context.</param>
            /// <returns>The new instance.</returns>
            protected override TdsMLTableWait CreateObject(SerializerContext ctx)
            {
                // Reads in write order and builds through the unvalidated filler constructor.
                return new TdsMLTableWait(
                (TdsKeyword)ctx.Read(), /*tablewait*/
                (TdsLiteralExpr)ctx.Read(), /*hours*/
                0);
            }
        }

        /// <summary>
        /// Defines a base class for the <see cref="TdsMLTableWait"/> mutable builder.
        ///  Implements <see cref="CompoundBuilder{TN}"/>.
        /// </summary>
        /// <seealso cref="CompoundBuilder{T}"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLTableWait>
        {
            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="Builder"/> class over a given builder and origin.
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(TdsMLTableWait origin = null)
                : base(origin)
            {
                // Only Hours is editable. The Tablewait keyword always comes from the origin or
                // from the emitter.
                if (origin != null)
                {
                    this.hours.Value = origin.Hours;
                }
            }

            /// <summary>
            /// Gets a unique type whose pourpose is to identify the implementation type.
            ///  Use instead of <see cref="IAst.Accept{TResult}(Zenletia.Common.Visitor.IVisitor{TResult})"/> .
            /// </summary>
            /// <value>The type identifier.</value>
            public override int TypeId { get { return TdsConstants.MLTableWait; } }

            /// <summary>
            /// Gets or sets the Hours.
            /// </summary>
            /// <value>The Hours.</value>
            public TdsLiteralExpr Hours
            {
                get { return this.hours.Value; }
                // A null Hours is rejected at assignment time.
                set { this.hours.SetValue(value ?? throw new ArgumentNullException("value", "Hours value can't be null."), this); }
            }
            /// <summary>
            /// This member holds either a value or a sub-builder, resolved by GetValue at build
            /// time.
            /// </summary>
            private Member<TdsLiteralExpr> hours;

            /// <summary>
            /// Get the sub-builder for TdsLiteralExpr element.
            /// </summary>
            /// <param name="factory">The builders factory.</param>
            /// <returns>The builder.</returns>
            public TBuilder GetHoursBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The created sub-builder is stored in the member, so it supplies Hours on the
                // next build.
                return this.GetBuilder(factory, ref this.hours);
            }

            /// <summary>
            /// Set the sub-builder for TdsLiteralExpr element.
            /// </summary>
            /// <param name="builder">The builder.</param>
            public void SetHoursBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
            {
                // The sub-builder replaces any plain value held in the member for Hours.
                this.hours.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a proxy to the TdsLiteralExpr child member.
            /// </summary>
            /// <returns>The member proxy.</returns>
            public MemberProxy<TdsLiteralExpr> GetHoursSlot()
            {
                // The proxy works on this builder's field by reference.
                return CreateMemberProxy(this, delegate
(Builder builder) { return ref builder.hours; });
            }

            /// <summary>
            /// Creates an immutable node resulting from the current state of the
            ///  builder.
            /// </summary>
            /// <returns>The new node.</returns>
            protected override TdsMLTableWait BuildImpl()
            {
                // With an origin, this is a copy that keeps the origin's keyword and tracking,
                // changing only Hours.
                if (this.Origin != null)
                    return this.Origin.Copy(this.hours.GetValue(), this.CopyTrackerToken);

                try
                {
                    // Without an origin, a fresh node is emitted with the builder's comments.
                    return TdsEmit.Instance.MLTableWait(this.hours.GetValue(), this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    // A missing Hours is reported as the builder's missing-member exception.
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
