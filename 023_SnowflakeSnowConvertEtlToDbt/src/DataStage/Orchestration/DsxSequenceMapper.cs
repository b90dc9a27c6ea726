/*
 * Registers a sequence mapper under the "DataStageToDbt" contract; every behavior comes from
 * EtlOrchestratorToTaskGraphMapper.
 */
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// Maps DataStage sequence workloads to Snowflake orchestration tasks.
/// </summary>
[Export("DataStageToDbt", typeof(IEtlOrchestratorMapper))]
public class DsxSequenceMapper : EtlOrchestratorToTaskGraphMapper
{
    /// <summary>
    /// The task emitter must be the one exported as "DataStageToDbt"; all three services go to the
    /// base unchanged.
    /// </summary>
    [ImportingConstructor]
    public DsxSequenceMapper(
        IPrettyPrinterService prettyPrinterService,
        [Import("DataStageToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        IIssueCommentGenerator issueCommentGenerator
    )
        : base(prettyPrinterService, createTaskEmitter, issueCommentGenerator) { }
}
