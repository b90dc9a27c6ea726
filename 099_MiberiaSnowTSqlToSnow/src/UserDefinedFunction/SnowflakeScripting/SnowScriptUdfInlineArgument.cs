/*
 * Decides whether an argument expression can be evaluated twice and give the same value both
 * times, which matters when inlining repeats an argument. Names, literals and host parameters
 * qualify. Parentheses, casts, operators, null tests and CASE qualify only when every part does.
 * Function calls qualify only when their name is in a fixed, case-insensitive set and all of their
 * arguments qualify. Every other expression kind is rejected.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public static class SnowScriptUdfInlineArgument
{
  /// <summary>
  /// A cast specification qualifies only when its operand holds its first alternative and that
  /// value qualifies; any other operand form is rejected.
  /// </summary>
  public static bool IsReadTwiceSafe(SqlExpr argument) => argument switch
  {
    SqlHostParameterName or SqlExprName or SqlLiteralExpr or SqlNLiteralExpr => true,
    SqlParenthesizedExpr parenthesized => parenthesized.Expr.All(IsReadTwiceSafe),
    SqlExplicitCast cast => IsReadTwiceSafe(cast.Expr),
    SqlCastSpecification cast => cast.CastOperand.Operand is { HasValue1: true } operand && IsReadTwiceSafe(operand.Value1),
    SqlBinaryOperation binary => IsReadTwiceSafe(binary.Left) && IsReadTwiceSafe(binary.Right),
    SqlUnaryExpr unary => IsReadTwiceSafe(unary.Expr),
    SqlNullPredicate nullPredicate => IsReadTwiceSafe(nullPredicate.RowValuePredicand),
    SqlCaseExpr caseExpr => IsReadTwiceSafeCase(caseExpr),
    SqlFunctionExpr function => IsDeterministicBuiltInCall(function),
    _ => false
  };

  /// <summary>
  /// Every argument must be a plain SqlArgument whose expression qualifies, and any other argument
  /// kind rejects the call. A call with no arguments passes.
  /// </summary>
  public static bool AreArgumentsReadTwiceSafe(SqlFunctionExpr call) =>
    call.ArgumentList.Arguments.All(argument => argument is SqlArgument { Expr: var expr } && IsReadTwiceSafe(expr));

  private static bool IsReadTwiceSafeCase(SqlCaseExpr caseExpr)
  {
    // A simple CASE operand, if present, must qualify, as must each WHEN condition, each result
    // and the ELSE value. An option of any other kind makes the whole CASE fail.
    return (!caseExpr.Expr.HasValue || IsReadTwiceSafe(caseExpr.Expr.Value)) && caseExpr.CaseOption.All(option => option switch
    {
      SqlCaseWhen whenThen => IsReadTwiceSafe(whenThen.Condition) && IsReadTwiceSafe(whenThen.Expr),
      SqlCaseElse elseThen => IsReadTwiceSafe(elseThen.Expr),
      _ => false
    });
  }

  private static bool IsDeterministicBuiltInCall(SqlFunctionExpr function)
  {
    var functionName = Miberia.Snow.Common.FunctionArgumentUtils.GetFunctionName(function);
    // A missing or empty name fails. The name is matched ignoring case, so upper(x) matches UPPER
    // as long as x also qualifies.
    return !string.IsNullOrEmpty(functionName) && DeterministicBuiltIns.Contains(functionName) && AreArgumentsReadTwiceSafe(function);
  }

  private static readonly System.Collections.Generic.HashSet<string> DeterministicBuiltIns = new(System.StringComparer.OrdinalIgnoreCase)
  {
    "ABS", "CEIL", "COALESCE", "CURRENT_DATE", "DATEADD", "DATEDIFF", "DATE_PART", "DAY", "DAYOFWEEK",
    "DAYOFWEEKISO", "FLOOR", "GREATEST", "IFF", "LEAST", "LEFT", "LENGTH", "LOG", "LOWER", "LPAD", "LTRIM",
    "MOD", "MONTH", "NEXT_DAY", "NULLIF", "NVL", "POSITION", "REPEAT", "REPLACE", "REVERSE", "RIGHT",
    "ROUND", "RTRIM", "SIGN", "SUBSTR", "TO_VARCHAR", "TRIM", "TRUNC", "UPPER", "YEAR"
  };
}
