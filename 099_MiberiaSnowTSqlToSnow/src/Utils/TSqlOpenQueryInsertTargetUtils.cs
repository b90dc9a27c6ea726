using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Support helpers for OPENQUERY insert targets on <c>SqlInsertIntoBody</c>.
/// Recognition only reads the AST shape:
/// - <c>TryGetOpenQueryInsertTarget</c>: an insert whose target is a
///   <c>TSqlInsertionTargetTableValuedFunctionCall</c> whose <c>TableValued</c> is an
///   OPENQUERY call (<c>TSqlOpenQueryUnwrapUtils.IsOpenQueryCall</c>).
/// - <c>TryGetTargetColumnList</c>: the optional column-name list parked as a single
///   <c>SqlColumnNameList</c> table-factor option on the insert-target call.
/// - <c>TryResolveSnowflakeNames</c>: transforms the decorated target table and column names
///   through the supplied <c>TSqlToSnowNameTransformer</c>.
/// - <c>TryResolveBaseTable</c>: resolves the base table name and plain column names out of
///   the linked query tree (a single SELECT with one table and an optional WHERE).
/// </summary>
public static class TSqlOpenQueryInsertTargetUtils
{
    private const int UnqualifiedNamePartCount = 1;
    private const int SingleStatementCount = 1;
    private const int SingleColumnCount = 1;
    private const int SingleOptionCount = 1;

    /// <summary>
    /// True when an insert target is a table-valued function call that is OPENQUERY-shaped.
    /// </summary>
    public static bool TryGetOpenQueryInsertTarget(
        TSqlInsertIntoBodyStatement node,
        out SqlTableValuedFunctionCall call)
    {
        call = null;
        if (node.InsertionTarget is not TSqlInsertionTargetTableValuedFunctionCall target)
        {
            return false;
        }

        if (target.TableValued is null || !TSqlOpenQueryUnwrapUtils.IsOpenQueryCall(target.TableValued))
        {
            return false;
        }

        call = target.TableValued;
        return true;
    }

    /// <summary>
    /// Returns the explicit target column list, when present, from the insert-target
    /// call's table-factor options. True with an empty list when there are no options.
    /// Returns false when the options hold any other shape or a qualified column name.
    /// </summary>
    public static bool TryGetTargetColumnList(
        SqlTableValuedFunctionCall call,
        out List<string> columnNames)
    {
        columnNames = [];
        List<ISqlTableFactorOption> options = call.Options.ToList();
        if (options.Count == 0)
        {
            return true;
        }

        // Only a single SqlColumnNameList option is understood; any other option, even next to a
        // column list, declines.
        if (options.Count != SingleOptionCount || options[0] is not SqlColumnNameList columnList)
        {
            return false;
        }

        foreach (SqlName columnName in columnList.ColumnNames)
        {
            // A qualified name such as t.col is declined; only one-part names map onto target
            // columns.
            if (columnName.Names.Count() != UnqualifiedNamePartCount)
            {
                // The list is cleared on failure so a caller never sees a partial column list.
                columnNames = [];
                return false;
            }

            columnNames.Add(columnName.GetName(NameFormat.Normal));
        }

        // A column-list option with no names returns false, unlike having no options at all, which
        // returns true.
        return columnNames.Count > 0;
    }

    /// <summary>
    /// Converts the decorated target table name and every target-column name through the
    /// supplied <c>TSqlToSnowNameTransformer</c>. Returns false when a name is missing or
    /// does not transform into a valid Snowflake identifier.
    /// </summary>
    public static bool TryResolveSnowflakeNames(
        TSqlInsertIntoBodyStatement node,
        IDecorable instance,
        TSqlToSnowNameTransformer nameTransformer,
        out string tableName,
        out List<string> columnNames)
    {
        tableName = string.Empty;
        columnNames = [];
        // A missing decorated table name fails before any column is transformed.
        if ((TSqlDecorations.GetOpenQueryInsertTargetTable(node, instance) is { } sourceTableName) == false ||
            !TryTransformName(sourceTableName, nameTransformer, out tableName))
        {
            return false;
        }

        foreach (var sourceColumnName in TSqlDecorations.GetOpenQueryInsertTargetColumns(node, instance))
        {
            if (!TryTransformName(sourceColumnName, nameTransformer, out string columnName))
            {
                // One column that does not transform fails the whole set and leaves an empty list,
                // not a partial one.
                columnNames = [];
                return false;
            }

            columnNames.Add(columnName);
        }

        return true;
    }

    /// <summary>
    /// Resolves the base table name and origin target columns out of the linked query
    /// tree: a single SELECT whose FROM is one plain table with optional filters.
    /// </summary>
    public static bool TryResolveBaseTable(
        IAst root,
        out string tableName,
        out List<string> columnNames)
    {
        tableName = string.Empty;
        columnNames = [];
        if (root is not ICompound compound)
        {
            return false;
        }

        // Every statement in the tree is counted, nested ones included, so a subquery or second
        // statement makes the count differ from one and declines.
        List<SqlStat> statements = TSqlOpenQueryUnwrapUtils.SelfAndDescendants(compound)
            .OfType<SqlStat>()
            .ToList();
        if (statements.Count != SingleStatementCount || statements[0] is not SqlSelect select)
        {
            return false;
        }

        return TryResolveTableName(select, out tableName) && TryResolveColumnNames(select, out columnNames);
    }

    private static bool TryTransformName(
        string sourceName,
        TSqlToSnowNameTransformer nameTransformer,
        out string snowflakeName)
    {
        snowflakeName = nameTransformer.TransformNameStringWithCanonicalCase(sourceName);
        // The transformed name must be non-blank and a valid identifier, so names that transform
        // to nothing are declined.
        return !string.IsNullOrWhiteSpace(snowflakeName) && SqlIdent.IsValidIdentifier(snowflakeName);
    }

    private static bool TryResolveTableName(SqlSelect select, out string tableName)
    {
        tableName = string.Empty;
        // ORDER BY, OFFSET and FETCH change which rows are read, so they cannot reduce to the bare
        // base table.
        if (select.OrderBy.HasValue
            || select.ResultOffset.HasValue
            || select.FetchFirstClause.HasValue)
        {
            return false;
        }

        var selectBody = select.SelectBody;
        // Start options such as DISTINCT or TOP, and any clause besides FROM and WHERE, decline
        // for the same reason.
        if (selectBody.StartOptions.Count > 0
            || selectBody.SelectBodyClauses.Any(clause => clause is not SqlFromClause
                && clause is not SqlWhereClause))
        {
            return false;
        }

        if (selectBody.FromClause?.SingleTableSource is not SqlTableOrQueryFactor tableFactor)
        {
            return false;
        }

        // An alias or a schema- or database-qualified table name declines; only a one-part name is
        // returned.
        if (tableFactor.GetTableAlias() is not null
            || tableFactor.TableOrQuery.Names.Count() != UnqualifiedNamePartCount)
        {
            return false;
        }

        tableName = tableFactor.TableOrQuery.GetName(NameFormat.Normal);
        return !string.IsNullOrWhiteSpace(tableName);
    }

    private static bool TryResolveColumnNames(SqlSelect select, out List<string> columnNames)
    {
        columnNames = [];
        var columns = select.SelectBody.Columns;
        if (columns.Count == 0)
        {
            return false;
        }

        // A lone * succeeds with an empty column list, which stands for all columns of the base
        // table.
        if (columns.Count == SingleColumnCount
            && columns.First is ISqlSelectAllColumns { HasAsterisk: true })
        {
            return true;
        }

        foreach (SqlExpr column in columns)
        {
            if (!TryGetPlainColumnName(column, out string columnName))
            {
                columnNames = [];
                return false;
            }

            columnNames.Add(columnName);
        }

        return true;
    }

    private static bool TryGetPlainColumnName(SqlExpr column, out string columnName)
    {
        columnName = string.Empty;
        // * mixed with other columns is declined here, since its columns cannot be listed by name.
        if (column is ISqlSelectAllColumns { HasAsterisk: true })
        {
            return false;
        }

        // Expressions, qualified names and aliased columns are not single names and decline.
        if (column is not ISqlSingleNameExpr singleNameExpr)
        {
            return false;
        }

        columnName = singleNameExpr.GetName(NameFormat.Normal);
        return !string.IsNullOrWhiteSpace(columnName);
    }
}
