// Written for this build from its callers (the Execute Package configurators, SsisExecuteOrchestratorTaskTranslatorBase
// and its two translators, SsisExecutableToSfTaskTranslator); the first commit does not hold these classes. Only the
// members they call are here.
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS Execute Package task: the package it runs and the parent values bound to that package's parameters.
/// </summary>
public abstract class SsisExecuteOrchestratorTask : SsisOrchestratorTask
{
    protected SsisExecuteOrchestratorTask(string name, string refId, string referencedPackageName,
        IReadOnlyDictionary<string, string> parameterAssignments, string? callerPackageName,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> IndexIds)
        : base(name, refId, eventHandlerTasks, propertyExpressions, new Dictionary<string, string>(), callerPackageName ?? string.Empty)
    {
        ReferencedPackageName = referencedPackageName;
        ParameterAssignments = parameterAssignments;
        this.IndexIds = IndexIds;
    }

    public override string PlatformTaskType => "Microsoft.ExecutePackageTask";

    public string ReferencedPackageName { get; }

    /// <summary>Child parameter name to the parent variable or parameter bound to it.</summary>
    public IReadOnlyDictionary<string, string> ParameterAssignments { get; }

    public IReadOnlyDictionary<string, string> IndexIds { get; }

    /// <summary>The DDL name of the referenced package's orchestrator, when no scoped name replaces it.</summary>
    public string ReferencedOrchestratorDdlName => SsisNameUtilities.GetFormattedSsisIdentifier(ReferencedPackageName);
}

/// <summary>An Execute Package task that runs a package of the project by file or project reference.</summary>
public class SsisExecuteExternalOrchestratorTask(string name, string refId, string referencedPackageName,
    IReadOnlyDictionary<string, string> parameterAssignments, string? callerPackageName,
    IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
    IReadOnlyDictionary<string, string> IndexIds)
    : SsisExecuteOrchestratorTask(name, refId, referencedPackageName, parameterAssignments, callerPackageName,
        eventHandlerTasks, propertyExpressions, IndexIds);

/// <summary>An Execute Package task that runs a package of the same project through a project reference.</summary>
public class SsisExecuteLocalOrchestratorTask(string name, string refId, string referencedPackageName,
    IReadOnlyDictionary<string, string> parameterAssignments, string? callerPackageName,
    IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
    IReadOnlyDictionary<string, string> IndexIds)
    : SsisExecuteOrchestratorTask(name, refId, referencedPackageName, parameterAssignments, callerPackageName,
        eventHandlerTasks, propertyExpressions, IndexIds);
