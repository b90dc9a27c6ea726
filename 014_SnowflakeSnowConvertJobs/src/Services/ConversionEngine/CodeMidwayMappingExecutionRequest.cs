using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Typed request for running the SnowConvert midway mapping (/midwaymapping) flow.
/// Midway mapping analyzes the input source and produces a mapping file used by
/// subsequent midway conversion and resync steps.
/// </summary>
/// <param name="SourceDialect">Source dialect of the project (drives conversion engine selection).</param>
/// <param name="InputPath">Path to the original input code directory (Input/).</param>
/// <param name="ProjectPaths">The current project's storage layout.</param>
/// <param name="MappingOutputPath">Absolute path where the mapping file should be written.</param>
public sealed record CodeMidwayMappingExecutionRequest(
    SourceDialect SourceDialect,
    string InputPath,
    CurrentProjectPaths ProjectPaths,
    string MappingOutputPath);
