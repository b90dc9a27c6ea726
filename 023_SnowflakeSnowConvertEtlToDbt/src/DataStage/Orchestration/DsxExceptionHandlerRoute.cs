/*
 * Finds, for a DataStage job with handleaborts set, the stages an exception handler triggers and
 * the activities it covers. Find walks the links out of the handler to get its route in trigger
 * order. It then rejects the route if any outside stage links into it, or if any link leaving the
 * route or the handler has a condition type other than "0" or "2". The covered activities are the
 * other Activity stages, leaving out terminators and any stage with its own "1" or "3" link. Null
 * means there is no usable route.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using Snowflake.SnowConvert.Dsx.AST;

public class DsxExceptionHandlerRoute
{
    private DsxExceptionHandlerRoute(
        IReadOnlyList<DsRecordEtlTaskWrapper> stages,
        IReadOnlyList<string> handledStageIds
    )
    {
        Stages = stages;
        HandledStageIds = handledStageIds;
    }

    public IReadOnlyList<DsRecordEtlTaskWrapper> Stages { get; }

    public IReadOnlyList<string> HandledStageIds { get; }

    public static DsxExceptionHandlerRoute? Find(
        DsxOrchestrationJobWrapper orchestrator,
        string handlerId
    )
    {
        if (!HandlesAborts(orchestrator.Job))
        {
            return null;
        }
        var links = orchestrator.GetLinks().OfType<DsxOrchestrationStageLink>().ToList();
        var route = GetRouteInTriggerOrder(handlerId, links);
        // The handler joins the set so that links leaving it are checked too, and so that it is
        // never counted as a handled activity.
        var routeAndHandler = route.Append(handlerId).ToHashSet();
        // A link that ends inside the route but starts outside it lets the route be entered
        // without the handler; e.g. with H->A and X->A, X is not in the set, so the result is
        // null.
        if (
            links.Any(link =>
                routeAndHandler.Contains(link.GetFinalTaskName())
                && !routeAndHandler.Contains(link.GetInitialTaskName())
            )
        )
        {
            return null;
        }
        if (
            links.Any(link =>
                routeAndHandler.Contains(link.GetInitialTaskName())
                && link.ConditionType is not ("0" or "2")
            )
        )
        {
            return null;
        }
        // This covers every link in the job, not only links on the route.
        var stagesWithOwnErrorHandling = links
            .Where(link => link.ConditionType is "1" or "3")
            .Select(link => link.GetInitialTaskName())
            .ToHashSet();
        var innerTasks = orchestrator.GetInnerTasks().OfType<DsRecordEtlTaskWrapper>().ToList();
        var handledStageIds = innerTasks
            .Where(stage => IsHandledActivity(stage, routeAndHandler, stagesWithOwnErrorHandling))
            .Select(stage => stage.GetName())
            .ToList();
        // Inner task names must be unique here, since a repeated name, including two records
        // falling back to the placeholder, makes ToDictionary throw.
        var stagesById = innerTasks.ToDictionary(stage => stage.GetName());
        // Route ids with no matching inner task are dropped, and the order from
        // GetRouteInTriggerOrder is kept.
        var routedStages = route
            .Where(stagesById.ContainsKey)
            .Select(stageId => stagesById[stageId])
            .ToList();
        if (routedStages.Count == 0 || handledStageIds.Count == 0)
        {
            return null;
        }
        return new DsxExceptionHandlerRoute(routedStages, handledStageIds);
    }

    private static bool HandlesAborts(DsxJob job)
    {
        // Only the first record whose Identifier is ROOT is read. The options are split on commas
        // and trimmed, then matched case-sensitively, so "x, handleaborts" counts but
        // "HandleAborts" does not.
        var root = job.Content.OfType<DsxRecord>().FirstOrDefault(record =>
            record.Property("Identifier") == "ROOT"
        );
        var options = root?.Property("JobSeqCodeGenOpts");
        return options is not null
            && options.Split(',', StringSplitOptions.TrimEntries).Contains("handleaborts");
    }

    private static bool IsHandledActivity(
        DsRecordEtlTaskWrapper stage,
        HashSet<string> routeAndHandler,
        HashSet<string> stagesWithOwnErrorHandling)
    {
        // A missing StageType, a type not ending in "Activity", and CTerminatorActivity are all
        // excluded.
        var stageType = stage.Record.Property("StageType");
        return stageType != null
            && stageType.EndsWith("Activity", StringComparison.Ordinal)
            && stageType != "CTerminatorActivity"
            && !routeAndHandler.Contains(stage.GetName())
            && !stagesWithOwnErrorHandling.Contains(stage.GetName());
    }

    private static List<string> GetRouteInTriggerOrder(string handlerId,
        List<DsxOrchestrationStageLink> links)
    {
        // A stage with no outgoing links gets an empty sequence from the lookup, so no null checks
        // are needed.
        var linksByInitialStage = links.ToLookup(link => link.GetInitialTaskName());

        // Only stages triggered by the handler participate.
        var reached = new HashSet<string>();
        // This is a depth-first reachability walk; reached.Add keeps each stage from being pushed
        // twice, so cycles end.
        var toVisit = new Stack<string>([handlerId]);
        while (toVisit.TryPop(out var stage))
        {
            foreach (var link in linksByInitialStage[stage])
            {
                if (reached.Add(link.GetFinalTaskName()))
                {
                    toVisit.Push(link.GetFinalTaskName());
                }
            }
        }
        // A link leading back to the handler would have added it, so it is removed to keep it out
        // of its own route.
        reached.Remove(handlerId);

        // DataStage starts a stage only after all links feeding it have fired.
        // Since the handler's route is an acyclic graph, this order satisfies
        // that requirement.
        var waitingInputs = reached.ToDictionary(
            stageId => stageId,
            stageId => links.Count(link =>
                link.GetFinalTaskName() == stageId && reached.Contains(link.GetInitialTaskName())
            )
        );
        // Any route stage with no waiting inputs can only have been reached straight from the
        // handler, so seeding from the handler's targets misses none; Distinct drops parallel
        // links.
        var ready = new Queue<string>(
            linksByInitialStage[handlerId]
                .Select(link => link.GetFinalTaskName())
                .Where(stageId => waitingInputs[stageId] == 0)
                .Distinct()
        );
        var ordered = new List<string>();
        // Tracing the example: A and B are dequeued, C's count goes 2 to 1 to 0 and it is queued,
        // giving A, B, C. Stages on a cycle never reach zero and are left out.
        while (ready.TryDequeue(out var stage))
        {
            ordered.Add(stage);
            foreach (var link in linksByInitialStage[stage])
            {
                if (waitingInputs.ContainsKey(link.GetFinalTaskName())
                    && --waitingInputs[link.GetFinalTaskName()] == 0)
                {
                    ready.Enqueue(link.GetFinalTaskName());
                }
            }
        }
        return ordered;
    }
}
