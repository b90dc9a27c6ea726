namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// SimpleExpr compound.
    /// </summary>
    public class SclSimpleExpr : SclSimpleExprBase
    {
        /// <summary>
        /// The leading element of the chain; non-null on nodes built through the validating
        /// constructors.
        /// </summary>
        public readonly Snowflake.SnowConvert.Scala.AST.SclSingleExpr SingleExpr;

        /// <summary>
        /// The name of this node, i.e. "SimpleExpr".
        /// </summary>
        public new const string NodeName = "SimpleExpr";

        /// <summary>
        /// Serializer key for this type. Changing it breaks reading previously serialized
        /// SimpleExpr trees.
        /// </summary>
        private const long uniqueKey = 637673054153651601L;

        /// <summary>
        /// The name comes from the leading element, whatever the tail holds. A null SingleExpr,
        /// which error nodes can have, throws here.
        /// </summary>
        public override string GetName()
        {
            return SingleExpr.GetName();
        }

        /// <summary>
        /// Returns the sub-expressions made of the single expression and the tail up to each call.
        /// </summary>
        public override SclSimpleExprBase[] SubExprs()
        {
            // Unlike SclCallFunctionExpr, the leading element alone is not listed, so an
            // expression without calls returns an empty array.
            var subExprs = new System.Collections.Generic.List<SclSimpleExprBase>();
            var tail = new System.Collections.Generic.List<SclTailExpr>();
            foreach (SclTailExpr part in TailExpr)
            {
                tail.Add(part);
                // Only call parts close a prefix. For a tail [.a, (x), .b], the result has one
                // entry: SingleExpr+[.a,(x)].
                if (part is SclTailCallFunction)
                {
                    subExprs.Add(Copy(SingleExpr, Zenletia.Common.AST.SequenceExt.ToSeq(tail)));
                }
            }
            return subExprs.ToArray();
        }

        /// <summary>
        /// Returns the sub-expression that ends with the given tail element, or null if it is not part of this expression.
        /// </summary>
        public override SclSimpleExprBase SubExpr(SclTailExpr expr)
        {
            var tail = new System.Collections.Generic.List<SclTailExpr>();
            // The leading element is not matched here, only tail parts. The first equal part wins,
            // and a null expr throws on Equals when TailExpr is non-empty.
            foreach (SclTailExpr part in TailExpr)
            {
                tail.Add(part);
                if (expr.Equals(part))
                {
                    // Passes SingleExpr explicitly; Copy would keep it anyway, because null means
                    // keep.
                    return Copy(SingleExpr, Zenletia.Common.AST.SequenceExt.ToSeq(tail));
                }
            }
            // Returned when expr is absent from the tail, and always when the tail is empty.
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="singleExpr">Initial value of the <see cref="SingleExpr"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclSimpleExpr(
                Snowflake.SnowConvert.Scala.AST.SclSingleExpr singleExpr, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr)
            : this(
                MemberValidation(singleExpr, tailExpr) ? singleExpr : default,

                tailExpr,
                0
              )
        {
        }

        /// <summary>
        /// Evaluated before the base constructor runs. It names SingleExpr first when both members
        /// are null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
                Snowflake.SnowConvert.Scala.AST.SclSingleExpr singleExpr, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr)
        {
            var missingMemberName =
                singleExpr == null ? "SingleExpr" :
                tailExpr == null ? "TailExpr" :

             null;

            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, $"{nameof(SclSimpleExpr)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="singleExpr">Initial value of the <see cref="SingleExpr"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExpr(
                Snowflake.SnowConvert.Scala.AST.SclSingleExpr singleExpr, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr, int __filler) : base(tailExpr, 0)
        {
            // Unchecked path, reached directly by the serializer and after validation by the
            // internal constructor.
            SingleExpr = singleExpr;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="singleExpr">Initial value of the <see cref="SingleExpr"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclSimpleExpr(
                Snowflake.SnowConvert.Scala.AST.SclSingleExpr singleExpr, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr
                , ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(singleExpr, tailExpr) ? singleExpr : default,

                tailExpr
              )
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="singleExpr">Initial value of the <see cref="SingleExpr"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExpr(
                        ref Zenletia.Common.AST.LocationInfo locationInfo,
                Snowflake.SnowConvert.Scala.AST.SclSingleExpr singleExpr, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr) : base(ref locationInfo, tailExpr)
        {
            SingleExpr = singleExpr;
        }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExpr"/> class.
        /// Use only for error nodes.
        /// </summary>
        /// <param name="text">Atoms captured while parsing text that is not part of a valid node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclSimpleExpr(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclSimpleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExpr"/> class.
        /// Temporarily here to work around issue in generated code when no field or list exists.
        /// </summary>
        /// <param name="node"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {

        }

        /// <summary>
        /// Reserved for internal use.
        /// Instance identity of this inner node type.
        /// <para>
        /// Distinguishes inner nodes from different grammar rules when they are collapsed into the same C# type.
        /// </para>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
        	get
        	{
                return SclConstants.SimpleExpr;
            }
        }

        /// <summary>
        /// The slot order must stay in step with SlotCount and with the serializer's write and read
        /// order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SingleExpr);

                case 1: return TailExpr.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Lazy, unlocked initialization. A race can only create duplicate stateless factories.
        /// </summary>
        static Factory167 factory;
        /// <summary>
        /// Factory instance for this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<SclSimpleExpr, Builder> Factory => factory ?? (factory = new Factory167());


        /// <summary>
        /// Copies with a replaced tail only; SingleExpr is kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclSimpleExprBase CopySimpleExprBase(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(
                tailExpr: tailExpr, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// Returns a copy of this compound, with new children. null replaces an existing child with null.
        /// </summary>
        /// <param name="singleExpr">New value of child member SingleExpr.</param>
        /// <param name="tailExpr">New value of child member TailExpr.</param>
        /// <param name="trackerTokenSource">Instance that manages copy tracking scopes.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclSimpleExpr Copy(
            Snowflake.SnowConvert.Scala.AST.SclSingleExpr singleExpr = default,
            Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments fall back to the current children, so no member can be cleared
            // through Copy.
            var result = SclEmit.Instance.CreateSimpleExpr(
                                singleExpr: singleExpr ?? SingleExpr, tailExpr: tailExpr ?? TailExpr);

            TrackCopy(result, trackerTokenSource);

            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => SclEmit.Instance.CreateSimpleExpr(
                                                    ctx.Apply(SingleExpr), ctx.Apply(TailExpr));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class Factory167 : Zenletia.Common.AST.Factory<SclSimpleExpr, Builder>
        {
            protected override SclSimpleExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                => new SclSimpleExpr(ref location);
            protected override SclSimpleExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                => new SclSimpleExpr(text);
            public override Builder CreateBuilder(SclSimpleExpr node) => new Builder(node);
        }

        /// <summary>
        /// Serializer for objects of this class.
        /// Not for use by user code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclSimpleExpr>
        {
            /// <summary>
            /// Unique key of the class to which this serializer corresponds.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Head first, then tail. CreateObject reads in the same order.
            /// </summary>
            protected override void WriteChildren(SclSimpleExpr node, Zenletia.Common.Serialization.SerializerContext
                                              ctx)
            {
                ctx.Write(node.SingleExpr);

                node.TailExpr.Serialize(ctx);
            }
            /// <summary>
            /// Bypasses MemberValidation. A first item that is not an SclSingleExpr fails the cast.
            /// </summary>
            protected override SclSimpleExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new SclSimpleExpr(
(Snowflake.SnowConvert.Scala.AST.SclSingleExpr)ctx.Read(),

Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr>.Read(ctx),

0
);
        }

        /// <summary>
        /// Partial node builder type for <see cref="SclSimpleExpr"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Seems to be a false positive.")]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclSimpleExpr>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclSingleExpr> singleExpr;
            private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr;
            private
                    Zenletia.Common.AST.SequenceBuilder<
                            Snowflake.SnowConvert.Scala.AST.SclTailExpr>
                 tailExprBuilder;
            /// <summary>
            /// Instantiates a builder for a new node, or editor for an existing node.
            /// </summary>
            /// <param name="origin">Node to edit, or null to construct a new one.</param>
            public Builder(SclSimpleExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from the origin node so that unchanged members carry over.
                    singleExpr.Value = origin.SingleExpr;

                    tailExpr = origin.TailExpr;

                }
            }

            /// <summary>
            /// Instance identity of this node.
            /// Distinguishes node from different grammar rules when they are collapsed into the same C# type.
            /// </summary>
            public override int TypeId => SclConstants.SimpleExpr;
            public Snowflake.SnowConvert.Scala.AST.SclSingleExpr SingleExpr
            {
            	get => singleExpr.Value;
            	// Null is refused at assignment, so a null SingleExpr at build time means it was
            	// never set.
            	set => singleExpr.SetValue(
                    value ?? throw new System.ArgumentNullException(nameof(value), "SingleExpr value can't be null."),
                    this);
            }

            /// <summary>
            /// Returns a builder for the member subtree. The returned builder is unaffected
            /// by changes in this builder. Call the member's `set` method to update it.
            /// </summary>
            /// <param name="factory">Specifies the node type to provide a builder for.</param>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder
            GetSingleExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclSingleExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                =>
                    ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Snowflake.SnowConvert.Scala.AST.SclSingleExpr, TNode, TBuilder>(factory, ref singleExpr);

            /// <summary>
            /// Sets the member subtree to the value of the given builder. Subsequent changes to the builder are not automatically applied.
            /// </summary>
            /// <param name="builder">A builder of the appropriate type for the member.</param>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetSingleExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclSingleExpr =>
                    singleExpr.SetBuilder(builder, this);

            /// <summary>
            /// Provides direct access to the <see cref="SingleExpr"/> member.
            /// Backs not only <see cref="SingleExpr"/>, but also 
            /// the overload, <see cref="SetSingleExprBuilder{TNode}(Zenletia.Common.AST.IAstBuilder{TNode})"/>,
            /// which avoid changes affecting other builders.
            /// <para>Use this property when repeated updates are needed, to track changes to 
            /// the member.</para>
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<
                    Snowflake.SnowConvert.Scala.AST.SclSingleExpr>
                GetSingleExprSlot()
            {
                return CreateMemberProxy<Builder, Snowflake.SnowConvert.Scala.AST.SclSingleExpr>(this,
                                 builder => ref builder.singleExpr);
            }

            /// <summary>
            /// Snapshots tailExpr on first use; its built result overrides tailExpr in BuildImpl.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclTailExpr> TailExprBuilder => tailExprBuilder ?? (tailExprBuilder = CreateSequenceBuilder(tailExpr));
            public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> TailExpr
            {
            	get => tailExpr;
            	set
                {
                    // Clearing the pending sequence builder keeps the newly assigned sequence from
                    // being overridden at build time.
                    tailExpr = value;
                    SetModified();

                    // Drop any existing child builder so that it cannot be built into the item
                    tailExprBuilder = null;
                }
            }
            /// <summary>
            /// Builds an instance of the immutable class associated with this builder class.
            /// </summary>
            protected override SclSimpleExpr BuildImpl()
            {
                // Edits go through Copy, so unset members keep Origin's values.
                if (Origin != null)
                {
                    return Origin.Copy(
                        singleExpr: singleExpr.GetValue(),
                        tailExpr: tailExprBuilder?.Build() ?? tailExpr,

                        trackerTokenSource: CopyTrackerToken);
                }
                // A missing member on a new node is reported through GetMissingMemberException
                // instead of a bare ArgumentNullException.
                try
                {
                    return SclEmit.Instance.SimpleExpr(
                        singleExpr: singleExpr.GetValue(),
                        tailExpr: tailExprBuilder?.Build() ?? tailExpr);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
