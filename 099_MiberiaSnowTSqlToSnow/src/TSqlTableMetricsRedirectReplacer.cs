/*
 * Swaps a T-SQL select body that an earlier pass flagged as a table-metrics redirect for a query
 * over the catalog object chosen by TSqlTableMetricsRedirectPlanner. IsApplicable only checks that
 * flag. NewNode plans from the untranslated node, binds the plan to the translated node, and then
 * builds one FROM source, a WHERE that ANDs the plan predicates with a base-table filter, an
 * optional HAVING and an optional ORDER BY. It then attaches issue decorations for storage-size
 * columns and aggregates. If any step of planning or binding fails, the already translated node is
 * returned unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlTableMetricsRedirectReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
    {
        /// <summary>
        /// Injected through the importing constructor and passed to the planner on every NewNode
        /// call.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlTableMetricsRedirectReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        public override bool PreserveInnerComments => false;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext ctx)
        {
            return node is TSqlSelectBody selectBody
                && TSqlDecorations.GetIsTableMetricsRedirect(selectBody, ctx.ItemInstance);
        }

        protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
        {
            // The plan is built from the untransformed node held in ctx.OriginalNode. If that node
            // is not a T-SQL select body, no rewrite is attempted.
            if (ctx.OriginalNode is not TSqlSelectBody originalSelectBody)
            {
                return node;
            }

            var plan = TSqlTableMetricsRedirectPlanner.TryPlan(
                originalSelectBody,
                systemCatalogMapper,
                objectName => ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(objectName));
            // A null plan or a failed bind leaves the translated query as it is, so a partial
            // replacement is never emitted.
            if (plan == null || !TSqlTableMetricsRedirectPlanner.TryBindTranslation(node, plan))
            {
                return node;
            }

            // The replacement always reads from exactly one table factor, named by
            // plan.TargetObject().
            var fromClause = Sql.FromClause(
                from: true,
                Sequence.Create<SqlFromElement, SqlComma>(Sql.TableOrQueryFactor(Sql.SimpleName(plan.TargetObject()))));

            SqlOrderBy orderBy = null;
            // Null clauses are passed on to SelectBodySequence, so ORDER BY appears only when the
            // plan supplies values.
            if (plan.OrderByValues.Count > 0)
            {
                orderBy = Sql.OrderBy(plan.OrderByValues);
            }

            SqlHavingClause havingClause = null;
            if (plan.IsSummedTableLookup)
            {
                havingClause = NonEmptyRowsetGuard();
            }

            var replacementSelectBody = TSqlEmit.Instance.SelectBody(
                originalSelectBody.StartOptions,
                plan.Columns,
                Sql.SelectBodySequence(
                    fromClause,
                    Sql.WhereClause(Conjunction([.. plan.Predicates, Sql.Eql(Sql.SingleNameExpr("TABLE_TYPE"), Sql.LiteralExpr(Sql.Literal("BASE TABLE")))])),
                    havingClause,
                    orderBy));

            if (plan.ReadsStorageSize)
            {
                EwiProcessor.AddEwiDecoration(replacementSelectBody, ctx, IssueName.SystemObjectStorageSizeColumnsHaveImportDifferences);
            }

            // The aggregate issue needs both a summed lookup and a function pattern on the
            // context. The storage-size issue above depends only on the plan.
            if (plan.IsSummedTableLookup && ctx.FunctionPattern != null)
            {
                EwiProcessor.AddEwiDecoration(replacementSelectBody, ctx, IssueName.AggregateReadOverStorageMetadata);
            }

            return replacementSelectBody;
        }

        /// <summary>
        /// An aggregate with no GROUP BY still returns one row over zero input rows. HAVING
        /// COUNT(*) &gt; 0 drops that row, so an empty lookup yields no rows.
        /// </summary>
        private static SqlHavingClause NonEmptyRowsetGuard()
        {
            var rowCount = TSqlFunctionCallBuilder.Call("COUNT", Sql.SingleNameExpr("*"));
            return Sql.HavingClause(Sequence.Create<SqlExpr, SqlComma>(Sql.Gt(rowCount, Sql.LiteralExpr(Sql.Literal(0)))));
        }

        /// <summary>
        /// Folds from the left, so [a, b, c] becomes (a AND b) AND c. It reads predicates[0] and so
        /// needs a non-empty list, which the caller above guarantees.
        /// </summary>
        private static SqlExpr Conjunction(System.Collections.Generic.List<SqlExpr> predicates)
        {
            var result = predicates[0];
            for (var index = 1; index < predicates.Count; index++)
            {
                result = Sql.And(result, predicates[index]);
            }

            return result;
        }
    }
}
