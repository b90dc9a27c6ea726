using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// MEF factory that exposes IInfPcDataFlowStrategy as a single resolved instance.
/// Multiple strategies are registered via [Export], but only the one whose metadata
/// matches the active OutputTarget is selected. This prevents MEF ambiguity errors
/// and avoids instantiating strategies that are not needed for the current run.
/// </summary>
[Export]
public class InfPcDataFlowStrategyFactory
{
    /// <summary>
    /// The active output target is injected, so only the matching lazy export is ever created.
    /// </summary>
    [ImportingConstructor]
    public InfPcDataFlowStrategyFactory(
        [ImportMany] IEnumerable<Lazy<IInfPcDataFlowStrategy, IOutputTargetMetadata>> strategies,
        ILogger logger,
        EtlOutputTarget activeOutputTarget)
    {
        // When several strategies share a target, the first one in enumeration order wins; having
        // none stops composition instead of silently falling back.
        var selected = strategies.FirstOrDefault(
            s => s.Metadata.OutputTarget == activeOutputTarget)
            ?? throw new InvalidOperationException(
                $"Output target {activeOutputTarget} was requested but no matching data-flow strategy composed. Conversion cannot fall back to dbt.");

        // Reading Value is what creates the strategy instance; the strategies that were not chosen
        // stay uncreated.
        Strategy = selected.Value;
        logger.LogInformation("Informatica data-flow strategy selected for output target {OutputTarget}",
            selected.Metadata.OutputTarget);
    }

    public IInfPcDataFlowStrategy Strategy { get; }
}
