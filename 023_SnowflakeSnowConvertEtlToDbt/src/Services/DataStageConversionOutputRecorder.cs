/*
 * Records the conversion result of one DataStage job with the output tracker. The job is looked up
 * by relative path in the code unit inventory, and nothing is recorded if it is not there. Issues
 * keyed by element id are split between the job's stages and the job itself, then collapsed into
 * code, severity and count entries. The three public entry points share that flow and differ only
 * in target format, target path and how each stage's record is built.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IDataStageConversionOutputRecorder))]
public class DataStageConversionOutputRecorder : IDataStageConversionOutputRecorder
{
    private readonly IDataStageCodeUnitInventory _inventory;
    private readonly IDataStageJobOutputTracker _outputTracker;
    private readonly IEwiInformationService _ewiInformationService;

    [ImportingConstructor]
    public DataStageConversionOutputRecorder(
        IDataStageCodeUnitInventory inventory,
        IDataStageJobOutputTracker outputTracker,
        IEwiInformationService ewiInformationService)
    {
        _inventory = inventory;
        _outputTracker = outputTracker;
        _ewiInformationService = ewiInformationService;
    }

    /// <summary>
    /// Every stage of a sequence job gets a Task record pointing at the task graph file, even when
    /// it has no issues.
    /// </summary>
    public void RecordSequenceJob(
        string relativeFilePath,
        string taskGraphFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement)
    {
        RecordJob(
            relativeFilePath,
            issuesByElement,
            TargetFormat.Task,
            taskGraphFilePath,
            (_, issues) => new DataStageStageConversionRecord(
                TargetFormat.Task, taskGraphFilePath, "task", issues, null));
    }

    /// <summary>
    /// Stages with a model name get a Dataflow record. Other stages are kept only when they carry
    /// issues.
    /// </summary>
    public void RecordParallelJob(
        string relativeFilePath,
        string projectFolderPath,
        IReadOnlyDictionary<string, string> modelNamesByStageId,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement)
    {
        // Stage records get the normalized folder with a trailing slash, while the job record
        // below keeps projectFolderPath as passed.
        var projectFolderTarget = EnsureTrailingSeparator(projectFolderPath);

        RecordJob(
            relativeFilePath,
            issuesByElement,
            TargetFormat.Dataflow,
            projectFolderPath,
            (stage, issues) =>
                modelNamesByStageId.TryGetValue(stage.StageId, out var modelName)
                    ? new DataStageStageConversionRecord(
                        TargetFormat.Dataflow, projectFolderTarget, null, issues, modelName)
                    : IssuesOnlyStageRecord(stage, issues));
    }

    /// <summary>
    /// Procedure stages are recorded only when they carry issues.
    /// </summary>
    public void RecordParallelJobProcedure(
        string relativeFilePath,
        string procedureFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement)
    {
        RecordJob(
            relativeFilePath,
            issuesByElement,
            TargetFormat.Task,
            procedureFilePath,
            IssuesOnlyStageRecord);
    }

    /// <summary>
    /// Returning null makes RecordJob leave the stage out of the job's stage map.
    /// </summary>
    private static DataStageStageConversionRecord? IssuesOnlyStageRecord(
        DataStageCodeUnitPart stage, List<DataStageIssue> issues) =>
        issues.Count == 0
            ? null
            : new DataStageStageConversionRecord(
                null, string.Empty, null, issues, null);

    private void RecordJob(
        string relativeFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement,
        TargetFormat jobFormat,
        string targetPath,
        Func<DataStageCodeUnitPart, List<DataStageIssue>, DataStageStageConversionRecord?> stageRecordFactory)
    {
        if (!_inventory.GetAllJobs().TryGetValue(relativeFilePath, out var job))
        {
            return;
        }

        // byStage holds issues whose element id ends in a known stage id. jobLevel holds all other
        // issues.
        var (byStage, jobLevelIssues) = SplitByStage(job, issuesByElement);

        var stageRecords = new Dictionary<string, DataStageStageConversionRecord>(StringComparer.Ordinal);
        foreach (var stage in job.Stages)
        {
            // A stage with no issues leaves rawStageIssues null, which ToIssues turns into an
            // empty list.
            byStage.TryGetValue(stage.StageId, out var rawStageIssues);
            var record = stageRecordFactory(stage, ToIssues(rawStageIssues));
            if (record is not null)
            {
                // Keyed by stage id, so a repeated stage id keeps only the last record.
                stageRecords[stage.StageId] = record;
            }
        }

        var jobRecord = new DataStageJobConversionRecord(
            jobFormat, targetPath, ToIssues(jobLevelIssues), stageRecords);
        _outputTracker.RecordJob(relativeFilePath, jobRecord);
    }

    private static string EnsureTrailingSeparator(string folderPath)
    {
        var normalized = RegistryPath.Normalize(folderPath);
        // For example, "models/proj" becomes "models/proj/", while "models/proj/" is returned
        // unchanged.
        return normalized.EndsWith('/') ? normalized : normalized + "/";
    }

    private static (
        Dictionary<string, List<(IssueName, object[])>> byStage,
        List<(IssueName, object[])> jobLevel) SplitByStage(
            DataStageJobMetadata job,
            IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement)
    {
        var knownStageIds = job.Stages.Select(stage => stage.StageId).ToHashSet(StringComparer.Ordinal);
        var byStage = new Dictionary<string, List<(IssueName, object[])>>(StringComparer.Ordinal);
        var jobLevel = new List<(IssueName, object[])>();

        foreach (var (elementId, issues) in issuesByElement)
        {
            // Takes the text after the last dot, so "Job1.Xfm_3" gives "Xfm_3". An id with no dot
            // gives LastIndexOf of -1, so the whole id is used.
            var name = elementId[(elementId.LastIndexOf('.') + 1)..];
            if (!knownStageIds.Contains(name))
            {
                // Element ids that name no stage of this job, such as the job's own element, count
                // as job-level issues.
                jobLevel.AddRange(issues);
                continue;
            }

            // Different element ids that end in the same stage id share one list.
            if (!byStage.TryGetValue(name, out var list))
            {
                list = new List<(IssueName, object[])>();
                byStage[name] = list;
            }

            list.AddRange(issues);
        }

        return (byStage, jobLevel);
    }

    private List<DataStageIssue> ToIssues(IEnumerable<(IssueName Name, object[] Args)>? raw)
    {
        if (raw is null)
        {
            return new List<DataStageIssue>();
        }

        // Issues are grouped by EWI code, and names whose code is null or empty are dropped.
        // Severity comes from the first name in each group. For example, two issues whose names
        // share code X, plus one issue with no code, give one entry: X with count 2.
        return raw
            .GroupBy(issue => _ewiInformationService.GetCode(issue.Name))
            .Where(group => !string.IsNullOrEmpty(group.Key))
            .Select(group => new DataStageIssue(
                group.Key!,
                _ewiInformationService.GetSeverity(group.First().Name),
                group.Count()))
            .ToList();
    }
}
