/*
 * Tests a result's confidence by comparing its integer ConfidenceLevel with the enum value, so
 * these checks work for any IExpressionEvalResult implementation.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

public static class ExpressionEvalResultExtensions
{
    public static bool IsCertain(this IExpressionEvalResult result) =>
        result.ConfidenceLevel == (int)VariableConfidence.Certain;

    public static bool IsConditional(this IExpressionEvalResult result) =>
        result.ConfidenceLevel == (int)VariableConfidence.Conditional;

    public static bool IsUnresolvable(this IExpressionEvalResult result) =>
        result.ConfidenceLevel == (int)VariableConfidence.Unresolvable;
}
