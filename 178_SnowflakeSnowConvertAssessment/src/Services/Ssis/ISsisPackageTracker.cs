using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Service for tracking SSIS package analysis progress via JSON state file.
/// Implements btAssess protocol for atomic package analysis.
/// </summary>
public interface ISsisPackageTracker
{
    /// <summary>
    /// Loads or creates SSIS analysis state from JSON file.
    /// </summary>
    /// <param name="jsonPath">Absolute path to ssis-assessment.json</param>
    /// <param name="fs">File system service (for testability)</param>
    /// <returns>Result with loaded state or error</returns>
    Result<SsisAssessmentResult> Load(string jsonPath, IFileSystemService fs);

    /// <summary>
    /// Saves SSIS analysis state to JSON file.
    /// </summary>
    /// <param name="result">Analysis state to save</param>
    /// <param name="jsonPath">Absolute path to ssis-assessment.json</param>
    /// <param name="fs">File system service (for testability)</param>
    /// <returns>Result indicating success or failure</returns>
    Result Save(SsisAssessmentResult result, string jsonPath, IFileSystemService fs);

    /// <summary>
    /// Gets the first package with status "pending" (btAssess protocol).
    /// Returns error if no pending packages (assessment complete).
    /// </summary>
    /// <param name="result">Analysis state</param>
    /// <returns>Result with pending package or error</returns>
    Result<SsisPackage> GetFirstPending(SsisAssessmentResult result);

    /// <summary>
    /// Gets a package from the result by its path.
    /// </summary>
    /// <param name="result">Analysis state</param>
    /// <param name="packagePath">Package path (exact match, case-sensitive)</param>
    /// <returns>Result with package or error if not found</returns>
    Result<SsisPackage> GetPackage(SsisAssessmentResult result, string packagePath);

    /// <summary>
    /// Updates package analysis results and computes statistics.
    /// Uses GetPackage() internally, which may return error if package not found.
    /// </summary>
    /// <param name="result">Analysis state</param>
    /// <param name="packagePath">Package path (exact match, case-sensitive)</param>
    /// <param name="status">New status (pending, done, blocked)</param>
    /// <param name="analysis">Analysis type or notes</param>
    /// <param name="classification">Final classification (valid or not-applicable)</param>
    /// <returns>Result with updated state or error if package not found</returns>
    Result<SsisAssessmentResult> UpdatePackageAnalysis(
        SsisAssessmentResult result,
        string packagePath,
        string status,
        string analysis,
        string classification);

    /// <summary>
    /// Records the AI narrative summary path (d/v fields) on the assessment.
    /// </summary>
    Result<SsisAssessmentResult> SetAiSummary(SsisAssessmentResult result, string htmlPath);

    /// <summary>
    /// Builds human-readable summary text.
    /// This belongs to service layer per TP-001 (commands → services → models).
    /// </summary>
    /// <param name="result">Analysis state</param>
    /// <returns>Human-readable summary string</returns>
    string BuildSummaryText(SsisAssessmentResult result);

    /// <summary>
    /// Computes assessment statistics.
    /// </summary>
    /// <param name="result">Analysis state</param>
    /// <returns>Statistics object</returns>
    SsisStats ComputeStats(SsisAssessmentResult result);
}
