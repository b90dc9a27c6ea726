/*
 * Rewrites a timestamp plus a day-to-second interval into PUBLIC.DATEADD_UDF(CAST(x AS
 * TIMESTAMP(0)), PUBLIC.TO_INTERVAL_UDF(interval)), registering both functions with the UDF
 * manager. IsApplicable relies on the type solver for both operand types. NewNode rewrites only
 * when the left operand is a one-argument call whose argument is a call or a cast; any other shape
 * returns the addition unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using System.ComponentModel.Composition;


namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTimestampPlusIntervalReplacer : SingleReplaceAstDelegate<SqlPlus, SqlExpr, T12ToSnowReplacerContext>
{
	private const string TOINTERVALUDF = "TO_INTERVAL_UDF";
	private const string DATEADDUDF= "DATEADD_UDF";
	
	protected override bool IsApplicable(SqlPlus node, T12ToSnowReplacerContext context)
	{
		var solver = TdTypeSolver.Instance;
		// The interval type must run from DAY to SECOND; other interval ranges are not matched.
		return solver.GetType(node.Left) == SqlType.Timestamp
			   && solver.GetType(node.Right) is SqlIntervalSymbolType { Start.Value: SqlType.Day, End.Value: SqlType.Second };
	}

	protected override SqlExpr NewNode(SqlPlus node, T12ToSnowReplacerContext ctx)
	{
		var res = (SqlExpr)node;
		// Example: F(G(x)) + i becomes PUBLIC.DATEADD_UDF(CAST(G(x) AS TIMESTAMP(0)),
		// PUBLIC.TO_INTERVAL_UDF(i)); the outer call F is not kept.
		if (node.Left is SqlFunctionExpr left && left.ArgumentList.Arguments.Count == 1)
		{
			var expr = left.ArgumentList.Arguments[0].GetExpression();
			if (expr is SqlFunctionExpr fctExpr)
				res = BuildTimestampAndIntervalAddition(node,ctx,fctExpr);
			else if (expr is SqlCastSpecification castExpr)
				res = BuildTimestampAndIntervalAddition(node, ctx, castExpr);
		}
		return res;
	}

	private static SqlExpr BuildTimestampAndIntervalAddition(SqlPlus node, T12ToSnowReplacerContext ctx, SqlExpr expr)
	{
		// A precision of 0 gives TIMESTAMP(0), the target type of the cast.
		var tsType = Sql.Timestamp(Sql.DataTypeSize(Sql.LiteralPrecision(0)));
		var castExpr = Sql.CastSpecification(Sql.CastOperand(expr), Sql.CastTargetType(Sql.DateTimeType(tsType)));

		// With no UDF manager nothing is registered, but the calls are still emitted.
		ctx.UdfManager?.AddUDF(TOINTERVALUDF, ctx, null);
        ctx.UdfManager?.AddUDF(DATEADDUDF, ctx, null);

		var newToInterval = Sql.FunctionExpr(
							CommonUtils.EmitSqlExprName("PUBLIC."+ TOINTERVALUDF),
							Sql.ArgumentList(
								[
									Sql.Argument(node.Right)
								]));
		var newDateAdd = Sql.FunctionExpr(
							CommonUtils.EmitSqlExprName("PUBLIC."+ DATEADDUDF),
							Sql.ArgumentList(
								[
									Sql.Argument(castExpr),
									Sql.Argument(newToInterval)
								]));
		return newDateAdd;
	}
}
