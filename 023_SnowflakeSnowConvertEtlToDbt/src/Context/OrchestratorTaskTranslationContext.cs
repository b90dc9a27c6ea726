/*
 * Base state for translating the tasks of one orchestrator. It carries the task DAG, the owning
 * conversion context, the assessment builder and a shared list of extra procedures, plus settable
 * flags that record whether particular helper variables have been declared. Subclasses must supply
 * lineage ids and may narrow IsTopLevel.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public abstract class OrchestratorTaskTranslationContext : IOrchestratorTaskTranslationContext
{
    public abstract string GetLineageIdForTask(OrchestratorTask task);

    protected OrchestratorTaskTranslationContext(string fileName, IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder, List<ICompound> additionalProcedures, DagPipeline<IOrchestratorTask> orchestratorPipeline, string orchestratorName, IOrchestrationConversionContext orchestrationContext)
    {
        OrchestratorPipeline = orchestratorPipeline;
        FileName = fileName;
        OrchestratorAssessmentBuilder = orchestratorAssessmentBuilder;
        AdditionalProcedures = additionalProcedures;
        OrchestratorName = orchestratorName;
        OrchestrationContext = orchestrationContext;
    }

    /// <summary>
    /// The list is held by reference from the constructor, so procedures added here appear in the
    /// caller's list.
    /// </summary>
    public List<ICompound> AdditionalProcedures { get; }
    public string OrchestratorName { get; }
    public string FileName { get; }
    public IOrchestrationConversionContext OrchestrationContext { get; }

    public IEtlAssessmentBuilderForPipelineContainer OrchestratorAssessmentBuilder { get; }
    public DagPipeline<IOrchestratorTask> OrchestratorPipeline { get; }
    public bool InheritedVarsVariableDeclared { get; set; }
    public bool DynamicSqlVariableDeclared { get; set; }
    public bool ResultArrayVariableDeclared { get; set; }

    public IEnumerable<DagEdge<IOrchestratorTask>> GetEdgesWithSource(string taskId)
    {
        return OrchestratorPipeline.Edges.Where(c => c.From.Id == taskId);
    }

    /// <summary>
    /// Treats every task as top level unless a subclass overrides this method.
    /// </summary>
    public virtual bool IsTopLevel(string taskName) => true;

    /// <summary>
    /// Finds predecessors in the pipeline by the task's FullName and returns their
    /// DdlIdentifierName values.
    /// </summary>
    public virtual IEnumerable<string> GetPredecessorNodeNames(IOrchestratorTask orchestratorTask)
    {
        return OrchestratorPipeline.GetPredecessorNodes(orchestratorTask.FullName)
            .Select(predecessor => predecessor.DdlIdentifierName);
    }
}
