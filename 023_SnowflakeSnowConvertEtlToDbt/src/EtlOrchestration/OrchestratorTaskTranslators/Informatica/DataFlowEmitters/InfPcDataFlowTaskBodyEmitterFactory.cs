/*
 * Picks the one session-task body emitter whose export metadata matches the active output target
 * and exposes it through Emitter. Construction throws InvalidOperationException when no emitter
 * carries that target, so a built factory always holds an emitter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>
/// Selects the session-task body emitter for a configured output target.
/// This factory receives all emitter implementations and selects from
/// their metadata.
/// </summary>
[Export]
public class InfPcDataFlowTaskBodyEmitterFactory
{
    [ImportingConstructor]
    public InfPcDataFlowTaskBodyEmitterFactory(
        [ImportMany] IEnumerable<Lazy<IInfPcDataFlowTaskBodyEmitter, IOutputTargetMetadata>> emitters,
        ILogger logger,
        EtlOutputTarget activeOutputTarget)
    {
        // Only metadata is read while matching, so emitters that do not match are never
        // instantiated here. If two emitters declare the same target, FirstOrDefault keeps the
        // first in import order.
        var selected = emitters.FirstOrDefault(e => e.Metadata.OutputTarget == activeOutputTarget);
        if (selected is null)
        {
            throw new InvalidOperationException(
                $"Output target {activeOutputTarget} was requested but no matching session-task body " +
                "emitter composed. Conversion cannot fall back to dbt.");
        }

        // Reading Value creates the chosen emitter now, so failures in its constructor surface
        // while the factory is built rather than at first use.
        Emitter = selected.Value;
        logger.LogInformation(
            "Informatica session-task body emitter selected for output target {OutputTarget}",
            selected.Metadata.OutputTarget);
    }

    public IInfPcDataFlowTaskBodyEmitter Emitter { get; }
}
