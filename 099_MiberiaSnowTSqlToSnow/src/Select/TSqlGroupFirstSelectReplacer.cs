/*
 * Rewrites a SELECT flagged for group-first handling into an outer query that reads from a derived
 * table. The inner query keeps FROM, grouping and the other body clauses, but it projects only the
 * non-subquery columns plus any group keys the outer list leaves unnamed. The outer query refers
 * to those inner columns through the shape's correlation name and keeps subquery columns inline.
 * Columns of the current node and of the context's original SELECT are paired by index, and ORDER
 * BY items are remapped onto derived columns. When a precondition fails, the node is kept as is
 * and only warning decorations are added.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Select
{
    /// <summary>
    /// Rewrites SELECT queries flagged for a group-first rewrite into an outer
    /// query over a derived table holding the grouped projection.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlGroupFirstSelectReplacer : TSqlSelectReplacer
    {
        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.Priority_6;

        /// <inheritdoc />
        protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext context)
        {
            // The flag is checked on the current node and then on the context's original SELECT,
            // and either one carrying it is enough.
            return TSqlGroupedCteSubqueryDecorations.GetGroupFirstRewrite(
                       node,
                       context.ItemInstance)
                   || context.OriginalNode is SqlSelect original
                   && TSqlGroupedCteSubqueryDecorations.GetGroupFirstRewrite(
                       original,
                       context.ItemInstance);
        }

        /// <inheritdoc />
        protected override bool ReplaceTopLevel(
            SqlSelect node,
            TSqlToSnowContext ctx,
            out SqlSelect result)
        {
            // Columns and ORDER BY items are matched against the original node when there is one;
            // otherwise the node is compared with itself.
            var searched = node;
            if (ctx.OriginalNode is SqlSelect original)
            {
                searched = original;
            }

            // The delegate always reports a replacement. When GroupFirst gives null, Decline
            // returns the same node with warnings attached.
            result = GroupFirst(node, searched, ctx) ?? Decline(node, searched, ctx);
            return true;
        }

        private static SqlExprName BuildColumnReference(
            string correlationName,
            string columnName)
        {
            return Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(correlationName),
                Sql.SingleNameExpr(columnName));
        }

        private SqlSelect GroupFirst(
            SqlSelect node,
            SqlSelect original,
            TSqlToSnowContext ctx)
        {
            var body = node.SelectBody;
            // Start options, an offset or a fetch-first clause send the query to Decline.
            if (body.StartOptions.Any()
                || node.ResultOffset.HasValue
                || node.FetchFirstClause.HasValue)
            {
                return null;
            }

            var derivedColumns = body.Columns.ToList();
            var originalColumns = original.SelectBody.Columns.ToList();
            var shape = TSqlGroupedCteQuery.TryReadShape(node);
            // Without a shape that has column group keys, or when the two select lists differ in
            // length, positions cannot be paired, so the rewrite stops.
            if (shape is null || !shape.HasColumnGroupKeys
                || derivedColumns.Count != originalColumns.Count)
            {
                return null;
            }

            var correlationName = shape.CorrelationName;
            var projectedColumns = new List<SqlExpr>();
            var outerNames = new List<string>();
            var outerColumns = new List<SqlExpr>();
            var outerNameByPosition = new string[derivedColumns.Count];
            for (var i = 0; i < derivedColumns.Count; i++)
            {
                // A column that is a subquery in the original stays in the outer list as written
                // and gets no inner projection. Its outerNameByPosition slot therefore stays null.
                if (TSqlGroupedCteQuery.IsSubqueryColumn(originalColumns[i]))
                {
                    outerColumns.Add(derivedColumns[i]);
                    continue;
                }

                // Every other column needs a derived-table name. One without a name abandons the
                // whole rewrite rather than emitting a partial query.
                var outerName = shape.GetDerivedColumnName(derivedColumns[i]);
                if (outerName is null)
                {
                    return null;
                }

                projectedColumns.Add(derivedColumns[i]);
                outerNames.Add(outerName);
                outerNameByPosition[i] = outerName;
                outerColumns.Add(BuildColumnReference(correlationName, outerName));
            }

            // Group keys that no outer name covers are added to the inner select list as
            // correlation-qualified references.
            foreach (var unprojected in shape.GetUnprojectedGroupKeys(outerNames).ToList())
            {
                projectedColumns.Add(BuildColumnReference(correlationName, unprojected));
            }
            var orderBy = TSqlGroupedCteQuery.GetOrderBy(node);
            var originalOrderBy = TSqlGroupedCteQuery.GetOrderBy(original);
            SqlOrderBy outerOrderBy = null;
            // An ORDER BY on either side triggers remapping. A null result means some item could
            // not be mapped, and the rewrite stops.
            if (orderBy is not null || originalOrderBy is not null)
            {
                outerOrderBy = ReadOrderByFromDerivedTable(
                    orderBy,
                    originalOrderBy,
                    originalColumns,
                    outerNameByPosition,
                    correlationName,
                    ctx);
                if (outerOrderBy is null)
                {
                    return null;
                }
            }

            // The inner query drops its ORDER BY, both as a body clause and at query level, so
            // only the outer query orders rows.
            var cteBody = body.Copy(
                columns: projectedColumns,
                selectBodyClauses: body.SelectBodyClauses.RemoveElementsFromSequence<
                    SqlSelectBodyClause,
                    SqlOrderBy>(),
                trackerTokenSource: ctx);

            var cte = node.Copy(
                selectBody: cteBody,
                orderBy: Option<SqlOrderBy>.Empty,
                trackerTokenSource: ctx);

            // The inner query becomes a parenthesised subquery aliased with the correlation name.
            // It replaces every table of the original FROM clause.
            var derivedTable = Sql.DerivedTableFactor(
                Sql.SubQuery(
                    cte,
                    lpar: true,
                    rpar: true),
                new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(
                        false,
                        Sql.SimpleName(correlationName))
                });
            var from = body.FromClause.Copy(
                tables: new SqlFromElement[] { derivedTable },
                trackerTokenSource: ctx);
            // The outer body holds only this FROM and possibly the ORDER BY. Every other body
            // clause stays inside the derived table.
            var clauses = new List<SqlSelectBodyClause> { from };
            var rewrittenOrderBy = Option<SqlOrderBy>.Empty;
            // The remapped ORDER BY goes at query level if the node had a query-level ORDER BY,
            // and otherwise becomes a body clause.
            if (outerOrderBy is not null && node.OrderBy.HasValue)
            {
                rewrittenOrderBy = outerOrderBy;
            }
            else if (outerOrderBy is not null)
            {
                clauses.Add(outerOrderBy);
            }

            var newBody = body.Copy(
                columns: outerColumns,
                selectBodyClauses: clauses,
                trackerTokenSource: ctx);
            return node.Copy(
                selectBody: newBody,
                orderBy: rewrittenOrderBy,
                trackerTokenSource: ctx);
        }

        private SqlOrderBy ReadOrderByFromDerivedTable(
            SqlOrderBy orderBy,
            SqlOrderBy originalOrderBy,
            List<SqlExpr> originalColumns,
            string[] outerNames,
            string correlationName,
            TSqlToSnowContext ctx)
        {
            // Both lists must exist and have equal length, because items are paired by index with
            // the original's items. Any item that is not a plain direction yields null.
            if (orderBy is null || originalOrderBy is null
                || orderBy.Columns.Count != originalOrderBy.Columns.Count)
            {
                return null;
            }

            var values = orderBy.Columns.ToList();
            var originalValues = originalOrderBy.Columns.ToList();
            var result = new List<SqlOrderByValue>();
            for (var i = 0; i < values.Count; i++)
            {
                if (values[i] is not SqlOrderDirection direction
                    || originalValues[i] is not SqlOrderDirection original)
                {
                    return null;
                }

                // Name and literal items are copied from the current node unchanged.
                if (original.Expr is SqlExprName or SqlLiteralExpr)
                {
                    result.Add(direction);
                    continue;
                }

                // Any other expression must repeat an original select-list expression. For
                // example, ORDER BY SUM(x), with SUM(x) as column 2 whose derived name is total,
                // becomes ORDER BY correlation.total.
                var projection = TSqlGroupedCteQuery.FindRepeatedProjection(
                    original.Expr,
                    originalColumns,
                    ctx.CurrentFileLocator);
                // A negative index, or a match on a subquery column whose outer name is null,
                // fails the whole mapping.
                if (projection < 0 || outerNames[projection] is not string outerName)
                {
                    return null;
                }

                result.Add(direction.Copy(
                    BuildColumnReference(correlationName, outerName),
                    trackerTokenSource: ctx));
            }

            return orderBy.Copy(result, trackerTokenSource: ctx);
        }

        private SqlSelect Decline(
            SqlSelect node,
            SqlSelect original,
            TSqlToSnowContext ctx)
        {
            var derivedColumns = node.SelectBody.Columns.ToList();
            var originalColumns = original.SelectBody.Columns.ToList();
            // Only positions present in both lists are visited. A subquery column whose safe shape
            // was withheld gets two warnings above the matching projected expression of the
            // current node.
            for (var i = 0;
                 i < derivedColumns.Count && i < originalColumns.Count;
                 i++)
            {
                if (TSqlGroupedCteQuery.GetProjectedExpression(originalColumns[i])
                        is SqlSubQuery subQuery
                    && TSqlGroupedCteSubqueryDecorations.GetSafeShapeWithheld(
                        subQuery,
                        ctx.ItemInstance))
                {
                    var projection = TSqlGroupedCteQuery.GetProjectedExpression(
                        derivedColumns[i]);
                    EwiProcessor.AddEwiDecoration(
                        projection,
                        ctx,
                        IssueName.SubqueryOrderByDirectionRemoved,
                        CommentPos.Above,
                        System.Array.Empty<string>());
                    EwiProcessor.AddEwiDecoration(
                        projection,
                        ctx,
                        IssueName.GroupByFunctionTransformed,
                        CommentPos.Above,
                        System.Array.Empty<string>());
                }
            }

            // The node is returned unchanged; only decorations were added.
            return node;
        }
    }
}
