/*
 * Builds a Decision task for a PowerCenter task instance. It finds the task definition by the
 * instance's task name and takes the "Decision Name" attribute as the condition text. The variable
 * names found in that text are matched against the context's variable definitions and become input
 * references. Any failure from the definition lookup is not caught here, and disabled instances
 * are wrapped before they are returned.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Configures PowerCenter Decision executables as <see cref="InfPcDecisionTask"/> terminal tasks:
/// the condition expression travels literally to the DAG, and its variable references become
/// input variable references of the task.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>))]
public class InfPcDecisionTaskConfigurator
    : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
{
    /// <summary>
    /// Attribute key whose value is used as the condition expression, both literally and as the
    /// source of variable references.
    /// </summary>
    private const string DecisionExpressionAttribute = "Decision Name";

    private readonly IPowrmartWorkflowLookupServiceFactory lookupServiceFactory;

    [ImportingConstructor]
    public InfPcDecisionTaskConfigurator(IPowrmartWorkflowLookupServiceFactory lookupServiceFactory)
    {
        this.lookupServiceFactory = lookupServiceFactory;
    }

    public string TaskType => "DECISION";

    public IOrchestratorTask CreateAndConfigure(
        InfPcTaskInstance pipelineElement,
        InfPcWorkflowDagProjectionContext context)
    {
        var lookupService = this.lookupServiceFactory.Create(context);

        var name = pipelineElement.GetName();
        var taskName = pipelineElement.TaskName.Value.Text.RemoveMultipleQuotes();
        // Unlike the Control configurator, this lookup has no catch, so an exception from it ends
        // the call.
        var taskDefinition = lookupService.GetTaskDefinitionByName(taskName);

        // The same string goes to the task unchanged and to the reference extraction, so the two
        // always agree.
        var conditionExpression = taskDefinition.Attributes.GetAttributeValue(DecisionExpressionAttribute);
        var conditionReferences = ExtractConditionVariableReferences(conditionExpression, context);

        var folderName = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
        var workflowName = context.Orchestrator.GetName();
        return new InfPcDecisionTask(name, folderName, workflowName, conditionExpression)
        {
            ConditionVariableReferences = conditionReferences,
        }.WrapIfDisabled(pipelineElement);
    }

    /// <summary>
    /// Resolves the variables referenced by the Decision Name expression into the condition's
    /// variable edges. Terminal: no downstream outputs.
    /// </summary>
    private static IReadOnlyList<EtlToDbt.Variables.EtlVariableReference> ExtractConditionVariableReferences(
        string conditionExpression,
        InfPcWorkflowDagProjectionContext context)
    {
        // Null, empty or whitespace-only conditions give an empty array without calling the
        // extractor.
        if (string.IsNullOrWhiteSpace(conditionExpression))
        {
            return System.Array.Empty<EtlToDbt.Variables.EtlVariableReference>();
        }

        var referencedNames = conditionExpression.ExtractVariableReferencesFromExpression();
        var references = new List<EtlToDbt.Variables.EtlVariableReference>();
        foreach (var varName in referencedNames)
        {
            // Names match ignoring case. When several definitions share a name, the first one in
            // AllDefinitions wins.
            var definition = context.AllDefinitions.FirstOrDefault(v =>
                System.StringComparer.OrdinalIgnoreCase.Equals(v.Name, varName));
            // Unknown names and synthetic definitions are skipped silently. There is no duplicate
            // check here, so each name the extractor yields adds its own reference.
            if (definition != null && definition is not EtlToDbt.Variables.EtlSyntheticVariableDefinition)
            {
                references.Add(new EtlToDbt.Variables.EtlVariableReference
                {
                    ReferencedVariable = definition,
                    IsInput = true,
                });
            }
        }

        return references;
    }
}
