// Written from its caller (InfPcRunContext imports it for the repository converter's workflows; no file of the
// first commit holds it), like SsisOrchestrationConverter: it wraps InfPcWorkflowConverter, the workflow's
// orchestrator converter.
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(IEtlOrchestrationConverter<InfPcWorkflow, InfPcOrchestrationConversionContext>))]
public class InfPcWorkflowOrchestrationConverter :
    EtlOrchestrationConverter<InfPcWorkflow, InfPcOrchestrationConversionContext>
{
    [ImportingConstructor]
    public InfPcWorkflowOrchestrationConverter(
        ILogger logger,
        IEtlOrchestratorConverter<InfPcWorkflow, InfPcOrchestrationConversionContext> orchestratorConverter)
        : base(logger, orchestratorConverter)
    {
    }

    protected override string Category => "Workflow";

    // One builder per workflow, in the file's assessment, named by the workflow.
    protected override IEtlAssessmentBuilderForPipelineContainer CreateAssessmentBuilderForOrchestrator(
        InfPcWorkflow orchestrator,
        InfPcOrchestrationConversionContext context)
    {
        return context.AssessmentInfoBuilder.CreateBuilderForPipelineElement(Category, orchestrator.GetName());
    }
}
