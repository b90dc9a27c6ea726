/*
 * Comments out a column's FORMAT attribute and chooses which issue note to attach. The choice
 * checks the column type and the format string with TdColumnFormatHelper. The checks run in a
 * fixed order and the first match wins, so a format that passes several checks gets the earliest
 * issue. With no column type, or no match, the generic TdFormatDataTypeAttribute issue is used.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdFormatDataTypeAttributeReplacer : BaseCommentOutEwiReplacer<TdFormatDataTypeAttribute, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdFormatDataTypeAttribute node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition;

    protected override Issues.IssueName IssueToApply(TdFormatDataTypeAttribute node, T12ToSnowReplacerContext ctx)
    {

        if (ctx.Parent is SqlColumnDefinition colDef && colDef.ColumnType.HasValue)
        {
            // The datetime checks use this effective type, while the time-zone check below uses
            // the raw ColumnType.Value.Value.
            var type = TdColumnFormatHelper.GetEffectiveDatetimeType(colDef.ColumnType.Value);
            if (TdColumnFormatHelper.IsCharacterWithDisplayOnlyFormat(type, node.QuotedString.Text))
                return Issues.IssueName.TdCharStringCastToCharactersTransformation;

            // Any numeric column type gets this issue, whatever the format string is.
            if (TdColumnFormatHelper.IsTransformableDatetimeFormat(type, node.QuotedString.Text) || TdColumnFormatHelper.IsNumericType(type))
                return Issues.IssueName.TdDiagnosticTemplateTransformation;

            if (TdColumnFormatHelper.IsTimeZoneOffsetOnlyUntransformableFormat(colDef.ColumnType.Value.Value, node.QuotedString.Text))
                return Issues.IssueName.TimezoneOffsetOnlyFormatDoesNotTransform;
        }

        // Reached when the parent has no column type or none of the checks above matched.
        return Issues.IssueName.TdFormatDataTypeAttribute;
    }

    protected override string[] EwiArguments(TdFormatDataTypeAttribute node, T12ToSnowReplacerContext ctx)
    {
        // The format string text is the only argument for the issue text.
        return [node.QuotedString.Text];
    }
}
