/*
 * Abstract base for Spark SQL expression nodes made of a left operand, a SparkOperator and a right
 * operand. The three children are readonly and set only by the constructors that take them; the
 * error and text constructors leave them unset. Copying goes through the public Copy, which hands
 * off to the abstract CopyBinaryOperationBase, so each subclass decides how a copy is built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Miberia.Spark.Sql.Ast.SparkConstants;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast {

#pragma warning disable 1591

public abstract class SparkBinaryOperationBase : SqlExpr, ISparkAst {
    public const string NodeName = "BinaryOperationBase";
  private static readonly Nil InitToken = SparkLanguageServices.InitToken;
  public readonly SqlExpr Left;
  public readonly SparkOperator Operator;
  public readonly SqlExpr Right;

  [ExcludeFromCodeCoverage]
  public SparkBinaryOperationBase Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) =>
    this.CopyBinaryOperationBase(left, right, trackerTokenSource);
  [ExcludeFromCodeCoverage]
  protected abstract SparkBinaryOperationBase CopyBinaryOperationBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

  /// <summary>
  /// The __filler parameter only gives this overload its own signature; its value is ignored and 0
  /// is passed up instead.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkBinaryOperationBase(Miberia.AnsiSql.AST.SqlExpr left, SparkOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, int __filler)
    : base(0) {
    // Reading the static field makes sure this class's static initializer, and with it the read of
    // SparkLanguageServices.InitToken, has run before any instance exists.
    _ = InitToken;
    this.Left = left;
    this.Operator = @operator;
    this.Right = right;
  }

  [ExcludeFromCodeCoverage]
  protected SparkBinaryOperationBase(
      ref Zenletia.Common.AST.LocationInfo locationInfo,
      Miberia.AnsiSql.AST.SqlExpr left,
      SparkOperator @operator,
      Miberia.AnsiSql.AST.SqlExpr right)
    : base(ref locationInfo, false) {
    _ = InitToken;
    this.Left = left;
    this.Operator = @operator;
    this.Right = right;
  }

  /// <summary>
  /// Leaves Left, Operator and Right at their defaults; only the base learns the location and
  /// whether the node is an error.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkBinaryOperationBase(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkBinaryOperationBase(Zenletia.Common.AST.Sequence<PlainAtom> text)
    : base(text) {
    _ = InitToken;
  }

  /// <summary>
  /// Error-node form: the base is always told isError is true.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkBinaryOperationBase(ref Zenletia.Common.AST.LocationInfo locationInfo)
    : base(ref locationInfo, true) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkBinaryOperationBase(PlainAtom node)
    : base(node) {
    _ = InitToken;
  }

  /// <summary>
  /// Ties every node of this hierarchy to the Spark language services rather than those of the base
  /// SQL expression.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public override Zenletia.Common.AST.LanguageServices Services =>
    SparkLanguageServices.Instance;
}
} // namespace
