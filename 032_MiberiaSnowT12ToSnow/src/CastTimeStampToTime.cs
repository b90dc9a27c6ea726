/*
 * Rewrites a timestamp-to-time cast as TO_TIME(operand) and checks it for a format comment. It
 * then copies decorations from the target's datetime type onto the result and registers it as
 * Time.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeStampToTime
{
	public static bool IsCastTimeStampToTime(SqlCastSpecification node, SqlType type)
	{
		return CastSpecificationUtils.IsTypeTimeStamp(type) && CastSpecificationUtils.IsTargetTime(node);
	}

	public static SqlExpr TransformCastTimeStampToTime(SqlCastSpecification node,
		T12ToSnowReplacerContext ctx)
	{
		var emit = SqlEmit.Instance;
		var toTime =
			emit.FunctionExpr(
				emit.SingleNameExpr("TO_TIME"),
				emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(node.CastOperand.Operand.Value1) })
			);
		var toTimeWithCheck = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, toTime, ctx);
		ctx.CurrentItem.SourceBuilder.
			CopyDecorations(toTimeWithCheck, ((TdDateCastTarget)node.Target).DateTime);
		return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Time, ctx, ref toTimeWithCheck);
	}
}
