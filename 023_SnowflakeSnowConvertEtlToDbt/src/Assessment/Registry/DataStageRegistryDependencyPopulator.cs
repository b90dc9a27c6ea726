/*
 * Merges two dependency sources per code unit and writes them in a single batch. Job and container
 * calls come from DataStageJobDependencyBuilder and generic reference dependencies from
 * EtlRootDependencyBuilder. Each list starts with the call dependencies, and generic ones are
 * appended unless their id is already there. Every resulting list is stored as the unit's
 * "dependencies" property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Populates DataStage FILE-entry dependencies from the called jobs and shared containers, merged
    /// with the dependencies produced by the shared <see cref="EtlRootDependencyBuilder"/>.
    /// </summary>
    public static class DataStageRegistryDependencyPopulator
    {
        public static void Populate(RegistryOperations ops, IReadOnlyDictionary<string, DataStageJobMetadata> jobs,
            IReadOnlyList<(string RelativeFilePath, CodeUnit CodeUnit)> jobUnits, IObjectReferenceCalculator referenceCalculator)
        {
            var registry = ops.Registry;
            // Without a registry or units there is nothing to resolve or write.
            if (registry == null || jobUnits.Count == 0)
            {
                return;
            }

            // Units without an id are left out, so their jobs neither receive dependencies nor
            // resolve as callees. Paths match ignoring case.
            var unitIdByPath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (relativePath, codeUnit) in jobUnits)
            {
                if (!string.IsNullOrEmpty(codeUnit.Id))
                {
                    unitIdByPath[relativePath] = codeUnit.Id;
                }
            }

            var mergedByPath = EtlRootDependencyBuilder.Build(jobUnits.Select(entry => entry.CodeUnit).ToList(), referenceCalculator.GetAllReferences(false), ops.FindExistingTolerant, ops.NameComparer);
            var dataStageByPath = new Dictionary<string, List<Dependency>>(StringComparer.Ordinal);
            foreach (var entry in DataStageJobDependencyBuilder.Build(jobs, unitIdByPath))
            {
                // Copied into a new list so AppendDistinct can grow it.
                dataStageByPath[entry.FileId] = new List<Dependency>(entry.Dependencies);
            }

            foreach (var (codeUnit, deps) in mergedByPath)
            {
                if (string.IsNullOrEmpty(codeUnit.Id))
                {
                    continue;
                }
                // A unit with only generic dependencies gets a fresh list here.
                if (!dataStageByPath.TryGetValue(codeUnit.Id, out var target))
                {
                    target = new List<Dependency>();
                    dataStageByPath[codeUnit.Id] = target;
                }
                AppendDistinct(target, deps);
            }

            // No batch write when neither source produced anything.
            if (dataStageByPath.Count == 0)
            {
                return;
            }

            var updates = new List<(string Id, IDictionary<string, object> Props)>(dataStageByPath.Count);
            foreach (var (id, deps) in dataStageByPath)
            {
                updates.Add((id, new Dictionary<string, object>
                {
                    ["dependencies"] = new Dependencies { DependsOn = deps }
                }));
            }

            registry.UpdateBatch(updates, RegistryWriteOptions.NoChecksumOptions);
        }

        private static void AppendDistinct(List<Dependency> target, IReadOnlyList<Dependency> additions)
        {
            foreach (var addition in additions)
            {
                // Dependencies with a null id, the missing ones, are always added; others only
                // when the id is absent. Target {A} with additions {A, B, B, null} becomes {A, B,
                // null}, since the first B is already in target when the second is checked.
                if (addition.Id == null || !target.Any(existing => existing.Id == addition.Id))
                {
                    target.Add(addition);
                }
            }
        }
    }
}
