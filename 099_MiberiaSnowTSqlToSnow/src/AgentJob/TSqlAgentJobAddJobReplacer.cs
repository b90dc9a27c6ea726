/*
 * Handles sp_add_job calls during TSql-to-Snow translation. The base class decides which execute
 * nodes qualify, and NewNode leaves each matching node in place while attaching one of two issues
 * through CommentOutWithEwi. Unlike sp_add_jobstep, this handler skips the registry scope gate.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Exported under the "TSql-&gt;Snow" contract so that composition picks it up as an
/// IExtensibleAstDelegate.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAgentJobAddJobReplacer : TSqlAgentJobBaseReplacer
{
    /// <summary>
    /// The registry and the code-unit handler may be injected as null; only the EWI service is
    /// required.
    /// </summary>
    [ImportingConstructor]
    public TSqlAgentJobAddJobReplacer(
        [Import(AllowDefault = true)] IAgentJobRegistry agentJobRegistry,
        [Import(AllowDefault = false)] IEwiInformationService ewiInformationService,
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler
    ) : base(agentJobRegistry, ewiInformationService, codeUnitStateHandler)
    {
    }

    protected override bool MatchesProcedure(AgentJobNodeContext context) =>
        context.ProcedureName.Equals("sp_add_job", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True, so IsApplicable accepts any sp_add_job call once the procedure matches, even when
    /// PassesScopeGate would reject it.
    /// </summary>
    protected override bool BypassScopeGate => true;

    protected override SqlExecute NewNode(SqlExecute node, TSqlToSnowContext ctx)
    {
        var context = GetContext(node, ctx);
        // Only the message text uses the display form; the tests below use the raw JobName.
        var jobName = GetDisplayName(context.JobName);
        // A named job gets AgentJobSsrsUnsupported when there is no registry or the job has no
        // SSIS step; a blank name or a job with an SSIS step gets AgentJobCreatedByMiberia.
        if (!string.IsNullOrWhiteSpace(context.JobName) && (AgentJobRegistry == null || !AgentJobRegistry.HasSsisStep(context.JobName)))
        {
            CommentOutWithEwi(node, ctx, IssueName.AgentJobSsrsUnsupported, jobName);
        }
        else
        {
            CommentOutWithEwi(node, ctx, IssueName.AgentJobCreatedByMiberia, jobName);
        }
        return node;
    }
}
