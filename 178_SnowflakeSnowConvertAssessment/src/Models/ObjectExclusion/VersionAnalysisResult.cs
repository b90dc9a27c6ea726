using Snowflake.SnowConvert.Assessment.Core.Models;

namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Result of analyzing version-named objects for conflicts.
/// </summary>
public sealed record VersionAnalysisResult
{
    /// <summary>
    /// Groups of objects with version naming that form a family.
    /// </summary>
    public IReadOnlyList<VersionGroup> VersionGroups { get; init; } = Array.Empty<VersionGroup>();

    /// <summary>
    /// Number of groups that have version conflicts (multiple "current" versions).
    /// </summary>
    public int TotalVersionConflicts { get; init; }
}

/// <summary>
/// A group of related objects with version naming (e.g., BASE_20230101, BASE_20240615).
/// </summary>
public sealed record VersionGroup
{
    /// <summary>
    /// Base name without version suffix (e.g., "TRANSACTION_MAIN" for TRANSACTION_MAIN_20230101).
    /// </summary>
    public required string BaseName { get; init; }

    /// <summary>
    /// The production version (18+ months old but most recent).
    /// </summary>
    public DatabaseObject? ProductionVersion { get; init; }

    /// <summary>
    /// All versions in this group.
    /// </summary>
    public IReadOnlyList<DatabaseObject> AllVersions { get; init; } =
        Array.Empty<DatabaseObject>();

    /// <summary>
    /// Indicates if has a conflict (2+ versions recent AND ALL with validated low dependencies).
    /// </summary>
    public bool HasConflict { get; init; }

    /// <summary>
    /// Total count of versions in this group.
    /// </summary>
    public int VersionCount => AllVersions.Count;
}
