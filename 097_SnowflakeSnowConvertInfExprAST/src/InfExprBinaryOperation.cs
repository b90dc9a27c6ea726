/*
 * Binary expression nodes for the InfExpr tree. A generic base keeps a left operand, a typed
 * operator and a right operand in readonly fields. A non-generic subclass fixes the operator type
 * to InfExprOperator and connects the node to predicate decomposition and to value visitors.
 * Copying goes through abstract hooks that concrete node types supply, and each level's Copy calls
 * its own hook.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Testbed.Contracts;

public abstract class InfExprBinaryOperation<TOperator> : InfExprExpression
    where TOperator : InfExprOperator
{
    /// <summary>
    /// Only the operand-taking constructors set these three fields; the text, atom and
    /// error-location constructors leave them null, so code that reads them must allow for null.
    /// </summary>
    public readonly InfExprExpression Left;
    public readonly TOperator Operator;
    public readonly InfExprExpression Right;

    [ExcludeFromCodeCoverage]
    protected abstract InfExprBinaryOperation<TOperator> CopyBinaryOperationʾ1(
        InfExprExpression? left,
        InfExprExpression? right,
        ICopyTrackerTokenSource? trackerTokenSource);

    /// <summary>
    /// Passes 0 to the base constructor instead of location data; the int parameter's value is
    /// never read here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(
        InfExprExpression left,
        TOperator @operator,
        InfExprExpression right,
        int __filler) : base(0)
    {
        Left = left;
        Operator = @operator;
        Right = right;
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(
        ref LocationInfo locationInfo,
        InfExprExpression left,
        TOperator @operator,
        InfExprExpression right) : base(ref locationInfo, false)
    {
        Left = left;
        Operator = @operator;
        Right = right;
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Shortcut for the error form: it always passes true as the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Optional arguments default to null and reach the subclass hook unchanged; the hook decides
    /// what a null argument means.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfExprBinaryOperation<TOperator> Copy(
        InfExprExpression? left = null,
        InfExprExpression? right = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    => CopyBinaryOperationʾ1(left, right, trackerTokenSource);
}

public abstract class InfExprBinaryOperation : InfExprBinaryOperation<InfExprOperator>
{
    public const string NodeName = "BinaryOperation";

    /// <summary>
    /// During predicate decomposition, every binary operation is handled as a comparison of Left,
    /// Operator and Right, with false passed as the final flag.
    /// </summary>
    protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
        => context.Comparison(this, Left, Operator, Right, false);

    [ExcludeFromCodeCoverage]
    protected abstract InfExprBinaryOperation CopyBinaryOperation(
        InfExprExpression? left,
        InfExprExpression? right,
        ICopyTrackerTokenSource? trackerTokenSource);

    /// <summary>
    /// Uses the null-conditional operator, so a node with no operator passes null text to the
    /// visitor instead of throwing.
    /// </summary>
    public override ValueNode Accept(IValueExpressionVisitor visitor)
        => visitor.Binary(Operator?.Text, Left, Right);

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler)
        : base(left, @operator, right, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator,
        InfExprExpression right)
        : base(ref locationInfo, left, @operator, right)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprBinaryOperation(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Hides the generic Copy so that callers holding this type get an InfExprBinaryOperation back;
    /// it calls CopyBinaryOperation, not the generic hook.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new InfExprBinaryOperation Copy(
        InfExprExpression? left = null,
        InfExprExpression? right = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    => CopyBinaryOperation(left, right, trackerTokenSource);
}
