/*
 * Decides whether a DataStage sequencer stage can be expressed in the DAG and, if so, converts it
 * into a sequencer task. GetFiring gathers the stage links ending at the sequencer, classifies
 * each with GetTriggerKind, and combines the kinds by the record's SequencerType. ShouldConfigure
 * rejects NotConvertible results, and CreateAndConfigure recomputes the result to flag sequencers
 * that never fire.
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
public class DsxSequencerTaskConfigurator
    : IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
{
    public virtual string TaskType => "CJSSequencer";

    public bool ShouldConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        return GetFiring(pipelineElement, context) != SequencerFiring.NotConvertible;
    }

    public IOrchestratorTask CreateAndConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        return new DsxSequencerTask(
            pipelineElement.GetName(),
            context.Orchestrator.GetName(),
            pipelineElement.GetPlatformTaskType(),
            GetFiring(pipelineElement, context) == SequencerFiring.Never
        );
    }

    private static SequencerFiring GetFiring(
        DsRecordEtlTaskWrapper sequencer,
        DsxJobType2DagProjectionContext context
    )
    {
        var incomingLinks = context
            .Orchestrator.GetLinks()
            .OfType<DsxOrchestrationStageLink>()
            .Where(link => link.GetFinalTaskName() == sequencer.GetName())
            .ToList();
        // Sources that reach the sequencer through at least one ConditionType 2 link;
        // GetTriggerKind uses this set to judge their ConditionType 4 links.
        var sourcesWithOkTrigger = incomingLinks
            .Where(link => link.OutputDefinition.Property("ConditionType") == "2")
            .Select(link => link.GetInitialTaskName())
            .ToHashSet();
        // A missing SequencerType is treated as type 0.
        var sequencerType = sequencer.Record.Property("SequencerType") ?? "0";
        var triggerKinds = incomingLinks
            .Select(link => GetTriggerKind(link, sourcesWithOkTrigger, sequencerType))
            .ToList();
        // Type 0 never fires if any link never triggers, and fires after predecessors only when
        // every link is a success; type 1 never fires when it has links and all never trigger, and
        // fires after predecessors when all are successes from at most one source. Example: type 1
        // with type 2 links from A and B is NotConvertible. With no incoming links, both types
        // fire after predecessors.
        return sequencerType switch
        {
            "0" when triggerKinds.Contains(TriggerKind.Never) => SequencerFiring.Never,
            "0" when triggerKinds.All(kind => kind == TriggerKind.PredecessorSucceeded) =>
                SequencerFiring.AfterPredecessors,
            "1"
            when triggerKinds.Count > 0
                && triggerKinds.All(kind => kind == TriggerKind.Never) => SequencerFiring.Never,
            "1"
            when triggerKinds.All(kind => kind == TriggerKind.PredecessorSucceeded)
                && incomingLinks.Select(link => link.GetInitialTaskName()).Distinct().Count()
                    <= 1 => SequencerFiring.AfterPredecessors,
            _ => SequencerFiring.NotConvertible,
        };
    }

    private static TriggerKind GetTriggerKind(
        DsxOrchestrationStageLink link,
        HashSet<string> sourcesWithOkTrigger,
        string sequencerType
    )
    {
        var conditionType = link.OutputDefinition.Property("ConditionType");
        var sourceIsSequencer =
            link.SourceRecord.Property("OLEType") == "CJSSequencer";
        var sourceIsTerminatorWithOkTrigger = sourcesWithOkTrigger.Contains(link.GetInitialTaskName());
        // ConditionType 4 from a source that also has a type 2 link counts as success for type 1
        // sequencers and as Other otherwise; without such a link it never triggers. Type 0 counts
        // as success only when the source is itself a CJSSequencer.
        return conditionType switch
        {
            "2" => TriggerKind.PredecessorSucceeded,
            "4" when sourceIsTerminatorWithOkTrigger && sequencerType == "1" =>
                TriggerKind.PredecessorSucceeded,
            "4" when sourceIsTerminatorWithOkTrigger => TriggerKind.Other,
            "4" => TriggerKind.Never,
            "0" when sourceIsSequencer => TriggerKind.PredecessorSucceeded,
            _ => TriggerKind.Other,
        };
    }

    private enum SequencerFiring
    {
        NotConvertible,
        AfterPredecessors,
        Never,
    }

    private enum TriggerKind
    {
        PredecessorSucceeded,
        Never,
        Other,
    }
}
