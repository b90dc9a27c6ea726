using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

/// <summary>
/// Interface for object classification operations.
/// </summary>
public interface IObjectClassificationService
{
    /// <summary>
    /// Gets the pattern names that match a given object name for a specific category.
    /// </summary>
    /// <param name="objectName">The object name to check.</param>
    /// <param name="category">The category to check patterns for.</param>
    /// <returns>List of pattern names that matched.</returns>
    IReadOnlyList<string> MatchPatterns(string objectName, ExclusionCategory category);

    /// <summary>
    /// Checks if an object name matches any pattern in the given category.
    /// </summary>
    bool HasMatch(string objectName, ExclusionCategory category);

    /// <summary>
    /// Analyzes objects to find and count versioned tables/views by base name.
    /// </summary>
    VersionAnalysisResult AnalyzeVersions(
        IReadOnlyList<DatabaseObject> objects);

    /// <summary>
    /// Finds potentially misclassified objects where 3+ other objects depend on them.
    /// </summary>
    IReadOnlyDictionary<string, MisclassificationImpact> 
        FindPotentiallyMisclassifiedObjects(IReadOnlyList<ExcludableDatabaseObject> objects, int threshold = 3);
}
