using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Represents the result of converting a single orchestration unit.
/// </summary>
/// <param name="OrchestratorName">The name of the orchestration unit.</param>
/// <param name="Unit">The converted Snowflake orchestration unit.</param>
/// <param name="AssessmentBuilder">The assessment builder containing issues and metadata.</param>
public readonly record struct OrchestrationConversionResult(
    string OrchestratorName,
    ISnowflakeEtlOrchestrationUnit Unit,
    IEtlAssessmentBuilderForPipelineContainer AssessmentBuilder);
