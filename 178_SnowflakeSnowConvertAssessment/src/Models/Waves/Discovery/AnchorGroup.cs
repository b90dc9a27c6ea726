using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// One use-case-anchor group: an anchor plus the closure of its support.
/// </summary>
public sealed record AnchorGroup
{
    /// <summary>Group identity key.</summary>
    public required string Key { get; init; }

    /// <summary>Anchor member IDs.</summary>
    public required IReadOnlyList<string> AnchorIds { get; init; }

    /// <summary>Bounded listing of the anchors themselves.</summary>
    public required WaveBoundedList<WaveObjectSummary> Anchors { get; init; }

    /// <summary>Anchor count per shape.</summary>
    public required IReadOnlyDictionary<string, int> AnchorsByShape { get; init; }

    /// <summary>Detection count per hint kind.</summary>
    public required IReadOnlyDictionary<string, int> DetectionsByKind { get; init; }

    /// <summary>Pattern references that opened the group.</summary>
    public required IReadOnlyList<string> Citations { get; init; }

    /// <summary>Hint count per kind across assessed members.</summary>
    public required IReadOnlyDictionary<string, int> HintsByKind { get; init; }

    /// <summary>Member count.</summary>
    public required int MemberCount { get; init; }

    /// <summary>Member count per object type.</summary>
    public required IReadOnlyDictionary<string, int> MemberTypes { get; init; }

    /// <summary>Foundation members of this group.</summary>
    public required int FoundationMemberCount { get; init; }

    /// <summary>Members referenced but absent from the project (external).</summary>
    public required int MissingMemberCount { get; init; }

    /// <summary>Overlaps with other groups.</summary>
    public required IReadOnlyList<AnchorGroupOverlap> SharedWith { get; init; }

    /// <summary>
    /// Source headers over the group members.
    /// </summary>
    public required IReadOnlyList<SourceHeader> Headers { get; init; }
}
