using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Planning;

/// <summary>
/// Lays pending units out in waves of at most <c>waveSize</c>.
///
/// A container is excluded from the dependency graph before grouping: it joins none of
/// the units it owns into one group and lands in a group of its own, which is packed like
/// any other part.
/// </summary>
internal static class PendingWavePacker
{
    public static IReadOnlyList<IReadOnlyList<string>> Pack(
        CurGraph graph,
        IReadOnlyCollection<string> pendingIds,
        int waveSize)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(pendingIds);
        // A wave size below 1 could never hold a part, so it is rejected up front.
        ArgumentOutOfRangeException.ThrowIfLessThan(waveSize, 1);

        // A group larger than waveSize is first split into wave-sized parts. The parts are
        // then packed largest first, each into the first wave that still has room, so a
        // shortfall left by one part can be backfilled by a later one.
        var parts = Groups(graph, pendingIds)
            .SelectMany(group => Split(graph, group, waveSize).Select((part, index) => (part, group[0], index)))
            .OrderByDescending(part => part.part.Count)
            .ThenBy(part => part.Item2, System.StringComparer.Ordinal)
            .ThenBy(part => part.index);

        var waves = new List<List<string>>();

        foreach (var (part, _, _) in parts)
        {
            // First fit: the earliest wave with room wins, which keeps the wave count low for the
            // largest-first order.
            var wave = waves.FirstOrDefault(candidate => candidate.Count + part.Count <= waveSize);

            if (wave is null)
            {
                wave = [];
                waves.Add(wave);
            }

            wave.AddRange(part);
        }

        // Units inside each wave are sorted by code ID so the output does not depend on packing
        // order.
        return waves.Select(wave => (IReadOnlyList<string>)wave.Order(System.StringComparer.Ordinal).ToList()).ToList();
    }

    /// <summary>Connected components of the dependency graph restricted to pending units, deterministic by code ID.</summary>
    private static List<List<string>> Groups(CurGraph graph, IReadOnlyCollection<string> pendingIds)
    {
        var pending = new HashSet<string>(pendingIds, System.StringComparer.Ordinal);
        var visited = new HashSet<string>(System.StringComparer.Ordinal);
        var groups = new List<List<string>>();

        // Starting from sorted IDs makes group membership and group order deterministic.
        foreach (var start in pending.Order(System.StringComparer.Ordinal))
        {
            // A unit already reached from an earlier start belongs to that group.
            if (!visited.Add(start))
            {
                continue;
            }

            var group = new List<string>();
            var queue = new Queue<string>([start]);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                group.Add(current);

                // Neighbours outside the pending set are skipped, so a group never pulls in placed
                // or unselected units.
                foreach (var related in Related(graph, current).Where(pending.Contains))
                {
                    if (visited.Add(related))
                    {
                        queue.Enqueue(related);
                    }
                }
            }

            // Sorting puts the smallest code ID first, which Pack uses as the group key.
            groups.Add(group.Order(System.StringComparer.Ordinal).ToList());
        }

        return groups;
    }

    /// <summary>
    /// The units a pending unit depends on or is required by, excluding containers.
    /// A container has no related units, so walking the graph never fuses the units
    /// it owns into one group.
    /// </summary>
    private static IEnumerable<string> Related(CurGraph graph, string id) =>
        IsContainer(graph, id)
            ? []
            : graph.DependsOn(id).Concat(graph.RequiredBy(id)).Where(other => !IsContainer(graph, other));

    /// <summary>
    /// An ID missing from the graph counts as not a container.
    /// </summary>
    private static bool IsContainer(CurGraph graph, string id) =>
        graph.TryGetUnit(id, out var unit) && WaveUnitFacts.IsContainer(unit);

    /// <summary>
    /// A group that fits is returned as-is. A larger group is ordered by rank and cut
    /// into chunks of <c>waveSize</c>.
    ///
    /// Ties within a rank fall back to the display name rather than the code ID.
    /// </summary>
    private static IEnumerable<List<string>> Split(CurGraph graph, List<string> group, int waveSize)
    {
        if (group.Count <= waveSize)
        {
            return [group];
        }

        // Only units of the group are ranked, so the lookup below has a rank for every ID.
        var ranks = WaveRanker.Rank(graph, group);

        return group
            .OrderBy(id => ranks[id])
            .ThenBy(id => WaveUnitFacts.DisplayName(graph.Units[id]), System.StringComparer.OrdinalIgnoreCase)
            .ThenBy(id => id, System.StringComparer.Ordinal)
            .Chunk(waveSize)
            .Select(chunk => chunk.ToList());
    }
}
