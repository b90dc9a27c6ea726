/*
 * Turns an sp_start_job EXEC into a Snowflake EXECUTE TASK for the task identifier derived from
 * the job name. When the job name cannot be resolved, the base class helper's statements are
 * returned instead. Otherwise the new statement carries an sp_start_job issue note naming the job.
 * It is the only statement returned, so the original EXEC is not kept in the output.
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
/// Replaces T-SQL sp_start_job calls with Snowflake EXECUTE TASK calls.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlSpStartJobReplacer : TSqlAgentJobBaseStatHandler
{
    protected override bool MatchesProcedure(AgentJobNodeContext context)
        => context.ProcedureName.Equals("sp_start_job", StringComparison.OrdinalIgnoreCase);

    protected override ITSqlsStatement[] BuildResult(
        SqlExecute exec, AgentJobNodeContext agentCtx, TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        // If the job name is unresolved, the helper supplies the whole result and no task
        // statement is built.
        if (TryHandleUnresolvedJobName(exec, agentCtx, statNode, ctx, out ITSqlsStatement[] unresolvedResult))
            return unresolvedResult;

        string jobLabel = AgentJobReplacerHelper.GetDisplayName(agentCtx.JobName);
        // The same job name yields a readable label for the message and a Snowflake identifier for
        // the task.
        var taskName = AgentJobReplacerHelper.GetSnowflakeTaskIdentifier(agentCtx.JobName);

        SqlSimpleName taskRef = SqlEmit.Instance.SimpleName(taskName);
        var executeTaskStatement = SfEmit.Instance.ExecuteTaskStatement(taskRef, null);
        TSqlsStatementTermination terminator = TSqlsEmit.Instance.StatementTermination(Miberia.Transact.Script.Ast.StatementTerminationEnum.Semicolon);
        TSqlsStat replacementTStmt = TSqlsEmit.Instance.Stat(executeTaskStatement, terminator);

        // The note is attached to the inner EXECUTE TASK statement, not to its terminated wrapper,
        // with the job label as message argument.
        AddNorvevexToReplacement(executeTaskStatement, exec, ctx, IssueName.SpStartJobReplaced, jobLabel);
        return [replacementTStmt];
    }
}
