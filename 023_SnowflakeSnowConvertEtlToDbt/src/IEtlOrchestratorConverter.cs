using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Converter that translates an orchestrator into a Snowflake SQL representation.
/// </summary>
/// <typeparam name="TOrchestrator">Concrete orchestrator node type.</typeparam>
/// <typeparam name="TContext">Concrete context used during conversion.</typeparam>
public interface IEtlOrchestratorConverter<in TOrchestrator, in TContext>
    where TContext : IOrchestrationConversionContext
{
    /// <summary>
    /// Converts the provided orchestrator into a Snowflake scripting node representation
    /// using the supplied conversion context.
    /// </summary>
    /// <param name="orchestrator">The orchestrator to convert.</param>
    /// <param name="context">The conversion context carrying state and collectors.</param>
    ISnowflakeEtlOrchestrationUnit Convert(
        TOrchestrator orchestrator,
        TContext context,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilderForPipelineContainer);
}
