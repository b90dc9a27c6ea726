/*
 * Converts a DataStage terminator activity into a terminator task, but only for TerminationType 0
 * or 1 and only when the route leading to it can be reproduced in the DAG. IsRouteReproduced walks
 * backwards from the terminator over the orchestrator's stage links using a stack, and fails on
 * the first link that does not qualify.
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
public class DsxTerminatorActivityTaskConfigurator
    : IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
{
    public string TaskType => "CTerminatorActivity";

    public bool ShouldConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        var terminationType = pipelineElement.Record.Property("TerminationType");
        if (terminationType != "0" && terminationType != "1")
        {
            return false;
        }
        return IsRouteReproduced(pipelineElement.GetName(), context.Orchestrator);
    }

    public IOrchestratorTask CreateAndConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        var record = pipelineElement.Record;
        var taskId = pipelineElement.GetName();
        var finalMessage = record.Property("FinalMessage");
        // Blank messages become null, so the task receives no final message rather than
        // whitespace.
        if (string.IsNullOrWhiteSpace(finalMessage))
        {
            finalMessage = null;
        }
        // The record's Name is used when present, otherwise the task id.
        return new DsxTerminatorActivityTask(
            taskId,
            context.Orchestrator.GetName(),
            record.Property("Name") ?? taskId,
            finalMessage
        );
    }

    /// <summary>
    /// The route to the terminator is reproduced by the DAG only when every link reaching it,
    /// directly or through its predecessors, is an unconditional or OK trigger and no source
    /// is an Exception Handler without a convertible route.
    /// </summary>
    private static bool IsRouteReproduced(
        string terminatorId,
        DsxOrchestrationJobWrapper orchestrator
    )
    {
        // Grouping links by target lets each popped task fetch its incoming links directly; a task
        // with none yields an empty group.
        var linksByFinalTask = orchestrator
            .GetLinks()
            .OfType<DsxOrchestrationStageLink>()
            .ToLookup(link => link.GetFinalTaskName());
        // The terminator is marked visited up front, so cycles back to it or to any reached source
        // are not pushed again.
        var visited = new HashSet<string> { terminatorId };
        var stack = new Stack<string>([terminatorId]);
        while (stack.TryPop(out var finalTaskId))
        {
            foreach (var link in linksByFinalTask[finalTaskId])
            {
                // An exception handler source qualifies only if a route can be found for it, the
                // same test DsxExceptionHandlerTaskConfigurator applies in ShouldConfigure.
                var reproduced =
                    link.ConditionType is "0" or "2"
                    && !(
                        link.SourceRecord.Property("StageType") == "CExceptionHandler"
                        && DsxExceptionHandlerRoute.Find(orchestrator, link.GetInitialTaskName())
                            == null
                    );
                if (!reproduced)
                {
                    return false;
                }
                var initialTaskId = link.GetInitialTaskName();
                if (visited.Add(initialTaskId))
                {
                    stack.Push(initialTaskId);
                }
            }
        }
        return true;
    }
}
