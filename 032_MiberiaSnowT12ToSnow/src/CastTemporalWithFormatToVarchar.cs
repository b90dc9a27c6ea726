/*
 * Turns a DATE or TIMESTAMP cast that carries a format picture into TO_VARCHAR(value, format),
 * translating the picture through FormatTransformer. RendersFaithfully is the shared gate.
 * Transform rebuilds the cast without its format before wrapping it. TryRenderDateValueAsText
 * wraps an already computed value, but only where a concatenation or a character-column update
 * consumes it.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class CastTemporalWithFormatToVarchar
{
	/// <summary>
	/// One provider instance serves both the unsupported-element check and the translation, so both
	/// judge a picture by the same rules.
	/// </summary>
	private static readonly TdDatetimeFormatInformationProvider FormatProvider = new();

	public static bool RendersFaithfully(SqlCastTarget target, TdFormatDataTypeAttribute format)
	{
		return IsDateOrTimestampTarget(target)
		       && !FormatTransformer.HasUnsupportedFormatElements(format.QuotedString.Text.Trim('\''), FormatProvider);
	}

	public static SqlExpr Transform(SqlCastOperand operand, SqlCastTarget targetWithoutFormat,
		TdFormatDataTypeAttribute format, T12ToSnowReplacerContext ctx)
	{
		var cast = SqlEmit.Instance.CastSpecification(operand, targetWithoutFormat);
		var result = BuildToVarchar(cast, format);
		ctx.AddTransformedNode(result, SqlType.Varchar);
		return result;
	}

	/// <summary>
	/// Renders an operand that already yields its value (no format applied) as text at
	/// a site that consumes it as text: a string concatenation, or a DML SET value on a
	/// character column.
	/// </summary>
	public static bool TryRenderDateValueAsText(SqlCast node, SqlExpr value, T12ToSnowReplacerContext ctx,
		out SqlExpr rendered)
	{
		// rendered starts as the input value, so callers get it back unchanged on every false
		// return.
		rendered = value;
		if (node is not SqlCastSpecification specification
		    || !CastSpecificationUtils.IsTargetDate(specification)
		    || CastSpecificationUtils.GetFormatAttribute(specification) is not { } format
		    || !RendersFaithfully(specification.Target, format)
		    || TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(specification, ctx.ItemInstance))
		{
			return false;
		}

		// Even a faithful picture is applied only when the consumer reads text; at any other site
		// the value is left as it is.
		if (!TdFormatCastConsumer.IsConcatenationConsumer(ctx)
		    && !TdFormatPictureReceiver.StoresIntoCharacterUpdateColumn(ctx))
		{
			return false;
		}

		rendered = BuildToVarchar(value, format);
		return true;
	}

	private static SqlExpr BuildToVarchar(SqlExpr value, TdFormatDataTypeAttribute format)
	{
		var emit = SqlEmit.Instance;
		// The surrounding quotes are stripped and blank separators at the picture's edges are
		// trimmed before translation.
		var formatString = FormatTransformer.TransformFormat(
			TdColumnFormatHelper.TrimEdgeBlankSeparators(format.QuotedString.Text.Trim('\'')), FormatProvider, true);

		var argumentFormat = emit.Argument(emit.LiteralExpr(formatString));
		List<SqlArgumentBase> arguments = [emit.Argument(value), argumentFormat];
		return emit.FunctionExpr(emit.SingleNameExpr("TO_VARCHAR"), emit.ArgumentList(arguments));
	}

	private static bool IsDateOrTimestampTarget(SqlCastTarget target)
	{
		SqlType? type = target switch
		{
			TdDateCastTarget dateTarget => dateTarget.DateTime.Value,
			TdCastTargetType typeTarget => typeTarget.TypeTarget.Value,
			_ => null,
		};

		// Only DATE and the three timestamp variants qualify; a target of any other shape yields
		// null and fails.
		return type is SqlType.Date or SqlType.Timestamp or SqlType.Timestamptz or SqlType.Timestamp_LTZ;
	}
}
