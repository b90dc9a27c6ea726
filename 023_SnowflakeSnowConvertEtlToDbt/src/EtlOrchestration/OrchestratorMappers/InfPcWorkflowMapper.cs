/*
 * Exported under the InfPcToDbtAndSnowflakeScripting contract as a task-graph mapper with no logic
 * of its own; the Import attribute selects the task emitter registered under that same contract.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlOrchestratorMapper))]
public class InfPcWorkflowMapper : EtlOrchestratorToTaskGraphMapper
{
    [ImportingConstructor]
    public InfPcWorkflowMapper(
        IPrettyPrinterService prettyPrinterService,
        [Import("InfPcToDbtAndSnowflakeScripting")] ISfCreateTaskEmitter createTaskEmitter,
        IIssueCommentGenerator issueCommentGenerator):base(prettyPrinterService, createTaskEmitter, issueCommentGenerator)
    {
    }
}
