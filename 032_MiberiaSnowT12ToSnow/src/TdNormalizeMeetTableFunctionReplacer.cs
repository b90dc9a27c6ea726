/*
 * Rewrites a table-function call that TdNormalizeMeetCall.TryRead accepts into a derived table
 * built from four nested SELECTs, which merges periods that touch within each key. IsApplicable
 * reads the call and keeps it in the local context, and NewNode reads it back from there. NewNode
 * then chains the stages in order: number the rows per key by period bounds, flag each row that
 * starts a new run, turn the flags into a running group id, and aggregate each group. Each stage
 * becomes the derived table in the FROM clause of the next stage. The outermost stage is given the
 * call's table alias and output column names.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// The class is exported to MEF under this contract name as an IExtensibleAstDelegate.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdNormalizeMeetTableFunctionReplacer
        : TdSingleReplaceAstDelegate<TdTableFunction, SqlFromElement, T12ToSnowReplacerContext, TdNormalizeMeetLocalContext>
    {
        /// <summary>
        /// This is passed as a plain name expression, so the COUNT column is emitted with a bare
        /// star argument.
        /// </summary>
        private const string CountAllArgument = "*";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(TdTableFunction node, T12ToSnowReplacerContext context, out TdNormalizeMeetLocalContext localCtx)
        {
            // The out parameter gets a default value so that it is assigned on both false paths.
            localCtx = default;

            // Because of short-circuiting, the call is only read after the base check passes, and
            // either failure leaves the node unchanged.
            if (!base.IsApplicable(node, context, out _) || !TdNormalizeMeetCall.TryRead(node, context, out TdNormalizeMeetCall call))
            {
                return false;
            }

            // NewNode reads the parsed call back from this context instead of parsing the node
            // again.
            localCtx = new(call);

            return true;
        }

        protected override SqlFromElement NewNode(TdTableFunction node, T12ToSnowReplacerContext ctx, ref TdNormalizeMeetLocalContext localCtx)
        {
            TdNormalizeMeetCall call = localCtx.Call;
            // The order matters, because each stage selects from the stage before it and relies on
            // the columns that stage added (RowNumber, then GroupStartFlag, then GroupID).
            SqlSelect orderedRows = BuildOrderedRows(call);
            SqlSelect flaggedRows = BuildFlaggedRows(call, orderedRows);
            SqlSelect groupedRows = BuildGroupedRows(call, flaggedRows);
            SqlSelect mergedRows = BuildMergedRows(call, groupedRows);

            // The output names are applied by position to the merged columns: the keys, then the
            // constructed period, then COUNT when it is present.
            return Sql.DerivedTableFactor(
                Sql.SubQuery(mergedRows, true, true),
                new List<ISqlTableFactorOption>
                {
                    Sql.AsCorrelationName(true, Sql.SimpleName(call.TableAlias)),
                    Sql.ColumnNameList(Sequence.Create<SqlName, SqlComma>(call.OutputNames.Select(name => (SqlName)Sql.SimpleName(name)).ToList()))
                });
        }

        private static SqlSelect BuildOrderedRows(TdNormalizeMeetCall call)
        {
            string rowNumberFunction = "ROW_NUMBER";
            List<SqlExpr> arguments = [];
            TdNormalizeMeetCall capturedCall = call;

            // ROW_NUMBER takes no arguments and is partitioned by the key columns. Rows are
            // ordered by PERIOD_BEGIN and then PERIOD_END of the period column, which gives a
            // stable sequence for LAG to walk.
            SqlCompositeFunction rowNumber = BuildWindowFunction(
                rowNumberFunction,
                arguments,
                capturedCall,
                [
                    BuildPeriodBound("PERIOD_BEGIN", call),
                    BuildPeriodBound("PERIOD_END", call)
                ]);

            List<SqlExpr> columns = BuildInputColumns(call);
            columns.Add(Alias(rowNumber, "RowNumber"));

            SqlTableOrQueryFactor tableReference = Sql.TableOrQueryFactor(Sql.SimpleName(call.SourceName));

            return BuildSelect(columns, tableReference);
        }

        private static SqlSelect BuildFlaggedRows(TdNormalizeMeetCall call, SqlSelect orderedRows)
        {
            string lagFunction = "LAG";

            // This compares the current row's begin with the previous row's end, in RowNumber
            // order within the same keys. EQUAL_NULL treats two nulls as equal. On the first row
            // of a partition LAG yields null, so the test is true there only if the begin is also
            // null.
            SqlFunctionExpr previousPeriodIsClosed =
                BuildFunction(
                    "EQUAL_NULL",
                    BuildPeriodBound("PERIOD_BEGIN", call),
                    BuildWindowFunction(
                        lagFunction,
                        [BuildPeriodBound("PERIOD_END", call)],
                        call,
                        [Sql.SingleNameExpr("RowNumber")]));

            // For periods [1,3), [3,5) and [6,8) under one key, the flags come out as 1, 0, 1.
            SqlCaseExpr groupStartFlag =
                Sql.CaseExpr(
                    null,
                    new List<SqlCaseOption>
                    {
                        // Keep contiguous periods with equal bounds in the same group.
                        Sql.CaseWhen(previousPeriodIsClosed, Sql.SignedNumericLiteral(Sql.Literal(0))),
                        Sql.CaseElse(Sql.SignedNumericLiteral(Sql.Literal(1)))
                    });

            List<SqlExpr> columns = BuildInputColumns(call);
            columns.Add(Sql.SingleNameExpr("RowNumber"));
            columns.Add(Alias(groupStartFlag, "GroupStartFlag"));

            return BuildSelect(columns, Sql.DerivedTableFactor(Sql.SubQuery(orderedRows, true, true)));
        }

        private static SqlSelect BuildGroupedRows(TdNormalizeMeetCall call, SqlSelect flaggedRows)
        {
            // A ROWS frame from UNBOUNDED PRECEDING makes SUM a running total up to the current
            // row, rather than a total over the whole partition.
            SqlWindowFrameClause groupRunFrame =
                Sql.WindowFrameClause(
                    Sql.RowsUnit(),
                    Sql.WindowFrameExtent(Sql.UnboundedPreceding()));

            string sumFunction = "SUM";

            // The running sum of the flags 1, 0, 1 gives group ids 1, 1, 2. The ids restart in
            // each key partition, so the merge step must group by the keys as well.
            SqlCompositeFunction groupId =
                BuildWindowFunction(
                    sumFunction,
                    [Sql.SingleNameExpr("GroupStartFlag")],
                    call,
                    [Sql.SingleNameExpr("RowNumber")],
                    groupRunFrame);

            List<SqlExpr> columns = BuildInputColumns(call);
            columns.Add(Alias(groupId, "GroupID"));

            return
                BuildSelect(
                    columns,
                    Sql.DerivedTableFactor(Sql.SubQuery(flaggedRows, true, true)));
        }

        private static SqlSelect BuildMergedRows(TdNormalizeMeetCall call, SqlSelect groupedRows)
        {
            // With the example groups, MIN and MAX give [1,5) for group 1 and [6,8) for group 2.
            SqlFunctionExpr periodStart = BuildFunction("MIN", BuildPeriodBound("PERIOD_BEGIN", call));
            SqlFunctionExpr periodEnd = BuildFunction("MAX", BuildPeriodBound("PERIOD_END", call));

            List<SqlExpr> columns = BuildKeyColumns(call);
            columns.Add(BuildFunction("PERIOD_CONSTRUCT", periodStart, periodEnd));

            // COUNT(*) counts the input rows that were merged into each group, for example 2 for
            // the group [1,5).
            if (call.HasCount)
            {
                columns.Add(BuildFunction("COUNT", Sql.SingleNameExpr(CountAllArgument)));
            }

            // GroupID is used for grouping but is not selected, so it does not appear in the
            // output columns.
            List<SqlGroupingElement> groupingElements =
                BuildKeyColumns(call)
                    .Append(Sql.SingleNameExpr("GroupID"))
                    .Select(column => (SqlGroupingElement)Sql.GroupingExpr(column))
                    .ToList();

            List<SqlFromElement> fromElements =
                [
                    Sql.DerivedTableFactor(Sql.SubQuery(groupedRows, true, true))
                ];

            List<SqlSelectBodyClause> clauses =
                [
                    Sql.FromClause(true, fromElements),
                    Sql.GroupBy(groupingElements, null)
                ];

            return
                Sql.Select(
                    Sql.SelectBody(null, columns, clauses));
        }

        /// <summary>
        /// This builds a SELECT whose only clause is a FROM with a single element: no WHERE, GROUP
        /// BY or ORDER BY.
        /// </summary>
        private static SqlSelect BuildSelect(List<SqlExpr> columns, SqlFromElement from)
        {
            List<SqlFromElement> fromElements = [from];
            List<SqlSelectBodyClause> clauses = [Sql.FromClause(true, fromElements)];

            return
                Sql.Select(
                    Sql.SelectBody(null, columns, clauses));
        }

        private static List<SqlExpr> BuildKeyColumns(TdNormalizeMeetCall call)
        {
            // A fresh list is built on each call, so callers can append to it without affecting
            // other stages.
            return [.. call.KeyNames.Select(name => Sql.SingleNameExpr(name))];
        }

        private static List<SqlExpr> BuildInputColumns(TdNormalizeMeetCall call)
        {
            List<SqlExpr> columns = BuildKeyColumns(call);
            // The raw period column is carried through each stage, because the later stages call
            // PERIOD_BEGIN and PERIOD_END on it again.
            columns.Add(Sql.SingleNameExpr(call.PeriodName));
            return columns;
        }

        private static SqlFunctionExpr BuildPeriodBound(string boundFunctionName, TdNormalizeMeetCall call)
        {
            SqlExpr period = Sql.SingleNameExpr(call.PeriodName);

            return BuildFunction(boundFunctionName, period);
        }

        /// <summary>
        /// Each expression in the params array is wrapped as a positional argument, in the order
        /// given.
        /// </summary>
        private static SqlFunctionExpr BuildFunction(string functionName, params SqlExpr[] arguments)
        {
            SqlArgumentList argumentList = Sql.ArgumentList(arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToArray());

            return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), argumentList);
        }

        /// <summary>
        /// Every window built here is partitioned by the key columns. The frame is added only when
        /// a caller passes one, which only the SUM stage does.
        /// </summary>
        private static SqlCompositeFunction BuildWindowFunction(
            string functionName,
            List<SqlExpr> arguments,
            TdNormalizeMeetCall call,
            List<SqlExpr> orderBy,
            SqlWindowFrameClause? frame = null)
        {
            SqlWindowPartitionClause partitionClause = Sql.WindowPartitionClause(partitionReference: Sequence.Create<SqlExpr, SqlComma>(BuildKeyColumns(call)));
            // The ORDER BY values are built with no explicit direction.
            List<SqlOrderByValue> values = [.. orderBy.Select(expr => Sql.OrderDirection(expr))];
            SqlOrderBy ordering = Sql.OrderBy(values);
            SqlWindowSpecification windowSpecification = Sql.WindowSpecification(null, partitionClause, ordering, frame);

            SqlArgumentList argumentList = Sql.ArgumentList(arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToArray());

            return Sql.CompositeFunction(Sql.SingleNameExpr(functionName), argumentList, new List<ISqlPostFunction> { Sql.OverExpression(windowSpecification) });
        }

        private static SqlExprAlias Alias(SqlExpr expr, string name)
        {
            // The alias is written with an explicit AS.
            return Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(name), true));
        }
    }
}
