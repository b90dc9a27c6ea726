/*
 * Specializes the generic configurator registry for Informatica task instances by supplying two
 * platform-specific hooks: serializing a task's source definition and building the unsupported
 * task. The definition is found by task name through a lookup service created from the projection
 * context, and its serialized XML is what the unsupported task carries as original code.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Registry implementation for mapping InfPcTaskInstance types to their corresponding orchestrator
/// task configurators. Extends the base OrchestratorTaskConfiguratorRegistry.
/// </summary>
[Export(typeof(IOrchestratorTaskConfiguratorRegistry<InfPcWorkflowDagProjectionContext>))]
[method: ImportingConstructor]
public class InfPcTaskInstanceConfiguratorRegistry(
    [ImportMany] IEnumerable<
        IOrchestratorTaskConfigurator<
            InfPcTaskInstance,
            InfPcWorkflowDagProjectionContext
        >
    > configurators,
    IPowrmartWorkflowLookupServiceFactory powrmartWorkflowLookupServiceFactory,
    ILogger logger
) : OrchestratorTaskConfiguratorRegistry<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>(
    configurators,
    logger
)
{
    protected override string GetOriginalTaskCode(
        IEtlOrchestratorTask pipelineElement,
        InfPcWorkflowDagProjectionContext context
    )
    {
        // Elements of other types have no Informatica definition to serialize, so an empty string
        // is returned.
        if (pipelineElement is not InfPcTaskInstance taskInstance)
        {
            return string.Empty;
        }

        var taskDefinition = GetTaskDefinition(taskInstance, context);
        return EtlCompoundXmlSerializer.Serialize(taskDefinition);
    }

    protected override IUnsupportedOrchestratorTask CreatePlatformUnsupportedTask(
        IEtlOrchestratorTask pipelineElement,
        InfPcWorkflowDagProjectionContext context,
        string originalTaskCode
    )
    {
        // A context without a folder yields the UNKNOWN_FOLDER name instead of failing.
        string folderName = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
        string workflowName = context.Orchestrator.GetName();

        return new InfPcUnsupportedTask(
            pipelineElement.GetName(),
            pipelineElement.GetPlatformTaskType(),
            folderName,
            originalTaskCode,
            workflowName
        );
    }

    private InfPcTask GetTaskDefinition(
        InfPcTaskInstance taskInstance,
        InfPcWorkflowDagProjectionContext context
    )
    {
        var taskName = taskInstance.TaskName.Value.AsString();
        // The factory is asked for a lookup service for this context on every call; a null task
        // name is looked up as an empty string.
        return powrmartWorkflowLookupServiceFactory
            .Create(context)
            .GetTaskDefinitionByName(taskName ?? string.Empty);
    }
}
