using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Typed request for running the SnowConvert midway resync (/midwayresync) flow.
/// Midway resync reruns conversion using a previously produced mapping file.
/// </summary>
/// <param name="SourceDialect">Source dialect of the project (drives conversion engine selection).</param>
/// <param name="InputPath">Path to the original input code directory (Input/).</param>
/// <param name="ProjectPaths">The current project's storage layout.</param>
/// <param name="MappingFilePath">Absolute path to the mapping file produced by a prior midwaymapping run.</param>
public sealed record CodeMidwayResyncExecutionRequest(
    SourceDialect SourceDialect,
    string InputPath,
    CurrentProjectPaths ProjectPaths,
    string MappingFilePath);
