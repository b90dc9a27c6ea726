/*
 * Represents the SQL predicate `expr IS [NOT] OF (type list)` as an immutable syntax node with
 * five ordered children. Around it sit validated and unvalidated construction, slot enumeration,
 * copying with selective replacement, child replacement, serialization and a mutable Builder.
 * Parsed or built nodes pass through the internal constructors, which reject null required
 * members, while the serializer and error paths use protected constructors that skip that check.
 * GetSlot, WriteChildren and CreateObject share the child order Expr, Is, Not, Of, TypeList, so
 * all three must change together.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;
#nullable enable


public class SqlTypeExpression : SqlPredicate
{
    public const string NodeName = "TypeExpression";

    public readonly SqlExpr Expr;
    public readonly SqlKeyword Is;
    /// <summary>
    /// Optional NOT keyword and the only child allowed to be absent, so MemberValidation skips it
    /// and GetSlot and serialization go through the Option wrapper.
    /// </summary>
    public readonly Option<SqlNotKeywordBase> Not;
    public readonly SqlKeyword Of;
    public readonly SqlTypeList TypeList;

    private static NodeFactory? factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723486149326L;

    /// <summary>
    /// Reports Atomic precedence whatever the children contain.
    /// </summary>
    protected internal override Precedence Precedence
    {
        get
        {
            return Precedence.Atomic;
        }
    }
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes expr
    /// through; placing the call inside the argument makes the null check run before the chained
    /// constructor executes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTypeExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword of, SqlTypeList typeList) : this(MemberValidation(expr, @is, of, typeList) ? expr : null, @is, @not, of, typeList, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr expr, SqlKeyword @is, SqlKeyword of, SqlTypeList typeList)
    {
        // Names the first null required member in the order Expr, Is, Of, TypeList. For example, a
        // non-null expr with a null @is yields "Is". Not is optional and never checked, and the
        // Expr case reports SqlExpr.NodeName rather than a literal.
        var ___name = expr is null ? SqlExpr.NodeName : @is is null ? "Is" : of is null ? "Of" : typeList is null ? "TypeList" : null;
        if (___name != null)
        {
            throw new ArgumentNullException(___name, "SqlTypeExpression must not contain null members.");
        }

        return true;
    }
    /// <summary>
    /// The unused __filler parameter only separates this unchecked signature from the validating
    /// one. The serializer calls it directly, so deserialized children are not null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTypeExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword of, SqlTypeList typeList, int __filler) : base(0)
    {
        Expr = expr;
        Is = @is;
        Not = @not;
        Of = of;
        TypeList = typeList;
    }
    /// <summary>
    /// Uses the same validation-in-argument step as the first internal constructor, but also passes
    /// the source location on to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTypeExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword of, SqlTypeList typeList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr, @is, of, typeList) ? expr : null, @is, @not, of, typeList) { }
    [ExcludeFromCodeCoverage]
    protected SqlTypeExpression(ref LocationInfo locationInfo, SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword of, SqlTypeList typeList) : base(ref locationInfo, false)
    {
        Expr = expr;
        Is = @is;
        Not = @not;
        Of = of;
        TypeList = typeList;
    }
    /// <summary>
    /// Error-node constructors leave every child field unset; NodeFactory uses the location and
    /// raw-text variants.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTypeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal SqlTypeExpression(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal SqlTypeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected SqlTypeExpression(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.TypeExpression;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                // Rule 0:  Expr:SqlExpr
                return slot.Fill(Expr);
            case 1:
                // Rule 1:  Is:"IS":Keyword
                return slot.Fill(Is);
            case 2:
                // Rule 2:  Not:SqlNotKeywordBase?
                return Not.Fill(ref slot);
            case 3:
                // Rule 3:  of:"OF":Keyword
                return slot.Fill(Of);
            case 4:
                // Rule 4:  TypeList:SqlTypeList
                return slot.Fill(TypeList);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// NodeFactory is created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlTypeExpression, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlTypeExpression Copy(SqlExpr? expr = null, Option<SqlNotKeywordBase>? @not = default, SqlTypeList? typeList = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = SqlEmit.Instance.CreateTypeExpression(expr ?? Expr, Is, @not.HasValue ? @not.Value : Not, Of, typeList ?? TypeList);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateTypeExpression(ctx.Apply<SqlExpr>(Expr), ctx.Apply<SqlKeyword>(Is), ctx.Apply<SqlNotKeywordBase>(Not), ctx.Apply<SqlKeyword>(Of), ctx.Apply<SqlTypeList>(TypeList));
    }

    /// <summary>
    /// Error nodes come from the location or raw-text constructors, and builders take an existing
    /// node as their origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlTypeExpression, Builder>
    {
        protected override SqlTypeExpression CreateErrorNode(ref LocationInfo location) => new SqlTypeExpression(ref location);
        protected override SqlTypeExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlTypeExpression(text);
        public override Builder CreateBuilder(SqlTypeExpression node) => new Builder(node);

    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlTypeExpression>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Writes children in GetSlot order; the Option serializes itself, so it records whether
        /// NOT is present.
        /// </summary>
        protected override void WriteChildren(SqlTypeExpression node, SerializerContext ctx)
        {
            ctx.Write(node.Expr);
            ctx.Write(node.Is);
            node.Not.Serialize(ctx);
            ctx.Write(node.Of);
            ctx.Write(node.TypeList);
        }

        /// <summary>
        /// Reads children back in the same order and uses the filler constructor, so no null
        /// validation runs here.
        /// </summary>
        protected override SqlTypeExpression CreateObject(SerializerContext ctx)
        {
            return new SqlTypeExpression((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlTypeList)ctx.Read(), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlTypeExpression>
    {
        /// <summary>
        /// Seeds Expr and TypeList from the origin, and Not only when the origin has one. Is and Of
        /// have no builder members and are carried over by Copy in BuildImpl.
        /// </summary>
        public Builder(SqlTypeExpression? origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.expr.Value = origin.Expr;
                if (origin.Not.HasValue)
                {
                    this.@not.Value = origin.Not.Value;
                }

                this.typeList.Value = origin.TypeList;
            }
        }

        public override int TypeId
        {
            get
            {
                return SqlConstants.TypeExpression;
            }
        }

        private Member<SqlExpr> expr;
        public SqlExpr Expr
        {
            get
            {
                return this.expr.Value;
            }
            set
            {
                // Null is rejected because Expr is a required child, unlike Not.
                this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }
        }

        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return base.GetBuilder(factory, ref this.expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            this.expr.SetBuilder(builder, this);
        }

        /// <summary>
        /// The static lambda returns a ref to the field, so the proxy reads and writes this
        /// builder's Member in place.
        /// </summary>
        public MemberProxy<SqlExpr> GetExprSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.expr);
        }
        private Member<SqlNotKeywordBase> @not;
        public SqlNotKeywordBase? Not
        {
            get
            {
                return this.@not.Value;
            }
            set
            {
                // Null is accepted here because NOT is optional.
                this.@not.SetValue(value, this);
            }
        }

        public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return base.GetBuilder(factory, ref this.@not);
        }

        public void SetNotBuilder<TNode>(IAstBuilder<TNode>? builder) where TNode : SqlNotKeywordBase
        {
            this.@not.SetBuilder(builder, this);
        }

        public MemberProxy<SqlNotKeywordBase?> GetNotSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.@not);
        }
        private Member<SqlTypeList> typeList;
        public SqlTypeList TypeList
        {
            get
            {
                return this.typeList.Value;
            }
            set
            {
                this.typeList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeList value can't be null."), this);
            }
        }

        public TBuilder GetTypeListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTypeList where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return base.GetBuilder(factory, ref this.typeList);
        }

        /// <summary>
        /// Convenience overload that uses SqlTypeList.Factory to return a SqlTypeList.Builder for
        /// the list.
        /// </summary>
        public SqlTypeList.Builder GetTypeListBuilder()
        {
            return GetTypeListBuilder(SqlTypeList.Factory);
        }

        public void SetTypeListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTypeList
        {
            this.typeList.SetBuilder(builder, this);
        }

        public MemberProxy<SqlTypeList> GetTypeListSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.typeList);
        }
        /// <summary>
        /// For Not and TypeList, a pending child builder takes precedence over a stored value. With
        /// an origin, Not is wrapped in an Option only when set; otherwise null is passed so Copy
        /// keeps the origin's NOT.
        /// </summary>
        protected override SqlTypeExpression BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(expr.GetValue(), @not.HasValue ? Option.New<SqlNotKeywordBase>(@not.Builder?.Build() ?? @not.Value) : (Option<SqlNotKeywordBase>?)null, typeList.Builder?.Build() ?? typeList.Value, CopyTrackerToken);
            }
            try
            {
                // Without an origin the node is emitted from scratch with the attached Comments.
                // An ArgumentNullException for a missing member is rethrown through
                // GetMissingMemberException.
                return SqlEmit.Instance.TypeExpression(expr.GetValue(), @not.Builder?.Build() ?? @not.Value, typeList.Builder?.Build() ?? typeList.Value, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}// SqlTypeExpression
#nullable restore
