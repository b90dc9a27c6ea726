/*
 * Handles sp_add_jobstep calls. Once the base class accepts the node, including its scope gate,
 * NewNode keeps the node and attaches an issue chosen from the step's subsystem, with the step
 * name and subsystem as message arguments.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAgentJobAddJobStepReplacer : TSqlAgentJobBaseReplacer
{
    [ImportingConstructor]
    public TSqlAgentJobAddJobStepReplacer(
        [Import(AllowDefault = true)]
        IAgentJobRegistry agentJobRegistry,
        [Import(AllowDefault = false)]
        IEwiInformationService ewiInformationService,
        [Import("Unit", AllowDefault = true)]
        ISqlCodeUnitStateHandler codeUnitStateHandler
    ) : base(agentJobRegistry, ewiInformationService, codeUnitStateHandler)
    {
    }

    protected override bool MatchesProcedure(AgentJobNodeContext context) =>
        context.ProcedureName.Equals("sp_add_jobstep", StringComparison.OrdinalIgnoreCase);

    protected override SqlExecute NewNode(SqlExecute node, TSqlToSnowContext ctx)
    {
        var context = GetContext(node, ctx);
        var stepName = GetDisplayName(context.StepName);
        var displaySubsystem = GetDisplayName(context.Subsystem);
        // The display form of the subsystem is what gets tested, ignoring case: "ssis" or "TSQL"
        // selects AgentJobSsisStepCommentedOut, while "CmdExec" selects AgentJobNotEquivalentStep.
        var issue = IsMigratedSubsystem(displaySubsystem)
            ? IssueName.AgentJobSsisStepCommentedOut
            : IssueName.AgentJobNotEquivalentStep;

        CommentOutWithEwi(node, ctx, issue, stepName, displaySubsystem);
        // The original node is returned, so the call is annotated rather than replaced.
        return node;
    }

    private static bool IsMigratedSubsystem(string subsystem)
    {
        return subsystem.Equals("SSIS", StringComparison.OrdinalIgnoreCase)
            || subsystem.Equals("TSQL", StringComparison.OrdinalIgnoreCase);
    }
}
