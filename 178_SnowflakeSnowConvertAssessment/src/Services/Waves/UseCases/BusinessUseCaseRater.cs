using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;

/// <summary>
/// Turns drafts into ranked, servable use cases: grows a slice per draft,
/// drops those with nothing of their own, and orders the rest by status,
/// confidence, missing objects, processing, reporting, size and conversion issues.
/// </summary>
internal static class BusinessUseCaseRater
{
    public static (IReadOnlyList<RatedUseCase> Rated, IReadOnlyList<UndeployableUseCase> Undeployable) Rate(
        CurGraph graph,
        IReadOnlyList<BusinessUseCaseDraft> drafts,
        bool excludeDataOnly = true)
    {
        var grown = drafts
            .Select(draft =>
            {
                var (slice, seeds) = Grow(graph, draft);
                // Where the flow-rule walk ended; the slice's own seeds when
                // the walk ends nowhere.
                var ends = FlowRule.Ends(graph, seeds);
                // Falls back to the slice's own seeds only when the walk ended nowhere; an empty
                // list would leave the rated use case with no seeds to summarize.
                return (Draft: draft, Slice: slice, Seeds: ends.Count > 0 ? ends : slice.SeedIds);
            })
            .ToList();

        // A data-only slice is set aside only while excludeDataOnly is on; an empty slice is
        // always undeployable.
        bool Undeployable(BusinessUseCaseDraft draft, WaveSlice slice)
            => slice.IsEmpty || (excludeDataOnly && IsDataOnly(graph, slice));

        var undeployable = grown
            .Where(entry => Undeployable(entry.Draft, entry.Slice))
            .Select(entry => new UndeployableUseCase
            {
                Id = entry.Draft.Id,
                Name = entry.Draft.Name,
                Reason = Reason(entry.Slice),
            })
            .OrderBy(entry => entry.Id, System.StringComparer.Ordinal)
            .ToList();

        var ranked = grown
            .Where(entry => !Undeployable(entry.Draft, entry.Slice))
            .Select(entry => (
                entry.Draft,
                entry.Slice,
                entry.Seeds,
                Metrics: WaveSliceMetricsCalculator.Measure(graph, entry.Slice),
                Conversion: WaveSliceMetricsCalculator.Health(graph, entry.Slice.MemberIds),
                HasProcess: HasProcess(graph, entry.Slice),
                HasConsumer: HasConsumer(graph, entry.Slice)))
            .OrderBy(entry => entry.Draft.Status == "confirmed" ? 0 : 1)
            .ThenBy(entry => IndexOf(BusinessUseCaseVocabulary.Confidences, entry.Draft.Confidence))
            .ThenBy(entry => entry.Metrics.MissingCount)
            .ThenBy(entry => entry.HasProcess ? 0 : 1)
            .ThenBy(entry => entry.HasConsumer ? 0 : 1)
            .ThenBy(entry => entry.Metrics.ObjectCount)
            .ThenBy(entry => entry.Conversion.EwiCount)
            .ThenBy(entry => entry.Draft.Id, System.StringComparer.Ordinal)
            .ToList();

        // Walk the ranked list and drop any use case whose own members are
        // already deployed by a higher-ranked one (it adds nothing) — that is
        // the "merge in a stronger use case" criterion made concrete.
        var deployed = new HashSet<string>(System.StringComparer.Ordinal);
        var rated = new List<(BusinessUseCaseDraft Draft, WaveSlice Slice, IReadOnlyList<string> Seeds,
            WaveSliceMetrics Metrics, WaveConversionHealth Conversion, bool HasProcess, bool HasConsumer)>();
        foreach (var entry in ranked)
        {
            var members = entry.Slice.MemberIds;
            // All() is true for an empty member set, but empty slices were already filtered out as
            // undeployable, so every entry reaching this loop has at least one member of its own.
            if (members.All(deployed.Contains))
            {
                // Appended to the list built earlier, so the list is no longer in Id order here;
                // the re-sort below puts it back in Id order for the caller.
                undeployable.Add(new UndeployableUseCase
                {
                    Id = entry.Draft.Id,
                    Name = entry.Draft.Name,
                    Reason = "Nothing of its own: every object it deploys is also in a higher-ranked use case. Merge it into that use case or drop it.",
                });
                continue;
            }
            // Members are only recorded once a use case is kept. A dropped use case never shadows
            // a lower-ranked one, so only stronger, kept use cases can make a later one redundant.
            deployed.UnionWith(members);
            rated.Add(entry);
        }
        undeployable = undeployable.OrderBy(entry => entry.Id, System.StringComparer.Ordinal).ToList();

        var result = rated
            .Select((entry, index) => new RatedUseCase
            {
                Id = entry.Draft.Id,
                Name = entry.Draft.Name,
                Purpose = entry.Draft.Purpose,
                Status = entry.Draft.Status,
                Confidence = entry.Draft.Confidence,
                Origin = entry.Draft.Origin,
                Rank = index + 1,
                Recommended = index == 0,
                WhyFound = entry.Draft.WhyFound,
                HowFound = entry.Draft.HowFound,
                EnablesOnSnowflake = entry.Draft.EnablesOnSnowflake,
                Evidence = entry.Draft.Evidence ?? System.Array.Empty<string>(),
                OpenQuestions = entry.Draft.OpenQuestions ?? System.Array.Empty<string>(),
                MissingEvidence = entry.Draft.MissingEvidence ?? System.Array.Empty<string>(),
                Seeds = entry.Seeds.Select(id => WaveUnitFacts.Summarize(graph.Units[id])).ToList(),
                Metrics = entry.Metrics,
                Conversion = entry.Conversion,
                MemberIds = Sorted(entry.Slice.MemberIds),
                LoaderIds = Sorted(entry.Slice.LoaderIds),
                AnchorIds = Sorted(entry.Slice.AnchorIds),
                MissingIds = Sorted(entry.Slice.MissingIds),
            })
            .ToList();

        return (result, undeployable);
    }

    /// <summary>
    /// One draft's grown slice and the set its flow walk reached.
    ///
    /// Only the draft's seed ids start the flow walk; the members it names
    /// are added to the slice on top of it.
    /// </summary>
    public static (WaveSlice Slice, IReadOnlySet<string> Seeds) Grow(CurGraph graph, BusinessUseCaseDraft draft)
    {
        // Duplicate seed ids are collapsed before the walk, so naming one twice does not change
        // the slice.
        var surfaces = (draft.SeedIds ?? System.Array.Empty<string>()).Distinct(System.StringComparer.Ordinal).ToList();

        // Walk the flow from the draft's seeds; see FlowRule.
        var seeds = FlowRule.Walk(graph, surfaces);
        // Extra members join after the flow slice is built. They widen the slice but never start
        // the walk, so nothing downstream of them is pulled in.
        var slice = WaveSliceBuilder.WithExtraMembers(
            WaveSliceBuilder.FromFlow(graph, surfaces, seeds), graph, draft.MemberIds);
        return (slice, seeds);
    }

    /// <summary>
    /// Every id a draft hangs a name on — its seeds and its members, in that
    /// order, deduplicated.
    /// </summary>
    public static IReadOnlyList<string> SeedsOf(BusinessUseCaseDraft draft)
        => (draft.SeedIds ?? System.Array.Empty<string>())
            .Concat(draft.MemberIds ?? System.Array.Empty<string>())
            .Distinct(System.StringComparer.Ordinal)
            .ToList();

    /// <summary>
    /// Data with no process and no BI consumer in the slice.
    /// </summary>
    private static bool IsDataOnly(CurGraph graph, WaveSlice slice)
        => !HasProcess(graph, slice) && !HasConsumer(graph, slice);

    /// <summary>
    /// Any loader counts as processing, even when no member is itself a process unit.
    /// </summary>
    private static bool HasProcess(CurGraph graph, WaveSlice slice)
        => slice.LoaderIds.Count > 0
            || slice.MemberIds.Any(id => graph.TryGetUnit(id, out var unit)
                && Coverage.WaveRootRoles.IsProcess(unit));

    /// <summary>
    /// Anchors are checked as well as members, so a BI anchor outside the member set still makes
    /// the slice count as consumed.
    /// </summary>
    private static bool HasConsumer(CurGraph graph, WaveSlice slice)
        => slice.AnchorIds.Concat(slice.MemberIds)
            .Any(id => graph.TryGetUnit(id, out var unit) && WaveUnitFacts.IsBi(unit));

    /// <summary>
    /// Only called for undeployable slices. A non-empty one can only have failed the data-only
    /// test, so the empty check decides between the two messages.
    /// </summary>
    private static string Reason(WaveSlice slice)
    {
        if (!slice.IsEmpty)
        {
            return "Data only: nothing in the project loads or reports on it.";
        }

        return slice.MissingIds.Count > 0
            ? $"Nothing deployable: it rests on {slice.MissingIds.Count} object(s) the project does not hold."
            : "Nothing deployable: its seeds are reports or out of scope.";
    }

    /// <summary>
    /// Exact ordinal match, so a null or differently cased value is not found and falls to the end.
    /// </summary>
    private static int IndexOf(IReadOnlyList<string> values, string value)
    {
        for (var i = 0; i < values.Count; i++)
        {
            if (values[i] == value)
            {
                return i;
            }
        }

        return values.Count;
    }

    private static IReadOnlyList<string> Sorted(IEnumerable<string> ids)
        => ids.Order(System.StringComparer.Ordinal).ToList();
}
