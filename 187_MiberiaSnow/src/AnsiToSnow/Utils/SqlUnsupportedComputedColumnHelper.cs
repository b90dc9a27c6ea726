using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.AnsiToSnow.Utils;

/// <summary>
/// Central helper class for handling unsupported computed columns.
/// This class detects CREATE TABLE statements with unsupported computed columns
/// (those with non-deterministic functions, UDFs, or unsupported expressions)
/// and generates appropriate workaround code.
/// </summary>
[Export("Ansi->Snow", typeof(IUnsupportedComputedColumnHelper))]
[Export("TSql->Snow", typeof(IUnsupportedComputedColumnHelper))]
[Export("Sy->Snow", typeof(IUnsupportedComputedColumnHelper))]
[Export("Ora->Snow", typeof(IUnsupportedComputedColumnHelper))]
[Export("Db2->Snow", typeof(IUnsupportedComputedColumnHelper))]
[Export("Pg->Snow", typeof(IUnsupportedComputedColumnHelper))]
[Export("GP->Snow", typeof(IUnsupportedComputedColumnHelper))]
public class SqlUnsupportedComputedColumnHelper : IUnsupportedComputedColumnHelper
{
    public const string ViewNameSuffix = "_View";

    private static SqlEmit Sql => AnsiSql.AST.SqlEmit.Instance;
    private static SfEmit Sf => SnowFlake.Sql.Ast.SfEmit.Instance;

    /// <summary>
    /// Builds the workaround view name from the original table name.
    /// For qualified names, appends the suffix to the table (last) component only,
    /// preserving the schema qualifier. For example, SCHEMA.TABLE -> SCHEMA.TABLE_View.
    /// </summary>
    public static SqlName BuildViewName(SqlName originalTableName)
    {
        // Only the right-most part of the name gets the suffix, so SCHEMA.TABLE becomes
        // SCHEMA.TABLE_View and the schema qualifier is kept.
        if (originalTableName is SqlDotName dotName)
        {
            var tableNameStr = dotName.Right.GetName(NameFormat.SimpleQualified);
            return dotName.Copy(null,
                Sql.SimpleName(tableNameStr + ViewNameSuffix),
                null);
        }

        // An unqualified name gets the suffix directly, so ORDERS becomes ORDERS_View.
        return Sql.SimpleName(originalTableName.GetName(NameFormat.SimpleQualified) + ViewNameSuffix);
    }

    /// <summary>
    /// Ensures the expression is wrapped in parentheses.
    /// Snowflake VIRTUAL column defaults require parenthesized expressions.
    /// </summary>
    public static SqlExpr EnsureParenthesized(SqlExpr expr)
    {
        // An expression that already has parentheses is returned as is, so it never ends up
        // wrapped twice.
        if (expr is SqlParenthesizedExpr)
            return expr;

        return Sql.ParenthesizedExpr(new SqlExpr[] { expr });
    }

    /// <summary>
    /// Marks a column definition as having unsupported UDF helper and registers it on the parent table.
    /// The warning is deferred to <see cref="ProcessUnsupportedComputedColumns"/> so it is only
    /// emitted when the actual view workaround is generated.
    /// </summary>
    public static void MarkUnsupportedIfContainsUdfHelper(
        SqlColumnDefinition originalNode,
        SqlExpr expression,
        ToSnowContext ctx)
    {
        // Only expressions that invoke a UDF helper are marked; every other column is left
        // untouched.
        if (!expression.ContainsUdfHelperInvocation(ctx.ItemInstance))
            return;
        originalNode.SetUnsupportedComputedColumn(UnsupportedComputedColumnReason.UdfHelperFunction, ctx.ItemInstance);
        originalNode.AddToParentTableAsUnsupported(UnsupportedComputedColumnReason.UdfHelperFunction, ctx.GetParents(), ctx.ItemInstance);
    }

    /// <summary>
    /// Checks whether a referenced table name should be repointed to its workaround view.
    /// Returns false when the reference is not inside a query context (SELECT, UPDATE ... FROM,
    /// MERGE USING), or when it is inside the workaround view's own definition.
    /// </summary>
    public static bool ShouldRepointToWorkaroundView(
        SqlName referencedTableName,
        ToSnowContext ctx)
    {
        var parents = ctx.GetParents();

        // Only references that appear inside a query context are repointed.
        var parentsAnyOfQueryContext = parents.Any<ToSnowContext>(ctx, (_, p) => p is SqlSelectBody || p is SqlSelect || p is SqlUpdateFromOption || p is SqlMergeUsing);
        // References outside a query, such as in DDL, keep pointing at the table itself.
        if (!parentsAnyOfQueryContext)
            return false;

        // Both view names are compared in fully-qualified search form and ignoring case, so
        // differences in case do not hide a self-reference.
        var workaroundViewName = BuildViewName(referencedTableName)
            .GetName(NameFormat.FullyQualified);

        // Skip if the SELECT is inside the workaround view's own definition —
        // repointing the view's reference to itself would create a self-reference.
        // Note: SqlViewQueryExpression is NOT checked — inner CREATE VIEW's reference to the
        // table CAN be repointed (e.g., nested CREATE VIEW ... AS CREATE VIEW ... AS SELECT).
        var parentsAnyOfWorkaroundViewItself = parents.Any<ToSnowContext>(ctx,
            (_, p) => p is SqlCreateView cv && string.Equals(cv.ViewName.GetName(NameFormat.FullyQualified), workaroundViewName, StringComparison.OrdinalIgnoreCase));
        return !parentsAnyOfWorkaroundViewItself;
    }

    private static bool TryGetTableElementList(SqlCreateTable table, [NotNullWhen(true)] out SqlTableElementList? tableElementList)
    {
        // Only tables defined by an element list qualify; any other contents source returns false.
        if (table.TableContentsSource is { HasValue: true, Value: SqlTableElementList { IsError: false } tel })
        {
            tableElementList = tel;
            return true;
        }
        tableElementList = null;
        return false;
    }

    /// <inheritdoc />
    public bool HasUnsupportedComputedColumns(SqlCreateTable createTable, IDecorable decorable)
    {
        var unsupportedColumnsWithReasons = createTable.GetUnsupportedComputedColumnsWithReasons(decorable);
        return unsupportedColumnsWithReasons.Count > 0;
    }

    /// <inheritdoc />
    public (SqlCreateTable?, SqlCreateView?) ProcessUnsupportedComputedColumns(
        SqlCreateTable originalCreateTable,
        SqlCreateTable transformedCreateTable,
        ToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        IObjectTaggingProvider objectTaggingProvider)
    {
        // Get unsupported computed column names and reasons from the decoration
        var unsupportedColumnsWithReasons = originalCreateTable.GetUnsupportedComputedColumnsWithReasons(ctx.ItemInstance);
        // Column names are compared case-insensitively and with delimiters stripped, so "[Total]"
        // from the decoration and "TOTAL" from the transformed table count as the same column.
        var unsupportedColumnNames = new HashSet<string>(
            unsupportedColumnsWithReasons.Select(c => NormalizeColumnName(c.ColumnName)),
            StringComparer.OrdinalIgnoreCase);

        // Each reason appears only once in the description, however many columns share it.
        var distinctReasons = unsupportedColumnsWithReasons.Select(c => c.Reason).ToHashSet();
        var reasonsDescription = GetReasonsDescription(distinctReasons);

        // Get transformed unsupported column definitions and their expressions
        var transformedUnsupportedColumns = GetTransformedUnsupportedColumns(transformedCreateTable, unsupportedColumnNames);

        // Get the original table name for view registration
        var tableName = originalCreateTable.TableName.GetName(NameFormat.FullyQualified);

        // Register this table in the context so that queries can reference it
        var tableSymbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
        // When the table has no symbol, the transformed table is returned unchanged. No view is
        // built, no warning is added, and the unsupported columns stay in the table.
        if (tableSymbol is null)
            return (transformedCreateTable, null);

        // Registering the table key here is what lets later query references to this table be
        // repointed to its workaround view.
        ctx.ComputedColumnWorkaroundViewMappings.Add(tableSymbol.Key);

        // Build a table WITHOUT unsupported columns (we'll query them from the view instead)
        var tableWithoutUnsupportedColumns = CreateTableWithoutUnsupportedColumns(transformedCreateTable, unsupportedColumnNames);
        var viewName = transformedCreateTable.TableName.GetName(NameFormat.FullyQualified) + ViewNameSuffix;
        // The warning names the view the caller should query instead. For example, table T gives
        // "T_View", together with the list of reasons.
        ewiProcessor.AddEwiDecoration(tableWithoutUnsupportedColumns, ctx, Miberia.Snow.Issues.IssueName.UnsupportedVirtualColumn, CommentPos.Above, viewName, reasonsDescription);

        // Emit DDL for the workaround view
        var createViewStatement = EmitCreateViewStatement(tableWithoutUnsupportedColumns, transformedUnsupportedColumns, ctx, objectTaggingProvider);

        return (tableWithoutUnsupportedColumns, createViewStatement);
    }

    /// <inheritdoc />
    public SqlCreateTable StripUnsupportedColumnsAndRegisterView(
        SqlCreateTable originalCreateTable,
        SqlCreateTable transformedCreateTable,
        ToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        IObjectTaggingProvider objectTaggingProvider,
        ICreateViewManager? createViewManager)
    {
        // Tables without unsupported columns skip both the warning and the view, and come back
        // exactly as transformed.
        if (!HasUnsupportedComputedColumns(originalCreateTable, ctx.ItemInstance))
            return transformedCreateTable;

        var (strippedTable, workaroundView) = ProcessUnsupportedComputedColumns(
            originalCreateTable,
            transformedCreateTable,
            ctx,
            ewiProcessor,
            objectTaggingProvider);

        // Without a view manager, the view is built but never registered, and only the stripped
        // table is returned.
        if (workaroundView is not null && createViewManager is not null)
        {
            // Register the view with table name for immediate ordering
            var tableName = strippedTable.TableName.GetName(NameFormat.FullyQualified);
            // The view is keyed by the table name so that it can be ordered right after its table.
            createViewManager.AddView(workaroundView, tableName);
        }

        return strippedTable;
    }

    /// <summary>
    /// Converts a set of unsupported reasons into an English-language list suitable for
    /// inclusion in the [Assessment] EWI comment. Reasons are emitted in the enum's numeric
    /// order for deterministic output.
    /// </summary>
    /// <param name="reasons">Distinct reasons collected from the decorated columns.</param>
    /// <returns>Comma-separated reason names, or "Unknown" if the set is empty.</returns>
    public static string GetReasonsDescription(HashSet<UnsupportedComputedColumnReason> reasons)
    {
        // An empty set gives "Unknown" so that the warning text is never blank.
        if (reasons.Count == 0)
            return "Unknown";

        // Sorting by numeric value makes the same set always produce the same text, whatever the
        // hash-set order. An enum value without a label here throws instead of being left out
        // silently.
        var names = reasons
            .OrderBy(reason => (int)reason)
            .Select(reason => reason switch
            {
                UnsupportedComputedColumnReason.NonDeterministicFunction => "Non-deterministic functions",
                UnsupportedComputedColumnReason.UserDefinedFunction => "User-defined functions",
                UnsupportedComputedColumnReason.UnsupportedExpression => "Unsupported expressions",
                UnsupportedComputedColumnReason.UdfHelperFunction => "UDF helper functions",
                UnsupportedComputedColumnReason.Subquery => "Unsupported subquery",
                _ => throw new ArgumentOutOfRangeException(nameof(reasons), reason, "Unhandled UnsupportedComputedColumnReason value.")
            });

        return string.Join(", ", names);
    }

    private static List<(ISqlTableElement Element, string ColumnName, SqlExpr Expression)> GetTransformedUnsupportedColumns(
        SqlCreateTable transformedTable,
        HashSet<string> unsupportedColumnNames)
    {
        var result = new List<(ISqlTableElement, string, SqlExpr)>();

        if (!TryGetTableElementList(transformedTable, out var tableElementList))
            return result;

        foreach (var element in tableElementList.TableElements)
        {
            // Only Snowflake computed column definitions are candidates; plain columns never move
            // to the view.
            if (element is not SfComputedColumnDefinition computedColumn) continue;

            var name = computedColumn.ColumnName.GetName(NameFormat.FullyQualified);
            if (!unsupportedColumnNames.Contains(NormalizeColumnName(name))) continue;

            // The name is kept as it appears in the transformed table, not normalized, so the view
            // alias matches that spelling.
            result.Add((element, name, computedColumn.ComputedColumnExpr));
        }

        return result;
    }

    /// <summary>
    /// Creates a copy of the table with unsupported computed columns removed.
    /// </summary>
    private static SqlCreateTable CreateTableWithoutUnsupportedColumns(
        SqlCreateTable transformedTable,
        HashSet<string> unsupportedColumnNames)
    {
        // Without an element list, the original table comes back and nothing is stripped.
        if (!TryGetTableElementList(transformedTable, out var tableElementList))
            return transformedTable;

        // Filter out unsupported columns
        var filteredElements = new List<ISqlTableElement>();
        foreach (var element in tableElementList.TableElements)
        {
            if (element is SfComputedColumnDefinition computedColumn)
            {
                var name = computedColumn.ColumnName.GetName(NameFormat.FullyQualified);
                if (unsupportedColumnNames.Contains(NormalizeColumnName(name)))
                    continue; // Skip unsupported columns
            }
            // The remaining elements keep their original relative order.
            filteredElements.Add(element);
        }

        var newTableElementList = Sequence.Create<ISqlTableElement, SqlComma>(filteredElements);
        var newTable = Sql.TableElementList(newTableElementList);

        return Sql.CreateTable(
            transformedTable.TableStart,
            transformedTable.TableName,
            null,
            newTable,
            transformedTable.CreateTableOptions);
    }

    /// <summary>
    /// Normalizes a column name by stripping surrounding identifier-delimiter characters
    /// (double-quote, backtick, or square brackets) used by SQL/Ansi/T-SQL so that two names
    /// referring to the same column compare equal regardless of whether they were read from
    /// the symbol table or emitted by the transformed table.
    /// </summary>
    private static string NormalizeColumnName(string name)
    {
        // Names shorter than two characters are returned unchanged, so a lone quote or bracket is
        // never stripped. For example, "[Total]" becomes "Total" and "\"a\"" becomes "a", but
        // "[a\"" stays as it is because its delimiters do not match.
        if (string.IsNullOrEmpty(name) || name.Length < 2)
            return name;
        var first = name[0];
        var last = name[^1];
        if ((first == '[' && last == ']') || (first == '"' && last == '"') || (first == '`' && last == '`'))
            return name.Substring(1, name.Length - 2);
        return name;
    }

    /// <summary>
    /// Emits a CREATE VIEW statement that exposes the unsupported computed columns.
    /// Regular columns are selected directly, unsupported columns are computed using the original expression.
    /// </summary>
    private static SqlCreateView? EmitCreateViewStatement(
        SqlCreateTable tableWithoutUnsupportedColumns,
        List<(ISqlTableElement Element, string ColumnName, SqlExpr Expression)> transformedUnsupportedColumns,
        ToSnowContext ctx,
        IObjectTaggingProvider objectTaggingProvider)
    {
        // When no matching computed column is found in the transformed table, no view is produced,
        // even though the table was already stripped and given a warning.
        if (transformedUnsupportedColumns.Count == 0)
            return null;

        // Collect regular column names from the table without unsupported columns
        var regularColumnNames = new List<string>();
        // The columns still in the table come first and the computed ones follow. For table (A, B,
        // C computed), the view selects A, B, then expr AS C.
        AddRegularColumnsFromTable(tableWithoutUnsupportedColumns, regularColumnNames);

        // Use the common method to emit the view with regular and unsupported columns
        return EmitWorkaroundView(
            tableWithoutUnsupportedColumns.TableName,
            regularColumnNames,
            transformedUnsupportedColumns.Select(column => (column.ColumnName, column.Expression)).ToList(),
            ctx,
            objectTaggingProvider);
    }

    /// <summary>
    /// Emits a CREATE VIEW statement that exposes the specified columns.
    /// Regular columns are selected directly, unsupported columns are computed using the provided expressions.
    /// </summary>
    public static SqlCreateView? EmitWorkaroundView(
        SqlName tableName,
        IReadOnlyList<string> regularColumnNames,
        IReadOnlyList<(string ColumnName, SqlExpr Expression)> unsupportedColumns,
        ToSnowContext ctx,
        IObjectTaggingProvider objectTaggingProvider)
    {
        var viewName = tableName.GetName(NameFormat.FullyQualified) + ViewNameSuffix;

        // Build select expressions for regular columns (SELECT column_name)
        var selectExpressions = new List<SqlExpr>();
        foreach (var columnName in regularColumnNames)
        {
            // Regular columns are selected by name alone, which relies on these names being valid
            // in the stripped table.
            selectExpressions.Add(Sql.SingleNameExpr(columnName));
        }

        // Build select expressions for unsupported columns with aliases
        foreach (var (columnName, expression) in unsupportedColumns)
        {
            // The alias gives each computed value the original column name, so queries that are
            // repointed to the view see the same columns.
            var aliasClause = Sql.ExprAlias(expression, Sql.AsClause(Sql.SimpleName(columnName), true));
            selectExpressions.Add(aliasClause);
        }

        // Build FROM clause
        var fromElement = Sql.TableOrQueryFactor(tableName);
        var fromClauses = new List<SqlFromElement> { fromElement };
        var fromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(fromClauses));

        var selectClauses = Sequence.Create<SqlSelectBodyClause>(fromClause);
        var selectBody = Sf.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(selectExpressions), selectClauses);

        var selectQuery = Sql.Select(selectBody);

        // Build view query expression
        var viewQuery = Sql.ViewQueryExpression(selectQuery);

        // OR REPLACE always emitted: ensures the workaround view is created/refreshed on every deployment run.
        List<SqlStartOption> startOptions = [Sql.OrReplace()];
        List<ISqlViewSpecification> viewSpecifications = [];

        // Add comment specification with objecttag if available
        objectTaggingProvider.AddObjectTagCommentAsDdlOption(viewSpecifications, ctx);

        // Create view
        var viewStart = Sql.CreateViewStart(Sequence.Create(startOptions), ifNotExists: null);
        var spec = viewSpecifications;
        var queryAsView = viewQuery;

        return Sql.CreateView(
            viewStart,
            Sql.SimpleName(viewName),
            spec,
            true,
            queryAsView,
            null);
    }

    /// <summary>
    /// Counts virtual column metrics for a CREATE TABLE statement and records them in the assessment.
    /// </summary>
    public static void CountVirtualColumnMetrics(
        SqlCreateTable originalCreateTable,
        IDecorable decorable,
        IAssessmentSourceCalculator sourceCalculator)
    {
        // Count total virtual columns
        var totalVirtualColumns = CountTotalVirtualColumns(originalCreateTable);
        // The total is recorded even when it is zero or when no column is unsupported.
        sourceCalculator.Add("TotalVirtualColumns", totalVirtualColumns);

        // Count unsupported virtual columns by reason
        var unsupportedColumnsWithReasons = originalCreateTable.GetUnsupportedComputedColumnsWithReasons(decorable);
        foreach (var unsupportedColumn in unsupportedColumnsWithReasons)
        {
            // Unsupported expressions and unsupported subqueries share one counter; any other
            // reason is not counted.
            switch (unsupportedColumn.Reason)
            {
                case UnsupportedComputedColumnReason.NonDeterministicFunction:
                    sourceCalculator.Add("UnsupportedVirtualColumnNonDeterministic", 1);
                    break;
                case UnsupportedComputedColumnReason.UserDefinedFunction:
                    sourceCalculator.Add("UnsupportedVirtualColumnUDF", 1);
                    break;
                case UnsupportedComputedColumnReason.UdfHelperFunction:
                    sourceCalculator.Add("UnsupportedVirtualColumnUDFHelper", 1);
                    break;
                case UnsupportedComputedColumnReason.UnsupportedExpression:
                case UnsupportedComputedColumnReason.Subquery:
                    sourceCalculator.Add("UnsupportedVirtualColumnUnsupportedExpression", 1);
                    break;
            }
        }
    }

    /// <summary>
    /// Counts all virtual columns (computed columns) in a CREATE TABLE.
    /// </summary>
    private static int CountTotalVirtualColumns(SqlCreateTable createTable)
    {
        if (!TryGetTableElementList(createTable, out var tableElementList))
            return 0;

        var count = 0;
        foreach (var element in tableElementList.TableElements)
        {
            // Columns that failed to parse are never counted.
            if (element is not SqlColumnDefinition columnDef || columnDef.IsError) continue;

            // Computed column option directly on the column
            var hasTraditionalComputedColumn =
                columnDef.ColumnOptions.OfType<ISqlComputedColumnOption>().Any();

            // Generated clause wrapping a computed column option
            var hasDefaultAsVirtual =
                columnDef.ColumnOptions.OfType<SqlGeneratedClause>().Any(gc =>
                    gc.Value is ISqlComputedColumnOption);

            // A column that has both forms is counted only once.
            if (hasTraditionalComputedColumn || hasDefaultAsVirtual)
                count++;
        }

        return count;
    }

    /// <summary>
    /// Adds the names of the columns remaining in the table (plain and supported computed columns) to the provided list.
    /// </summary>
    private static void AddRegularColumnsFromTable(SqlCreateTable table, List<string> columnNames)
    {
        if (!TryGetTableElementList(table, out var tableElementList))
            return;

        foreach (var element in tableElementList.TableElements)
        {
            // Columns that failed to parse are left out of the view, while supported computed
            // columns that remain in the table are included.
            string? columnName = element switch
            {
                SqlColumnDefinition { IsError: false } columnDef => columnDef.ColumnName.GetName(NameFormat.FullyQualified),
                SfComputedColumnDefinition computedColumn => computedColumn.ColumnName.GetName(NameFormat.FullyQualified),
                _ => null
            };
            if (columnName is not null)
            {
                columnNames.Add(columnName);
            }
        }
    }
}
