using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Adds an explicit NULLS FIRST / NULLS LAST to the ORDER BY items of a
/// read-only cursor's query so Snowflake keeps the T-SQL NULL placement.
/// </summary>
/// <remarks>
/// T-SQL sorts NULL as the lowest value (first in ASC, last in DESC);
/// Snowflake's defaults are the opposite. Only ORDER BY items without an
/// explicit NULLS clause, directly in the SELECT of a cursor declared
/// FOR READ ONLY, are changed.
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCursorOrderDirectionReplacer
    : TSqlSingleReplaceAstDelegate<SqlOrderDirection, SqlOrderDirection, TSqlToSnowContext>
{
    // Compared with OrdinalIgnoreCase to accept any source casing.
    private const string DescKeyword = "DESC";

    protected override bool IsApplicable(SqlOrderDirection node, TSqlToSnowContext context)
    {
        // An ORDER BY item that already has a NULLS clause, or whose direction is not plain
        // ASC/DESC, is left as written.
        if (node.NullsDirec.HasValue
            || node.Direc.HasValue && node.Direc.Value is not SqlAscDescDirection)
        {
            return false;
        }

        // Counts the SELECT bodies passed on the way up; a count of exactly 1 means the item
        // belongs to the cursor's own query, not to a subquery inside it.
        var selectBodyDepth = 0;
        foreach (var ancestor in context.GetParents())
        {
            if (ancestor is SqlCursorDeclare cursorDeclare)
            {
                // Only a FOR READ ONLY updatability clause qualifies; the nearest enclosing cursor
                // decides, and the walk stops there.
                return selectBodyDepth == 1
                    && cursorDeclare.UpdatabilityClause.HasValue
                    && cursorDeclare.UpdatabilityClause.Value.ForValue.HasValue1;
            }
            if (ancestor is TSqlSetCursor setCursor)
            {
                return selectBodyDepth == 1
                    && setCursor.UpdatabilityClause.HasValue
                    && setCursor.UpdatabilityClause.Value.ForValue.HasValue1;
            }
            if (ancestor is SqlSelectBody)
            {
                selectBodyDepth++;
            }
        }
        // Items outside any cursor declaration or SET cursor are left unchanged.
        return false;
    }

    protected override SqlOrderDirection NewNode(
        SqlOrderDirection node,
        TSqlToSnowContext ctx)
    {
        // Case-insensitive comparison covers any keyword casing the source used.
        var isDesc = node.Direc.HasValue
            && node.Direc.Value is SqlAscDescDirection ad
            && string.Equals(ad.Direction.Text, DescKeyword, StringComparison.OrdinalIgnoreCase);

        // No direction or ASC gives NULLS FIRST, DESC gives NULLS LAST, matching T-SQL's
        // NULL-as-lowest ordering.
        var nullsDirection = isDesc ? NullDirection.Last : NullDirection.First;
        return node.Copy(
            default(SqlExpr)!,
            default(Option<SqlDirection>?),
            (Option<SqlNullsFirstLast>)SqlEmit.Instance.NullsFirstLast(nullsDirection),
            ctx);
    }
}
