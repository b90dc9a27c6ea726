/*
 * Handles timestamp-to-timestamp casts through three exits, tried in order. A faithful format
 * picture becomes TO_VARCHAR via CastTemporalWithFormatToVarchar when it is not flagged for silent
 * removal, is outside an enclosing cast consumer, and feeds a text consumer or a character column.
 * When the receiver reads the value as a timestamp and the format is transformable, the bare
 * operand is registered. Otherwise the operand is kept, and only the format-comment check changes
 * with whether the picture is renderable.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeStampToTimeStamp
{
	public static bool IsCastTimeStampToTimeStamp(SqlCastSpecification node, SqlType type)
	{
		return CastSpecificationUtils.IsTypeTimeStamp(type) && CastSpecificationUtils.IsTargetTimeStamp(node);
	}

	public static SqlExpr TransformCastTimeStampToTimeStamp(SqlCastSpecification node,
		T12ToSnowReplacerContext ctx)
	{
		var format = CastSpecificationUtils.GetFormatAttribute(node);
		if (format is not null &&
		    TargetWithoutFormat(node.Target) is { } targetWithoutFormat &&
		    RendersPictureAsText(node, format, ctx))
		{
			return CastTemporalWithFormatToVarchar.Transform(node.CastOperand, targetWithoutFormat, format, ctx);
		}

		var operand = node.CastOperand.Operand.Value1;

		if (ReadsTimestampValue(node, ctx)) { return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp, ctx, ref operand); }

		// A renderable picture that was not rendered as text is reported under the
		// CastTemporalWithFormatToVarchar issue name; any other picture uses the default check.
		var toTimeStampCheckedWithCorrectFormat =
			format is not null && IsRenderablePicture(node, format)
				? CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, operand, ctx, removedFormatIssue: IssueName.CastTemporalWithFormatToVarchar)
				: CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, operand, ctx);

		return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp, ctx, ref toTimeStampCheckedWithCorrectFormat);
	}

	private static bool RendersPictureAsText(SqlCastSpecification node, TdFormatDataTypeAttribute format,
		T12ToSnowReplacerContext ctx)
	{
		return IsRenderablePicture(node, format) &&
		       !CastSpecificationUtils.IsEnclosingCastConsumer(ctx) &&
		       !TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance) &&
		       (TdFormatCastConsumer.RendersAsText(ctx) ||
		        TdFormatPictureReceiver.StoresIntoCharacterColumn(ctx));
	}

	private static bool IsRenderablePicture(SqlCastSpecification node, TdFormatDataTypeAttribute format)
	{
		return TargetWithoutFormat(node.Target) is not null &&
		       CastTemporalWithFormatToVarchar.RendersFaithfully(node.Target, format);
	}

	private static SqlCastTarget? TargetWithoutFormat(SqlCastTarget target)
	{
		// A format can be stripped only from a date target whose data attribute is that format, or
		// from a type target whose single column attribute is that format. Any other shape returns
		// null and blocks rendering.
		return target switch
		{
			TdDateCastTarget { DataAttribute: { HasValue: true, Value: TdFormatDataTypeAttribute } } dateTarget =>
				TdEmit.Instance.DateCastTarget(dateTarget.DateTime, null, null),
			TdCastTargetType { ColumnAttributes: { Count: 1, First: TdFormatDataTypeAttribute } }
				typeTarget => TdEmit.Instance.CastTargetType(typeTarget.TypeTarget, null),
			_ => null,
		};
	}

	private static bool ReadsTimestampValue(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
	{
		var format = CastSpecificationUtils.ObtainCastFormat(node);

		return TdColumnFormatHelper.IsTransformableDatetimeFormat(SqlType.Timestamp, format) &&
		       TdFormatPictureReceiver.ReadsValueAs(ctx, CastSpecificationUtils.IsTypeTimeStamp);
	}
}
