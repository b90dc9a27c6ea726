/*
 * Models a SQL period "immediately succeeds" comparison as a node with four children: a left
 * expression, an Immediately keyword, an operator exposed as Succeeds, and a right expression. The
 * public constructors reject null children before chaining to SqlPeriodExpression, while the
 * serializer and error paths bypass that check. GetSlot, WriteChildren and Replace each visit the
 * children in the same order: Left, Immediately, Operator, Right. New nodes come from SqlEmit in
 * three ways: directly, through Copy and Replace, or through the nested Builder, which edits only
 * Left and Right.
 */
namespace Miberia.AnsiSql.AST
{
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

public partial class SqlPeriodImPrecedesExpression
{
    [After("Left")]
    public readonly SqlKeyword Immediately;
}

public partial class SqlPeriodImPrecedesExpression : SqlPeriodExpression
{
    public const string NodeName="PeriodImPrecedesExpression";
    [After("Immediately")]
    public SqlOperator Precedes => Operator;

    #region Constructors
    [ExcludeFromCodeCoverage]
    internal SqlPeriodImPrecedesExpression(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right)
        : this(MemberValidation(left, immediately, @operator, right) ? left : null, immediately, @operator, right, default)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right)
    {
        var parameterName = left == null ? "Left"
             : immediately == null ? "Immediately"
             : @operator == null ? "Operator"
             : right == null ? "Right"
        : null;

        if(parameterName != null)
        {
            throw new ArgumentNullException(parameterName, "SqlPeriodImPrecedesExpression must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlPeriodImPrecedesExpression(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right, int __filler)
        : base(left, @operator, right, default)
    {
            this.Immediately = immediately;
    }

    [ExcludeFromCodeCoverage]
    internal SqlPeriodImPrecedesExpression(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, immediately, @operator, right) ? left : null, immediately, @operator, right)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlPeriodImPrecedesExpression(ref LocationInfo locationInfo, SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right)
        : base(ref locationInfo, left, @operator, right)
    {
            this.Immediately = immediately;
    }

    [ExcludeFromCodeCoverage]
    protected SqlPeriodImPrecedesExpression(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlPeriodImPrecedesExpression(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlPeriodImPrecedesExpression(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlPeriodImPrecedesExpression(PlainAtom node)
        : base(node)
    {
    }
    #endregion Constructors
    #region Overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.PeriodImPrecedesExpression;

     [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Left);
            case 1:
                return slot.Fill(this.Immediately);
            case 2:
                return slot.Fill(this.Operator);
            case 3:
                return slot.Fill(this.Right);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;
    #endregion Overrides
    #region Factory

    private static NodeFactory factory;
    private const long uniqueKey = 639276723486136493L;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlPeriodImPrecedesExpression, Builder> Factory
        => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    protected override SqlPeriodExpression CopyPeriodExpression(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    public SqlPeriodImPrecedesExpression Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var replacement = SqlEmit.Instance.CreatePeriodImPrecedesExpression(
            left ?? this.Left,
            this.Immediately,
            this.Operator,
            right ?? this.Right
            );

        TrackCopy(replacement, trackerTokenSource);
        return replacement;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => SqlEmit.Instance.CreatePeriodImPrecedesExpression(
            ctx.Apply(this.Left),
            ctx.Apply(this.Immediately),
            ctx.Apply(this.Operator),
            ctx.Apply(this.Right)
            );

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlPeriodImPrecedesExpression, Builder>
    {
        protected override SqlPeriodImPrecedesExpression CreateErrorNode(ref LocationInfo location)
            => new SqlPeriodImPrecedesExpression(ref location);
        protected override SqlPeriodImPrecedesExpression CreateErrorNode(Sequence<PlainAtom> text)
            => new SqlPeriodImPrecedesExpression(text);
        public override Builder CreateBuilder(SqlPeriodImPrecedesExpression node)
            => new Builder(node);
    }

    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlPeriodImPrecedesExpression>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlPeriodImPrecedesExpression node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Immediately);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        protected override SqlPeriodImPrecedesExpression CreateObject(SerializerContext ctx)
            => new SqlPeriodImPrecedesExpression((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public partial class Builder : CompoundBuilder<SqlPeriodImPrecedesExpression>
    {
        private BaseBuilder.Member<SqlExpr> left;
        private BaseBuilder.Member<SqlExpr> right;

        public Builder(SqlPeriodImPrecedesExpression origin = null) : base(origin)
        {
            if (origin != null)
            {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        public override int TypeId => SqlConstants.PeriodImPrecedesExpression;

        public SqlExpr Left
        {
            get => left.Value;
            set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref left);

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            => left.SetBuilder(builder, this);

        public MemberProxy<SqlExpr> GetLeftSlot()
            => CreateMemberProxy(this, static builder => ref builder.left);


        public SqlExpr Right
        {
            get => right.Value;
            set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref right);

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            => right.SetBuilder(builder, this);

        public MemberProxy<SqlExpr> GetRightSlot()
            => CreateMemberProxy(this, static builder => ref builder.right);

        protected override SqlPeriodImPrecedesExpression BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }

            try
            {
                return SqlEmit.Instance.PeriodImPrecedesExpression(left.GetValue(), right.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
#endregion Factory
}
}
