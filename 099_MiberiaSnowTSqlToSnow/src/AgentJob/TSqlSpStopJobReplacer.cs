/*
 * Turns an sp_stop_job EXEC into an ALTER TASK … SUSPEND on the task identifier derived from the
 * job name. BuildAlterTaskStatement builds the statement. An unresolved job name returns the base
 * helper's result instead. The replacement, noted with the job's display name, is the only
 * statement returned.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Replaces T-SQL sp_stop_job calls with Snowflake ALTER TASK ... SUSPEND statements.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlSpStopJobReplacer : TSqlAgentJobBaseStatHandler
{
    private const string SuspendAction = "SUSPEND";

    protected override bool MatchesProcedure(AgentJobNodeContext context)
        => context.ProcedureName.Equals("sp_stop_job", StringComparison.OrdinalIgnoreCase);

    protected override ITSqlsStatement[] BuildResult(
        SqlExecute exec, AgentJobNodeContext agentCtx, TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        // The unresolved-name case is settled by the helper before any identifier is derived.
        if (TryHandleUnresolvedJobName(exec, agentCtx, statNode, ctx, out ITSqlsStatement[] unresolvedResult))
            return unresolvedResult;

        string jobLabel = AgentJobReplacerHelper.GetDisplayName(agentCtx.JobName);
        TSqlsStat replacementTStmt = AgentJobReplacerHelper.BuildAlterTaskStatement(
            AgentJobReplacerHelper.GetSnowflakeTaskIdentifier(agentCtx.JobName),
            SuspendAction);

        // The note goes on the inner ALTER TASK statement, with the job label as argument.
        AddNorvevexToReplacement(replacementTStmt.Statement, exec, ctx, IssueName.SpStopJobReplaced, jobLabel);
        return [replacementTStmt];
    }
}
