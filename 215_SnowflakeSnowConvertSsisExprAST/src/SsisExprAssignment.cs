/*
 * Makes the assignment a binary operation, exposing its operator as Assign and holding the
 * serializer key.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SsisExpr.AST;

public partial class SsisExprAssignment: SsisExprBinaryOperation
{
  public const string NodeName = "Assignment";

  public SsisExprOperator Assign => Operator;

  private const long uniqueKey = 639_276_723_397_271_491;
}
