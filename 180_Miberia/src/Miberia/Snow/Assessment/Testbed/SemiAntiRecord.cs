using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Closed `Kind` constants for semi-/anti-join detection. Mirrors the pattern already used by
/// <see cref="ExistsPresenceRecord"/> for `Kind` values — callers compare against these named
/// constants instead of literal strings, so an unknown kind cannot silently pass the filter
/// downstream (e.g., <c>PIRCandidateExtractor.DetectEquivalenceShapes</c>).
/// </summary>
public sealed record SemiAntiRecord(
    string Kind,
    string Table,
    IReadOnlyList<string> Columns
)
{
    /// <summary>
    /// Kind must equal one of these two constants; callers compare against them rather than literal
    /// strings.
    /// </summary>
    public const string KindSemi = "SEMI";
    public const string KindAnti = "ANTI";
    public string? ChildTable { get; init; }

    public IReadOnlyList<string>? ChildColumns { get; init; }

    public string? ParentTable { get; init; }

    public IReadOnlyList<string>? ParentColumns { get; init; }

    /// <summary>
    /// Null leaves null-awareness undetermined, distinct from an explicit false.
    /// </summary>
    public bool? NullAware { get; init; }
}
