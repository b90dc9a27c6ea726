/*
 * Projects an ObjectExclusionResult into a serializable output record, where the chosen detail
 * location decides whether the per-object lists are carried along or left null. MapToOutput builds
 * the record and calls BuildSummary, which always computes its counters from the full result. The
 * summary therefore keeps its totals even when the lists themselves are dropped.
 */
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

namespace Snowflake.SnowConvert.Assessment.Output.ObjectExclusion;

/// <summary>
/// Output projection of <see cref="ObjectExclusionResult"/>.
/// </summary>
public sealed record ObjectExclusionOutput
{
    public required ExclusionSummary Summary { get; init; }

    /// <summary>
    /// Not required, so an initializer that omits it gets the enum's zero value.
    /// </summary>
    public ExclusionDetailLocation DetailLocation { get; init; }

    /// <summary>
    /// Null here means the details were not placed in the JSON output, which differs from an empty
    /// list meaning nothing was found.
    /// </summary>
    public IReadOnlyList<ExcludableDatabaseObject>? TempStagingObjects { get; init; }

    public IReadOnlyList<ExcludableDatabaseObject>? DeprecatedLegacyObjects { get; init; }

    public IReadOnlyList<ExcludableDatabaseObject>? TestingObjects { get; init; }

    public IReadOnlyList<DuplicateGroup>? Duplicates { get; init; }

    public VersionAnalysisResult? VersionAnalysis { get; init; }

    /// <summary>
    /// Starts as an empty dictionary, so it is non-null unless null is assigned explicitly; the
    /// mapper copies it whatever the detail location.
    /// </summary>
    public IReadOnlyDictionary<string, MisclassificationImpact>
        PotentiallyMisclassifiedObjects { get; init; } =
        new Dictionary<string, MisclassificationImpact>();

    public bool HasDependencyData { get; init; }
}

/// <summary>
/// Builds the output projection of <see cref="ObjectExclusionResult"/>.
/// Detail lists are only included when the detail location is Json; the
/// aggregate counters are always present.
/// </summary>
public static class ObjectExclusionOutputMapper
{
    public static ObjectExclusionOutput MapToOutput(
        ObjectExclusionResult result,
        ExclusionDetailLocation detailLocation)
    {
        // Only Json includes details; every other location nulls the five detail members, while
        // the summary still counts their entries.
        var includeDetails = detailLocation == ExclusionDetailLocation.Json;
        return new ObjectExclusionOutput
        {
            Summary = BuildSummary(result),
            DetailLocation = detailLocation,
            TempStagingObjects = includeDetails ? result.TempStagingObjects : null,
            DeprecatedLegacyObjects = includeDetails ? result.DeprecatedLegacyObjects : null,
            TestingObjects = includeDetails ? result.TestingObjects : null,
            Duplicates = includeDetails ? result.Duplicates : null,
            VersionAnalysis = includeDetails ? result.VersionAnalysis : null,
            PotentiallyMisclassifiedObjects = result.PotentiallyMisclassifiedObjects,
            HasDependencyData = result.HasDependencyData,
        };
    }

    private static ExclusionSummary BuildSummary(ObjectExclusionResult result)
    {
        // Grouping ignores case, so objects in "dbo", "DBO" and "stage" give dbo:2, stage:1, and
        // each group keeps the spelling of its first object. OrderByDescending is stable, so
        // schemas with equal counts keep the order in which they first appear.
        var objectsBySchema = result.AllObjects
            .GroupBy(o => o.Schema, StringComparer.OrdinalIgnoreCase)
            .Select(g => new SchemaObjectCount { Schema = g.Key, ObjectCount = g.Count() })
            .OrderByDescending(s => s.ObjectCount)
            .ToList();

        // Counts are read from the full result, never from the possibly nulled output lists.
        return new ExclusionSummary
        {
            ReportDirectory = result.ReportDirectory,
            TotalObjectsFound = result.AllObjects.Count,
            TempStagingObjectsCount = result.TempStagingObjects.Count,
            DeprecatedLegacyObjectsCount = result.DeprecatedLegacyObjects.Count,
            TestingObjectsCount = result.TestingObjects.Count,
            DuplicateObjectsCount = result.Duplicates.Sum(d => d.Duplicates.Count),
            UniqueDuplicateObjectsCount = result.Duplicates.Count,
            ObjectsBySchema = objectsBySchema,
            ObjectsWithMultipleVersions = result.VersionAnalysis?.TotalVersionConflicts ?? 0,
            PotentiallyNormalObjectsCount = result.PotentiallyMisclassifiedObjects.Count,
            HasDependencyData = result.HasDependencyData,
        };
    }
}
