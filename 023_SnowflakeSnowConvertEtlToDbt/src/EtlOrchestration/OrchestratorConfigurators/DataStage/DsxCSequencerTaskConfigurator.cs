/*
 * Exports a variant of the sequencer configurator that keeps all inherited firing rules and
 * reports CSequencer as its task type.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.DataStage;

[Export(
    typeof(
        IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
    )
)]
public class DsxCSequencerTaskConfigurator : DsxSequencerTaskConfigurator
{
    public override string TaskType => "CSequencer";
}
