/*
 * Prepares a select list so that aliases read inside the same list, and in its sorting, can be
 * resolved. It builds a QueryColumnCollection that records which columns define a replaceable
 * alias and where each alias is read. It then reorders the alias-defining columns so that each one
 * comes before the columns that read it. ReplaceOutOfScopeAliasReferences passes this collection
 * to SelectStatementAliasReferenceUtils.ExecuteAliasReferenceReplacer. When aliases read each
 * other in a cycle and the original FROM names a table known neither as a CTE nor as a DDL symbol,
 * it can exclude those aliases and point ORDER BY keys naming them at a column that just renames
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Exported through MEF as IQueryColumnCollectionHelper, so callers get it from the composition
/// container instead of constructing it.
/// </summary>
[Export(typeof(IQueryColumnCollectionHelper))]
public class QueryColumnCollectionHelper : IQueryColumnCollectionHelper
{
    #region Public methods
    /// <summary>
    /// Excludes no alias and supplies an empty lazy set of FROM column names, so here an alias is
    /// replaceable on the symbol check alone.
    /// </summary>
    public QueryColumnCollection GetQueryColumnCollection(
        Sequence<SqlExpr, SqlComma> columnSequence,
        T12ToSnowReplacerContext ctx
    ) =>
        GetQueryColumnCollection(
            columnSequence,
            new HashSet<string>(StringComparer.OrdinalIgnoreCase),
            new Lazy<ISet<string>>(() => new HashSet<string>()),
            ctx
        );

    public SqlSelectBody ReplaceOutOfScopeAliasReferences(SqlSelectBody node, T12ToSnowReplacerContext ctx)
    {
        var fromClause = ctx.GetQueryContext().SourceFromClause;
        // Collected only when first read, which happens only for an alias that has already passed
        // the symbol check in IsReplaceableAliasColumn.
        var fromTableColumnNames = new Lazy<ISet<string>>(
            () => TdFromTableColumnNameCollector.Collect(fromClause, ctx)
        );
        QueryColumnCollection columns = GetQueryColumnCollection(
            node.Columns,
            new HashSet<string>(StringComparer.OrdinalIgnoreCase),
            fromTableColumnNames,
            ctx
        );

        if (!columns.HasSomeAliasDefinition())
        {
            // With nothing to replace, the node comes back unchanged and its sort keys are not
            // touched.
            return node;
        }

        // Cycle detection reads the collection built from node, but the FROM check and the sorting
        // names use the original node when the context holds one.
        var originalNode = (ctx.OriginalNode as SqlSelectBody) ?? node;
        var unconvertibleReadSites = GetAliasesOnReferenceCycle(columns);

        var sortKeyRenames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // All three must hold: some alias lies on a cycle, the FROM names a table with no known
        // definition, and the sort keys on cycle aliases can be renamed; the third check runs last
        // because it fills sortKeyRenames.
        if (unconvertibleReadSites.Count > 0
            && HasUndeclaredFromTable(originalNode, ctx)
            && TryGetSortKeyRenames(originalNode, node, unconvertibleReadSites, sortKeyRenames, ctx))
        {
            // The cycle aliases are now passed as excluded names, so their columns are built as
            // non-calculated and only the remaining aliases get replaced.
            columns = GetQueryColumnCollection(node.Columns, unconvertibleReadSites, fromTableColumnNames, ctx);

            if (!columns.HasSomeAliasDefinition())
            {
                // No replaceable alias is left, so rewriting the sort keys is the only change.
                return ReadSortKeysThroughTheirRename(node, sortKeyRenames, ctx);
            }
        }

        SqlSelectBody newNode = SelectStatementAliasReferenceUtils.ExecuteAliasReferenceReplacer(
            node,
            columns,
            ctx
        );
        // Applies whatever renames were recorded; with an empty map the replaced node is returned
        // as it is.
        return ReadSortKeysThroughTheirRename(newNode, sortKeyRenames, ctx);
    }
    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Gets the aliases whose chain of alias references leads back to themselves.
    /// </summary>
    private static HashSet<string> GetAliasesOnReferenceCycle(QueryColumnCollection columnCollection)
    {
        // Maps each calculated column's alias to the aliases its expression reads, skipping
        // aliases also read as qualified table columns; earlier columns sharing an alias were
        // already made non-calculated, so each key comes from the last such column.
        var referencedAliases = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (QueryColumn column in columnCollection.QueryColumnList)
        {
            if (column.IsCalculatedColumn && column.Alias.Length > 0
                && !columnCollection.FromTableColumnsReferences.Contains(column.Alias))
            {
                referencedAliases[column.Alias] = column.GetReferencedColumnAliasList();
            }
        }

        var cycleAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (string alias in referencedAliases.Keys)
        {
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Depth-first walk from each alias; for x reading y, y reading x and z reading x, x
            // and y each reach themselves, while z's walk reaches only x and y, so z is left out.
            var pendingReferences = new Stack<string>(referencedAliases[alias]);

            while (pendingReferences.Count > 0)
            {
                string reference = pendingReferences.Pop();

                if (reference.Equals(alias, StringComparison.OrdinalIgnoreCase))
                {
                    cycleAliases.Add(alias);
                    break;
                }

                // The visited set ends walks that loop through a cycle not containing the start
                // alias; a reference that is not a key is visited but has nothing to expand.
                if (visited.Add(reference) && referencedAliases.TryGetValue(reference, out var references))
                {
                    foreach (string referenced in references)
                    {
                        pendingReferences.Push(referenced);
                    }
                }
            }
        }

        return cycleAliases;
    }

    /// <summary>
    /// True as soon as one of the node's own FROM table names is neither a CTE of the context
    /// (compared case-insensitively) nor resolved to a DDL symbol; null names give false.
    /// </summary>
    private static bool HasUndeclaredFromTable(SqlSelectBody node, T12ToSnowReplacerContext ctx)
    {
        var fromTableNames = TdDecorations.GetOwnFromTableNames(node, ctx.ItemInstance);

        if (fromTableNames == null)
        {
            return false;
        }

        foreach (string tableName in fromTableNames)
        {
            if (!ctx.CtesNames.Contains(tableName, StringComparer.OrdinalIgnoreCase)
                && SymbolUtils.GetSymbol<IDdlSymbol>(ctx, tableName) == null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Records, for each sort key naming an alias on a reference cycle, the alias of the
    /// select list column that reads it alone. Fails when such a sort key can't be renamed
    /// or a cycle alias is read in any other way by the sorting.
    /// </summary>
    private static bool TryGetSortKeyRenames(
        SqlSelectBody originalNode,
        SqlSelectBody node,
        ISet<string> cycleAliases,
        Dictionary<string, string> sortKeyRenames,
        T12ToSnowReplacerContext ctx)
    {
        var sortingColumns = TdDecorations.GetSortingColumnNames(originalNode, ctx.ItemInstance);

        // Nothing is sorted by a cycle alias, so this succeeds with no renames.
        if (sortingColumns == null || !sortingColumns.Overlaps(cycleAliases))
        {
            return true;
        }

        SqlOrderBy? orderBy = node.OrderByClause;

        if (orderBy == null)
        {
            // The sorting reads a cycle alias but node has no ORDER BY that could be rewritten.
            return false;
        }

        foreach (SqlOrderByValue sortKey in orderBy.Columns)
        {
            // Only a bare, possibly quoted, name directly under a sort direction can be renamed.
            if (sortKey is SqlOrderDirection direction
                && direction.Expr is SqlSingleNameExpr name
                && cycleAliases.Contains(name.Name.Text.Trim(Constants.Snow.DoubleQuote)))
            {
                var nameText = name.Name.Text.Trim(Constants.Snow.DoubleQuote);

                if (!TryGetRenameAlias(node.Columns, nameText, out var renameAlias))
                {
                    return false;
                }

                sortKeyRenames[nameText] = renameAlias;
                continue;
            }

            // Any other sort key that reads a cycle alias unqualified, for example inside an
            // expression, can't be rewritten.
            if (ReadsAnyName(sortKey, cycleAliases))
            {
                return false;
            }
        }

        // Each cycle alias among the sorting names must have received a rename above; one read
        // only in some other form fails here.
        foreach (string sortedColumn in sortingColumns)
        {
            if (cycleAliases.Contains(sortedColumn) && !sortKeyRenames.ContainsKey(sortedColumn))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds the first select-list column of the form name AS other and returns other, but only if
    /// that alias occurs once in the list; for name x, the list x AS y, z AS y fails, while x AS y
    /// alone returns y.
    /// </summary>
    private static bool TryGetRenameAlias(Sequence<SqlExpr, SqlComma> columns, string nameText, out string renameAlias)
    {
        renameAlias = string.Empty;
        var aliasUsage = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        for (int i = 0; i < columns.Count; i++)
        {
            if (columns[i] is SqlExprAlias aliasedExpr && aliasedExpr.Alias.HasValue)
            {
                string alias = aliasedExpr.Alias.Value.Name.GetName().Trim(Constants.Snow.DoubleQuote);
                // Counts every alias in the list, not only the matching one, so that a duplicate
                // of the rename alias anywhere makes the rename ambiguous.
                aliasUsage[alias] = aliasUsage.GetValueOrDefault(alias) + 1;

                if (renameAlias.Length == 0
                    && aliasedExpr.Expr is SqlSingleNameExpr renameName
                    && renameName.Name.Text.Trim(Constants.Snow.DoubleQuote).Equals(
                        nameText,
                        StringComparison.OrdinalIgnoreCase
                    ))
                {
                    // Keeps the alias as written, quotes included, so the rewritten sort key uses
                    // the same quoting.
                    renameAlias = aliasedExpr.Alias.Value.Name.GetName();
                }
            }
        }

        return renameAlias.Length > 0 && aliasUsage[renameAlias.Trim(Constants.Snow.DoubleQuote)] == 1;
    }

    private static bool ReadsAnyName(SqlOrderByValue sortKey, ISet<string> names)
    {
        // Iterative depth-first walk that pairs each node with its parent, which the
        // qualified-name test below needs.
        var stack = new Stack<(Compound node, Compound? parent)>();
        stack.Push((sortKey, null));

        while (stack.Count > 0)
        {
            var (node, parent) = stack.Pop();

            // A name inside a qualified name refers to a table column, not an output alias.
            if (node is SqlSingleNameExpr nameExpr
                && parent is not SqlQualifiedNameExpr
                && names.Contains(nameExpr.Name.Text.Trim(Constants.Snow.DoubleQuote)))
            {
                return true;
            }

            foreach (Compound child in node.Children())
            {
                stack.Push((child, node));
            }
        }

        return false;
    }

    private static SqlSelectBody ReadSortKeysThroughTheirRename(
        SqlSelectBody node,
        Dictionary<string, string> sortKeyRenames,
        T12ToSnowReplacerContext ctx)
    {
        // Without renames or an ORDER BY there is nothing to rewrite.
        if (sortKeyRenames.Count == 0 || node.OrderByClause == null)
        {
            return node;
        }

        var sortKeys = new List<SqlOrderByValue>();

        foreach (SqlOrderByValue sortKey in node.OrderByClause.Columns)
        {
            if (sortKey is SqlOrderDirection direction
                && direction.Expr is SqlSingleNameExpr name
                && sortKeyRenames.TryGetValue(name.Name.Text.Trim(Constants.Snow.DoubleQuote), out string? renameAlias))
            {
                // Keeps the sort direction and the nulls ordering and swaps only the named
                // expression for the rename alias.
                sortKeys.Add(direction.Copy(
                    SqlEmit.Instance.SingleNameExpr(renameAlias),
                    direction.Direc,
                    direction.NullsDirec,
                    ctx));
            }
            else
            {
                sortKeys.Add(sortKey);
            }
        }

        var selectBodyClauses = new List<SqlSelectBodyClause>();

        // Rebuilds the clause list with the new ORDER BY and reuses all other clauses as they are.
        foreach (SqlSelectBodyClause clause in node.SelectBodyClauses)
        {
            if (clause is SqlOrderBy orderByClause)
            {
                selectBodyClauses.Add(orderByClause.Copy(
                    Sequence.Create<SqlOrderByValue, SqlComma>(sortKeys),
                    ctx));
            }
            else
            {
                selectBodyClauses.Add(clause);
            }
        }

        return node.Copy(null, null, selectBodyClauses.ToSeq(), ctx);
    }

    private static QueryColumn CreateQueryColumn(
        int index,
        SqlExpr column,
        ISet<string> columnNames,
        ref QueryColumnCollection columnCollection,
        ref Dictionary<string, int> foundAliasColumns,
        Lazy<ISet<string>> fromTableColumnNames,
        T12ToSnowReplacerContext ctx)
    {
        // A column defines a replaceable alias only if it carries an alias, that alias is not
        // excluded through columnNames, and it resolves neither to a real column symbol nor to a
        // FROM table column name; otherwise it is marked non-calculated.
        bool isAliasColumn = TryExtractAliasExpr(column, out SqlExpr aliasExpr, out string alias);
        QueryColumn queryColumn = new QueryColumn(index, column);

        if (isAliasColumn && !columnNames.Contains(alias)
            && IsReplaceableAliasColumn(alias, fromTableColumnNames, ctx))
        {
            queryColumn.IsLastColumnWithSameAlias = IsLastColumnWithSameAlias(
                alias, index, ref foundAliasColumns, ref columnCollection
            );

            queryColumn.Alias = alias;
            queryColumn.AliasExpr = aliasExpr;
            // A later column with the same alias overwrites this entry, so the mapping ends up
            // pointing at the last one.
            columnCollection.AliasToColumnIndexMapping[alias] = index;
        }
        else
        {
            queryColumn.IsCalculatedColumn = false;
        }

        return queryColumn;
    }

    private static Dictionary<string, QueryColumn> ExtractAliasColumns(
        ref LinkedList<QueryColumn> extractedColumnsLinked,
        QueryColumnCollection columnCollection)
    {
        var asClauseDictionary = new Dictionary<string, QueryColumn>(StringComparer.OrdinalIgnoreCase);

        LinkedListNode<QueryColumn>? columnLinked = extractedColumnsLinked.First;

        while (columnLinked != null)
        {
            LinkedListNode<QueryColumn> currentColumnLinked = columnLinked;
            // Moves to the next node before the current one may be removed, so the walk continues
            // after a removal.
            columnLinked = columnLinked.Next;
            var query = currentColumnLinked.Value;

            if (query.IsCalculatedColumn
                && !columnCollection.FromTableColumnsReferences.Contains(query.Alias))
            {
                // Add throws on a repeated key; it relies on IsLastColumnWithSameAlias having made
                // every earlier column with the same alias non-calculated.
                asClauseDictionary.Add(query.Alias, query);
                extractedColumnsLinked.Remove(currentColumnLinked);
            }
        }

        return asClauseDictionary;
    }

    private static bool IsLastColumnWithSameAlias(
        string alias,
        int index,
        ref Dictionary<string, int> foundAliasColumns,
        ref QueryColumnCollection columnCollection)
    {
        // For columns 0 AS x and 3 AS x, column 0 is demoted and column 3 gets true; an alias seen
        // only once gets false.
        if (foundAliasColumns.ContainsKey(alias))
        {
            columnCollection.QueryColumnList[foundAliasColumns[alias]].IsCalculatedColumn = false;
            columnCollection.QueryColumnList[foundAliasColumns[alias]].IsLastColumnWithSameAlias = false;
            foundAliasColumns[alias] = index;
            return true;
        }

        foundAliasColumns.Add(alias, index);
        return false;
    }

    /// <summary>
    /// Builds the FROM column names of the current query context itself, for callers that check a
    /// single name outside a collection build.
    /// </summary>
    public static bool IsReplaceableAliasColumn(string nameText, T12ToSnowReplacerContext ctx)
    {
        var fromClause = ctx.GetQueryContext().SourceFromClause;
        var fromTableColumnNames = new Lazy<ISet<string>>(
            () => TdFromTableColumnNameCollector.Collect(fromClause, ctx)
        );
        return IsReplaceableAliasColumn(nameText, fromTableColumnNames, ctx);
    }

    /// <summary>
    /// Short-circuit order: the FROM column set is collected only when the symbol check passes.
    /// </summary>
    private static bool IsReplaceableAliasColumn(
        string nameText,
        Lazy<ISet<string>> fromTableColumnNames,
        T12ToSnowReplacerContext ctx) =>
        IsReplaceableAliasSymbol(nameText, ctx)
        && !fromTableColumnNames.Value.Contains(nameText);

    private static bool IsReplaceableAliasSymbol(string nameText, T12ToSnowReplacerContext ctx)
    {
        var symbol = SymbolUtils.GetSymbol<IColumnSymbol>(ctx, nameText);

        // No symbol at all means no real column, so the name is replaceable; a resolved non-lazy
        // symbol is a real column, so it is not.
        if (symbol is not ILazySymbol lazySymbol)
        {
            return symbol == null;
        }

        // A lazy symbol outside any query symbol is treated as replaceable.
        if (lazySymbol.Parent is not IQuerySymbol parentSymbol)
        {
            return true;
        }

        // Replaceable when the symbol belongs to the query currently in scope: either the derived
        // table whose alias matches and whose symbol is the current one, or the unaliased main
        // query while no derived table is current.
        var parentSymbolIsMainScope = parentSymbol.Alias == null
            && ctx.GetQueryContext().CurrentDerivedTableAlias.Equals(string.Empty);

        return (parentSymbol.Alias != null
                && parentSymbol.Alias.Equals(
                    ctx.GetQueryContext().CurrentDerivedTableAlias,
                    StringComparison.OrdinalIgnoreCase
                )
                && lazySymbol.Parent.Equals(
                    SymbolUtils.GetCurrentQuerySymbol(ctx, ctx.GetQueryContext().CurrentDerivedTableAlias)
                ))
            || parentSymbolIsMainScope;
    }

    /// <summary>
    /// A name under a qualified name, such as t.x, reads a table column rather than an output
    /// alias.
    /// </summary>
    private static bool IsTableColumnReference(SearchState searchState) =>
        searchState.Parent is SqlQualifiedNameExpr;

    private static QueryColumnCollection SearcherAliasReferences(
        Sequence<SqlExpr, SqlComma> columnSequence,
        QueryColumnCollection columnCollection)
    {
        // Wraps the column list in a temporary select body so that one depth-first search covers
        // every expression of the list.
        var selectBody = SqlEmit.Instance.SelectBody(null, columnSequence, null);
        var context = new SearchState();
        var newColumnCollection = columnCollection;

        // Every single-name expression found updates newColumnCollection, which the lambda
        // captures and the method returns.
        var searcher = new Searcher<SearchState>()
        {
            Spec = RSpec<ReplaceState>.New(
                (SqlSingleNameExpr name, SearchState searchState) => VisitNodeAction(name, searchState, ref newColumnCollection)
            )
        };

        // Parent tracking must be on before Execute, because VisitNodeAction reads the parents of
        // each name.
        context.EnableParentTracking();
        searcher.Execute<SqlSelectBody>(selectBody, Zenletia.Common.Visitor.Traversal.DepthFirst, context);

        return newColumnCollection;
    }

    /// <summary>
    /// On success, name has its double quotes trimmed and aliasExpr is the inner expression;
    /// otherwise name is empty and aliasExpr is the whole column.
    /// </summary>
    private static bool TryExtractAliasExpr(SqlExpr expr, out SqlExpr aliasExpr, out string name)
    {
        name = string.Empty;
        aliasExpr = expr;

        if (expr is SqlExprAlias exprAlias && exprAlias.Alias.HasValue)
        {
            name = exprAlias.Alias.Value.Name.GetName().Trim(Constants.Snow.DoubleQuote);
            aliasExpr = exprAlias.Expr;
            return true;
        }

        return false;
    }

    private static void VisitNodeAction(
        SqlSingleNameExpr name,
        SearchState searchState,
        ref QueryColumnCollection columnCollection)
    {
        var nameText = name.Name.Text;
        // The reserved keyword check runs on the text before the quotes are trimmed.
        bool isReservedKeyword = SnowflakeReservedKeywords.Instance.IsReservedKeyword(nameText);
        nameText = nameText.Trim(Constants.Snow.DoubleQuote);

        // Ignores names that define no replaceable alias and names that are reserved keywords.
        if (!columnCollection.AliasToColumnIndexMapping.ContainsKey(nameText) || isReservedKeyword)
        {
            return;
        }

        if (!IsTableColumnReference(searchState))
        {
            var parents = searchState.GetParents();
            // A name with a single parent is recorded as itself; otherwise the entry second from
            // the end of the parent list is recorded as the expression that reads the alias.
            SqlExpr columnDefinition = parents.Count == 1 ? name : (SqlExpr)parents[parents.Count - 2];
            columnCollection.AddColumnAliasReference(nameText, columnDefinition);
            return;
        }

        // A qualified read is recorded once as a FROM column reference; such aliases are left out
        // of cycle detection and of the reordering.
        if (!columnCollection.FromTableColumnsReferences.Contains(nameText))
        {
            columnCollection.FromTableColumnsReferences.Add(nameText);
        }
    }

    private QueryColumnCollection GetQueryColumnCollection(
        Sequence<SqlExpr, SqlComma> columnSequence,
        ISet<string> columnNames,
        Lazy<ISet<string>> fromTableColumnNames,
        T12ToSnowReplacerContext ctx)
    {
        var columnCollection = new QueryColumnCollection();
        var foundAliasColumns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        // Each column is mapped to its position and built in list order, so the duplicate-alias
        // tracking sees earlier columns first.
        for (int i = 0; i < columnSequence.Count; i++)
        {
            columnCollection.QueryColumnExprToIndexMapping.Add(columnSequence[i], i);
            var queryColumn = CreateQueryColumn(
                i,
                columnSequence[i],
                columnNames,
                ref columnCollection,
                ref foundAliasColumns,
                fromTableColumnNames,
                ctx
            );
            columnCollection.QueryColumnList.Add(queryColumn);
        }

        // Reads and reordering are needed only when at least one column defines a replaceable
        // alias.
        if (columnCollection.HasSomeAliasDefinition())
        {
            columnCollection = SearcherAliasReferences(columnSequence, columnCollection);
            SortAliasReferencesByItsTopologicalOrder(ref columnCollection);
        }

        return columnCollection;
    }

    private void AddBeforeAliasColumns(
        ref LinkedListNode<QueryColumn> columnNode,
        ref Dictionary<string, QueryColumn> asClauseDictionary,
        ref HashSet<string> aliasPathValues)
    {
        // Places each pending alias that this kept column reads, together with that alias's own
        // dependencies, before the column.
        var aliasColumueValues = columnNode.Value.GetReferencedColumnAliasList();

        foreach (var nameToken in aliasColumueValues)
        {
            if (asClauseDictionary.ContainsKey(nameToken))
            {
                var columnData = asClauseDictionary[nameToken];
                asClauseDictionary.Remove(nameToken);
                aliasPathValues.Add(nameToken);
                // The alias stays on the path during the recursion, so a read that leads back to
                // it is seen as recursive.
                AddBeforeAliasColumns(ref columnNode, ref asClauseDictionary, columnData, ref aliasPathValues);
                aliasPathValues.Remove(nameToken);
            }
        }
    }

    private void AddBeforeAliasColumns(
        ref LinkedListNode<QueryColumn> columnNode,
        ref Dictionary<string, QueryColumn> asClauseDictionary,
        QueryColumn columnData,
        ref HashSet<string> aliasPathValues)
    {
        // Places the dependencies of columnData before it, since each inserted column goes
        // immediately before columnNode and so stays behind the ones inserted earlier.
        var aliasColumueValues = columnData.GetReferencedColumnAliasList();

        foreach (var nameToken in aliasColumueValues)
        {
            if (asClauseDictionary.ContainsKey(nameToken))
            {
                var columnDataForNameToken = asClauseDictionary[nameToken];
                asClauseDictionary.Remove(nameToken);
                aliasPathValues.Add(nameToken);
                AddBeforeAliasColumns(
                    ref columnNode,
                    ref asClauseDictionary,
                    columnDataForNameToken,
                    ref aliasPathValues
                );
                aliasPathValues.Remove(nameToken);
            }
            else if (aliasPathValues.Contains(nameToken))
            {
                // The read alias is already on the current path, meaning a reference cycle; it is
                // marked as recursively defined instead of being placed again.
                columnData.SetColumnAliasNameRecursiveDefinedState(nameToken);
            }
        }

        // For c0 reading x, with x = y + 1 and y = 2, y is inserted first and then x, giving y, x,
        // c0.
        columnNode.List?.AddBefore(columnNode, columnData);
    }

    private void AddLastAliasColumns(
        ref LinkedList<QueryColumn> linkedList,
        ref Dictionary<string, QueryColumn> asClauseDictionary,
        ref HashSet<string> aliasPathValues)
    {
        var keys = asClauseDictionary.Keys;

        foreach (var aliasName in keys)
        {
            // Aliases already placed by an earlier recursion were removed from the map and are
            // skipped.
            if (asClauseDictionary.ContainsKey(aliasName))
            {
                var columnData = asClauseDictionary[aliasName];
                asClauseDictionary.Remove(aliasName);
                aliasPathValues.Add(aliasName);
                AddLastAliasColumns(ref linkedList, ref asClauseDictionary, columnData, ref aliasPathValues);
                aliasPathValues.Remove(aliasName);
            }
        }
    }

    private void AddLastAliasColumns(
        ref LinkedList<QueryColumn> linkedList,
        ref Dictionary<string, QueryColumn> asClauseDictionary,
        QueryColumn columnData,
        ref HashSet<string> aliasPathValues)
    {
        var aliasColumueValues = columnData.GetReferencedColumnAliasList();

        foreach (var nameToken in aliasColumueValues)
        {
            if (asClauseDictionary.ContainsKey(nameToken))
            {
                var columnDataForNameToken = asClauseDictionary[nameToken];
                asClauseDictionary.Remove(nameToken);
                aliasPathValues.Add(nameToken);
                AddLastAliasColumns(
                    ref linkedList,
                    ref asClauseDictionary,
                    columnDataForNameToken,
                    ref aliasPathValues
                );
                aliasPathValues.Remove(nameToken);
            }
            else if (aliasPathValues.Contains(nameToken))
            {
                columnData.SetColumnAliasNameRecursiveDefinedState(nameToken);
            }
        }

        // Appended only after its dependencies, so an alias no kept column reads still follows the
        // aliases it reads.
        linkedList.AddLast(columnData);
    }

    private void InsertCalculatedColumnsBeforeItsReferences(
        Dictionary<string, QueryColumn> asClauseDictionary,
        ref LinkedList<QueryColumn> queryColumnLinked)
    {
        // The path set is shared by all walks, but each walk removes what it added, so it holds
        // only the aliases of the current chain.
        var aliasPathValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // New columns are inserted before the current node, so the forward walk never visits them
        // again.
        for (var columnLinked = queryColumnLinked.First; columnLinked != null; columnLinked = columnLinked.Next)
        {
            AddBeforeAliasColumns(ref columnLinked, ref asClauseDictionary, ref aliasPathValues);
        }

        if (asClauseDictionary.Count == 0)
        {
            return;
        }

        // Aliases that no kept column reads are appended at the end, still in dependency order.
        AddLastAliasColumns(ref queryColumnLinked, ref asClauseDictionary, ref aliasPathValues);
    }

    /// <summary>
    /// Takes the calculated columns out of the list, puts each back before the first column that
    /// needs it, and writes the new order back into the collection.
    /// </summary>
    private void SortAliasReferencesByItsTopologicalOrder(ref QueryColumnCollection columnCollection)
    {
        var columnCollectionLinked = new LinkedList<QueryColumn>(columnCollection.QueryColumnList);
        var asClauseDictionary = ExtractAliasColumns(ref columnCollectionLinked, columnCollection);
        InsertCalculatedColumnsBeforeItsReferences(asClauseDictionary, ref columnCollectionLinked);
        columnCollection.UpdateCollectionValues(columnCollectionLinked);
    }
    #endregion Private methods
}
