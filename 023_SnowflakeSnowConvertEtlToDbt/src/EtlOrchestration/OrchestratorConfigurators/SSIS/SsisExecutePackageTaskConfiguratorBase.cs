/*
 * Turns an SSIS execute-package control-flow element into an orchestrator task, with subclasses
 * supplying the control type, the way the referenced package name is resolved, and the concrete
 * task built. CreateAndConfigure first validates the element's object data, name and ref id, then
 * asks the subclass for the package name. It then gathers parameter assignments, property
 * expressions and event-handler tasks, and hands everything to the subclass's
 * CreateOrchestratorTask together with the calling package name and the disabled flag.
 */
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Base configurator for SSIS execute-package controls that are planned as zoom to subpackage.
/// </summary>
public abstract class SsisExecutePackageTaskConfiguratorBase
    : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Gets the DTSX ObjectName attribute value that defines this configurator's control type.
    /// </summary>
    public abstract string TaskType { get; }

    /// <summary>
    /// Resolves the package reference for the DAG task.
    /// </summary>
    protected abstract string ResolvePackageName(
        DtsxExecutePackageTaskObjectData executePackageTaskObjectData,
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context);

    /// <summary>
    /// Creates the orchestrator task for a supported SSIS execute-package variant.
    /// </summary>
    protected abstract IOrchestratorTask CreateOrchestratorTask(
        string taskName,
        string refId,
        string referencedPackageName,
        Dictionary<string, string> parameterAssignments,
        Dictionary<string, string> propertyExpressions,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string? callerPackageName,
        bool isDisabled);

    /// <summary>
    /// Gets the default priority for SSIS execute-package controls.
    /// </summary>
    public virtual PriorityLevel Priority => PriorityLevel.Normal;

    /// <summary>
    /// Determines whether this configurator can convert the current control-flow element.
    /// </summary>
    public virtual bool ShouldConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // Accepts every element; a subclass can override this to decline elements it cannot
        // convert.
        return true;
    }

    /// <summary>
    /// Creates and configures an orchestration task.
    /// </summary>
    public IOrchestratorTask CreateAndConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // Validation runs first, so a missing object data entry, blank name or blank ref id throws
        // before any subclass hook or event-handler configuration runs.
        var executePackageTaskObjectData = ValidateAndGetObjectData(pipelineElement);
        var taskName = GetValidatedTaskName(pipelineElement);
        var refId = GetValidatedRefId(pipelineElement);
        // The subclass decides how the package reference is found, and it gets the full element
        // and context for that.
        var referencedPackageName = ResolvePackageName(executePackageTaskObjectData, pipelineElement, context);
        var parameterAssignments = GetParameterAssignments(executePackageTaskObjectData);
        var propertyExpressions = GetPropertyExpressions(pipelineElement);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        // context.PackageName is passed as the caller package name and may be null, matching the
        // nullable parameter.
        return CreateOrchestratorTask(
            taskName,
            refId,
            referencedPackageName,
            parameterAssignments,
            propertyExpressions,
            eventHandlerTasks,
            context.PackageName,
            pipelineElement.IsDisabled());
    }

    private static DtsxExecutePackageTaskObjectData ValidateAndGetObjectData(
        DtsxControlFlowExecutable pipelineElement)
    {
        // Only the first object data entry is inspected. If that entry is missing or has another
        // type, the conversion stops with an exception naming the task.
        return pipelineElement.ObjectData.First as DtsxExecutePackageTaskObjectData
            ?? throw new Exception(
                $"Object data for ExecutePackageTask called '{pipelineElement.GetName()}' is missing");
    }

    private static string GetValidatedTaskName(DtsxControlFlowExecutable pipelineElement)
    {
        var taskName = pipelineElement.GetName();
        // Throws an ArgumentException for a null, empty or whitespace-only name.
        ArgumentException.ThrowIfNullOrWhiteSpace(taskName, nameof(taskName));
        return taskName;
    }

    private static string GetValidatedRefId(DtsxControlFlowExecutable pipelineElement)
    {
        var refId = pipelineElement.RefId.Value.AsString();
        // Same rule as the task name: a blank ref id aborts the conversion.
        ArgumentException.ThrowIfNullOrWhiteSpace(refId, nameof(refId));
        return refId;
    }

    private static Dictionary<string, string> GetParameterAssignments(
        DtsxExecutePackageTaskObjectData executePackageTaskObjectData)
    {
        var parameterAssignments = new Dictionary<string, string>();

        foreach (var parameterAssignment in executePackageTaskObjectData.ParameterAssignments)
        {
            var parameterName = parameterAssignment.ParameterName.Value?.AsString();
            var boundExpression = parameterAssignment.BindedVariableOrParameterName.Value?.AsString();

            // Assignments lacking either a parameter name or a bound value are silently skipped
            // rather than failing the task.
            if (parameterName != null && boundExpression != null)
            {
                // A repeated parameter name keeps the last binding. For example, "P1" bound to
                // "User::A" and then to "User::B" yields P1 → User::B.
                parameterAssignments[parameterName] = boundExpression;
            }
        }

        return parameterAssignments;
    }

    private static Dictionary<string, string> GetPropertyExpressions(
        DtsxControlFlowExecutable pipelineElement)
    {
        var propertyExpressions = new Dictionary<string, string>();

        foreach (var propertyExpression in pipelineElement.PropertyExpressions)
        {
            var propertyName = propertyExpression.Name.Value.AsString();
            var expression = propertyExpression.TextContents.Value.AsString();
            // A repeated property name overwrites the earlier expression, so the last one in
            // document order wins.
            propertyExpressions[propertyName] = expression;
        }

        return propertyExpressions;
    }
}
