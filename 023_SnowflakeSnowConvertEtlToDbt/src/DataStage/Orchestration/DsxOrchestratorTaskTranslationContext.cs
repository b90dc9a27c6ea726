/*
 * Extends the shared task translation context for DataStage. It copies the consolidation scope
 * when built from a DataStage conversion context. Lineage ids come from task full names, and
 * predecessors are reported by their DDL identifier names.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public class DsxOrchestratorTaskTranslationContext : OrchestratorTaskTranslationContext
{
  public DsxOrchestratorTaskTranslationContext(
    string fileName,
    IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder,
    List<ICompound> additionalProcedures,
    DagPipeline<IOrchestratorTask> dagPipeline,
    string orchestratorName,
    IOrchestrationConversionContext orchestrationContext)
    : base(fileName, orchestratorAssessmentBuilder, additionalProcedures, dagPipeline, orchestratorName, orchestrationContext)
  {
    // Any other context type leaves ConsolidationScope null.
    if (orchestrationContext is DsxOrchestrationConversionContext dsxOrchestrationContext)
    {
      ConsolidationScope = dsxOrchestrationContext.ConsolidationScope;
    }
  }

  public DataStageConsolidationScope? ConsolidationScope { get; }

  public override string GetLineageIdForTask(OrchestratorTask task)
  {
    return task.FullName;
  }
  public override IEnumerable<string> GetPredecessorNodeNames(IOrchestratorTask orchestratorTask)
  {
    // Finds predecessors by the task's Name in the translation DAG and yields each one's DDL
    // identifier name.
    return OrchestratorPipeline.GetPredecessorNodes(orchestratorTask.Name).Select(predecessor => predecessor.DdlIdentifierName);
  }
}
