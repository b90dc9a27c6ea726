using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Summary of exclusion analysis
/// </summary>
public sealed record ExclusionSummary
{
    /// <summary>
    /// Report directory path
    /// </summary>
    public string ReportDirectory { get; init; } = string.Empty;

    /// <summary>
    /// Total objects found
    /// </summary>
    public int TotalObjectsFound { get; init; }

    /// <summary>
    /// Staging/temporary objects
    /// </summary>
    public int TempStagingObjectsCount { get; init; }

    /// <summary>
    /// Deprecated/legacy objects
    /// </summary>
    public int DeprecatedLegacyObjectsCount { get; init; }

    /// <summary>
    /// Testing/QA objects
    /// </summary>
    public int TestingObjectsCount { get; init; }

    /// <summary>
    /// Duplicate objects
    /// </summary>
    public int DuplicateObjectsCount { get; init; }

    /// <summary>
    /// Unique duplicate objects
    /// </summary>
    public int UniqueDuplicateObjectsCount { get; init; }

    /// <summary>
    /// Objects by schema breakdown
    /// </summary>
    public IReadOnlyList<SchemaObjectCount> ObjectsBySchema { get; init; } = [];

    /// <summary>
    /// Objects with multiple schema versions
    /// </summary>
    public int ObjectsWithMultipleVersions { get; init; }

    /// <summary>
    /// Objects potentially normal
    /// </summary>
    public int PotentiallyNormalObjectsCount { get; init; }

    /// <summary>
    /// Whether dependency data was available
    /// </summary>
    public bool HasDependencyData { get; init; }
}
