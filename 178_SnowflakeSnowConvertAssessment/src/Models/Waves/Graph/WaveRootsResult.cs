
/*
 * Init-only records for a page of wave roots: each root pairs an object summary with its direct
 * dependency count, isolation and write flags and optional text labels, and the page carries its
 * offset.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

public sealed record WaveRootSummary
{
    public required WaveObjectSummary Object { get; init; }

    public string? Tier { get; init; }

    public required bool IsIsolated { get; init; }

    public required int DirectDependencyCount { get; init; }

    public required bool Writes { get; init; }

    public string? PlumbingReason { get; init; }

    public string? Role { get; init; }

    public string? ProcessFolder { get; init; }
}

public sealed record WaveRootsResult
{
    public required int Offset { get; init; }

    public required WaveBoundedList<WaveRootSummary> Roots { get; init; }
}
