using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Detects sp_start_job, sp_stop_job, or sp_update_jobstep calls inside a stored
/// procedure that identify their job through a local variable passed as @job_id
/// instead of a literal @job_name.
/// </summary>
public static class TSqlAgentJobIdCallInProcedure
{
    /// <summary>
    /// Only these three procedures are checked for a job given through a variable, and the names
    /// are compared without case.
    /// </summary>
    private static readonly HashSet<string> JobIdProcedures = new(StringComparer.OrdinalIgnoreCase)
    {
        "sp_update_jobstep",
        "sp_start_job",
        "sp_stop_job",
    };

    /// <summary>
    /// Returns true when <paramref name="node"/> is a sp_update_jobstep / sp_start_job /
    /// sp_stop_job call that identifies its job via <c>@job_id = @variable</c> instead
    /// of <c>@job_name = 'string literal'</c>.
    /// </summary>
    public static bool TryGetProcedureName(SqlExecute node, TSqlToSnowContext context,
        [NotNullWhen(true)] out string? procedureName)
    {
        procedureName = null;

        if (!TSqlDecorations.IsAgentJobProcedure(node, context.ItemInstance)) return false;
        var agentCtx = TSqlDecorations.GetAgentJobContext(node, context.ItemInstance);
        if (agentCtx == null) return false;
        if (node.ExecuteBody is not TSqlExecuteBody executeBody) return false;
        if (!JobIdProcedures.Contains(agentCtx.ProcedureName)) return false;
        // A resolved literal job name means the call is handled elsewhere, so it does not count
        // here.
        if (!string.IsNullOrWhiteSpace(agentCtx.JobName)) return false;
        // Only calls inside a CREATE PROCEDURE body count; top-level script calls are skipped.
        if (!context.GetParents().HasOfType<SqlCreateProcedure>(context)) return false;
        if (!IdentifiesJobByIdVariable(executeBody, agentCtx.ProcedureName)) return false;

        procedureName = agentCtx.ProcedureName;
        return true;
    }

    private static bool IdentifiesJobByIdVariable(TSqlExecuteBody executeBody, string procedureName)
    {
        // Walk arguments: only fire when we find at least one @var (TSqlAtNameExpr) value,
        // and no literal @job_name. This prevents false-positives when @job_id receives a
        // literal numeric value rather than a local variable.
        bool hasVarJobId = false;
        bool isFirstPositional = true;
        foreach (var arg in executeBody.Parameters)
        {
            // An argument of any other kind stops the check and returns false, rather than
            // treating the job as unknown.
            if (arg is not TSqlExecuteProcedureArg procArg) return false;

            if (!procArg.Name.HasValue)
            {
                // For sp_update_jobstep only, a first positional argument that is a variable is
                // read as the job id. For example, EXEC sp_update_jobstep @id, ... counts.
                if (isFirstPositional && procedureName.Equals("sp_update_jobstep", StringComparison.OrdinalIgnoreCase)
                    && procArg.Value is TSqlAtNameExpr)
                {
                    hasVarJobId = true;
                }
                isFirstPositional = false;
                continue;
            }

            isFirstPositional = false;
            string argName = procArg.Name.Value.GetName();
            // Any @job_name argument rules the call out, even when a @job_id variable is also
            // present.
            if (argName.Equals("@job_name", StringComparison.OrdinalIgnoreCase)) return false;
            if (argName.Equals("@job_id", StringComparison.OrdinalIgnoreCase) && procArg.Value is TSqlAtNameExpr)
            {
                hasVarJobId = true;
            }
        }

        // False when no arguments are present or @job_id holds only a literal.
        return hasVarJobId;
    }
}
