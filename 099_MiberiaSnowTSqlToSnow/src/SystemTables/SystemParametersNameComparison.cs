using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Recognizes the sys.parameters name predicate shapes that can be rewritten safely today:
/// a string comparison between an operand and a quoted string literal. LIKE with ESCAPE
/// is left untouched.
/// </summary>
public static class SystemParametersNameComparison
{
    /// <summary>
    /// Succeeds only when the enclosing node is a string comparison with a quoted literal on at
    /// least one side. The comparison is still returned when no literal side exists, but is nulled
    /// for LIKE with ESCAPE.
    /// </summary>
    public static bool TryGetLiteralComparison(TSqlToSnowContext ctx, out ISqlStringComparison? comparison)
    {
        comparison = ctx.Parent as ISqlStringComparison;
        if (comparison == null)
        {
            return false;
        }

        if (comparison is SqlLikeExpression like && like.EscapeSpecifier.HasValue)
        {
            comparison = null;
            return false;
        }

        return IsQuotedStringLiteral(comparison.GetLeftPart()) || IsQuotedStringLiteral(comparison.GetRightPart());
    }

    /// <summary>
    /// Returns the first side that is not a quoted literal, the left before the right, or null when
    /// both are literals.
    /// </summary>
    public static SqlExpr? GetNonLiteralOperand(ISqlStringComparison comparison)
    {
        if (!IsQuotedStringLiteral(comparison.GetLeftPart()))
        {
            return comparison.GetLeftPart();
        }

        if (!IsQuotedStringLiteral(comparison.GetRightPart()))
        {
            return comparison.GetRightPart();
        }

        return null;
    }

    public static bool IsQuotedStringLiteral(SqlExpr expr) =>
        // A proper string literal keeps its delimiters when rendered with quotes.
        expr is ISqlLiteral { } literal && literal.GetLiteral(LiteralFormat.Raw) != literal.GetLiteral(LiteralFormat.Unquoted);
}
