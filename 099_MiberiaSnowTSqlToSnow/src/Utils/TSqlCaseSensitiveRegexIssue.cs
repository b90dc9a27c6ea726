using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Selects the regex-case-sensitivity issue for a mapped LIKE predicate: an uncollated comparison or an
/// undeclared left-hand name reports the unknown default character sensitivity; a left-hand side that reads the
/// default collation outside a column reports the default-collation issue.
/// </summary>
public static class TSqlCaseSensitiveRegexIssue
{
    /// <summary>
    /// True with the issue name when the mapped pattern holds a letter, neither side is collated, and a
    /// case-sensitivity difference applies.
    /// </summary>
    public static bool TryGetIssue(SqlLikeExpression source, string pattern, TSqlToSnowContext ctx, out IssueName issue)
    {
        // The issue value is only meaningful when the method returns true; this default is what
        // callers see on false.
        issue = IssueName.UsageOfFunctionWithUnknownclassificationResult;
        if (!TSqlPatternRegex.HoldsLetter(pattern) || source.Left.GetExpr() is SqlExprCollate || source.Right.GetExpr() is SqlExprCollate)
        {
            return false;
        }

        // The order matters: an uncollated comparison takes priority over the default-collation
        // issue, and the undeclared-name case is checked last.
        if (TSqlUncollatedTextColumn.IsUncollatedComparison(source, ctx))
        {
            issue = IssueName.UnknownDefaultCharacterSensitivityForLiteral;
            return true;
        }

        if (TSqlUncollatedTextColumn.ReadsDefaultCollationOutsideColumn(source.Left, ctx))
        {
            issue = IssueName.TextUsesDefaultCollation;
            return true;
        }

        if (TSqlUncollatedTextColumn.IsUndeclaredName(source.Left, ctx))
        {
            issue = IssueName.UnknownDefaultCharacterSensitivityForLiteral;
            return true;
        }

        return false;
    }
}
