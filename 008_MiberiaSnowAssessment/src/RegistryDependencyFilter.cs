/*
 * Filters and merges registry Dependency entries. OmitWithoutId lazily drops entries with a null
 * Id. MergeById collapses entries that share an Id into one entry at the first one's position,
 * using Merge for each later duplicate.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

internal static class RegistryDependencyFilter
{
    internal static IEnumerable<Dependency> OmitWithoutId(IEnumerable<Dependency> dependencies)
    {
        return dependencies.Where(dependency => dependency.Id is not null);
    }

    internal static List<Dependency> MergeById(IEnumerable<Dependency> dependencies)
    {
        var mergedDependencies = new List<Dependency>();
        // Maps each Id to its slot in the output list, so a later duplicate replaces the earlier
        // entry in place and first-seen order is kept.
        var dependencyIndexesById = new Dictionary<string, int>(StringComparer.Ordinal);

        foreach (var dependency in dependencies)
        {
            if (dependency.Id is null)
            {
                // Entries without an Id are never merged; each one is kept in order.
                mergedDependencies.Add(dependency);
                continue;
            }

            if (dependencyIndexesById.TryGetValue(dependency.Id, out var existingIndex))
            {
                mergedDependencies[existingIndex] = Merge(mergedDependencies[existingIndex], dependency);
                continue;
            }

            dependencyIndexesById[dependency.Id] = mergedDependencies.Count;
            mergedDependencies.Add(dependency);
        }

        return mergedDependencies;
    }

    private static Dependency Merge(Dependency first, Dependency second)
    {
        List<string>? relationTypes = null;
        // RelationTypes stays null only when both inputs are null. For example, ["a","b"] and null
        // gives ["a","b"], and ["a"] and ["a","c"] gives ["a","c"] after ordinal de-duplication.
        if (first.RelationTypes is not null || second.RelationTypes is not null)
        {
            relationTypes = (first.RelationTypes ?? [])
                .Concat(second.RelationTypes ?? [])
                .Distinct(StringComparer.Ordinal)
                .ToList();
        }

        // The merged entry is missing only when both inputs say true; a null IsMissing counts as
        // not missing.
        return new Dependency
        {
            Id = first.Id,
            IsMissing = first.IsMissing == true && second.IsMissing == true,
            RelationTypes = relationTypes,
        };
    }
}
