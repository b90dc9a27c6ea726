/*
 * Shared base for the agent-job replacers that work on SqlExecute nodes. IsApplicable filters
 * nodes, EnterNode registers each accepted node as a code unit, and subclasses build their output
 * in NewNode. The protected helpers they use forward this class's injected services to
 * AgentJobReplacerHelper. Subclasses supply MatchesProcedure and may override BypassScopeGate.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

public abstract class TSqlAgentJobBaseReplacer : TSqlSingleReplaceAstDelegate<SqlExecute, SqlExecute, TSqlToSnowContext>
{
    private readonly IAgentJobRegistry agentJobRegistry;
    private readonly IEwiInformationService ewiInformationService;
    private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;

    protected abstract bool MatchesProcedure(AgentJobNodeContext context);

    [System.ComponentModel.Composition.ImportingConstructor]
    protected TSqlAgentJobBaseReplacer(
        [Import(AllowDefault = true)]
        IAgentJobRegistry agentJobRegistry,
        [Import(AllowDefault = false)]
        IEwiInformationService ewiInformationService,
        [Import("Unit", AllowDefault = true)]
        ISqlCodeUnitStateHandler codeUnitStateHandler)
    {
        this.agentJobRegistry = agentJobRegistry;
        this.ewiInformationService = ewiInformationService;
        this.codeUnitStateHandler = codeUnitStateHandler;
    }

    /// <summary>
    /// Each subclass that does not override this inherits High priority.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected IAgentJobRegistry AgentJobRegistry => agentJobRegistry;
    protected IEwiInformationService EwiInformationService => ewiInformationService;

    /// <summary>
    /// The checks stop at the first failure: the decoration test, then context extraction, where a
    /// null context rejects the node, then the subclass's procedure match, then the scope gate.
    /// Subclasses call GetContext again in NewNode and use the result without a null check.
    /// </summary>
    protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
    {
        if (!TSqlDecorations.IsAgentJobProcedure(node, context.ItemInstance))
            return false;

        var ctx = AgentJobReplacerHelper.GetContext(node, context);
        if (ctx == null) return false;
        if (!MatchesProcedure(ctx)) return false;

        // Subclasses declare whether they opt out of the scope gate.
        if (BypassScopeGate) return true;
        return AgentJobReplacerHelper.PassesScopeGate(ctx, agentJobRegistry);
    }

    protected virtual bool BypassScopeGate => false;

    protected override void BeforeChildren(SqlExecute node, TSqlToSnowContext ctx)
    {
        // Child nodes are still visited, and this is set before the base BeforeChildren runs.
        ctx.Visitor.SkipChildren(false);
        base.BeforeChildren(node, ctx);
    }

    protected override void EnterNode(SqlExecute node, TSqlToSnowContext ctx)
    {
        // The null-conditional call is needed because the "Unit" handler is an optional import and
        // may be absent.
        codeUnitStateHandler?.AddCodeUnit(node, ctx);
        base.EnterNode(node, ctx);
    }

    // Protected helpers exposed to subclasses
    protected static AgentJobNodeContext GetContext(SqlExecute node, TSqlToSnowContext ctx) =>
        AgentJobReplacerHelper.GetContext(node, ctx);

    /// <summary>
    /// The inherited EwiProcessor is passed along with the injected service and handler, so
    /// subclasses need not hold them.
    /// </summary>
    protected void CommentOutWithEwi(SqlExecute node, TSqlToSnowContext ctx, IssueName issue, params string[] args) =>
        AgentJobReplacerHelper.CommentOutWithEwi(node, ctx, issue, EwiProcessor, ewiInformationService, codeUnitStateHandler, args);

    protected static string GetDisplayName(string? value) =>
        AgentJobReplacerHelper.GetDisplayName(value);
}
