/*
 * Registers the DataStage task configurators, exported through MEF, and adds the two
 * DataStage-specific hooks the base registry calls: capturing a task's source text and building
 * the unsupported-task placeholder that carries that text.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dsx.Tools.PrettyPrinter;
using Snowflake.SnowConvert.EtlToDbt.Context;

[Export(typeof(IOrchestratorTaskConfiguratorRegistry<DsxJobType2DagProjectionContext>))]
public class DsxTaskConfigurationRegistry : OrchestratorTaskConfiguratorRegistry<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
{
    [ImportingConstructor]
    public DsxTaskConfigurationRegistry(
        [ImportMany] IEnumerable<IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>> configurators,
        ILogger logger)
        : base(configurators, logger)
    {
    }

    protected override string GetOriginalTaskCode(IEtlOrchestratorTask pipelineElement, DsxJobType2DagProjectionContext context)
    {
        // Only a wrapper with a non-null Record is pretty-printed, using spaced options (3, 3) and
        // captured into a string; any other element yields the literal "<NOT AVAILABLE>".
        return pipelineElement is DsRecordEtlTaskWrapper { Record: { } record }
            ? DsxPrettyPrintUtils.CaptureOutput(writer =>
                DsxPrettyPrinter.Instance.Print(record, writer, PrettyPrinterOptions.Spaced(3, 3)))
            : "<NOT AVAILABLE>";
    }

    protected override IUnsupportedOrchestratorTask CreatePlatformUnsupportedTask(
        IEtlOrchestratorTask pipelineElement,
        DsxJobType2DagProjectionContext context,
        string originalTaskCode)
    {
        // The placeholder records the task's name, its platform task type and the owning
        // orchestrator's name, alongside the captured source text.
        return new DsxUnsupportedTask(
            pipelineElement.GetName(),
            pipelineElement.GetPlatformTaskType(),
            context.Orchestrator.GetName(),
            originalTaskCode);
    }
}
