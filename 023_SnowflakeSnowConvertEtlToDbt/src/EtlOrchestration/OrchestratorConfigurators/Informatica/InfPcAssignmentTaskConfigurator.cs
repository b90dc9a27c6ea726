using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Configures PowerCenter Assignment executables as <see cref="InfPcAssignmentTask"/> terminal tasks.
/// </summary>
/// <remarks>
/// <para>
/// The task's value pairs (<c>$$VAR=expr</c> pairs of the task definition) become the
/// assignments of the task, in definition order.
/// </para>
/// <para>
/// Variable edges of this configurator are variable-only: the referenced variable names are
/// resolved against the workflow's variable definitions.
/// </para>
/// </remarks>
[Export(typeof(IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>))]
public class InfPcAssignmentTaskConfigurator
    : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
{
    /// <summary>
    /// A new lookup service is created from the context on each call, so one factory serves every
    /// workflow.
    /// </summary>
    private readonly IPowrmartWorkflowLookupServiceFactory lookupServiceFactory;

    [ImportingConstructor]
    public InfPcAssignmentTaskConfigurator(IPowrmartWorkflowLookupServiceFactory lookupServiceFactory)
    {
        this.lookupServiceFactory = lookupServiceFactory;
    }

    public string TaskType => "ASSIGNMENT";

    public IOrchestratorTask CreateAndConfigure(
        InfPcTaskInstance pipelineElement,
        InfPcWorkflowDagProjectionContext context)
    {
        // The lookup service is bound to this workflow's context, so the definition is found by
        // name within it.
        var lookupService = this.lookupServiceFactory.Create(context);

        var name = pipelineElement.GetName();
        // The task name is read as a raw atom and its extra quotes are removed so it matches the
        // definition name used in the lookup.
        var taskName = pipelineElement.TaskName.Value.Text.RemoveMultipleQuotes();
        var taskDefinition = lookupService.GetTaskDefinitionByName(taskName);

        var assignments = ExtractAssignments(taskDefinition);
        var (variableReferences, assignedVariables)
            = ResolveVariableReferences(assignments, context);

        // When there is no folder, UNKNOWN_FOLDER is used so the task always gets a non-null
        // folder name.
        var folderName = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
        var workflowName = context.Orchestrator.GetName();
        // The task is wrapped only after its inputs and outputs are set, so a disabled task still
        // carries its variable contract.
        return new InfPcAssignmentTask(name, folderName, workflowName, assignments)
        {
            InputVariableReferences = variableReferences,
            OutputVariables = assignedVariables,
        }.WrapIfDisabled(pipelineElement);
    }

    /// <summary>
    /// Extracts the task definition's value pairs (<c>NAME</c>/<c>VALUE</c> attribute pairs) as
    /// assignments, numbered in definition order.
    /// </summary>
    private static IReadOnlyList<InfPcAssignmentTask.AssignmentEntry> ExtractAssignments(
        InfPcTask taskDefinition)
    {
        var assignments = new List<InfPcAssignmentTask.AssignmentEntry>();
        foreach (var valuePair in taskDefinition.ValuePairs)
        {
            // A missing name or value becomes an empty string rather than null. Pairs with no name
            // are dropped below.
            var name = valuePair.Name.Value?.AsString() ?? string.Empty;
            var value = valuePair.Value.Value?.AsString() ?? string.Empty;
            // The order number is taken before the name check, but it comes from the count of kept
            // entries, so kept assignments are numbered 1, 2, 3 with no gaps. For example, pairs
            // (A, blank, B) get 1 and 2.
            var execOrder = assignments.Count + 1;
            if (!string.IsNullOrEmpty(name))
            {
                assignments.Add(new InfPcAssignmentTask.AssignmentEntry(name, value, execOrder));
            }
        }

        // The entries are already in increasing order, so sorting keeps definition order. The
        // result is a new list.
        return assignments.OrderBy(a => a.ExecOrder).ToList();
    }

    /// <summary>
    /// Resolves the task's I/O contract from its assignments: every referenced variable that is
    /// not itself assigned and that the workflow defines (synthetic definitions excluded) becomes
    /// an input; every assigned variable the workflow defines becomes an output.
    /// </summary>
    private static (IReadOnlyList<EtlToDbt.Variables.EtlVariableReference> References, IReadOnlyList<EtlToDbt.Variables.EtlVariableDefinition> OutputVariables)
        ResolveVariableReferences(
            IReadOnlyList<InfPcAssignmentTask.AssignmentEntry> assignments,
            InfPcWorkflowDagProjectionContext context)
    {
        var references = new List<EtlToDbt.Variables.EtlVariableReference>();
        var outputVariables = new List<EtlToDbt.Variables.EtlVariableDefinition>();
        // Assigned names are compared without case and without their variable prefix, so $$Var and
        // VAR count as the same target.
        var assignedNames = new HashSet<string>(
            assignments.Select(a => a.TargetVariableName.StripVariablePrefix()),
            System.StringComparer.OrdinalIgnoreCase);

        foreach (var assignment in assignments)
        {
            foreach (var varName in assignment.Expression.ExtractVariableReferencesFromExpression())
            {
                // A variable that the task both reads and assigns is treated as an output only,
                // never as an input.
                if (assignedNames.Contains(varName))
                {
                    continue; // self-assignment / internal
                }

                // The first definition whose name matches without regard to case wins.
                var definition = context.AllDefinitions.FirstOrDefault(v =>
                    string.Equals(v.Name, varName, System.StringComparison.OrdinalIgnoreCase));
                // Synthetic definitions are skipped, and each variable is listed at most once no
                // matter how many expressions read it.
                if (definition != null
                    && !(definition is EtlToDbt.Variables.EtlSyntheticVariableDefinition)
                    && !references.Any(r => string.Equals(r.ReferencedVariable?.Name, varName, System.StringComparison.OrdinalIgnoreCase)))
                {
                    references.Add(new EtlToDbt.Variables.EtlVariableReference
                    {
                        ReferencedVariable = definition,
                        IsInput = true,
                    });
                }
            }
        }

        // Outputs, unlike inputs, also include synthetic definitions. Assigned names with no
        // workflow definition are left out.
        foreach (var assignedName in assignedNames)
        {
            var definition = context.AllDefinitions.FirstOrDefault(v =>
                string.Equals(v.Name, assignedName, System.StringComparison.OrdinalIgnoreCase));
            if (definition != null)
            {
                outputVariables.Add(definition);
            }
        }

        return (references, outputVariables);
    }
}
