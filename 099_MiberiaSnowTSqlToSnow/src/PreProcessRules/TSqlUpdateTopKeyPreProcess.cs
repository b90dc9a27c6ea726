/*
 * Decides whether a T-SQL UPDATE TOP (n) can be rewritten and, if so, decorates it with the target
 * table's key columns. EnterNodeLogic filters by target and shape, then resolves keys through
 * TSqlTopRewriteUtils. When those keys were inferred, every SET target must be one of them, and an
 * extra inferred-identity decoration is recorded. Every path ends in the base logic, so traversal
 * always continues.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
/// <summary>
/// TSql preprocessor for UPDATE TOP (n).
/// </summary>
public class TSqlUpdateTopKeyPreProcess
    : BaseSearchAstDelegate<TSqlUpdateStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// Records row keys and object-table typing for direct table UPDATE TOP statements.
    /// </summary>
    protected override void EnterNodeLogic(TSqlUpdateStatement node, TSqlPreProcessContext ctx)
    {
        // Only the first target is examined, and only when it is a SqlUpdateTargetName carrying a
        // NameTarget.
        var target = node.TargetTable.First as SqlUpdateTargetName;
        if (target?.NameTarget == null || !IsRewritableShape(node))
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        var keyColumns = TSqlTopRewriteUtils.ResolveKeyColumns(
            target.NameTarget,
            ctx.SymbolResolver,
            out var inferred);
        // Because && binds tighter than ||, this skips when no keys resolve, or when keys were
        // inferred and some SET target lies outside them.
        if (!keyColumns.Any() || inferred && !AssignsOnlyDeclaredColumns(node, keyColumns))
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        TSqlDecorations.SetDmlTopKeyColumns(node, ctx.ItemInstance, keyColumns.ToList());
        if (inferred)
        {
            TSqlDecorations.SetDmlTopRowIdentityInferred(node, ctx.ItemInstance);
        }

        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Returns false at the first SET element that is not a simple-name assignment, or whose column
    /// is absent from the list under ordinal ignore-case comparison. An empty SET list yields true.
    /// Example: with keys [Id], SET id = 5 passes and SET Name = 'x' fails.
    /// </summary>
    private static bool AssignsOnlyDeclaredColumns(
        TSqlUpdateStatement node,
        IReadOnlyList<string> declaredColumns)
    {
        foreach (var assignment in node.SetClause.SetClauseList)
        {
            if (assignment is not TSqlUpdateSetExprElement { Name: SqlSimpleName targetName })
            {
                return false;
            }

            var targetColumn = targetName.GetName(NameFormat.Primary);
            if (!declaredColumns.Any(column => string.Equals(
                column,
                targetColumn,
                StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsRewritableShape(TSqlUpdateStatement node)
    {
        // The shape is rewritable only with a TOP clause, no FROM, no OUTPUT option, no PERCENT or
        // WITH TIES, and a count that IsLiteralCount accepts.
        if (!node.TopClause.HasValue || node.HasFromClause())
        {
            return false;
        }

        var hasOutput = node.UpdateOptions.Any(option => option is TSqlUpdateOutputClauseOption);
        if (hasOutput)
        {
            return false;
        }

        var topClause = node.TopClause.Value;
        if (topClause.Percent.HasValue || topClause.WithTies.HasValue)
        {
            return false;
        }

        return TSqlTopRewriteUtils.IsLiteralCount(topClause.Expression);
    }
}
