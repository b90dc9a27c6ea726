using System.IO;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Resolved absolute paths for the currently-open project's directory layout.
/// Caller gets one strongly-typed bundle instead of string-concatenating
/// <see cref="ProjectPaths"/> constants at every site that needs them.
/// </summary>
/// <param name="ProjectRoot">Absolute path to the project root.</param>
/// <param name="Source">Source files directory.</param>
/// <param name="Snowflake">Snowflake conversion artifacts directory.</param>
/// <param name="Registry">Registry directory.</param>
/// <param name="Artifacts">Artifacts root.</param>
/// <param name="ArtifactsSourceRaw">Artifacts raw-source directory.</param>
/// <param name="ArtifactsSourceRawProcessed">Artifacts raw-source-processed directory.</param>
/// <param name="Reports">Reports directory.</param>
/// <param name="Logs">Logs directory.</param>
/// <param name="EngineOutput">Engine output directory.</param>
/// <param name="SourceEtl">Source ETL directory.</param>
/// <param name="TestConfig">Test config directory.</param>
/// <param name="SourcePowerBi">PowerBI source directory.</param>
/// <param name="ArtifactsPowerBi">PowerBI artifacts directory.</param>
public record CurrentProjectPaths(
    string ProjectRoot,
    string Source,
    string Snowflake,
    string Registry,
    string Artifacts,
    string ArtifactsSourceRaw,
    string ArtifactsSourceRawProcessed,
    string Reports,
    string Logs,
    string EngineOutput,
    string SourceEtl,
    string TestConfig,
    string SourcePowerBi,
    string ArtifactsPowerBi)
{
    /// <summary>Conversion report subdirectory path.</summary>
    public string ConversionReports { get; } = Path.Combine(ProjectRoot, ProjectPaths.ConversionReports);
}
