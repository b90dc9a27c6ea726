using System.Collections.Immutable;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// One schema's coverage within a change set.
/// </summary>
public sealed record WaveSchemaSummary
{
    /// <summary>
    /// The database the schema lives in. Null for a change set with no
    /// database context.
    /// </summary>
    public string? Database { get; init; }
    /// <summary>
    /// With Database, this identifies the row; objects with no schema are counted in WithoutSchema
    /// instead of here.
    /// </summary>
    public required string Schema { get; init; }
    public required int ObjectCount { get; init; }
    /// <summary>
    /// Keyed by object type; the values are expected to add up to ObjectCount.
    /// </summary>
    public required IReadOnlyDictionary<string, int> TypeCounts { get; init; }
}

/// <summary>
/// The schema coverage of a change set.
/// </summary>
public sealed record WaveSchemasResult
{
    /// <summary>
    /// Bounded, so a change set with many schemas may report only part of them.
    /// </summary>
    public required WaveBoundedList<WaveSchemaSummary> Schemas { get; init; }
    /// <summary>
    /// Objects per type that resolved to no schema (synthetic sources).
    /// </summary>
    public required IReadOnlyDictionary<string, int> WithoutSchema { get; init; }
}
