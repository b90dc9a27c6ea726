using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.Vt.Sql.Ast
{
    using AnsiSql.AST;

    /// <summary>
    /// <para>Node definition for <see cref="VtLimitClause"/>. Represents a "LimitClause".</para>
    /// </summary>
    /// <seealso cref="Miberia.Vt.Sql.Ast.VtLimitClause.Builder"/>
    public partial class VtLimitClause : Miberia.AnsiSql.AST.SqlLimitClause, IVtAst
    {
        /// <summary>
        /// <para>Represents the OVER expression in the original AST node. Must not be null.</para>
        /// </summary>
        [After(nameof(LimitValue))]
        public readonly Miberia.AnsiSql.AST.SqlOverExpression OverExpression;

        /// <summary>
        /// <para>Node name for this node type.</para>
        /// </summary>
        public const string NodeName = "LimitClause";

        /// <summary>
        /// <para>Initialization token.</para>
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Validating constructor. The conditional runs MemberValidation before the unvalidated
        /// constructor takes over, so a null member throws before any base state is set. Only the
        /// OFFSET_WITHIN option is exempt, since it may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtLimitClause(Miberia.AnsiSql.AST.SqlKeyword limit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause> offsetWithin, Miberia.AnsiSql.AST.SqlExpr limitValue, Miberia.AnsiSql.AST.SqlOverExpression overExpression)
            : this(MemberValidation(limit, limitValue, overExpression) ? limit : default, offsetWithin, limitValue, overExpression, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static Boolean MemberValidation(Miberia.AnsiSql.AST.SqlKeyword limit, Miberia.AnsiSql.AST.SqlExpr limitValue, Miberia.AnsiSql.AST.SqlOverExpression overExpression)
        {
            // Members are checked in declaration order, so when several are null the exception
            // names the first: Limit, then LimitValue, then OverExpression.
            var offender = limit == null ? nameof(Limit)
                            : limitValue == null ? nameof(LimitValue)
                            : overExpression == null ? nameof(OverExpression) : null;

            if (offender != null)
            {
                throw new ArgumentNullException(offender, $"{nameof(VtLimitClause)} must not contain null members.");
            }
            // This only returns true because the call sits inside a conditional expression in a
            // constructor initializer. Every failure path throws instead of returning false.
            return true;
        }
        /// <summary>
        /// <para>Constructs a <see cref="VtLimitClause"/> without validating its members.</para>
        /// </summary>
        /// <param name="limit">
        /// <para>Represents the LIMIT keyword in the original AST node. Must not be null.</para>
        /// </param>
        /// <param name="offsetWithin">
        /// <para>Represents the OFFSET_WITHIN clause in the original AST node. Can be null.</para>
        /// </param>
        /// <param name="limitValue">
        /// <para>Represents the limit value expression in the original AST node. Must not be null.</para>
        /// </param>
        /// <param name="overExpression">
        /// <para>Represents the OVER expression in the original AST node. Must not be null.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtLimitClause(Miberia.AnsiSql.AST.SqlKeyword limit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause> offsetWithin, Miberia.AnsiSql.AST.SqlExpr limitValue, Miberia.AnsiSql.AST.SqlOverExpression overExpression, int __filler) : base(limit, offsetWithin, limitValue, 0)
        {
            // Reading InitToken makes sure the static constructor has run before any field is
            // assigned. The local itself is never used.
            var nil = InitToken;
            OverExpression = overExpression;
        }
        /// <summary>
        /// This is the validating counterpart that carries LocationInfo. Validation runs before the
        /// location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtLimitClause(Miberia.AnsiSql.AST.SqlKeyword limit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause> offsetWithin, Miberia.AnsiSql.AST.SqlExpr limitValue, Miberia.AnsiSql.AST.SqlOverExpression overExpression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(limit, limitValue, overExpression) ? limit : default, offsetWithin, limitValue, overExpression)
        {
        }
        /// <summary>
        /// <para>Constructs a <see cref="VtLimitClause"/> without validating its members. Use this constructor when <see cref="LocationInfo"/> is available.</para>
        /// </summary>
        /// <param name="locationInfo">
        /// <para>The <see cref="LocationInfo"/> object for this node.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtLimitClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword limit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause> offsetWithin, Miberia.AnsiSql.AST.SqlExpr limitValue, Miberia.AnsiSql.AST.SqlOverExpression overExpression) : base(ref locationInfo, limit, offsetWithin, limitValue)
        {
            var nil = InitToken;
            OverExpression = overExpression;
        }
        /// <summary>
        /// <para>Builds a combination error node.</para>
        /// </summary>
        /// <param name="locationInfo">
        /// <para>The location of the syntax error</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtLimitClause(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
            var nil = InitToken;
        }
        /// <summary>
        /// <para>Casting constructor. Builds a combination error node.</para>
        /// </summary>
        /// <param name="text">
        /// <para>Raw text to store inside the error object.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal VtLimitClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
            var nil = InitToken;
        }
        /// <summary>
        /// <para>Casting constructor. Builds a combination error node.</para>
        /// </summary>
        /// <param name="locationInfo">
        /// <para>The location of the syntax error</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal VtLimitClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var nil = InitToken;
        }
        /// <summary>
        /// <para>Single node casting constructor.</para>
        /// </summary>
        /// <param name="node">
        /// <para>Node to cast.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtLimitClause(PlainAtom node) : base(node)
        {
            var nil = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.LimitClause;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Limit, OffsetWithin, LimitValue, OverExpression. It has to match
            // SlotCount, WriteChildren and the argument order that CreateObject reads back.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Limit);
                case 1:
                    // OffsetWithin is an Option, so it fills the slot itself instead of being cast
                    // to Atom or ICompound.
                    return OffsetWithin.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)LimitValue);
                case 3:
                    return slot.Fill((ICompound)OverExpression);
            }
            // Any index outside 0 to 3 ends up here.
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// <para>Node factory instance.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<VtLimitClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Error nodes created here go through the error constructors, which never assign
        /// OverExpression, so that field stays null on them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<VtLimitClause, Builder>
        {
            protected override VtLimitClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtLimitClause(ref location);
            }
            protected override VtLimitClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtLimitClause(text);
            }
            public override Builder CreateBuilder(VtLimitClause node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// <para>Creates a copy of the current node with possibly modified members.</para>
        /// </summary>
        /// <param name="offsetWithin">
        /// <para>Represents the OFFSET_WITHIN clause in the original AST node. Can be null.</para>
        /// </param>
        /// <param name="limitValue">
        /// <para>Represents the limit value expression in the original AST node. Must not be null.</para>
        /// </param>
        /// <param name="overExpression">
        /// <para>Represents the OVER expression in the original AST node. Must not be null.</para>
        /// </param>
        /// <param name="trackerTokenSource">
        /// <para>If provided, will track the copy and all its members, until the token is closed. In case the copied node is modified using Replace, the tracking mechanism may eventually return the node that has a derivation from the original one</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        public VtLimitClause Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause>? offsetWithin = null, Miberia.AnsiSql.AST.SqlExpr limitValue = null, Miberia.AnsiSql.AST.SqlOverExpression overExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Limit is always taken from this node and cannot be changed through Copy. A null or
            // omitted argument keeps the current member. For the Option, only a nullable with no
            // value keeps the current one, while a supplied empty Option clears it.
            var copy = VtEmit.Instance.CreateLimitClause(Limit, offsetWithin.HasValue ? offsetWithin.Value : OffsetWithin, limitValue ?? LimitValue, overExpression ?? OverExpression);
            // The copy is registered for tracking, but only when a token source is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four members, Limit included, go through the replacer context before the node is
            // rebuilt.
            return VtEmit.Instance.CreateLimitClause(ctx.Apply(Limit), ctx.Apply(OffsetWithin), ctx.Apply(LimitValue), ctx.Apply(OverExpression));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        /// <summary>
        /// Reading the static InitToken in each constructor is what ties instance creation to this
        /// initializer.
        /// </summary>
        static VtLimitClause()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// <para>Custom serializer for <see cref="VtLimitClause"/>.</para>
        /// </summary>
        /// <remarks><para>This class is used to control how the VtLimitClause node is serialized, deserialized and copied.</para></remarks>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtLimitClause>
        {
            /// <summary>
            /// This key identifies the node type in serialized data. Changing it breaks loading of
            /// data that was already saved.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtLimitClause node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Limit, OffsetWithin,
                // LimitValue, OverExpression.
                ctx.Write(node.Limit);
                node.OffsetWithin.Serialize(ctx);
                ctx.Write(node.LimitValue);
                ctx.Write(node.OverExpression);
            }

            protected override VtLimitClause CreateObject(SerializerContext ctx)
            {
                // This uses the unvalidated constructor, so loaded members are not checked for
                // null.
                return new VtLimitClause((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause>.Read(ctx), (SqlExpr)ctx.Read(), (SqlOverExpression)ctx.Read(), 0);
            }
        }
#pragma warning disable S109 // Magic numbers should not be used
        private const Int64 uniqueKey = 639276723730741391L;
#pragma warning restore S109 // Magic numbers should not be used

        /// <summary>
        /// <para>Builder class for instantiation of <see cref="VtLimitClause"/>.</para>
        /// </summary>
        /// <remarks><para>This class acts as a convenient way to construct <see cref="VtLimitClause"/> nodes when you need to specify the members at different locations in source.</para></remarks>
        /// <seealso cref="Miberia.Vt.Sql.Ast.VtLimitClause"/>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtLimitClause>
        {
            /// <summary>
            /// Limit has no builder member, so it is never settable here. It comes from Origin, or
            /// is created inside the non-Origin path.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause> offsetWithin;
            private Member<Miberia.AnsiSql.AST.SqlExpr> limitValue;
            private Member<Miberia.AnsiSql.AST.SqlOverExpression> overExpression;

            public Builder(VtLimitClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // An empty OffsetWithin on the origin leaves the builder member unset.
                    if (origin.OffsetWithin.HasValue) { offsetWithin.Value = origin.OffsetWithin.Value; }
                    limitValue.Value = origin.LimitValue;
                    overExpression.Value = origin.OverExpression;
                }
            }

            public override int TypeId => VtConstants.LimitClause;

            public Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause OffsetWithin
            {
                get { return offsetWithin.Value; }
                // Unlike LimitValue and OverExpression, a null value is accepted here, because
                // OFFSET_WITHIN is optional.
                set { offsetWithin.SetValue(value, this); }
            }


            public TBuilder GetOffsetWithinBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref offsetWithin);
            }


            public void SetOffsetWithinBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause
            {
                offsetWithin.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause> GetOffsetWithinSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.offsetWithin);
            }

            public Miberia.AnsiSql.AST.SqlExpr LimitValue
            {
                get { return limitValue.Value; }
                set { limitValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(LimitValue)} value can't be null."), this); }
            }


            public TBuilder GetLimitValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref limitValue);
            }


            public void SetLimitValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                limitValue.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLimitValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.limitValue);
            }

            public Miberia.AnsiSql.AST.SqlOverExpression OverExpression
            {
                get { return overExpression.Value; }
                set { overExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OverExpression)} value can't be null."), this); }
            }


            public TBuilder GetOverExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlOverExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref overExpression);
            }


            public void SetOverExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlOverExpression
            {
                overExpression.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlOverExpression> GetOverExpressionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.overExpression);
            }
            protected override VtLimitClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an Origin, a set nested builder wins over a plain value. The result is
                    // wrapped with Option.New, so it always replaces the origin's OffsetWithin
                    // even when that result is null.
                    return Origin.Copy(Option.New(offsetWithin.Builder?.Build() ?? offsetWithin.Value), limitValue.GetValue(), overExpression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // The argument order here differs from the node's member order: limit value,
                    // OVER expression, OFFSET_WITHIN, then comments.
                    return VtEmit.Instance.LimitClause(limitValue.GetValue(), overExpression.GetValue(), offsetWithin.Builder?.Build() ?? offsetWithin.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null required member is reported as a missing builder member, not as a raw
                    // ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
