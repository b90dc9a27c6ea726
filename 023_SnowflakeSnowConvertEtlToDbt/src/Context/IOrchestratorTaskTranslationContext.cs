using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Context for translating a single orchestrator task, combining procedure generation with DAG
/// traversal over the orchestrator pipeline.
/// </summary>
public interface IOrchestratorTaskTranslationContext : IProcedureGenerationContext, IDagTraversalContext
{
    /// <summary>
    /// The name of the file being converted
    /// </summary>
    string FileName { get; }

    /// <summary>
    /// The builder to create reports for Orchestrators
    /// </summary>
    IEtlAssessmentBuilderForPipelineContainer OrchestratorAssessmentBuilder { get; }

    /// <summary>
    /// The original name of a package inside the file being converted
    /// </summary>
    string OrchestratorName { get; }

    /// <summary>
    /// A Dag representation of the workflow navigable in MS SSIS syntax
    /// </summary>
    DagPipeline<IOrchestratorTask> OrchestratorPipeline { get; }

    /// <summary>
    /// The original ssis context to access the global variables
    /// </summary>
    IOrchestrationConversionContext OrchestrationContext { get; }

    /// <summary>
    /// Returns the outgoing edges of the named task in OrchestratorPipeline; a task with no
    /// successors gives an empty sequence.
    /// </summary>
    IEnumerable<DagEdge<IOrchestratorTask>> GetEdgesWithSource(
        string orchestratorTaskName
    );

    /// <summary>
    /// True when the name is one of the top-level task names scanned from the orchestration.
    /// </summary>
    bool IsTopLevel(string taskName);

    /// <summary>
    /// Identifier used to trace a generated unit back to the task it came from.
    /// </summary>
    string GetLineageIdForTask(OrchestratorTask task);

    // Status variables to same code repeating when generating procedures
    bool InheritedVarsVariableDeclared { get; set; }

    /// <summary>
    /// Set once the dynamic SQL variable has been declared in the current procedure, so later tasks
    /// do not declare it again.
    /// </summary>
    bool DynamicSqlVariableDeclared { get; set; }

    /// <summary>
    /// Same rule as above for the result array variable: declare it once per procedure.
    /// </summary>
    bool ResultArrayVariableDeclared { get; set; }
}
