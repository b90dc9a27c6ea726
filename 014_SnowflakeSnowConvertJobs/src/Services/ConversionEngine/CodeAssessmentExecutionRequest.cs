using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Typed request for running the SnowConvert code conversion engine on a
/// specific project.
/// </summary>
/// <param name="SourceDialect">Source dialect of the project (drives conversion engine selection).</param>
/// <param name="AssessmentInputPath">Absolute path to the assessment input directory.</param>
/// <param name="ProjectPaths">The current project's storage layout.</param>
/// <param name="SourceId">Optional source id, used to scope the run to one source within a multi-source project.</param>
/// <param name="CodeConversionOnly">If true, skip registry validation and only run code conversion.</param>
/// <param name="MidwayWorkflow">If true, stage output into the midway Assistance/ tree instead of the final tree.</param>
/// <param name="AdditionalParameters">Free-form pass-through parameters for engine-specific switches.</param>
/// <param name="Progress">Optional progress reporter for percentage and action updates.</param>
/// <param name="RegistryValidationIsFatal">
/// If true, a registry-validation failure aborts the run and returns a failed
/// result before any conversion work happens. Defaults to false (validation is
/// best-effort).
/// </param>
public sealed record CodeAssessmentExecutionRequest(
    SourceDialect SourceDialect,
    string AssessmentInputPath,
    CurrentProjectPaths ProjectPaths,
    string? SourceId = null,
    bool CodeConversionOnly = false,
    bool MidwayWorkflow = false,
    IReadOnlyDictionary<string, string>? AdditionalParameters = null,
    IProgress<EngineProgressUpdate>? Progress = null,
    bool RegistryValidationIsFatal = false);

/// <summary>
/// Progress update emitted by the conversion engine. Percentage is the
/// completion value and CurrentAction is a short, user-facing label of what
/// the engine is doing.
/// </summary>
public sealed record EngineProgressUpdate(double Percentage, string CurrentAction);
