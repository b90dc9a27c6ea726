/*
 * Collects the column references on either side of a two-sided operation whose bindings must be
 * suppressed. A side counts when it is a single name that resolves to a column of a table. It also
 * counts when the other side is a binding whose single name matches this side's single name
 * ignoring case; in that case the non-binding side is collected.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common.Binding;

/// <summary>
/// Encapsulates the shared logic that finds the columns of an evaluation operation that must not be bound.
/// </summary>
[Export(typeof(EvaluationOperationBindingHelper))]
public class EvaluationOperationBindingHelper
{
    public bool IsApplicable(SqlExpr left, SqlExpr right, PreProcessContext ctx, out List<SqlSingleNameExpr> columnsInTable)
    {
        // The list is always created, so callers get an empty list, not null, when false is
        // returned.
        columnsInTable = new List<SqlSingleNameExpr>();

        if (left is SqlSingleNameExpr leftExprSingleName
            && ctx.BindingManager.IsSingleAccessAColumnInTable(leftExprSingleName, ctx.SymbolResolver))
        {
            columnsInTable.Add(leftExprSingleName);
        }

        if (right is SqlSingleNameExpr rightExprSingleName
            && ctx.BindingManager.IsSingleAccessAColumnInTable(rightExprSingleName, ctx.SymbolResolver))
        {
            columnsInTable.Add(rightExprSingleName);
        }

        if (HasHostParameterOrCaseSpecificSameNameAsSingleName(left, right, out SqlSingleNameExpr column, ctx.BindingManager))
        {
            columnsInTable.Add(column);
        }

        return columnsInTable.Any();
    }

    private bool HasHostParameterOrCaseSpecificSameNameAsSingleName(SqlExpr left, SqlExpr right, out SqlSingleNameExpr column, BindingManager bindingManager)
    {
        // Tries left as the column and right as the binding first, then swaps them; for ID = :id
        // with :id a binding, the names ID and id match and ID is returned.
        return (GetSingleNamesFromConditional(left, right, out column, out var exprSingleName, bindingManager)
                || GetSingleNamesFromConditional(right, left, out column, out exprSingleName, bindingManager))
                && exprSingleName.Name.Text.Equals(column.Name.Text, System.StringComparison.OrdinalIgnoreCase);
    }

    private bool GetSingleNamesFromConditional(SqlExpr left, SqlExpr right, out SqlSingleNameExpr singleName, out SqlSingleNameExpr exprSingleName, BindingManager bindingManager)
    {
        (singleName, exprSingleName) = (null, null);
        return right is ISqlBinding &&
            GetSingleNameExpression(left, out singleName, bindingManager) &&
            GetSingleNameExpression(right, out exprSingleName, bindingManager);
    }

    private bool GetSingleNameExpression(SqlExpr node, out SqlSingleNameExpr result, BindingManager bindingManager)
    {
        result = bindingManager.GetSingleNameExpression(node);
        return result != null;
    }
}
