/*
 * Base for SSIS tasks that hold other tasks. It acts both as a task and as a nested orchestrator,
 * reading its children, links, name and description straight from the container's DTSX syntax
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

public abstract class SsisContainerTask : SsisOrchestratorTask, IEtlOrchestrator
{
    /// <summary>
    /// A missing event handler list becomes an empty one before it reaches the base constructor.
    /// </summary>
    protected SsisContainerTask(
        string name,
        string refId,
        DtsxControlFlowExecutable containerAst,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables,
        string packageName,
        bool isDisabled = false,
        IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, eventHandlerTasks ?? [], propertyExpressions, variables, packageName)
    {
        // A null tree throws at construction, so the getters below use ContainerAst without
        // checks.
        ContainerAst = containerAst ?? throw new ArgumentNullException(nameof(containerAst));
        IsDisabled = isDisabled;
    }

    protected DtsxControlFlowExecutable ContainerAst { get; }

    /// <summary>
    /// Returns an empty string when the description node has no value.
    /// </summary>
    public string GetDescription() => ContainerAst.Description is { HasValue: true } description
        ? description.Value.Value.Text
        : "";

    /// <summary>
    /// Flattens each executables group into one sequence of child tasks, in source order.
    /// </summary>
    public IEnumerable<IEtlOrchestratorTask> GetInnerTasks() => ContainerAst
        .Executables.SelectMany(executablesContainer => executablesContainer.Executables);

    public IEnumerable<IEtlOrchestratorTaskLink> GetLinks() => ContainerAst
        .PrecedenceConstraints;

    public string GetName() => ContainerAst.GetName();
}
