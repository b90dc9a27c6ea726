namespace Miberia.AnsiSql.AST
{
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

public partial class SqlPeriodImSucceedsExpression
{
    /// <summary>
    /// Sits between Left and the operator, the same place it holds in GetSlot, the serializer and
    /// Replace.
    /// </summary>
    [After("Left")]
    public readonly SqlKeyword Immediately;
}

public partial class SqlPeriodImSucceedsExpression : SqlPeriodExpression
{
    public const string NodeName="PeriodImSucceedsExpression";
    /// <summary>
    /// Another name for the inherited Operator. It holds no state of its own.
    /// </summary>
    [After("Immediately")]
    public SqlOperator Succeeds => Operator;

    #region Constructors
    /// <summary>
    /// Checked entry point. MemberValidation runs inside the constructor initializer, so a null
    /// member throws before the base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlPeriodImSucceedsExpression(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right)
        : this(MemberValidation(left, immediately, @operator, right) ? left : null, immediately, @operator, right, default)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right)
    {
        // Checked in source order, so only the first null member is named. For example, a null
        // Left and a null Operator report "Left".
        var parameterName = left == null ? "Left"
             : immediately == null ? "Immediately"
             : @operator == null ? "Operator"
             : right == null ? "Right"
        : null;

        if(parameterName != null)
        {
            throw new ArgumentNullException(parameterName, "SqlPeriodImSucceedsExpression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Unchecked constructor. The int parameter only tells it apart from the checked overload. The
    /// serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlPeriodImSucceedsExpression(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right, int __filler)
        : base(left, @operator, right, default)
    {
            this.Immediately = immediately;
    }

    /// <summary>
    /// Checked like the overload above, but also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlPeriodImSucceedsExpression(SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, immediately, @operator, right) ? left : null, immediately, @operator, right)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlPeriodImSucceedsExpression(ref LocationInfo locationInfo, SqlExpr left, SqlKeyword immediately, SqlOperator @operator, SqlExpr right)
        : base(ref locationInfo, left, @operator, right)
    {
            this.Immediately = immediately;
    }

    /// <summary>
    /// The isError flag goes straight to the base class. Immediately stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlPeriodImSucceedsExpression(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlPeriodImSucceedsExpression(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always an error node. The factory uses it to create error nodes at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlPeriodImSucceedsExpression(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlPeriodImSucceedsExpression(PlainAtom node)
        : base(node)
    {
    }
    #endregion Constructors
    #region Overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.PeriodImSucceedsExpression;

     /// <summary>
     /// The order Left, Immediately, Operator, Right must match WriteChildren, CreateObject,
     /// Replace and SlotCount.
     /// </summary>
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
    private const long uniqueKey = 639276723486137923L;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlPeriodImSucceedsExpression, Builder> Factory
        => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Every inherited copy hook goes to Copy, so the copy keeps this node type and its keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlPeriodExpression CopyPeriodExpression(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    /// <summary>
    /// A null operand keeps the current one. The keyword and the operator are always carried over
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlPeriodImSucceedsExpression Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var replacement = SqlEmit.Instance.CreatePeriodImSucceedsExpression(
            left ?? this.Left,
            this.Immediately,
            this.Operator,
            right ?? this.Right
            );

        TrackCopy(replacement, trackerTokenSource);
        return replacement;
    }

    /// <summary>
    /// Unlike Copy, this runs all four children through the replacer, the keyword and the operator
    /// included.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => SqlEmit.Instance.CreatePeriodImSucceedsExpression(
            ctx.Apply(this.Left),
            ctx.Apply(this.Immediately),
            ctx.Apply(this.Operator),
            ctx.Apply(this.Right)
            );

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlPeriodImSucceedsExpression, Builder>
    {
        protected override SqlPeriodImSucceedsExpression CreateErrorNode(ref LocationInfo location)
            => new SqlPeriodImSucceedsExpression(ref location);
        protected override SqlPeriodImSucceedsExpression CreateErrorNode(Sequence<PlainAtom> text)
            => new SqlPeriodImSucceedsExpression(text);
        public override Builder CreateBuilder(SqlPeriodImSucceedsExpression node)
            => new Builder(node);
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Key is the value uniqueKey holds, which
    /// differs from the precedes node's.
    /// </summary>
    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlPeriodImSucceedsExpression>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlPeriodImSucceedsExpression node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Immediately);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <summary>
        /// Reads in the same order WriteChildren writes. Changing one side alone breaks the casts
        /// or the slot layout.
        /// </summary>
        protected override SqlPeriodImSucceedsExpression CreateObject(SerializerContext ctx)
            => new SqlPeriodImSucceedsExpression((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public partial class Builder : CompoundBuilder<SqlPeriodImSucceedsExpression>
    {
        /// <summary>
        /// The builder holds only the operands. The keyword and the operator are not editable
        /// through it.
        /// </summary>
        private BaseBuilder.Member<SqlExpr> left;
        private BaseBuilder.Member<SqlExpr> right;

        public Builder(SqlPeriodImSucceedsExpression origin = null) : base(origin)
        {
            if (origin != null)
            {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        public override int TypeId => SqlConstants.PeriodImSucceedsExpression;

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

        protected override SqlPeriodImSucceedsExpression BuildImpl()
        {
            // Editing an existing node goes through Copy, so the original keyword and operator are
            // kept.
            if (Origin != null)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }

            try
            {
                // A new node gets its keyword and operator from SqlEmit. An unset operand shows up
                // as ArgumentNullException and is reported as a missing member.
                return SqlEmit.Instance.PeriodImSucceedsExpression(left.GetValue(), right.GetValue(), Comments);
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
