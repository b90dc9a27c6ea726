/*
 * Extends the existing WHERE clause of a query over system key constraints. It does this only when
 * TSqlDecorations marks the clause as one, so that only primary or unique keys are returned. The
 * sibling replacer for queries without a WHERE clause adds the same KeyConstraintFilter condition.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesKeyConstraintWhereClauseReplacer :
    TSqlSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, TSqlToSnowContext>
{
    protected override object SelectionKey => ExtensibleAstDelegate<SqlWhereClause, TSqlToSnowContext>.AnyKey;

    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext context)
    {
        return TSqlDecorations.IsSysTableKeyConstraints(node, context.ItemInstance);
    }

    protected override SqlWhereClause NewNode(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        // The original condition is parenthesised before the AND because AND binds tighter than
        // OR. For example, x = 1 OR y = 2 becomes (x = 1 OR y = 2) AND the key filter. Without the
        // parentheses it would read x = 1 OR (y = 2 AND filter).
        var condition = Sql.And(GovernedCondition(node.Condition), KeyConstraintFilter.IsPrimaryOrUniqueKey());
        return node.Copy(condition, ctx);
    }

    // Parenthesise an un-parenthesised condition, reusing an existing SqlParenthesizedExpr unchanged.
    private static SqlExpr GovernedCondition(SqlExpr condition)
    {
        return condition is SqlParenthesizedExpr
            ? condition
            : Sql.ParenthesizedExpr(new List<SqlExpr> { condition });
    }
}
