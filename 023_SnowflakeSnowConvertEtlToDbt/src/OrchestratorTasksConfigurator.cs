/*
 * Picks a configurator for each orchestrator task by its platform task type, and falls back to an
 * unsupported-task placeholder when none applies. The registry groups configurators by task type,
 * ignoring case, and orders each group by descending priority. CreateAndConfigure walks that list
 * and uses the first configurator whose ShouldConfigure accepts the element. Derived registries
 * supply how to read a task's original code and how to build the platform's unsupported task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

public interface IOrchestratorTaskConfigurator<in T, in TProjectionContext> where T : IEtlOrchestratorTask
{
    string TaskType { get; }

    IOrchestratorTask CreateAndConfigure(T pipelineElement, TProjectionContext context);

    /// <summary>
    /// A configurator that overrides neither default member has Normal priority and accepts every
    /// element.
    /// </summary>
    Miberia.Snow.Common.PriorityLevel Priority => Miberia.Snow.Common.PriorityLevel.Normal;

    bool ShouldConfigure(T pipelineElement, TProjectionContext context) => true;
}

public abstract class OrchestratorTaskConfiguratorRegistry<TOrchestratorTask, TProjectionContext>
    : IOrchestratorTaskConfiguratorRegistry<TProjectionContext>
    where TOrchestratorTask : IEtlOrchestratorTask
    where TProjectionContext : IDagProjectionContext
{
    private readonly Dictionary<string, List<IOrchestratorTaskConfigurator<TOrchestratorTask, TProjectionContext>>>
        configurators;

    private readonly ILogger logger;

    protected OrchestratorTaskConfiguratorRegistry(
        IEnumerable<IOrchestratorTaskConfigurator<TOrchestratorTask, TProjectionContext>> configurators,
        ILogger logger)
    {
        this.logger = logger;

        // Task types that differ only in case share one group. OrderByDescending is stable, so
        // configurators with equal priority keep their injected order.
        this.configurators = configurators
            .GroupBy(c => c.TaskType, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                group => group.Key,
                group => group.OrderByDescending(c => c.Priority)
                    .ToList(),
                StringComparer.OrdinalIgnoreCase);
    }

    protected abstract string GetOriginalTaskCode(IEtlOrchestratorTask pipelineElement, TProjectionContext context);

    protected abstract IUnsupportedOrchestratorTask CreatePlatformUnsupportedTask(IEtlOrchestratorTask pipelineElement,
        TProjectionContext context, string originalTaskCode);

    public virtual IOrchestratorTask CreateAndConfigure(IEtlOrchestratorTask pipelineElement, TProjectionContext context)
    {
        var taskType = pipelineElement.GetPlatformTaskType();

        try
        {
            // An unknown task type, or an element that is not of this registry's task type,
            // becomes an unsupported task instead of an error.
            if (!configurators.TryGetValue(taskType, out var configuratorsList) ||
                pipelineElement is not TOrchestratorTask typedPipelineElement)
            {
                return CreateUnsupportedOrchestratorTask(pipelineElement, context);
            }

            foreach (var configurator in configuratorsList)
            {
                if (!configurator.ShouldConfigure(typedPipelineElement, context))
                    continue;

                return configurator.CreateAndConfigure(typedPipelineElement, context);
            }

            // Reached when every configurator registered for the type declined the element.
            return CreateUnsupportedOrchestratorTask(pipelineElement, context);
        }
        catch (Exception ex)
        {
            // Any failure, including one thrown by a configurator or by the unsupported-task
            // factory, is rethrown with the element's type name and task type, keeping the
            // original as the inner exception.
            throw new Exception(
                $"Error creating task for {pipelineElement?.GetType().Name} with task type '{taskType}': {ex.Message}",
                ex);
        }
    }

    private IUnsupportedOrchestratorTask CreateUnsupportedOrchestratorTask(IEtlOrchestratorTask pipelineElement,
        TProjectionContext context)
    {
        var originalTaskCode = TryGetOriginalTaskCode(pipelineElement, context);
        return CreatePlatformUnsupportedTask(pipelineElement, context, originalTaskCode);
    }

    private string TryGetOriginalTaskCode(IEtlOrchestratorTask pipelineElement, TProjectionContext context)
    {
        try
        {
            return GetOriginalTaskCode(pipelineElement, context);
        }
        catch (Exception ex)
        {
            logger.LogError(
                "Could not get original task code for {TaskName}: {ErrorMessage}", pipelineElement.GetName(),
                ex.Message);
            // A failure to read the original code is only logged and degrades to an empty string,
            // so the unsupported task can still be built.
            return string.Empty;
        }
    }
}
