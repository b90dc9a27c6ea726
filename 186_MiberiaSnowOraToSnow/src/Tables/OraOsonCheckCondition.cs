using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Recognizes the check constraint condition
/// <c>column_name IS JSON FORMAT OSON</c>.  The check replacer
/// (<see cref="OraOsonCheckInlineConstraintReplacer"/>) consults
/// this predicate.
/// </summary>
public static class OraOsonCheckCondition
{
    /// <summary>Label passed as the EWI parameter in place of the keywords.</summary>
    public const string RemovedClauseLabel = "IS JSON FORMAT OSON";

    /// <summary>True when <paramref name="condition"/> is <c>&lt;expr&gt; IS JSON FORMAT OSON</c>.</summary>
    public static bool IsOsonJsonCheck(SqlExpr condition)
    {
        // Parentheses are peeled first, so (col IS JSON FORMAT OSON) and col IS JSON FORMAT OSON
        // are treated alike.
        condition = Unparenthesize(condition);

        // Negated IS NOT JSON checks and JSON checks without FORMAT OSON do not match and are left
        // to other handling.
        return condition is OraIsJsonExpr jsonExpr
            && !jsonExpr.Not.HasValue
            && jsonExpr.FormatJson.HasValue
            && jsonExpr.FormatJson.Value.Oson.HasValue;
    }

    /// <summary>
    /// Peels redundant parentheses (the grammar hangs one off the check body and
    /// each <c>expr[i]</c> element).
    /// </summary>
    private static SqlExpr Unparenthesize(SqlExpr condition)
    {
        while (true)
        {
            if (condition is SqlParenthesizedBooleanValueExpression parenthesizedBoolean)
            {
                condition = parenthesizedBoolean.BooleanValueExpression;
                continue;
            }

            if (condition is SqlParenthesizedExpr parenthesizedExpr
                && parenthesizedExpr.Expr is { Count: 1 })
            {
                condition = parenthesizedExpr.Expr.First;
                continue;
            }

            return condition;
        }
    }
}
