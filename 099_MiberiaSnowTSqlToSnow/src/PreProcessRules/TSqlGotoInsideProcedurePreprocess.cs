using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// GOTO jumps inside procedures and functions. Records that the enclosing routine
/// body is GOTO-bearing via the preprocess-context flag, records the jump and notes
/// unstructured control flow for the WAITFOR DELAY analysis.
///
/// GOTO statements OUTSIDE routine bodies are handled by TSqlGotoPreprocess.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlGotoInsideProcedurePreprocess : BaseSearchAstDelegate<SqlGoto, TSqlPreProcessContext>
{
    /// <summary>
    /// Handles only GOTO inside a procedure or function; TSqlGotoPreprocess handles the rest, so
    /// each GOTO is counted once.
    /// </summary>
    protected override void Visit(SqlGoto node, TSqlPreProcessContext ctx)
    {
        if (!ctx.IsInsideProcedure && !ctx.IsInsideFunction)
        {
            return;
        }

        ctx.ProcedureHasGoto = true;
        // The jump and WAITFOR recorders are optional and are skipped when they are absent.
        ctx.RoutineGotoJumps?.RecordJump(node, ctx.GetParents());
        ctx.WaitForDelayAnalysis?.RecordUnstructuredControlFlow();
    }
}
