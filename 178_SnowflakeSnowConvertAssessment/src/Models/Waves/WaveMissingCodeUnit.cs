using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// Dependency target that was not present in the analyzed wave graph.
/// </summary>
public sealed record WaveMissingCodeUnit
{
    /// <summary>
    /// Gets the object identifier.
    /// </summary>
    [JsonPropertyOrder(0)]
    public string Id { get; init; } = "";

    /// <summary>
    /// Gets the canonical SQL Server qualified name resolved by DDL_Assessment.
    /// </summary>
    [JsonPropertyOrder(1)]
    public string CanonicalName { get; init; } = "";

    /// <summary>
    /// Gets the number of dependency edges pointing to the missing code unit.
    /// </summary>
    [JsonPropertyOrder(2)]
    public int RequiredByCount { get; init; }

    /// <summary>
    /// Gets counts grouped by dependency relation type.
    /// </summary>
    [JsonPropertyOrder(3)]
    public IReadOnlyDictionary<string, int> RelationTypes { get; init; } = new Dictionary<string, int>();
}
