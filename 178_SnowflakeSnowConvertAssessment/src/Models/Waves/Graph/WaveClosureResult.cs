
/*
 * Init-only records holding a wave closure result: the seed objects, slice metrics, conversion
 * health and four bounded lists of object summaries (members, loaders, anchors, missing), plus
 * per-seed object counts.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

public sealed record WaveClosureResult
{
    public required IReadOnlyList<WaveObjectSummary> Seeds { get; init; }

    public required WaveSliceMetrics Metrics { get; init; }

    public required WaveConversionHealth Conversion { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Members { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Loaders { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Anchors { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Missing { get; init; }

    /// <summary>
    /// Unlike the other members this is neither required nor initialized, so it stays null unless a
    /// creator sets it, and readers must allow for that.
    /// </summary>
    public IReadOnlyList<WaveSeedSize> PerSeed { get; init; }
}

public sealed record WaveSeedSize
{
    public required string Id { get; init; }

    public required int ObjectCount { get; init; }
}
