/*
 * Turns an ordered list of transformation queries into one WITH … SELECT statement: each query
 * becomes a CTE named after its transformation, and a final SELECT * reads from the last CTE. The
 * passive-mapplet path also walks the transformation DAG backwards to find which Input
 * Transformations feed each query. It then appends a carry-columns placeholder call listing those
 * input names to the query's select lists: the first CTE gets the from-source marker, later ones
 * the passthrough marker. Nested WITH queries are handled recursively, skipping SELECT * lists and
 * CTEs named lookup_reference, and updated nodes are produced through the AST's Copy methods.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Dag;

using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    /// <summary>
    /// Builds a <c>WITH … SELECT</c> statement from a list of <see cref="ISqlQueryForDbt"/>.
    /// Each query becomes a CTE in the given order and the last
    /// transformation becomes the final <c>SELECT</c> body.
    /// </summary>
    public static class MappletCteBuilder
    {
        /// <summary>
        /// Shared emitter that every method here uses to build AST nodes.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Composes the SQL queries into a CTE body AST.
        /// </summary>
        public static SqlWithCte BuildMacroBodyAst(IEnumerable<ISqlQueryForDbt> queries)
        {
            // Materialized once so the input can be both iterated and read with Last without
            // enumerating the source twice.
            var queryList = queries.ToList();

            // With no queries there is no last transformation for the final SELECT to read from,
            // so this is rejected up front.
            if (queryList.Count == 0)
            {
                throw new ArgumentException("At least one query is required", nameof(queries));
            }

            var ctes = new List<SqlCommonTableExpression>();

            foreach (var query in queryList)
            {
                var queryName = query.TransformationName;

                // Unlike the passive-mapplet path, the AST is not unwrapped first, so only an AST
                // that is itself an ISqlDml passes.
                if (query.SqlQueryAst is not ISqlDml dmlQuery)
                {
                    throw new InvalidOperationException($"Query AST for transformation '{query.TransformationName}' must be a ISqlDml, but was {query.SqlQueryAst.GetType().Name}");
                }

                // List order becomes CTE order, so in SQL a query may refer to any earlier CTE by
                // its transformation name.
                var cte = Sql.CommonTableExpression(
                    Sql.SimpleName(queryName),
                    dmlQuery,
                    withColumnNameList: null,
                    aas: true
                );
                ctes.Add(cte);
            }

            // Example: queries EXP_A then AGG_B give WITH EXP_A AS (…), AGG_B AS (…) SELECT * FROM
            // AGG_B.
            var selectClause = BuildFinalSelect(queryList.Last().TransformationName);

            return Sql.WithCte(selectClause, cTEs: ctes.ToArray<SqlWithElement>());
        }

        /// <summary>
        /// Builds a CTE body AST for a passive mapplet macro, adding "carry columns" placeholders
        /// to ensure columns flow through intermediate CTEs even if transformations don't
        /// explicitly output all their inputs.
        /// </summary>
        public static SqlWithCte BuildPassiveMappletMacroBodyAst(
            IEnumerable<ISqlQueryForDbt> queries,
            DagPipeline<Transformation> transformationDag,
            InfPcMapplet mapplet
        )
        {
            var queryList = queries.ToList();

            if (queryList.Count == 0)
            {
                throw new ArgumentException("At least one query is required", nameof(queries));
            }

            // Case-insensitive map from transformation name to the Input Transformation names
            // upstream of it; transformations with no such ancestors have no entry.
            var inputByTransformationName = BuildInputTransformationLineageMap(queryList, transformationDag, mapplet);

            var ctes = new List<SqlCommonTableExpression>();

            for (int i = 0; i < queryList.Count; i++)
            {
                var query = queryList[i];
                var queryName = query.TransformationName;

                // Cast with as, so anything that is not an ISqlDml after unwrapping becomes null;
                // the error below reports the type of the original, unwrapped AST.
                var dmlQuery = SqlUtils.UnwrapSingleStatement(query.SqlQueryAst) as ISqlDml;

                if (dmlQuery is null)
                {
                    throw new InvalidOperationException($"Query AST for transformation '{query.TransformationName}' must be a ISqlDml, but was {query.SqlQueryAst.GetType().Name}");
                }

                // A missing entry yields an empty set, which makes AddCarryColumnPlaceholder
                // return the query unchanged.
                var predecessorInputs = inputByTransformationName.GetValueOrDefault(queryName, []);

                // Only the first CTE (i == 0) gets the from-source marker; every later CTE gets
                // the passthrough marker.
                var finalDmlQuery = AddCarryColumnPlaceholder(dmlQuery, i == 0, predecessorInputs);

                var cte = Sql.CommonTableExpression(
                    Sql.SimpleName(queryName),
                    finalDmlQuery,
                    withColumnNameList: null,
                    aas: true
                );
                ctes.Add(cte);
            }

            var selectClause = BuildFinalSelect(queryList.Last().TransformationName);

            return Sql.WithCte(selectClause, cTEs: ctes.ToArray<SqlWithElement>());
        }

        /// <summary>
        /// Builds a call such as __carry_columns_passthrough__ with the literal arguments IN_A,
        /// IN_B and adds it as an extra column. A plain SELECT gets it directly. A WITH query gets
        /// it in its inner CTEs and its final SELECT. Any other DML kind is returned unchanged.
        /// </summary>
        private static ISqlDml AddCarryColumnPlaceholder(
            ISqlDml dmlQuery,
            bool isFirstCte,
            HashSet<string> predecessorInputs
        )
        {
            // Nothing to carry if no predecessors have inputs
            if (predecessorInputs.Count == 0)
            {
                return dmlQuery;
            }

            var carryType = isFirstCte ? "__carry_columns_from_source__" : "__carry_columns_passthrough__";
            // Names are sorted so the emitted argument order is stable whatever the HashSet's
            // iteration order; {IN_B, IN_A} becomes IN_A, IN_B.
            var args = predecessorInputs
                .OrderBy(x => x)
                .Select(input => Sql.Argument(Sql.LiteralExpr(Sql.Literal(input))))
                .ToArray();

            var placeholderExpr = Sql.FunctionExpr(Sql.SingleNameExpr(carryType), Sql.ArgumentList(args));

            // Handle direct SELECT queries
            if (dmlQuery is SqlSelect selectQuery)
            {
                return AddPlaceholderToSelect(selectQuery, placeholderExpr);
            }

            // Handle WITH-CTE queries
            if (dmlQuery is SqlWithCte withCteQuery)
            {
                // The original placeholder, possibly the from-source marker, goes only to the
                // outer final SELECT; inner CTEs are given a passthrough version.
                return AddPlaceholderToWithCte(withCteQuery, placeholderExpr, predecessorInputs);
            }

            // For other query types, return as-is
            return dmlQuery;
        }

        /// <summary>
        /// Appends the placeholder as the last select column, keeping the existing columns in their
        /// order.
        /// </summary>
        private static SqlSelect AddPlaceholderToSelect(SqlSelect selectQuery, SqlExpr placeholderExpr)
        {
            // Don't add placeholder for SELECT * queries
            if (selectQuery.SelectBody.Columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true }))
            {
                return selectQuery;
            }

            // Works on a new list so the original column sequence passed to Copy is not modified.
            var updatedColumns = selectQuery.SelectBody.Columns.ToList();
            updatedColumns.Add(placeholderExpr);

            var updatedSelectBody = selectQuery.SelectBody.Copy(columns: updatedColumns);

            return selectQuery.Copy(selectBody: updatedSelectBody);
        }

        /// <summary>
        /// Rewrites every CTE of a WITH query, except ones named lookup_reference, and its final
        /// SELECT. This method and ExtractInputsAndApplyToWithCte call each other, so WITH queries
        /// nested to any depth are reached.
        /// </summary>
        private static SqlWithCte AddPlaceholderToWithCte(
            SqlWithCte withCte,
            SqlExpr placeholderExpr,
            HashSet<string> predecessorInputs
        )
        {
            // Recursively process all CTEs - they may be nested WITH expressions
            var updatedCtes = new List<SqlWithElement>();
            var cteElements = withCte.CTEs.ToList();
            // The arguments are rebuilt from the same names so nested CTEs always receive the
            // passthrough marker, even when the outer call used the from-source marker.
            var args = predecessorInputs
                .OrderBy(x => x)
                .Select(input => Sql.Argument(Sql.LiteralExpr(Sql.Literal(input))))
                .ToArray();

            var passthroughPlaceholderExpr = Sql.FunctionExpr(Sql.SingleNameExpr("__carry_columns_passthrough__"), Sql.ArgumentList(args));

            foreach (var element in cteElements)
            {
                if (element is SqlCommonTableExpression cte)
                {
                    // Skip adding placeholder to lookup_reference CTEs
                    if (IsLookupReferenceCte(cte))
                    {
                        updatedCtes.Add(element);
                        continue;
                    }

                    // Add placeholder to this CTE's query and keep it
                    var updatedQuery = AddCarryColumnPlaceholderRecursive(cte.Query, passthroughPlaceholderExpr);
                    // Only the query of the CTE changes; its name and other settings come from the
                    // existing node via Copy.
                    var updatedCte = cte.Copy(query: updatedQuery);
                    updatedCtes.Add(updatedCte);
                }
                else
                {
                    // Keep non-CTE elements
                    updatedCtes.Add(element);
                }
            }

            // A final statement that is not a SqlSelect is kept as is.
            var finalQuery = withCte.Statement;

            // Also handle the final SELECT statement
            if (withCte.Statement is SqlSelect finalSelect)
            {
                finalQuery = AddPlaceholderToSelect(finalSelect, placeholderExpr);
            }

            return withCte.Copy(statement: finalQuery, cTEs: updatedCtes);
        }

        /// <summary>
        /// Recursively adds placeholder to nested queries (including those inside WITH CTEs)
        /// </summary>
        private static ISqlDml AddCarryColumnPlaceholderRecursive(ISqlDml dmlQuery, SqlExpr placeholderExpr)
        {
            // Dispatches one CTE's query: a SELECT gets the column appended, a nested WITH is
            // recursed into, and anything else is left unchanged.
            if (dmlQuery is SqlSelect selectQuery)
            {
                return AddPlaceholderToSelect(selectQuery, placeholderExpr);
            }

            // Handle nested WITH queries recursively. The input names carried by the placeholder
            // (e.g. __carry_columns_passthrough__('CUSTOMER','ORDERS')) are extracted and
            // re-applied to the nested WITH query.
            if (dmlQuery is SqlWithCte nestedWithQuery)
            {
                return ExtractInputsAndApplyToWithCte(nestedWithQuery, placeholderExpr);
            }

            // For other query types, return as-is
            return dmlQuery;
        }

        /// <summary>
        /// The input names travel only inside the placeholder's literal arguments, so they are read
        /// back from it to rebuild the passthrough call for the nested WITH. Blank names are
        /// dropped and duplicates that differ only in case collapse. A placeholder that is not a
        /// function call yields an empty set, yet a passthrough call with no arguments is still
        /// added.
        /// </summary>
        private static SqlWithCte ExtractInputsAndApplyToWithCte(SqlWithCte withCte, SqlExpr placeholderExpr)
        {
            var predecessorInputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            if (placeholderExpr is SqlFunctionExpr functionExpr)
            {
                if (functionExpr.ArgumentList?.Arguments is not null)
                {
                    foreach (var argument in functionExpr.ArgumentList.Arguments)
                    {
                        if (FunctionArgumentUtils.GetExpression(argument) is SqlLiteralExpr { Literal: { } lit })
                        {
                            // Literal text is stored quoted, so quotes are removed to recover the
                            // bare name that was passed to Sql.Literal.
                            var raw = LiteralEmitterUtils.RemoveQuotes(lit.Text);

                            if (!string.IsNullOrWhiteSpace(raw))
                            {
                                predecessorInputs.Add(raw);
                            }
                        }
                    }
                }
            }

            return AddPlaceholderToWithCte(withCte, placeholderExpr, predecessorInputs);
        }

        /// <summary>
        /// Returns an empty map when the mapplet has no Input Transformations. Then no query gets a
        /// placeholder.
        /// </summary>
        private static Dictionary<string, HashSet<string>> BuildInputTransformationLineageMap(
            List<ISqlQueryForDbt> queries,
            DagPipeline<Transformation> transformationDag,
            InfPcMapplet mapplet
        )
        {
            var inputByTransformationName = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            // Extract Input Transformation names from mapplet
            var inputTransformationNames = mapplet.GetTransformations()
                .Where(t => "Input Transformation".Equals(t.Type.Value?.AsString(), StringComparison.OrdinalIgnoreCase))
                .Select(t => t.Name.GetName())
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            if (inputTransformationNames.Count == 0)
            {
                return inputByTransformationName;
            }

            // Build a mapping of transformation names to DAG nodes
            var nodeByName = transformationDag.Nodes.ToDictionary(n => n.Id, n => n, StringComparer.OrdinalIgnoreCase);

            // For each transformation query, find which Input Transformations feed into it
            foreach (var query in queries)
            {
                var queryName = query.TransformationName;

                // A query with no matching DAG node gets no lineage entry and therefore no
                // placeholder.
                if (!nodeByName.TryGetValue(queryName, out var currentNode))
                {
                    continue;
                }

                var reachableInputNames = FindAncestorInputTransformations(currentNode, transformationDag, inputTransformationNames);

                // Only non-empty sets are stored, which keeps the missing-entry and empty-set
                // cases identical for callers.
                if (reachableInputNames.Count > 0)
                {
                    inputByTransformationName[queryName] = reachableInputNames;
                }
            }

            return inputByTransformationName;
        }

        /// <summary>
        /// Finds all Input Transformation names that can reach the given node by traversing
        /// all of its predecessors in the DAG.
        /// </summary>
        private static HashSet<string> FindAncestorInputTransformations(
            DagNode<Transformation> startNode,
            DagPipeline<Transformation> dag,
            HashSet<string> inputTransformationNames
        )
        {
            // Breadth-first search over incoming edges. The start node itself counts if it is an
            // Input Transformation. Example: IN_A → EXP → AGG searched from AGG visits EXP, then
            // IN_A, giving {IN_A}.
            var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Marking nodes when they are enqueued stops a shared ancestor from being queued twice
            // in diamond-shaped graphs.
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var queue = new Queue<DagNode<Transformation>>();

            queue.Enqueue(startNode);
            visited.Add(startNode.Id);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();

                // If this node is an Input Transformation, add it to results
                if (inputTransformationNames.Contains(current.Id))
                {
                    result.Add(current.Id);
                }

                // Enqueue all predecessors (incoming edges)
                foreach (var predecessor in dag.Edges
                    .Where(e => e.To.Id.Equals(current.Id, StringComparison.OrdinalIgnoreCase))
                    .Select(e => e.From)
                    .Distinct())
                {
                    if (!visited.Contains(predecessor.Id))
                    {
                        visited.Add(predecessor.Id);
                        queue.Enqueue(predecessor);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Produces SELECT * FROM lastCteName; the star is emitted as a single-name expression
        /// rather than a select-all column.
        /// </summary>
        private static SqlSelect BuildFinalSelect(string lastCteName)
        {
            var fromClause = Sql.FromClause(
                from: true,
                tables: new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(lastCteName)) }
            );

            var selectBody = Sql.SelectBody(
                null,
                new[] { Sql.SingleNameExpr("*") },
                new SqlSelectBodyClause[] { fromClause }
            );

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Detects if a CTE is a lookup_reference CTE that should not receive carry column placeholders.
        /// </summary>
        private static bool IsLookupReferenceCte(SqlCommonTableExpression cte)
        {
            // The name is compared without regard to case; a null name never matches.
            var cteName = cte.QueryName.GetName(NameFormat.SimpleQualified);
            return cteName != null && cteName.Equals("lookup_reference", StringComparison.OrdinalIgnoreCase);
        }
    }
}
