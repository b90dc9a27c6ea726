/*
 * Immutable records holding summary figures about a dependency graph of code units, its cycles and
 * per-unit dependency counts, for JSON output. The JsonPropertyOrder attributes fix the order in
 * which properties are written.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

public sealed record WaveConnectivity
{
    [JsonPropertyOrder(0)]
    public int WeaklyConnectedCodeUnits { get; init; }
    [JsonPropertyOrder(1)]
    public int StronglyConnectedCodeUnits { get; init; }
    [JsonPropertyOrder(2)]
    public int CyclicDependenciesCount { get; init; }
}

public sealed record WaveCycle
{
    [JsonPropertyOrder(0)]
    public int CycleId { get; init; }
    [JsonPropertyOrder(1)]
    public IReadOnlyList<string> CodeUnitIds { get; init; } = Array.Empty<string>();
}

public sealed record WaveGraphStatistics
{
    [JsonPropertyOrder(0)]
    public int CodeUnitsWithoutDependencies { get; init; }
    [JsonPropertyOrder(1)]
    public int CodeUnitsWithoutDependents { get; init; }
    [JsonPropertyOrder(2)]
    public int MaxDependenciesPerCodeUnit { get; init; }
    [JsonPropertyOrder(3)]
    public int MaxDependentsPerCodeUnit { get; init; }
}
