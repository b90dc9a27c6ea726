/*
 * Recognizes a grouped SELECT that reads one table named by a single part, and records that name,
 * the correlation name used for it and the column names used as group keys. TryRead also requires
 * a CTE of that name to be in view from the select's place among its ancestors, while TryReadShape
 * checks only the select itself. Instance methods then classify projected columns against that
 * shape: which names are group keys, which derived names a column gives, and which keys are not
 * yet projected. Static helpers compare names by T-SQL identifier keys and compare expressions by
 * their whitespace-normalized printed text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public sealed class TSqlGroupedCteQuery
{
    /// <summary>
    /// Kept in grouping order and may hold the same key twice; GetUnprojectedGroupKeys drops the
    /// repeats.
    /// </summary>
    private readonly List<string> groupKeyNames;

    private TSqlGroupedCteQuery(SqlSelect select, string cteName, string correlationName,
        List<string> groupKeyNames, bool hasColumnGroupKeys)
    {
        Select = select;
        CteName = cteName;
        CorrelationName = correlationName;
        this.groupKeyNames = groupKeyNames;
        HasColumnGroupKeys = hasColumnGroupKeys;
    }

    public SqlSelect Select { get; }

    public string CteName { get; }

    public string CorrelationName { get; }

    // False when the GROUP BY has a strategy or a grouping element is not a
    // column of the CTE.
    public bool HasColumnGroupKeys { get; }

    /// <summary>
    /// Null when the shape does not match or no enclosing WITH declares a CTE of that name that is
    /// in view of this select.
    /// </summary>
    public static TSqlGroupedCteQuery? TryRead(SqlSelect select, IEnumerable<Compound> ancestors)
    {
        var query = TryReadShape(select);
        if (query is null || !IsVisibleCteName(query.CteName, select, ancestors))
        {
            return null;
        }

        return query;
    }

    public static TSqlGroupedCteQuery? TryReadShape(SqlSelect select)
    {
        var body = select.SelectBody;
        // Only a grouped select with exactly one FROM table qualifies; several tables return null.
        if (body.GroupByClause is null || body.FromClause is not { Tables.Count: 1 } from)
        {
            return null;
        }

        // A derived table or a multi-part name such as dbo.T is rejected, because the CTE must be
        // named by one part.
        if (from.Tables.First is not SqlTableOrQueryFactor factor ||
            GetSinglePartName(factor.TableOrQuery.Names) is not { } cteName)
        {
            return null;
        }

        string? alias = factor.GetTableAlias()?.GetName();
        // For `FROM cte` the correlation is `cte`; for `FROM cte AS c` it is `c`, so `c.col` and
        // bare `col` become keys but `cte.col` does not.
        string correlationName = string.IsNullOrEmpty(alias) ? cteName : alias;
        var keyNames = new List<string>();
        // Any grouping strategy clears the flag from the start, though the loop still collects the
        // key names it can read.
        bool columnKeys = !body.GroupByClause.Strategy.HasValue;
        foreach (var element in body.GroupByClause.Columns)
        {
            // An expression key such as `col + 1`, or a name qualified by another correlation,
            // clears the flag but does not stop later keys from being collected.
            if (element is not SqlGroupingExpr { Expr: SqlExprName groupedName } ||
                GetColumnOfCorrelation(groupedName, correlationName) is not { } key)
            {
                columnKeys = false;
                continue;
            }

            keyNames.Add(key);
        }

        return new TSqlGroupedCteQuery(select, cteName, correlationName, keyNames, columnKeys);
    }

    /// <summary>
    /// Materializes the context's parents, in their enumeration order, as a list to pass to
    /// TryRead.
    /// </summary>
    public static List<Compound> GetAncestors(PreProcessContext context)
    {
        var ancestors = new List<Compound>();
        foreach (var ancestor in context.GetParents())
        {
            ancestors.Add(ancestor);
        }

        return ancestors;
    }

    public static bool IsSameName(string? left, string? right)
    {
        // Null or empty names never match, not even each other.
        return !string.IsNullOrEmpty(left)
            && !string.IsNullOrEmpty(right)
            && NameComparer.Equals(left, right);
    }

    public static SqlExpr GetProjectedExpression(SqlExpr column)
    {
        return column is SqlExprAliasBase alias ? alias.Expr : column;
    }

    public static SqlOrderBy? GetOrderBy(SqlSelect select)
    {
        // An ORDER BY attached to the select itself wins over one inside the select body.
        return select.OrderBy.HasValue ? select.OrderBy.Value : select.SelectBody.OrderByClause;
    }

    public static bool IsSubqueryColumn(SqlExpr column)
    {
        return GetProjectedExpression(column) is SqlSubQuery;
    }

    // A returned subquery is not descended into, so one nested inside it is
    // not reported as well.
    public static IEnumerable<SqlSubQuery> GetOutermostSubqueries(Compound node)
    {
        var pending = new Stack<Compound>();
        pending.Push(node);
        while (pending.Count > 0)
        {
            var current = pending.Pop();
            if (current is SqlSubQuery subQuery)
            {
                yield return subQuery;
                continue;
            }

            // Using a stack makes the walk depth-first, with later children popped first.
            foreach (var child in current.Children(includeSelf: false))
            {
                pending.Push(child);
            }
        }
    }

    public static string GetComparableText(SqlExpr expr, AstLocatorToken locator)
    {
        var printed = CommonUtils.PrettyPrint(expr, locator);
        // Splitting with null separators splits on any whitespace, so `a  +` followed by a newline
        // and ` b` becomes `a + b` and layout differences do not affect comparison.
        return string.Join(' ', printed.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
    }

    public static int FindRepeatedProjection(SqlExpr expr, IReadOnlyList<SqlExpr> columns, AstLocatorToken locator)
    {
        string text = GetComparableText(expr, locator);
        for (int index = 0; index < columns.Count; index++)
        {
            // Only aliased, non-subquery columns are candidates; the first matching index is
            // returned and -1 means none.
            if (columns[index] is SqlExprAliasBase column &&
                !IsSubqueryColumn(column) &&
                string.Equals(GetComparableText(column.Expr, locator), text, StringComparison.Ordinal))
            {
                return index;
            }
        }

        return -1;
    }

    public string? GetDerivedColumnName(SqlExpr column)
    {
        // A bare or correlated name yields its column name even when that name is a group key;
        // only alias names are filtered by IsGroupKey.
        if (column is SqlExprName name)
        {
            return GetCorrelatedColumn(name);
        }

        string? alias = column switch
        {
            SqlExprAlias { Alias.HasValue: true } sqlAlias => sqlAlias.GetAliasName(),
            TSqlExprAlias tsqlAlias => tsqlAlias.GetAliasName(),
            _ => null
        };
        // An alias equal to a group key, such as `SUM(x) AS k` where k is a key, yields null.
        return string.IsNullOrEmpty(alias) || IsGroupKey(alias) ? null : alias;
    }

    public IEnumerable<string> GetUnprojectedGroupKeys(IReadOnlyCollection<string> projectedNames)
    {
        var added = new List<string>();
        foreach (var key in groupKeyNames)
        {
            // Checking the already-yielded list drops repeats: keys [a, a, b] with projected [b]
            // yield only a. The method is lazy, so projectedNames is read as enumeration proceeds.
            bool hasName = projectedNames.Any(name => IsSameName(name, key)) ||
                added.Any(name => IsSameName(name, key));
            if (hasName)
            {
                continue;
            }

            added.Add(key);
            yield return key;
        }
    }

    public bool IsGroupKey(string columnName)
    {
        return groupKeyNames.Any(key => IsSameName(key, columnName));
    }

    // Null when the name is a star or is qualified by another correlation.
    public string? GetCorrelatedColumn(SqlExprName name)
    {
        return GetColumnOfCorrelation(name, CorrelationName);
    }

    public bool ReadsCte(Compound node)
    {
        // Any single-part table reference with the CTE's name below the node counts, whatever its
        // alias; the node itself is excluded.
        return node.Descendants(includeSelf: false)
            .OfType<SqlTableOrQueryFactor>()
            .Any(factor => IsSameName(GetSinglePartName(factor.TableOrQuery.Names), CteName));
    }

    private static string? GetSinglePartName(IEnumerable<string>? names)
    {
        var parts = names?.ToList();
        // Null for missing names or for any count other than one.
        return parts is not { Count: 1 } ? null : parts[0];
    }

    private static string? GetColumnOfCorrelation(SqlExprName name, string correlationName)
    {
        var parts = name.Names?.ToList();
        // A single part is taken as this correlation's column without checking which table
        // actually owns it.
        if (parts is { Count: 1 } && parts[0] != "*")
        {
            return parts[0];
        }

        if (parts is { Count: 2 } && IsSameName(parts[0], correlationName) && parts[1] != "*")
        {
            return parts[1];
        }

        return null;
    }

    // A CTE definition sees itself and the CTEs declared before it; the WITH
    // statement's body sees them all.
    private static bool IsVisibleCteName(string name, SqlSelect select, IEnumerable<Compound> ancestors)
    {
        // previous tracks the child through which the walk reached each ancestor, which tells
        // whether the select lies in the WITH body or in one CTE definition.
        Compound previous = select;
        foreach (var ancestor in ancestors)
        {
            if (ancestor is SqlWithCte with)
            {
                var visible = with.CTEs.ToList();
                if (!ReferenceEquals(with.Statement, previous))
                {
                    // With CTEs A, B, C and the select inside B, only A and B are searched; if
                    // previous is not in the list, FindIndex gives -1 and Take(0) leaves none.
                    int definitionIndex = visible.FindIndex(cte => ReferenceEquals(cte, previous));
                    visible = visible.Take(definitionIndex + 1).ToList();
                }

                // An inner WITH lacking the name lets the search continue outward to enclosing
                // WITH clauses.
                if (visible.OfType<SqlCommonTableExpression>().Any(cte =>
                    IsSameName(cte.QueryName.GetName(), name)))
                {
                    return true;
                }
            }

            previous = ancestor;
        }

        return false;
    }

    /// <summary>
    /// Identifiers are compared through keys built by the T-SQL symbol key factory.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer =
        new(Miberia.Transact.SymbolTable.TSqlSymbolKeyFactory.Instance);
}
