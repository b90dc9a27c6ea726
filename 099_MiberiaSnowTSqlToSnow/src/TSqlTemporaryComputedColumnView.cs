using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Helpers for turning <c>CREATE TABLE #t (… AS expr …)</c> into a table plus a temporary view over
/// <c>#t</c> holding the computed columns. Shared by the batch-level and the statement-level handlers
/// that emit the view.
/// </summary>
public static class TSqlTemporaryComputedColumnView
{
    /// <summary>
    /// Compares identifier names the way T-SQL symbol keys do.
    /// </summary>
    public static IdentifierNameComparer NameComparer { get; } = new(TSqlSymbolKeyFactory.Instance);

    /// <summary>
    /// Whether <paramref name="createTable"/> declares computed columns on a local temporary table and
    /// therefore needs the companion view.
    /// </summary>
    public static bool IsCandidate(SqlCreateTable createTable, TSqlToSnowContext ctx)
    {
        // Temporary tables inside procedural blocks or dynamic SQL are never given a companion
        // view, so every such statement is rejected here before the columns are inspected.
        if (ctx.IsEmbeddedInProceduralBlock
            || ctx.IsInsideDynamicSqlBlock
            || !TSqlNameProvider.IsTemporaryTableName(createTable.TableName))
        {
            return false;
        }

        // Column definitions marked as errors are ignored, so a table whose only computed column
        // failed to parse is not a candidate.
        return createTable.TableContentsSource is { HasValue: true } contents
            && contents.Value is SqlTableElementList elementList
            && elementList.TableElements.Any(static element =>
                element is SqlColumnDefinition { IsError: false } column
                && column.ColumnOptions.OfType<TSqlAsExpressionColumnOption>().Any());
    }

    /// <summary>
    /// Extracts the <see cref="SqlCreateTable"/> a manager might rewrite from a statement handler.
    /// </summary>
    public static SqlCreateTable? GetCreatedTable(object statement, TSqlToSnowContext ctx) => statement switch
    {
        SqlCreateTable createTable => createTable,
        SqlBaseIf ifStatement when TSqlObjectIdStatementHelper.WillUnwrapToCreateTable(
                ifStatement, ctx.SymbolResolver, ctx.CurrentUseDatabaseName)
            => TSqlIfStatementWithCreateTableGuard.ExtractInnerCreateTable(ifStatement),
        _ => null
    };

    /// <summary>
    /// Whether <paramref name="createTable"/> is the <c>CREATE TABLE</c> inside an
    /// <c>IF OBJECT_ID(...) IS NULL</c> guard that will be unwrapped to it.
    /// </summary>
    public static bool IsUnwrappedGuardBody(SqlCreateTable createTable, TSqlToSnowContext ctx)
    {
        // Only the nearest enclosing IF is checked, and the match is by reference against the
        // extracted inner CREATE TABLE, not by table name.
        var ifStatement = ctx.GetParents().FirstOfType<SqlBaseIf>(ctx);
        return ifStatement is not null
            && TSqlIfStatementWithCreateTableGuard.ExtractInnerCreateTable(ifStatement) == createTable
            && TSqlObjectIdStatementHelper.WillUnwrapToCreateTable(
                   ifStatement, ctx.SymbolResolver, ctx.CurrentUseDatabaseName);
    }

    /// <summary>
    /// Records whether a computed-column <paramref name="view"/> was produced for the temporary table,
    /// and registers it under the converted table's name.
    /// </summary>
    public static void RecordCreation(
        SqlCreateTable original, SqlCreateTable converted, SqlCreateView? view, TSqlToSnowContext ctx)
    {
        // Nothing is recorded when the table has no symbol, so later lookups for it find neither a
        // view nor a missing-view entry.
        if (ctx.SymbolResolver.GetSymbol<ITableSymbol>(original.TableName.GetName()) is not { } table)
        {
            return;
        }

        // The tracked tables are kept per enclosing procedure.
        var routine = EnclosingRoutine(ctx);
        // Entering a different procedure (or leaving one, giving null) clears the without-view
        // set, so an entry never outlives the routine that created the table.
        if (!NameComparer.Equals(routine, ctx.TemporaryTableCreationRoutine))
        {
            ctx.TemporaryTableCreationRoutine = routine;
            ctx.TemporaryTablesWithoutComputedColumnView.Clear();
        }

        if (view is null)
        {
            // Recreating the same table later with a view removes this entry again, so the last
            // creation in the routine decides.
            ctx.TemporaryTablesWithoutComputedColumnView.Add(table.Key);
            return;
        }

        ctx.TemporaryTablesWithoutComputedColumnView.Remove(table.Key);
        ctx.TemporaryComputedColumnViewTables.Add(table.Key);
        // Keyed by the converted name, which TryTake later uses to find the view; a second
        // registration under that name overwrites the first.
        ctx.TemporaryComputedColumnViews[converted.TableName.GetName()] = view;
    }

    /// <summary>
    /// True only while still inside the routine that last recorded a creation and only if that
    /// creation produced no view.
    /// </summary>
    public static bool ReadsOwnTableWithoutView(ISymbolKey tableKey, TSqlToSnowContext ctx) =>
        NameComparer.Equals(EnclosingRoutine(ctx), ctx.TemporaryTableCreationRoutine)
        && ctx.TemporaryTablesWithoutComputedColumnView.Contains(tableKey);

    /// <summary>
    /// Takes the computed-column view registered for the table created by
    /// <paramref name="convertedStatement"/>, if any.
    /// </summary>
    public static bool TryTake(object? convertedStatement, TSqlToSnowContext ctx, out SqlCreateView? view)
    {
        view = null;
        // A wrapping TSqlStat is unwrapped one level so the created table is found either way.
        if (convertedStatement is TSqlStat stat)
        {
            convertedStatement = stat.Stat;
        }

        // Remove makes the take one-shot, so a view is emitted at most once even if several
        // handlers see the same statement.
        return convertedStatement is SqlCreateTable createTable
               && ctx.TemporaryComputedColumnViews.Remove(createTable.TableName.GetName(), out view);
    }

    /// <summary>
    /// Null outside any procedure, and null compares equal to null, so top-level code shares one
    /// tracking scope.
    /// </summary>
    private static string? EnclosingRoutine(TSqlToSnowContext ctx) =>
        ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx)?.GetName().GetName();
}
