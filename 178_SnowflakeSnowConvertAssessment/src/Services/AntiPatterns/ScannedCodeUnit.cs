namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// A code unit reduced to the fields the aggregator needs plus its catalog-matched issues. Lifted out
/// of the registry so the scanner can be unit-tested without constructing full CodeUnit graphs.
/// </summary>
internal sealed record ScannedCodeUnit
{
    /// <summary>
    /// Empty string when the registry unit has no Id.
    /// </summary>
    public required string Id { get; init; }
    public required string Name { get; init; }
    public required string Schema { get; init; }
    /// <summary>
    /// "Unknown" when the source or its object type is absent; Kind follows the same rule.
    /// </summary>
    public required string ObjectType { get; init; }
    public required string Kind { get; init; }
    public int? Wave { get; init; }
    /// <summary>
    /// Never empty as produced by the scanner, since units without matches are skipped; each code
    /// appears once.
    /// </summary>
    public required IReadOnlyList<ScannedIssue> MatchedIssues { get; init; }
}

internal sealed record ScannedIssue
{
    public required string Code { get; init; }
    public int Count { get; init; }
}
