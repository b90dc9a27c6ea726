/*
 * Rewrites a WITH clause so that each named CTE comes after the CTEs it reads from. While the
 * clause's children are visited, the context holds the clause's CTE names, filled in
 * BeforeChildren and replaced with an empty set in AfterChildren. ReplaceTopLevel builds a
 * dependency graph from the table references inside each CTE query and sorts the elements by
 * topological level. It then sets the recursive flags and re-threads the source commas so that
 * their comments stay next to the elements. If the level lookup throws NotSupportedException, the
 * source order is kept and the result is decorated with an issue.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Replacers;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.Graph;
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdWithQueryReplacer : 
        TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlWithCte, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Specialized;
        
        protected override void BeforeChildren(SqlWithCte node, T12ToSnowReplacerContext ctx)
        {
            foreach (var cte in node.CTEs)
            {
                if (cte is SqlCommonTableExpression commonTableExpression)
                {
                    // Names are stored as GetName() returns them, without the lower-casing used
                    // for graph keys, and elements that are not named CTEs add nothing.
                    ctx.CtesNames.Add(commonTableExpression.QueryName.GetName());
                }
            }
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(SqlWithCte node, T12ToSnowReplacerContext ctx, out SqlWithCte result)
        {
            // order holds source indices by output position, and reorderDone is false when sorting
            // fell back to the source order.
            var (order, reorderDone) = ReorderCTEs(node);
            var ctes = order.Select(index => node.CTEs[index]).ToList();

            // If any CTE is recursive, the whole clause is rebuilt with the recursive flag only on
            // the first element, the others cleared. Elements that are not named CTEs are kept as
            // they are.
            if (ctes.Any(x => x is SqlCommonTableExpression c && (bool)c.Recursive))
            {
                // ctes[0] exists because the check above matched an element, and the flag goes to
                // the element that is now first, which need not be the one that was marked
                // recursive.
                var rebuildedCtes = new List<SqlWithElement> { ctes[0] is SqlCommonTableExpression first ? BuildCTE(first, true) : ctes[0] };

                for (int i = 1; i < ctes.Count; i++)
                {
                    rebuildedCtes.Add(ctes[i] is SqlCommonTableExpression other ? BuildCTE(other, false) : ctes[i]);
                }
                ctes = rebuildedCtes;
            }

            // Passing order lets KeepCloserComments find each element's source comma through its
            // original index.
            result = Sql.WithCte(node.Statement, default, KeepCloserComments(node.CTEs, order, ctes), default);
            
            if (!reorderDone)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UndefinedIssue);
            }
            return true;
        }

        protected override void AfterChildren(SqlWithCte node, T12ToSnowReplacerContext ctx)
        {
            // Replacing the set drops the names added in BeforeChildren once this clause's subtree
            // has been visited, so later nodes do not see them.
            ctx.CtesNames = new HashSet<string>();
            base.AfterChildren(node, ctx);
        }

        private static Tuple<List<int>, bool> ReorderCTEs(SqlWithCte node)
        {
            bool success = true;
            var graph = GetInfoTableReferences(node);
            // OrderBy is stable, so elements with equal levels keep their source order; for
            // example, levels 1, 0, 0 for A, B, C give the order [1, 2, 0], that is B, C, A.
            var indexList = Enumerable.Range(0, node.CTEs.Count).ToList();
            List<int> order;
            // ToList runs inside the try, so a NotSupportedException from any level lookup is
            // caught here and other exceptions propagate.
            try
            {
                // Sort indices based on the topological levels
                order = indexList.OrderBy(index => GetTopologicalLevel(graph, node.CTEs[index])).ToList();
            }
            catch (NotSupportedException)
            {
                // Use basic order in case of not import CTEs names (e.g. SELECT 1 as a FROM CTE;)
                order = indexList;
                success = false;
            }
            return new (order, success);
        }

        // We are almost base on the commas of the T12 CTEs, but the final comment have to be merge with the final element comment
        private static Sequence<SqlWithElement, SqlComma> KeepCloserComments(
            Sequence<SqlWithElement, SqlComma> sourceCTEs, List<int> order, List<SqlWithElement> ctes)
        {
            var rebuildedCTEs = Sequence<SqlWithElement, SqlComma>.Empty.ToBuilder();
            SqlComma previousComa = null;
            // Each comma stays with the element it followed in the source and is emitted in front
            // of the next output element; for source A c1 B c2 C with order [1, 0, 2], the commas
            // read are c2, c1 and none, giving B c2 A c1 C.
            for (var i = 0; i < ctes.Count; i++)
            {
                var cte = ctes[i];
                var comma = sourceCTEs[order[i], true];
                // No comma follows the last output element, so when its source comma exists, that
                // comma's comments are copied onto the element.
                if (i == ctes.Count - 1 && comma != null)
                {
                    cte = cte.AddOriginalComments(comma.CopyNodeComments(EmbeddedCommentsBehavior.Starting));
                }
                if (previousComa == null)
                {
                    rebuildedCTEs.Add(cte);
                }
                else
                {
                    rebuildedCTEs.Add(previousComa, cte);
                }
                previousComa = comma;
            }

            return rebuildedCTEs.Build();
        }

        /// <summary>
        /// The result copies the name, query, column list, SEARCH and CYCLE from the source CTE and
        /// takes only the recursive flag from the argument; Search and Cycle become null when they
        /// hold no value.
        /// </summary>
        private static SqlCommonTableExpression BuildCTE(SqlCommonTableExpression cte, bool recursive) =>
            Sql.CommonTableExpression(cte.QueryName, cte.Query, recursive, 
                (SqlColumnNameList) cte.WithColumnNameList, true, cte.Search.HasValue ? cte.Search.Value : null, cte.Cycle.HasValue ? cte.Cycle.Value : null);

        private static int GetTopologicalLevel(DirectedGraph graph, SqlWithElement element)
        {
            if (element is SqlCommonTableExpression cte)
            {
                // Keys are lower-cased to match the keys built in GetInfoTableReferences, so names
                // that differ only in case resolve to the same node.
                return graph.GetTopologicalLevel(cte.QueryName.GetName(NameFormat.LowerCase));
            }
            // CTE for recursion by default will be in the beginning
            return -1;
        }
        
        private static HashSet<string> GetTableReferencesFromQuery(ISqlDml query)
        {
            var tables = new HashSet<string>();
            
            // The walk is pre-order and records the lower-cased name of every table-or-query
            // factor, so the set holds CTE names as well as base tables, each once.
            new Searcher<SearchState>
            {
                Spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SearchState>((tableFactor, state) =>
                {
                    var name = tableFactor.TableOrQuery.GetName(NameFormat.LowerCase);
                    tables.Add(name);
                }),
            }.Execute(query, Traversal.PreOrder);

            return tables;
        }
        
        private static void AddTableReferencesToGraph(DirectedGraph graph, HashSet<string> probableTables, HashSet<string> cteNames,
            SqlCommonTableExpression cte)
        {
            var cteKey = cte.QueryName.GetName(NameFormat.LowerCase);
            graph.AddNode(cteKey);
            cteNames.Add(cteKey);
            foreach (var table in GetTableReferencesFromQuery(cte.Query))
            {
                // Edges run from the CTE to each name it reads, including its own name when its
                // query refers to itself.
                graph.AddEdge(cteKey, table);
                probableTables.Add(table);
            }
        }

        private static DirectedGraph GetInfoTableReferences(SqlWithCte node)
        {
            var graph = new DirectedGraph(null);
            HashSet<string> probableTables = new HashSet<string>();
            HashSet<string> cteKeys = new HashSet<string>();
            foreach (var cte in node.CTEs)
            {
                if (cte is SqlCommonTableExpression commonTableExpression)
                {
                    AddTableReferencesToGraph(graph, probableTables, cteKeys, commonTableExpression);
                }
            }
            // CTE names are removed from the referenced names so that only base tables remain, and
            // these are added as nodes without outgoing edges.
            RemoveCTEsNamesFromTables(probableTables, cteKeys);
            AddTablesToGraph(graph, probableTables);
            return graph;
        }

        private static void RemoveCTEsNamesFromTables(HashSet<string> probableTables, HashSet<string> cteKeys)
        {
            // Table and cte names are different => remove cte names from probable tables
            foreach (var cteKey in cteKeys)
            {
                probableTables.Remove(cteKey);
            }
        }

        private static void AddTablesToGraph(DirectedGraph graph, HashSet<string> probableTables) 
        {
            foreach (var table in probableTables)
            {
                graph.AddNode(table);
            }
        }
    }
