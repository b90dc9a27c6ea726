using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Assessment.Core.Utils;

/// <summary>
/// Represents the detected project format — what directories contain the project data.
/// </summary>
public sealed record DetectedProjectFormat
{
    /// <summary>
    /// Path to the project directory (containing config.toml).
    /// Null when the path points directly at Reports/ (not a project root).
    /// </summary>
    public string? ProjectDirectory { get; init; }

    /// <summary>
    /// Absolute path to the Reports/ directory containing CSV files.
    /// </summary>
    public string CsvDirectory { get; init; }

    /// <summary>
    /// True when the directory is a valid project root (has config.toml). False when it points directly at Reports/.
    /// </summary>
    public bool IsRegistryFormat => ProjectDirectory != null;
}

/// <summary>
/// Detects whether a project directory contains CSV data ready for assessment.
/// </summary>
public static class ProjectFormatDetector
{
    /// <summary>
    /// Resolves the CSV reports directory under a verified SnowConvert project root by checking
    /// <c>converted/Reports</c>, then <c>Output/Reports</c>.
    /// </summary>
    /// <param name="fileSystem">File system service for directory checks.</param>
    /// <param name="projectDirectory">Path of the project root containing <c>config.toml</c>.</param>
    /// <param name="logger">Optional logger for resolution progress.</param>
    /// <returns>Absolute path to the Reports directory, or null when none could be resolved.</returns>
    public static string? FindCsvReportsDirectory(
        IFileSystemService fileSystem,
        string projectDirectory,
        ILogger? logger = null)
    {
        // converted/Reports is checked before Output/Reports, so when both exist the converted one
        // is returned.
        var convertedDir = ProjectPathUtils.FindSubdirectory(
            fileSystem, projectDirectory, "converted", logger);
        if (convertedDir is not null)
        {
            // A converted folder without Reports does not end the search; it falls through to
            // Output.
            var reportsDir = ProjectPathUtils.FindSubdirectory(fileSystem, convertedDir, "Reports", logger);
            if (reportsDir is not null)
            {
                return reportsDir;
            }
        }

        // Output is the second and last candidate root; no other folder names are probed.
        var outputDir = ProjectPathUtils.FindSubdirectory(
            fileSystem, projectDirectory, "Output", logger);
        if (outputDir is not null)
        {
            var reportsDir = ProjectPathUtils.FindSubdirectory(fileSystem, outputDir, "Reports", logger);
            if (reportsDir is not null)
            {
                return reportsDir;
            }
        }

        // Reaching here means neither candidate held a Reports folder; the warning is the only
        // trace, since the caller just sees null.
        logger?.LogWarning(
            "No CSV reports directory found under '{ProjectDirectory}'", projectDirectory);
        // Null is the documented "not found" result, so callers must handle it rather than expect
        // an exception.
        return null;
    }
}
