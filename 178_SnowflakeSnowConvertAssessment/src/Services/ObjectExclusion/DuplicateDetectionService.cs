/*
 * Finds database objects that share a full name, ignoring case, and tags each copy with duplicate
 * metadata. DetectDuplicates groups the input, passes lone objects through unchanged, and asks
 * PickPrimary to choose one copy per shared name using CalculateScore. It returns every object,
 * with the primary and its copies re-created carrying DuplicateInfo, plus one DuplicateGroup for
 * each shared name.
 */
using System.Diagnostics;
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

public sealed class DuplicateDetectionService : IDuplicateDetectionService
{
    public (IReadOnlyList<ExcludableDatabaseObject> Objects, IReadOnlyList<DuplicateGroup> Groups) DetectDuplicates(
        IReadOnlyList<ExcludableDatabaseObject> objects)
    {
        Debug.WriteLine($"[DuplicateDetection] Processing {objects.Count} objects");

        // Empty input returns two empty lists without grouping.
        if (objects.Count is 0)
            return ([], []);

        var grouped = GroupByFullName(objects);
        var duplicateGroups = new List<DuplicateGroup>();
        var processedObjects = new List<ExcludableDatabaseObject>();

        foreach (var (fullName, duplicates) in grouped)
        {
            // Objects with a unique name keep whatever DuplicateInfo they already had; they are
            // not re-created.
            if (duplicates.Count is 1)
            {
                processedObjects.Add(duplicates[0]);
                continue;
            }

            var primary = PickPrimary(duplicates);
            // Files are listed in input order, and the same path appears twice if it contributed
            // two copies.
            var allFiles = duplicates.Select(o => o.SourceFile).ToList();

            // The record `with` expression builds a new instance, so the returned primary is not
            // the same object as the input entry.
            var primaryWithDuplicateInfo = primary with
            {
                DuplicateInfo = new DuplicateInfo
                {
                    IsPrimary = true,
                    PrimaryFile = primary.SourceFile,
                    AllFiles = allFiles
                }
            };

            processedObjects.Add(primaryWithDuplicateInfo);

            // Copies are matched to the primary by reference, so every entry other than the
            // primary itself appears in both the output and Duplicates.
            var duplicateObjects = duplicates
                .Where(o => !ReferenceEquals(o, primary))
                .Select(o => o with
                {
                    DuplicateInfo = new DuplicateInfo
                    {
                        IsPrimary = false,
                        PrimaryFile = primary.SourceFile,
                        AllFiles = allFiles
                    }
                })
                .ToList();

            processedObjects.AddRange(duplicateObjects);

            duplicateGroups.Add(new DuplicateGroup
            {
                FullName = fullName,
                Primary = primaryWithDuplicateInfo,
                Duplicates = duplicateObjects
            });
        }

        return (processedObjects, duplicateGroups);
    }

    private IReadOnlyDictionary<string, IReadOnlyList<ExcludableDatabaseObject>> GroupByFullName(
        IReadOnlyList<ExcludableDatabaseObject> objects)
    {
        if (objects.Count is 0)
            return new Dictionary<string, IReadOnlyList<ExcludableDatabaseObject>>();

        // Names that differ only in case fall into one group, keyed by the spelling of the first
        // object seen.
        var groups = objects
            .GroupBy(o => o.FullName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => (IReadOnlyList<ExcludableDatabaseObject>)g.ToList(),
                StringComparer.OrdinalIgnoreCase);

        var duplicateCount = groups.Count(g => g.Value.Count > 1);
        Debug.WriteLine($"[DuplicateDetection] Grouped into {groups.Count} unique objects, {duplicateCount} have duplicates");

        return groups;
    }

    private ExcludableDatabaseObject PickPrimary(IReadOnlyList<ExcludableDatabaseObject> duplicates)
    {
        if (duplicates == null || duplicates.Count == 0)
            throw new ArgumentException("Cannot pick primary from empty list.", nameof(duplicates));

        if (duplicates.Count == 1)
            return duplicates[0];

        // Highest score wins, and ties go to the alphabetically first source file, ignoring case;
        // for two scores of 50 from "b.sql" and "A.sql", "A.sql" is chosen.
        var scored = duplicates
            .Select(obj => new { Object = obj, Score = CalculateScore(obj) })
            .OrderByDescending(x => x.Score)
            .ThenBy(x => x.Object.SourceFile, StringComparer.OrdinalIgnoreCase)
            .ToList();

        Debug.WriteLine($"[DuplicateDetection] {duplicates[0].FullName}: Primary={scored[0].Object.SourceFile} (Score:{scored[0].Score})");

        return scored[0].Object;
    }

    private static int CalculateScore(ExcludableDatabaseObject obj)
    {
        var score = 0;

        // The 1000 bonus only outweighs the link count when an object has fewer than 100 combined
        // links, since each link adds 10.
        if (obj.Dependencies?.HasDependencies == true)
            score += 1000;

        if (obj.Dependencies != null)
            score += (obj.Dependencies.DependsOnCount + obj.Dependencies.DependedByCount) * 10;

        var lowerPath = obj.SourceFile.ToLowerInvariant();
        // A path containing both "output" and "source" still gets 100. For example, "src/a.sql"
        // scores 50 and "source/a.sql" scores 0.
        if (lowerPath.Contains("converted") || lowerPath.Contains("output"))
            score += 100;
        else if (!lowerPath.Contains("source"))
            score += 50;

        return score;
    }
}
