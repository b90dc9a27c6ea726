/*
 * Converts a batch of worklets through the base orchestration converter, then records the issues
 * collected for each result in a worklet issue registry keyed by folder and worklet name. Each
 * worklet gets its own assessment builder, tagged with the "Worklet" category and the worklet's
 * name. The registry is filled from that builder once conversion has finished.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(IEtlOrchestrationConverter<InfPcWorklet, InfPcOrchestrationConversionContext>))]
public class InfPcWorkletOrchestrationConverter
    : EtlOrchestrationConverter<InfPcWorklet, InfPcOrchestrationConversionContext>
{
    private readonly IWorkletIssueRegistry workletIssueRegistry;

    [ImportingConstructor]
    public InfPcWorkletOrchestrationConverter(
        ILogger logger,
        IEtlOrchestratorConverter<InfPcWorklet, InfPcOrchestrationConversionContext> orchestratorConverter,
        IWorkletIssueRegistry workletIssueRegistry
    )
        : base(logger, orchestratorConverter)
    {
        this.workletIssueRegistry = workletIssueRegistry;
    }

    protected override string Category => "Worklet";

    public override IEnumerable<OrchestrationConversionResult> ConvertOrchestratorsWithDetails(
        IEnumerable<InfPcWorklet> orchestrators,
        InfPcOrchestrationConversionContext context)
    {
        // ToList runs the base conversion exactly once here. The materialized list is both
        // iterated for registration and returned, so the conversion is not enumerated again.
        var results = base.ConvertOrchestratorsWithDetails(orchestrators, context).ToList();

        var folderName = context.CurrentFolder?.Name.Value.AsString() ?? string.Empty;

        // Register all issues for each worklet orchestrator result
        foreach (var result in results)
        {
            var issues = result.AssessmentBuilder.GetCollectedIssuesWithArgs();
            // Both parts of the key go through the same DDL name formatter. With no current
            // folder, the folder part is formatted from an empty string.
            var worklet = new WorkletKey(
                InfPcNameUtilities.GetFormattedFullNameForDdl(folderName),
                InfPcNameUtilities.GetFormattedFullNameForDdl(result.OrchestratorName));
            workletIssueRegistry.RegisterWorkletIssues(worklet, issues);
        }

        return results;
    }

    protected override IEtlAssessmentBuilderForPipelineContainer CreateAssessmentBuilderForOrchestrator(
        InfPcWorklet orchestrator, InfPcOrchestrationConversionContext context)
    {
        return new InfPcWorkletAssessmentBuilderForPipelineContainer(
            Category, orchestrator.GetName(), context.AssessmentInfoBuilder);
    }
}
