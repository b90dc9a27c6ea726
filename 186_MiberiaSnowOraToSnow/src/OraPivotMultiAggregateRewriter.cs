/*
 * Converts an Oracle PIVOT that has several aggregates into a derived table. The derived table is
 * a SELECT over the pivot's source table. It lists the grouping columns, then one aggregate for
 * each pair of IN item and aggregate. Each aggregate's argument is wrapped in CASE WHEN
 * pivot_column = in_value THEN arg END, and the query is grouped by the grouping columns. The
 * grouping columns, output aliases and COUNT(*) flags come from decorations on the original node,
 * read through ctx.ItemInstance, and TryRewrite checks their counts against the pivot before
 * building anything. Any failure returns false with result still set to the input node, so the
 * caller can fall back.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites PIVOT clauses with multiple aggregates into
    /// SELECT grouping-columns,
    ///        CASE WHEN pivot_in = lit THEN agg(arg) END AS cell1, ...
    /// FROM (source)
    /// GROUP BY grouping-columns
    /// derived-table form that Snowflake accepts.
    /// </summary>
    public static class OraPivotMultiAggregateRewriter
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        public static bool TryRewrite(
            SqlPivotUnpivotTableReference node,
            SqlPivotUnpivotTableReference originalNode,
            OraToSnowContext ctx,
            string defaultAlias,
            out SqlTableReference result)
        {
            // result starts as the unmodified node, so every false return hands the input back to
            // the caller.
            result = node;

            var groupingColumns = OraDecorations.GetPivotMultiAggregateGroupingColumns(
                originalNode,
                ctx.ItemInstance);
            var outputAliases = OraDecorations.GetPivotMultiAggregateOutputAliases(
                originalNode,
                ctx.ItemInstance);
            var countStarFlags = OraDecorations.GetPivotMultiAggregateCountStarFlags(
                originalNode,
                ctx.ItemInstance);

            // The rewrite cannot proceed unless all three decoration lookups returned a list.
            if (groupingColumns == null ||
                outputAliases == null ||
                countStarFlags == null)
            {
                return false;
            }

            var pivot = node.PivotUnpivot as SqlPivotOperation;
            // The counts must line up: one COUNT(*) flag per aggregate, and one output alias per
            // IN item per aggregate. For example, IN (10, 20, 30) with SUM and AVG needs 2 flags
            // and 6 aliases.
            if (pivot == null ||
                !TryGetInItems(pivot, out var inItems) ||
                countStarFlags.Count != pivot.AggregateFunctionList.Count ||
                outputAliases.Count != inItems.Count * pivot.AggregateFunctionList.Count)
            {
                return false;
            }

            // The grouping columns lead the select list as bare names, ahead of the pivoted cells.
            var selectItems = groupingColumns.Select(column =>
                (SqlExpr)Sql.SingleNameExpr(column)).ToList();

            // outputIndex walks the aliases with IN items in the outer loop and aggregates in the
            // inner loop. With IN (10, 20) and SUM, AVG, the aliases are taken in the order
            // 10-SUM, 10-AVG, 20-SUM, 20-AVG.
            int outputIndex = 0;
            foreach (var inItem in inItems)
            {
                for (int aggregateIndex = 0;
                     aggregateIndex < pivot.AggregateFunctionList.Count;
                     aggregateIndex++)
                {
                    var aggregate = pivot.AggregateFunctionList[aggregateIndex];
                    if (!TryBuildConditionalAggregate(
                        pivot,
                        inItem,
                        aggregate,
                        outputAliases[outputIndex],
                        countStarFlags[aggregateIndex],
                        ctx,
                        out var aggregateExpr))
                    {
                        // One cell that cannot be built abandons the whole rewrite, and the partly
                        // built select list is discarded.
                        return false;
                    }

                    selectItems.Add(aggregateExpr);
                    outputIndex++;
                }
            }

            var bodyClauses = new List<SqlSelectBodyClause>();
            // The FROM clause reads the pivot's own source table reference.
            bodyClauses.Add(Sql.FromClause(
                true,
                new List<SqlFromElement> { node.TableReference }));

            // With no grouping columns, no GROUP BY is emitted, so the aggregates cover the whole
            // source as one group.
            if (groupingColumns.Count > 0)
            {
                var groupingElements = groupingColumns.Select(column =>
                    Sql.GroupingExpr(Sql.SingleNameExpr(column))).ToList();
                bodyClauses.Add(Sql.GroupBy((Sequence<SqlGroupingElement, SqlComma>)groupingElements.Cast<SqlGroupingElement>().ToList()));
            }

            var subQuery = Sql.Select(
                Sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(selectItems),
                    Sequence.Create<SqlSelectBodyClause>(bodyClauses)));

            // The pivot's own alias is kept if it has one; otherwise the caller's default alias
            // names the derived table.
            var derivedAlias = BuildDerivedTableAlias(pivot, defaultAlias);
            result = Sql.DerivedTableFactor(
                Sql.SubQuery(subQuery, true, true),
                TableFactorOptionEmitter.CreateSequence(derivedAlias));
            return true;
        }

        /// <summary>
        /// Builds one pivoted cell as agg(CASE WHEN column = in_value THEN arg END) AS alias. It
        /// fails when the aggregate's argument cannot be extracted or when the FOR clause is not a
        /// single column. On failure, result gets a "*" placeholder only because an out parameter
        /// must be assigned.
        /// </summary>
        private static bool TryBuildConditionalAggregate(
            SqlPivotOperation pivot,
            SqlPivotInItem inItem,
            SqlAggregateExpressionAs aggregate,
            string outputAlias,
            bool countStar,
            OraToSnowContext ctx,
            out SqlExpr result)
        {
            SqlExpr argument;
            if (!TryGetAggregateArgument(aggregate, out argument) ||
                !(pivot.For.Columns is SqlPivotSingleColumn pivotColumn))
            {
                result = Sql.SingleNameExpr("*");
                return false;
            }

            SqlExpr condition = Sql.Eql(pivotColumn.Column.ToNameExpr(), inItem.Expr);
            SqlExpr whenResult;
            // For an aggregate flagged as COUNT(*), the CASE yields the literal 1 instead of the
            // argument. Rows whose pivot value differs get NULL from the CASE, which has no ELSE,
            // so only matching rows are counted.
            if (countStar)
            {
                whenResult = Sql.SignedNumericLiteral(1);
            }
            else
            {
                whenResult = argument;
            }
            var caseExpr = Sql.CaseExpr(
                null,
                new List<SqlCaseOption>
                {
                    Sql.CaseWhen(condition, whenResult)
                });

            result = Sql.ExprAlias(
                CopyAggregateWithArgument(aggregate, caseExpr, ctx),
                Sql.AsClause(Sql.SimpleName(outputAlias), true));
            return true;
        }

        /// <summary>
        /// Rebuilds the aggregate with its argument replaced. In the Value1 form, a composite first
        /// argument is copied through its own Copy with the new inner argument, and any other first
        /// argument becomes a plain argument. In both cases the new list holds just that one
        /// argument. In the Value2 form, the argument is passed straight to Copy.
        /// </summary>
        private static SqlExpr CopyAggregateWithArgument(
            SqlAggregateExpressionAs aggregate,
            SqlExpr argument,
            OraToSnowContext ctx)
        {
            if (aggregate.Function.HasValue1)
            {
                SqlArgumentBase newArg;
                // Indexing [0] relies on TryGetAggregateArgument having already accepted exactly
                // one argument.
                if (aggregate.Function.Value1.ArgumentList.Arguments[0] is SqlCompositeArgument compositeArg)
                {
                    newArg = compositeArg.Copy(
                        null,
                        Sql.Argument(argument),
                        null,
                        ctx);
                }
                else
                {
                    newArg = Sql.Argument(argument);
                }
                var newArgs = new List<SqlArgumentBase> { newArg };
                return aggregate.Function.Value1.Copy(null, Sql.ArgumentList(newArgs), ctx);
            }

            return aggregate.Function.Value2.Copy(null, argument, ctx);
        }

        /// <summary>
        /// In the Value1 form, only a single argument is accepted, either a plain SqlArgument or a
        /// composite whose Argument holds a SqlArgument. Anything else fails with a "*"
        /// placeholder. The Value2 form always succeeds with its ValueExpression.
        /// </summary>
        private static bool TryGetAggregateArgument(
            SqlAggregateExpressionAs aggregate,
            out SqlExpr argument)
        {
            if (aggregate.Function.HasValue1)
            {
                var arguments = aggregate.Function.Value1.ArgumentList.Arguments;
                if (arguments.Count == 1 &&
                    arguments[0] is SqlArgument sqlArgument)
                {
                    argument = sqlArgument.Expr;
                    return true;
                }

                if (arguments.Count == 1 &&
                    arguments[0] is SqlCompositeArgument composite &&
                    composite.Argument.HasValue &&
                    composite.Argument.Value is SqlArgument args)
                {
                    argument = args.Expr;
                    return true;
                }

                argument = Sql.SingleNameExpr("*");
                return false;
            }

            argument = aggregate.Function.Value2.ValueExpression;
            return true;
        }

        /// <summary>
        /// Succeeds only for the Value1 alternative of ItemsOrSubquery when every item is a
        /// SqlPivotInItem. A foreign item resets the list and fails, and an empty list also fails.
        /// </summary>
        private static bool TryGetInItems(
            SqlPivotOperation pivot,
            out List<SqlPivotInItem> inItems)
        {
            inItems = new List<SqlPivotInItem>();
            var inClause = pivot.For.InClause;
            if (!inClause.ItemsOrSubquery.HasValue1)
            {
                return false;
            }

            foreach (var item in inClause.ItemsOrSubquery.Value1.Items)
            {
                if (!(item is SqlPivotInItem inItem))
                {
                    inItems = new List<SqlPivotInItem>();
                    return false;
                }

                inItems.Add(inItem);
            }

            return inItems.Count > 0;
        }

        private static SqlAsCorrelationName BuildDerivedTableAlias(
            SqlPivotOperation pivot,
            string defaultAlias)
        {
            // An explicit pivot alias is reproduced, passing whether Aas is present; the default
            // alias is emitted with false.
            if (pivot.AsDerivedTableName.HasValue)
            {
                var alias = pivot.AsDerivedTableName.Value;
                return Sql.AsCorrelationName(
                    alias.Aas.HasValue,
                    alias.Name);
            }

            return Sql.AsCorrelationName(
                false,
                Sql.SimpleName(defaultAlias));
        }
    }
}
