// Written for this build from its callers (the orchestrator task converters and translator registries);
// the first commit does not hold this type. It carries what a traversal of one orchestrator's task DAG
// needs: the orchestrator's assessment builder, its task pipeline and its DDL name.
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

public sealed record OrchestratorTraversalDetailsProvider(
    IEtlAssessmentBuilderForPipelineContainer OrchestratorAssessmentBuilder,
    DagPipeline<IOrchestratorTask> OrchestratorDagPipeline,
    string OrchestratorDdlName);
