/*
 * Immutable records group per-wave summary data: name-and-count pairs, object summary lists,
 * plumbing samples tagged with a reason, and a cluster artifact paired with an output path. Two
 * static classes define fixed string names for plumbing reasons and root roles, each with an All
 * list. Every record property is required and init-only, so each value must be set when the record
 * is created and cannot change afterwards.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>
/// Each list must be supplied when the record is created, even if it holds no items.
/// </summary>
public sealed record WaveBinFacts
{
    public required IReadOnlyList<WaveCount> Subjects { get; init; }

    public required IReadOnlyList<WaveCount> Schemas { get; init; }

    public required IReadOnlyList<WaveCount> EtlFolders { get; init; }

    public required IReadOnlyList<WaveObjectSummary> Workflows { get; init; }

    public required IReadOnlyList<WaveObjectSummary> Writers { get; init; }

    public required IReadOnlyList<WaveObjectSummary> MainTables { get; init; }

    public required IReadOnlyList<WaveObjectSummary> SampleSeeds { get; init; }

    public required IReadOnlyList<WaveCount> TopMissing { get; init; }

    public required IReadOnlyList<WaveCount> ExternalSources { get; init; }

    /// <summary>
    /// These are plain counts; nothing here ties them to the length of MainTables.
    /// </summary>
    public required int UnloadedTables { get; init; }

    public required int LoadedTables { get; init; }
}

public sealed record WaveDataOnlySummary
{
    public required int Roots { get; init; }

    public required int Objects { get; init; }

    public required IReadOnlyList<WaveCount> BySchema { get; init; }

    public required IReadOnlyList<WaveObjectSummary> Samples { get; init; }
}

/// <summary>
/// The same name-and-count pair backs Subjects, Schemas, EtlFolders, TopMissing, ExternalSources
/// and BySchema.
/// </summary>
public sealed record WaveCount
{
    public required string Name { get; init; }

    public required int Count { get; init; }
}

public sealed record WavePlumbingSummary
{
    public required int Roots { get; init; }

    /// <summary>
    /// Nothing here limits the keys to WavePlumbingReasons.All or makes the values add up to Roots.
    /// </summary>
    public required IReadOnlyDictionary<string, int> RootsByReason { get; init; }

    public required IReadOnlyList<WavePlumbingSample> Samples { get; init; }
}

public sealed record WavePlumbingSample
{
    public required string Reason { get; init; }

    public required WaveObjectSummary Object { get; init; }
}

public sealed record WaveClusterOutcome
{
    public required string OutputPath { get; init; }

    public required WaveClustersArtifact Artifact { get; init; }
}

public static class WavePlumbingReasons
{
    public const string Temporary = "temporary";

    public const string Testing = "testing";

    public const string Deprecated = "deprecated";

    public const string Duplicate = "duplicate";

    public const string OlderVersion = "olderVersion";

    /// <summary>
    /// Holds the five reason values in declaration order, as a read-only list.
    /// </summary>
    public static readonly IReadOnlyList<string> All =
    [
        Temporary,
        Testing,
        Deprecated,
        Duplicate,
        OlderVersion
    ];
}

public static class WaveRootRoleNames
{
    public const string Process = "process";
    public const string Fed = "fed";
    public const string Consumer = "consumer";
    public const string DataOnly = "dataOnly";

    /// <summary>
    /// Holds the four role names in declaration order, as a read-only list.
    /// </summary>
    public static readonly IReadOnlyList<string> All =
    [
        Process,
        Fed,
        Consumer,
        DataOnly
    ];
}
