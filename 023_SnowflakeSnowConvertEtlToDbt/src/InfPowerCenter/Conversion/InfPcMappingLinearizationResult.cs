using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// Outcome of processing a single <see cref="InfPcMapping"/> during linearization.
/// </summary>
public sealed class InfPcMappingLinearizationResult
{
    /// <summary>The mapping to continue processing after linearization.</summary>
    public InfPcMapping? MappingToProcess { get; init; }

    /// <summary>
    /// Per-mapping carry-column (pass-through) projection map. Keyed by hop
    /// transformation name; value is the ordered list of carry-column mappings
    /// to thread through the emitted SQL.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? CarryColumns { get; init; }
}
