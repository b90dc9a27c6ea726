using Miberia.Snow.SSISInventory.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.SSISInventory.Services;

/// <summary>
/// Service for analyzing execution order of package steps based on precedence constraints
/// </summary>
public class ExecutionOrderAnalyzer
{
    /// <summary>
    /// Analyzes execution order for all packages in the collection
    /// </summary>
    public void AnalyzePackages(List<Package> packages)
    {
        if (packages == null || packages.Count == 0)
        {
            return;
        }

        foreach (var package in packages)
        {
            AnalyzePackageExecutionOrder(package);
            AnalyzeDataFlowsExecutionOrder(package);
        }
    }

    /// <summary>
    /// Analyzes execution order within a single package
    /// </summary>
    private void AnalyzePackageExecutionOrder(Package package)
    {
        // Group tasks by parent container
        var containerGroups = package.Tasks.GroupBy(t => t.ParentContainer);

        foreach (var containerGroup in containerGroups)
        {
            // Find precedence constraints for this container
            var constraints = package.PrecedenceConstraints
                .Where(pc => containerGroup.Any(t => t.RefID == pc.SourceTask) &&
                            containerGroup.Any(t => t.RefID == pc.DestinationTask));

            // Calculate execution order and assign to tasks
            AssignExecutionOrderToTasks(containerGroup, constraints);
        }
    }

    /// <summary>
    /// Assigns execution order to tasks based on precedence constraints
    /// </summary>
    private void AssignExecutionOrderToTasks(IEnumerable<Task> tasks, IEnumerable<PrecedenceConstraint> constraints)
    {
        var taskNames = tasks.Select(t => t.RefID).ToHashSet();
        var destinationTaskNames = constraints.Select(c => c.DestinationTask).ToHashSet();
        // Start tasks are those that are never a constraint destination; every one of them gets
        // order 1.
        var startTasks = tasks.Where(t => !destinationTaskNames.Contains(t.RefID));

        // Set execution order of start tasks to 1
        foreach (var startTask in startTasks)
        {
            startTask.ExecutionOrder = 1;
        }

        // Track tasks that have been processed
        var processedTaskNames = startTasks.Select(t => t.RefID).ToHashSet();

        // Process remaining tasks based on precedence constraints
        bool hasChanges = true;
        // Each pass assigns order to destinations whose source is already placed and stops once a
        // pass changes nothing, so a cycle cannot loop forever; its tasks keep whatever order they
        // had.
        while (hasChanges && processedTaskNames.Count < taskNames.Count)
        {
            hasChanges = false;

            // A task is placed by the first qualifying constraint met and is not revisited, so
            // with several predecessors its order is one past that predecessor, not the longest
            // path. For A(1) to B(2) and then A to C, C gets 2 even if B also leads to C.
            foreach (var constraint in constraints.Where(c => processedTaskNames.Contains(c.SourceTask) &&
                                                        !processedTaskNames.Contains(c.DestinationTask)))
            {
                var sourceTask = tasks.FirstOrDefault(t => t.RefID == constraint.SourceTask);
                var destinationTask = tasks.FirstOrDefault(t => t.RefID == constraint.DestinationTask);

                if (sourceTask != null && destinationTask != null)
                {
                    destinationTask.ExecutionOrder = sourceTask.ExecutionOrder + 1;
                    processedTaskNames.Add(destinationTask.RefID);
                    hasChanges = true;

                    // Update the constraint's execution order properties
                    constraint.SourceExecutionOrder = sourceTask.ExecutionOrder;
                    constraint.DestinationExecutionOrder = destinationTask.ExecutionOrder;
                }
            }
        }

        // Handle tasks not covered by constraints
        foreach (var task in tasks.Where(t => t.ExecutionOrder == 0))
        {
            task.ExecutionOrder = 1;
        }

        // Record source and destination orders on every constraint, including those that did not place their destination
        foreach (var constraint in constraints)
        {
            var sourceTask = tasks.FirstOrDefault(t => t.RefID == constraint.SourceTask);
            var destinationTask = tasks.FirstOrDefault(t => t.RefID == constraint.DestinationTask);

            if (sourceTask != null && destinationTask != null)
            {
                constraint.SourceExecutionOrder = sourceTask.ExecutionOrder;
                constraint.DestinationExecutionOrder = destinationTask.ExecutionOrder;
            }
        }
    }

    /// <summary>
    /// Analyzes execution order within data flow components
    /// </summary>
    private void AnalyzeDataFlowsExecutionOrder(Package package)
    {
        // Find all data flow tasks
        var dataFlowTasks = package.Tasks.Where(t => t.TaskType == "Microsoft.Pipeline" && t.DataFlowComponents.Count > 0);

        foreach (var dataFlowTask in dataFlowTasks)
        {
            AnalyzeDataFlowTaskExecutionOrder(dataFlowTask);
        }
    }

    /// <summary>
    /// Analyzes execution order within a single data flow task
    /// </summary>
    private void AnalyzeDataFlowTaskExecutionOrder(Task dataFlowTask)
    {
        var components = dataFlowTask.DataFlowComponents;

        // Components without a preceding component start the flow
        var startComponents = components.Where(c => string.IsNullOrEmpty(c.PrecedenceInputComponent));

        foreach (var startComponent in startComponents)
        {
            startComponent.ExecutionOrder = 1;
        }

        // Track components that have been processed
        var processedComponentNames = startComponents.Select(c => c.RefID).ToHashSet();
        var componentNames = components.Select(c => c.RefID).ToHashSet();

        // Process remaining components based on precedence relationships
        var hasChanges = true;
        while (hasChanges && processedComponentNames.Count < componentNames.Count)
        {
            hasChanges = false;

            // A component whose predecessor RefID is not in this task never becomes ready and
            // falls through to the default of 1 below.
            foreach (var component in components.Where(c => !processedComponentNames.Contains(c.RefID) &&
                                                      !string.IsNullOrEmpty(c.PrecedenceInputComponent) &&
                                                      processedComponentNames.Contains(c.PrecedenceInputComponent)))
            {
                var prevComponent = components.FirstOrDefault(c => c.RefID == component.PrecedenceInputComponent);

                if (prevComponent != null)
                {
                    // Order is one more than the predecessor's, so a chain A, B, C gets 1, 2, 3.
                    component.ExecutionOrder = prevComponent.ExecutionOrder + 1;
                    processedComponentNames.Add(component.RefID);
                    hasChanges = true;
                }
            }
        }

        // Handle components not covered by precedence relationships
        foreach (var component in components.Where(c => c.ExecutionOrder == 0))
        {
            component.ExecutionOrder = 1;
        }
    }
}
