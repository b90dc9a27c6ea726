/*
 * Handles CREATE ERROR TABLE statements that parsed without error. The data table name is resolved
 * through the symbol resolver, which yields no symbol when the name is empty or the resolver is
 * null. A resolved table is flagged as a base table in the shared ErrorTableNamesRegistry. If the
 * table's columns can be used, the statement keeps a decoration listing them; otherwise the
 * statement is registered and marked for removal. An unresolved table follows the issue path
 * instead, and the ALTER TABLE statement that enables error logging is queued only when a name
 * exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.T12ToSnow.PreProcess;

// Snowflake has no error tables. When the data table resolves, CREATE ERROR TABLE is
// either decorated with the data table's columns or registered and removed; otherwise
// the error table is registered, the statement is flagged with an issue comment and
// error logging is enabled on the data table.
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCreateErrorTablePreProcess : BaseSearchAstDelegate<TdCreateErrorTable, T12PreProcessContext>
{
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly IDeploymentSetupManager setupManager;

    [ImportingConstructor]
    public TdCreateErrorTablePreProcess(ErrorTableNamesRegistry errorTableRegistry, IDeploymentSetupManager setupManager)
    {
        this.errorTableRegistry = errorTableRegistry;
        this.setupManager = setupManager;
    }

    protected override void Visit(TdCreateErrorTable node, T12PreProcessContext ctx)
    {
        if (node.IsError) return;

        string dataTable = node.DataTableName?.GetName(NameFormat.Full) ?? string.Empty;
        // If the name is empty or the resolver is missing, table stays null and the unresolved
        // path runs.
        IDdlSymbol? table = string.IsNullOrEmpty(dataTable) ? null : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(dataTable);
        if (!string.IsNullOrEmpty(dataTable) && table is not null)
        {
            errorTableRegistry.FlagBaseTable(table, dataTable);
            if (TryGetViewColumns(table, ctx, out List<TdErrorTableViewColumn> viewColumns))
            {
                TdDecorations.SetErrorTableViewColumns(node, ctx.ItemInstance, viewColumns);
                return;
            }

            RegisterErrorTable(node, dataTable, ctx);
            Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
            return;
        }

        RegisterErrorTable(node, dataTable, ctx);
        // For an unresolved data table the statement stays, with issue SSC_NORVEVEX_0041 attached as a
        // comment.
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, Issues.IssueName.SSC_NORVEVEX_0041, dataTable);

        if (!string.IsNullOrEmpty(dataTable))
        {
            setupManager.AddStatement(ErrorTableSelectUtils.BuildAlterTableSetErrorLogging(dataTable));
        }
    }

    private static bool TryGetViewColumns(IDdlSymbol baseTable, T12PreProcessContext ctx, out List<TdErrorTableViewColumn> columns)
    {
        columns = new List<TdErrorTableViewColumn>();
        // No view columns are offered when the statement has an ISqlCodeUnit ancestor.
        if (ctx.GetParents().HasOfType<ISqlCodeUnit>(ctx))
        {
            return false;
        }

        // Symbols that are not tables, and tables whose columns have been altered, are excluded.
        if (baseTable is not ITableSymbol tableSymbol || tableSymbol.HasAlteredColumns)
        {
            return false;
        }

        columns = tableSymbol.Symbols
            .OfType<IColumnSymbol>()
            .Select(column => new TdErrorTableViewColumn(column.Name, column.Type))
            .ToList();

        // Every column must pass IsViewColumnName, and a table with no columns also fails.
        return columns.Count > 0 && columns.All(column => IsViewColumnName(column.Name));
    }

    /// <summary>
    /// Matches an ASCII letter or underscore followed by letters, digits or underscores. For
    /// example, "ORDER_ID" matches, while "1col" and "order-id" do not.
    /// </summary>
    private static readonly Regex RegularColumnName = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

    private static bool IsViewColumnName(string name)
    {
        // A name is also rejected if it is a Snowflake reserved keyword or one of
        // TdErrorTableDetector.EtcColumns, compared case-insensitively.
        return RegularColumnName.IsMatch(name)
            && !SnowflakeReservedKeywords.Instance.IsReservedKeyword(name)
            && !TdErrorTableDetector.EtcColumns.Contains(name, StringComparer.OrdinalIgnoreCase);
    }

    private void RegisterErrorTable(TdCreateErrorTable node, string baseTableName, T12PreProcessContext ctx)
    {
        // The explicit error table name is used when given; otherwise a default name is built from
        // the data table name. If neither exists, nothing is registered.
        string errorTableFullName = node.ErrorTableName.Value?.GetName(NameFormat.Detokenized) ?? string.Empty;
        if (node.ErrorTableName.Value is null && node.DataTableName is not null)
        {
            errorTableFullName = TdErrorTableNames.BuildDefaultName(node.DataTableName).GetName(NameFormat.Detokenized) ?? string.Empty;
        }

        if (string.IsNullOrEmpty(errorTableFullName)) return;

        // An empty base table name is passed to the registry as null.
        string? baseName = null;
        if (!string.IsNullOrEmpty(baseTableName))
        {
            baseName = baseTableName;
        }

        // The error table symbol may be null if the name does not resolve; it is registered
        // anyway.
        IDdlSymbol? errorTable = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(errorTableFullName);
        errorTableRegistry.Register(errorTable, errorTableFullName, baseName);
    }
}
