/*
 * Models an ILIKE predicate in a SQL syntax tree: a left operand, an optional NOT, the operator,
 * an optional quantifier, a right pattern operand and an optional escape clause. The
 * like-predicate accessors gather these parts into the values that predicate decomposition passes
 * to the context's Like call. Slot lookup, serialization, copying and replacement all visit the
 * six members in the same order: Left, Not, Operator, Alias, Right, EscapeSpecifier. The nested
 * Builder either copies an origin node with changed members or creates a new node through SqlEmit.
 */
#pragma warning disable
namespace Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

public class SqlILikeExpression : SqlCalculationOperation, ISqlLikePredicate
{
    /// <summary>
    /// Optional NOT keyword; having any value at all is what makes IsNegativeComparison return
    /// true.
    /// </summary>
    [After(nameof(Left))]
    public readonly Option<SqlNotKeywordBase> Not;

    /// <summary>
    /// Optional quantifier; when it is empty, GetQuantifier falls back to LikeQuantifier.Any.
    /// </summary>
    [After(nameof(Operator))]
    public readonly Option<SqlQuantifierAlias> Alias;

    /// <summary>
    /// Optional escape clause; when it is empty, GetEscapeCharacter returns null.
    /// </summary>
    [After(nameof(Right))]
    public readonly Option<SqlEscapeSpecifier> EscapeSpecifier;

    public const string NodeName = "ILikeExpression";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serializer.
    /// </summary>
    private const long uniqueKey = 639276723486114359L;

    /// <summary>
    /// ILIKE operator.
    /// </summary>
    [After(nameof(Not))]
    public SqlOperator Ilike {
        // There is no separate ILIKE field; this property exposes the base Operator under the
        // ILIKE name.
        get {
            return Operator;
        }
    }

    protected internal override Precedence Precedence => Precedence.RelationalAndTypeTesting;

    public bool IsNegativeComparison() => Not.HasValue;

    public SqlExpr GetLeftPart() => Left;

    public SqlExpr GetRightPart() => Right;

    /// <summary>
    /// For example, `a ILIKE 'x%'` with no quantifier yields Any, while a node with an alias takes
    /// the quantifier that the alias reports.
    /// </summary>
    public LikeQuantifier GetQuantifier() => Alias.HasValue ? Alias.Value.GetLikeQuantifier() : LikeQuantifier.Any;

    public string? GetEscapeCharacter() => EscapeSpecifier.HasValue ? EscapeSpecifier.Value.GetEscapeCharacter() : null;

    /// <summary>
    /// The arguments go in the order escape character, a true flag, then quantifier, so a missing
    /// escape clause passes null.
    /// </summary>
    public LikeMatchOptions GetMatchOptions() => new(GetEscapeCharacter(), true, GetQuantifier());

    /// <summary>
    /// Decomposition only forwards the operands, the negation and the match options to the
    /// context's Like call and does no work of its own.
    /// </summary>
    protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context) =>
        context.Like(this, GetLeftPart(), GetRightPart(), IsNegativeComparison(), GetMatchOptions());

    /// <summary>
    /// MemberValidation runs as part of the chained call, so a null required member throws before
    /// any field is set; the ternary always yields left because validation returns true or throws.
    /// The trailing 0 selects the protected overload that takes __filler.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlILikeExpression(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier)
        : this(MemberValidation(left, @operator, right) ? left : null, @not, @operator, @alias, right, escapeSpecifier, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
    {
        // Members are checked in the order Left, Operator, Right, so with both operands null the
        // exception names "Left". The three Option members are never checked here.
        string missingMember = left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "SqlILikeExpression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Performs no validation; the Serializer calls this overload directly, so deserialized nodes
    /// skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlILikeExpression(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier, int __filler)
        : base(left, @operator, right, 0)
    {
        Not = @not;
        Alias = @alias;
        EscapeSpecifier = escapeSpecifier;
    }

    /// <summary>
    /// Same validation as the plain internal constructor, but it also carries source location
    /// information to the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlILikeExpression(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @not, @operator, @alias, right, escapeSpecifier)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlILikeExpression(ref LocationInfo locationInfo, SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier)
        : base(ref locationInfo, left, @operator, right)
    {
        Not = @not;
        Alias = @alias;
        EscapeSpecifier = escapeSpecifier;
    }

    /// <summary>
    /// Builds a node with only location and error state, leaving Not, Alias and EscapeSpecifier at
    /// their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlILikeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms; NodeFactory uses it for unparsable input.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlILikeExpression(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a location; it always passes true as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlILikeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlILikeExpression(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ILikeExpression;

    /// <summary>
    /// Index order must match SlotCount, the Serializer and the Replace argument order. Any index
    /// outside 0 to 5 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((ICompound)Left);
            case 1:
                return Not.Fill(ref slot);
            case 2:
                return slot.Fill((Atom)Operator);
            case 3:
                return Alias.Fill(ref slot);
            case 4:
                return slot.Fill((ICompound)Right);
            case 5:
                return EscapeSpecifier.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    /// <summary>
    /// The factory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlILikeExpression, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Passing null for Not, Alias and EscapeSpecifier makes Copy keep this node's current values,
    /// so only the operands change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) =>
        Copy(left, null, null, right, null, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) =>
        Copy(left, null, null, right, null, trackerTokenSource);

    /// <summary>
    /// Each null argument falls back to this node's own member through ??, and Operator is always
    /// taken from this node. To clear an optional member, pass an empty Option rather than null,
    /// because null means "keep".
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlILikeExpression Copy(SqlExpr left = null, Option<SqlNotKeywordBase>? @not = null, Option<SqlQuantifierAlias>? @alias = null, SqlExpr right = null, Option<SqlEscapeSpecifier>? escapeSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SqlILikeExpression copy = SqlEmit.Instance.CreateILikeExpression(
            left ?? Left,
            @not ?? Not,
            Operator,
            @alias ?? Alias,
            right ?? Right,
            escapeSpecifier ?? EscapeSpecifier);
        // Records the new node as a copy of this one, using the given token source.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Every member, Operator included, goes through the replacer context before a new node is
    /// emitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SqlEmit.Instance.CreateILikeExpression(
            ctx.Apply<SqlExpr>(Left),
            ctx.Apply<SqlNotKeywordBase>(Not),
            ctx.Apply<SqlOperator>(Operator),
            ctx.Apply<SqlQuantifierAlias>(Alias),
            ctx.Apply<SqlExpr>(Right),
            ctx.Apply<SqlEscapeSpecifier>(EscapeSpecifier));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlILikeExpression, Builder>
    {
        protected override SqlILikeExpression CreateErrorNode(ref LocationInfo location) => new SqlILikeExpression(ref location);

        protected override SqlILikeExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlILikeExpression(text);

        public override Builder CreateBuilder(SqlILikeExpression node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlILikeExpression>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order here must match the read order in CreateObject exactly, because the
        /// reader consumes the values in sequence.
        /// </summary>
        protected override void WriteChildren(SqlILikeExpression node, SerializerContext ctx)
        {
            ctx.Write<SqlExpr>(node.Left);
            node.Not.Serialize(ctx);
            ctx.Write<SqlOperator>(node.Operator);
            node.Alias.Serialize(ctx);
            ctx.Write<SqlExpr>(node.Right);
            node.EscapeSpecifier.Serialize(ctx);
        }

        protected override SqlILikeExpression CreateObject(SerializerContext ctx)
        {
            var left = (SqlExpr)(object)ctx.Read();
            var @not = Option<SqlNotKeywordBase>.Read(ctx);
            var @operator = (SqlOperator)(object)ctx.Read();
            var @alias = Option<SqlQuantifierAlias>.Read(ctx);
            var right = (SqlExpr)(object)ctx.Read();
            var escapeSpecifier = Option<SqlEscapeSpecifier>.Read(ctx);
            // This uses the protected constructor, so reading back null required members does not
            // throw here.
            return new SqlILikeExpression(left, @not, @operator, @alias, right, escapeSpecifier, 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlILikeExpression>
    {
        private BaseBuilder.Member<SqlExpr> left;
        private BaseBuilder.Member<SqlNotKeywordBase> @not;
        /// <summary>
        /// Alias is a plain field rather than a Member, so it has no sub-builder or slot proxy, and
        /// its setter must call SetModified itself.
        /// </summary>
        private SqlQuantifierAlias @alias;
        private BaseBuilder.Member<SqlExpr> right;
        private BaseBuilder.Member<SqlEscapeSpecifier> escapeSpecifier;

        /// <summary>
        /// When an origin is given, its optional members are unpacked only if they hold a value;
        /// empty ones leave the builder fields at their defaults.
        /// </summary>
        public Builder(SqlILikeExpression origin = null) : base(origin)
        {
            if (origin is not null)
            {
                left.Value = origin.Left;
                if (origin.Not.HasValue)
                {
                    @not.Value = origin.Not.Value;
                }
                if (origin.Alias.HasValue)
                {
                    @alias = origin.Alias.Value;
                }
                right.Value = origin.Right;
                if (origin.EscapeSpecifier.HasValue)
                {
                    escapeSpecifier.Value = origin.EscapeSpecifier.Value;
                }
            }
        }

        public override int TypeId => SqlConstants.ILikeExpression;

        public SqlExpr Left
        {
            get => left.Value;
            // Left and Right reject null, but the Not and EscapeSpecifier setters accept null to
            // mean "absent".
            set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);

        /// <summary>
        /// The builder is cast to the SqlExpr base builder type so that one Member field can hold
        /// builders for any SqlExpr subtype.
        /// </summary>
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
            left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);

        /// <summary>
        /// The proxy reads and writes the builder's own left field by reference, so changes made
        /// through it affect this builder.
        /// </summary>
        public MemberProxy<SqlExpr> GetLeftSlot() =>
            BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);

        public SqlNotKeywordBase Not
        {
            get => @not.Value;
            set => @not.SetValue(value, this);
        }

        public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNotKeywordBase
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref @not);

        public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase =>
            @not.SetBuilder((IAstBuilder<SqlNotKeywordBase>)builder, this);

        public MemberProxy<SqlNotKeywordBase> GetNotSlot() =>
            BaseBuilder.CreateMemberProxy<Builder, SqlNotKeywordBase>(this, builder => ref builder.@not);

        public SqlQuantifierAlias Alias
        {
            get => @alias;
            set
            {
                @alias = value;
                SetModified();
            }
        }

        public SqlExpr Right
        {
            get => right.Value;
            set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
            right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);

        public MemberProxy<SqlExpr> GetRightSlot() =>
            BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);

        public SqlEscapeSpecifier EscapeSpecifier
        {
            get => escapeSpecifier.Value;
            set => escapeSpecifier.SetValue(value, this);
        }

        public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlEscapeSpecifier
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlEscapeSpecifier, TNode, TBuilder>(factory, ref escapeSpecifier);

        public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlEscapeSpecifier =>
            escapeSpecifier.SetBuilder((IAstBuilder<SqlEscapeSpecifier>)builder, this);

        public MemberProxy<SqlEscapeSpecifier> GetEscapeSpecifierSlot() =>
            BaseBuilder.CreateMemberProxy<Builder, SqlEscapeSpecifier>(this, builder => ref builder.escapeSpecifier);

        /// <summary>
        /// A nested builder, if one was attached, takes priority over the stored value; with
        /// neither, the result is null.
        /// </summary>
        private SqlNotKeywordBase BuildNot() =>
            ((IBuilder<SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value;

        private SqlEscapeSpecifier BuildEscapeSpecifier() =>
            ((IBuilder<SqlEscapeSpecifier>)escapeSpecifier.Builder)?.Build() ?? escapeSpecifier.Value;

        /// <summary>
        /// Building from an origin goes through Origin.Copy, so the copy is tracked with
        /// CopyTrackerToken. Without an origin, the node is created fresh along with the builder's
        /// Comments.
        /// </summary>
        protected override SqlILikeExpression BuildImpl()
        {
            if (Origin is not null)
            {
                // Here the optional parts are always passed as Options, so Copy uses what the
                // builder holds instead of keeping the origin's values.
                return Origin.Copy(
                    left.GetValue(),
                    Option.New(BuildNot()),
                    (Option<SqlQuantifierAlias>)@alias,
                    right.GetValue(),
                    Option.New(BuildEscapeSpecifier()),
                    CopyTrackerToken);
            }

            try
            {
                return SqlEmit.Instance.ILikeExpression(
                    left.GetValue(),
                    right.GetValue(),
                    BuildNot(),
                    @alias,
                    BuildEscapeSpecifier(),
                    Comments);
            }
            catch (ArgumentNullException missing)
            {
                // An ArgumentNullException from node creation, such as an unset Left or Right, is
                // turned into the builder's missing-member exception.
                throw GetMissingMemberException(missing);
            }
        }
    }
}
