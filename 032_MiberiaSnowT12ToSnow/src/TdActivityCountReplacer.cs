/*
 * Decides, for ACTIVITY_COUNT names inside a procedure, whether to keep them and whether to flag
 * them. IsApplicable filters out other names, non-procedure contexts, and names under a qualified
 * name or a column-name list. NewNode looks for an enclosing SELECT body. Without one it emits a
 * fresh ACTIVITY_COUNT name. With one it returns the original node and attaches a
 * position-limitation warning, unless a FROM table has a column of that name or the use is a bare
 * INTO target being migrated to Snow script. IsActivityCountColumnName resolves each FROM table
 * through the context's symbols, and GetTableColumnNames lists that table's columns.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles the Teradata ACTIVITY_COUNT system variable inside procedures, keeping it as the
/// ACTIVITY_COUNT variable and flagging uses whose position cannot be migrated.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdActivityCountReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, T12ToSnowReplacerContext>
{
    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <inheritdoc />
    protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
    {
        if (!node.GetName().Equals("ACTIVITY_COUNT", StringComparison.OrdinalIgnoreCase))
            return false;

        // A null context is treated like a non-procedure one, so the name is left untouched.
        if (context == null || !context.IsProcedure)
            return false;

        // When the parent is a qualified expression, a qualified name or a column-name list, the
        // name is not treated as the variable.
        if (context.Parent is SqlQualifiedExpression || context.Parent is SqlQualifiedNameExpr
            || context.Parent is TdColumnNamesSequence)
            return false;

        return true;
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
    {
        // Find the FROM tables in the enclosing SELECT body (if any).
        TdSelectBody selectBody = ctx.GetParents().FirstOfType<TdSelectBody>(ctx);
        if (selectBody == null)
            // No enclosing SELECT body -> emit the ACTIVITY_COUNT variable.
            return Sql.SingleNameExpr((SqlIdent)"ACTIVITY_COUNT");

        // Inside a SELECT the original node is kept, and any warning is decorated onto that node
        // rather than a new one.
        SqlExpr result = node;
        bool isBareActivityCountInto = TdDecorations.IsBareActivityCountInto(node, ctx.ItemInstance)
            && ctx.ShouldMigrateToSnowScript;
        // Example: SELECT ACTIVITY_COUNT FROM t gets no warning when t's symbol lists an
        // ACTIVITY_COUNT column, and is flagged when it does not.
        if (!IsActivityCountColumnName(selectBody, ctx) && !isBareActivityCountInto)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ACTIVITY_COUNT_PositionLimitation, CommentPos.Right);

            // When the replaced node came from a function expression, that original call is also
            // marked pending in the assessment.
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
            {
                AssessmentDecorations.SetMigrationStatus(originalFunction, ctx.ItemInstance, FunctionMigrationStatus.Pending);
            }
        }

        return result;
    }

    private List<string> GetTableColumnNames(ITableSymbol? tableSymbol)
    {
        var columnNames = new List<string>();
        if (tableSymbol == null)
            return columnNames;

        foreach (ISymbol columnSymbol in tableSymbol.Symbols)
        {
            if (columnSymbol is not IColumnSymbol column)
                continue;

            columnNames.Add(column.Name);
        }

        return columnNames;
    }

    private bool IsActivityCountColumnName(TdSelectBody selectBody, T12ToSnowReplacerContext ctx)
    {
        var fromClause = selectBody?.FromClause;
        if (selectBody?.FromClause?.Tables is null) return false;

        // Only plain table or query factors are checked, and the first matching table ends the
        // scan.
        foreach (SqlFromElement fromElement in fromClause.Tables)
        {
            if (fromElement is not SqlTableOrQueryFactor tableOrQueryFactor)
                continue;

            var tableName = tableOrQueryFactor.GetName().GetName();
            // The lookup may yield null, and then GetTableColumnNames returns an empty list, so
            // the table counts as having no such column.
            var tableSymbol = ctx.GetSymbol<ITableSymbol>(tableName);

            if (GetTableColumnNames(tableSymbol).Any(s => s.Equals("ACTIVITY_COUNT", StringComparison.OrdinalIgnoreCase)))
                return true;
        }

        return false;
    }
}
