/*
 * Defines the syntax-tree node for a LAYOUT statement in the TPUMP category. It adds an optional
 * Macrocharset member to the point, keyword, layout name and indicators that it passes to
 * TdsLayout. Changes to a node go through the nested Builder: with an origin node, BuildImpl
 * copies it through Copy, and without one it creates a fresh node through TdsEmit. GetSlot, Copy,
 * Replace and the Serializer all visit the five members in one order (Point, Layout, Layoutname,
 * Macrocharset, Indicators), so any new member has to be added to each of them in the same place.
 * A NodeFactory, created on first use, supplies error nodes and builders.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;
    using Miberia.T12Data.Sql.Ast;

    [CategoryAttribute("TPUMP", true, false)]
    [GrammarElementAttribute("LAYOUT", true, false)]
    public class TdsTPumpLayout : TdsLayout, ITPump
    {
        /// <summary>
        /// Optional member that this class stores itself rather than passing to the base. Its
        /// AfterAttribute names Layoutname, which matches its slot position: Layoutname is slot 2
        /// and Macrocharset is slot 3.
        /// </summary>
        [AfterAttribute("Layoutname")]
        public readonly Option<TdsCommonMacrocharset> Macrocharset;

        /// <summary>
        /// Hides the inherited NodeName with the name of this more specific node.
        /// </summary>
        public new const string NodeName = "TPumpLayout";

        /// <summary>
        /// Mutable builder for this node. Each child node sits in a Member slot that holds either a
        /// finished node or a nested builder, and when the node is built a nested builder is built
        /// first and takes priority over a plain value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdsTPumpLayout>
        {
            /// <summary>
            /// Null means "keep the origin's point" when an origin is copied, because Copy treats a
            /// null point that way. True adds a point and false removes it.
            /// </summary>
            private bool? point;
            private TdsIdent layoutname;
            private Member<TdsCommonMacrocharset> macrocharset;
            private Member<TdsContinueIfOrIndicators> indicators;

            public Builder(TdsTPumpLayout origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present point is recorded, as true. An absent one leaves the field
                    // null, which Copy reads as keeping the origin's own absent point, so building
                    // an untouched builder reproduces the origin.
                    if (origin.Point.HasValue)
                    {
                        this.point = origin.Point.HasValue;
                    }
                    this.layoutname = origin.Layoutname;
                    if (origin.Macrocharset.HasValue)
                    {
                        this.macrocharset.Value = origin.Macrocharset.Value;
                    }
                    if (origin.Indicators.HasValue)
                    {
                        this.indicators.Value = origin.Indicators.Value;
                    }
                }
            }

            public override global::System.Int32 TypeId => TdsConstants.TPumpLayout;

            public bool? Point
            {
                get
                {
                    return this.point;
                }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            public TdsIdent Layoutname
            {
                get
                {
                    return this.layoutname;
                }
                set
                {
                    // Null is refused only for a fresh builder, where nothing can stand in for it.
                    // With an origin, a null name makes Copy fall back to the origin's Layoutname.
                    if (this.Origin == null && value == null)
                    {
                        throw new global::System.ArgumentNullException("value", $"{nameof(Layoutname)} value can't be null.");
                    }
                    this.layoutname = value;
                    this.SetModified();
                }
            }

            public TdsCommonMacrocharset Macrocharset
            {
                get
                {
                    return this.macrocharset.Value;
                }
                set
                {
                    // Goes through the member slot and passes this builder along, unlike the two
                    // plain fields above, which call SetModified themselves.
                    this.macrocharset.SetValue(value, this);
                }
            }
            public TBuilder GetMacrocharsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsCommonMacrocharset
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // The slot is passed by ref, so whatever GetBuilder records lands in this
                // builder's own field.
                TBuilder builder = ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.macrocharset);
                return builder;
            }
            public void SetMacrocharsetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsCommonMacrocharset
            {
                this.macrocharset.SetBuilder(builder, this);
            }
            public MemberProxy<TdsCommonMacrocharset> GetMacrocharsetSlot()
            {
                // The static ref-returning lambda lets the proxy read and write this builder's
                // slot without capturing any state.
                return CreateMemberProxy(this, static builder => ref builder.macrocharset);
            }
            public TdsContinueIfOrIndicators Indicators
            {
                get
                {
                    return this.indicators.Value;
                }
                set
                {
                    this.indicators.SetValue(value, this);
                }
            }
            public TBuilder GetIndicatorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsContinueIfOrIndicators
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                TBuilder builder = ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.indicators);
                return builder;
            }
            /// <summary>
            /// Shortcut that uses the node type's own factory. Macrocharset has no such
            /// parameterless shortcut.
            /// </summary>
            public TdsContinueIfOrIndicators.Builder GetIndicatorsBuilder()
            {
                return this.GetIndicatorsBuilder<TdsContinueIfOrIndicators, TdsContinueIfOrIndicators.Builder>(TdsContinueIfOrIndicators.Factory);
            }
            public void SetIndicatorsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsContinueIfOrIndicators
            {
                this.indicators.SetBuilder(builder, this);
            }
            public MemberProxy<TdsContinueIfOrIndicators> GetIndicatorsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.indicators);
            }

            /// <summary>
            /// Two paths. With an origin, every member left null here keeps the origin's value.
            /// Without one, the required name must have been set.
            /// </summary>
            protected override TdsTPumpLayout BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        point,
                        layoutname,
                        macrocharset.Builder?.Build() ?? macrocharset.Value,
                        indicators.Builder?.Build() ?? indicators.Value,
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // The argument order differs from Copy: layoutname comes before point. The
                        // builder's Comments are passed only on this path.
                        return TdsEmit.Instance.TPumpLayout(
                            layoutname,
                            point,
                            macrocharset.Builder?.Build() ?? macrocharset.Value,
                            indicators.Builder?.Build() ?? indicators.Value,
                            this.Comments
                        );
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        // Turns a null required argument reported by TdsEmit into the builder's
                        // missing-member error.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null of the keyword and the layout name;
        /// for the keyword the reported name is TdsLayout.NodeName. Otherwise it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId = "MemberValidation")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static bool MemberValidation
            (
                TdsKeyword layout,
                TdsIdent layoutname
            )
        {
            var __test__ = (layout == null) ? TdsLayout.NodeName :
                (layoutname == null) ? "Layoutname" :
                        null;
            if (__test__ != null)
            {
                throw new System.ArgumentNullException(__test__, $"{nameof(TdsTPumpLayout)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates a node with no location information by chaining to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsCommonMacrocharset> macrocharset, Option<TdsContinueIfOrIndicators> indicators) : this(point, layout, layoutname, macrocharset, indicators, 0) { }

        /// <summary>
        /// Same members plus a location. The arguments are reordered to reach the location-first
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsCommonMacrocharset> macrocharset, Option<TdsContinueIfOrIndicators> indicators, ref LocationInfo locationInfo) : this(ref locationInfo, point, layout, layoutname, macrocharset, indicators) { }

        /// <summary>
        /// The int parameter only tells this overload apart from the others. The inherited members
        /// go to the base, without a location, and Macrocharset is kept here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLayout
            (
                Option<TdsOperator> point,
                TdsKeyword layout,
                TdsIdent layoutname,
                Option<TdsCommonMacrocharset> macrocharset,
                Option<TdsContinueIfOrIndicators> indicators,
                int __filler
            ) : base(
                     point,
                     layout,
                     layoutname,
                     indicators,
                     0
                     )
        {
            this.Macrocharset = macrocharset;
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLayout"/>, with the provided members, and the location.</summary>
        /// <returns><see cref="Miberia.T12Data.Script.Ast.TdsTPumpLayout"/></returns>
        /// <remarks>Used by the helper class <see cref="Miberia.T12Data.Script.Ast.TdsEmit"/> only.</remarks>
        ///
        /// <param name="locationInfo">The location of the tree element.</param>
        /// <param name="point">The possible value for the member 0 called 'Point'.</param>
        /// <param name="layout">The value for the member 1 called 'Layout'.</param>
        /// <param name="layoutname">The value for the member 2 called 'Layoutname'.</param>
        /// <param name="macrocharset">The possible value for the member 3 called 'Macrocharset'.</param>
        /// <param name="indicators">The possible value for the member 4 called 'Indicators'.</param>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLayout
            (
                ref LocationInfo locationInfo,
                Option<TdsOperator> point,
                TdsKeyword layout,
                TdsIdent layoutname,
                Option<TdsCommonMacrocharset> macrocharset,
                Option<TdsContinueIfOrIndicators> indicators
            ) : base(
                     ref locationInfo,
                     point,
                     layout,
                     layoutname,
                     indicators
                     )
        {
            this.Macrocharset = macrocharset;
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLayout"/>, representing an error in the tree.</summary>
        /// <remarks>Used by the grammar.</remarks>
        ///
        /// <param name="locationInfo">The location in the syntax of the error.</param>
        /// <param name="isError">An indicator to overlap with another constructor.</param>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLayout(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLayout"/> from the provided text.</summary>
        /// <remarks>Used internally.</remarks>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLayout(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLayout"/>, with the location information.</summary>
        /// <remarks>Used internally.</remarks>
        /// <param name="locationInfo">The location information in the syntax.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLayout
            (
                ref LocationInfo locationInfo
            ) : this
            (
                ref locationInfo,
                true
            )
        {
        }

        /// <summary>Initializes a new instance of type <see cref="TdsTPumpLayout"/>, as a clone of node <paramref name="node"/>.</summary>
        /// <param name="node"><see cref="Miberia.T12Data.Script.Ast.TdsTPumpLayout"/> object to be cloned.</param>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLayout(PlainAtom node) : base(node)
        {
        }

        /// <summary>See <see cref="Zenletia.Common.AST.IAst.AstType"/>.</summary>
        /// <value><see cref="TdsConstants.TPumpLayout"/></value>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpLayout;

        /// <summary>
        /// Index 0 to 4 follows the member order. Optional members fill the slot through
        /// Option.Fill, required ones through slot.Fill. Any other index throws, and SlotCount has
        /// to stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return slot.Fill(this.Layout);
                case 2: return slot.Fill(this.Layoutname);
                case 3: return this.Macrocharset.Fill(ref slot);
                case 4: return this.Indicators.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #region Creation/Copying API
        /// <summary>
        /// Backing field for Factory. It is created on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpLayout, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies requested through the TdsLayout API still yield this node type. Passing null for
        /// macrocharset keeps the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsLayout CopyLayout(bool? point, TdsIdent layoutname, Option<TdsContinueIfOrIndicators>? indicators, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, layoutname, null, indicators, trackerTokenSource);
        }
        /// <summary>
        /// Point-only copy from the base API. Every other member is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, null, null, null, trackerTokenSource);
        }

        /// <summary>
        /// Each argument left null keeps this node's member. For point, true inserts a new Point
        /// operator and false removes it. A supplied Option replaces its member, so an empty Option
        /// clears it. Layout is always kept. Example: Copy(point: false) on a node that has a point
        /// yields the same members without the point.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLayout Copy(
            bool? point = null,
            TdsIdent layoutname = null,
            Option<TdsCommonMacrocharset>? macrocharset = null,
            Option<TdsContinueIfOrIndicators>? indicators = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = TdsEmit.Instance.CreateTPumpLayout(
                point.HasValue ? point.Value ? (Option<TdsOperator>)TdsEmit.Instance.Operator(Operator.Point) : global::Zenletia.Common.AST.Option.Empty : this.Point,
                this.Layout,
                layoutname == null ? this.Layoutname : layoutname,
                macrocharset.HasValue ? macrocharset.Value : this.Macrocharset,
                indicators.HasValue ? indicators.Value : this.Indicators
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from each member after the context has applied its replacement, in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTPumpLayout(
                ctx.Apply(this.Point),
                ctx.Apply(this.Layout),
                ctx.Apply(this.Layoutname),
                ctx.Apply(this.Macrocharset),
                ctx.Apply(this.Indicators)
            );
        }
        #endregion

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTPumpLayout, Builder>
        {
            protected override TdsTPumpLayout CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpLayout(ref location);
            }
            protected override TdsTPumpLayout CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpLayout(text);
            }

            public override Builder CreateBuilder(TdsTPumpLayout node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        /// <summary>
        /// Exported as an ISerializerDelegate so a MEF composition container can discover it
        /// through the Export attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpLayout>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, since the children
            /// are read back positionally.
            /// </summary>
            protected override void WriteChildren(TdsTPumpLayout node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Layout);
                ctx.Write(node.Layoutname);
                node.Macrocharset.Serialize(ctx);
                node.Indicators.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in the order WriteChildren wrote them and rebuilds the node
            /// through the filler constructor, so the result has no location information.
            /// </summary>
            protected override TdsTPumpLayout CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpLayout(
                    /* point = */ Option<TdsOperator>.Read(ctx),
                    /* layout = */ (TdsKeyword)ctx.Read(),
                    /* layoutname = */ (TdsIdent)ctx.Read(),
                    /* macrocharset = */ Option<TdsCommonMacrocharset>.Read(ctx),
                    /* indicators = */ Option<TdsContinueIfOrIndicators>.Read(ctx),
                    0
                );
            }
        }
        /// <summary>
        /// Reported as this serializer's Key. Written data is matched to this serializer by it, so
        /// it has to stay unchanged and distinct from other keys.
        /// </summary>
        private const long uniqueKey = 639276723739477457L;
        #endregion
    }
}
