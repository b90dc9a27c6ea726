using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Converter that translates inner orchestrator tasks of an orchestrator into Snowflake scripting statements.
/// </summary>
/// <typeparam name="TOrchestrator">Concrete orchestrator node type.</typeparam>
/// <typeparam name="TContext">Concrete context used during conversion.</typeparam>
public interface IEtlOrchestratorTasksConverter<in TOrchestrator, in TContext>
    where TContext : IOrchestrationConversionContext
{
    /// <summary>
    /// Converts inner tasks of the provided orchestrator into a list of Snowflake scripting statements
    /// using the supplied conversion context.
    /// </summary>
    /// <param name="orchestrator">The orchestrator whose inner tasks will be converted.</param>
    /// <param name="context">The conversion context carrying state and collectors.</param>
    /// <returns>The Snowflake scripting statements for the inner tasks.</returns>
    IEnumerable<ISqlStatement> ConvertInnerTasks(
        TOrchestrator orchestrator,
        TContext context,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder);
}
