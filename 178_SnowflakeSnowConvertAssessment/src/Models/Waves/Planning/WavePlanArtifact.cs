namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>Top-level object for the emitted migration wave plan.</summary>
public sealed record WavePlanArtifact
{
    /// <summary>Wave-plan schema version.</summary>
    public int SchemaVersion { get; init; } = 1;

    /// <summary>Timestamp at which the plan was generated.</summary>
    public required string GeneratedAt { get; init; }

    /// <summary>Aggregate counts across every planned wave.</summary>
    public required WavePlanSummary Summary { get; init; }

    /// <summary>The planned waves.</summary>
    public required IReadOnlyList<PlannedWave> Waves { get; init; }
}
