/*
 * Builds one page of the workload's root objects: it filters the roots by tier, schema and name
 * words, sorts the survivors, and slices them by offset and limit. Each root on the page is then
 * turned into a summary with its dependency count, write flag, plumbing reason, role and process
 * folder. The result carries the full match count so callers can keep paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// <summary>
/// Searches and pages the sorted root list.
/// Sorting, filtering and pagination all happen here, server-side.
/// </summary>
internal static class WaveRootsQuery
{
    /// <summary>
    /// One page of root summaries, filtered by tier, schema and name (AND across space-separated words,
    /// case-insensitive) and sorted stably by tier, schema and name.
    /// </summary>
    public static WaveRootsResult Page(WaveWorkload workload, string? name, string? tier, string? schema, int offset, int limit)
    {
        ArgumentNullException.ThrowIfNull(workload);

        CurGraph graph = workload.Graph;
        // A null separator splits on whitespace, so "load  cust" becomes ["load","cust"] and each
        // word must appear in the haystack. A null or blank name gives no words, and All then
        // passes every root.
        string[] words = (name ?? string.Empty).Split((char[])null!, StringSplitOptions.RemoveEmptyEntries);

        // The tier filter is an exact, case-sensitive match, while the schema filter is trimmed
        // and case-insensitive. Roots without a tier sort last through int.MaxValue, and the final
        // ordinal Id key keeps ties in a fixed order across calls.
        List<(WaveRoot Root, CodeUnit Unit, string? Tier)> matched = workload.Roots
            .Select(root => (Root: root, Unit: graph.Units[root.Id], Tier: CurGraphQueries.Tier(graph.Units[root.Id])))
            .Where(entry => tier is null || entry.Tier == tier)
            .Where(entry => schema is null || string.Equals(WaveUnitFacts.Schema(entry.Unit), schema.Trim(), StringComparison.OrdinalIgnoreCase))
            .Where(entry => words.All(word => CurGraphQueries.Haystack(entry.Unit).Contains(word, StringComparison.OrdinalIgnoreCase)))
            .OrderBy(entry => entry.Tier is null ? int.MaxValue : CurGraphQueries.TierOrder(entry.Tier))
            .ThenBy(entry => WaveUnitFacts.Schema(entry.Unit), StringComparer.OrdinalIgnoreCase)
            .ThenBy(entry => WaveUnitFacts.DisplayName(entry.Unit), StringComparer.OrdinalIgnoreCase)
            .ThenBy(entry => entry.Root.Id, StringComparer.Ordinal)
            .ToList();

        // Paging happens only after the full sort. In DirectDependencyCount, targets that resolve
        // to container units are left out, while targets missing from the graph are still counted.
        List<WaveRootSummary> items = matched
            .Skip(offset)
            .Take(limit)
            .Select(entry => new WaveRootSummary
            {
                Object = WaveUnitFacts.Summarize(entry.Unit),
                Tier = entry.Tier,
                IsIsolated = entry.Root.IsIsolated,
                DirectDependencyCount = graph.DependsOn(entry.Root.Id).Count(target => !(graph.TryGetUnit(target, out CodeUnit? unit) && WaveUnitFacts.IsContainer(unit!))),
                Writes = graph.DependsOn(entry.Root.Id).Any(target => graph.Relation(entry.Root.Id, target).WritesTable),
                PlumbingReason = workload.Plumbing.GetValueOrDefault(entry.Root.Id),
                Role = workload.Roles.GetValueOrDefault(entry.Root.Id)?.Role,
                ProcessFolder = workload.Roles.GetValueOrDefault(entry.Root.Id)?.Anchor is { } anchor ? WaveRootRoles.Folder(anchor) : null,
            })
            .ToList();

        // Truncated is true when matches remain past this page: with offset 20, 10 items and 45
        // matches, 30 < 45 gives true.
        return new WaveRootsResult
        {
            Offset = offset,
            Roots = new WaveBoundedList<WaveRootSummary>
            {
                Items = items,
                Total = matched.Count,
                Truncated = offset + items.Count < matched.Count,
            },
        };
    }
}
