using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Orchestrator configurator for SSIS Script tasks
/// that write a string value to a file (File.WriteAllText pattern).
/// Only handles Script Tasks whose code matches that pattern; other Script Tasks fall through
/// to lower-priority configurators.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisScriptFileWriteTaskConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    public string TaskType => "Microsoft.ScriptTask";

    /// <summary>
    /// Determines whether this configurator should handle the given pipeline element
    /// by attempting to parse the script code as a WriteAllText pattern.
    /// </summary>
    public bool ShouldConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // Parsing runs here and again in CreateAndConfigure; a null result lets other Script Task
        // configurators handle the element.
        return TryParse(pipelineElement) != null;
    }

    /// <summary>
    /// Creates and configures an SsisScriptFileWriteTask.
    /// </summary>
    public IOrchestratorTask CreateAndConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // The empty fallback only matters if this is called without ShouldConfigure having
        // matched.
        var scriptData = TryParse(pipelineElement) ?? new SsisScriptFileWrite();

        var operation = pipelineElement.ObjectName;
        var originalName = pipelineElement.RefId.Value.AsString();
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);
        var propertyExpressions = pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary();
        var variables = pipelineElement.Variables.ToVariablesVsExpressionsDictionary();

        var task = new SsisScriptFileWriteTask(
            operation.Value.AsString(),
            originalName,
            scriptData,
            eventHandlerTasks,
            propertyExpressions,
            variables,
            context.PackageName)
        {
            IsDisabled = pipelineElement.IsDisabled(),
        };

        return task;
    }

    /// <summary>
    /// Attempts to parse the script AST nodes into an SsisScriptFileWrite pattern.
    /// Concatenates all project item text contents and delegates to the parser.
    /// </summary>
    private static SsisScriptFileWrite? TryParse(DtsxControlFlowExecutable pipelineElement)
    {
        // Empty object data means no script, so the pattern cannot match.
        if (pipelineElement.ObjectData.IsEmpty)
        {
            return null;
        }

        // Only script project items are read; their texts are joined with newlines in document
        // order, so a pattern split across items can still match.
        var lines = pipelineElement.ObjectData
            .OfType<DtsxScriptProject>()
            .SelectMany(project => project.ProjectItems)
            .Select(item => item.TextContents.Value.AsString());

        var fullCode = string.Join("\n", lines);
        return SsisScriptFileWriteParser.TryParse(fullCode);
    }
}
