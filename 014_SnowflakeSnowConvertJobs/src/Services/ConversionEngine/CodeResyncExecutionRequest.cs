using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Typed request for running the SnowConvert code resync (/resync) flow.
/// Resync reruns code conversion while preserving user code modifications
/// recorded from a prior run.
/// </summary>
/// <param name="SourceDialect">Source dialect of the project (drives conversion engine selection).</param>
/// <param name="InputPath">Path to the original input code directory (Input/).</param>
/// <param name="ProjectPaths">The current project's storage layout.</param>
/// <param name="ResyncChangesPath">Optional absolute path to a resync changes directory.</param>
public sealed record CodeResyncExecutionRequest(
    SourceDialect SourceDialect,
    string InputPath,
    CurrentProjectPaths ProjectPaths,
    string? ResyncChangesPath = null);
