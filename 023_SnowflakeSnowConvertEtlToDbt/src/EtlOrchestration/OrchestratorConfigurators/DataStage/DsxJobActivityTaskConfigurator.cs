/*
 * Converts a DataStage job activity stage into a task that runs the job named by the record's
 * Jobname property, together with the parameter bindings read from the same record.
 * ShouldConfigure accepts only records with a non-blank Jobname, so CreateAndConfigure can rely on
 * it being present.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.DataStage;

[Export(
    typeof(
        IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
    )
)]
public class DsxJobActivityTaskConfigurator
    : IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
{
    public string TaskType => "CJSJobActivity";

    public bool ShouldConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        return !string.IsNullOrWhiteSpace(pipelineElement.Record.Property("Jobname"));
    }

    public IOrchestratorTask CreateAndConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        // The null-forgiving operator relies on ShouldConfigure having rejected null or blank job
        // names.
        var calledJobName = pipelineElement.Record.Property("Jobname")!;
        return new DsxJobActivityTask(
            pipelineElement.GetName(),
            context.Orchestrator.GetName(),
            calledJobName,
            DsxJobActivityParameterBinding.ReadFrom(pipelineElement.Record)
        );
    }
}
