/*
 * Rewrites a BigQuery GENERATE_DATE_ARRAY call as a Snowflake scalar subquery over a recursive
 * CTE. IsApplicable and NewNode both go through TryResolveStep, which accepts only two-argument
 * calls, or three-argument calls whose interval amount is a nonzero integer literal, and yields
 * the DATEADD unit and signed step. NewNode anchors the CTE on the start cast to DATE, advances by
 * the step while within the end bound, and aggregates the rows into an ordered array. The sign of
 * the step picks both the comparison and the sort direction, so every builder must get the same
 * ascending flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// BigQuery: GENERATE_DATE_ARRAY(start, end) / GENERATE_DATE_ARRAY(start, end, INTERVAL n unit)
    ///
    ///   Output: the list of DATE values from start stepping by (n * unit).
    ///
    /// The replacement is a subquery over a recursive CTE that produces the dates with
    /// DATEADD, aggregated into an ordered ARRAY with ARRAY_AGG and wrapped in COALESCE
    /// so that an empty range yields ARRAY_CONSTRUCT().
    ///
    /// For the common daily form GENERATE_DATE_ARRAY(start, end) the step is one day.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQGenerateDateArrayReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// These names are emitted verbatim into the generated SQL, and FromCte, Column and the CTE
        /// column list all reference them, so they must stay in step.
        /// </summary>
        private const string CteName = "DATE_RANGE";
        private const string CteColumn = "DATE_VALUE";
        private const int DefaultStep = 1;

        protected override object SelectionKey => "GENERATE_DATE_ARRAY";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return TryResolveStep(node, out _, out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The step is resolved from the original node when the context has one, while start
            // and end come from the current node. The boolean result is discarded, so an
            // unresolvable original keeps the defaults DAY and 1.
            var ogNode = ctx.OriginalNode as SqlFunctionExpr ?? node;
            TryResolveStep(ogNode, out var datePart, out int step);

            AssessmentDecorations.SetMigrationStatus(
                (SqlFunctionExpr)ctx.OriginalNode,
                ctx.ItemInstance,
                FunctionMigrationStatus.Pending);

            var startExpr = node.ArgumentList.Arguments[0].GetExpr();
            var endExpr = node.ArgumentList.Arguments[1].GetExpr();
            // A negative step walks backwards: INTERVAL -3 DAY gives step -3, so bounds use >= and
            // the array is sorted descending.
            bool ascending = step > 0;

            var anchorSelect = Sql.Select(
                Sql.SelectBody(
                    null,
                    new List<SqlExpr> { CastToDate(startExpr) },
                    null));

            // The recursive member only emits the next date while it has not passed the end, which
            // is what stops the recursion; with unit MONTH and step 2 each row is two months after
            // the previous one.
            var recursiveSelect = Sql.Select(
                Sql.SelectBody(
                    null,
                    new List<SqlExpr> { DateAdd(datePart, step) },
                    new List<SqlSelectBodyClause>
                    {
                        FromCte(),
                        Sql.WhereClause(Compare(DateAdd(datePart, step), endExpr, ascending))
                    }));

            var anchorAndRecursive = Sql.SetOperation(
                anchorSelect,
                new SqlSetOperationPart[]
                {
                    Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), recursiveSelect)
                });

            var cte = Sql.CommonTableExpression(
                Sql.SimpleName(CteName),
                anchorAndRecursive,
                true,
                Sql.ColumnNameList(Zenletia.Common.AST.Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(CteColumn))),
                true);

            // The bound is applied again here so that the anchor row is dropped when start already
            // lies beyond end, leaving no rows for the empty-range case.
            var arraySelect = Sql.Select(
                Sql.SelectBody(
                    null,
                    new List<SqlExpr> { BuildArrayAggregation(ascending) },
                    new List<SqlSelectBodyClause>
                    {
                        FromCte(),
                        Sql.WhereClause(Compare(Column(), endExpr, ascending))
                    }));

            var withClause = Sql.WithCte(
                arraySelect,
                null,
                new SqlWithElement[] { cte },
                null);

            return Sql.SubQuery(withClause, true, true);
        }

        private static bool TryResolveStep(SqlFunctionExpr node, out string datePart, out int step)
        {
            datePart = "DAY";
            step = DefaultStep;

            var args = node.ArgumentList.Arguments;

            // Two arguments mean the daily default: unit DAY, step 1.
            if (args.Count == 2)
            {
                return true;
            }

            // The amount must be an integer literal. Zero is refused because DATEADD by 0 would
            // never move past the anchor, so the recursive WHERE would never turn false.
            if (args.Count == 3
                && BQSubIntervalHelper.TryGetParts(
                    args[2].GetExpr(),
                    out string wrapper,
                    out var amount,
                    out bool negative)
                && amount is SqlLiteralExpr amountLiteral
                && int.TryParse(amountLiteral.Literal.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int parsedStep)
                && parsedStep != 0)
            {
                // The unit becomes the DATEADD date part, and the helper's negative flag flips the
                // sign: amount 5 with negative set gives step -5.
                datePart = wrapper.ToUpperInvariant();
                step = negative ? -parsedStep : parsedStep;
                return true;
            }

            return false;
        }

        private static SqlExpr CastToDate(SqlExpr expr)
        {
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Date));
            return Sql.ExplicitCast(expr, dataType);
        }

        private static SqlSingleNameExpr Column() => Sql.SingleNameExpr(CteColumn);

        private static SqlFromClause FromCte()
            => Sql.FromClause(
                true,
                Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(
                    Sql.TableOrQueryFactor(Sql.SimpleName(CteName), null)));

        /// <summary>
        /// Produces DATEADD(part, step, DATE_VALUE). It is used both as the recursive select value
        /// and in that select's WHERE, so the value tested equals the value emitted.
        /// </summary>
        private static SqlFunctionExpr DateAdd(string datePart, int step)
        {
            var func = Sql.FunctionExpr(
                Sql.SingleNameExpr("DATEADD"),
                Sql.ArgumentList(
                    new List<SqlArgumentBase>
                    {
                        Sql.Argument(Sql.SingleNameExpr(datePart)),
                        Sql.Argument(Sql.SignedNumericLiteral(step, null)),
                        Sql.Argument(Column())
                    }));

            return func;
        }

        /// <summary>
        /// Both directions are inclusive, so end is part of the array when a step lands exactly on
        /// it.
        /// </summary>
        private static SqlExpr Compare(SqlExpr left, SqlExpr right, bool ascending)
            => ascending ? Sql.LtEq(left, right) : Sql.GtEq(left, right);

        /// <summary>
        /// Sorting in the walk direction keeps the array in generation order, and COALESCE
        /// substitutes ARRAY_CONSTRUCT() when the aggregate yields NULL.
        /// </summary>
        private static SqlExpr BuildArrayAggregation(bool ascending)
        {
            var orderDir = ascending
                ? Sql.OrderDirection(Column())
                : Sql.OrderDirection(Column(), Sql.AscDescDirection(Direction.Desc));

            var aggregation = Sql.CompositeFunction(
                Sql.SingleNameExpr("ARRAY_AGG"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Column()) }),
                new ISqlPostFunction[]
                {
                    Sql.WithinGroup(true, true, Sql.OrderBy(new SqlOrderByValue[] { orderDir }))
                });

            var construct = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT"), Sql.ArgumentList(null));

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(
                    new List<SqlArgumentBase>
                    {
                        Sql.Argument(aggregation),
                        Sql.Argument(construct)
                    }));
        }
    }
}
