using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

namespace Snowflake.SnowConvert.Assessment.Services;

/// <summary>
/// Interface for dependency analysis service operations.
/// </summary>
public interface IDependencyAnalysisService
{
    /// <summary>
    /// Builds a dependency graph from SSIS code units.
    /// </summary>
    /// <param name="codeUnits">List of code units with their dependency information.</param>
    /// <returns>Mapping of object ID to dependency information.</returns>
    IReadOnlyDictionary<string, DependencyInfo> BuildDependencyGraphFromCodeUnits(
        IReadOnlyList<CodeUnit> codeUnits);

    /// <summary>
    /// Builds a dependency graph from CSV pipeline reports.
    /// </summary>
    /// <param name="codeUnits">Top-level code unit rows from TopLevelCodeUnits.csv.</param>
    /// <param name="objectReferences">Object reference rows from ObjectReferences.csv.</param>
    /// <returns>Mapping of code unit ID to dependency information.</returns>
    IReadOnlyDictionary<string, DependencyInfo> BuildDependencyGraphFromCsv(
        IReadOnlyList<TopLevelCodeUnitRecord> codeUnits,
        IReadOnlyList<ObjectReferenceRecord> objectReferences);

    /// <summary>
    /// Enriches database objects with dependency information.
    /// </summary>
    /// <param name="objects">Database objects to enrich.</param>
    /// <param name="dependencyGraph">Pre-computed dependency graph.</param>
    /// <returns>Database objects with dependencies populated.</returns>
    IReadOnlyList<DatabaseObject> EnrichWithDependencies(
        IReadOnlyList<DatabaseObject> objects,
        IReadOnlyDictionary<string, DependencyInfo> dependencyGraph);
}
