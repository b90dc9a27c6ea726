/*
 * Represents a SQL `IN` predicate node with four child slots: the left-hand expression, an
 * optional `NOT` keyword, the `IN` keyword and the right-hand value. The public-facing internal
 * constructors check the required children through MemberValidation before storing them, while the
 * error constructors leave those children null. GetSlot and the Serializer both visit the children
 * in the order left expression, `NOT`, `IN`, right value. Copy, Replace and the nested Builder all
 * produce new nodes through SqlEmit rather than changing an existing one, since every child field
 * is readonly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.Linq;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST;

[Category("Operator", true)]
public class SqlInPredicate : SqlPredicate, IDynamicGrammarElement, ISqlStringComparison
{
    public readonly SqlExpr RowValuePredicand;

    public readonly Option<SqlNotKeywordBase> Not;

    public readonly SqlKeyword In;

    public readonly SqlExpr InPredicateValue;

    public const string NodeName = "InPredicate";

    /// <summary>
    /// Created on first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723486115688L;

    /// <summary>
    /// Renders the operator text from the `NOT` option and an optional suffix. For example, with
    /// `NOT` present and an Any suffix, the prefix is "NOT " and the suffix becomes " ANY", giving
    /// "NOT IN ANY".
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        var prefix = Not.HasValue ? "NOT " : string.Empty;
        var suffix = GetGrammarElementSuffix(elementsContext);
        // A space is added only when a suffix exists, so a plain predicate renders as "IN" with no
        // trailing blank.
        suffix = string.IsNullOrEmpty(suffix) ? suffix : $" {suffix}";
        return $"{prefix}IN{suffix}";
    }

    /// <summary>
    /// Inspects the left-hand expression, not the right-hand value, and yields a suffix only when
    /// it is a SqlGeneralSetFunctionAnsi; derived classes may override this.
    /// </summary>
    protected virtual string GetGrammarElementSuffix(IElementsContext elementsContext)
    {
        var result = string.Empty;
        if (this.RowValuePredicand is SqlGeneralSetFunctionAnsi generalSetFunctionAnsi)
        {
            // Any operation kind other than Any or Some keeps the empty result.
            result = (ComputationalOperationKeyword)generalSetFunctionAnsi.ComputationalOperation.Kind switch
            {
                ComputationalOperationKeyword.Any => "ANY",
                ComputationalOperationKeyword.Some => "SOME",
                _ => result,
            };
        }
        return result;
    }

    protected internal override Precedence Precedence => Precedence.Atomic;

    /// <summary>
    /// Negation depends only on whether the `NOT` option holds a value; GetLeftPart and
    /// GetRightPart return the two operand fields unchanged.
    /// </summary>
    public bool IsNegativeComparison()
    {
        return Not.HasValue;
    }

    public SqlExpr GetLeftPart()
    {
        return this.RowValuePredicand;
    }

    public SqlExpr GetRightPart()
    {
        return this.InPredicateValue;
    }

    /// <summary>
    /// Collects literal values only for a non-negated `IN` whose right side is parenthesized, and
    /// silently skips entries that are not literals. For example, `IN (1, col, 'a')` yields the
    /// values of the two literals. Returns null for `NOT IN`, for a non-parenthesized right side,
    /// or when no literal is found.
    /// </summary>
    public IReadOnlyList<string>? GetLiteralInListDomain()
    {
        if (!this.Not.HasValue && this.InPredicateValue is SqlParenthesizedExpr paren)
        {
            var list = paren.Expr.OfType<SqlLiteralExpr>()
                .Select(literal => literal.GetValue())
                .ToList();
            return list.Count > 0 ? list : null;
        }
        return null;
    }

    protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
    {
        // Hands both operands and the negation flag to the decomposition context's In.
        return context.In(this, this.RowValuePredicand, this.InPredicateValue, this.Not.HasValue);
    }

    [ExcludeFromCodeCoverage]
    internal SqlInPredicate(SqlExpr rowValuePredicand, Option<SqlNotKeywordBase> @not, SqlKeyword @in, SqlExpr inPredicateValue)
        : this(MemberValidation(rowValuePredicand, @in, inPredicateValue) ? rowValuePredicand : null!, @not, @in, inPredicateValue, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr rowValuePredicand, SqlKeyword @in, SqlExpr inPredicateValue)
    {
        var missingMember = rowValuePredicand == null ? "RowValuePredicand"
            : @in == null ? "In"
            : inPredicateValue == null ? "InPredicateValue"
            : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "SqlInPredicate must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlInPredicate(SqlExpr rowValuePredicand, Option<SqlNotKeywordBase> @not, SqlKeyword @in, SqlExpr inPredicateValue, int __filler)
        : base(0)
    {
        RowValuePredicand = rowValuePredicand;
        Not = @not;
        In = @in;
        InPredicateValue = inPredicateValue;
    }

    [ExcludeFromCodeCoverage]
    internal SqlInPredicate(SqlExpr rowValuePredicand, Option<SqlNotKeywordBase> @not, SqlKeyword @in, SqlExpr inPredicateValue, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(rowValuePredicand, @in, inPredicateValue) ? rowValuePredicand : null!, @not, @in, inPredicateValue)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlInPredicate(ref LocationInfo locationInfo, SqlExpr rowValuePredicand, Option<SqlNotKeywordBase> @not, SqlKeyword @in, SqlExpr inPredicateValue)
        : base(ref locationInfo, false)
    {
        RowValuePredicand = rowValuePredicand;
        Not = @not;
        In = @in;
        InPredicateValue = inPredicateValue;
    }

    [ExcludeFromCodeCoverage]
    protected SqlInPredicate(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        RowValuePredicand = null!;
        In = null!;
        InPredicateValue = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlInPredicate(Sequence<PlainAtom> text)
        : base(text)
    {
        RowValuePredicand = null!;
        In = null!;
        InPredicateValue = null!;
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlInPredicate(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        RowValuePredicand = null!;
        In = null!;
        InPredicateValue = null!;
    }

    [ExcludeFromCodeCoverage]
    protected SqlInPredicate(PlainAtom node)
        : base(node)
    {
        RowValuePredicand = null!;
        In = null!;
        InPredicateValue = null!;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.InPredicate;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(RowValuePredicand);
            case 1:
                return Not.Fill(ref slot);
            case 2:
                return slot.Fill(In);
            case 3:
                return slot.Fill(InPredicateValue);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlInPredicate, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Arguments left at their defaults keep this node's current children, and In is always reused
    /// from this node. The new node is registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlInPredicate Copy(SqlExpr? rowValuePredicand = null, Option<SqlNotKeywordBase>? @not = default, SqlExpr? inPredicateValue = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = SqlEmit.Instance.CreateInPredicate(
            rowValuePredicand ?? RowValuePredicand,
            @not.HasValue ? @not.Value : Not,
            In,
            inPredicateValue ?? InPredicateValue);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through the replacer context and a new node is emitted. Unlike
        // Copy, this path does not call TrackCopy.
        return SqlEmit.Instance.CreateInPredicate(
            ctx.Apply<SqlExpr>(RowValuePredicand),
            ctx.Apply<SqlNotKeywordBase>(Not),
            ctx.Apply<SqlKeyword>(In),
            ctx.Apply<SqlExpr>(InPredicateValue));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlInPredicate, Builder>
    {
        protected override SqlInPredicate CreateErrorNode(ref LocationInfo location)
        {
            return new SqlInPredicate(ref location);
        }

        protected override SqlInPredicate CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlInPredicate(text);
        }

        public override Builder CreateBuilder(SqlInPredicate node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlInPredicate>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlInPredicate node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: left expression, `NOT`
            // option, `IN` keyword, right value.
            ctx.Write<SqlExpr>(node.RowValuePredicand);
            node.Not.Serialize(ctx);
            ctx.Write<SqlKeyword>(node.In);
            ctx.Write<SqlExpr>(node.InPredicateValue);
        }

        protected override SqlInPredicate CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so deserialized children skip MemberValidation.
            return new SqlInPredicate(
                (SqlExpr)ctx.Read(),
                Option<SqlNotKeywordBase>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                (SqlExpr)ctx.Read(),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlInPredicate>
    {
        /// <summary>
        /// Accessors are cached statically, created once and shared by all builders for the slot
        /// proxies.
        /// </summary>
        private static MemberAccessor<SqlExpr, Builder>? rowValuePredicandAccessor;

        private static MemberAccessor<SqlNotKeywordBase, Builder>? notAccessor;

        private static MemberAccessor<SqlExpr, Builder>? inPredicateValueAccessor;

        private Member<SqlExpr> rowValuePredicand;

        private Member<SqlNotKeywordBase> @not;

        private Member<SqlExpr> inPredicateValue;

        public Builder(SqlInPredicate? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                rowValuePredicand.Value = origin.RowValuePredicand;
                // `NOT` is copied only when the origin has one, leaving the member unset
                // otherwise.
                if (origin.Not.HasValue)
                {
                    @not.Value = origin.Not.Value;
                }
                inPredicateValue.Value = origin.InPredicateValue;
            }
        }

        public override int TypeId => SqlConstants.InPredicate;

        public SqlExpr RowValuePredicand
        {
            get => rowValuePredicand.Value;
            // Required members reject null at assignment, whereas the Not setter accepts any
            // value.
            set => rowValuePredicand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RowValuePredicand value can't be null."), this);
        }

        public TBuilder GetRowValuePredicandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The member is passed by ref so that the child builder obtained from the factory is
            // attached to this slot.
            return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref rowValuePredicand);
        }

        public void SetRowValuePredicandBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            rowValuePredicand.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
        }

        public MemberProxy<SqlExpr> GetRowValuePredicandSlot()
        {
            return CreateMemberProxy<Builder, SqlExpr>(this, rowValuePredicandAccessor ??= builder => ref builder.rowValuePredicand);
        }

        public SqlNotKeywordBase Not
        {
            get => @not.Value;
            set => @not.SetValue(value, this);
        }

        public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNotKeywordBase
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref @not);
        }

        public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNotKeywordBase
        {
            @not.SetBuilder((IAstBuilder<SqlNotKeywordBase>)builder, this);
        }

        public MemberProxy<SqlNotKeywordBase> GetNotSlot()
        {
            return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, notAccessor ??= builder => ref builder.@not);
        }

        public SqlExpr InPredicateValue
        {
            get => inPredicateValue.Value;
            set => inPredicateValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InPredicateValue value can't be null."), this);
        }

        public TBuilder GetInPredicateValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref inPredicateValue);
        }

        public void SetInPredicateValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            inPredicateValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
        }

        public MemberProxy<SqlExpr> GetInPredicateValueSlot()
        {
            return CreateMemberProxy<Builder, SqlExpr>(this, inPredicateValueAccessor ??= builder => ref builder.inPredicateValue);
        }

        /// <summary>
        /// A child builder set for `NOT` takes priority over its plain value on both paths.
        /// </summary>
        protected override SqlInPredicate BuildImpl()
        {
            if (Origin != null)
            {
                // The `NOT` result is wrapped in an Option before being passed to Copy.
                var notValue = Option.New<SqlNotKeywordBase>(((IBuilder<SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value);
                // Passes CopyTrackerToken so that the built copy is tracked back to Origin.
                return Origin.Copy(rowValuePredicand.GetValue(), notValue, inPredicateValue.GetValue(), CopyTrackerToken);
            }
            try
            {
                // SqlEmit takes the right value before `NOT`, and also receives the builder's
                // Comments.
                return SqlEmit.Instance.InPredicate(
                    rowValuePredicand.GetValue(),
                    inPredicateValue.GetValue(),
                    ((IBuilder<SqlNotKeywordBase>)@not.Builder)?.Build() ?? @not.Value,
                    Comments);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException raised by SqlEmit is converted into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
