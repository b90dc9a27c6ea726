/*
 * Handles sp_delete_job. A dynamic or blank job name leaves the original statement with an
 * unknown-job issue, while a resolved name replaces the call with a DROP statement for the
 * matching Snowflake task.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

[Export(typeof(ITSqlsStatHandler))]
public class TSqlSpDeleteJobReplacer : TSqlAgentJobBaseStatHandler
{
    protected override bool MatchesProcedure(AgentJobNodeContext context) =>
        context.ProcedureName.Equals("sp_delete_job", StringComparison.OrdinalIgnoreCase);

    protected override ITSqlsStatement[] BuildResult(SqlExecute exec, AgentJobNodeContext agentCtx,
        TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        if (TryHandleUnresolvedJobName(exec, agentCtx, statNode, ctx, out var ewiOnly))
            return ewiOnly;

        var jobName = AgentJobReplacerHelper.GetDisplayName(agentCtx.JobName);
        // The raw job name feeds the task identifier; the display form is only for the message.
        var taskStmt = AgentJobReplacerHelper.BuildDropTaskStatement(
            AgentJobReplacerHelper.GetSnowflakeTaskIdentifier(agentCtx.JobName));
        // The NORVEVEX is attached to the new DROP statement, not to the original, because only the
        // DROP is emitted.
        AddNorvevexToReplacement((SqlExecute)taskStmt.Statement, exec, ctx, IssueName.AgentJobDropped, jobName);
        // Only the new statement is returned, so the original call does not appear in the output.
        return [taskStmt];
    }
}
