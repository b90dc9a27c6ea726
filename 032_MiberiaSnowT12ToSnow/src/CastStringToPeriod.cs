/*
 * Detects a cast of a string-typed value to a period target and replaces it with the bare operand,
 * checked for a format comment.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

public static class CastStringToPeriod
{
	public static bool IsCastStringToPeriod(SqlCastSpecification node, SqlType type)
	{
		return CastSpecificationUtils.IsTypeString(type) && CastSpecificationUtils.IsTargetPeriod(node);
	}

	public static SqlExpr TransformCastStringToPeriod(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
	{
		var operand = node.CastOperand.Operand.Value1;
		var toPeriod = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, operand, ctx);
		// Registered as Varchar, matching the string type that IsCastStringToPeriod required of
		// the operand.
		return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref toPeriod);
	}
}
