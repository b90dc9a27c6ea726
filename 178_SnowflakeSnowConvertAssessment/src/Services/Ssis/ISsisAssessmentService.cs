using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Unified SSIS assessment operations that work with paths and handle normalization internally.
/// Replaces the fragmented IDesktopTransport + ITransport pattern with a clean path-based API.
/// </summary>
public interface ISsisAssessmentService
{
    /// <summary>
    /// Generates a fresh assessment from SSIS source files.
    /// Reads issues per package from UA reports in the project (_snowConvert/reports/),
    /// replacing the central elements/issues CSVs from earlier pipeline layouts.
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <param name="reviewMode">Optional mode: default | review-rerun | review-blocked</param>
    /// <returns>Path to written JSON file, or error</returns>
    Result<string> Generate(string projectRoot, string? reviewMode = null);

    /// <summary>
    /// Loads an existing assessment from JSON.
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <returns>Assessment result or error if not found</returns>
    Result<SsisAssessmentResult> Load(string projectRoot);

    /// <summary>
    /// Saves assessment result to JSON.
    /// </summary>
    /// <param name="result">Assessment to save</param>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <returns>Success or error</returns>
    Result Save(SsisAssessmentResult result, string projectRoot);

    /// <summary>
    /// Gets the first package with status "pending" (btAssess protocol).
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <returns>First pending package or null</returns>
    Result<SsisPackage> GetFirstPending(string projectRoot);

    /// <summary>
    /// Scans a specific SSIS package (.dtsx file) and returns its source code.
    ///
    /// Handles path normalization: accepts absolute or relative paths, validates
    /// against security constraints (must be within source/).
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <param name="packagePath">Package path (absolute or relative)</param>
    /// <returns>Package source code (raw .dtsx) or error</returns>
    Result<string> ScanPackage(string projectRoot, string packagePath);

    /// <summary>
    /// Updates the analysis and classification for a package.
    ///
    /// Handles path normalization: accepts absolute or relative paths, validates
    /// against security constraints.
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <param name="request">Update request containing packagePath, status, analysis, and classification</param>
    /// <returns>Updated JSON file path or error</returns>
    Result<string> UpdatePackageAnalysis(string projectRoot, SsisUpdateRequest request);

    /// <summary>
    /// Records the assessment narrative report (path relative to the project root)
    /// on the assessment result. Errors when no assessment has been generated yet.
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <param name="htmlPath">Path to the generated assessment HTML report</param>
    /// <returns>Updated JSON file path or error</returns>
    Result<string> SetAiSummary(string projectRoot, string htmlPath);

    /// <summary>
    /// Gets a human-readable summary of assessment progress.
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <returns>Summary text or error</returns>
    Result<string> Summary(string projectRoot);

    /// <summary>
    /// Gets raw assessment statistics for in-process consumers (desktop UA App) that
    /// render progress locally instead of a session-log summary payload.
    /// </summary>
    /// <param name="projectRoot">Project root directory containing _etl/</param>
    /// <returns>Structured stats or error</returns>
    Result<SsisStats> Stats(string projectRoot);
}
