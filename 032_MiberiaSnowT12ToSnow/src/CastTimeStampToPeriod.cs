/*
 * Rewrites a timestamp-to-period cast as a PERIOD_UDF call. A timestamp period takes the operand
 * as it is, and any other period wraps it in TO_DATE first. GenerateUDFWithPeriodWarning builds
 * the call, which is then checked for a format comment and registered as Varchar.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeStampToPeriod
{
	public static bool IsCastTimeStampToPeriod(SqlCastSpecification node, SqlType type)
	{
		return CastSpecificationUtils.IsTypeTimeStamp(type) && CastSpecificationUtils.IsTargetPeriod(node);
	}

	public static SqlExpr TransformCastTimeStampToPeriod(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
	{
		var emit = SqlEmit.Instance;
		// The double cast requires a type target that holds a TdPeriodType; any other target shape
		// throws InvalidCastException here.
		var typeTarget = (TdPeriodType)((SqlCastTargetType)node.Target).TypeTarget;

		var functionName = "PERIOD_UDF";
		SqlArgumentList arguments;
		if (typeTarget.DateTime.DateTime is SqlTimestamp)
		{
			arguments = emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(node.CastOperand.Operand.Value1) });
		}
		else
		{
			var toDate = emit.FunctionExpr(emit.SingleNameExpr("TO_DATE"),
					emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(node.CastOperand.Operand.Value1) }));
			arguments = emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(toDate) });
		}

		var function = PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, functionName, arguments);

		var timeStampToPeriod = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, function, ctx);

		return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref timeStampToPeriod);
	}
}
