/*
 * Turns a T-SQL TOP row limit on a DML statement into Snowflake SQL. ResolveKeyColumns picks the
 * columns that identify a row, trying in order the declared primary key, column constraints, a
 * unique index, and finally every table column when each one resolves to a plain column symbol.
 * ResolveRowLimitRewrite then strips parentheses from the TOP expression to get the row count.
 * When row identity was inferred it returns no predicate, which tells the caller to rewrite the
 * table. Otherwise it builds an IN predicate that matches key arrays against a limited subquery,
 * so keys must be resolved first to supply the inferred flag.
 */
#nullable disable
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlTopRewriteUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Result of ResolveRowLimitRewrite. A null KeyFilterPredicate means no key filter was built,
    /// and RequiresTableRewrite then reports true.
    /// </summary>
    public readonly struct DmlTopRowLimitRewrite
    {
        public DmlTopRowLimitRewrite(SqlExpr rowCount, SqlExpr keyFilterPredicate)
        {
            RowCount = rowCount;
            KeyFilterPredicate = keyFilterPredicate;
        }

        public SqlExpr RowCount { get; }

        public SqlExpr KeyFilterPredicate { get; }

        public bool RequiresTableRewrite => KeyFilterPredicate == null;
    }

    public static DmlTopRowLimitRewrite ResolveRowLimitRewrite(
        IReadOnlyList<string> keyColumns,
        bool rowIdentityInferred,
        SqlExpr topExpression,
        SqlName tableName,
        SqlExpr condition)
    {
        // Parentheses are stripped first, so TOP ((5)) yields the bare literal 5 as the LIMIT
        // count.
        var rowCount = UnwrapCount(topExpression);

        // Inferred identity means the keys are every table column, so no key filter is built and
        // the caller must rewrite the table instead.
        if (rowIdentityInferred)
        {
            return new DmlTopRowLimitRewrite(rowCount, null);
        }

        return new DmlTopRowLimitRewrite(
            rowCount,
            BuildKeyFilterPredicate(keyColumns, tableName, condition, rowCount));
    }

    /// <summary>
    /// Produces ARRAY_CONSTRUCT(k1, k2) IN (SELECT ARRAY_CONSTRUCT(k1, k2) FROM table WHERE
    /// condition LIMIT n). The outer statement then touches only rows whose key tuple appears among
    /// the first n matches. Packing the keys into one array lets a composite key compare as a
    /// single value.
    /// </summary>
    public static SqlExpr BuildKeyFilterPredicate(
        IReadOnlyList<string> keyColumns,
        SqlName tableName,
        SqlExpr condition,
        SqlExpr rowCount)
    {
        var subQueryClauses = new List<SqlSelectBodyClause>();
        subQueryClauses.Add(Sql.FromClause(
            true,
            new[] { Sql.TableOrQueryFactor(tableName) }));

        // A null condition leaves the subquery unfiltered, so LIMIT applies over the whole table.
        if (condition is not null)
        {
            subQueryClauses.Add(Sql.WhereClause(condition));
        }

        subQueryClauses.Add(Sf.Limit(rowCount));

        var subQuery = Sql.Select(
            Sql.SelectBody(
                null,
                new SqlExpr[] { BuildKeyArray(keyColumns) },
                subQueryClauses.ToArray()),
            null,
            null,
            null);

        return Sql.InPredicate(
            BuildKeyArray(keyColumns),
            Sql.SubQuery(subQuery, true, true),
            null);
    }

    public static IReadOnlyList<string> ResolveKeyColumns(
        ISqlName tableName,
        IAnsiSymbolResolver resolver,
        out bool rowIdentityInferred)
    {
        rowIdentityInferred = false;

        if (tableName is null || resolver is null)
        {
            return Array.Empty<string>();
        }

        var tableSymbol = ResolveTableSymbol(tableName, resolver);
        if (tableSymbol is null)
        {
            return Array.Empty<string>();
        }

        // A declared primary key wins outright. Later sources are consulted only when the earlier
        // ones yield nothing.
        if (tableSymbol.PrimaryKeyColumns is { Count: > 0 })
        {
            return tableSymbol.PrimaryKeyColumns;
        }

        var constraintKeys = ResolveConstraintKeyColumns(tableSymbol, resolver);
        if (constraintKeys is { Count: > 0 })
        {
            return constraintKeys;
        }

        // Takes the first unique index that has at least one column. A null Indexes list skips
        // this step.
        var uniqueIndex = tableSymbol.Indexes?.FirstOrDefault(index => index.IsUnique && index.Columns.Count > 0);
        if (uniqueIndex is not null)
        {
            return uniqueIndex.Columns;
        }

        // Last resort. It may return an empty list with the flag still false.
        return ResolveInferredRowIdentity(tableSymbol, resolver, out rowIdentityInferred);
    }

    public static ITableSymbol ResolveTableSymbol(ISqlName tableName, IAnsiSymbolResolver resolver)
    {
        if (tableName is null || resolver is null)
        {
            return null;
        }

        // Looks up the name object first, then its source-format string, then its fully qualified
        // string. The first non-null result wins.
        return resolver.GetSymbol<ITableSymbol>(tableName, false)
            ?? resolver.GetSymbol<ITableSymbol>(tableName.GetName(NameFormat.Source))
            ?? resolver.GetSymbol<ITableSymbol>(tableName.GetName(NameFormat.FullyQualified));
    }

    private static IReadOnlyList<string> ResolveInferredRowIdentity(
        ITableSymbol tableSymbol,
        IAnsiSymbolResolver resolver,
        out bool rowIdentityInferred)
    {
        rowIdentityInferred = false;

        if (!IsTableRewritable(tableSymbol, resolver))
        {
            return Array.Empty<string>();
        }

        // The flag is set only after every column has passed IsTableRewritable.
        rowIdentityInferred = true;
        return tableSymbol.TypeElementNameList;
    }

    public static bool IsLiteralCount(SqlExpr expr)
    {
        return expr switch
        {
            SqlParenthesizedExpr parenthesized => IsLiteralCount(parenthesized.Expr.First),
            ISqlLiteral => true,
            _ => false
        };
    }

    public static SqlExpr UnwrapCount(SqlExpr expr)
    {
        return expr switch
        {
            SqlParenthesizedExpr parenthesized => UnwrapCount(parenthesized.Expr.First),
            _ => expr
        };
    }

    private static SqlExpr BuildKeyArray(IReadOnlyList<string> keyColumns)
    {
        var keyArguments = keyColumns
            .Select<string, SqlArgumentBase>(column => Sql.Argument(Sql.SingleNameExpr(column)))
            .ToList();
        return Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT"), Sql.ArgumentList(keyArguments));
    }

    private static bool IsTableRewritable(ITableSymbol tableSymbol, IAnsiSymbolResolver resolver)
    {
        var columns = tableSymbol.TypeElementNameList;
        if (columns is null || columns.Count == 0)
        {
            return false;
        }

        foreach (var column in columns)
        {
            // A column already named __SC_TOP_MATCH blocks the rewrite, as does any column whose
            // symbol is missing or is a lazy expression symbol.
            if (string.Equals(column, "__SC_TOP_MATCH", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Column symbols are looked up under the key "ObjectName.column".
            var columnSymbol = resolver.GetSymbol<IColumnSymbol>($"{tableSymbol.ObjectName}.{column}");
            if (columnSymbol is null || columnSymbol is ILazyColumnExpressionSymbol)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Collects every column flagged PrimaryKey. If there are none, it falls back to just the first
    /// column flagged Unique, so Unique columns a and b give [a]. Columns that fail to resolve are
    /// skipped.
    /// </summary>
    private static IReadOnlyList<string> ResolveConstraintKeyColumns(ITableSymbol tableSymbol, IAnsiSymbolResolver resolver)
    {
        var notNullUniqueKeys = new List<string>();
        var nullableUniqueKeys = new List<string>();

        foreach (var column in tableSymbol.TypeElementNameList)
        {
            var columnSymbol = resolver.GetSymbol<IColumnSymbol>($"{tableSymbol.ObjectName}.{column}");
            if (columnSymbol is null)
            {
                continue;
            }

            if (columnSymbol.ConstraintTypes.HasFlag(SqlConstraintType.PrimaryKey))
            {
                notNullUniqueKeys.Add(column);
            }
            else if (nullableUniqueKeys.Count == 0 && columnSymbol.ConstraintTypes.HasFlag(SqlConstraintType.Unique))
            {
                nullableUniqueKeys.Add(column);
            }
        }

        // An empty result lets ResolveKeyColumns move on to the unique index lookup.
        return notNullUniqueKeys.Count > 0 ? notNullUniqueKeys : nullableUniqueKeys;
    }
}
