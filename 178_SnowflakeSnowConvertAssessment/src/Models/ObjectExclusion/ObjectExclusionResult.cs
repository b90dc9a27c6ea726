using Snowflake.SnowConvert.Assessment.Core.Models;

namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Result of the SQL Server object exclusion analysis.
/// </summary>
public sealed record ObjectExclusionResult
{
    /// <summary>
    /// Objects identified as TEMP or STAGING tables (potentially not needed for migration).
    /// </summary>
    public IReadOnlyList<ExcludableDatabaseObject> TempStagingObjects { get; init; } =
        Array.Empty<ExcludableDatabaseObject>();

    /// <summary>
    /// Objects identified as DEPRECATED or LEGACY (potentially dead code).
    /// </summary>
    public IReadOnlyList<ExcludableDatabaseObject> DeprecatedLegacyObjects { get; init; } =
        Array.Empty<ExcludableDatabaseObject>();

    /// <summary>
    /// Objects identified as TEST or UNUSED (potentially dead code).
    /// </summary>
    public IReadOnlyList<ExcludableDatabaseObject> TestingObjects { get; init; } =
        Array.Empty<ExcludableDatabaseObject>();

    /// <summary>
    /// Groups of objects with the same signature (potential duplicates).
    /// </summary>
    public IReadOnlyList<DuplicateGroup> Duplicates { get; init; } = Array.Empty<DuplicateGroup>();

    /// <summary>
    /// Version analysis results showing conflicts and production versions.
    /// </summary>
    public VersionAnalysisResult VersionAnalysis { get; init; } = new();

    /// <summary>
    /// When the analysis was performed.
    /// </summary>
    public DateTime AnalysisTimestamp { get; init; } = DateTime.UtcNow;

    /// <summary>
    /// Objects that were reclassified from actual objects (T1-T2) to potentially
    /// misclassified objects (P1) due to having dependents. Used to exclude them
    /// from ExcludableDatabaseObjects (EDO001 report).
    /// Key is the object ID (FullName string).
    /// </summary>
    public IReadOnlyDictionary<string, MisclassificationImpact> PotentiallyMisclassifiedObjects { get; init; } =
        new Dictionary<string, MisclassificationImpact>();

    /// <summary>
    /// Indicates whether dependency analysis was performed.
    /// When false, all detected objects are actual objects with confidence in their categorization.
    /// When true, some objects may need review due to having dependents.
    /// </summary>
    public bool HasDependencyData { get; init; }

    /// <summary>
    /// All objects that were analyzed.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public IReadOnlyList<ExcludableDatabaseObject> AllObjects { get; init; } =
        Array.Empty<ExcludableDatabaseObject>();

    /// <summary>
    /// Directory where detailed reports were written.
    /// </summary>
    public string ReportDirectory { get; init; } = string.Empty;

    /// <summary>
    /// Total count of potentially problematic objects.
    /// </summary>
    public int TotalPotentiallyExcludable =>
        TempStagingObjects.Count + DeprecatedLegacyObjects.Count + TestingObjects.Count;

    /// <summary>
    /// Percentage of objects that could potentially be excluded.
    /// </summary>
    public double ExcludablePercentage =>
        AllObjects.Count > 0 ? (TotalPotentiallyExcludable * 100.0) / AllObjects.Count : 0;
}
