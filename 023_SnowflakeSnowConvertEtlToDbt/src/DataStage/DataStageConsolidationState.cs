/*
 * Allocates unique per-job folder names and shares one model-name registry among all jobs of the
 * same project within a run. Allocate keys a project by its project id or, when the id is
 * "NO_PROJECT", by the source identity. Under a lock, it creates or reuses that project's state
 * and then reserves a name for each job in input order. Names are compared case-insensitively and
 * take numeric suffixes on collision, so the same jobs given in the same order get the same names.
 * The returned scope carries the job folder map, a first-wins cache map by identity, the shared
 * model registry and the parent folder.
 */
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Owns deterministic allocation for one assessment/migration conversion run.
/// </summary>
public sealed class DataStageConsolidationState
{
    private readonly object syncRoot = new();
    /// <summary>
    /// Keys carry a "project:" or "file:" prefix so a project id can never collide with a file
    /// identity; the ignore-case comparer makes "Sales" and "SALES" share one state for the
    /// lifetime of this object.
    /// </summary>
    private readonly Dictionary<string, ProjectState> projects = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Reserves case-insensitive cache, dbt model, and project-folder names in input order.
    /// </summary>
    public DataStageConsolidationScope Allocate(
        string projectId,
        string fallbackProjectName,
        string sourceIdentity,
        IEnumerable<(DsxJob Job, string SourceIdentity)> jobs,
        string sourceRelativeDirectory = null)
    {
        // Inputs without a real project id are grouped per source file instead, and such groups
        // always get an empty parent folder.
        var useProjectIdentity = !string.Equals(projectId, "NO_PROJECT", StringComparison.Ordinal);
        var effectiveProjectName = fallbackProjectName;
        var projectKey = "file:" + sourceIdentity;
        if (useProjectIdentity)
        {
            effectiveProjectName = projectId;
            projectKey = "project:" + projectId;
        }

        // Holding the lock across lookup-or-create and every name reservation keeps concurrent
        // callers from claiming the same name or creating the same project twice.
        lock (syncRoot)
        {
            if (!projects.TryGetValue(projectKey, out var project))
            {
                // The parent folder is fixed when the project is first seen; later calls for that
                // project with a different directory keep the first value.
                var parentFolder = useProjectIdentity
                    ? GetProjectParentFolder(sourceRelativeDirectory, effectiveProjectName)
                    : string.Empty;
                project = new ProjectState(parentFolder);
                projects.Add(projectKey, project);
            }
            var folderNames = new Dictionary<DsxJob, string>();
            var cacheNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (job, jobIdentity) in jobs)
            {
                var folderName = AllocateUniqueName(jobIdentity, project.UsedJobNames);
                folderNames.Add(job, folderName);
                // TryAdd keeps the first name per identity: two jobs with identity "Load" get
                // folders "Load" and "Load_2", but the cache maps "Load" only to "Load".
                cacheNames.TryAdd(jobIdentity, folderName);
            }

            return new DataStageConsolidationScope(
                effectiveProjectName,
                folderNames,
                cacheNames,
                project.ModelNames,
                project.ParentFolder);
        }
    }

    /// <summary>
    /// Returns the segments before the last one that equals the project name, raw or sanitized,
    /// ignoring case; for segments a, MyProj, b the result combines just a. No match (-1), a match
    /// in the first segment (0), or any ".." before the match gives an empty folder.
    /// </summary>
    private static string GetProjectParentFolder(string sourceRelativeDirectory, string projectName)
    {
        var projectFolderName = FileNameSanitizer.Sanitize(projectName, true);
        var segments = RegistryPath.Combine(sourceRelativeDirectory).Split('/');
        var projectIndex = Array.FindLastIndex(
            segments,
            segment => string.Equals(segment, projectName, StringComparison.OrdinalIgnoreCase) ||
                       string.Equals(segment, projectFolderName, StringComparison.OrdinalIgnoreCase));
        if (projectIndex <= 0 || segments[..projectIndex].Contains(".."))
        {
            return string.Empty;
        }

        return RegistryPath.Combine(segments[..projectIndex]);
    }

    /// <summary>
    /// HashSet.Add both tests and reserves in one step; the bare candidate counts as 1, so suffixes
    /// start at 2: "Job", then "Job_2", "Job_3", and so on.
    /// </summary>
    private static string AllocateUniqueName(string candidate, ISet<string> usedNames)
    {
        var sequence = 1;
        var allocated = candidate;
        while (!usedNames.Add(allocated))
        {
            sequence++;
            allocated = $"{candidate}_{sequence}";
        }

        return allocated;
    }

    private sealed class ProjectState
    {
        public ProjectState(string parentFolder)
        {
            ParentFolder = parentFolder;
            UsedJobNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            ModelNames = new DataStageConsolidatedModelNameRegistry();
        }

        public string ParentFolder { get; }
        public ISet<string> UsedJobNames { get; }
        public DataStageConsolidatedModelNameRegistry ModelNames { get; }
    }
}
