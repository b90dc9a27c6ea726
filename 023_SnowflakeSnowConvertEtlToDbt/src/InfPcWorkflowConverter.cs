/*
 * Converts a workflow along the base converter's task-graph path, after first storing the
 * workflow's parameter-file attribute on the context. It is exported for composition under the
 * workflow converter interface and imports only mappers exported under the
 * "InfPcToDbtAndSnowflakeScripting" contract name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(IEtlOrchestratorConverter<InfPcWorkflow, InfPcOrchestrationConversionContext>))]
public class InfPcWorkflowConverter
    : EtlOrchestratorConverter<InfPcWorkflow, InfPcOrchestrationConversionContext>
{
    [ImportingConstructor]
    public InfPcWorkflowConverter(
        ILogger logger,
        [ImportMany("InfPcToDbtAndSnowflakeScripting")]
        IEnumerable<IEtlOrchestratorMapper> orchestratorMappers,
        IEtlOrchestratorTasksConverter<InfPcWorkflow, InfPcOrchestrationConversionContext> orchestratorTasksConverter)
        : base(logger, orchestratorMappers, orchestratorTasksConverter)
    {
    }

    protected override ISnowflakeEtlOrchestrationUnit ConvertOrchestrator(InfPcWorkflow orchestrator, InfPcOrchestrationConversionContext context,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilderForPipelineContainer)
    {
        // The parameter file name is written before the base call, so it is already on the context
        // when the inner tasks are converted and the mapper runs.
        context.WorkflowParameterFileName = InfPcParameterFileUtils.ExtractParameterFileAttribute(orchestrator.Attributes);
        return base.ConvertOrchestrator(orchestrator, context, assessmentBuilderForPipelineContainer);
    }
}
