// Written from its callers (PowrmartWorkflowLookupServiceFactory creates it, the workflow task configurators call
// IPowrmartWorkflowLookupService); no file of the first commit holds it. Names resolve against the projected
// orchestrator's sessions and tasks, then the folder's reusable ones, then the tasks inside worklets.
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class PowrmartWorkflowLookupService(InfPcWorkflowDagProjectionContext context) : IPowrmartWorkflowLookupService
{
    /// <summary>
    /// Sessions are searched in the orchestrator first, then in the folder. The first name match
    /// wins, so an orchestrator session shadows a folder session with the same name. No match
    /// throws KeyNotFoundException.
    /// </summary>
    public InfPcSession GetSessionByName(string sessionName)
        => context.Orchestrator.GetSessions().Concat(context.Folder.Sessions)
               .FirstOrDefault(session => Matches(session.Name, sessionName))
           ?? throw new KeyNotFoundException($"Session '{sessionName}' not found in folder '{context.Folder.Name.GetName()}'.");

    /// <summary>
    /// This is the throwing form of TryGetTaskDefinitionByName, with the same search order.
    /// </summary>
    public InfPcTask GetTaskDefinitionByName(string taskName)
        => TryGetTaskDefinitionByName(taskName, out var task)
            ? task
            : throw new KeyNotFoundException($"Task '{taskName}' not found in folder '{context.Folder.Name.GetName()}'.");

    public bool TryGetTaskDefinitionByName(string taskName, [NotNullWhen(true)] out InfPcTask? taskDefinition)
    {
        // The orchestrator's own worklets come before the folder's reusable ones.
        var worklets = WorkletsOf(context.Orchestrator).Concat(context.Folder.Worklets);
        // Precedence is orchestrator tasks, then folder tasks, then tasks inside worklets at any
        // depth. The first case-insensitive name match is returned.
        taskDefinition = context.Orchestrator.GetTasks().Concat(context.Folder.Tasks).Concat(worklets.SelectMany(AllTasks))
            .FirstOrDefault(task => Matches(task.Name, taskName));
        return taskDefinition is not null;
    }

    /// <summary>
    /// The search is depth-first: a worklet's own tasks come before those of its nested worklets.
    /// </summary>
    private static IEnumerable<InfPcTask> AllTasks(InfPcWorklet worklet)
        => worklet.Tasks.Concat(worklet.Worklets.SelectMany(AllTasks));

    /// <summary>
    /// Orchestrators that are neither workflows nor worklets contribute no worklets.
    /// </summary>
    private static IEnumerable<InfPcWorklet> WorkletsOf(IInfPcOrchestrator orchestrator) => orchestrator switch
    {
        InfPcWorkflow workflow => workflow.Worklets,
        InfPcWorklet worklet => worklet.Worklets,
        _ => [],
    };

    /// <summary>
    /// Names are compared through GetName, ignoring case.
    /// </summary>
    private static bool Matches(InfPcLiteral name, string wanted)
        => string.Equals(name.GetName(), wanted, StringComparison.OrdinalIgnoreCase);
}
