using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Shared helper logic for SQL Agent job replacer delegates.
/// </summary>
internal static class AgentJobReplacerHelper
{
    /// <summary>
    /// Checks scope gating — returns true if the job should be processed.
    /// When the job is not in scope, the node should be left unchanged.
    /// </summary>
    public static bool PassesScopeGate(
        AgentJobNodeContext context,
        IAgentJobRegistry registry)
    {
        // A job is skipped only when its name is known, a registry exists and the job has no SSIS
        // step; a blank name or missing registry always passes.
        if (!string.IsNullOrWhiteSpace(context.JobName)
            && registry is not null
            && !registry.HasSsisStep(context.JobName))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the AgentJobNodeContext for a SqlExecute node.
    /// </summary>
    public static AgentJobNodeContext GetContext(SqlExecute node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetAgentJobContext(node, ctx.ItemInstance);
    }

    /// <summary>
    /// Returns a display-safe version of a nullable string for comments.
    /// </summary>
    public static string GetDisplayName(string value)
    {
        // Blank names come from non-literal job references, shown as a placeholder in comments.
        return string.IsNullOrWhiteSpace(value) ? "<dynamic>" : value;
    }

    /// <summary>
    /// Resolves the Snowflake task identifier from a job name reference string.
    /// </summary>
    public static string GetSnowflakeTaskIdentifier(string jobName)
    {
        return AgentJobConstants.GetTaskIdentifier(jobName);
    }

    /// <summary>
    /// Creates a Snowflake ALTER TASK statement that replaces the SP_UPDATE_JOB exec.
    /// </summary>
    public static TSqlsStat BuildAlterTaskStatement(string taskIdentifier, string action)
    {
        var emit = SqlEmit.Instance;
        // The statement text is built by interpolation and run via EXECUTE IMMEDIATE; identifier
        // and action are inserted verbatim.
        var query = $"ALTER TASK {taskIdentifier} {action}";
        var taskAccess = emit.ExecuteBodyExpr(
            emit.LiteralExpr(emit.Literal(query)), null);
        var executeStat = emit.Execute(emit.ExecuteImmediate(), taskAccess);
        var termination = TSqlsEmit.Instance.StatementTermination(
            StatementTerminationEnum.Semicolon);
        return TSqlsEmit.Instance.Stat(executeStat, termination);
    }

    /// <summary>
    /// Creates a DROP TASK IF EXISTS statement.
    /// </summary>
    public static TSqlsStat BuildDropTaskStatement(string taskIdentifier)
    {
        var emit = SqlEmit.Instance;
        // IF EXISTS keeps the drop from failing when the task was never created.
        var query = $"DROP TASK IF EXISTS {taskIdentifier}";
        var taskAccess = emit.ExecuteBodyExpr(
            emit.LiteralExpr(emit.Literal(query)), null);
        var executeStat = emit.Execute(emit.ExecuteImmediate(), taskAccess);
        var termination = TSqlsEmit.Instance.StatementTermination(
            StatementTerminationEnum.Semicolon);
        return TSqlsEmit.Instance.Stat(executeStat, termination);
    }

    /// <summary>
    /// Adds EWI decoration to a replacement node.
    /// </summary>
    public static void AddNorvevexToReplacement(
        ICompound replacementNode,
        SqlExecute originalExec,
        TSqlToSnowContext ctx,
        IssueName issue,
        IEwiProcessor ewiProcessor,
        ISqlCodeUnitStateHandler codeUnitStateHandler,
        params string[] args)
    {
        ewiProcessor.AddEwiDecoration(replacementNode, originalExec, ctx, issue, CommentPos.Right, args);

        // The state handler is optional; when null, code unit flags are not updated.
        if (codeUnitStateHandler is not null)
        {
            codeUnitStateHandler.UpdateCodeUnitContextFlags<SqlExecute, SqlExecute, TSqlToSnowContext>(
                originalExec, originalExec, ctx);
        }
    }

    /// <summary>
    /// Comments out the original SqlExecute node and adds EWI.
    /// If the issue is a warning or an error, the node stays unchanged.
    /// </summary>
    public static void CommentOutWithEwi(
        SqlExecute node,
        TSqlToSnowContext ctx,
        IssueName issue,
        IEwiProcessor ewiProcessor,
        IEwiInformationService ewiInformationService,
        ISqlCodeUnitStateHandler codeUnitStateHandler,
        params string[] args)
    {
        ewiProcessor.AddEwiDecoration(node, ctx, issue, CommentPos.Right, args);

        // Only issues that are neither warnings nor errors comment the call out; warnings and
        // errors leave the original executable.
        if (!ewiInformationService.IsWarning(issue) && !ewiInformationService.IsError(issue))
        {
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        }

        if (codeUnitStateHandler is not null)
        {
            codeUnitStateHandler.UpdateCodeUnitContextFlags<SqlExecute, SqlExecute, TSqlToSnowContext>(
                node, node, ctx);
        }
    }

    /// <summary>
    /// Extracts named parameter name->value pairs from a SqlExecute procedure body.
    /// Names are case-insensitive. Values are unquoted for literals.
    /// </summary>
    public static Dictionary<string, string> ParseNamedParameters(SqlExecute exec)
    {
        // Keys ignore case, as T-SQL parameter names do, so @Job_Name and @job_name collide and
        // the later one wins.
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        if (exec.ExecuteBody is not TSqlExecuteBody body)
        {
            return result;
        }

        foreach (TSqlExecuteArg arg in body.Parameters)
        {
            if (arg is not TSqlExecuteProcedureArg procArg)
            {
                continue;
            }

            // Positional arguments are ignored because only named ones can be mapped to
            // parameters.
            if (!procArg.Name.HasValue)
            {
                continue;
            }

            string paramName = procArg.Name.Value.GetName(NameFormat.FullyQualified);
            string paramValue = GetLiteralValue(procArg.Value);

            // Arguments whose value is not a literal (variables, expressions) are left out of the
            // result.
            if (!string.IsNullOrEmpty(paramName) && paramValue is not null)
            {
                result[paramName] = paramValue;
            }
        }

        return result;
    }

    /// <summary>
    /// Gets the unquoted text value from a SqlNLiteralExpr or SqlLiteralExpr.
    /// </summary>
    public static string GetLiteralValue(SqlExpr expr)
    {
        if (expr is SqlNLiteralExpr nLiteral)
        {
            return SsisCommandPackageExtractor.UnquoteLiteral(nLiteral.LiteralValue.Text);
        }

        if (expr is SqlLiteralExpr literalExpr)
        {
            return SsisCommandPackageExtractor.UnquoteLiteral(literalExpr.Literal.Text);
        }

        // Null signals a non-literal value, distinct from an empty string literal.
        return null;
    }
}
