/*
 * Gathers per-table details while an external table's children are visited: the spreadsheet flag
 * is reset first, then afterwards the file type found in the context is recorded and spreadsheet
 * tables are marked.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlCreateExternalTablePreProcess
    : BaseSearchAstDelegate<SqlCreateExternalTable, PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override void BeforeChildren(SqlCreateExternalTable node, PreProcessContext ctx)
    {
        // Reset for each table so a flag set while visiting an earlier table does not carry over.
        ctx.IsSpreadsheetsTable = false;
    }

    protected override void AfterChildren(SqlCreateExternalTable node, PreProcessContext ctx)
    {
        // The file type is recorded for every external table, whether or not it is a spreadsheet
        // table.
        Decorations.SetExternalTableFileType(node, ctx.ItemInstance, ctx.ExternalTableFileType);

        if (ctx.IsSpreadsheetsTable)
        {
            Decorations.MarkAsSpreadsheetsTable(node, ctx.ItemInstance);
        }
    }
}
