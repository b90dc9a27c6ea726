/*
 * Handles a string-to-string cast: the operand is extracted, rewritten by
 * GetStringCastToLeftOrRpad, checked for a format comment and registered as Varchar.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

public static class CastStringToString
{
	public static bool IsCastStringToString(SqlCast node, SqlType type)
	{
		return CastSpecificationUtils.IsTypeString(type) && CastSpecificationUtils.IsTargetString(node);
	}

	public static SqlExpr TransformCastStringToString(SqlCast node, T12ToSnowReplacerContext ctx)
	{
		var expr = CastSpecificationUtils.ObtainCastOperandExpr(node);
		var identifierToStringCastExpr = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, expr, ctx);
		// The padding rewrite comes first, so the format check and registration apply to the
		// rewritten expression and not to the bare operand.
		var identifierToStringCast = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, identifierToStringCastExpr,
			ctx);
		return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref identifierToStringCast);
	}
}
