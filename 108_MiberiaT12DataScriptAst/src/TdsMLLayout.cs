/*
 * Defines the syntax-tree node for a multi-load LAYOUT statement, with four children: an optional
 * point operator, the LAYOUT keyword, the layout name and optional indicators. Validating
 * constructors reject null required members, then chain to an unchecked constructor that the
 * serializer also uses. GetSlot and SlotCount expose the children by index. Copy, Replace and the
 * nested Builder all create new nodes through TdsEmit.Instance rather than changing this one. The
 * nested Serializer writes and reads the children in one fixed order, tagged with this type's key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// The node is a TdsLayout that also carries IMLoadAst, so the base type's layout members are
    /// filled in through its constructors.
    /// </summary>
    [Category("Multi Load", true, false)]
    [GrammarElement("LAYOUT", true, false)]
    public class TdsMLLayout : TdsLayout, IMLoadAst
    {
        public const string NodeName = "MLLayout";
        private static TdsMLLayout.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723739021406L;

        /// <summary>
        /// Convenience form for a statement without a leading point operator; it passes an empty
        /// Option and still goes through validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLLayout(TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators)
            : this(Option<TdsOperator>.Empty, layout, layoutname, indicators)
        {
        }

        /// <summary>
        /// MemberValidation runs inside the constructor-chaining argument list, so a null keyword
        /// or name throws before any base constructor runs; the trailing 0 picks the unchecked
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators)
            : this(point, MemberValidation(layout, layoutname) ? layout : null, layoutname, indicators, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword layout, TdsIdent layoutname)
        {
            // The nested conditional reports only the first missing member, keyword before name;
            // with both null the exception names TdsLayout.NodeName. Point and indicators are
            // Options and are not checked.
            string paramName = layout == null ? TdsLayout.NodeName : layoutname == null ? "Layoutname" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdsMLLayout must not contain null members.");
            }
            // The true result exists only so the call can sit in the ternary of the calling
            // constructor; the null branch there is never taken.
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one
        /// with the same member list; the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators, int __filler)
            : base(point, layout, layoutname, indicators, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLLayout(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators)
            : base(ref locationInfo, point, layout, layoutname, indicators)
        {
        }

        /// <summary>
        /// Builds an error node at a location; the two error-node constructors below pass isError
        /// true for the same purpose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLLayout(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLLayout(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLLayout(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLLayout(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLLayout; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is point, keyword, name, indicators; it must agree with SlotCount and
            // with the serializer's write order. Optional children fill the slot through their
            // Option.
            return index switch
            {
                0 => Point.Fill(ref slot),
                1 => slot.Fill(Layout),
                2 => slot.Fill(Layoutname),
                3 => Indicators.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Equals the number of GetSlot cases, 0 to 3; any index past 3 throws.
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<TdsMLLayout, Builder> Factory
        {
            // The factory is created on first access and then reused; it hides the base class's
            // factory so callers get typed TdsMLLayout builders.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLLayout, Builder>
        {
            /// <summary>
            /// Error nodes from a location or from raw text map onto the matching error
            /// constructors of the node.
            /// </summary>
            protected override TdsMLLayout CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLayout(ref location);
            }
            protected override TdsMLLayout CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLayout(text);
            }
            public override Builder CreateBuilder(TdsMLLayout node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Base-class copy requests are routed to the typed Copy, so copying through TdsLayout
        /// still yields a TdsMLLayout.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsLayout CopyLayout(bool? point, TdsIdent layoutname, Option<TdsContinueIfOrIndicators>? indicators, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, layoutname, indicators, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the point can change through this path; the name and indicators stay as they
            // are.
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public new TdsMLLayout Copy(bool? point = null, TdsIdent layoutname = null, Option<TdsContinueIfOrIndicators>? indicators = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Point is three-state: null keeps the current operator, true sets Operator.Point and
            // false clears it. For example, Copy(point: false) on a node with a point yields one
            // without. The keyword is always reused, and a null name or indicators argument keeps
            // the current value.
            TdsMLLayout copy = TdsEmit.Instance.CreateMLLayout((point == null) ? Point : (point.Value ? Operator.Point : Option.Empty), Layout, (layoutname == null) ? Layoutname : layoutname, indicators.HasValue ? indicators.Value : Indicators);
            // The new node is recorded against this one through TrackCopy, with the caller's token
            // source, which may be null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and the node is rebuilt from the
            // results, keeping the same child order.
            return TdsEmit.Instance.CreateMLLayout(ctx.Apply(Point), ctx.Apply(Layout), ctx.Apply(Layoutname), ctx.Apply(Indicators));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLLayout>
        {
            public override long Key
            {
                get { return TdsMLLayout.uniqueKey; }
            }

            /// <summary>
            /// The write order point, keyword, name, indicators must match the read order in
            /// CreateObject, or the children are read into the wrong members.
            /// </summary>
            protected override void WriteChildren(TdsMLLayout node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Layout);
                ctx.Write(node.Layoutname);
                node.Indicators.Serialize(ctx);
            }

            protected override TdsMLLayout CreateObject(SerializerContext ctx)
            {
                // The filler overload skips MemberValidation, so a stream holding null members
                // yields a node without an exception here.
                return new TdsMLLayout(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsContinueIfOrIndicators>.Read(ctx), 0);
            }
        }

        #region AstBuilder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsMLLayout>
        {
            /// <summary>
            /// A null point means the builder leaves the point unspecified: with an origin, Copy
            /// then keeps the origin's operator.
            /// </summary>
            private bool? point;
            private TdsIdent layoutname;
            private BaseBuilder.Member<TdsContinueIfOrIndicators> indicators;

            public Builder(TdsMLLayout origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    // Only a present point is recorded, and it becomes true; an origin without one
                    // leaves the field null, so rebuilding keeps it absent.
                    if (origin.Point.HasValue) point = origin.Point.HasValue;
                    layoutname = origin.Layoutname;
                    if (origin.Indicators.HasValue) indicators.Value = origin.Indicators.Value;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLLayout; }
            }

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; this.SetModified(); }
            }

            public TdsIdent Layoutname
            {
                get { return this.layoutname; }
                set
                {
                    // Null is refused only when there is no origin; with an origin, a null name
                    // makes Copy keep the origin's name.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Layoutname value can't be null.");
                    this.layoutname = value;
                    this.SetModified();
                }
            }

            public TdsContinueIfOrIndicators Indicators
            {
                get { return this.indicators.Value; }
                // Setting a value goes through the member holder, which takes the builder as
                // owner.
                set { this.indicators.SetValue(value, this); }
            }

            public TBuilder GetIndicatorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsContinueIfOrIndicators
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The nested indicators builder is kept in the same member holder as a plain
                // value, so later edits through it reach BuildImpl.
                return this.GetBuilder<TdsContinueIfOrIndicators, TNode, TBuilder>(factory, ref this.indicators);
            }
            public TdsContinueIfOrIndicators.Builder GetIndicatorsBuilder()
            {
                return this.GetIndicatorsBuilder(TdsContinueIfOrIndicators.Factory);
            }
            public void SetIndicatorsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsContinueIfOrIndicators
            {
                this.indicators.SetBuilder(builder, this);
            }
            public MemberProxy<TdsContinueIfOrIndicators> GetIndicatorsSlot()
            {
                // The proxy reaches the indicators member by reference through the lambda, so
                // writes land in this builder's field.
                return CreateMemberProxy(this, (ref Builder builder) => ref builder.indicators);
            }
            
            protected override TdsMLLayout BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested indicators builder, when one exists, takes precedence over a plain
                    // value; its Build result is passed to Copy.
                    return Origin.Copy(
                        this.Point,
                        this.Layoutname,
                        (this.indicators.Builder?.Build() ?? this.indicators.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted from the builder's members and
                    // comments; note that the name comes before the point here, unlike in Copy.
                    return TdsEmit.Instance.MLLayout(
                        this.Layoutname,
                        this.Point,
                        (this.indicators.Builder?.Build() ?? this.indicators.Value),
                        this.Comments);
                }
                catch (ArgumentNullException missingMember)
                {
                    // A null required member comes back from the emitter as ArgumentNullException
                    // and is turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(missingMember);
                }
            }
        }
        #endregion
    }
}
