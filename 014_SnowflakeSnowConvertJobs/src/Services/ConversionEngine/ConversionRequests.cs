using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Converts the project's own copy of the source (<see cref="InputPath"/>) into its engine output.
/// </summary>
/// <param name="i18nEnabled">The caller's reports may be localized; it does not change the run.</param>
public sealed record CodeConversionExecutionRequest(
    SourceDialect SourceDialect,
    string InputPath,
    CurrentProjectPaths ProjectPaths,
    bool MidwayWorkflow = false,
    bool i18nEnabled = false);

/// <summary>
/// A project-less ("legacy mode") conversion from an input folder into an output folder; reports
/// and logs go under the output folder.
/// </summary>
public sealed record LegacyConversionRequest(
    SourceDialect SourceDialect,
    string InputPath,
    string OutputPath,
    IReadOnlyDictionary<string, string> AdditionalParameters);

/// <summary>
/// An Informatica PowerCenter file the ETL split left out, with the reason the engine gave.
/// </summary>
public sealed record InfPcArrangeSkipEntry(string Path, string Reason);
