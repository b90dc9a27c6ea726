/*
 * Bundles the project name, parent folder, job-name lookups and a model-name registry used while
 * one DataStage job is translated. The maps and the registry are stored as passed, not copied.
 */
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Carries the DataStage project/job context needed to keep model bases unique
/// while one source DataStage job is translated as its own DBT job.
/// </summary>
public sealed class DataStageConsolidationScope
{
    private readonly IReadOnlyDictionary<DsxJob, string> jobNames;
    private readonly IReadOnlyDictionary<string, string> jobNamesBySourceName;

    public DataStageConsolidationScope(
        string projectName,
        IReadOnlyDictionary<DsxJob, string> jobNames,
        IReadOnlyDictionary<string, string> jobNamesBySourceName,
        DataStageConsolidatedModelNameRegistry modelNames,
        string projectParentFolder = "")
    {
        ProjectName = projectName;
        ProjectParentFolder = projectParentFolder;
        this.jobNames = jobNames;
        this.jobNamesBySourceName = jobNamesBySourceName;
        ModelNames = modelNames;
    }

    public string ProjectName { get; }

    public string ProjectParentFolder { get; }

    public DataStageConsolidatedModelNameRegistry ModelNames { get; }

    /// <summary>
    /// Throws KeyNotFoundException when the job is not in the map.
    /// </summary>
    public string GetJobName(DsxJob job) => jobNames[job];

    /// <summary>
    /// An unmapped source name is returned unchanged, so "LoadX" with no entry resolves to "LoadX".
    /// </summary>
    public string ResolveJobName(string sourceJobName) =>
        jobNamesBySourceName.TryGetValue(sourceJobName, out var resolvedName)
            ? resolvedName
            : sourceJobName;
}
