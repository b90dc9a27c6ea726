using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

/// <summary>
/// Interface for object exclusion analysis service operations.
/// </summary>
public interface IObjectExclusionService
{
    /// <summary>
    /// Analyzes database objects for cleaning opportunities.
    /// </summary>
    /// <param name="projectRoot">Path to the project folder.</param>
    /// <returns>
    /// Object exclusion analysis result with exclusion lists and category counts.
    /// </returns>
    Result<ObjectExclusionResult> Analyze(string projectRoot);

    /// <summary>
    /// Saves the object exclusion result to a JSON report file.
    /// </summary>
    /// <param name="result">Analysis result to save.</param>
    /// <param name="jsonFilePath">File path where the analysisResults.json should be saved.</param>
    /// <param name="detailLocation">
    /// Whether <c>objects</c>/<c>duplicateObjects</c> are written into the JSON file or
    /// routed to the registry as conversion-issue findings.
    /// </param>
    /// <returns>Result indicating success or failure with details.</returns>
    Result Save(
        ObjectExclusionResult result,
        string jsonFilePath,
        ExclusionDetailLocation detailLocation);

    /// <summary>
    /// Merges object-exclusion findings (definition issues + duplicate groups) into
    /// <c>{projectRoot}/SnowConvert.registry.json</c>.
    /// </summary>
    /// <remarks>
    /// Creates the registry if it is absent. Unit-owned findings (source contains the
    /// unit's <c>filePath</c>) attach to that unit with <c>analysisKind =
    /// "object_exclusion"</c> and that kind's conversion-issue commentary; findings
    /// spanning multiple units (duplicate groups, cross-unit renames) land in
    /// SharedFindings. Object-level rows like <c>duplicateObjects</c> and
    /// <c>potentialToRevalidate</c> are accepted and routed the same way.
    /// </remarks>
    Result WriteFindingsToRegistry(
        ObjectExclusionResult result,
        string projectDirectory);
}
