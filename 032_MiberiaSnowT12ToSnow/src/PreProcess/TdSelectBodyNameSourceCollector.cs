using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Captures the source-side name metadata of a Teradata SELECT body as typed node decorations.
/// </summary>
/// <remarks>
/// The own-FROM table set and the sorting column names are observed on the Teradata source tree, where the aliases are still intact. Names are compared case-insensitively.
/// </remarks>
public static class TdSelectBodyNameSourceCollector
{
    /// <summary>
    /// Collects and stores the own-FROM table names (one query level only: nested derived queries and subqueries belong to their own select bodies) and the sorting column names of a select body.
    /// Sorting column names have their double quotes trimmed. Does nothing for a collection that is empty.
    /// </summary>
    public static void Decorate(SqlSelectBody node, T12PreProcessContext ctx)
    {
        HashSet<string> ownFromTableNames = CollectOwnFromTableNames(node.FromClause);
        // Empty sets are not stored, so readers see a missing decoration rather than an empty one.
        if (ownFromTableNames.Count > 0)
        {
            TdDecorations.SetOwnFromTableNames(node, ctx.ItemInstance, ownFromTableNames);
        }

        HashSet<string> sortingColumnNames = CollectSortingColumnNames(node, ctx);
        if (sortingColumnNames.Count > 0)
        {
            TdDecorations.SetSortingColumnNames(node, ctx.ItemInstance, sortingColumnNames);
        }
    }

    // The ORDER BY clauses of the set queries that wrap the enclosing select, found by walking the parents from the first SELECT until a node that is neither a set query nor a set operation part.
    private static void CollectClauseSortingColumnNames(T12PreProcessContext context, List<SqlOrderBy> orderBys)
    {
        bool sawEnclosingSelect = false;
        foreach (Compound parent in context.GetParents())
        {
            // Parents before the first SELECT are skipped; from there, set queries contribute
            // their ORDER BY and set-operation parts are passed through.
            if (!sawEnclosingSelect && parent is not SqlSelect)
            {
                continue;
            }

            sawEnclosingSelect = true;
            if (parent is SqlSetQuery setQuery)
            {
                if (setQuery.OrderBy.HasValue)
                {
                    orderBys.Add(setQuery.OrderBy.Value);
                }
            }
            else if (parent is not SqlSetOperationPart)
            {
                // Any other parent ends the walk, so an ORDER BY of an outer, unrelated query is
                // never picked up.
                break;
            }
        }
    }

    // One query level only: nested select bodies (derived tables, subqueries) are collected, and decorated, from their own select-body nodes.
    private static HashSet<string> CollectOwnFromTableNames(SqlFromClause fromClause)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (fromClause?.Tables == null)
        {
            return names;
        }

        var stack = new Stack<Compound>();
        foreach (var fromElement in fromClause.Tables)
        {
            stack.Push(fromElement);
        }

        while (stack.Count > 0)
        {
            var node = stack.Pop();
            if (node is SqlTableOrQueryFactor table)
            {
                // Semantic format is used for the name; nodes with no name or an empty name are
                // skipped.
                string name = table.TableOrQuery?.GetName(NameFormat.Normalized);
                if (name is { Length: > 0 })
                {
                    names.Add(name);
                }
            }

            foreach (Compound child in node.Children())
            {
                // Subqueries and derived tables are not descended into, so their tables stay with
                // their own select bodies.
                if (child is SqlSubQuery || child is SqlDerivedTableFactor)
                {
                    continue;
                }

                stack.Push(child);
            }
        }

        return names;
    }

    private static HashSet<string> CollectSortingColumnNames(SqlSelectBody node, T12PreProcessContext ctx)
    {
        var orderBys = new List<SqlOrderBy>();
        foreach (SqlSelectBodyClause clause in node.SelectBodyClauses)
        {
            if (clause is SqlOrderBy orderBy)
            {
                orderBys.Add(orderBy);
            }
        }

        CollectClauseSortingColumnNames(ctx, orderBys);

        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var stack = new Stack<(Compound Node, Compound Parent)>();
        foreach (SqlOrderBy orderBy in orderBys)
        {
            stack.Push((orderBy, null));
        }

        while (stack.Count > 0)
        {
            var (current, parent) = stack.Pop();
            // Only single names not part of a qualified name count, so t.col adds neither t nor
            // col.
            if (current is SqlSingleNameExpr single && parent is not SqlQualifiedNameExpr)
            {
                // Trim removes quotes at both ends only: "Col" becomes Col, and quoted and
                // unquoted forms then compare equal, ignoring case.
                names.Add(single.Name.Text.Trim('"'));
            }

            foreach (Compound child in current.Children())
            {
                stack.Push((child, current));
            }
        }

        return names;
    }
}
