/*
 * Records which base tables are row sources for a SQL region, so a later check can tell whether a
 * name is a column of one of them. CollectRowSourceTableNames gathers delimiter-stripped,
 * case-insensitive names from table references and update targets, without entering nested SELECT
 * bodies. MarkRowSourceColumnReferencePositions attaches that set as a decoration on every name in
 * a region. IsRowSourceColumnReference reads the decoration back and resolves the name's owning
 * table, so marking has to run before querying.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    public static class TdSqlNameResolution
    {
        public static bool IsRowSourceColumnReference(
            ISqlName node,
            IAnsiSymbolResolver resolver,
            IDecorable instance)
        {
            var rowSourceTableNames = TdDecorations.GetDecorationRowSourceTableNames(node, instance);
            if (rowSourceTableNames == null)
                return false;

            var symbolKey = Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(
                node.GetName(NameFormat.Full));
            var symbol = resolver.GetSymbol(symbolKey);
            // True only when the name resolves to a column whose parent is a DDL symbol. That
            // parent's delimiter-stripped name must also be in the set decorated on this node.
            return symbol is IColumnSymbol column
                   && column.Parent is IDdlSymbol owningTable
                   && rowSourceTableNames.Contains(
                       CommonUtils.StripIdentifierDelimiters(((ISqlSymbol)owningTable).Name ?? string.Empty));
        }

        public static HashSet<string> CollectRowSourceTableNames(params Compound[] regions)
        {
            var names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            if (regions == null)
                return names;

            foreach (var region in regions)
            {
                if (region == null)
                    continue;

                // A region that is itself a name is added directly, without walking its children.
                if (region is ISqlName tableName)
                {
                    AddTableName(names, tableName);
                    continue;
                }

                // Child SELECT bodies are never entered, so subquery tables are not collected.
                // Nodes that are neither table references nor update targets yield null and are
                // skipped in AddTableName.
                foreach (var descendant in DescendantsOfOwnQuery(region))
                    AddTableName(names, GetReferencedTableName(descendant));
            }

            return names;
        }

        public static void MarkRowSourceColumnReferencePositions(
            Compound region,
            HashSet<string> rowSourceTables,
            IDecorable instance)
        {
            if (region == null || instance == null || rowSourceTables == null || rowSourceTables.Count == 0)
                return;

            // An empty or missing set marks nothing, so earlier decorations stay as they were.
            MarkNames(DescendantsResolvingAgainstRowSource(region), rowSourceTables, instance);
        }

        private static void MarkNames(
            IEnumerable<Compound> descendants,
            HashSet<string> rowSourceTables,
            IDecorable instance)
        {
            foreach (var descendant in descendants)
            {
                if (descendant is not ISqlName)
                    continue;

                var existing = TdDecorations.GetDecorationRowSourceTableNames(descendant, instance);
                if (existing == null)
                {
                    // Every undecorated name receives the same set instance, which is why a merge
                    // below builds a new set rather than changing the stored one.
                    TdDecorations.SetDecorationRowSourceTableNames(descendant, instance, rowSourceTables);
                    continue;
                }

                // Nothing changes when the existing set already covers the new tables. Otherwise
                // the union goes into a fresh case-insensitive copy, e.g. {a} plus {b} stores {a,
                // b}.
                if (existing.IsSupersetOf(rowSourceTables))
                    continue;

                var merged = new HashSet<string>(existing, System.StringComparer.OrdinalIgnoreCase);
                merged.UnionWith(rowSourceTables);
                TdDecorations.SetDecorationRowSourceTableNames(descendant, instance, merged);
            }
        }

        /// <summary>
        /// Enters every child except a SELECT body found beneath a FROM clause. Names in WHERE or
        /// select-list subqueries get marked, but derived tables in FROM do not.
        /// </summary>
        private static IEnumerable<Compound> DescendantsResolvingAgainstRowSource(Compound region) =>
            WalkDescendants(region, (child, underFromClause) => child is not SqlSelectBody || !underFromClause);

        /// <summary>
        /// The filter applies only to children, so the region itself is yielded even when it is a
        /// SELECT body.
        /// </summary>
        private static IEnumerable<Compound> DescendantsOfOwnQuery(Compound region) =>
            WalkDescendants(region, (child, _) => !(child is SqlSelectBody));

        private static IEnumerable<Compound> WalkDescendants(
            Compound region,
            System.Func<Compound, bool, bool> shouldDescendIntoChild)
        {
            // Iterative depth-first walk that yields each node before its children; children are
            // pushed in order and so pop in reverse. The FROM flag starts true when the region is
            // itself a FROM clause and stays true for everything below one.
            var pending = new Stack<(Compound Node, bool UnderFromClause)>();
            pending.Push((region, region is SqlFromClause));

            while (pending.Count > 0)
            {
                var current = pending.Pop();
                yield return current.Node;

                foreach (var child in current.Node.Children())
                {
                    if (shouldDescendIntoChild(child, current.UnderFromClause))
                        pending.Push((child, current.UnderFromClause || child is SqlFromClause));
                }
            }
        }

        private static ISqlName GetReferencedTableName(Compound descendant)
        {
            if (descendant is ISqlSingleTableReference singleTableReference)
                return singleTableReference.GetBaseTableName();

            if (descendant is SqlUpdateTargetName updateTargetName)
                return updateTargetName.NameTarget;

            return null;
        }

        private static void AddTableName(HashSet<string> names, ISqlName tableName)
        {
            // A null name, or one that is empty after stripping delimiters, is not added.
            var rawName = tableName?.GetName(NameFormat.Name) ?? string.Empty;
            var strippedName = CommonUtils.StripIdentifierDelimiters(rawName);
            if (strippedName.Length > 0)
                names.Add(strippedName);
        }
    }
}
