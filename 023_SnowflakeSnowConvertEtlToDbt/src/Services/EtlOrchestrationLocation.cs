using Snowflake.SnowConvert.EtlToDbt.Bindings;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Surfaces the orchestration warehouse/schema the binding resolver resolved, for passive
/// consumers that only need the values.
/// </summary>
[Export(typeof(IEtlOrchestrationLocation))]
public sealed class EtlOrchestrationLocation : IEtlOrchestrationLocation
{
    [ImportingConstructor]
    public EtlOrchestrationLocation(
        [Import(AllowDefault = true)]
        IDbtOutputBindingsResolver? bindingsResolver = null)
    {
        // With no resolver injected, orchestration is null and both defaults below are used.
        var orchestration = bindingsResolver?.ResolveOrchestration();

        // Defaults apply when no resolver is injected or a value is not resolved.
        TaskSchema = orchestration?.Schema ?? "public";
        TaskWarehouse = orchestration?.Warehouse ?? "DUMMY_WAREHOUSE";
    }

    public string TaskSchema { get; }
    public string TaskWarehouse { get; }

    /// <summary>
    /// The location for consumers built outside the DI container, which carry no binding
    /// resolver and therefore answer with the defaults.
    /// </summary>
    public static IEtlOrchestrationLocation Default { get; } = new EtlOrchestrationLocation();
}
