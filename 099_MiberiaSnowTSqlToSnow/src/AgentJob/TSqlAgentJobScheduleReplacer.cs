/*
 * Handles sp_add_jobschedule, sp_add_schedule and sp_attach_schedule calls. Each call that passes
 * the base class's checks keeps its original statement and gets AgentJobScheduleNotEquivalentEwi
 * naming the schedule.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Handles schedule-attachment stored procedure calls (sp_add_jobschedule,
/// sp_add_schedule, sp_attach_schedule) and emits
/// AgentJobScheduleNotEquivalentEwi.
///
/// Uses the ITSqlsStatHandler pattern — BeforeChildren sets SkipChildren(false).
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlAgentJobScheduleReplacer : TSqlAgentJobBaseStatHandler
{
    /// <summary>
    /// The set ignores case, so "SP_ADD_SCHEDULE" matches too.
    /// </summary>
    private static readonly HashSet<string> ScheduleProcs = new(StringComparer.OrdinalIgnoreCase)
    {
        "sp_add_jobschedule", "sp_add_schedule", "sp_attach_schedule",
    };

    protected override bool MatchesProcedure(AgentJobNodeContext context) =>
        ScheduleProcs.Contains(context.ProcedureName);

    protected override ITSqlsStatement[] BuildResult(SqlExecute exec, AgentJobNodeContext agentCtx,
        TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        // A null, empty or whitespace schedule name becomes "<unnamed>", so the message always has
        // an argument.
        string scheduleName = string.IsNullOrWhiteSpace(agentCtx.ScheduleName)
            ? "<unnamed>"
            : agentCtx.ScheduleName;
        CommentOutWithEwi(exec, ctx, IssueName.AgentJobScheduleNotEquivalentEwi, scheduleName);
        // Unlike sp_delete_job, no unresolved-job-name check runs first.
        return [statNode];
    }
}
