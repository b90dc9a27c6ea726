using System.Collections.Immutable;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Json;

/// <summary>
/// Detects only the simple FOR JSON AUTO subquery that can be represented as one array.
/// </summary>
/// <remarks>
/// The accepted shape is deliberately narrow: one table without joins, no grouping, ordering,
/// TOP or INTO clause, a filter that reads only that table, and every object member projected
/// as a direct column whose source type has a proven rendering. JSON attribute names are kept
/// only when their spelling is backed by the original source text.
///
/// Only FOR JSON AUTO without further options is accepted, so a query written with
/// INCLUDE_NULL_VALUES is rejected.
/// </remarks>
public static class TSqlForJsonAutoSubquery
{
    /// <summary>
    /// Characters below the space, such as tab or newline, would need JSON escapes that
    /// TryEscapeKey does not produce, so keys containing them are rejected.
    /// </summary>
    private const char FirstPrintableCharacter = ' ';

    /// <summary>Reads the literal object member names of one simple AUTO query.</summary>
    /// <param name="select">Subquery that has already been visited.</param>
    /// <param name="locator">Query-relative source text used to verify contaminated spellings.</param>
    /// <param name="keys">Escaped JSON member names in SELECT-list order.</param>
    /// <returns><c>true</c> when the complete logical row shape can be represented.</returns>
    public static bool TryGetKeys(
        SqlSelect select,
        AstLocatorToken locator,
        out List<string> keys)
    {
        // The list starts empty so callers never see null, even when the method returns false.
        keys = new List<string>();

        // A query with no columns would produce an empty object per row, so it is rejected here as
        // well.
        if (select?.SelectBody is not TSqlSelectBody body
            || !TSqlForJsonClauseReader.IsBareJsonAuto(body.ForClause)
            || !body.Columns.Any())
        {
            return false;
        }

        foreach (var column in body.Columns)
        {
            // One unusable key rejects the whole query, because a partial key list would no longer
            // line up with the column indexes.
            if (!TryGetKey(column, locator, out var key))
            {
                return false;
            }

            keys.Add(key);
        }

        return true;
    }

    /// <summary>Validates that the result and the SQL Server outer environment agree.</summary>
    /// <param name="select">Query selected by a FOR JSON AUTO clause.</param>
    /// <param name="ctx">Immutable input state.</param>
    /// <returns><c>true</c> when omitting SQL Server's implicit property order cannot change results.</returns>
    public static bool IsConvertible(SqlSelect select, TSqlToSnowContext ctx)
    {
        // ORDER BY, OFFSET, FETCH, INTO, TOP and similar start options change which rows appear or
        // their order, so any of them blocks the rewrite.
        if (select.SelectBody is not TSqlSelectBody body
            || select.OrderBy.HasValue
            || select.ResultOffset.HasValue
            || select.FetchFirstClause.HasValue
            || select.TryGetIntoClause(out _)
            || body.StartOptions.Any()
            || !HasOnlyFromWhereAndFor(body)
            || !IsSingleNamedTable(body.FromClause)
            )
        {
            return false;
        }

        foreach (var column in body.Columns)
        {
            // Every column must resolve to a type in RenderableTypes; otherwise the TO_JSON output
            // could differ from SQL Server's rendering.
            if (!IsRenderableColumn(GetValue(column), select, ctx))
            {
                return false;
            }
        }

        // A query with no WHERE clause needs no outer-reference check.
        return body.WhereClause == null || ReadsOnlyTheInnerTable(body.WhereClause, select, ctx);
    }

    /// <summary>Allows only semantics-neutral SELECT body clauses besides FOR JSON.</summary>
    /// <param name="body">SQL Server query body.</param>
    /// <returns><c>true</c> when no ordering, set or grouping behavior surrounds the result.</returns>
    private static bool HasOnlyFromWhereAndFor(TSqlSelectBody body)
    {
        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is not SqlFromClause
                && clause is not SqlWhereClause
                && clause is not TSqlForClause)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>Accepts one table reference while rejecting joins.</summary>
    /// <param name="fromClause">Query's only FROM clause option.</param>
    /// <returns><c>true</c> when the JSON shape is derived from one complete table expression.</returns>
    private static bool IsSingleNamedTable(SqlFromClause fromClause)
        => fromClause is not null
           && !fromClause.IsError
           && fromClause.Tables.Count == 1
           && fromClause.Tables.First is ISqlTableReference tableReference
           && tableReference is not SqlJoinedTable;

    /// <summary>Unwraps a projected column to its value expression.</summary>
    /// <param name="column">One autonomous SELECT-list column.</param>
    /// <returns>Projection value or alias expression.</returns>
    private static SqlExpr GetValue(SqlExpr column)
        => column is SqlExprAlias alias ? alias.Expr : column;

    /// <summary>Accepts direct projections that can be rendered safely inside a JSON object.</summary>
    /// <param name="value">Projection value expression.</param>
    /// <param name="select">Outer SQL Server query.</param>
    /// <param name="ctx">Input state.</param>
    /// <returns><c>true</c> when present values and SQL-standard NULLs use proven rendering.</returns>
    private static bool IsRenderableColumn(SqlExpr value, SqlSelect select, TSqlToSnowContext ctx)
    {
        // Only bare or qualified column names are accepted; any computed expression rejects the
        // query.
        if (value is not TSqlSingleNameExpr and not TSqlQualifiedNameExpr)
        {
            return false;
        }

        var sourceType = ResolveInnerColumnType(value, select, ctx);

        return sourceType is not null && RenderableTypes.Contains(sourceType.Value);
    }

    /// <summary>Resolves a column that remains referenced after alias removal.</summary>
    /// <param name="value">Projection value expression.</param>
    /// <param name="select">Authoritative SELECT from which aliases may have been removed.</param>
    /// <param name="ctx">Input state.</param>
    /// <returns>Symbol type from the actual source relation.</returns>
    private static SqlSymbolType? ResolveInnerColumnType(SqlExpr value, SqlSelect select, TSqlToSnowContext ctx)
    {
        if (!TSqlProjectedColumnSource.TryGetSource(value, select, out var tableName, out var columnPath))
        {
            return null;
        }

        return TSqlBitCharacterRendering.ResolveSourceColumnType(tableName, columnPath, ctx);
    }

    /// <summary>Rejects filters that depend on an outer query environment.</summary>
    /// <param name="whereClause">Inner query WHERE clause.</param>
    /// <param name="select">Authoritative SELECT for list-invalidated aliases.</param>
    /// <param name="ctx">Input state.</param>
    /// <returns><c>true</c> when every field can resolve within the inner query alone.</returns>
    private static bool ReadsOnlyTheInnerTable(SqlWhereClause whereClause, SqlSelect select, TSqlToSnowContext ctx)
    {
        // Reference equality tracks the exact name nodes already accounted for, so an identical
        // name that appears elsewhere is still checked on its own.
        var allowedNames = new HashSet<IAst>(ReferenceEqualityComparer.Instance);

        foreach (var node in whereClause.Descendants())
        {
            switch (node)
            {
                // A nested query in the filter is rejected outright, since its references are not
                // checked here.
                case SqlSubQuery or SqlSelect:
                    return false;
                // Function names are marked allowed so that the later SqlExprName case does not
                // reject them as unresolved columns.
                case SqlFunctionExpr function:
                    allowedNames.Add(function.Name);
                    continue;
                case TSqlAtNameExpr:
                    continue;
                case SqlExprName exprName when allowedNames.Contains(exprName):
                    continue;
                // The two parts of a resolved qualified name are marked allowed, so the same nodes
                // met later as descendants are not rejected as unknown names.
                case TSqlQualifiedNameExpr qualifiedName
                    when ResolveInnerColumnType(qualifiedName, select, ctx) is not null:
                    allowedNames.Add(qualifiedName.Left);
                    allowedNames.Add(qualifiedName.Right);
                    continue;
                case TSqlSingleNameExpr singleName when ResolveInnerColumnType(singleName, select, ctx) is not null:
                    continue;
                // Any other name did not resolve inside the inner table and may refer to an outer
                // query, so the filter is rejected.
                case SqlExprName:
                    return false;
                default:
                    continue;
            }
        }

        return true;
    }

    /// <summary>Reads a key and leaves every escape and quote spelling to the JSON renderers.</summary>
    /// <param name="column">Projection from which keys must be single direct expressions.</param>
    /// <param name="locator">File and query spans for duplicate-safe source proof.</param>
    /// <param name="key">Extracted attribute key.</param>
    /// <returns><c>true</c> for a plain single-line SQL Server legacy string literal.</returns>
    private static bool TryGetKey(SqlExpr column, AstLocatorToken locator, out string key)
    {
        key = string.Empty;
        Atom nameSpelling;

        switch (column)
        {
            // An explicit alias must be a simple name; any other alias form rejects the column.
            case SqlExprAlias alias when alias.Alias.HasValue:
                if (alias.Alias.Value.Name is not SqlSimpleName aliasName)
                {
                    return false;
                }

                nameSpelling = aliasName.Name;
                break;
            case SqlExprAlias alias:
                nameSpelling = GetColumnSpelling(alias.Expr);
                break;
            default:
                nameSpelling = GetColumnSpelling(column);
                break;
        }

        // The spelling must match the source text, its quoted form must read cleanly, and it must
        // not be empty; failing any of these leaves the query untranslated.
        if (nameSpelling is null
            || !TSqlForJsonSourceSpelling.IsIntact(nameSpelling, locator)
            || !TSqlForJsonQuotedText.TryRead(nameSpelling.Text, out var text)
            || text.Length == 0)
        {
            return false;
        }

        return TryEscapeKey(text, out key);
    }

    /// <summary>Selects a direct column's final spelling without resolving its target type.</summary>
    /// <param name="value">Projection value expression.</param>
    /// <returns>Atom owned by the column spelling, or <c>null</c> for non-column expressions.</returns>
    private static Atom GetColumnSpelling(SqlExpr value)
        => value switch
        {
            TSqlSingleNameExpr singleName => singleName.Name,
            TSqlQualifiedNameExpr { Right: not null } qualifiedName => qualifiedName.Right.Name,
            _ => null,
        };

    /// <summary>Escapes quotes and backslashes of the literal key for a JSON string.</summary>
    /// <param name="text">Key without its MSSQL identifier-boundary quote bytes.</param>
    /// <param name="key">Key with outer JSON quote bytes removed.</param>
    /// <returns><c>true</c> when the key is line-safe and can be placed between JSON quotes.</returns>
    private static bool TryEscapeKey(string text, out string key)
    {
        key = string.Empty;
        var builder = new StringBuilder(text.Length);

        foreach (var value in text)
        {
            if (value < FirstPrintableCharacter)
            {
                return false;
            }

            // Only quotes and backslashes are escaped; for example a\b becomes a\\b, and all other
            // printable characters pass through unchanged.
            if (value is '"' or '\\')
            {
                builder.Append('\\');
            }

            builder.Append(value);
        }

        key = builder.ToString();
        return true;
    }

    /// <summary>
    /// These are the only source types whose TO_JSON output is treated as matching SQL Server; any
    /// type outside this set makes IsConvertible return false.
    /// </summary>
    private static readonly HashSet<SqlType> RenderableTypes = new()
    {
        SqlType.UNIQUEIDENTIFIER,
        SqlType.Smallint,
        SqlType.Integer,
        SqlType.Bigint,
        SqlType.Float,
        SqlType.Real,
        SqlType.Decimal,
        SqlType.Numeric,
        SqlType.SmallMoney,
        SqlType.Money,
        SqlType.Bit,
        SqlType.String,
        SqlType.Text,
    };
}
