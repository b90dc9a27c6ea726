using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// The Code Unit Registry, loaded once, as a queryable graph: what each unit depends on, what
/// depends on it, which units write the tables it reads, and which units write the ones it
/// writes (explanation/01-explanation.md §4.1 / §5.1.1).
/// </summary>
/// <remarks>
/// Pure and total: it reads what is on disk and never throws on odd data (explanation/02-plan.md
/// §3.3, D5), and it computes nothing that depended on the <c>SyncDigraph</c> CTEs (§3.4). Each
/// collection below maps a unit id to the set of ids reachable across one edge; the forward and
/// reverse labels are what let a query start from either end without a round-trip through its
/// store.
/// </remarks>
internal sealed class CurGraph
{
    private readonly Dictionary<string, HashSet<string>> _dependsOn;
    private readonly Dictionary<string, HashSet<string>> _requiredBy;
    private readonly Dictionary<string, HashSet<string>> _writers;
    private readonly Dictionary<string, HashSet<string>> _writes;
    private readonly Dictionary<(string From, string To), (bool ReadsTable, bool WritesTable)> _relations;
    private Dictionary<string, int>? _nodeToGroup;

    private CurGraph(
        Dictionary<string, CodeUnit> units,
        Dictionary<string, HashSet<string>> dependsOn,
        Dictionary<string, HashSet<string>> requiredBy,
        Dictionary<string, HashSet<string>> writers,
        Dictionary<string, HashSet<string>> writes,
        Dictionary<(string, string), (bool ReadsTable, bool WritesTable)> relations)
    {
        Units = units;
        _dependsOn = dependsOn;
        _requiredBy = requiredBy;
        _writers = writers;
        _writes = writes;
        _relations = relations;
    }

    /// <summary>Every code unit in the registry, by id.</summary>
    public IReadOnlyDictionary<string, CodeUnit> Units { get; }

    /// <summary>Loads the registry in memory and derives the graph from it — no core query task runs.</summary>
    public static CurGraph From(IReadOnlyList<CodeUnit> codeUnits) =>
        From(codeUnits, Array.Empty<WaveGraphEnrichmentEdge>());

    /// <summary>
    /// Like <see cref="From(IReadOnlyList{CodeUnit})"/>, additionally layering the SSIS package
    /// graph the registry does not model: Data Flow edges the enrichment sidecar promotes (COE-2),
    /// and the inferred per-package Execute Process container edges (COE-3) (explanation/02-plan.md
    /// §3.3/§5). Both travel together and both into the same forward and reverse labels, so every
    /// reverse query — the dependency walk included — covers them (explanation/01-explanation.md
    /// §4.4.5). The registry itself is never edited (D2).
    /// </summary>
    public static CurGraph From(IReadOnlyList<CodeUnit> codeUnits, IReadOnlyList<WaveGraphEnrichmentEdge> enrichment)
    {
        ArgumentNullException.ThrowIfNull(codeUnits);
        ArgumentNullException.ThrowIfNull(enrichment);

        // ETL parts of one adf-pipeline are one node: missing join edges between them are derived,
        // and a part only *materializes* a shared staging table (the pipeline does). A part keeps
        // its own inbound edges — they are its trigger and its required-by — but its writes edges
        // are the pipeline's alone. Pipelines pass through unchanged.
        // Ordinal keys: the registry's ids are already verbatim (paper's "Use Ordinal"), and every
        // caller compares them ordinally too. Never the case-insensitive default comparer — that
        // would merge ids differing only in case (explanation/02-plan.md §3.1).
        Dictionary<string, CodeUnit> units = new(StringComparer.Ordinal);
        // Aggregation runs before indexing, so every edge below comes from the aggregated units
        // and not the raw registry list.
        foreach (CodeUnit aggregated in EtlPartDependencyAggregator.Aggregate(codeUnits))
        {
            // A unit with a blank id could never be addressed by a query, so it is left out of the
            // graph.
            if (!string.IsNullOrWhiteSpace(aggregated.Id))
            {
                units.TryAdd(aggregated.Id, aggregated); // first wins; the registry rejects duplicates anyway
            }
        }

        Dictionary<string, HashSet<string>> dependsOn = new(StringComparer.Ordinal);
        Dictionary<string, HashSet<string>> requiredBy = new(StringComparer.Ordinal);
        Dictionary<string, HashSet<string>> writers = new(StringComparer.Ordinal);
        Dictionary<string, HashSet<string>> writes = new(StringComparer.Ordinal);
        Dictionary<(string, string), (bool ReadsTable, bool WritesTable)> relations = new();

        // Pipelines may name tables unqualified; complete those references to the
        // schema-qualified name resolved from the registry (explanation/01-explanation.md §4.1).
        IReadOnlyDictionary<string, string> qualifiedReferences =
            UnqualifiedReferences.Resolve(units);
        int resolvedReferences = 0;

        // Registry edges are added first, then enrichment, then container edges. All three merge
        // into the same sets, so order changes only which edge sets a relation's traits first, and
        // the traits are OR-ed.
        foreach (KeyValuePair<string, CodeUnit> entry in units)
        {
            string from = entry.Key;
            CodeUnit unit = entry.Value;
            bool isPipeline = UnqualifiedReferences.IsPipeline(unit);

            foreach (Dependency dependency in unit.Dependencies?.DependsOn ?? new List<Dependency>())
            {
                string to = dependency.Id ?? string.Empty;
                // Only pipelines have their targets rewritten; a non-pipeline that names the same
                // unqualified id keeps it verbatim. The count is per rewritten edge, not per
                // distinct name.
                if (isPipeline && qualifiedReferences.TryGetValue(to, out string? qualified))
                {
                    to = qualified;
                    resolvedReferences++;
                }

                AddEdge(from, to, dependency.RelationTypes, ref dependsOn, ref requiredBy, ref writers, ref writes, ref relations);
            }
        }

        // The promoted Data Flow edges join every traversal as ordinary dependency edges — only
        // where the source endpoint is a registry unit (G-ENRICH, 02-plan.md §3.3). They layer
        // into the very same labels as the registry's own edges.
        foreach (WaveGraphEnrichmentEdge edge in enrichment)
        {
            // Enrichment edges with a null or unknown source are skipped, but the target need not
            // be a registry unit.
            if (edge.FromId is not { } from || !units.ContainsKey(from))
            {
                continue;
            }

            AddEdge(from, edge.ToId ?? string.Empty, edge.RelationTypes, ref dependsOn, ref requiredBy, ref writers, ref writes, ref relations);
        }

        // Execute Process container → embedded package, inferred per loaded SSIS package (COE-3).
        foreach ((string parent, string child) in ContainerEdges.Build(units.Values))
        {
            // Container edges carry no relation types, so they are recorded as reads and never as
            // writes.
            AddEdge(parent, child, relationTypes: null, ref dependsOn, ref requiredBy, ref writers, ref writes, ref relations);
        }

        return new CurGraph(
            units,
            dependsOn,
            requiredBy,
            writers,
            writes,
            relations)
        {
            ResolvedReferences = resolvedReferences,
        };
    }

    /// <summary>Unqualified relation names the graph completed to their schema-qualified form.</summary>
    public int ResolvedReferences { get; private init; }

    /// <summary>Ids a unit reads from, loads into, calls, or is otherwise triggered by.</summary>
    public IReadOnlySet<string> DependsOn(string id) =>
        _dependsOn.TryGetValue(id, out HashSet<string>? ids) ? ids : Empty;

    /// <summary>Ids that read from, load into, call, or are otherwise triggered by a unit. The reverse of <see cref="DependsOn"/>.</summary>
    public IReadOnlySet<string> RequiredBy(string id) =>
        _requiredBy.TryGetValue(id, out HashSet<string>? ids) ? ids : Empty;

    /// <summary>Ids of the units that write a unit — its feeders (COE-7): a Table's loaders,
    /// an SSIS package's upstream packages. Empty when nothing writes it.</summary>
    public IReadOnlySet<string> WritersOf(string id) =>
        _writers.TryGetValue(id, out HashSet<string>? ids) ? ids : Empty;

    /// <summary>Ids a unit writes — for a Table, what the registry knows loading into it (J18).
    /// Empty when nothing loads into it.</summary>
    public IReadOnlySet<string> WritesOf(string id) =>
        _writes.TryGetValue(id, out HashSet<string>? ids) ? ids : Empty;

    /// <summary>
    /// How many distinct tables the unit writes: <see cref="WritesOf"/>'s count.
    /// </summary>
    public int TablesWrittenBy(string id) => WritesOf(id).Count;

    /// <summary>
    /// Whether the registry says <paramref name="from"/> reads a table *or* queries a view `to`,
    /// and whether it writes it (COE-5): the traits unioned over every edge between the two ids.
    /// Both false when no such edge exists.
    /// </summary>
    public (bool ReadsTable, bool WritesTable) Relation(string from, string to) =>
        _relations.TryGetValue((from, to), out (bool ReadsTable, bool WritesTable) both) ? both : default;

    /// <summary>Resolves an id to its unit, or null when the id is not in the registry.</summary>
    public bool TryGetUnit(string id, out CodeUnit? unit) => Units.TryGetValue(id, out unit);

    /// <summary>
    /// Number of *external* units impacted if this unit regenerates: everything that depends on
    /// it, minus the other members of its own dependency group (explanation/01-explanation.md
    /// §4.2 — group mates load together, so they are not downstream of each other). Members of a
    /// multi-member group are not downstream of one another, whether the group is cyclic or just
    /// parallel.
    /// </summary>
    public int DownstreamCount(string id) => ExternalDependents(id).Count();

    /// <summary>Dependents of <paramref name="id"/> that are not group mates of it.</summary>
    public IEnumerable<string> ExternalDependents(string id)
    {
        Dictionary<string, int> groups = NodeToGroup();
        // An id outside the registry has no group; -1 never matches a real index, so all its
        // dependents count as external.
        int ownGroup = groups.TryGetValue(id, out int groupIndex) ? groupIndex : -1;
        // A dependent outside the registry has no group and is always counted as external.
        return RequiredBy(id).Where(dependent => !groups.TryGetValue(dependent, out int group) || group != ownGroup);
    }

    /// <summary>
    /// Every unit reachable by following <c>dependsOn</c> edges from the seeds, <b>seeds
    /// included</b>: the upstream closure WavePlan buckets on (explanation/01-explanation.md
    /// §5.1.1). Traversal does not continue past a <c>Missing</c> unit; its id still appears if
    /// something named it.
    /// </summary>
    /// <remarks>
    /// Total, and linear in the visited subgraph: each unit is enqueued once (D5), so it is
    /// correct across dependency cycles.
    /// </remarks>
    public IReadOnlySet<string> UpstreamOf(IEnumerable<string> seedIds) =>
        Reach(seedIds, DependsOn);

    /// <summary>
    /// Every unit reachable by following <c>requiredBy</c> (reverse) edges from the seeds, seeds
    /// included: the downstream closure WavePlan's discovery step uses.
    /// </summary>
    public IReadOnlySet<string> DownstreamOf(IEnumerable<string> seedIds) =>
        Reach(seedIds, RequiredBy);

    private IReadOnlySet<string> Reach(
        IEnumerable<string> seedIds,
        Func<string, IReadOnlySet<string>> next)
    {
        HashSet<string> visited = new(StringComparer.Ordinal);
        Queue<string> pending = new();

        foreach (string seedId in seedIds)
        {
            // Seeds are deduplicated on entry, so a repeated seed is enqueued only once and an
            // empty seed list yields an empty set.
            if (visited.Add(seedId))
            {
                pending.Enqueue(seedId);
            }
        }

        while (pending.Count > 0)
        {
            string id = pending.Dequeue();
            // A seed or reached id that is not in the registry, or is a Missing unit, stays in the
            // result but is never expanded. So a closure from an unknown id is just that id.
            if (!Units.TryGetValue(id, out CodeUnit? unit) || WaveUnitFacts.IsMissing(unit))
            {
                continue; // a Missing member absorbs the dependency without propagating it
            }

            foreach (string nextId in next(id))
            {
                // Add doubles as the visited check, so each id is enqueued at most once and cycles
                // end the walk.
                if (visited.Add(nextId))
                {
                    pending.Enqueue(nextId);
                }
            }
        }

        return visited;
    }

    /// <summary>
    /// Node → index of the dependency group that contains it, restricted to units in the registry
    /// (a stray dependent id is not a registry node). Built on first use and cached: the partition
    /// is a property of the registry, which is immutable per `CurGraph`.
    /// </summary>
    private Dictionary<string, int> NodeToGroup()
    {
        // The cache is filled on first use without locking; two concurrent first calls may each
        // build it, and the last assignment wins.
        if (_nodeToGroup is not null)
        {
            return _nodeToGroup;
        }

        // Edges to ids outside the registry are dropped before grouping, so strays never join or
        // link groups. Every registry id is a key even with no edges.
        IReadOnlyList<IReadOnlyList<string>> groups = DependencyGroups.FindAll(Units.Keys.ToDictionary(
            id => id,
            id => (IReadOnlySet<string>)new HashSet<string>(
                DependsOn(id).Where(Units.ContainsKey),
                StringComparer.Ordinal),
            StringComparer.Ordinal));

        _nodeToGroup = new Dictionary<string, int>(StringComparer.Ordinal);
        for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            foreach (string member in groups[groupIndex])
            {
                // Each member is assumed to appear in one group; if it appeared in more, the later
                // group index would overwrite it.
                _nodeToGroup[member] = groupIndex;
            }
        }

        return _nodeToGroup;
    }

    /// <summary>
    /// One shared empty set is returned for every unknown id; callers get it as read-only and must
    /// not cast it back to mutate it.
    /// </summary>
    private static readonly IReadOnlySet<string> Empty = new HashSet<string>(StringComparer.Ordinal);

    /// <summary>Records one dependency edge and its reverse labels.</summary>
    private static void AddEdge(
        string from,
        string to,
        IEnumerable<string>? relationTypes,
        ref Dictionary<string, HashSet<string>> dependsOn,
        ref Dictionary<string, HashSet<string>> requiredBy,
        ref Dictionary<string, HashSet<string>> writers,
        ref Dictionary<string, HashSet<string>> writes,
        ref Dictionary<(string, string), (bool ReadsTable, bool WritesTable)> relations)
    {
        // Empty or whitespace targets come from a dependency with a null id, which is coerced to
        // the empty string above; dropping them here keeps the labels free of a shared blank node.
        if (string.IsNullOrWhiteSpace(to) || to == from)
        {
            return; // a self edge carries no lineage
        }

        GetOrAdd(dependsOn, from).Add(to);
        GetOrAdd(requiredBy, to).Add(from);

        // The relation types say whether `from` reads or writes `to`. An edge that is not
        // classified as a write counts as a read, so an absent or unclassifiable bag reads.
        (bool ReadsTable, bool WritesTable) traits = RelationTypeClassifier.Classify(relationTypes);
        (bool ReadsTable, bool WritesTable) merged = relations.TryGetValue((from, to), out var existing)
            ? existing
            : default;
        // Traits are OR-ed with any earlier edge between the same pair, so a pair seen once as a
        // read and once as a write ends with both true. An edge whose classification is neither
        // read nor write still sets ReadsTable, because only a write is taken as not a read.
        relations[(from, to)] = (
            merged.ReadsTable || traits.ReadsTable || !traits.WritesTable,
            merged.WritesTable || traits.WritesTable);

        // Writers and writes are filled only for write edges, so WritersOf and WritesOf are
        // subsets of RequiredBy and DependsOn for the same ids.
        if (!traits.WritesTable)
        {
            return; // a read (or a view query) is not a lineage writer
        }

        // Both write labels are updated together so WritersOf(to) and WritesOf(from) stay exact
        // mirrors.
        GetOrAdd(writers, to).Add(from);
        GetOrAdd(writes, from).Add(to);
    }

    /// <summary>
    /// New sets use ordinal comparison to match the dictionary keys, so ids differing only in case
    /// stay distinct.
    /// </summary>
    private static HashSet<string> GetOrAdd(IDictionary<string, HashSet<string>> map, string key)
    {
        if (!map.TryGetValue(key, out HashSet<string>? set))
        {
            set = new HashSet<string>(StringComparer.Ordinal);
            map[key] = set;
        }

        return set;
    }
}
