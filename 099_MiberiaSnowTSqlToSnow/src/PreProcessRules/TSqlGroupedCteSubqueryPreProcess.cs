/*
 * Decides, per grouped CTE query, whether its correlated subqueries that read the CTE can be
 * handled by a group-first rewrite. After the base visit of each SqlSelect, and only when the
 * source language is "Transact" in any letter case, the select is read as a TSqlGroupedCteQuery
 * using the ancestors from the context. Correlated subqueries in its select list, HAVING and ORDER
 * BY that read the CTE are collected. If CanGroupFirst accepts the query's shape, each one gets
 * the safe-scalar-aggregate and Norvevex-suppression decorations and the select is flagged for the
 * group-first rewrite. Otherwise every one of them is marked as an invalid subquery.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlGroupedCteSubqueryPreProcess : BaseSearchAstDelegate<SqlSelect, TSqlPreProcessContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TSqlGroupedCteSubqueryPreProcess(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        private bool IsTransact => string.Equals(migrationDataService.SourceLanguage, "Transact", System.StringComparison.OrdinalIgnoreCase);

        protected override void AfterChildren(SqlSelect node, TSqlPreProcessContext ctx)
        {
            // The base handling runs first; the checks below only read decorations already present
            // on the subqueries.
            base.AfterChildren(node, ctx);

            if (!IsTransact || TSqlGroupedCteQuery.TryRead(node, TSqlGroupedCteQuery.GetAncestors(ctx)) is not { } query){
                return;
            }

            // Materialized once, because the list is tested, passed to CanGroupFirst and looped
            // over.
            var subqueries = GetAffectedSubqueries(query, ctx).ToList();
            if (!subqueries.Any())
            {
                return;
            }

            // The decision is all or nothing: one unsuitable subquery makes every affected
            // subquery invalid, and the select is not flagged.
            if (CanGroupFirst(query, subqueries, ctx))
            {
                foreach (var subquery in subqueries)
                {
                    Decorations.SetDecorationIsSafeCorrelatedScalarAggregate(subquery, ctx.ItemInstance);
                    Decorations.SetDecorationSuppressCorrelatedSubqueryNorvevex(subquery, ctx.ItemInstance);
                }

                node.SetGroupFirstRewrite(ctx.ItemInstance);
            }
            else
            {
                foreach (var subquery in subqueries)
                {
                    Decorations.SetDecorationInvalidSubquery(subquery, ctx.ItemInstance);
                }
            }
        }

        private static IEnumerable<SqlSubQuery> GetAffectedSubqueries(TSqlGroupedCteQuery query, TSqlPreProcessContext ctx)
        {
            // Only the outermost subqueries inside the grouped clauses are taken, and a subquery
            // counts only if it is correlated and reads the CTE.
            return GetGroupedClauseNodes(query.Select)
                .SelectMany(TSqlGroupedCteQuery.GetOutermostSubqueries)
                .Where(subquery => IsCorrelated(subquery, ctx) && query.ReadsCte(subquery));
        }

        private static bool IsCorrelated(SqlSubQuery subquery, TSqlPreProcessContext ctx)
        {
            var type = Decorations.GetDecorationSubQueryType(subquery, ctx.ItemInstance);
            // Both plain correlated and WHERE-correlated subqueries count as correlated here (the tree's two
            // correlated kinds).
            return type is SubQueryTypes.CorrelatedScalar or SubQueryTypes.CorrelatedNonScalar;
        }

        /// <summary>
        /// Yields every select column, then HAVING, then ORDER BY if present; FROM and WHERE are
        /// never searched.
        /// </summary>
        private static IEnumerable<Zenletia.Common.AST.Compound> GetGroupedClauseNodes(SqlSelect select)
        {
            var body = select.SelectBody;
            foreach(var column in body.Columns){
                yield return column;
            }

            if (body.HavingClause is { } having){
                yield return having;
            }

            if (TSqlGroupedCteQuery.GetOrderBy(select) is { } orderBy){
                yield return orderBy;
            }
        }

        private static bool CanGroupFirst(
            TSqlGroupedCteQuery query,
            List<SqlSubQuery> affected,
            TSqlPreProcessContext ctx)
        {
            var select = query.Select;
            var body = select.SelectBody;
            // The shape is rejected in any of these cases: the query has no column group keys, it
            // has start options, OFFSET or FETCH, it has ORDER BY both on the select and on the
            // body, or its body has a clause other than FROM, WHERE, GROUP BY, HAVING or ORDER BY.
            if (!query.HasColumnGroupKeys ||
                body.StartOptions.Any() ||
                select.ResultOffset.HasValue ||
                select.FetchFirstClause.HasValue ||
                (select.OrderBy.HasValue && body.OrderByClause is not null) ||
                !body.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause or SqlGroupBy or SqlHavingClause or SqlOrderBy))
            {
                return false;
            }

            var columns = body.Columns.ToList();
            var projectedSubqueries = columns
                .Where(TSqlGroupedCteQuery.IsSubqueryColumn)
                .Select(column => (SqlSubQuery)TSqlGroupedCteQuery.GetProjectedExpression(column))
                .ToList();

            // Each affected subquery must be a whole projected column, matched by reference rather
            // than by equal content, and must carry the safe-shape-withheld decoration.
            if (!affected.All(subquery =>
                    projectedSubqueries.Any(projected => ReferenceEquals(projected, subquery)) &&
                    TSqlGroupedCteSubqueryDecorations.GetSafeShapeWithheld(subquery, ctx.ItemInstance)))
            {
                return false;
            }

            // Any correlated projected subquery blocks the rewrite unless its outer references are
            // all group keys, even if it does not read the CTE.
            if (projectedSubqueries.Any(subquery =>
                    IsCorrelated(subquery, ctx) &&
                    !TSqlGroupedCteSubqueryDecorations.GetOuterReferencesAreGroupKeys(subquery, ctx.ItemInstance)))
            {
                return false;
            }

            // Plain columns must not contain subqueries and must have a derived name that is
            // unique under IsSameName. For example, two columns both named Total return false.
            var outputNames = new List<string>();
            foreach (var column in columns.Where(column => !TSqlGroupedCteQuery.IsSubqueryColumn(column)))
            {
                if (TSqlGroupedCteQuery.GetOutermostSubqueries(column).Any() ||
                    query.GetDerivedColumnName(column) is not { } name ||
                    outputNames.Any(moved => TSqlGroupedCteQuery.IsSameName(moved, name)))
                {
                    return false;
                }

                outputNames.Add(name);
            }

            // With no ORDER BY the shape is accepted; otherwise each ORDER BY value must be
            // readable from the derived table.
            return TSqlGroupedCteQuery.GetOrderBy(select) is not { } orderBy ||
                orderBy.Columns.All(value => IsOrderByValueReadableFromDerivedTable(value, query, columns, ctx));
        }

        private static bool IsOrderByValueReadableFromDerivedTable(
            SqlOrderByValue value,
            TSqlGroupedCteQuery query,
            List<SqlExpr> columns,
            TSqlPreProcessContext ctx)
        {
            // Only direction-wrapped items that contain no subquery can qualify. A name must
            // resolve to a correlated column, and a literal is always accepted. Any other
            // expression must repeat a projected column, which means an index of 0 or more.
            if (value is not SqlOrderDirection { Expr: var expr } ||
                TSqlGroupedCteQuery.GetOutermostSubqueries(expr).Any())
            {
                return false;
            }

            return expr switch
            {
                SqlExprName name => query.GetCorrelatedColumn(name) is not null,
                SqlLiteralExpr => true,
                _ => TSqlGroupedCteQuery.FindRepeatedProjection(expr, columns, ctx.CurrentFileLocator) >= 0
            };
        }
    }
}
