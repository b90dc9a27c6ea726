/*
 * During preprocessing, a LOCATION clause whose parent is a SqlCreateTable has its path, passed
 * through RemoveQuotes, recorded on that table through an assessment decoration for the current
 * item. Other parents are not handled.
 */
using System.ComponentModel.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment.Decorations;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.HvToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class HvLocationPreprocess : BaseSearchAstDelegate<HvLocation, HvToSnowPreProcessContext>
{
    protected override bool IsApplicable(HvLocation node, HvToSnowPreProcessContext ctx)
    {
        return ctx.Parent is SqlCreateTable;
    }

    protected override void Visit(HvLocation node, HvToSnowPreProcessContext ctx)
    {
        // The cast matches the parent type that IsApplicable tests for.
        var table = (SqlCreateTable)ctx.Parent;
        string locationPath = LiteralEmitterUtils.RemoveQuotes(node.Path.GetValue());
        AssessmentDecorations.SetCreateTableLocationPath(table, locationPath, ctx.ItemInstance);
        base.Visit(node, ctx);
    }
}
