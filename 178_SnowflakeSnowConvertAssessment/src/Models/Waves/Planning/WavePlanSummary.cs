namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>Aggregate counts over a wave-plan artifact.</summary>
public sealed record WavePlanSummary
{
    /// <summary>Number of planned waves.</summary>
    public required int WaveCount { get; init; }

    /// <summary>Total objects placed across all planned waves.</summary>
    public required int PlannedObjectCount { get; init; }

    /// <summary>Total pending objects across the planned waves.</summary>
    public required int PendingObjectCount { get; init; }

    /// <summary>How many planned waves have pending objects counted.</summary>
    public required int PendingWaveCount { get; init; }

    /// <summary>Reason code to object count.</summary>
    public required IReadOnlyDictionary<string, int> PendingReasons { get; init; }
}
