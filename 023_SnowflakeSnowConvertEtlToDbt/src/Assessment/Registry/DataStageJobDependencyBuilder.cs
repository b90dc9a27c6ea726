/*
 * Turns each job's calls to other jobs and to shared containers into registry dependencies,
 * grouped under the calling job's registry id. Build first makes two lookup indexes, one over
 * ordinary jobs and one over shared containers, keyed by project and name. It then walks every job
 * and resolves each callee against the index matching the relation. A callee with no match still
 * yields a dependency, with a null id and flagged missing. Jobs with no calls, no registry id or
 * no resulting dependency produce no entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Resolves each job's called jobs and shared containers into registry <see cref="Dependency"/>
    /// entries, grouped by the calling job's FILE id.
    /// </summary>
    public static class DataStageJobDependencyBuilder
    {
        public const string ExecuteJobRelation = "EXECUTE-JOB";
        public const string UseContainerRelation = "USE-CONTAINER";

        public static IReadOnlyList<(string FileId, IReadOnlyList<Dependency> Dependencies)> Build(
            IReadOnlyDictionary<string, DataStageJobMetadata> jobs,
            IReadOnlyDictionary<string, string> unitIdByPath)
        {
            // Separate indexes make EXECUTE-JOB resolve only against ordinary jobs and
            // USE-CONTAINER only against shared containers, even when a job and a container share
            // a name.
            var jobIdByName = BuildIdIndex(jobs, unitIdByPath, isContainer: false);
            var containerIdByName = BuildIdIndex(jobs, unitIdByPath, isContainer: true);
            var entries = new List<(string, IReadOnlyList<Dependency>)>();

            foreach (var job in jobs.Values)
            {
                if (job.CalledJobs.Count == 0 && job.CalledContainers.Count == 0)
                {
                    continue;
                }
                // A caller without a registry id has no entry to attach dependencies to, so it is
                // skipped.
                if (!unitIdByPath.TryGetValue(job.RelativeFilePath, out var fileId) || string.IsNullOrEmpty(fileId))
                {
                    continue;
                }

                var deps = new List<Dependency>(job.CalledJobs.Count + job.CalledContainers.Count);
                // Job calls recorded on a shared container are ignored; only its container uses
                // count.
                if (job.Kind != DataStageJobKind.SharedContainer)
                {
                    deps.AddRange(job.CalledJobs.Select(calledJob => ToDependency(jobIdByName, job.ProjectId, calledJob, ExecuteJobRelation)));
                }
                deps.AddRange(job.CalledContainers.Select(container => ToDependency(containerIdByName, job.ProjectId, container, UseContainerRelation)));
                // The list is only empty for a shared container whose sole calls were jobs.
                if (deps.Count == 0)
                {
                    continue;
                }
                entries.Add((fileId, deps));
            }

            return entries;
        }

        private static Dependency ToDependency(Dictionary<string, string> idByName, string projectId, string calleeName, string relationType)
        {
            // On a miss calleeId stays null, which marks the dependency missing. Project "P1"
            // calling "Load" looks up "P1.Load", ignoring case.
            idByName.TryGetValue(NameKey(projectId, calleeName), out var calleeId);
            return new Dependency
            {
                Id = calleeId,
                IsMissing = string.IsNullOrEmpty(calleeId),
                RelationTypes = new List<string>(1) { relationType },
            };
        }

        private static Dictionary<string, string> BuildIdIndex(
            IReadOnlyDictionary<string, DataStageJobMetadata> jobs,
            IReadOnlyDictionary<string, string> unitIdByPath,
            bool isContainer)
        {
            var index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Ordering by path before TryAdd makes the first path win when two jobs share a key,
            // independent of dictionary enumeration order.
            foreach (var job in jobs.Values.Where(job => (job.Kind == DataStageJobKind.SharedContainer) == isContainer).OrderBy(job => job.RelativeFilePath, StringComparer.OrdinalIgnoreCase))
            {
                if (!unitIdByPath.TryGetValue(job.RelativeFilePath, out var fileId) || string.IsNullOrEmpty(fileId))
                {
                    continue;
                }
                index.TryAdd(NameKey(job.ProjectId, job.JobName), fileId);
                // Both the display name and the identifier map to the same id, so a caller may
                // refer to the callee by either.
                index.TryAdd(NameKey(job.ProjectId, job.JobIdentifier), fileId);
            }
            return index;
        }

        private static string NameKey(string projectId, string name) => projectId + "." + name;
    }
}
