/*
 * Immutable record linking a source span to target operation ids, with a status, a missing-target
 * count and optional text and rule.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

public sealed record CoverageRelationship(
    int SourceStart,
    int SourceEnd,
    string Status,
    IReadOnlyList<string> Targets,
    int MissingTargets)
{
    public string? SourceText { get; init; }

    public string? Rule { get; init; }
}
