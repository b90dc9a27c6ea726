/*
 * Decides whether a function call reads a column produced by an XML nodes shred that a query names
 * by alias. It walks the enclosing parents and inspects each scope, meaning a select body or DML
 * statement. RecordFactor stores shred factors as decorations on a scope, and DeclaresColumn later
 * matches a receiver name against those decorations. When a scope has no decorations, it matches
 * against factors collected from that scope's FROM clauses instead. Both caches are weak tables
 * keyed by node or key factory, so their entries do not keep those objects alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

public static class TSqlXmlNodesAliasScope
{
    /// <summary>
    /// Fallback factors per scope are computed once per scope node and then reused. Decorations
    /// still win, because GetFactors checks them first.
    /// </summary>
    private static readonly ConditionalWeakTable<Compound, Lazy<IReadOnlyList<TSqlXmlNodesShredFactor>>> FactorsByScope = new();
    private static readonly ConditionalWeakTable<SqlSymbolKeyFactory, IdentifierNameComparer> ComparersByKeyFactory = new();

    public static bool IsNodesAliasColumnRead(
        SqlFunctionExpr node,
        ArrayList<Compound>.Array parents,
        SqlSymbolKeyFactory? keyFactory,
        Zenletia.Common.AST.IDecorable instance)
    {
        // A call already decorated as an alias column read needs no scope walk.
        if (TSqlXmlShredDecorations.IsXmlNodesAliasColumnRead(node, instance))
        {
            return true;
        }

        // Without a qualified name there is no receiver to resolve; the Left part is the candidate
        // column reference.
        if (node.Name is not TSqlQualifiedNameExpr receiver)
        {
            return false;
        }

        return DeclaresColumn(receiver.Left, parents, keyFactory, instance);
    }

    public static bool DeclaresColumn(
        SqlExpr receiver,
        ArrayList<Compound>.Array parents,
        SqlSymbolKeyFactory? keyFactory,
        Zenletia.Common.AST.IDecorable instance)
    {
        var comparer = ComparersByKeyFactory.GetValue(
            keyFactory!,
            static factory => new IdentifierNameComparer(factory));

        // A bare name may match a shred column in any enclosing scope. Receivers of any other
        // shape, such as three-part names, are never treated as shred columns.
        return receiver switch
        {
            // Two-part receiver t.col: resolve the alias qualifier and tie it
            // back to the same decorated shred.
            TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr rowsetName, Right: TSqlSingleNameExpr columnName }
                => DeclaresQualifiedColumn(rowsetName.GetName(), columnName.GetName(), parents, comparer, instance),
            TSqlSingleNameExpr columnName
                => DeclaresUnqualifiedColumn(columnName.GetName(), parents, comparer, instance),
            _ => false
        };
    }

    public static void RecordFactor(
        SqlTableFactor factor,
        ArrayList<Compound>.Array parents,
        Zenletia.Common.AST.IDecorable instance)
    {
        var shred = TSqlXmlNodesShredFactor.TryRead(factor);
        if (shred?.CorrelationName is not { Length: > 0 })
        {
            return;
        }

        // Only the first scope in parents is considered. The method returns there whether or not
        // it recorded the factor, so outer scopes never receive it.
        foreach (var parent in parents)
        {
            if (!IsScope(parent))
            {
                continue;
            }

            // Attribute the factor to the nearest scope only when it lies within
            // one of that scope's FROM clauses.
            if (GetFromClauses(parent).Any(clause => IsAmong(clause, parents)))
            {
                TSqlXmlShredDecorations.AddXmlNodesAliasFactor(parent, instance, shred);
            }

            return;
        }
    }

    private static bool DeclaresQualifiedColumn(
        string qualifier,
        string column,
        ArrayList<Compound>.Array parents,
        IdentifierNameComparer comparer,
        Zenletia.Common.AST.IDecorable instance)
    {
        foreach (var parent in parents)
        {
            // The first scope exposing the qualifier decides alone. For example, if an inner scope
            // exposes t as an ordinary table while an outer scope has shred t, the result is false
            // without looking further out.
            if (IsScope(parent) && parent.GetExposedNames(comparer).Contains(qualifier))
            {
                return GetFactors(parent, instance).Any(factor =>
                    comparer.Equals(factor.CorrelationName, qualifier) &&
                    comparer.Equals(factor.ColumnName, column));
            }
        }

        return false;
    }

    private static bool DeclaresUnqualifiedColumn(
        string column,
        ArrayList<Compound>.Array parents,
        IdentifierNameComparer comparer,
        Zenletia.Common.AST.IDecorable instance)
    {
        foreach (var parent in parents)
        {
            // With no qualifier, a matching column name on any scope's factors is enough.
            if (IsScope(parent) && GetFactors(parent, instance)
                    .Any(factor => comparer.Equals(factor.ColumnName, column)))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsAmong(ICompound clause, ArrayList<Compound>.Array parents)
    {
        foreach (var parent in parents)
        {
            if (ReferenceEquals(parent, clause))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsScope(Compound node) =>
        node is SqlSelectBody or SqlDataManipulationLanguage;

    private static IReadOnlyList<TSqlXmlNodesShredFactor> GetFactors(
        Compound scope,
        Zenletia.Common.AST.IDecorable instance)
    {
        // Decorations from RecordFactor take precedence; an empty list means none were recorded,
        // not that the scope has no shreds.
        var announced = TSqlXmlShredDecorations.GetXmlNodesAliasFactors(scope, instance);
        if (announced.Count > 0)
        {
            return announced;
        }

        // The Lazy wrapper defers the FROM-clause scan until a scope without decorations is first
        // queried.
        return FactorsByScope.GetValue(
                scope,
                static key => new Lazy<IReadOnlyList<TSqlXmlNodesShredFactor>>(() => CollectFactors(key)))
            .Value;
    }

    /// <summary>
    /// Walks each FROM clause subtree depth-first and keeps shred factors with a non-empty
    /// correlation name, the same filter RecordFactor applies.
    /// </summary>
    private static IReadOnlyList<TSqlXmlNodesShredFactor> CollectFactors(Compound scope)
    {
        var factors = new List<TSqlXmlNodesShredFactor>();
        var stack = new Stack<ICompound>();
        foreach (var clause in GetFromClauses(scope))
        {
            stack.Push(clause);
        }

        while (stack.TryPop(out var current))
        {
            if (current is SqlTableFactor tableFactor)
            {
                var shred = TSqlXmlNodesShredFactor.TryRead(tableFactor);
                if (shred?.CorrelationName is { Length: > 0 })
                {
                    factors.Add(shred);
                }
            }

            foreach (var child in current.Children())
            {
                // Nested select bodies are skipped because their factors belong to their own
                // scope.
                if (child is not null && child is not SqlSelectBody)
                {
                    stack.Push(child);
                }
            }
        }

        return factors;
    }

    /// <summary>
    /// The names a scope's FROM clauses expose (a factor's correlation name, else its table's last name part);
    /// nested select bodies expose theirs in their own scope.
    /// </summary>
    private static HashSet<string> GetExposedNames(this Compound scope, IdentifierNameComparer comparer)
    {
        // The comparer makes the qualifier lookup in DeclaresQualifiedColumn use the key factory's
        // identifier comparison.
        var names = new HashSet<string>(comparer);
        var stack = new Stack<ICompound>(GetFromClauses(scope));
        while (stack.TryPop(out var current))
        {
            if (current is SqlTableReference factor && Utils.TSqlValuesStarColumnExpander.ExposedName(factor) is { } name)
            {
                names.Add(name);
            }

            foreach (var child in current.Children())
            {
                if (child is not null && child is not SqlSelectBody)
                {
                    stack.Push(child);
                }
            }
        }

        return names;
    }

    private static IEnumerable<ICompound> GetFromClauses(Compound scope)
    {
        // A select body has one FROM clause, an UPDATE has one per FROM option, and a DELETE has
        // the one GetFromClause returns; other statements have none.
        IEnumerable<SqlFromClause?> clauses = scope switch
        {
            SqlSelectBody select => new SqlFromClause?[] { select.FromClause },
            SqlUpdateStatement update => update.UpdateOptions.OfType<SqlUpdateFromOption>().Select(option => option.FromClause),
            SqlDelete delete => new SqlFromClause?[] { delete.GetFromClause() },
            _ => Array.Empty<SqlFromClause?>()
        };

        // OfType drops the null entries, such as a select without FROM.
        return clauses.OfType<ICompound>();
    }
}
