/*
 * Records every simple name as a used-name scan event, but only while at least one prepare scan
 * event is already recorded on the context.
 */
using System.ComponentModel.Composition;
using AnsiAst = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSimpleNameUseScanPreProcess
        : BaseSearchAstDelegate<AnsiAst.SqlSimpleName, T12PreProcessContext>
    {
        protected override bool IsApplicable(AnsiAst.SqlSimpleName node, T12PreProcessContext ctx)
        {
            // With no events recorded yet, names are not recorded, so a used name met before the
            // first event leaves no trace.
            return ctx.PrepareScanEvents.Count > 0;
        }

        protected override void EnterNodeLogic(AnsiAst.SqlSimpleName node, T12PreProcessContext ctx)
        {
            // The full name is normalized before recording, so later lookups compare normalized
            // forms.
            PrepareScanEvent.Record(
                ctx,
                new PrepareScanEvent(
                    PrepareScanEventKind.UsedName,
                    PrepareScanEvent.NormalizeName(node.GetName(AnsiAst.NameFormat.FullName)),
                    null));
        }
    }
}
