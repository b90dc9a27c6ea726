using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Base class for T-SQL agent job statement handlers.
///
/// The pattern is as follows:
///   BeforeChildren: sets ctx.Visitor.SkipChildren(false).
///   EnterNode: registers the wrapped statement as a code unit.
///   ReplaceNode: builds the replacement ITSqlsStatement[] through BuildResult.
///
/// Helpers available to subclasses:
///   AddEwiDecoration — attaches EWI comment to the original SqlExecute node.
///   AddNorvevexToReplacement — attaches NORVEVEX comment to the statement/node that will be emitted.
/// </summary>
public abstract class TSqlAgentJobBaseStatHandler : TSqlsStatHandler
{
    /// <summary>
    /// These imports are filled by field injection after construction; null! only silences nullable
    /// warnings, and the optional ones may still be null at run time.
    /// </summary>
    [Import(AllowDefault = true)]
    private IAgentJobRegistry agentJobRegistry = null!;

    [Import(AllowDefault = false)]
    private IEwiInformationService ewiInformationService = null!;

    [Import("Unit", AllowDefault = true)]
    private ISqlCodeUnitStateHandler codeUnitStateHandler = null!;


    /// <summary>
    /// Subclasses decide which procedure names they handle.
    /// </summary>
    protected abstract bool MatchesProcedure(AgentJobNodeContext context);

    /// <summary>
    /// Build the replacement ITSqlsStatement[].  The <paramref name="exec"/> is
    /// the original SqlExecute; <paramref name="agentCtx"/> holds the extracted
    /// job/step/schedule metadata; <paramref name="ctx"/> is the translation
    /// context used to register EWI and NORVEVEX decorations on the original node.
    /// </summary>
    protected abstract ITSqlsStatement[] BuildResult(SqlExecute exec, AgentJobNodeContext agentCtx,
        TSqlsStat statNode, TSqlToSnowContext ctx);

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected IAgentJobRegistry AgentJobRegistry => agentJobRegistry;

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        // Only statements that wrap a SqlExecute qualify; any other statement kind is left to
        // other handlers.
        if (node.Statement is not SqlExecute exec) return false;
        return IsHandledExecute(exec, context);
    }

    /// <summary>
    /// Same logic as IsApplicable but works directly with a SqlExecute node.
    /// </summary>
    protected bool IsHandledExecute(SqlExecute exec, TSqlToSnowContext context)
    {
        if (!TSqlDecorations.IsAgentJobProcedure(exec, context.ItemInstance)) return false;
        var agentCtx = AgentJobReplacerHelper.GetContext(exec, context);
        if (agentCtx == null) return false;
        if (!MatchesProcedure(agentCtx)) return false;
        // Unlike TSqlAgentJobBaseReplacer, no subclass here can bypass the scope gate.
        return AgentJobReplacerHelper.PassesScopeGate(agentCtx, agentJobRegistry);
    }

    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        context.Visitor.SkipChildren(false);
    }

    public override void EnterNode(TSqlsStat node, TSqlToSnowContext context)
    {
        // The wrapped SqlExecute is registered, not the TSqlsStat, so code units line up with the
        // SqlExecute replacers.
        codeUnitStateHandler?.AddCodeUnit(node.Statement, context);
    }

    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        // The cast relies on IsApplicable having already required a SqlExecute statement.
        var exec = (SqlExecute)node.Statement;
        // The context is read again instead of being cached from IsApplicable; GetContext returned
        // non-null there, so BuildResult receives a non-null value.
        var agentCtx = AgentJobReplacerHelper.GetContext(exec, ctx);
        result = BuildResult(exec, agentCtx, node, ctx);
        return true;
    }

    protected void CommentOutWithEwi(SqlExecute node, TSqlToSnowContext ctx, IssueName issue, params string[] args) =>
        AgentJobReplacerHelper.CommentOutWithEwi(node, ctx, issue, ewiProcessor, ewiInformationService, codeUnitStateHandler, args);

    /// <summary>
    /// Returns true when the exec's job-name argument could not be resolved.
    /// When this returns true, <paramref name="result"/> is set and the caller
    /// should return it immediately from <see cref="BuildResult"/>.
    /// </summary>
    protected bool TryHandleUnresolvedJobName(SqlExecute exec, AgentJobNodeContext agentCtx, TSqlsStat statNode,
        TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        // A job name counts as resolved only when it is not dynamic and not blank; otherwise the
        // call is kept, commented out, with AgentJobUnknownJobRefEwi naming the procedure.
        if (!agentCtx.IsDynamicJobName && !string.IsNullOrWhiteSpace(agentCtx.JobName))
        { result = null!; return false; }

        CommentOutWithEwi(exec, ctx, IssueName.AgentJobUnknownJobRefEwi, agentCtx.ProcedureName);
        // The original statement is returned as the only result, so nothing new is emitted for an
        // unresolved job.
        result = [statNode];
        return true;
    }

    /// <summary>Attach an EWI comment to the original SqlExecute.</summary>
    protected void AddEwiDecoration(SqlExecute node, TSqlToSnowContext ctx, IssueName issue, params string[] args) =>
        ewiProcessor.AddEwiDecoration(node, ctx, issue, CommentPos.Post, args);

    /// <summary>Attach an NORVEVEX comment to the node that will be emitted.</summary>
    protected void AddNorvevexToReplacement(ICompound replacementNode, SqlExecute originalExec, TSqlToSnowContext ctx,
        IssueName issue, params string[] args) =>
        AgentJobReplacerHelper.AddNorvevexToReplacement(replacementNode, originalExec, ctx, issue, ewiProcessor, codeUnitStateHandler, args);
}
