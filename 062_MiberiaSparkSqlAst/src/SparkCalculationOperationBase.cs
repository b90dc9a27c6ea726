/*
 * Abstract layer over the binary-operation base for the calculation kind of operation. It adds no
 * children and no state: each constructor forwards straight to the matching base constructor. It
 * adds its own abstract copy hook, and a Copy whose parameters are the same as the base Copy's but
 * which returns this narrower type.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Miberia.Spark.Sql.Ast.SparkConstants;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast {

public abstract class SparkCalculationOperationBase : SparkBinaryOperationBase {
    public const string NodeName = "CalculationOperationBase";
  /// <summary>
  /// The __filler value is ignored; 0 is always passed to the base.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkCalculationOperationBase(SqlExpr left, SparkOperator @operator, SqlExpr right, int __filler)
    : base(left, @operator, right, 0) {
  }

  [ExcludeFromCodeCoverage]
  protected SparkCalculationOperationBase(
      ref LocationInfo locationInfo,
      SqlExpr left,
      SparkOperator @operator,
      SqlExpr right)
    : base(ref locationInfo, left, @operator, right) {
  }

  [ExcludeFromCodeCoverage]
  protected SparkCalculationOperationBase(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
  }

  [ExcludeFromCodeCoverage]
  protected SparkCalculationOperationBase(Zenletia.Common.AST.Sequence<PlainAtom> text)
    : base(text) {
  }

  /// <summary>
  /// Unlike the overload taking isError, this one always builds an error node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkCalculationOperationBase(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
  }

  [ExcludeFromCodeCoverage]
  protected SparkCalculationOperationBase(PlainAtom node)
    : base(node) {
  }

  [ExcludeFromCodeCoverage]
  protected abstract SparkCalculationOperationBase CopyCalculationOperationBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

  /// <summary>
  /// Hides the base Copy, which has the same parameters. A caller holding this static type reaches
  /// CopyCalculationOperationBase, while a call through SparkBinaryOperationBase still reaches
  /// CopyBinaryOperationBase, so subclasses must implement both hooks.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SparkCalculationOperationBase Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) =>
    this.CopyCalculationOperationBase(left, right, trackerTokenSource);
}
} // namespace
