/*
 * Builds SQL syntax-tree fragments that put rows with overlapping or touching periods into
 * numbered groups and rebuild one period per group. A start-flag column marks each row whose begin
 * falls after the previous row's end. A running SUM of that flag, over the same partition and
 * order, gives each row a group number. A call to PUBLIC.PERIOD_UDF over the MIN of begins and MAX
 * of ends rebuilds each group's period and registers the UDF with the context. The group-id sum
 * refers to the flag column by its alias, so that column must already exist in the query the sum
 * reads from.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported for composition, so callers get this class with its IEwiProcessor supplied by the
    /// importing constructor.
    /// </summary>
    [Export]
    public class NormalizeTransformationUtils
    {
        public const string DerivedTableName = "T1";

        /// <summary>
        /// Alias given to the running-sum column built by EmitGroupIdColumn.
        /// </summary>
        public const string GroupID = "GroupID";

        public const string NormalizeCTE = "NormalizeCTE";

        /// <summary>
        /// Alias of the flag column and also the name the group-id SUM reads, so both must stay
        /// equal.
        /// </summary>
        private const string GroupStartName = "GroupStartFlag";

        /// <summary>
        /// One shared emitter builds every node in this class.
        /// </summary>
        private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

        private readonly Snow.Assessment.IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public NormalizeTransformationUtils(Snow.Assessment.IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Produces (CASE WHEN begin &lt;= LAG(end) OVER (PARTITION BY cols ORDER BY begin, end)
        /// THEN 0 ELSE 1 END) AS GroupStartFlag. For periods (1,5), (3,7), (10,12) in one
        /// partition, LAG gives null, 5, 7, so the flags are 1, 0, 1.
        /// </summary>
        public SqlExpr EmitGroupStartColumn(string periodBeginName, string periodEndName, List<SqlExpr> columnReferenceList)
        {
            SqlSingleNameExpr startDate = Sql.SingleNameExpr(periodBeginName);
            SqlSingleNameExpr endDate = Sql.SingleNameExpr(periodEndName);

            SqlExpr condition = EmitGroupStartCodition(startDate, endDate, columnReferenceList);
            SqlParenthesizedExpr caseStatement = EmitCaseStatement(condition);
            return EmitAsClauseExpression(caseStatement, GroupStartName);
        }

        /// <summary>
        /// Builds SUM(GroupStartFlag) OVER (PARTITION BY cols ORDER BY begin, end ROWS UNBOUNDED
        /// PRECEDING) AS GroupID. For flags 1, 0, 1 the running sums are 1, 1, 2, so the first two
        /// periods share group 1.
        /// </summary>
        public SqlExprAlias EmitGroupIdColumn(SqlSingleNameExpr periodBeginName, SqlSingleNameExpr periodEndName, List<SqlExpr> columnReferenceList)
        {
            // The running group number is ordered by begin and then end, as the start flag's LAG
            // is, and partitioned by the same column list, so both windows walk the same rows in
            // the same sequence.
            List<SqlExpr> orderByList = new List<SqlExpr>() { periodBeginName, periodEndName };
            SqlWindowSpecification windowSpecification = EmitSqlWindowSpecificationWithWindowFrameClause(orderByList, columnReferenceList);
            string fastFillFunctionForForwardFill = "SUM";
            SqlCompositeFunction functionExpression = EmitCompositeFunctionWithOverClause(Sql.SingleNameExpr(fastFillFunctionForForwardFill), Sql.SingleNameExpr(GroupStartName), windowSpecification);
            return EmitAsClauseExpression(functionExpression, GroupID);
        }

        /// <summary>
        /// Emits PUBLIC.PERIOD_UDF(MIN(begin), MAX(end)), which takes the earliest begin and the
        /// latest end of the rows being aggregated. It then registers the UDF name through
        /// ProcessCustomUdfInsertedEwi.
        /// </summary>
        public SqlExpr EmitPeriodUdfFunctionWithMaxAndMinPeriodValuesColumn(SqlSingleNameExpr periodBeginName, SqlSingleNameExpr periodEndName, T12ToSnowReplacerContext ctx)
        {
            string temporalFfUdfName = "PERIOD_UDF";
            string aggregateFunctionNameForMaxBeginPeriod = "MAX";
            string aggregateFunctionNameForMinBeginPeriod = "MIN";

            SqlFunctionExpr maxValueFunction = EmitFunctionExprWithColumnReference(aggregateFunctionNameForMinBeginPeriod, periodBeginName);
            SqlFunctionExpr minValueFunction = EmitFunctionExprWithColumnReference(aggregateFunctionNameForMaxBeginPeriod, periodEndName);

            SqlArgumentList argumentList = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(maxValueFunction), Sql.Argument(minValueFunction) });
            SqlFunctionExpr udfCallFunctionExpression = Sql.FunctionExpr(Sql.SingleNameExpr("PUBLIC." + temporalFfUdfName), argumentList);

            return ProcessCustomUdfInsertedEwi(udfCallFunctionExpression, temporalFfUdfName, ctx);
        }

        /// <summary>
        /// Generic one-argument call such as MIN(col) or MAX(col).
        /// </summary>
        public SqlFunctionExpr EmitFunctionExprWithColumnReference(string functionName, SqlExpr columnReference)
        {
            SqlSingleNameExpr maxExpression = Sql.SingleNameExpr(functionName);
            SqlArgumentList argumentList = Sql.ArgumentList(new List<SqlArgumentBase> {
                Sql.Argument(columnReference)
            });

            return Sql.FunctionExpr(maxExpression, argumentList);
        }

        /// <summary>
        /// Wraps any expression as "expr AS name".
        /// </summary>
        public SqlExprAlias EmitAsClauseExpression(SqlExpr expr, string asClauseName)
        {
            SqlAsClause groupStartAsClause = Sql.AsClause(Sql.SimpleName(asClauseName));
            return Sql.ExprAlias(expr, groupStartAsClause);
        }

        /// <summary>
        /// Registers the UDF with the context's manager so it can be emitted alongside the query.
        /// When UdfManager is null, registration is skipped. The expression is returned unchanged
        /// either way.
        /// </summary>
        public SqlExpr ProcessCustomUdfInsertedEwi(SqlExpr expression, string udfName, T12ToSnowReplacerContext ctx)
        {
            ctx.UdfManager?.AddUDF(udfName, ctx);
            return expression;
        }

        private SqlWindowPartitionClause EmitPartitionBy(List<SqlExpr> partitionValueList)
        {
            // The partition columns are joined as a comma-separated sequence.
            return Sql.WindowPartitionClause(partitionReference: partitionValueList.ToSeq<SqlExpr, SqlComma>());
        }

        private SqlOrderBy EmitOrderBy(List<SqlExpr> orderByValueList)
        {
            var listOrderDirections = new List<SqlOrderByValue>();
            foreach (var periodBeginName in orderByValueList)
            {
                // Each expression is added with no explicit direction.
                listOrderDirections.Add(Sql.OrderDirection(periodBeginName));
            }
            return Sql.OrderBy((Sequence<SqlOrderByValue, SqlComma>)listOrderDirections);
        }

        /// <summary>
        /// ROWS UNBOUNDED PRECEDING makes the frame run from the partition start to the current
        /// row. This turns SUM into a running total that counts rows one by one, even when several
        /// rows share the same begin and end.
        /// </summary>
        private SqlWindowFrameClause EmitFrameClauseRowsUnboundedPreceding()
        {
            SqlWindowFrameExtent windowFrameExtent = Sql.WindowFrameExtent(Sql.UnboundedPreceding());
            return Sql.WindowFrameClause(Sql.RowsUnit(), windowFrameExtent);
        }

        private SqlWindowSpecification EmitSqlWindowSpecificationWithWindowFrameClause(List<SqlExpr> orderByValueList, List<SqlExpr> partitionValueList)
        {
            SqlWindowPartitionClause sqlPartitionClause = EmitPartitionBy(partitionValueList);
            SqlOrderBy orderBy = EmitOrderBy(orderByValueList);
            SqlWindowFrameClause windowFrameClause = EmitFrameClauseRowsUnboundedPreceding();
            return Sql.WindowSpecification(null, sqlPartitionClause, orderBy, windowFrameClause);
        }

        /// <summary>
        /// Same partition and order as the framed version but with no frame clause, because LAG
        /// takes none.
        /// </summary>
        private SqlWindowSpecification EmitSqlWindowSpecification(List<SqlExpr> orderByValueList, List<SqlExpr> partitionValueList)
        {
            SqlWindowPartitionClause sqlPartitionClause = EmitPartitionBy(partitionValueList);
            SqlOrderBy orderBy = EmitOrderBy(orderByValueList);
            return Sql.WindowSpecification(null, sqlPartitionClause, orderBy, null);
        }

        /// <summary>
        /// Emits name(parameter) OVER (spec) with exactly one argument.
        /// </summary>
        private SqlCompositeFunction EmitCompositeFunctionWithOverClause(SqlExpr name, SqlExpr parameter, SqlWindowSpecification windowSpecification)
        {
            SqlArgumentList argumentList = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(parameter) });
            SqlOverExpression overExpression = Sql.OverExpression(windowSpecification);
            return Sql.CompositeFunction(name, argumentList, new List<ISqlPostFunction> { overExpression });
        }

        /// <summary>
        /// LAG(end) ordered by begin then end yields the previous row's end within the partition.
        /// The first row of each partition gets null.
        /// </summary>
        private SqlExpr EmitLogFunctionWithOverClause(SqlExpr periodBeginName, SqlExpr periodEndName, List<SqlExpr> columnNameExpressionList)
        {
            var columnList = new List<SqlExpr>() { periodBeginName, periodEndName };
            string lagFunctionName = "LAG";
            SqlWindowSpecification windowSpecification = EmitSqlWindowSpecification(columnList, columnNameExpressionList);
            return EmitCompositeFunctionWithOverClause(Sql.SingleNameExpr(lagFunctionName), periodEndName, windowSpecification);
        }

        /// <summary>
        /// A true condition yields 0, meaning the row continues the current group. Otherwise the
        /// result is 1, which starts a new group. A null comparison on a partition's first row also
        /// falls to ELSE, giving 1.
        /// </summary>
        private SqlParenthesizedExpr EmitCaseStatement(SqlExpr condition)
        {
            const int falseLiteralValue = 0;
            const int trueLiteralValue = 1;

            SqlSignedNumericLiteral elseExpressionValue = Sql.SignedNumericLiteral(Sql.Literal(trueLiteralValue));
            SqlSignedNumericLiteral thenExpressionValue = Sql.SignedNumericLiteral(Sql.Literal(falseLiteralValue));

            SqlCaseElse caseElse = Sql.CaseElse(elseExpressionValue);
            SqlCaseWhen caseWhen = Sql.CaseWhen(condition, thenExpressionValue);

            return Sql.ParenthesizedExpr(new List<SqlExpr> {
                Sql.CaseExpr(caseOption: new List<SqlCaseOption> { caseWhen, caseElse }.ToSeq()) });
        }

        private SqlExpr EmitGroupStartCodition(SqlSingleNameExpr startDate, SqlSingleNameExpr endDate, List<SqlExpr> columnNameExpressionList)
        {
            SqlExpr logExpression = EmitLogFunctionWithOverClause(startDate, endDate, columnNameExpressionList);
            // begin <= previous end holds when the periods overlap or just touch. For example, 3
            // <= 5 keeps the row in the group, while 10 <= 7 fails and starts a new one.
            return Sql.LtEq(startDate, logExpression);
        }
    }
}
