using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Records every EXECUTE of a prepared statement's name as a prepare-scan event, in the
    /// order the statements appear. When the output is SnowScript, a name executed with
    /// options is also marked as one whose target cannot be captured.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdExecuteCaptureOrderScanPreProcess : BaseSearchAstDelegate<SqlExecute, T12PreProcessContext>
    {
        /// <summary>
        /// Only an EXECUTE of a prepared statement's name counts, and only once some prepare-scan
        /// event has already been recorded; EXECUTE IMMEDIATE is never recorded here.
        /// </summary>
        protected override bool IsApplicable(SqlExecute node, T12PreProcessContext ctx)
        {
            return ctx.PrepareScanEvents.Count > 0
                   && !(node.ExecuteStart is SqlExecuteImmediate)
                   && node.ExecuteBody is SqlExecuteBodyName;
        }

        protected override void EnterNodeLogic(SqlExecute node, T12PreProcessContext ctx)
        {
            // Repeats the applicability check so the cast below has a name to work on.
            if (!(node.ExecuteBody is SqlExecuteBodyName executeName)) return;

            string executed = PrepareScanEvent.ExecutedName(executeName, ctx.CurrentFileLocator);
            // A name that cannot be resolved records nothing and marks nothing.
            if (string.IsNullOrEmpty(executed)) return;

            if (ctx.ShouldMigrateToSnowScript && executeName.ExecuteOptions.Count > 0)
            {
                ctx.PrepareScanUncapturableNames.Add(executed);
            }

            // Recorded after the uncapturable mark, so the event follows the name's state in
            // statement order.
            PrepareScanEvent.Record(ctx, new PrepareScanEvent(PrepareScanEventKind.Execute, executed));
        }
    }
}
