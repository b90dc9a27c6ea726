/*
 * Builds ordered deployment waves from a dependency graph. Each seed request, in order, becomes
 * one wave made of its slice's workload objects that no earlier wave has claimed. All waves share
 * the placement map, which records each object's wave and rank. Objects no seed claims are sorted,
 * grouped by the pending packer, and appended as pending waves. Wave ranks a wave's objects,
 * records their placement, and groups them into rank stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Planning;
using Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Planning;

/// <summary>
/// Lays the requested seeds out as waves, in request order: each wave holds the objects its
/// slice reaches that no earlier wave placed, ranked by dependency depth. The deployable objects
/// no seed reaches are packed into pending waves of at most the pending wave size.
/// </summary>
internal static class WavePlanner
{
    public static WavePlannerResult Plan(CurGraph graph, IReadOnlyList<WaveSeedRequest> seeds, int pendingWaveSize)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(seeds);
        // Zero or a negative size throws before any wave is built.
        ArgumentOutOfRangeException.ThrowIfLessThan(pendingWaveSize, 1);

        var waves = new List<PlannedWave>();
        // Written only by Wave. An id present here is excluded from every later wave, so the
        // earlier request wins any overlap; ids differing only in case are distinct.
        var placement = new Dictionary<string, (int WaveId, int Rank)>(StringComparer.Ordinal);

        foreach (var request in seeds)
        {
            // A slice already on the request is used as is; otherwise one is built from the seed
            // ids.
            var slice = request.Slice ?? WaveSliceBuilder.Build(graph, request.SeedIds);
            var objects = slice.MemberIds.Where(id => IsObject(graph, id)).ToList();
            // Example: a slice with 5 objects, 2 already placed, gives 3 fresh objects and a
            // shared count of 2; the wave number is waves.Count + 1, so numbering starts at 1.
            var fresh = objects.Where(id => !placement.ContainsKey(id)).ToList();
            waves.Add(Wave(graph, waves.Count + 1, request.Seed, slice, fresh, objects.Count - fresh.Count, placement, pendingObjectCount: null));
        }

        // Ordinal ordering gives the packer the same input order on every run, whatever the
        // dictionary's key order.
        var pending = graph.Units.Keys
            .Where(id => IsObject(graph, id) && !placement.ContainsKey(id))
            .Order(StringComparer.Ordinal)
            .ToList();
        var packed = PendingWavePacker.Pack(graph, pending, pendingWaveSize);
        for (var index = 0; index < packed.Count; index++)
        {
            var ids = packed[index];
            var slice = WaveSliceBuilder.FromFlow(graph, ids, ids.ToHashSet(StringComparer.Ordinal));
            var seed = new WaveSeed
            {
                Kind = WaveSeedKinds.Pending,
                Id = $"pending-{index + 1:000}",
                Name = $"Pending wave {index + 1}",
            };
            // Pending waves report no shared objects and carry their group size; seeded waves pass
            // null instead.
            waves.Add(Wave(graph, waves.Count + 1, seed, slice, ids, 0, placement, pendingObjectCount: ids.Count));
        }

        return new WavePlannerResult(waves, placement, pending);
    }

    private static PlannedWave Wave(
        CurGraph graph,
        int waveNumber,
        WaveSeed seed,
        WaveSlice slice,
        IReadOnlyList<string> objectIds,
        int sharedObjectCount,
        Dictionary<string, (int WaveId, int Rank)> placement,
        int? pendingObjectCount)
    {
        // Every id is looked up in ranks below, so the ranking must cover each id passed in.
        var ranks = WaveRanker.Rank(graph, objectIds);
        foreach (var id in objectIds)
        {
            placement[id] = (waveNumber, ranks[id]);
        }

        // Stages run by ascending rank; within a stage, objects sort by name ignoring case, with
        // ordinal id breaking ties, so "A" precedes "b".
        var stages = objectIds
            .GroupBy(id => ranks[id])
            .OrderBy(group => group.Key)
            .Select(group => new WaveRankStage
            {
                Rank = group.Key,
                Objects = group
                    .Select(id => WaveUnitFacts.Summarize(graph.Units[id]))
                    .OrderBy(summary => summary.Name, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(summary => summary.Id, StringComparer.Ordinal)
                    .ToList(),
            })
            .ToList();

        return new PlannedWave
        {
            WaveNumber = waveNumber,
            Seed = seed,
            ObjectCount = objectIds.Count,
            RankCount = stages.Count,
            PendingObjectCount = pendingObjectCount,
            SharedObjectCount = sharedObjectCount,
            Metrics = WaveSliceMetricsCalculator.Measure(graph, slice),
            Conversion = WaveSliceMetricsCalculator.Health(graph, objectIds),
            Ranks = stages,
            MissingIds = slice.MissingIds.Order(StringComparer.Ordinal).ToList(),
        };
    }

    /// <summary>
    /// An id missing from the graph counts as a non-object and is dropped rather than failing the
    /// plan.
    /// </summary>
    private static bool IsObject(CurGraph graph, string id) =>
        graph.TryGetUnit(id, out var unit) && WaveWorkload.IsObject(unit!);
}
