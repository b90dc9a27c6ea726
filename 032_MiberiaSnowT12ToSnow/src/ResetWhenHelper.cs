/*
 * Rewrites a SELECT that has a window function with a reset condition into two nested derived
 * tables. The condition is a binary comparison whose right side is a window call, or the alias of
 * one. It becomes a 0/1 CASE column named dynamic_part in an inner select over the original FROM
 * clause. A middle select takes a running SUM of that column over the window's own partition and
 * ordering, as new_dynamic_part. The returned FROM clause wraps that middle select.
 * IsResetWhenTransformationRequired yields the decoration dictionary that
 * EmitSfFromClauseWithResetWhenFunctionality reads its inputs from.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported through MEF as IResetWhenHelper; the class keeps no instance fields, so one
    /// instance can serve any number of selects.
    /// </summary>
    [Export(typeof(IResetWhenHelper))]
    public class ResetWhenHelper : IResetWhenHelper
    {
        /// <summary>
        /// Alias of the 0/1 condition column in the inner select, and the only argument of the
        /// outer SUM.
        /// </summary>
        private const string DynamicPartConst = "dynamic_part";
        /// <summary>
        /// Alias of the running SUM in the middle select.
        /// </summary>
        private const string NewDynamicPartConst = "new_dynamic_part";
        /// <summary>
        /// Alias given to an inline window call so the CASE and the middle select can refer to its
        /// value by name.
        /// </summary>
        private const string PreviousValueConst = "previous_value";

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        public SqlFromClause? EmitSfFromClauseWithResetWhenFunctionality(SqlSelectBody selectBody, Dictionary<string, object> decoration)
        {
            // Both keys must be present: a missing index falls back to -1 and a missing expression
            // to null, and either returns null without touching selectBody. The casts throw if a
            // stored value has another type.
            var windowFunctionColumnIndex = decoration.TryGetValue("windowFunctionColumnIndex", out var colIndexObj)
                ? (int)colIndexObj
                : -1;
            var windowOrderByExpression = decoration.TryGetValue("windowOrderByExpression", out var windowOrderByExpressionObj)
                ? (SqlExpr)windowOrderByExpressionObj
                : null;

            if (windowFunctionColumnIndex == -1 ||
                windowOrderByExpression == null ||
                !TransformResetWhen(selectBody, windowFunctionColumnIndex, windowOrderByExpression, out var transformedFromClause))
            {
                return null;
            }

            return transformedFromClause;
        }

        public bool IsResetWhenTransformationRequired(SqlSelectBody node, T12ToSnowReplacerContext ctx, out Dictionary<string, object> decoration)
        {
            // A non-null decoration marks a select with a reset condition; the same dictionary
            // carries the column index and order-by expression used later.
            decoration = Decorations.GetDecorationSelectHasResetWhenCondition(node, ctx.ItemInstance);
            return decoration != null;
        }

        /// <summary>
        /// Finds the window call that the comparison tests against. For x &gt; &lt;window call&gt;,
        /// the call is returned and the name stays null. For x &gt; p, where the select list has
        /// &lt;window call&gt; AS p, both the call and p are returned. Any other right operand, or
        /// a name with no matching aliased window column, gives false.
        /// </summary>
        public bool FoundConditionalWindowFunction(
            SqlBinaryOperation sqlCalculationOperation,
            Sequence<SqlExpr, SqlComma> sourceColumnList,
            out TdWindowUDF? conditionalWindowFunction, 
            out SqlName? conditionalExprName)
        {
            conditionalWindowFunction = null;
            conditionalExprName = null;

            if (sqlCalculationOperation.Right is TdWindowUDF rightPartTdWindowUdf)
            {
                conditionalWindowFunction = rightPartTdWindowUdf;
                return true;
            }

            if (sqlCalculationOperation.Right is ISqlName rightPartName)
            {
                if (ExtractFirstOrDefaultWindowColumnWithGivenAlias(sourceColumnList, rightPartName.GetName()) is not SqlExprAlias foundedItem)
                    return false;

                // The cast holds because the lookup only matches aliases whose expression is a
                // TdWindowUDF.
                conditionalWindowFunction = (TdWindowUDF)foundedItem.Expr;
                conditionalExprName = foundedItem.Alias.Value.Name;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matching uses ordinal, case-sensitive string equality, and only the first matching
        /// column is used.
        /// </summary>
        private static SqlExpr? ExtractFirstOrDefaultWindowColumnWithGivenAlias(Sequence<SqlExpr, SqlComma> sourceColumnList, string alias) =>
            sourceColumnList.FirstOrDefault(item =>
                item is SqlExprAlias { Expr: TdWindowUDF } exprAlias &&
                exprAlias.Alias.HasValue &&
                exprAlias.Alias.Value?.Name is { } name &&
                name.GetName().Equals(alias));

        /// <summary>
        /// Produces through the ref parameters the pieces TransformResetWhen assembles; a false
        /// result returns before any of them is assigned.
        /// </summary>
        private bool CouldGetNewWindowFunctions(
            SqlExpr windowOrderByExpression,
            Sequence<SqlExpr, SqlComma> sourceColumnList,
            ref SqlExprAlias innerWindowFunction,
            ref SqlWindowFunctionExpr outerWindowFunction,
            ref SqlExprAlias caseExpressionColumn)
        {
            if (windowOrderByExpression is not SqlBinaryOperation sqlCalculationOperation)
            {
                return false;
            }

            // The window call must carry an inline specification, because its partition and
            // ordering are reused for the running sum below.
            if (!(FoundConditionalWindowFunction(
                sqlCalculationOperation,
                sourceColumnList,
                out var conditionalWindowFunction,
                out var conditionalExprName) &&
                conditionalWindowFunction.NameOrSpecification.NameOrSpec.HasValue2))
            {
                return false;
            }

            // If the condition named an aliased column, the CASE compares against that name and no
            // column is added. An inline call instead gets its own previous_value column.
            if (conditionalExprName is not null)
            {
                caseExpressionColumn = GetCaseExprColumn(sqlCalculationOperation, conditionalExprName.GetName());
                innerWindowFunction = null;
            }
            else
            {
                caseExpressionColumn = GetCaseExprColumn(sqlCalculationOperation, PreviousValueConst);
                innerWindowFunction = Sql.ExprAlias(
                    conditionalWindowFunction,
                    Sql.AsClause(
                        Sql.SimpleName(PreviousValueConst),
                        aas: true));
            }

            var function = conditionalWindowFunction.Function;
            var rightPart = (SqlWindowSpecification)conditionalWindowFunction.NameOrSpecification.NameOrSpec.Value;
            // The frame ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW makes the SUM cumulative
            // within each partition.
            var frameClause = Sql.WindowFrameClause(
                Sql.RowsUnit(),
                Sql.WindowFrameExtent(
                    Sql.WindowFrameBetween(
                        Sql.UnboundedPreceding(),
                        Sql.WindowCurrentRow())));

            // Copy keeps the original partition and ordering and replaces only the frame.
            var windowSpecification = Sql.WindowNameOrSpecification(
                rightPart.Copy(frameClause: frameClause));

            // The outer call is SUM with dynamic_part as its only argument, replacing the original
            // function and arguments.
            var outerFunctionExpr =
                Sql.FunctionExpr(
                    Sql.SingleNameExpr("SUM"),
                    Sql.ArgumentList(
                        Sequence.Create<SqlArgumentBase, SqlComma>(
                            Sql.Argument(
                                Sql.SingleNameExpr(DynamicPartConst)))));

            outerWindowFunction = Sql.WindowFunctionExpr(
                outerFunctionExpr,
                windowSpecification);

            return outerWindowFunction is not null;
        }

        /// <summary>
        /// Keeps the left side and operator and swaps only the right operand. For x &gt; &lt;window
        /// call&gt; with previous_value it yields (CASE WHEN x &gt; previous_value THEN 1 ELSE 0
        /// END) AS dynamic_part.
        /// </summary>
        private SqlExprAlias GetCaseExprColumn(SqlBinaryOperation binaryOperation, string binaryExprRightPartName)
        {
            var caseExpr = Sql.CaseExpr(
                null,
                Sequence.Create<SqlCaseOption>(
                    Sql.CaseWhen(
                        binaryOperation.Copy(right: Sql.SingleNameExpr(binaryExprRightPartName)),
                        Sql.SignedNumericLiteral(1)),
                    Sql.CaseElse(
                        Sql.SignedNumericLiteral(0))));

            return Sql.ExprAlias(
                Sql.ParenthesizedExpr(
                    Sequence.Create<SqlExpr, SqlComma>(caseExpr)),
                Sql.AsClause(
                    Sql.SimpleName(
                        DynamicPartConst),
                    aas: true));
        }

        /// <summary>
        /// Mutates and returns the list it is given; List.RemoveAt throws
        /// ArgumentOutOfRangeException if the index is not a valid position.
        /// </summary>
        private List<SqlExpr> GetColumnsWithoutWindowFunction(List<SqlExpr> columns, int windowFunctionColumnIndex)
        {
            columns.RemoveAt(windowFunctionColumnIndex);

            return columns;
        }

        private bool TransformResetWhen(
            SqlSelectBody selectBody,
            int windowFunctionColumnIndex,
            SqlExpr windowOrderByExpression,
            out SqlFromClause outputFromClause)
        {
            outputFromClause = null;
            SqlExprAlias? innerWindowFunction = null;
            SqlWindowFunctionExpr? outerWindowFunction = null;
            SqlExprAlias? caseExpressionColumn = null;

            // A FROM clause is required, and only that clause is carried into the inner select;
            // other clauses of selectBody are not copied.
            if (selectBody.SelectBodyClauses.FirstOrDefault(clause => clause is SqlFromClause) is not SqlFromClause fromClause ||
                !CouldGetNewWindowFunctions(
                    windowOrderByExpression,
                    selectBody.Columns,
                    ref innerWindowFunction,
                    ref outerWindowFunction,
                    ref caseExpressionColumn))
            {
                return false;
            }

            // Working on a copy leaves selectBody.Columns itself unchanged.
            var sourceSelectBodyColumns = selectBody.Columns.ToList();

            var columns = GetColumnsWithoutWindowFunction(sourceSelectBodyColumns, windowFunctionColumnIndex);

            // Copied before the additions below, so the middle select receives the remaining
            // columns but neither the raw window call nor dynamic_part.
            var newSectionColumns = new List<SqlExpr>(columns);

            if (innerWindowFunction is not null)
            {
                columns.Add(innerWindowFunction);
                // The middle select passes previous_value through by name.
                newSectionColumns.Add(Sql.SingleNameExpr(PreviousValueConst));
            }

            columns.Add(caseExpressionColumn);

            // Inner select: remaining columns, the optional previous_value call, and dynamic_part,
            // over the original FROM clause.
            var selectBodyInternal = Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(columns),
                selectBodyClauses: new List<SqlSelectBodyClause>() { fromClause }.ToSeq());

            var sqlQueryDerivedTable = Sql.DerivedTableFactor(
                Sql.SubQuery(
                    Sql.Select(
                        selectBodyInternal), true, true));

            // Running count of rows meeting the condition. For example, dynamic_part values 0, 1,
            // 0, 1 give new_dynamic_part 0, 1, 1, 2, so each row where the condition holds starts
            // a new value.
            var neItem = Sql.ExprAlias(
                outerWindowFunction,
                Sql.AsClause(Sql.SimpleName(NewDynamicPartConst), aas: true));

            newSectionColumns.Add(neItem);

            var selectBodyToBeShared = Sql.SelectBody(
                columns: Sequence.Create<SqlExpr, SqlComma>(newSectionColumns),
                selectBodyClauses: new List<SqlSelectBodyClause>
                {
                    Sql.FromClause(
                        from: true,
                        tables: Sequence.Create<SqlFromElement, SqlComma>(
                            sqlQueryDerivedTable))
                }.ToSeq());

            var selectBodyDerivedTable = Sql.DerivedTableFactor(
                Sql.SubQuery(
                    Sql.Select(
                        selectBodyToBeShared), true, true));

            // The returned clause holds just the middle select as a single derived table.
            outputFromClause = Sql.FromClause(
                from: true,
                tables: Sequence.Create<SqlFromElement, SqlComma>(
                    selectBodyDerivedTable));

            return true;
        }
    }
}
