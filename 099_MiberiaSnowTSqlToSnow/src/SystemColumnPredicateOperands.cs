using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exposes the predicate operands the system-column mapping needs.
/// </summary>
public static class SystemColumnPredicateOperands
{
    /// <summary>
    /// Gets the IN list's values one by one, whether the list is parenthesized
    /// or a single value.
    /// </summary>
    public static IEnumerable<SqlExpr> InListValues(SqlInPredicate inPredicate)
        => inPredicate.InPredicateValue is SqlParenthesizedExpr parenthesized
            ? parenthesized.Expr
            : new[] { inPredicate.InPredicateValue };

    /// <summary>
    /// The operand of the two that is not the path child.
    /// </summary>
    public static SqlExpr OtherOf(SqlExpr first, SqlExpr second, Compound pathChild)
        => ReferenceEquals(first, pathChild) ? second : first;
}
