using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Describes a DataStage source job (or job-container) available in the project - what it is named,
/// where its source lives and which stages it contains.
/// </summary>
/// <param name="ProjectId">Project (ProjectInfo) the job belongs to.</param>
/// <param name="JobName">Name of the job as defined in its MetaBag.</param>
/// <param name="JobIdentifier">Unique job identifier (JobInfo / UuidDsJob), when available.</param>
/// <param name="Kind">Whether the top node is a regular job or a job container.</param>
/// <param name="RelativeFilePath">Source file path relative to the project root.</param>
/// <param name="Stages">The stages found in the job.</param>
public sealed record DataStageJobMetadata(
    string ProjectId,
    string JobName,
    string JobIdentifier,
    DataStageJobKind Kind,
    string RelativeFilePath,
    System.Collections.Generic.IReadOnlyList<DataStageCodeUnitPart> Stages,
    /// <summary>
    /// Names of the DataStage jobs that this job invokes at runtime. Populated only for
    /// job containers (where this is the set of contained jobs); empty otherwise.
    /// </summary>
    System.Collections.Generic.IReadOnlyList<string> CalledJobs)
{
    /// <summary>
    /// Defaults to an empty array so callers can enumerate it without a null check when the
    /// initializer omits it. Unlike CalledJobs it is not a positional parameter, so records built
    /// without it keep the empty default.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<string> CalledContainers { get; init; } = System.Array.Empty<string>();

    /// <summary>
    /// Qualified name used to refer to this job, e.g. <c>ProjectInfo4.pt_6_load</c>.
    /// </summary>
    public string SourceName => ProjectId + "." + JobName;
}
