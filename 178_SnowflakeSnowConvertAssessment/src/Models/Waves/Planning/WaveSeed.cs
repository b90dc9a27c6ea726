namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>
/// Why a planned wave exists.
/// </summary>
public sealed record WaveSeed
{
    /// <summary>Kind of seed.</summary>
    public required string Kind { get; init; }

    /// <summary>Id of the anchoring object.</summary>
    public required string Id { get; init; }

    /// <summary>Human-readable label.</summary>
    public required string Name { get; init; }
}
