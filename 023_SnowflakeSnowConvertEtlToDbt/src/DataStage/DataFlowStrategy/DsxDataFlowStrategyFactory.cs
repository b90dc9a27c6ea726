using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// Resolves the correct <see cref="IDsxDataFlowStrategy"/> at runtime from the active output
/// target configuration. MEF composes all registered strategy implementations as
/// <see cref="Lazy{T}"/> metadata-carrying proxies and this factory picks the one whose
/// <c>OutputTarget</c> matches the active target.
/// </summary>
[Export]
public class DsxDataFlowStrategyFactory
{
    [ImportingConstructor]
    public DsxDataFlowStrategyFactory(
        [ImportMany] IEnumerable<Lazy<IDsxDataFlowStrategy, IOutputTargetMetadata>> strategies,
        ILogger logger,
        [Import("DataStageOutputTarget")] EtlOutputTarget activeOutputTarget)
    {
        // Only the first strategy whose metadata matches is used; with none matching, composition
        // fails here instead of silently choosing dbt.
        var selected = strategies.FirstOrDefault(s => s.Metadata.OutputTarget == activeOutputTarget)
            ?? throw new InvalidOperationException(
                $"Output target {activeOutputTarget} was requested but no matching DataStage " +
                "data-flow strategy composed. Conversion cannot fall back to dbt.");

        // Reading Value instantiates only the selected strategy, so the other exported strategies
        // are never constructed.
        Strategy = selected.Value;
        logger.LogInformation(
            "DataStage data-flow strategy selected for output target {OutputTarget}",
            selected.Metadata.OutputTarget);
    }

    public IDsxDataFlowStrategy Strategy { get; }
}
