/*
 * Adds the SnowFileStreamNotSupported EWI to column definitions for which TSqlDecorations reports
 * a removed FILESTREAM column option.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFilestreamColumnDefinitionMarkerReplacer
    : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(
        SqlColumnDefinition node,
        TSqlToSnowContext ctx)
    {
        // The check relies on TSqlDecorations state kept for the current item instance.
        return TSqlDecorations.ReportsRemovedFilestreamColumnOption(
            node,
            ctx.ItemInstance);
    }

    protected override void AfterChildren(
        SqlColumnDefinition node,
        TSqlToSnowContext ctx)
    {
        // The decoration is added in AfterChildren, after the column's child options have been
        // visited.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SnowFileStreamNotSupported);
    }
}
