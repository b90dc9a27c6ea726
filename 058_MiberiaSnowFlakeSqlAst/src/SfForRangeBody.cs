/*
 * Models a Snowflake FOR loop range, which is an optional REVERSE keyword, a lower bound, the TO
 * keyword, an upper bound and an optional BY step, as an immutable syntax-tree node on top of the
 * ANSI SqlForRangeBody. The public-facing constructors first null-check LeftExpr, To and
 * RightExpr, and then pass everything except To to the base class. GetSlot, Replace and the
 * Serializer all walk the members in one order: Reverse, LeftExpr, To, RightExpr, ByExpr. Copy and
 * the nested Builder make changed nodes through SfEmit and reuse the existing To keyword.
 * NodeFactory supplies the error nodes and builders for the shared Factory.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a Snowflake <c>for range body</c> node.
    /// Extends <see cref="SqlForRangeBody"/>, adding a <c>TO</c> keyword that
    /// separates the two bounds of the range:
    /// <c>[ REVERSE ] expr TO expr [ BY expr ]</c>.
    /// </summary>
    public class SfForRangeBody : SqlForRangeBody
    {
        /// <summary>
        /// Referenced from every constructor, so SfLanguageServices.InitToken has been evaluated by
        /// the time any instance exists.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = SfLanguageServices.InitToken;

        /// <summary>
        /// Filled lazily by the Factory property and then reused for every later call.
        /// </summary>
        private static SfForRangeBody.NodeFactory factory;

        /// <summary>
        /// Either returns true or throws, which lets it sit inside a constructor-chaining
        /// expression and run before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr leftExpr,
            SqlKeyword to,
            SqlExpr rightExpr)
        {
            // The checks run in member order and only the first null is named. For example, with
            // both leftExpr and to null, the exception reports "LeftExpr".
            var paramName = leftExpr == null ? @"LeftExpr" : to == null ? @"To" : rightExpr == null ? @"RightExpr" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, @"SfForRangeBody must not contain null members.");
            return true;
        }

        /// <summary>
        /// The conditional always takes reverse, because MemberValidation never returns false; it
        /// exists only to force validation. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlKeyword to, SqlExpr rightExpr, Option<SqlByExpr> byExpr) : this(MemberValidation(leftExpr, to, rightExpr) ? reverse : default, leftExpr, to, rightExpr, byExpr, 0) { }

        /// <summary>
        /// Same validation as above, but it forwards the caller's location to the location-aware
        /// protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlKeyword to, SqlExpr rightExpr, Option<SqlByExpr> byExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(leftExpr, to, rightExpr) ? reverse : default, leftExpr, to, rightExpr, byExpr) { }

        /// <summary>
        /// Does no null checks of its own, so callers reaching it directly, such as the Serializer,
        /// skip MemberValidation. To is kept here because the base class has no slot for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfForRangeBody(
                Option<SqlKeyword> reverse,
                SqlExpr leftExpr,
                SqlKeyword to,
                SqlExpr rightExpr,
                Option<SqlByExpr> byExpr,
                int __filler) : base(reverse, leftExpr, rightExpr, byExpr, 0)
        {
            // Reading the static field makes sure the type's static initializer has run.
            _ = InitToken;
            To = to;
        }

        [ExcludeFromCodeCoverage]
        protected SfForRangeBody(
                ref LocationInfo locationInfo,
                Option<SqlKeyword> reverse,
                SqlExpr leftExpr,
                SqlKeyword to,
                SqlExpr rightExpr,
                Option<SqlByExpr> byExpr) : base(ref locationInfo, reverse, leftExpr, rightExpr, byExpr)
        {
            _ = InitToken;
            To = to;
        }

        /// <summary>
        /// Builds a node flagged as erroneous from a location alone; none of the members, To
        /// included, are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfForRangeBody(
                ref LocationInfo locationInfo,
                bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node form built from raw text atoms; NodeFactory uses it when a node has to be
        /// made from unparsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfForRangeBody(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same as the location-and-flag overload with isError fixed to true;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfForRangeBody(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfForRangeBody(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Must match Builder.TypeId, and both read SfConstants.ForRangeBody.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ForRangeBody;
            }
        }

        /// <summary>
        /// Index order must match the source order of REVERSE expr TO expr BY expr and the order
        /// the Serializer writes. Optional members fill the slot through their Option wrapper.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    { var reverse = Reverse; return reverse.Fill(ref slot); }
                case 1:
                    return slot.Fill(LeftExpr);
                case 2:
                    return slot.Fill(To);
                case 3:
                    return slot.Fill(RightExpr);
                case 4:
                    { var byExpr = ByExpr; return byExpr.Fill(ref slot); }
                default:
                    // Any index outside 0 to 4 ends up here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<SfForRangeBody, SfForRangeBody.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SfForRangeBody.NodeFactory());
            }
        }

        #region SfForRangeBody Copy

        /// <summary>
        /// A null argument means keep the current value. There is no To parameter, so the copy
        /// always keeps this node's TO keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfForRangeBody Copy(
                bool? reverse = null,
                SqlExpr leftExpr = null,
                SqlExpr rightExpr = null,
                Option<SqlByExpr>? byExpr = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // reverse null keeps the existing Option, true produces the REVERSE keyword, and false
            // produces an empty Option. For example, Copy(reverse: false) drops REVERSE from
            // "REVERSE 1 TO 10".
            var reverseKeyword = reverse.HasValue
                ? (reverse.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Reverse : (Option<SqlKeyword>)Option.Empty)
                : Reverse;
            var copy = SfEmit.Instance.CreateForRangeBody(reverseKeyword, leftExpr ?? LeftExpr, To, rightExpr ?? RightExpr, byExpr ?? ByExpr);
            // Records the link between this node and its copy, using trackerTokenSource when one
            // is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, To included, goes through the replacer context in slot order before
            // the new node is created.
            return SfEmit.Instance.CreateForRangeBody(ctx.Apply(Reverse), ctx.Apply(LeftExpr), ctx.Apply(To), ctx.Apply(RightExpr), ctx.Apply(ByExpr));
        }

        #endregion

        #region Framework Overrides

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SfLanguageServices.Instance; }
        }

        #endregion

        /// <summary>
        /// Mutable staging for a node. REVERSE is kept as a nullable flag, and each expression
        /// member can hold either a finished node or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfForRangeBody>
        {
            public Builder(SfForRangeBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present REVERSE is recorded, as true. Otherwise the flag stays null,
                    // which Copy reads as keep the origin's value.
                    if (origin.Reverse.HasValue) this.reverse = origin.Reverse.HasValue;
                    this.leftExpr.Value = origin.LeftExpr;
                    this.rightExpr.Value = origin.RightExpr;
                    if (origin.ByExpr.HasValue) this.byExpr.Value = origin.ByExpr.Value;
                }
            }

            public override int TypeId { get { return SfConstants.ForRangeBody; } }

            public bool? Reverse
            {
                get { return reverse; }
                set
                {
                    reverse = value;
                    SetModified();
                }
            }

            public SqlExpr LeftExpr
            {
                get { return leftExpr.Value; }
                // Null is rejected here rather than at build time, because the lower bound is
                // required.
                set { leftExpr.SetValue(value ?? throw new ArgumentNullException("value", "LeftExpr value can't be null."), this); }
            }

            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.leftExpr);
            }

            public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.leftExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.leftExpr);
            }

            public SqlExpr RightExpr
            {
                get { return rightExpr.Value; }
                // Like LeftExpr, the upper bound is required, so null is refused when set.
                set { rightExpr.SetValue(value ?? throw new ArgumentNullException("value", "RightExpr value can't be null."), this); }
            }

            public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.rightExpr);
            }

            public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.rightExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.rightExpr);
            }

            public SqlByExpr ByExpr
            {
                get { return byExpr.Value; }
                // Unlike the bounds, null is accepted, because BY is optional.
                set { byExpr.SetValue(value, this); }
            }

            public TBuilder GetByExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlByExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.byExpr);
            }

            public void SetByExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlByExpr
            {
                this.byExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlByExpr> GetByExprSlot()
            {
                return CreateMemberProxy<Builder, SqlByExpr>(this, static builder => ref builder.byExpr);
            }

            protected override SfForRangeBody BuildImpl()
            {
                // A builder made from an existing node builds by copying that node, so members the
                // builder does not hold fall back to the origin's values. A nested ByExpr builder
                // wins over a stored value.
                if (Origin != null)
                {
                    return Origin.Copy(reverse, leftExpr.GetValue(), rightExpr.GetValue(), Option.New(byExpr.Builder?.Build() ?? byExpr.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from the builder's members and its
                    // Comments. An ArgumentNullException raised while creating it is turned into
                    // the exception that GetMissingMemberException builds from it.
                    return SfEmit.Instance.ForRangeBody(leftExpr.GetValue(), rightExpr.GetValue(), reverse, byExpr.Builder?.Build() ?? byExpr.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            private bool? reverse;

            private BaseBuilder.Member<SqlExpr> leftExpr;

            private BaseBuilder.Member<SqlExpr> rightExpr;

            private BaseBuilder.Member<SqlByExpr> byExpr;
        }

        public const string NodeName = "ForRangeBody";

        /// <summary>
        /// The <c>TO</c> keyword that separates the lower bound from the upper bound.
        /// </summary>
        [AfterAttribute("LeftExpr")]
        public readonly SqlKeyword To;

        /// <summary>
        /// Used only as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = unchecked(639276724023033070L);

        /// <summary>
        /// Backs the shared Factory property. It creates error nodes from a location or from text,
        /// and creates builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfForRangeBody, SfForRangeBody.Builder>
        {
            protected override SfForRangeBody CreateErrorNode(ref LocationInfo location)
            {
                return new SfForRangeBody(ref location);
            }

            protected override SfForRangeBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfForRangeBody(text);
            }

            public override SfForRangeBody.Builder CreateBuilder(SfForRangeBody node)
            {
                return new SfForRangeBody.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfForRangeBody>
        {
            public override long Key
            {
                get { return SfForRangeBody.uniqueKey; }
            }

            protected override void WriteChildren(SfForRangeBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                { var reverse = node.Reverse; reverse.Serialize(ctx); }
                // Children are written in slot order, and CreateObject reads them back in exactly
                // this order.
                ctx.Write(node.LeftExpr);
                ctx.Write(node.To);
                ctx.Write(node.RightExpr);
                { var byExpr = node.ByExpr; byExpr.Serialize(ctx); }
            }

            protected override SfForRangeBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The trailing 0 picks the filler overload, so deserialized nodes go straight to
                // the base constructor without MemberValidation.
                return new SfForRangeBody(Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlByExpr>.Read(ctx), 0);
            }
        }
    }
}
