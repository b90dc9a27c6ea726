using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Provides helper methods for transforming Oracle's <c>ROW_LIMITING_CLAUSE</c>
    /// into the equivalent Snowflake constructs:
    /// <list type="bullet">
    ///     <item>
    ///         <description>
    ///         <b><c>WITH TIES</c></b> – Translated to the ANSI <c>RANK()</c> window function,
    ///         enabling equivalent tie-retention behavior in Snowflake.
    ///         Learn more at: https://docs.oracle.com/en/database/oracle/oracle-database/26/sqlrf/SELECT.html#GUID-CFA006CA-6FF1-4972-821D-3C32DCFEB706
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <description>
    ///         <b><c>PERCENT ROWS</c></b> – Translated to the ANSI <c>ROW_NUMBER()</c> window function,
    ///         with a <c>QUALIFY</c> clause that keeps the rows whose position falls
    ///         below the requested percentage threshold.
    ///         Learn more at: https://docs.oracle.com/en/database/oracle/oracle-database/26/sqlrf/SELECT.html#GUID-CFA006CA-6FF1-4972-821D-3C32DCFEB706
    ///         </description>
    ///     </item>
    /// </list>
    /// </summary>
    public static class OraRowLimitingClauseTransformationUtils
    {
        private static readonly SqlEmit sql = SqlEmit.Instance;
        private static readonly SfEmit sf = SfEmit.Instance;
        private static readonly SqlSingleNameExpr nullValue = sql.SingleNameExpr(Null);

        private const string Null = "NULL";
        private const string Rank = "RANK";
        private const string RowNumber = "ROW_NUMBER";
        private const string Count = "COUNT";
        private const string Asterisk = "*";

        private const int One = 1;
        private const int OneHundred = 100;

        /// <summary>
        /// Determines whether the ORDER BY clause must be moved from the main
        /// SELECT to the QUALIFY clause for the given SELECT body node.
        /// <para>
        /// This is necessary for <c>WITH TIES</c> and <c>PERCENT</c> variants on Oracle, where the ORDER BY clause needs
        /// to be applied within the window function rather than at the query level.
        /// </para>
        /// </summary>
        /// <param name="node">The Oracle SELECT body node to inspect.</param>
        /// <returns><c>true</c> if the ORDER BY clause should be moved to the QUALIFY clause; otherwise, <c>false</c>.</returns>
        public static bool ShouldMoveOrderBy(OraSelectBody node)
            => HasWithTies(node) || HasPercent(node);

        /// <summary>
        /// Converts the Oracle row-limiting clause of the given SELECT body into
        /// its Snowflake equivalent
        /// </summary>
        /// <param name="node">
        /// The Oracle SELECT body whose <c>ROW_LIMITING_CLAUSE</c> needs processing.
        /// </param>
        /// <param name="orderBy">
        /// The ORDER BY clause from the main SELECT (may be <c>null</c> when the
        /// original query has no ORDER BY).
        /// </param>
        /// <param name="qualify">
        /// When the method returns <c>true</c>, contains the ANSI <see cref="SqlQualify"/>
        /// expression to be appended after the main SELECT expression.
        /// Is <c>null</c> when the method returns <c>false</c>.
        /// </param>
        /// <param name="fetchLimit">
        /// The value to use in the <c>FetchLimit</c> property of the SELECT for the
        /// standard (non-special) cases, or <c>null</c> for the special cases.
        /// </param>
        /// <param name="ctx">Transformation context (passed through; available for logging).</param>
        public static void ProcessRowLimitingClause(
            OraSelectBody node,
            SqlOrderBy? orderBy,
            out SqlQualify? qualify,
            out SfFetchLimit? fetchLimit,
            OraToSnowContext ctx)
        {
            qualify = null;
            fetchLimit = null;
            // A missing clause leaves both outputs null, so the SELECT keeps no FETCH, LIMIT or
            // QUALIFY.
            if (node.RowLimitingClause is null) return;

            // FETCH FIRST takes precedence; an OFFSET alongside it is handled inside the FETCH
            // branches rather than here.
            if (node.RowLimitingClause.FetchFirst.HasValue)
            {
                // PERCENT is checked before WITH TIES, so PERCENT WITH TIES goes through the
                // percent path, which picks RANK when an ORDER BY exists.
                if (HasPercent(node))
                    ProcessRowLimitingWithPercent(node, orderBy, out qualify, out fetchLimit, ctx);
                else
                    ProcessSimpleRowLimiting(node, orderBy, out qualify, out fetchLimit, ctx);
            }
            // row_limiting_clause == resultOffset
            else if (node.RowLimitingClause.ResultOffset.HasValue)
            {
                // OFFSET alone becomes LIMIT NULL OFFSET n, which skips n rows and returns all the
                // rest.
                fetchLimit = EmitOnlyOffset(node.RowLimitingClause.ResultOffset.Value.OffsetRowCount);
                qualify = null;
            }
        }

        /// <summary>
        /// Processes a row-limiting clause that uses <c>FETCH FIRST n PERCENT ROWS ONLY</c>.
        /// Emits a <c>ROW_NUMBER()</c> or <c>RANK()</c> window function and
        /// a <c>QUALIFY</c> expression to keep only the rows whose position falls
        /// below <c>(n/100) * COUNT(*)</c>.
        /// </summary>
        private static void ProcessRowLimitingWithPercent(
            OraSelectBody node,
            SqlOrderBy orderBy,
            out SqlQualify? qualify,
            out SfFetchLimit? fetchLimit,
            OraToSnowContext ctx)
        {
            SqlOrderBy? effectiveOrderBy = orderBy;
            // A window function needs an ORDER BY to number rows, so ORDER BY NULL is used; the
            // row order is then arbitrary.
            if (effectiveOrderBy is null)
            {
                effectiveOrderBy = sql.OrderBy(
                    Sequence.Create<SqlOrderByValue, SqlComma>([sql.OrderDirection(nullValue, null, null)])
                );
            }

            // The caller's orderBy, not the substitute, decides RANK versus ROW_NUMBER, so WITH
            // TIES with no ORDER BY falls back to ROW_NUMBER.
            SqlWindowFunctionExpr sqlWindowFunction = EmitWindowFunction(
                CheckWindowFunctionToUseForPercent(node, orderBy),
                orderBy: effectiveOrderBy);

            // Subtracting one makes positions zero-based, so with 10 rows and 20 percent,
            // positions 0 and 1 satisfy 0/10 and 1/10 < 0.2, keeping exactly two rows.
            SqlExpr finalRowNumber = sql.Minus(
                sqlWindowFunction,
                sql.LiteralExpr(One)
            );

            // The offset is subtracted in QUALIFY and also applied as LIMIT NULL OFFSET, because
            // QUALIFY alone would still return the skipped rows.
            if (HasOffset(node))
            {
                // With OFFSET 3, row number 4 becomes position 0, so the percentage window starts
                // just after the skipped rows.
                finalRowNumber = sql.Minus(finalRowNumber, node.RowLimitingClause!.ResultOffset!.Value!.OffsetRowCount);
                fetchLimit = EmitOnlyOffset(node.RowLimitingClause!.ResultOffset!.Value.OffsetRowCount);
            }
            else
            {
                // Without an offset, QUALIFY alone limits the rows and no LIMIT clause is emitted.
                fetchLimit = null;
            }

            qualify = EmitPercentQualifyClause(node, ctx, finalRowNumber);
        }

        /// <summary>
        /// Checks whether to use the <c>RANK</c> or <c>ROW_NUMBER</c>
        /// window function based on whether the original SELECT has <c>WITH TIES</c>
        /// and an <c>ORDER BY</c> clause.
        /// </summary>
        /// <returns>
        /// <c>RANK</c> when <paramref name="node"/> has <c>WITH TIES</c> and an
        /// <c>ORDER BY</c> clause; otherwise <c>ROW_NUMBER</c>.
        /// </returns>
        private static string CheckWindowFunctionToUseForPercent(OraSelectBody node, SqlOrderBy? orderBy)
        {
            // Every branch below assigns a value, so the empty string is never returned.
            string windowFunction = string.Empty;

            if (HasWithTies(node))
            {
                // RANK without an ORDER BY would give every row rank 1, so ROW_NUMBER is used
                // instead.
                if (orderBy is not null)
                {
                    windowFunction = Rank;
                }
                else
                {
                    windowFunction = RowNumber;
                }
            }
            else
            {
                windowFunction = RowNumber;
            }
            return windowFunction;
        }

        /// <summary>
        /// Builds the <c>QUALIFY</c> clause for a <c>PERCENT</c> row-limiting clause:
        /// <c>QUALIFY ((row_number_expr - 1) / COUNT(*)) &lt; (fetch_value / 100)</c>
        /// When an OFFSET exists, the QUALIFY clause is:
        /// <c>QUALIFY (((row_number_expr - offset_value) - 1) / COUNT(*)) &lt; (fetch_value / 100)</c>
        /// </summary>
        /// <returns>The constructed <see cref="SqlQualify"/> expression.</returns>
        private static SqlQualify EmitPercentQualifyClause(
            OraSelectBody node,
            OraToSnowContext ctx,
            SqlExpr finalRowNumber)
        {
            // The parentheses keep the subtraction grouped before the division by COUNT(*).
            finalRowNumber = sql.ParenthesizedExpr(
                Sequence.Create<SqlExpr, SqlComma>([finalRowNumber])
            );

            // COUNT(*) OVER () with an empty window spec counts every row of the result, which
            // gives the percentage denominator.
            SqlWindowFunctionExpr countWindowFunction = EmitWindowFunction(
                Count,
                args: new() { sql.SingleNameExpr(Asterisk) });

            // (row_number_expr - 1) / COUNT(*)
            SqlDiv leftOperand = sql.Div(
                finalRowNumber,
                countWindowFunction);

            // n / 100
            SqlDiv rightOperand = sql.Div(
                node.RowLimitingClause!.FetchFirst.Value?.Quantity.Value?.RowCount,
                sql.LiteralExpr(OneHundred)
            );

            // Strict less-than matters: with 10 rows at 20 percent, position 2 gives 2/10 = 0.2,
            // which is excluded, so no third row is kept.
            return sql.Qualify(
                sql.Lt(leftOperand, rightOperand));
        }

        /// <summary>
        /// Processes a row-limiting clause that does not use <c>PERCENT</c>:
        /// either <c>WITH TIES</c> (without <c>ONLY</c>) or a plain
        /// <c>FETCH FIRST n ROWS ONLY</c>.
        /// Sets <paramref name="qualify"/> and <paramref name="fetchLimit"/>accordingly.
        /// </summary>
        private static void ProcessSimpleRowLimiting(
            OraSelectBody node,
            SqlOrderBy? orderBy,
            out SqlQualify? qualify,
            out SfFetchLimit? fetchLimit,
            OraToSnowContext ctx)
        {
            if (HasWithTies(node))
            {
                if (orderBy is not null)
                {
                    ProcessWithTiesWithOrderBy(
                        node,
                        orderBy,
                        out qualify,
                        out fetchLimit);
                }
                else
                {
                    ProcessWithTiesWithoutOrderBy(
                        node,
                        out qualify,
                        out fetchLimit,
                        ctx);
                }
            }
            else
            {
                // FETCH-FIRST clause does not include WITH TIES.
                qualify = null;
                // A plain FETCH FIRST, with any OFFSET it carries, maps directly onto a Snowflake
                // FETCH clause.
                fetchLimit = sf.Fetch(node.RowLimitingClause?.FetchFirst.Value, node.RowLimitingClause?.ResultOffset.Value);
            }
        }

        /// <summary>
        /// Processes <c>FETCH FIRST n ROWS WITH TIES</c> when the query already has an
        /// <c>ORDER BY</c> clause. Emits a <c>RANK()</c> window function and a
        /// <c>QUALIFY RANK() &lt;= n</c> clause so that all rows tied with the last
        /// requested row are retained.
        /// </summary>
        private static void ProcessWithTiesWithOrderBy(
            OraSelectBody node,
            SqlOrderBy? orderBy,
            out SqlQualify? qualify,
            out SfFetchLimit fetchLimit)
        {
            SqlWindowFunctionExpr sqlWindowFunction = EmitWindowFunction(
                Rank,
                orderBy: orderBy!);

            SqlExpr leftOperand;
            // The skipped rows are removed both by shifting the rank in QUALIFY and by LIMIT NULL
            // OFFSET, matching the percent path.
            if (HasOffset(node))
            {
                // With OFFSET 2 and FETCH 3 WITH TIES, rows ranked 3 through 5 pass after the
                // shift, and the offset then skips the first two rows.
                leftOperand = sql.Minus(sqlWindowFunction, node.RowLimitingClause!.ResultOffset!.Value!.OffsetRowCount);
                fetchLimit = EmitOnlyOffset(node.RowLimitingClause!.ResultOffset!.Value.OffsetRowCount);
            }
            else
            {
                leftOperand = sqlWindowFunction;
                // Without an offset, the QUALIFY on rank alone limits the rows, so no LIMIT clause
                // is emitted.
                fetchLimit = null!;
            }

            // Less-than-or-equal on RANK keeps every row tied with the n-th one.
            qualify = sql.Qualify(sql.LtEq(leftOperand,
                    node.RowLimitingClause!.FetchFirst.Value?.Quantity.Value?.RowCount));
        }

        /// <summary>
        /// Processes <c>WITH TIES</c> when the original SELECT has no <c>ORDER BY</c>
        /// clause. Because there is no ordering, all rows tie and no <c>QUALIFY</c>
        /// filtering is needed. Retains a <c>FETCH FIRST n ROWS WITH TIES</c> clause.
        /// </summary>
        private static void ProcessWithTiesWithoutOrderBy(
            OraSelectBody node,
            out SqlQualify? qualify,
            out SfFetchLimit fetchLimit,
            OraToSnowContext ctx)
        {
            qualify = null;
            // The clause is rebuilt with WITH TIES in place of ONLY, keeping the original
            // FIRST/NEXT and ROW/ROWS keywords and the quantity.
            SqlFetchFirstClause fetchFirstWithTiesClause = node.RowLimitingClause!.FetchFirst!.Value!;
            SqlFetchFirstClause newClause = sql.FetchFirstClause(
                (FirstNextKeyword)fetchFirstWithTiesClause.FirstNextKeyword.Kind,
                (RowRowsKeyword)fetchFirstWithTiesClause.RowRowsKeyword.Kind,
                sql.WithTies(),
                quantity: fetchFirstWithTiesClause.Quantity.Value);

            fetchLimit = sf.Fetch(newClause, node.RowLimitingClause.ResultOffset!.Value);
        }

        /// <summary>
        /// Creates a window function expression with the specified name,
        /// optional condition expressions, and optional ORDER BY clause.
        /// <para>
        /// If no condition expressions are provided, the function is instantiated without arguments.
        /// </para>
        /// </summary>
        /// <param name="functionName">
        /// The name of the window function to emit
        /// </param>
        /// <param name="args">
        /// Args to pass to the function
        /// </param>
        /// <param name="orderBy">
        /// An optional SQL ORDER BY clause to specify the ordering of rows
        /// for the window function. If null, no ORDER BY clause is included.
        /// </param>
        /// <returns>
        /// A <see cref="SqlWindowFunctionExpr"/> representing the constructed
        /// window function expression.
        /// </returns>
        private static SqlWindowFunctionExpr EmitWindowFunction(
            string functionName,
            List<SqlExpr>? args = null,
            SqlOrderBy? orderBy = null)
        {
            List<SqlArgumentBase>? argExpressions = args?.Select<SqlExpr, SqlArgumentBase>(
                expression => sql.Argument(expression)).ToList();
            // A null args list produces a call with no argument list, as RANK and ROW_NUMBER need;
            // COUNT passes * instead.
            SqlArgumentList? argList = argExpressions is not null ? sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(argExpressions)) : null;

            SqlFunctionExpr countExpression = sql.FunctionExpr(
                sql.SingleNameExpr(functionName),
                argList);

            // Only ORDER BY is set in the window; there is no partition or frame, so the window
            // covers the whole result.
            SqlWindowSpecification windowSpec = sql.WindowSpecification(
                null, null, orderBy, null);

            SqlWindowFunctionExpr countWindowFunction = sql.WindowFunctionExpr(
                countExpression,
                sql.WindowNameOrSpecification(windowSpec));

            return countWindowFunction;
        }

        /// <summary>
        /// Returns <c>true</c> when the <see cref="OraSelectBody"/> has an
        /// <c>OFFSET ROWS OR OFFSET ROW</c> element in the <c>ROW_LIMITING_CLAUSE</c> (e.g. <c>OFFSET 5 ROWS</c>).
        /// </summary>
        private static bool HasOffset(OraSelectBody node) =>
            node.RowLimitingClause?.ResultOffset.HasValue ?? false;

        /// <summary>
        /// Returns <c>true</c> when the <see cref="OraSelectBody"/> has a <c>WITH TIES</c> suffix
        /// (i.e. <c>FETCH FIRST n ROWS/ROW WITH TIES</c>, without the <c>ONLY</c> keyword).
        /// </summary>
        private static bool HasWithTies(OraSelectBody node) =>
            node.RowLimitingClause?.FetchFirst.Value?.Only.HasValue2 ?? false;

        /// <summary>
        /// Returns <c>true</c> when the <see cref="OraSelectBody"/> has a <c>PERCENT</c> suffix in the <c>ROW_LIMITING_CLAUSE</c>
        /// (i.e. <c>FETCH FIRST p PERCENT ROWS ROW ONLY</c>).
        /// </summary>
        private static bool HasPercent(OraSelectBody node) =>
            node.RowLimitingClause?.FetchFirst.Value?
                        .Quantity.Value?
                        .Percent.HasValue ?? false;

        /// <summary>
        /// Initializes an instance of <see cref="SfLimit"/> with an offset value.
        /// </summary>
        /// <param name="offsetValue">
        /// The row offset that defines the starting point for the query results.
        /// </param>
        /// <returns>
        /// A <see cref="SfLimit"/> instance containing the specified offset clause instantiation.
        /// </returns>
        private static SfLimit EmitOnlyOffset(SqlExpr offsetValue) =>
            sf.Limit(nullValue, sf.Offset(offsetValue));
    }
}
