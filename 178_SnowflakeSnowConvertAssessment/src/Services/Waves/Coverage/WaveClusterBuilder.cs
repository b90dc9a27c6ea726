/*
 * Turns the business roots that a draft does not yet reach into suggested bins, with at most one
 * bin for each use case still left in the budget. Build profiles each uncovered root by its name
 * subject, ETL folder, schema, inputs up to two levels down and anchor. Anchored roots are grouped
 * by anchor, and the rest join through a union-find over shared inputs. The resulting communities
 * pack first-fit into cap-sized bins inside one primary subject, and Merge folds the smallest bins
 * together until the budget holds, raising the cap if it must. Each bin is then described in
 * order, and all of them add to one shared covered set.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// Suggests a next-slice draft: clusters the business roots the draft doesn't cover yet into bins, at most one per
/// remaining use case. Suggestions are bins, not use case ids – the analyst's expansions stay authored.
/// </summary>
/// <remarks>
/// Anchored roots group by their anchor, chunked to the cap; the others join into communities by shared inputs.
/// Communities pack first-fit into cap-sized bins within one primary subject. The smallest bins then fold into
/// their best partner until the use case budget is met, and the cap rises when nothing fits.
/// </remarks>
internal static class WaveClusterBuilder
{
    /// <summary>Schemas listed in the data-only summary; also the floor of the shared-input limit.</summary>
    private const int DataOnlySchemas = 20;

    /// <summary>
    /// How many data-only roots are listed as samples, after ordering by schema and display name.
    /// </summary>
    private const int DataOnlySamples = 10;

    /// <summary>
    /// Name reported for a unit with no schema, in the external-source and data-only schema counts.
    /// </summary>
    private const string Unqualified = "unqualified";

    /// <summary>How far below the root the shared-input fingerprint looks. Two means grandparents.</summary>
    private const int UpstreamDepth = 2;

    /// <summary>Most inputs a fingerprint keeps.</summary>
    private const int UpstreamCap = 200;

    /// <summary>Inputs held by more than max(20, cap/this) roots are shared dimensions and join nothing.</summary>
    private const int FactCap = 5;

    /// <summary>
    /// How many sample roots each plumbing reason contributes, taken in display-name order.
    /// </summary>
    private const int SamplesPerReason = 3;

    /// <summary>Votes an ETL folder casts, against one for a subject read from a name.</summary>
    private const int FolderWeight = 2;

    /// <summary>
    /// Prefixes keep subject counts and schema counts apart in one Bin feature map; Mixed, Label,
    /// Subjects and the Partner weighting look only at subject keys.
    /// </summary>
    private const string SubjectKey = "p:";
    private const string SchemaKey = "s:";

    /// <summary>
    /// The cap this method reports can be larger than maxRoots, both from the even-split rule below
    /// and from Merge raising it.
    /// </summary>
    public static WaveClusterResult Build(WaveWorkload workload, WaveDraft? draft, int maxRoots, int maxCases)
    {
        ArgumentNullException.ThrowIfNull(workload);
        var graph = workload.Graph;
        // Draft ids that are not in the graph are dropped, and a null draft yields an empty list.
        var coveredIds = draft?.Ids.Where(graph.Units.ContainsKey).ToList() ?? [];
        // With no covered ids there is no slice, so every business root stays eligible.
        var draftSlice = coveredIds.Count == 0
            ? null
            : WaveSliceBuilder.Build(graph, coveredIds);
        var meaningful = workload.BusinessRoots
            .Where(root => draftSlice == null || !draftSlice.MemberIds.Contains(root.Id) && !draftSlice.AnchorIds.Contains(root.Id))
            .ToList();
        var draftCases = draft?.UseCases.Count ?? 0;
        // If the draft already has maxCases or more use cases, remaining becomes 0, no bins are
        // built and every uncovered root is unbinned.
        var remainingCases = Math.Max(0, maxCases - draftCases);
        const int absoluteCeiling = 2050;
        // The cap is the larger of maxRoots and the ceiling of roots per remaining case, clamped
        // to 1..2050; for example 130 roots, 6 remaining cases and maxRoots 15 give max(15, 135/6
        // = 22) = 22.
        var effectiveMax = remainingCases == 0
            ? maxRoots
            : Math.Clamp(Math.Max(maxRoots, (meaningful.Count + remainingCases - 1) / remainingCases), 1, absoluteCeiling);
        var bins = new List<Bin>();
        var unbinned = meaningful.Count;
        if (remainingCases > 0 && meaningful.Count > 0)
        {
            // Profiles are computed once, then split into anchored roots and free roots; both
            // kinds of community feed Pack, and Pack's bins feed Merge.
            var profiles = meaningful.Select(root => Profile(workload, root)).ToList();
            (bins, effectiveMax) = Merge(
                Pack(
                    [.. Anchored(graph, profiles.Where(profile => profile.Anchor != null).ToList(), effectiveMax), .. Communities(graph, profiles.Where(profile => profile.Anchor == null).ToList(), effectiveMax)],
                    effectiveMax),
                remainingCases,
                effectiveMax,
                absoluteCeiling);
            // Roots are left unbinned only when Merge reached the hard cap and still dropped the
            // smallest bins.
            unbinned = meaningful.Count - bins.Sum(bin => bin.Roots.Count);
        }

        // Starts from what the draft already covers; Describe adds each bin's objects to this set,
        // so the final count is the projected coverage.
        var covered = new HashSet<string>(WaveWorkload.Covered(graph, coveredIds), StringComparer.Ordinal);
        // Process bins come first, then unmixed before mixed, then larger, then by label. Ids
        // follow this order, and because Describe adds to the shared covered set, a bin's
        // NewObjects excludes anything an earlier bin already claimed.
        var described = bins
            .OrderBy(bin => !bin.Process)
            .ThenBy(bin => bin.Mixed)
            .ThenByDescending(bin => bin.Roots.Count)
            .ThenBy(bin => bin.Label, StringComparer.Ordinal)
            .Select((bin, index) => Describe(graph, bin, $"bin-{index + 1:000}", covered))
            .ToList();

        // AlreadyCovered is the number of business roots removed by the draft slice. BinSizeRaised
        // is true whenever the final cap exceeds maxRoots, whether from the even split or from
        // Merge.
        var summary = new WaveClustersSummary
        {
            MeaningfulRoots = workload.MeaningfulRoots.Count,
            BusinessRoots = workload.BusinessRoots.Count,
            DataOnlyRoots = workload.MeaningfulRoots.Count - workload.BusinessRoots.Count,
            AlreadyCovered = workload.BusinessRoots.Count - meaningful.Count,
            DraftUseCases = draftCases,
            Binned = meaningful.Count - unbinned,
            Unbinned = unbinned,
            BinCount = described.Count,
            MaxRootsPerBin = effectiveMax,
            BinSizeRaised = effectiveMax > maxRoots,
            Projected = new WaveProjectedCoverage
            {
                Objects = workload.Objects.Count,
                Planned = covered.Count,
                Pct = WaveCoverageCalculator.Ratio(covered.Count, workload.Objects.Count),
            },
        };
        // The plumbing and data-only summaries are built from the whole workload and do not depend
        // on the draft.
        return new WaveClusterResult(summary, described, Plumbing(workload), DataOnly(workload));
    }

    /// <summary>
    /// Folder is lowercased and schema uppercased here, so later ordinal grouping and voting treat
    /// differently cased spellings as one.
    /// </summary>
    private static RootProfile Profile(WaveWorkload workload, WaveRoot root)
    {
        var graph = workload.Graph;
        var unit = graph.Units[root.Id];
        return new RootProfile(
            root,
            unit,
            WaveSubjects.FromName(unit),
            WaveSubjects.EtlFolder(unit)?.ToLowerInvariant(),
            WaveUnitFacts.Schema(unit)?.ToUpperInvariant(),
            Upstream(graph, root.Id),
            workload.Roles[root.Id].Anchor);
    }

    /// <summary>Anchored roots grouped by anchor and chunked to the cap; the anchor's folder, if any, names the subject.</summary>
    private static IEnumerable<Community> Anchored(CurGraph graph, IReadOnlyList<RootProfile> profiles, int cap)
    {
        // Only anchored profiles arrive here, so every group key is a real anchor id.
        var byAnchor = profiles.GroupBy(profile => profile.Anchor, StringComparer.Ordinal);
        // Anchors are visited in ordinal order, which keeps community and bin sequence numbers
        // stable between runs.
        foreach (var group in byAnchor.OrderBy(group => group.Key, StringComparer.Ordinal))
        {
            // When an anchor has more roots than the cap, this order decides which roots share the
            // first chunk: BI and ETL roots first, then by name and id.
            var ordered = group
                .OrderBy(profile => SeedRank(graph, profile.Unit))
                .ThenBy(profile => WaveUnitFacts.DisplayName(profile.Unit), StringComparer.OrdinalIgnoreCase)
                .ThenBy(profile => profile.Root.Id, StringComparer.Ordinal)
                .ToList();
            var folder = WaveRootRoles.Folder(group.Key)?.ToLowerInvariant();
            // An anchor with 45 roots and a cap of 20 yields communities of 20, 20 and 5; Pack may
            // later place the 5 in a bin with the same primary subject.
            foreach (var chunk in ordered.Chunk(cap))
            {
                var community = Subject(graph, chunk);
                // The anchor's folder replaces the voted primary and clears the weak flag, while
                // the voted secondary is kept.
                yield return folder != null
                    ? community with { Primary = folder, WeakSubject = false }
                    : community;
            }
        }
    }

    /// <summary>The objects the root reads, up to two levels down.</summary>
    private static IReadOnlyList<string> Upstream(CurGraph graph, string rootId)
    {
        // The root is marked seen up front, so a cycle back to it is never counted as its own
        // input.
        var seen = new HashSet<string>(StringComparer.Ordinal) { rootId };
        var ids = new List<string>();
        var frontier = new List<string> { rootId };
        // Breadth-first: depth 0 collects direct inputs, depth 1 collects their inputs. Targets
        // are visited in ordinal order, so an early cut at the cap is deterministic.
        for (var depth = 0; depth < UpstreamDepth && frontier.Count > 0; depth++)
        {
            var next = new List<string>();
            foreach (var id in frontier)
            {
                foreach (var target in graph.DependsOn(id).Order(StringComparer.Ordinal))
                {
                    // A target is marked seen before the object test. Non-object dependencies are
                    // therefore neither recorded nor expanded, and the walk does not pass through
                    // them.
                    if (seen.Add(target) && graph.TryGetUnit(target, out var unit) && WaveWorkload.IsObject(unit))
                    {
                        ids.Add(target);
                        next.Add(target);
                        // Returns as soon as 200 inputs are collected, possibly partway through a
                        // level.
                        if (ids.Count >= UpstreamCap)
                        {
                            return ids;
                        }
                    }
                }
            }

            frontier = next;
        }

        return ids;
    }

    /// <summary>
    /// Connected components of roots that share an input, in order of their first root.
    /// </summary>
    /// <remarks>
    /// Rarest inputs join first; a join that would pass the cap is skipped. Inputs held by more roots than the
    /// shared-dimension limit join nothing.
    /// </remarks>
    private static List<Community> Communities(CurGraph graph, IReadOnlyList<RootProfile> profiles, int cap)
    {
        // Union-find over profile indices; size is only meaningful at a set's root.
        var parent = Enumerable.Range(0, profiles.Count).ToArray();
        var size = Enumerable.Repeat(1, profiles.Count).ToArray();
        // Path halving: each step points a node at its grandparent, which shortens later lookups.
        int Find(int i)
        {
            while (parent[i] != i)
            {
                parent[i] = parent[parent[i]];
                i = parent[i];
            }

            return i;
        }

        // Inverted index from each input id to the profiles that read it, in ascending profile
        // index.
        var byInput = new Dictionary<string, List<int>>(StringComparer.Ordinal);
        for (var i = 0; i < profiles.Count; i++)
        {
            foreach (var id in profiles[i].Upstream)
            {
                if (!byInput.TryGetValue(id, out var holders))
                {
                    holders = [];
                    byInput[id] = holders;
                }

                holders.Add(i);
            }
        }

        // Shared-dimension limit: with a cap of 150 it is max(20, 30) = 30, so an input read by 31
        // roots links nobody; with a cap of 60 it is 20.
        var hot = Math.Max(DataOnlySchemas, cap / FactCap);
        // An input with one holder cannot link anything, so it is skipped. Inputs with the fewest
        // holders link first, so the tightest ties form before sets fill up to the cap.
        foreach (var (_, holders) in byInput
            .Where(entry => entry.Value.Count >= 2 && entry.Value.Count <= hot)
            .OrderBy(entry => entry.Value.Count)
            .ThenBy(entry => entry.Key, StringComparer.Ordinal))
        {
            foreach (var holder in holders.Skip(1))
            {
                // Every holder of the input tries to join the first holder's set; the leader is
                // looked up again each time because earlier joins may have changed set roots.
                var leader = Find(holders[0]);
                var joined = Find(holder);
                // A join that would push a set past the cap is skipped, so no community from here
                // exceeds the cap; a skipped holder may still join through a rarer or later input.
                if (leader != joined && size[leader] + size[joined] <= cap)
                {
                    parent[joined] = leader;
                    size[leader] += size[joined];
                }
            }
        }

        // Each set becomes one community, ordered by its lowest profile index so the output
        // follows input order.
        return Enumerable.Range(0, profiles.Count)
            .GroupBy(Find)
            .OrderBy(group => group.Min())
            .Select(group => Subject(graph, group.Select(i => profiles[i]).ToList()))
            .ToList();
    }

    /// <summary>
    /// Names the community's primary subject by vote. A name subject counts 1 and an ETL folder
    /// counts 2, so three roots named for sales and one in a finance folder give sales 3 against
    /// finance 2, and sales wins.
    /// </summary>
    private static Community Subject(CurGraph graph, IReadOnlyList<RootProfile> roots)
    {
        var votes = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var root in roots)
        {
            if (root.Subject is { } subject)
            {
                votes[subject.Primary] = votes.GetValueOrDefault(subject.Primary) + 1;
            }

            if (root.Folder is { } folder)
            {
                votes[folder] = votes.GetValueOrDefault(folder) + FolderWeight;
            }
        }

        var weak = false;
        // Only when no root has a name subject or folder do the upstream inputs' names vote; those
        // ids all passed TryGetUnit in Upstream, so the indexer finds them.
        if (votes.Count == 0)
        {
            foreach (var id in roots.SelectMany(root => root.Upstream))
            {
                var inferred = WaveSubjects.FromName(graph.Units[id]);
                if (inferred is { } subject)
                {
                    votes[subject.Primary] = votes.GetValueOrDefault(subject.Primary) + 1;
                }
            }
        }

        // As a last resort, schemas vote and the subject is marked weak. Schemas were uppercased
        // in Profile and are lowercased here into keys like "sales schema".
        if (votes.Count == 0)
        {
            weak = true;
            foreach (var schema in roots.Select(root => root.Schema).OfType<string>())
            {
                var key = schema.ToLowerInvariant() + " schema";
                votes[key] = votes.GetValueOrDefault(key) + 1;
            }
        }

        // With no votes at all the primary is "misc", and weak is already true from the schema
        // step.
        var primary = Top(votes) ?? "misc";
        var names = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var root in roots)
        {
            // For each root, its own secondary is counted if its primary matches the winner;
            // otherwise its primary is counted. A name equal to the winner is never counted, and
            // the most frequent remaining name becomes the secondary.
            var name = root.Subject?.Primary == primary ? root.Subject.Secondary : root.Subject?.Primary;
            if (name != null && name != primary)
            {
                names[name] = names.GetValueOrDefault(name) + 1;
            }
        }

        return new Community(roots, primary, Top(names), weak || votes.Count == 0);
    }

    /// <summary>
    /// Highest count wins, and ties go to the ordinally smallest key, so the choice is
    /// deterministic.
    /// </summary>
    private static string? Top(Dictionary<string, int> votes) => votes.Count == 0
        ? null
        : votes.OrderByDescending(entry => entry.Value).ThenBy(entry => entry.Key, StringComparer.Ordinal).First().Key;

    /// <summary>
    /// First-fit within one primary subject only, so a bin never mixes primaries. Communities go in by secondary
    /// subject, then biggest first.
    /// </summary>
    private static List<Bin> Pack(IReadOnlyList<Community> communities, int cap)
    {
        // Families with more roots in total are packed first and so get lower bin sequence
        // numbers, which later win ties in Merge and Partner.
        var bins = new List<Bin>();
        foreach (var family in communities
            .GroupBy(community => community.Primary, StringComparer.Ordinal)
            .OrderByDescending(group => group.Sum(community => community.Roots.Count))
            .ThenBy(group => group.Key, StringComparer.Ordinal))
        {
            var local = new List<Bin>();
            foreach (var community in family
                .OrderBy(community => community.Secondary ?? "\uffff", StringComparer.Ordinal)
                .ThenByDescending(community => community.Roots.Count)
                .ThenBy(community => community.Roots[0].Root.Id, StringComparer.Ordinal))
            {
                // First-fit looks only at this family's bins. Every community is already at most
                // the cap, so a new bin always holds it.
                var placed = local.FirstOrDefault(candidate => candidate.Roots.Count + community.Roots.Count <= cap);
                if (placed == null)
                {
                    // Sequence is the global creation index, and it stays unique across all
                    // families.
                    placed = new Bin(bins.Count);
                    local.Add(placed);
                    bins.Add(placed);
                }

                placed.Add(community);
            }
        }

        return bins;
    }

    /// <summary>
    /// Folds the smallest bin into its best partner until the bins fit the case budget. When no partner fits, the
    /// cap rises by a quarter, up to the hard cap; past that the largest bins are kept.
    /// </summary>
    private static (List<Bin> Bins, int Cap) Merge(List<Bin> bins, int cases, int cap, int hardCap)
    {
        // Orders by root count, then by sequence. Because sequence is unique, the sorted set never
        // treats two distinct bins as equal and drops one.
        var comparer = Comparer<Bin>.Create((a, b) => a.Roots.Count == b.Roots.Count
            ? a.Sequence.CompareTo(b.Sequence)
            : a.Roots.Count.CompareTo(b.Roots.Count));
        var live = new SortedSet<Bin>(bins, comparer);
        // Index from each feature key to the bins that hold it, kept in step with merges so
        // Partner can find overlapping bins without a full scan.
        var holders = new Dictionary<string, HashSet<Bin>>(StringComparer.Ordinal);
        foreach (var bin in bins)
        {
            foreach (var key in bin.Features.Keys)
            {
                Holders(holders, key).Add(bin);
            }
        }

        while (live.Count > cases)
        {
            // Takes the smallest bin, and among equal sizes the earliest created.
            var smallest = live.Min!;
            var partner = Partner(live, holders, smallest, cap);
            if (partner == null)
            {
                if (cap >= hardCap)
                {
                    break;
                }

                // When no partner fits, the cap grows by a quarter, at least by 1, and the same
                // smallest bin is retried: for example 20 becomes 25, then 31, then 38, capped at
                // hardCap.
                cap = Math.Min(hardCap, cap + Math.Max(1, cap / 4));
                continue;
            }

            // Both bins leave the sorted set before Absorb changes the partner's size, and the
            // partner is re-added after. Changing the size while inside the set would corrupt its
            // ordering.
            live.Remove(smallest);
            live.Remove(partner);
            // The smallest bin's feature keys move to the partner in the index, so later partner
            // searches see the merged bin.
            foreach (var key in smallest.Features.Keys)
            {
                holders[key].Remove(smallest);
                Holders(holders, key).Add(partner);
            }

            partner.Absorb(smallest);
            live.Add(partner);
        }

        // If the hard cap stopped merging, the largest bins are kept; their roots count as binned
        // and the rest become unbinned in Build.
        return (
            live.Count > cases
                ? live.Reverse().Take(cases).ToList()
                : live.ToList(),
            cap);
    }

    private static Bin? Partner(SortedSet<Bin> live, Dictionary<string, HashSet<Bin>> holders, Bin bin, int cap)
    {
        // Features held by more than max(8, one tenth of live bins) bins are too common to signal
        // a match, and they score nothing.
        var rarest = Math.Max(8, live.Count / 10);
        var scores = new Dictionary<Bin, double>();
        foreach (var (key, count) in bin.Features)
        {
            var meetings = holders[key];
            if (meetings.Count > rarest)
            {
                continue;
            }

            // Rarer features weigh more, and subject features count double. With 40 live bins and
            // a subject held by 4, the weight is ln(1 + 10) × 2 ≈ 4.80; if this bin has 3 roots of
            // it and the other has 7, the score grows by 4.80 × 3 ≈ 14.4.
            var weight = Math.Log(1d + ((double)live.Count / meetings.Count)) * (key.StartsWith(SubjectKey, StringComparison.Ordinal) ? 2 : 1);
            foreach (var other in meetings)
            {
                // The holder set includes the bin itself, so it is skipped, and so is any bin that
                // would break the cap.
                if (other != bin && other.Roots.Count + bin.Roots.Count <= cap)
                {
                    scores[other] = scores.GetValueOrDefault(other) + (weight * Math.Min(count, other.Features[key]));
                }
            }
        }

        if (scores.Count > 0)
        {
            // A partner with the same process flag wins before score; ties then go to the smaller,
            // then the earlier bin.
            return scores
                .OrderBy(entry => entry.Key.Process != bin.Process)
                .ThenByDescending(entry => entry.Value)
                .ThenBy(entry => entry.Key.Roots.Count)
                .ThenBy(entry => entry.Key.Sequence)
                .First().Key;
        }

        // With no shared rare feature, the smallest other bin with the same process flag that fits
        // is chosen; failing that, the smallest other bin at all. Null tells Merge to raise the
        // cap.
        var fallback = live.FirstOrDefault(other => other != bin && other.Process == bin.Process && other.Roots.Count + bin.Roots.Count <= cap)
            ?? live.FirstOrDefault(other => other != bin);
        return fallback == null || fallback.Roots.Count + bin.Roots.Count > cap ? null : fallback;
    }

    /// <summary>
    /// Gets the set for a key, creating and storing an empty one on first use.
    /// </summary>
    private static HashSet<Bin> Holders(Dictionary<string, HashSet<Bin>> holders, string key) =>
        holders.TryGetValue(key, out var set) ? set : holders[key] = [];

    private static WaveBin Describe(CurGraph graph, Bin bin, string id, HashSet<string> covered)
    {
        // Uses the same seed order as Anchored, except roots with more inputs come first among
        // equals; the first 50 are seeds and the rest are members.
        var ordered = bin.Roots
            .OrderBy(root => SeedRank(graph, root.Unit))
            .ThenByDescending(root => root.Upstream.Count)
            .ThenBy(root => WaveUnitFacts.DisplayName(root.Unit), StringComparer.OrdinalIgnoreCase)
            .ThenBy(root => root.Root.Id, StringComparer.Ordinal)
            .Select(root => root.Root.Id)
            .ToList();
        var seeds = ordered.Take(50).ToList();
        var members = ordered.Skip(50).ToList();
        // The slice is built from all roots, seeds and members alike.
        var slice = WaveSliceBuilder.Build(graph, ordered);
        // Counts only the objects that covered.Add accepts, so objects already claimed by the
        // draft or an earlier bin are not new; this call changes the shared set.
        var newObjects = slice.MemberIds
            .Where(member => WaveWorkload.IsObject(graph.Units[member]))
            .Count(covered.Add);
        var status = Suggest(bin, slice);
        return new WaveBin
        {
            Id = id,
            Label = bin.Label,
            Anchor = bin.Process ? "process" : "consumer",
            Mixed = bin.Mixed,
            RootCount = bin.Roots.Count,
            IsolatedRoots = bin.Roots.Count(root => root.Root.IsIsolated),
            SuggestedStatus = status.Status,
            SuggestedConfidence = status.Confidence,
            SeedIds = seeds,
            MemberIds = members,
            NewObjects = newObjects,
            Metrics = WaveSliceMetricsCalculator.Measure(graph, slice),
            Conversion = WaveSliceMetricsCalculator.Health(graph, slice.MemberIds),
            Facts = Facts(graph, bin, slice, seeds),
        };
    }

    /// <summary>Weak subjects are low confidence, mixed or consumer bins are proposed; process bins are confirmed, with high confidence when anchored and nothing is missing.</summary>
    private static (string Status, string Confidence) Suggest(Bin bin, WaveSlice slice)
    {
        // Weakness is checked first, so a process bin with a weak subject is still low confidence.
        if (bin.WeakSubject)
        {
            return ("proposed", "low");
        }

        if (bin.Mixed || !bin.Process)
        {
            return ("proposed", "medium");
        }

        return slice.AnchorIds.Count > 0 && slice.MissingIds.Count == 0
            ? ("confirmed", "high")
            : ("confirmed", "medium");
    }

    /// <summary>BI artifacts first, then ETL, other code, writing views, views, streams and tasks, tables, the rest.</summary>
    private static int SeedRank(CurGraph graph, CodeUnit unit)
    {
        if (WaveUnitFacts.IsBi(unit))
        {
            return 0;
        }

        var type = WaveUnitFacts.ObjectTypeOf(unit);
        // Functions and procedures rank 1 when their object type is an ETL trigger clause, else 2.
        if (unit.Kind is CodeUnitKind.Function or CodeUnitKind.Procedure)
        {
            return type == ObjectType.ETLTriggerClause ? 1 : 2;
        }

        return type switch
        {
            ObjectType.View or ObjectType.SynapseView or ObjectType.MaterializedView => Writes(graph, unit.Id) ? 3 : 4,
            ObjectType.Stream or ObjectType.Task => 5,
            ObjectType.Table or ObjectType.ExternalTable => 6,
            _ => 7,
        };
    }

    /// <summary>
    /// True when any dependency relation of the unit marks a table write.
    /// </summary>
    private static bool Writes(CurGraph graph, string id) =>
        graph.DependsOn(id).Any(target => graph.Relation(id, target).WritesTable);

    private static WaveBinFacts Facts(CurGraph graph, Bin bin, WaveSlice slice, IReadOnlyList<string> seeds)
    {
        // Units are in ordinal id order, so ties in the lists below are broken the same way on
        // every run.
        var units = slice.MemberIds.Order(StringComparer.Ordinal).Select(member => graph.Units[member]).ToList();
        // Anchors count as inside the slice for writers, main tables and missing counts, but are
        // not listed themselves.
        var inSlice = slice.MemberIds.Concat(slice.AnchorIds).ToHashSet(StringComparer.Ordinal);
        var objects = units.Where(unit => unit.Kind == CodeUnitKind.Procedure && WaveUnitFacts.ObjectTypeOf(unit) == ObjectType.ETLTriggerClause).ToList();
        // With no ETL trigger procedures in the slice, the workflow list falls back to seeds that
        // are functions or procedures.
        if (objects.Count == 0)
        {
            objects = seeds.Select(seed => graph.Units[seed]).Where(unit => unit.Kind is CodeUnitKind.Function or CodeUnitKind.Procedure).ToList();
        }

        // Up to five units that write the most tables inside the slice.
        var writers = units
            .Select(unit => (Unit: unit, Count: graph.DependsOn(unit.Id).Count(target => graph.Relation(unit.Id, target).WritesTable && inSlice.Contains(target))))
            .Where(entry => entry.Count > 0)
            .OrderByDescending(entry => entry.Count)
            .ThenBy(entry => WaveUnitFacts.DisplayName(entry.Unit), StringComparer.OrdinalIgnoreCase)
            .Take(5)
            .Select(entry => WaveUnitFacts.Summarize(entry.Unit))
            .ToList();
        // Up to five loadable data units that the most in-slice units depend on.
        var mainTables = units
            .Where(WaveUnitFacts.IsLoadableData)
            .Select(unit => (Unit: unit, Count: graph.RequiredBy(unit.Id).Count(inSlice.Contains)))
            .Where(entry => entry.Count > 0)
            .OrderByDescending(entry => entry.Count)
            .ThenBy(entry => WaveUnitFacts.DisplayName(entry.Unit), StringComparer.OrdinalIgnoreCase)
            .Take(5)
            .Select(entry => WaveUnitFacts.Summarize(entry.Unit))
            .ToList();
        // Up to five missing ids, ranked by how many in-slice units need them; the raw id stands
        // in for the name when the unit is unknown.
        var missing = slice.MissingIds
            .Select(missingId => new WaveCount
            {
                Name = graph.TryGetUnit(missingId, out var missingUnit) ? WaveUnitFacts.DisplayName(missingUnit) : missingId,
                Count = graph.RequiredBy(missingId).Count(inSlice.Contains),
            })
            .OrderByDescending(count => count.Count)
            .ThenBy(count => count.Name, StringComparer.OrdinalIgnoreCase)
            .Take(5)
            .ToList();
        var processes = units.Where(WaveRootRoles.IsProcess).Select(unit => unit.Id).ToHashSet(StringComparer.Ordinal);
        // Missing ids needed by a process unit in the slice are counted by schema as external
        // sources.
        var sources = slice.MissingIds
            .Where(missingId => graph.RequiredBy(missingId).Any(processes.Contains))
            .Select(missingId => graph.TryGetUnit(missingId, out var missingUnit) ? WaveUnitFacts.Schema(missingUnit) ?? Unqualified : Unqualified);
        var loadable = units.Where(WaveUnitFacts.IsLoadableData).ToList();
        // A table counts as loaded when any deployable writer in the graph writes it, not only a
        // writer inside the slice.
        var loaded = loadable.Count(unit => graph.WritersOf(unit.Id)
            .Any(writer => graph.TryGetUnit(writer, out var writerUnit) && WaveUnitFacts.IsDeployable(writerUnit)));
        return new WaveBinFacts
        {
            Subjects = bin.Subjects().Take(5).ToList(),
            Schemas = Counts(units.Select(WaveUnitFacts.Schema)),
            EtlFolders = Counts(units.Select(WaveSubjects.EtlFolder)),
            Workflows = objects.OrderBy(WaveUnitFacts.DisplayName, StringComparer.OrdinalIgnoreCase).Take(5).Select(WaveUnitFacts.Summarize).ToList(),
            Writers = writers,
            MainTables = mainTables,
            SampleSeeds = seeds.Take(5).Select(seed => WaveUnitFacts.Summarize(graph.Units[seed])).ToList(),
            TopMissing = missing,
            ExternalSources = Counts(sources),
            LoadedTables = loaded,
            UnloadedTables = loadable.Count - loaded,
        };
    }

    /// <summary>
    /// Objects counts reachable ids that no business root reaches.
    /// </summary>
    private static WaveDataOnlySummary DataOnly(WaveWorkload workload)
    {
        var graph = workload.Graph;
        var roots = workload.MeaningfulRoots
            .Where(root => workload.Roles[root.Id].Role == "dataOnly")
            .Select(root => graph.Units[root.Id])
            .ToList();
        return new WaveDataOnlySummary
        {
            Roots = roots.Count,
            Objects = workload.Reachable.Count(id => !workload.BusinessReachable.Contains(id)),
            BySchema = roots.GroupBy(unit => WaveUnitFacts.Schema(unit) ?? Unqualified, StringComparer.OrdinalIgnoreCase)
                .Select(group => new WaveCount { Name = group.Key, Count = group.Count() })
                .OrderByDescending(count => count.Count)
                .ThenBy(count => count.Name, StringComparer.OrdinalIgnoreCase)
                .Take(DataOnlySchemas)
                .ToList(),
            Samples = roots.OrderBy(unit => WaveUnitFacts.Schema(unit), StringComparer.OrdinalIgnoreCase)
                .ThenBy(WaveUnitFacts.DisplayName, StringComparer.OrdinalIgnoreCase)
                .Take(DataOnlySamples)
                .Select(WaveUnitFacts.Summarize)
                .ToList(),
        };
    }

    /// <summary>The most frequent values, compared case-insensitively.</summary>
    private static List<WaveCount> Counts(IEnumerable<string?> values) =>
        values.OfType<string>().GroupBy(value => value, StringComparer.OrdinalIgnoreCase)
            .Select(group => new WaveCount { Name = group.First(), Count = group.Count() })
            .OrderByDescending(count => count.Count)
            .ThenBy(count => count.Name, StringComparer.OrdinalIgnoreCase)
            .Take(5)
            .ToList();

    private static WavePlumbingSummary Plumbing(WaveWorkload workload)
    {
        var graph = workload.Graph;
        // Only roots with a plumbing reason are counted, grouped by that reason.
        var groups = workload.Roots.Where(root => workload.Plumbing.ContainsKey(root.Id))
            .GroupBy(root => workload.Plumbing[root.Id], StringComparer.Ordinal)
            .ToList();
        return new WavePlumbingSummary
        {
            Roots = groups.Sum(group => group.Count()),
            RootsByReason = groups.ToDictionary(group => group.Key, group => group.Count(), StringComparer.Ordinal),
            Samples = groups.OrderBy(group => group.Key, StringComparer.Ordinal).SelectMany(group => group.Select(root => graph.Units[root.Id])
                .OrderBy(WaveUnitFacts.DisplayName, StringComparer.OrdinalIgnoreCase).Take(SamplesPerReason)
                .Select(unit => new WavePlumbingSample { Reason = group.Key, Object = WaveUnitFacts.Summarize(unit) })).ToList(),
        };
    }

    /// <summary>
    /// Per-root data fixed before clustering; Upstream drives the shared-input joins, and Anchor
    /// splits roots between Anchored and Communities.
    /// </summary>
    private sealed record RootProfile(WaveRoot Root, CodeUnit Unit, WaveSubject? Subject, string? Folder, string? Schema, IReadOnlyList<string> Upstream, string? Anchor);

    private sealed record Community(IReadOnlyList<RootProfile> Roots, string Primary, string? Secondary, bool WeakSubject)
    {
        /// <summary>
        /// A community counts as process as soon as any of its roots has an anchor.
        /// </summary>
        public bool Process => Roots.Any(root => root.Anchor != null);
    }

    /// <summary>
    /// Mutable bin owned by Merge's sorted set while merging. Sequence never changes, but Roots and
    /// Features grow through Add and Absorb.
    /// </summary>
    private sealed class Bin
    {
        public Bin(int sequence)
        {
            Sequence = sequence;
            Roots = [];
            Features = new Dictionary<string, int>(StringComparer.Ordinal);
            // Starts weak and is AND-combined, so a bin is weak only if every community in it is
            // weak; a bin holding no communities stays weak.
            WeakSubject = true;
        }

        public int Sequence { get; }

        public List<RootProfile> Roots { get; }

        public Dictionary<string, int> Features { get; }

        public bool WeakSubject { get; private set; }

        public bool Process { get; private set; }

        /// <summary>
        /// True when roots of more than one primary subject share the bin, which can happen only
        /// after Merge.
        /// </summary>
        public bool Mixed => Features.Keys.Count(key => key.StartsWith(SubjectKey, StringComparison.Ordinal)) > 1;

        public string Label
        {
            get
            {
                var names = Subjects().Select(subject => subject.Name).ToList();
                // Subjects sales, finance, hr and ops give "sales / finance + 2 more"; no subjects
                // give "misc".
                return names.Count switch
                {
                    0 => "misc",
                    1 or 2 => string.Join(" / ", names),
                    _ => $"{names[0]} / {names[1]} + {names.Count - 2} more",
                };
            }
        }

        /// <summary>
        /// Subject names without their prefix, ranked by how many roots each covers.
        /// </summary>
        public IEnumerable<WaveCount> Subjects() => Features
            .Where(entry => entry.Key.StartsWith(SubjectKey, StringComparison.Ordinal))
            .OrderByDescending(entry => entry.Value)
            .ThenBy(entry => entry.Key, StringComparer.Ordinal)
            .Select(entry => new WaveCount { Name = entry.Key[SubjectKey.Length..], Count = entry.Value });

        public void Add(Community community)
        {
            Roots.AddRange(community.Roots);
            // The subject count grows by the community's root count, while schema counts grow by
            // one for each root that has a schema.
            Bump(SubjectKey + community.Primary, community.Roots.Count);
            foreach (var schema in community.Roots.Where(root => root.Schema != null))
            {
                Bump(SchemaKey + schema.Schema!, 1);
            }

            WeakSubject &= community.WeakSubject;
            Process |= community.Process;
        }

        /// <summary>Takes over another bin's roots and features.</summary>
        public void Absorb(Bin other)
        {
            // Feature counts are summed, which keeps them equal to what adding both bins'
            // communities one by one would give.
            Roots.AddRange(other.Roots);
            foreach (var (key, count) in other.Features)
            {
                Bump(key, count);
            }

            WeakSubject &= other.WeakSubject;
            Process |= other.Process;
        }

        private void Bump(string key, int count) => Features[key] = Features.GetValueOrDefault(key) + count;
    }
}
