/*
 * Defines the base for nodes with a left operand, an operator and a right operand. The generic
 * class stores the three parts and routes Copy to the subclass hook CopyBinaryOperationʾ1. The
 * non-generic class fixes the operator type to SsisExprOperator and adds a second Copy that hides
 * the first and goes to CopyBinaryOperation. It also exposes the node to the Testbed contracts, as
 * a comparison predicate and to a value visitor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.SsisExpr.AST;

public abstract class SsisExprBinaryOperation<TOperator>: SsisExprExpression
  where TOperator: SsisExprOperator
{
  /// <summary>
  /// These are set only by the two member-taking constructors; the error, text and atom
  /// constructors leave all three null.
  /// </summary>
  public readonly SsisExprExpression Left;
  public readonly TOperator Operator;
  public readonly SsisExprExpression Right;

  [ExcludeFromCodeCoverage]
  protected abstract SsisExprBinaryOperation<TOperator> CopyBinaryOperationʾ1 (SsisExprExpression left, SsisExprExpression right, ICopyTrackerTokenSource trackerTokenSource);
  [ExcludeFromCodeCoverage]
  public SsisExprBinaryOperation<TOperator> Copy(SsisExprExpression left = null, SsisExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    => CopyBinaryOperationʾ1(left, right, trackerTokenSource);

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (SsisExprExpression left, TOperator @operator, SsisExprExpression right, int __filler) : base (0)
  {
    Left = left;
    this.Operator = @operator;
    Right = right;
  }

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (ref LocationInfo locationInfo, SsisExprExpression left, TOperator @operator, SsisExprExpression right) : base (ref locationInfo, false)
  {
    Left = left;
    this.Operator = @operator;
    Right = right;
  }

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (Sequence<PlainAtom> text) : base (text) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (PlainAtom node) : base (node) {}
}

public abstract class SsisExprBinaryOperation: SsisExprBinaryOperation<SsisExprOperator>
{
  public new const string NodeName = "BinaryOperation";

  [ExcludeFromCodeCoverage]
  protected abstract SsisExprBinaryOperation CopyBinaryOperation (SsisExprExpression left, SsisExprExpression right, ICopyTrackerTokenSource trackerTokenSource);

  /// <summary>
  /// Hides the generic Copy, so the hook that runs depends on the static type of the reference.
  /// Subclasses therefore override both hooks to behave alike.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new SsisExprBinaryOperation Copy(SsisExprExpression left = null, SsisExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    => CopyBinaryOperation(left, right, trackerTokenSource);

  /// <summary>
  /// Reports the node as a comparison of Left and Right using the canonical operator, with the
  /// final flag passed as false.
  /// </summary>
  protected internal override Snowflake.SnowConvert.Testbed.Contracts.PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
    => context.Comparison(this, Left, Canonical(Operator), Right, false);

  /// <summary>
  /// Surrounding whitespace is ignored, so operator text " == " also maps to Equality. A null
  /// operator or null text returns the operator itself, which may be null.
  /// </summary>
  private static Snowflake.SnowConvert.Testbed.Contracts.IOperatorToken Canonical(SsisExprOperator written)
  {
    // SSIS writes equality as `==`; only that operator is reported as Equality,
    // any other operator is returned unchanged.
    return written is not null && written.Text is not null && written.Text.Trim() == "==" ? Snowflake.SnowConvert.Testbed.Contracts.ComparisonToken.Equality : written;
  }

  /// <summary>
  /// Passes the raw operator text rather than the canonical token, so the visitor sees the operator
  /// as written; a null Operator gives null text.
  /// </summary>
  public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
    => visitor.Binary(Operator?.Text, Left, Right);

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right, int __filler) : base (left, @operator, right, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (ref LocationInfo locationInfo, SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right) : base (ref locationInfo, left, @operator, right) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (Sequence<PlainAtom> text) : base (text) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBinaryOperation (PlainAtom node) : base (node) {}
}
