/*
 * Walks the dependencies of the included nodes and keeps only those flagged as missing. For each
 * id it tallies how often it is referenced and under which relation types, and it also keeps
 * totals per relation type. Names are looked up in the full code unit list rather than only among
 * the included nodes. The result is ordered by reference count.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Aggregates the missing entries of a filtered graph: every included node's
/// dependencies marked <c>isMissing = true</c>, deduplicated by id ordinally with a
/// count of how many included nodes require each, and a canonical name taken from
/// a full code unit with a matching id (the missing entries themselves carry none).
/// </summary>
internal static class MissingCodeUnitsBuilder
{
    private sealed class Stats
    {
        /// <summary>
        /// Counts every missing dependency entry naming this id, so a node that lists the id twice
        /// adds two.
        /// </summary>
        public int Count;

        /// <summary>
        /// Sorted ordinally so relation keys come out in a stable order in the artifact.
        /// </summary>
        public SortedDictionary<string, int> Relations { get; } = new(StringComparer.Ordinal);
    }

    public static WavesMissingCodeUnits Build(
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, CodeUnit> includedNodes)
    {
        var stats = new Dictionary<string, Stats>(StringComparer.Ordinal);
        var totalRelations = new SortedDictionary<string, int>(StringComparer.Ordinal);

        foreach (var node in includedNodes.Values)
        {
            var dependencies = node.Dependencies?.DependsOn;
            if (dependencies == null)
            {
                continue;
            }

            foreach (var dependency in dependencies)
            {
                // IsMissing is nullable, so null counts as not missing, and entries without an id
                // are dropped.
                if (dependency.IsMissing != true || string.IsNullOrEmpty(dependency.Id))
                {
                    continue;
                }

                if (!stats.TryGetValue(dependency.Id, out var entry))
                {
                    entry = new Stats();
                    stats[dependency.Id] = entry;
                }

                entry.Count++;
                // A reference with no relation types is tallied under an empty-string key so it
                // still shows in the relation counts. One with two types adds one to each, so
                // relation totals can exceed the reference count.
                var relationTypes = dependency.RelationTypes is { Count: > 0 }
                    ? dependency.RelationTypes
                    : [""];
                foreach (var relation in relationTypes)
                {
                    entry.Relations[relation] = entry.Relations.GetValueOrDefault(relation) + 1;
                    totalRelations[relation] = totalRelations.GetValueOrDefault(relation) + 1;
                }
            }
        }

        // If a unit has no source canonical name, its id is used instead, and ToDictionary would
        // throw if two units shared an id.
        var canonicalBySoruceIdentifer = codeUnits
            .Where(cu => cu.Id != null && stats.ContainsKey(cu.Id))
            .ToDictionary(
                cu => cu.Id!,
                cu => cu.Source?.CanonicalName ?? cu.Id!,
                StringComparer.Ordinal);

        // For example, ids A and B each referenced three times and C referenced once give
        // TotalCount 3 and TotalReferences 7, ordered A, B, C, with ties broken by ordinal id.
        return new WavesMissingCodeUnits
        {
            TotalCount = stats.Count,
            TotalReferences = stats.Values.Sum(s => s.Count),
            RelationTypes = totalRelations,
            CodeUnits = stats
                .Select(kvp => new WaveMissingCodeUnit
                {
                    Id = kvp.Key,
                    CanonicalName = canonicalBySoruceIdentifer.GetValueOrDefault(kvp.Key, kvp.Key),
                    RequiredByCount = kvp.Value.Count,
                    RelationTypes = kvp.Value.Relations,
                })
                .OrderByDescending(x => x.RequiredByCount)
                .ThenBy(x => x.Id, StringComparer.Ordinal)
                .ToList(),
        };
    }
}
