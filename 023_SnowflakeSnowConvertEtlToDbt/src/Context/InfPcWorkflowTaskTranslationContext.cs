/*
 * Adds variable definitions and dependency naming based on the DAG to orchestrator task
 * translation. GetPredecessorNodeNames walks backwards through the orchestrator pipeline from a
 * task. Each disabled predecessor is replaced by its own enabled predecessors, so dependencies
 * bridge over disabled tasks instead of being lost. Results are deduplicated by DDL identifier
 * name, ignoring case. A lone predecessor named start becomes the sanitized, trimmed orchestrator
 * name.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class InfPcWorkflowTaskTranslationContext : OrchestratorTaskTranslationContext, IContextWithVariables
{
    public InfPcWorkflowTaskTranslationContext(string fileName, IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder, List<ICompound> additionalProcedures, DagPipeline<IOrchestratorTask> dagPipeline, string orchestratorName, IReadOnlyList<EtlVariableDefinition> allDefinitions, IOrchestrationConversionContext orchestrationContext) : base(fileName, orchestratorAssessmentBuilder, additionalProcedures, dagPipeline, orchestratorName, orchestrationContext)
    {
        AllDefinitions = allDefinitions;
    }

    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; } = Array.Empty<EtlVariableDefinition>();

    public IEnumerable<EtlVariableDefinition> Variables =>
        AllDefinitions.Where(d => !d.IsParameter);

    public IEnumerable<EtlVariableDefinition> Parameters =>
        AllDefinitions.Where(d => d.IsParameter);

    public IEnumerable<ISqlStatement> VariableStatements { get; set; }

    public override string GetLineageIdForTask(OrchestratorTask task)
    {
        // The lineage ID uses the task's full name, while pipeline lookups elsewhere in this class
        // use the short Name.
        return task.FullName;
    }
    
    public override IEnumerable<string> GetPredecessorNodeNames(IOrchestratorTask orchestratorTask)
    {
        // One visited set, compared ignoring case, is shared across the whole recursion, so each
        // node is expanded at most once and cycles end.
        var enabledPredecessors = CollectEnabledPredecessors(orchestratorTask.Name, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        var predecessors = enabledPredecessors.DistinctBy(predecessor => predecessor.DdlIdentifierName, StringComparer.OrdinalIgnoreCase).ToList();
        // Example: if a task's only enabled predecessor is Start, in any casing, the task depends
        // on the orchestrator's own sanitized name instead.
        if (predecessors is [{ Name: var predecessorName }] &&
            string.Equals(predecessorName, "start", StringComparison.OrdinalIgnoreCase))
        {
            return [EtlNameUtilities.SanitizeIdentifier(OrchestratorName.Trim())];
        }

        return predecessors.Select(predecessor => predecessor.DdlIdentifierName);
    }

    private List<IOrchestratorTask> CollectEnabledPredecessors(string nodeId, HashSet<string> visited)
    {
        // A name seen before contributes nothing, which also stops two paths through the same
        // disabled task from adding its predecessors twice.
        if (!visited.Add(nodeId))
        {
            return [];
        }

        var enabledPredecessors = new List<IOrchestratorTask>();
        foreach (var predecessor in OrchestratorPipeline.GetPredecessorNodes(nodeId))
        {
            // Example: for the chain A, then disabled D, then C, C's predecessors are collected
            // from D, so C gets A.
            if (predecessor is IDisabledOrchestratorTask)
            {
                enabledPredecessors.AddRange(CollectEnabledPredecessors(predecessor.Name, visited));
                continue;
            }

            enabledPredecessors.Add(predecessor);
        }

        return enabledPredecessors;
    }
}
