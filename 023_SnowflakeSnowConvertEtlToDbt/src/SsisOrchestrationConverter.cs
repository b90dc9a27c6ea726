// Written from its caller (DtsxSsisScEtlToDbtRunner imports it; no file of the first commit holds it), like the
// DataStage DsxOrchestrationConverter: it wraps SsisControlFlowConverter, the SSIS orchestrator converter.
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(IEtlOrchestrationConverter<DtsxExecutable, SsisOrchestrationConversionContext>))]
public class SsisOrchestrationConverter :
    EtlOrchestrationConverter<DtsxExecutable, SsisOrchestrationConversionContext>
{
    [ImportingConstructor]
    public SsisOrchestrationConverter(
        ILogger logger,
        IEtlOrchestratorConverter<DtsxExecutable, SsisOrchestrationConversionContext> orchestratorConverter)
        : base(logger, orchestratorConverter)
    {
    }

    protected override string Category => "Control Flow";

    // One builder per package, in the file's assessment, named by the package's ref-id.
    protected override IEtlAssessmentBuilderForPipelineContainer CreateAssessmentBuilderForOrchestrator(
        DtsxExecutable orchestrator,
        SsisOrchestrationConversionContext context)
    {
        return context.AssessmentInfoBuilder.CreateBuilderForPipelineElement(Category, orchestrator.RefId.AsString());
    }
}
