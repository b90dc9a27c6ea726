using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica;

/// <summary>
/// Contract for a single named phase inside
/// <see cref="DataPipelineTaskVariableWrapper.WrapWithVariables"/>.
/// Each phase is resolved by <see cref="IInfPcDataPipelineTaskVariableWrappingPhase.Order"/>.
/// </summary>
/// <remarks>
/// Placed in the <c>Informatica</c> namespace because <see cref="InfPcDataPipelineTaskVariableWrappingContext"/>
/// is PC-specific. Phases and decorators for other platforms may appear alongside PC phases in the
/// numbering sequence even though their implementations live in separate namespaces.
/// </remarks>
public interface IInfPcDataPipelineTaskVariableWrappingPhase
{
    /// <summary>
    /// Phases run in ascending Order. Phases for other platforms share this numbering, so pick a
    /// value that does not collide.
    /// </summary>
    int Order { get; }

    /// <summary>
    /// All phases mutate the same shared context, so a later phase sees what earlier ones wrote.
    /// </summary>
    void Execute(InfPcDataPipelineTaskVariableWrappingContext context);
}
