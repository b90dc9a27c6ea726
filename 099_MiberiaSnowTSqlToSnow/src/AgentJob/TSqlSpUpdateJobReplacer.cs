/*
 * Turns sp_update_job calls that carry an enabled value into ALTER TASK SUSPEND or RESUME on the
 * task derived from the job name. Calls without an enabled value do not match, so this handler
 * leaves them alone. An unresolved job name returns the base helper's result. Otherwise the single
 * replacement is noted with the job label and the chosen action.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Replaces T-SQL sp_update_job calls with Snowflake ALTER TASK SUSPEND/RESUME statements.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlSpUpdateJobReplacer : TSqlAgentJobBaseStatHandler
{
    private const string SuspendAction = "SUSPEND";
    private const string ResumeAction = "RESUME";

    /// <summary>
    /// Both conditions are required; an sp_update_job call with no enabled value never reaches
    /// BuildResult.
    /// </summary>
    protected override bool MatchesProcedure(AgentJobNodeContext context)
        => context.ProcedureName.Equals("sp_update_job", StringComparison.OrdinalIgnoreCase)
            && context.EnabledValue.HasValue;

    protected override ITSqlsStatement[] BuildResult(
        SqlExecute exec, AgentJobNodeContext agentCtx, TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        if (TryHandleUnresolvedJobName(exec, agentCtx, statNode, ctx, out ITSqlsStatement[] unresolvedResult))
            return unresolvedResult;

        // Only Disabled maps to SUSPEND; every other enabled state resumes the task.
        string action = agentCtx.EnabledValue == AgentJobEnabledState.Disabled
            ? SuspendAction
            : ResumeAction;

        string jobLabel = AgentJobReplacerHelper.GetDisplayName(agentCtx.JobName);
        TSqlsStat replacementTStmt = AgentJobReplacerHelper.BuildAlterTaskStatement(
            AgentJobReplacerHelper.GetSnowflakeTaskIdentifier(agentCtx.JobName),
            action);

        // The action is passed as a second message argument, so the note states whether the task
        // was suspended or resumed.
        AddNorvevexToReplacement(replacementTStmt.Statement, exec, ctx, IssueName.SpUpdateJobReplaced, jobLabel, action);
        return [replacementTStmt];
    }
}
