/*
 * Decides whether a SELECT body reads only from built-in sys-schema Availability Group monitoring
 * views, with at least one of them being dm_hadr_database_replica_states, and whether its shape
 * allows the whole query to be swapped for a constant result. IsHadrMonitorSelect flattens the
 * FROM clause into plain table factors, checks each one against the resolved symbol and the system
 * catalog mapper, and then runs the shape check. ProjectsOnlyScalarAggregates is public because
 * the shape check relies on it and the replacer reuses it to pick between its two rewrites. The
 * class keeps no state beyond the injected catalog mapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlHadrDatabaseReplicaStatesSelectMatcher))]
public class TSqlHadrDatabaseReplicaStatesSelectMatcher : ITSqlHadrDatabaseReplicaStatesSelectMatcher
{
    private const string SourceSchemaName = "sys";
    private const string DatabaseReplicaStatesViewName = "dm_hadr_database_replica_states";
    /// <summary>
    /// Any other sys view whose name starts with this prefix, or with the availability prefix
    /// below, may be joined alongside the replica-states view.
    /// </summary>
    private const string HadrDmvNamePrefix = "dm_hadr_";
    private const string AvailabilityViewNamePrefix = "availability_";
    /// <summary>
    /// A name needs at least schema and object segments before its schema can be read.
    /// </summary>
    private const int QualifiedNameMinimumSegmentCount = 2;
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlHadrDatabaseReplicaStatesSelectMatcher(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <summary>
    /// Returns false for a null body, for a FROM clause that is not made only of table factors and
    /// joins, or for any factor that is not an accepted monitoring view. For example,
    /// sys.dm_hadr_database_replica_states joined to sys.availability_replicas passes, and the
    /// shape check then decides the result.
    /// </summary>
    public bool IsHadrMonitorSelect(SqlSelectBody? selectBody, IAnsiSymbolResolver symbolResolver)
    {
        if (selectBody is null)
        {
            return false;
        }

        if (!TryCollectDirectTableFactors(selectBody.FromClause, out var directTableFactors))
        {
            return false;
        }

        var referencesHadrTable = false;
        foreach (var directTableFactor in directTableFactors)
        {
            if (!IsHadrMonitoringFactor(directTableFactor, symbolResolver, out var isReplicaStates))
            {
                return false;
            }

            // Once any factor is the replica-states view the flag stays set; a query over other
            // accepted views alone is never matched.
            referencesHadrTable = referencesHadrTable || isReplicaStates;
        }

        return referencesHadrTable && HasReproducibleSelectBodyShape(selectBody);
    }

    /// <summary>
    /// True only when there is no GROUP BY, at least one column, and every column with its alias
    /// removed is an aggregate. SELECT COUNT(*) AS n, MAX(x) passes. Adding GROUP BY or a plain
    /// column makes it fail.
    /// </summary>
    public bool ProjectsOnlyScalarAggregates(SqlSelectBody selectBody)
    {
        if (selectBody.GroupByClause is not null || selectBody.Columns.Count == 0)
        {
            return false;
        }

        foreach (var column in selectBody.Columns)
        {
            if (!IsAggregateExpression(column.UnwrapAlias()))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The checks run in order: star projections are rejected, then unexpected clause kinds, then
    /// HAVING without GROUP BY. Grouped queries are then accepted. Aggregate-only projections are
    /// accepted only without start options, and any other projection only if no aggregate appears
    /// anywhere inside it.
    /// </summary>
    private bool HasReproducibleSelectBodyShape(SqlSelectBody selectBody)
    {
        // The replacer builds one typed, aliased column per projected column, which a star
        // projection cannot provide.
        if (ProjectionContainsAsterisk(selectBody))
        {
            return false;
        }

        // Any clause type outside FROM, WHERE, GROUP BY, HAVING and ORDER BY rejects the select.
        foreach (var clause in selectBody.SelectBodyClauses)
        {
            if (clause is not (SqlFromClause or
                               SqlWhereClause or
                               SqlGroupBy or
                               SqlHavingClause or
                               SqlOrderBy))
            {
                return false;
            }
        }

        // Rewriting a HAVING-only SELECT into a constant row would lose its row filter.
        if (selectBody.HavingClause is not null && selectBody.GroupByClause is null)
        {
            return false;
        }

        // Grouped selects are accepted whatever they project; ProjectsOnlyScalarAggregates is
        // false for them, so the replacer gives them the empty-result rewrite.
        if (selectBody.GroupByClause is not null)
        {
            return true;
        }

        if (ProjectsOnlyScalarAggregates(selectBody))
        {
            // Start options such as TOP/PERCENT can change whether the aggregate produces a row.
            return selectBody.StartOptions.Count == 0;
        }

        // A mix such as SELECT name, COUNT(*), or an aggregate nested in an expression such as
        // COUNT(*) + 1, is rejected here.
        return !ProjectionReadsAnyAggregate(selectBody);
    }

    /// <summary>
    /// The list is always initialised. The result is false when there is no FROM clause, when any
    /// element is neither a table factor nor a join, or when nothing was collected.
    /// </summary>
    private static bool TryCollectDirectTableFactors(
        SqlFromClause? fromClause,
        out List<SqlTableOrQueryFactor> factors)
    {
        factors = [];
        if (fromClause is null)
        {
            return false;
        }

        foreach (var element in fromClause.Tables)
        {
            if (!TryCollectDirectTableFactors(element, factors))
            {
                return false;
            }
        }

        return factors.Count > 0;
    }

    /// <summary>
    /// Joins recurse into both sides, so nested joins add all their factors in order. A join with
    /// no second table reference fails the whole collection.
    /// </summary>
    private static bool TryCollectDirectTableFactors(
        SqlFromElement element,
        List<SqlTableOrQueryFactor> factors)
    {
        switch (element)
        {
            case SqlTableOrQueryFactor tableFactor:
                factors.Add(tableFactor);
                return true;
            case SqlJoinedTable joinedTable:
                return TryCollectDirectTableFactors(joinedTable.TableReference, factors) &&
                       joinedTable.Join.TableReference2.HasValue &&
                       TryCollectDirectTableFactors(joinedTable.Join.TableReference2.Value, factors);
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns whether the factor is an accepted monitoring view. The out flag is set only for an
    /// exact, case-insensitive match on the replica-states view, while prefix matches such as
    /// sys.availability_groups are only accepted.
    /// </summary>
    private bool IsHadrMonitoringFactor(
        SqlTableOrQueryFactor factor,
        IAnsiSymbolResolver symbolResolver,
        out bool isReplicaStates)
    {
        isReplicaStates = false;
        if (!TryGetBuiltinSysSymbol(factor, symbolResolver, out var symbol))
        {
            return false;
        }

        // Any Availability Group DMV is accepted; only the replica-states DMV marks the
        // select for replacement.
        isReplicaStates = DatabaseReplicaStatesViewName.Equals(symbol.ObjectName, StringComparison.OrdinalIgnoreCase);
        return isReplicaStates ||
               symbol.ObjectName.StartsWith(HadrDmvNamePrefix, StringComparison.OrdinalIgnoreCase) ||
               symbol.ObjectName.StartsWith(AvailabilityViewNamePrefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// All conditions must hold: sys is written in the name, the name is non-empty, the symbol
    /// resolves, the mapper reports it as built-in, and its own schema is sys. An unqualified
    /// dm_hadr_ name therefore fails.
    /// </summary>
    private bool TryGetBuiltinSysSymbol(
        SqlTableOrQueryFactor factor,
        IAnsiSymbolResolver symbolResolver,
        [NotNullWhen(true)] out IDdlSymbol? symbol)
    {
        symbol = null;
        if (!HasExplicitSysSchema(factor.TableOrQuery))
        {
            return false;
        }

        var symbolName = factor.TableOrQuery.GetName();
        if (string.IsNullOrEmpty(symbolName))
        {
            return false;
        }

        symbol = symbolResolver.GetSymbol<IDdlSymbol>(symbolName);
        return symbol is not null &&
               systemCatalogMapper.IsBuiltinViewOrTable(symbol) &&
               SourceSchemaName.Equals(symbol.SchemaName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reads the second-to-last segment, so [master].[sys].[dm_hadr_database_replica_states] also
    /// passes: it has three segments, and "[sys]" is stripped to "sys".
    /// </summary>
    private static bool HasExplicitSysSchema(ISqlName tableOrQuery)
    {
        var names = tableOrQuery.Names.ToList();
        if (names.Count < QualifiedNameMinimumSegmentCount)
        {
            return false;
        }

        // Compare the schema segment without its identifier delimiters.
        var schemaName = names[names.Count - 2].StripIdentifierDelimiters();
        return SourceSchemaName.Equals(schemaName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Any other expression kind, including a function whose name is not in the aggregate list, is
    /// not treated as an aggregate.
    /// </summary>
    private static bool IsAggregateExpression(SqlExpr expression)
    {
        switch (expression)
        {
            // A composite function counts as an aggregate only when it is ordered
            // WITHIN GROUP and carries a known aggregate name.
            case SqlCompositeFunction composite:
                return OnlyOrdersValuesWithinTheGroup(composite) &&
                       HasAggregateFunctionName(composite);
            // General set functions count as aggregates whatever their operation.
            case SqlGeneralSetFunction:
                return true;
            case SqlFunctionExpr function:
                return HasAggregateFunctionName(function);
            default:
                return false;
        }
    }

    /// <summary>
    /// True only when there is at least one post-function and every one is WITHIN GROUP. No
    /// post-functions, or any other kind, gives false.
    /// </summary>
    private static bool OnlyOrdersValuesWithinTheGroup(SqlCompositeFunction composite)
    {
        var hasGroupOrdering = false;
        foreach (var postFunction in composite.PostFunctions)
        {
            if (postFunction is not SqlWithinGroup)
            {
                return false;
            }

            hasGroupOrdering = true;
        }

        return hasGroupOrdering;
    }

    /// <summary>
    /// False when no name can be read directly from the function; otherwise the name must appear in
    /// TSqlAggregateFunctionNames.All.
    /// </summary>
    private static bool HasAggregateFunctionName(SqlFunctionExpr function)
    {
        return TSqlFunctionIdentity.TryGetDirectAsciiName(function, out var functionName) &&
               TSqlAggregateFunctionNames.All.Contains(functionName);
    }

    private static bool ProjectionContainsAsterisk(SqlSelectBody selectBody)
    {
        foreach (var column in selectBody.Columns)
        {
            if (column.UnwrapAlias() is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Walks every descendant of each column, so an aggregate buried inside an expression or cast
    /// is still found.
    /// </summary>
    private static bool ProjectionReadsAnyAggregate(SqlSelectBody selectBody)
    {
        foreach (var column in selectBody.Columns)
        {
            foreach (var descendant in column.DescendentCompounds())
            {
                if (descendant is SqlExpr expression && (IsAggregateExpression(expression) ||
                                                        OrdersValuesWithinAnUnclassifiedGroup(expression)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Treats WITHIN GROUP functions whose name is not a known aggregate as aggregates, so they
    /// still block the non-aggregate path in the shape check.
    /// </summary>
    private static bool OrdersValuesWithinAnUnclassifiedGroup(SqlExpr expression)
    {
        return expression is SqlCompositeFunction composite &&
               OnlyOrdersValuesWithinTheGroup(composite) &&
               !HasAggregateFunctionName(composite);
    }
}
