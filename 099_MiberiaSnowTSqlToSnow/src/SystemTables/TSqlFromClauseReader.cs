using System;
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Walks the FROM clause of a T-SQL statement on its natural AST, shared
/// by the system-catalog body substitution ctx and the embedded catalog-
/// symbol join rewriter.
/// </summary>
public static class TSqlFromClauseReader
{
    /// <summary>
    /// Classifies every factor in the list by its alias within the scope,
    /// dropping every alias that more than one factor claims, the name being
    /// too weak to classify on.
    /// </summary>
    /// <param name="factors">The table- or query-source of each FROM item in the current scope.</param>
    /// <param name="classify">Resolves a factor to the classification it contributes, or its absence.</param>
    public static Dictionary<string, (TCatalog Catalog, SqlTableOrQueryFactor Source)> GetCatalogsByAlias<TCatalog>(
        List<SqlTableOrQueryFactor> factors,
        Func<SqlTableOrQueryFactor, TCatalog> classify)
    {
        // Aliases match case-insensitively, so "T" and "t" count as one alias and a clash between
        // them drops both.
        var catalogsByAlias = new Dictionary<string, (TCatalog Catalog, SqlTableOrQueryFactor Source)>(StringComparer.OrdinalIgnoreCase);
        // Conflicts are gathered first and removed after the loop, so a third factor with the same
        // alias cannot re-add an alias already removed.
        var conflictedAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (SqlTableOrQueryFactor factor in factors)
        {
            string alias = CommonUtils.StripIdentifierDelimiters(
                factor.GetTableAlias()?.GetName() ?? string.Empty);
            // An unaliased factor cannot be looked up by alias, so it contributes nothing.
            if (string.IsNullOrEmpty(alias))
            {
                continue;
            }

            // An alias that two factors in one scope share keeps no classification.
            if (!catalogsByAlias.TryAdd(alias, (classify(factor), factor)))
            {
                conflictedAliases.Add(alias);
            }
        }

        // Removal waits until every factor has been seen; removing inside the loop would let a
        // later factor with the same alias win.
        foreach (string conflictedAlias in conflictedAliases)
        {
            catalogsByAlias.Remove(conflictedAlias);
        }

        return catalogsByAlias;
    }

    /// <summary>
    /// Reports whether the factor names a builtin view or table the
    /// assessment configuration maps somewhere, and the object it names.
    /// </summary>
    /// <param name="factor">The factor to classify.</param>
    /// <param name="ctx">The ctx resolving the factor's name against the schema tables.</param>
    /// <param name="systemCatalogMapper">The configuration's builtin view and table mapping.</param>
    /// <param name="symbol">Receives the mapped catalog target when it qualifies.</param>
    public static bool TryGetBuiltinCatalog(
        SqlTableOrQueryFactor factor,
        TSqlPreProcessContext ctx,
        ISystemCatalogMapper systemCatalogMapper,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out IDdlSymbol? symbol)
    {
        symbol = null;
        // The full multi-part rendering is resolved, so a schema-qualified name reaches the
        // resolver with its qualifier.
        string? factorName = factor.GetName()?.GetName(NameFormat.Full);
        if (string.IsNullOrEmpty(factorName))
        {
            return false;
        }

        IDdlSymbol? catalog = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factorName);

        // A name the resolver cannot find, or one that resolves to an object the mapping does not
        // cover, is not a builtin catalog.
        if (catalog is null || !systemCatalogMapper.IsBuiltinViewOrTable(catalog))
        {
            return false;
        }

        symbol = catalog;
        return true;
    }

    /// <summary>
    /// Reports whether the builtin catalog symbol is already rerouted to
    /// the target view and name, the substitution a prior pass left.
    /// </summary>
    /// <param name="symbol">The catalog symbol to consult the mapping for.</param>
    /// <param name="systemCatalogMapper">The configuration's builtin view and table mapping.</param>
    /// <param name="catalogKey">The expected object in schema-dot-object form.</param>
    /// <param name="targetView">The expected substituted view name.</param>
    public static bool IsReroutedTo(
        IDdlSymbol symbol,
        ISystemCatalogMapper systemCatalogMapper,
        string catalogKey,
        string targetView)
    {
        // All three must hold: a mapping exists, the symbol's schema-dot-object equals the key,
        // and its target equals the view; each comparison ignores case.
        return systemCatalogMapper.TryGetMapping(symbol, out ISystemCatalogMapper.ObjectMapping? mapping)
            && mapping is not null
            && $"{symbol.SchemaName}.{symbol.ObjectName}".Equals(catalogKey, StringComparison.OrdinalIgnoreCase)
            && mapping.TargetObject.Equals(targetView, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Walks one FROM subtree and collects its factors and joins, looking
    /// through parentheses and skipping any empty join arm.
    /// </summary>
    /// <param name="reference">The subtree's root reference.</param>
    /// <param name="factors">Receives every factor, in written order.</param>
    /// <param name="joins">Receives every join, the outer before the inner.</param>
    public static void CollectFromItems(SqlTableReference reference, List<SqlTableOrQueryFactor> factors, List<SqlJoinedTable> joins)
    {
        switch (reference)
        {
            case SqlTableOrQueryFactor factor:
                factors.Add(factor);
                break;
            // Parentheses add no factor or join of their own, so the walk passes through to the
            // element.
            case SqlParenthesizedJoinedTable parenthesized:
                CollectFromItems(parenthesized.Element, factors, joins);
                break;
            case SqlJoinedTable joined:
                // The join is recorded before its arms are walked, so an outer join comes before
                // any join nested inside it.
                joins.Add(joined);
                CollectFromItems(joined.TableReference, factors, joins);
                // A join without a second arm adds only its first arm's factors.
                if (joined.Join.TableReference2.HasValue)
                {
                    CollectFromItems(joined.Join.TableReference2.Value, factors, joins);
                }

                break;
        }
    }

    /// <summary>
    /// Returns the ON condition of an item's qualified join, or reports the
    /// join as having none to read.
    /// </summary>
    /// <param name="joined">The item whose join to read.</param>
    /// <param name="condition">Receives the ON condition when one is present.</param>
    public static bool TryGetOnCondition(SqlJoinedTable joined, out SqlExpr? condition)
    {
        condition = null;
        // Natural joins, partitioned joins and USING joins have no ON condition to rewrite, so
        // they are reported as having none.
        if (joined.Join is SqlNaturalQualifiedJoin join
            && !join.Natural.HasValue
            && !join.PartitionBy.HasValue
            && !join.PartitionBy2.HasValue
            && join.Specification.HasValue
            && join.TableReference2.HasValue
            && join.Specification.Value is SqlOnCondition onCondition)
        {
            condition = onCondition.Condition;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Yields every equality among the conjuncts of a condition, read through
    /// the wrapping parentheses.
    /// </summary>
    /// <param name="condition">The condition to read.</param>
    public static IEnumerable<SqlEql> Conjuncts(SqlExpr condition)
    {
        SqlExpr current = condition;
        // Only AND is followed; an OR or NOT stops the walk, so equalities under them are never
        // yielded.
        if (current is SqlAnd conjunction)
        {
            foreach (SqlEql conjunct in Conjuncts(conjunction.Left))
            {
                yield return conjunct;
            }

            foreach (SqlEql conjunct in Conjuncts(conjunction.Right))
            {
                yield return conjunct;
            }

            yield break;
        }

        if (current is SqlParenthesizedExpr parenthesized)
        {
            // Only the first expression of a parenthesized list is read.
            foreach (SqlEql conjunct in Conjuncts(parenthesized.Expr.First))
            {
                yield return conjunct;
            }

            yield break;
        }

        if (current is SqlParenthesizedBooleanValueExpression parenthesizedBoolean)
        {
            foreach (SqlEql conjunct in Conjuncts(parenthesizedBoolean.BooleanValueExpression))
            {
                yield return conjunct;
            }

            yield break;
        }

        // Any leaf other than an equality yields nothing, so a condition with no equality gives an
        // empty sequence.
        if (current is SqlEql comparison)
        {
            yield return comparison;
        }
    }
}
