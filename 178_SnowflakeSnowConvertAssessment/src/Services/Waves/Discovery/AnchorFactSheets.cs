using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;

/// <summary>
/// Gathers the sentence-sized facts a phrasing model needs about each context group,
/// and nothing more.
/// </summary>
/// <remarks>
/// This only assembles titles, counts and source headers.
/// </remarks>
internal static class AnchorFactSheets
{
    /// <summary>
    /// The fewest groups that make a foundation worth naming. With two contexts there is
    /// no overlap story to tell; with three, a repeated link has stopped looking like
    /// coincidence.
    /// </summary>
    public const int FoundationMinGroups = 3;

    /// <summary>The most anchors one group sheet renders before it says how many it cut.</summary>
    public const int AnchorCap = 10;

    /// <summary>The most distinct citations one group sheet keeps, in ordinal order.</summary>
    public const int CitationCap = 5;

    /// <summary>The most source headers one group sheet keeps.</summary>
    public const int HeaderSamples = 3;

    /// <summary>The most shared groups one group's overlap lead keeps.</summary>
    public const int OverlapCap = 3;

    /// <summary>
    /// Assembles one <see cref="AnchorFacts"/> sheet per context group in ordinal key
    /// order, with the foundation and the cross-group vocabulary alongside.
    /// </summary>
    /// <param name="graph">The category graph whose walk and registry collection need.</param>
    /// <param name="anchors">Every anchor the harvest resolved, grouped by its own group key.</param>
    /// <param name="headerOf">A utilization anchor's id to its source's leading lines.</param>
    public static AnchorFacts Build(
        CurGraph graph,
        IReadOnlyList<UseCaseAnchor> anchors,
        Func<string, IReadOnlyList<string>> headerOf)
    {
        // A null argument throws here, before any grouping starts; an empty anchor list is allowed
        // and yields no sheets, an empty foundation and an empty vocabulary.
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(anchors);
        ArgumentNullException.ThrowIfNull(headerOf);

        // Keys, groups and ids in ordinal order end to end: a prompt built from these
        // sheets reaches a hash, and reaching it in a culture-dependent order would cost
        // the exact-key cache exactly what it saves.
        var groups = anchors
            .GroupBy(anchor => anchor.GroupKey, StringComparer.Ordinal)
            .OrderBy(group => group.Key, StringComparer.Ordinal)
            .Select(group => (key: group.Key, anchors: group.OrderBy(anchor => anchor.Id, StringComparer.Ordinal).ToList()))
            .ToList();

        var walked = groups.ToDictionary(
            group => group.key,
            group => UseCaseMembership.Walk(graph, group.anchors.Select(anchor => anchor.Id)),
            StringComparer.Ordinal);

        // The deployable members of each walk, not everything the walk reaches, are the
        // size a phrasing may quote.
        var reach = walked.ToDictionary(
            entry => entry.Key,
            entry => UseCaseMembership.Deployable(graph, entry.Value),
            StringComparer.Ordinal);

        // Inverts the deployable reach: unit id to every group key whose walk placed it there.
        // Keys arrive in ordinal group order, so each owner list is ordinal too; a unit reached by
        // two groups gets two entries.
        var groupsOf = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        foreach (var (key, members) in reach)
        {
            foreach (var id in members)
            {
                if (!groupsOf.TryGetValue(id, out var owners))
                    groupsOf[id] = owners = [];
                // One group adds a given id at most once only if Deployable returns no repeats, so
                // the foundation threshold counts distinct groups only under that condition.
                owners.Add(key);
            }
        }

        // A unit placed into three or more of the sample's groups is what the re-homing
        // pass calls the foundation; a second shared unit is coincidence, a third is a
        // layer. Deployable members only, for the same reason the foundation rule names
        // them.
        var foundation = groupsOf
            .Where(entry => entry.Value.Count >= FoundationMinGroups)
            .Select(entry => entry.Key)
            .ToHashSet(StringComparer.Ordinal);

        // The last argument is every deployable unit any group reached, the cross-group
        // vocabulary, not only the foundation.
        return new AnchorFacts(
            groups.Select(group => Sheet(
                graph, group.key, group.anchors, reach[group.key], walked[group.key],
                foundation, groupsOf, headerOf)).ToList(),
            foundation,
            groupsOf.Keys.ToHashSet(StringComparer.Ordinal));
    }

    /// <summary>One group's sheet; every collection keeps the discipline the model relies on.</summary>
    private static AnchorGroup Sheet(
        CurGraph graph,
        string key,
        IReadOnlyList<UseCaseAnchor> anchors,
        IReadOnlyList<string> deployable,
        IReadOnlySet<string> walked,
        IReadOnlySet<string> foundation,
        IReadOnlyDictionary<string, List<string>> groupsOf,
        Func<string, IReadOnlyList<string>> headerOf)
    {
        // Detections stay in anchor id order and keep duplicates, so the kind counts below count
        // every detection, not distinct ones.
        var detections = anchors.SelectMany(anchor => anchor.Detections).ToList();

        // Overlap counts deployable members outside the foundation. The cap applies to
        // the count the sentence is ranked by and the key breaks ties, so the leads and
        // their hash are stable.
        var sharedWith = deployable
            .Where(id => !foundation.Contains(id))
            .SelectMany(id => groupsOf[id])
            .Where(other => other != key)
            .GroupBy(other => other, StringComparer.Ordinal)
            .Select(group => new AnchorGroupOverlap { GroupKey = group.Key, SharedObjects = group.Count() })
            .OrderByDescending(overlap => overlap.SharedObjects)
            .ThenBy(overlap => overlap.GroupKey, StringComparer.Ordinal)
            .Take(OverlapCap)
            .ToList();

        // AnchorIds keeps every anchor in the group; only the rendered Anchors list is held to
        // AnchorCap.
        return new AnchorGroup
        {
            Key = key,
            AnchorIds = anchors.Select(anchor => anchor.Id).ToList(),
            Anchors = WaveBoundedList<WaveObjectSummary>.From(
                anchors.Select(anchor => anchor.Object).ToList(), AnchorCap),

            AnchorsByShape = Count(anchors.Select(anchor => anchor.Shape), AnchorShapes.All),
            DetectionsByKind = Count(detections.Select(detection => detection.Kind), ExitDetectorKinds.All),

            // Distinct citations, the first ones in ordinal order up to the cap.
            Citations = detections
                .Select(detection => detection.Citation)
                .Distinct(StringComparer.Ordinal)
                .Order(StringComparer.Ordinal)
                .Take(CitationCap)
                .ToList(),
            HintsByKind = Count(anchors.SelectMany(anchor => anchor.Hints).Select(hint => hint.Kind), AnchorHintKinds.All),

            MemberCount = deployable.Count,
            MemberTypes = deployable
                .GroupBy(id => WaveUnitFacts.TypeLabel(graph.Units[id]), StringComparer.Ordinal)
                .OrderBy(group => group.Key, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.Count(), StringComparer.Ordinal),
            FoundationMemberCount = deployable.Count(foundation.Contains),
            MissingMemberCount = walked.Count(id => !graph.TryGetUnit(id, out var unit) || WaveUnitFacts.IsMissing(unit)),

            SharedWith = sharedWith,

            // Header samples only come from anchors with a source path, and only ride
            // along until the cap.
            Headers = anchors
                .Where(anchor => anchor.Object.SourcePath is not null)
                .Select(anchor => new SourceHeader
                {
                    Path = anchor.Object.SourcePath!,
                    Lines = headerOf(anchor.Id),
                })
                .Where(header => header.Lines.Count > 0)
                .Take(HeaderSamples)
                .ToList(),
        };
    }

    /// <summary>
    /// Counts one facet with every known key present, so a sheet says "five utilization
    /// anchors, no scale anchors" instead of the reader inferring the absence from a
    /// missing key; a key outside <paramref name="keys"/> is counted rather than dropped,
    /// so a document newer than this faceting still adds up.
    /// </summary>
    private static Dictionary<string, int> Count(IEnumerable<string> values, IReadOnlyList<string> keys)
    {
        // Every known key starts at zero; a value outside keys enters through GetValueOrDefault at
        // 0 + 1. With keys [a, b] and values [a, c, a], the result is a=2, b=0, c=1.
        var counts = keys.ToDictionary(key => key, _ => 0, StringComparer.Ordinal);
        foreach (var value in values)
            counts[value] = counts.GetValueOrDefault(value) + 1;
        return counts;
    }
}
