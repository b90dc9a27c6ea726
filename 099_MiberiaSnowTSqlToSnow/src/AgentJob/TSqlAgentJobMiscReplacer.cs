using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Catches any sp_* agent job procedure not handled by more specific handlers.
/// Produces AgentJobManualReview EWIs.
///
/// Covers: sp_update_job without an enabled value, and any unrecognized variant.
/// Uses ITSqlsStatHandler (IScriptTopLevelStructHandler&lt;TSqlsStat&gt;).
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlAgentJobMiscReplacer : TSqlAgentJobBaseStatHandler
{
    /// <summary>
    /// These procedures have their own handlers, so this catch-all must skip them. Add any newly
    /// handled procedure here, or it gets both outputs.
    /// </summary>
    private static readonly HashSet<string> ExcludedProcs = new(StringComparer.OrdinalIgnoreCase)
    {
        "sp_add_job", "sp_add_jobstep", "sp_start_job", "sp_stop_job", "sp_delete_job",
        "sp_add_jobschedule", "sp_add_schedule", "sp_attach_schedule",
        "sp_add_category", "sp_send_dbmail",
    };

    protected override bool MatchesProcedure(AgentJobNodeContext context)
    {
        if (ExcludedProcs.Contains(context.ProcedureName)) return false;
        if (context.ProcedureName.Equals("sp_update_job", StringComparison.OrdinalIgnoreCase))
        {
            // sp_update_job with an enabled value belongs to another handler; without one it falls
            // through to manual review.
            if (context.EnabledValue != null) return false;
        }
        return true;
    }

    protected override ITSqlsStatement[] BuildResult(SqlExecute exec, AgentJobNodeContext agentCtx,
        TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        // The statement is kept and commented out with an EWI that names the procedure; no
        // replacement is produced.
        CommentOutWithEwi(exec, ctx, IssueName.AgentJobManualReview, agentCtx.ProcedureName);
        return [statNode];
    }
}
