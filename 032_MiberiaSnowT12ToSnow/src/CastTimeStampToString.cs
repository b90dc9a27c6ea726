/*
 * Converts a timestamp cast to a string target into a to-string call that uses the context's
 * default timestamp format, but only when the operand has no explicit format.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeStampToString
{
	public static bool IsCastTimeStampToString(SqlCast node, SqlType type, T12ToSnowReplacerContext ctx)
	{
		return CastSpecificationUtils.IsTypeTimeStamp(type)
		       && CastSpecificationUtils.IsTargetString(node)
		       && string.IsNullOrEmpty(CastSpecificationUtils.GetOperandFormat(node, ctx)
		       );
	}

	public static SqlExpr TransformCastTimeStampToString(SqlCast node, T12ToSnowReplacerContext ctx)
	{
		var emit = SqlEmit.Instance;
		var expr = CastSpecificationUtils.ObtainCastOperandExpr(node);
		var format = ctx.CastTransformationObject.DefaultTimestampFormat;
		var toStr = CastSpecificationUtils.CreateToStringMethodDateTimes(node, ctx, emit, expr, format);
		var toStrDateWithCheck = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, toStr, ctx);

		// Unlike the other rewrites here, the result is returned without RegisterNodeWithComments.
		return toStrDateWithCheck;
	}
}
