using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles TIMESTAMP to DATE casts, including zoned timestamps cast at a zero displacement.
/// </summary>
public static class CastTimeStampToDate
{
	private static readonly TdDatetimeFormatInformationProvider DatetimeFormatProvider = new TdDatetimeFormatInformationProvider();

	public static bool IsCastTimeStampToDate(SqlCastSpecification node, SqlType type)
	{
		if (!CastSpecificationUtils.IsTargetDate(node)) { return false; }
		// Any other zoned timestamp, or a nonzero or non-literal zone, is left to other handlers.
		if (CastSpecificationUtils.IsTypeTimeStamp(type)) { return true; }
		// TIMESTAMP WITH TIME ZONE -> DATE at a zero displacement is handled as UTC -> local time conversion.
		return IsTimeStampWithZone(type) && IsZeroDisplacement(GetCastTargetTimeZone(node));
	}

	public static SqlExpr TransformCastTimeStampToDate(SqlCastSpecification node,
		T12ToSnowReplacerContext ctx)
	{
		var emit = SqlEmit.Instance;
		var operand = node.CastOperand.Operand.Value1;

		// For WITH TIME ZONE targets with explicit zero displacement (+00:00),
		// the semantic is UTC -> sessionTimezone conversion then take the date.
		if (IsZeroDisplacement(GetCastTargetTimeZone(node)))
		{
			operand = EmitUtcConversion(emit, operand);
		}

		var toDate =
			emit.FunctionExpr(
				emit.SingleNameExpr("TO_DATE"),
				emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(operand) })
		    );

		// The date format provider is passed so format checks use date-time picture rules.
		var toDateWithCheck = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, toDate, ctx, DatetimeFormatProvider);

		return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Date, ctx, ref toDateWithCheck);
	}

	/// <summary>
	/// Extracts the explicit AT TIME ZONE from a DATE TdDateCastTarget node.
	/// For example: CAST(ts AS DATE AT TIME ZONE '+00:00') -> '+00:00'.
	/// Returns null when the cast target is a plain DATE without timezone.
	/// </summary>
	private static TdAtTimeZone? GetCastTargetTimeZone(SqlCastSpecification node)
	{
		if (node.Target is TdDateCastTarget dateCast && dateCast.Timezone.HasValue)
			return dateCast.Timezone.Value;
		return null;
	}

	/// <summary>
	/// Returns true when the time zone literal represents zero UTC displacement.
	/// </summary>
	private static bool IsZeroDisplacement(TdAtTimeZone? timeZone)
	{
		// Only a literal zone value can be tested; an expression or a missing zone counts as
		// nonzero.
		if (timeZone?.AtTimeZoneValue is not TdTimeZoneValue { Expr: SqlLiteralExpr literal })
			return false;
		return TdUtcHelper.IsZeroOffsetDisplacement(literal.Literal.Text);
	}

	/// <summary>
	/// Emits: CONVERT_TIMEZONE('UTC', operand)
	/// </summary>
	private static SqlExpr EmitUtcConversion(SqlEmit emit, SqlExpr operand)
	{
		return emit.FunctionExpr(
			emit.SingleNameExpr("CONVERT_TIMEZONE"),
			emit.ArgumentList(new List<SqlArgumentBase>
			{
				emit.Argument(emit.LiteralExpr("UTC")),
				emit.Argument(operand)
			})
		);
	}
	
	private static bool IsTimeStampWithZone(SqlType type) =>
		type is SqlType.Timestamptz or SqlType.Timestamp_LTZ;
}
