using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// One use-case anchor (dc-44) — an end-of-chain node of the canonical graph,
/// the human's "click here" entry point. Ids are the churn currency; Id/Shape/
/// GroupKey are detector-owned, Object/Detections/FlowSize are graph-derived
/// (FlowSize is dc-45's flow-slice grain: closure nodes that carry flow
/// data — dataflow internals included — plus DataFlow links only).
/// </summary>
public sealed record UseCaseAnchor
{
    /// <summary>
    /// Anchors are compared across runs by Id, so changing how it is formed shows up as churn.
    /// </summary>
    public required string Id { get; init; }

    public required string Shape { get; init; }

    public required string GroupKey { get; init; }

    public required WaveObjectSummary Object { get; init; }

    public required IReadOnlyList<ExitDetection> Detections { get; init; }

    public required IReadOnlyList<AnchorHint> Hints { get; init; }

    /// <summary>
    /// Defaults to zero when not set, so zero does not by itself mean an empty flow slice.
    /// </summary>
    public int FlowSize { get; init; }
}

/// <summary>
/// dc-44 anchor-scan volume — the only tally that turns grading-well-documented
/// into grading-matched at scale (four examples that churn nothing but fix
/// nothing). Carried on the report's discovery section (smallEntityChange,
/// dc-36); anchor-count regression protection rides it. FoundByShape /
/// SkippedByReason / DetectionsByKind always enumerate their full key sets
/// (zero-filled) so the shape of the artifact is grading-stable.
/// </summary>
public sealed record AnchorScanCounts
{
    /// <summary>
    /// Keys are expected to cover the full AnchorShapes set even when a count is zero.
    /// </summary>
    public required IReadOnlyDictionary<string, int> FoundByShape { get; init; }

    /// <summary>
    /// Keyed by AnchorSkipReasons values, zero-filled like the other tallies.
    /// </summary>
    public required IReadOnlyDictionary<string, int> SkippedByReason { get; init; }

    /// <summary>
    /// Keyed by ExitDetectorKinds values, zero-filled like the other tallies.
    /// </summary>
    public required IReadOnlyDictionary<string, int> DetectionsByKind { get; init; }

    /// <summary>
    /// Counts anchors found, not detections; one anchor may carry several detections.
    /// </summary>
    public required int Anchors { get; init; }
}

/// <summary>
/// dc-44 source-header evidence carried into the .NET renderer for one flow
/// group's source file. Lines are verbatim leading comment lines; the full
/// source remains in ETLElements for every other artifact.
/// </summary>
public sealed record SourceHeader
{
    public required string Path { get; init; }

    /// <summary>
    /// Only leading comment lines are kept, in source order and unedited.
    /// </summary>
    public required IReadOnlyList<string> Lines { get; init; }
}

/// <summary>
/// dc-44 human-review follow-up: package/dashboard/include flow groups overlap;
/// anchor counts say how much raw cluster output there is, while overlap says
/// how much a user would otherwise re-grade as independent use cases.
/// </summary>
public sealed record AnchorGroupOverlap
{
    public required string GroupKey { get; init; }

    /// <summary>
    /// Count of objects this group shares with other groups; zero means no overlap.
    /// </summary>
    public required int SharedObjects { get; init; }
}
