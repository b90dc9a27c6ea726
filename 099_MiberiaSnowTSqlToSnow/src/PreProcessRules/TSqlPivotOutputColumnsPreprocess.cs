/*
 * Works out, for each SELECT body, which column names each FROM source exposes through a PIVOT,
 * and caches that map on the body as a decoration. Sources are keyed by alias; columns come from a
 * PIVOT's IN list, or from the select list of a derived table or CTE whose own sources are
 * resolved recursively through the same cache. Leaf columns arise only from PIVOT IN lists, so
 * sources with no pivot behind them drop out. A CTE lookup sees only the CTEs declared before it,
 * and an empty result is stored as a shared empty map so it is not recomputed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlPivotOutputColumnsPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Shared empty results returned instead of allocating new maps; callers test them with Any.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> NoColumns = new Dictionary<string, string>();

    private static readonly IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> NoSources =
        new Dictionary<string, IReadOnlyDictionary<string, string>>();

    protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // A body already decorated, such as one resolved earlier as the inner query of a derived
        // table or CTE, is skipped.
        if (TSqlDecorations.GetPivotOutputSources(node, ctx.ItemInstance) is not null)
        {
            return;
        }

        ReadSources(node, VisibleCommonTableExpressions(ctx), ctx.ItemInstance);
    }

    private static List<SqlCommonTableExpression> VisibleCommonTableExpressions(TSqlPreProcessContext ctx)
    {
        // Becomes the last CTE met among the parents before the first WITH clause in parent order;
        // the method returns at that first WITH.
        SqlCommonTableExpression? enclosingCte = null;
        foreach (var parent in ctx.GetParents())
        {
            if (parent is SqlCommonTableExpression commonTableExpression)
            {
                enclosingCte = commonTableExpression;
                continue;
            }

            if (parent is not SqlWithCte withCte)
            {
                continue;
            }

            var ctes = withCte.CTEs.OfType<SqlCommonTableExpression>().ToList();
            var currentIndex = ctes.FindIndex(candidate => ReferenceEquals(candidate, enclosingCte));
            // When the select lies inside one of this WITH's CTEs, only the CTEs declared before
            // it are visible; otherwise all are. Example: in WITH a AS (...), b AS (SELECT ...
            // FROM a), c AS (...), a select inside b sees only a.
            return currentIndex < 0 ? ctes : ctes.GetRange(0, currentIndex);
        }

        // No WITH among the parents means no CTE can be referenced.
        return [];
    }

    private static IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> ReadSources(
        SqlSelectBody body,
        List<SqlCommonTableExpression> ctes,
        Zenletia.Common.AST.IDecorable instance)
    {
        // Cache hit for bodies already visited or already resolved as inner queries.
        if (TSqlDecorations.GetPivotOutputSources(body, instance) is { } cachedSources)
        {
            return cachedSources;
        }

        // Aliases are matched ignoring case.
        var sources = new Dictionary<string, IReadOnlyDictionary<string, string>>(
            StringComparer.OrdinalIgnoreCase);
        if (body.FromClause?.Tables is { } tables)
        {
            foreach (var table in tables.OfType<SqlTableReference>())
            {
                AddSources(table, ctes, instance, sources);
            }
        }

        // Empty results share NoSources but are still stored, so a body with no pivot-derived
        // sources is not resolved again.
        var directSources = sources.Any()
            ? sources
            : NoSources;
        TSqlDecorations.SetPivotOutputSources(body, instance, directSources);
        return directSources;
    }

    private static void AddSources(
        SqlTableReference reference,
        List<SqlCommonTableExpression> ctes,
        Zenletia.Common.AST.IDecorable instance,
        Dictionary<string, IReadOnlyDictionary<string, string>> sources)
    {
        // Only the reference kinds below contribute; any other kind adds nothing.
        switch (reference)
        {
            case SqlPivotUnpivotTableReference { PivotUnpivot: var clause }:
                AddSource(sources, PivotAlias(clause), PivotColumns(clause));
                break;

            // Both sides of a join are searched; the right side only when present.
            case SqlJoinedTable joinedTable:
                AddSources(joinedTable.TableReference, ctes, instance, sources);
                if (joinedTable.Join?.TableReference2 is { HasValue: true } joinedReference)
                {
                    AddSources(joinedReference.Value, ctes, instance, sources);
                }

                break;

            case SqlParenthesizedJoinedTable parenthesized:
                AddSources(parenthesized.Element, ctes, instance, sources);
                break;

            case SqlDerivedTableFactor derived:
                AddSource(sources, derived.GetName(), DerivedTableColumns(derived, ctes, instance));
                break;

            // The source is keyed by its alias when one exists, but the CTE is looked up by the
            // table's own name.
            case SqlTableOrQueryFactor named:
                AddSource(sources, named.GetTableAlias() ?? named.GetName(), CommonTableExpressionColumns(named, ctes, instance));
                break;
        }
    }

    private static void AddSource(
        Dictionary<string, IReadOnlyDictionary<string, string>> sources,
        ISqlName? name,
        IReadOnlyDictionary<string, string> columns)
    {
        // Sources with no name or no known columns are dropped, so the map holds only sources that
        // add columns.
        if (name is null || !columns.Any())
        {
            return;
        }

        var key = CommonUtils.StripIdentifierDelimiters(name.GetName(NameFormat.Original));
        if (!string.IsNullOrEmpty(key))
        {
            // TryAdd keeps the first source when two aliases match after stripping delimiters and
            // ignoring case.
            sources.TryAdd(key, columns);
        }
    }

    /// <summary>
    /// Only a pivot written with an AS alias gets a name; without one, AddSource drops its columns.
    /// </summary>
    private static ISqlName? PivotAlias(SqlPivotUnpivotClause clause) => clause switch
    {
        _ when clause.AsDerivedTableName.HasValue => clause.AsDerivedTableName.Value.Name,
        _ => null
    };

    private static IReadOnlyDictionary<string, string> PivotColumns(SqlPivotUnpivotClause clause)
    {
        // Columns come only from a PIVOT (not UNPIVOT) without an explicit column list whose IN
        // clause is an item list rather than a subquery.
        if (clause is not SqlPivotOperation pivot
            || clause.DerivedColumnList.HasValue
            || pivot.For.InClause.ItemsOrSubquery is not { HasValue1: true } itemsOrSubquery)
        {
            return NoColumns;
        }

        var columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in itemsOrSubquery.Value1.Items)
        {
            if (item is not SqlPivotInItem inItem)
            {
                continue;
            }

            // Each bare-name item without AS gives one column, keyed and valued by its
            // delimiter-stripped name. Example: FOR m IN (Jan, Feb) yields Jan and Feb.
            if (inItem.Expr is not SqlExprName valueName || inItem.Aas.HasValue)
            {
                continue;
            }

            var column = CommonUtils.StripIdentifierDelimiters(valueName.GetName(NameFormat.Original));
            if (!string.IsNullOrEmpty(column))
            {
                columns.TryAdd(column, column);
            }
        }

        return columns;
    }

    private static IReadOnlyDictionary<string, string> DerivedTableColumns(
        SqlDerivedTableFactor derived,
        List<SqlCommonTableExpression> ctes,
        Zenletia.Common.AST.IDecorable instance)
    {
        // A column name list, or anything other than a plain SELECT subquery, yields no columns.
        if (derived.HasOptionType<SqlColumnNameList>()
            || derived.DerivedTable is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } body } })
        {
            return NoColumns;
        }

        // The derived table sees the same CTEs as its enclosing query.
        return ProjectedColumns(body, ctes, instance);
    }

    private static IReadOnlyDictionary<string, string> CommonTableExpressionColumns(
        SqlTableOrQueryFactor named,
        List<SqlCommonTableExpression> ctes,
        Zenletia.Common.AST.IDecorable instance)
    {
        var tableName = CommonUtils.StripIdentifierDelimiters(named.GetName()?.GetName(NameFormat.Original) ?? string.Empty);
        // The first CTE whose delimiter-stripped name matches, ignoring case, is used.
        var index = ctes.FindIndex(cte =>
            CommonUtils.StripIdentifierDelimiters(cte.QueryName.GetName(NameFormat.Original))
                .Equals(tableName, StringComparison.OrdinalIgnoreCase));
        if (index < 0)
        {
            return NoColumns;
        }

        var cte = ctes[index];
        if (cte.WithColumnNameList.HasValue || cte.Query is not SqlSelect { SelectBody: { } body })
        {
            return NoColumns;
        }

        // The CTE body sees only CTEs declared before it, so a reference to itself inside its own
        // body finds nothing and the recursion ends.
        return ProjectedColumns(body, ctes.GetRange(0, index), instance);
    }

    private static IReadOnlyDictionary<string, string> ProjectedColumns(
        SqlSelectBody body,
        List<SqlCommonTableExpression> ctes,
        Zenletia.Common.AST.IDecorable instance)
    {
        // Inner sources come from the cache or are computed and cached now.
        var sources = ReadSources(body, ctes, instance);
        if (!sources.Any())
        {
            return NoColumns;
        }

        var columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Only asterisks and bare column names are considered; any other select item adds nothing.
        foreach (var expression in body.Columns)
        {
            if (expression is ISqlSelectAllColumns all && all.HasAsterisk)
            {
                foreach (var column in ColumnsReadByAsterisk(all, sources))
                {
                    columns.TryAdd(column, column);
                }

                continue;
            }

            if (expression is not SqlExprName name)
            {
                continue;
            }

            // Names that TryResolve cannot map against the inner sources add nothing.
            if (TSqlPivotOutputColumns.TryResolve(name, sources, out var projected))
            {
                columns.TryAdd(projected, projected);
            }
        }

        return columns;
    }

    private static IEnumerable<string> ColumnsReadByAsterisk(
        ISqlSelectAllColumns all,
        IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> sources)
    {
        // An unqualified asterisk takes the columns of every source; a qualified one takes only
        // those of the named source, or none if that source is unknown.
        if (string.IsNullOrEmpty(all.ReferencedTable))
        {
            return sources.Values.SelectMany(columns => columns.Values);
        }

        return sources.TryGetValue(CommonUtils.StripIdentifierDelimiters(all.ReferencedTable), out var columns)
            ? columns.Values
            : [];
    }
}
