using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Removes Teradata FORMAT AS attributes that match Snowflake's native default display format.
/// Only removes when the T12 format exactly matches what Snowflake uses by default.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdStandardDateFormatRemoveReplacer : BaseRemoveNodeReplacer<TdFormatDataTypeAttribute, T12ToSnowReplacerContext>
{
    /// <summary>
    /// High priority so that standard formats are removed before TdFormatDataTypeAttributeReplacer
    /// comments the same attribute out with a warning.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.HIGH;

    protected override bool IsApplicable(TdFormatDataTypeAttribute node, T12ToSnowReplacerContext context)
    {
        // Without a column type nothing is known about the format, so the attribute is left for
        // the other format replacer.
        if (context.Parent is SqlColumnDefinition colDef && colDef.ColumnType.HasValue)
        {
            var type = TdColumnFormatHelper.GetEffectiveDatetimeType(colDef.ColumnType.Value);
            return TdColumnFormatHelper.IsSnowflakeStandardFormat(type, node.QuotedString.Text);
        }
        return false;
    }
}
