using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

/// <summary>
/// The computed coverage history relationship between two versions of one unit.
/// </summary>
public sealed record CoverageAnalysis
{
    /// <summary>
    /// The schema version.
    /// </summary>
    public string SchemaVersion { get; init; } = "1";

    /// <summary>
    /// Revision of the later parsed input.
    /// </summary>
    public required string InputRevision { get; init; }

    /// <summary>
    /// Stable id of the unit in the later revision.
    /// </summary>
    public required string UnitId { get; init; }

    /// <summary>
    /// Optional prior revision.
    /// </summary>
    public string? BaselineRevision { get; init; }

    /// <summary>
    /// The revision carried by this output.
    /// </summary>
    public required string FinalRevision { get; init; }

    /// <summary>
    /// Parse tree producer version.
    /// </summary>
    public required string ParserVersion { get; init; }

    /// <summary>
    /// Coverage analysis engine version.
    /// </summary>
    public string RuleVersion { get; init; } = "1";

    /// <summary>
    /// Processing status of this unit; completed by default.
    /// </summary>
    public string ProcessingStatus { get; init; } = "completed";

    /// <summary>
    /// Optional gap for this unit.
    /// </summary>
    public string? Gap { get; init; }

    /// <summary>
    /// Supported, claimable operations in the prior revision.
    /// </summary>
    public IReadOnlyList<CoverageOperation> BaselineOperations { get; init; } = System.Array.Empty<CoverageOperation>();

    /// <summary>
    /// Supported, claimable operations in the later revision.
    /// </summary>
    public IReadOnlyList<CoverageOperation> FinalOperations { get; init; } = System.Array.Empty<CoverageOperation>();

    /// <summary>
    /// The relationships between baseline and final operations.
    /// </summary>
    public IReadOnlyList<CoverageRelationship> Relationships { get; init; } = System.Array.Empty<CoverageRelationship>();

    /// <summary>
    /// Final-only claimable targets.
    /// </summary>
    public IReadOnlyList<string> AddedTargets { get; init; } = System.Array.Empty<string>();

    /// <summary>
    /// Final claimable targets not consumed by a relationship.
    /// </summary>
    public IReadOnlyList<string> UnclaimedTargets { get; init; } = System.Array.Empty<string>();

    /// <summary>
    /// Baseline targets without a final counterpart.
    /// </summary>
    public IReadOnlyList<string> RemovedTargets { get; init; } = System.Array.Empty<string>();
}
