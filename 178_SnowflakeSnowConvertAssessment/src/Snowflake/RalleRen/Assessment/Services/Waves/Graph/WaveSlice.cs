namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// A downstream closure, split by how each unit takes part in the wave.
/// </summary>
/// <param name="SeedIds">The distinct seed identifiers the slice was built from.</param>
/// <param name="MemberIds">Ordinary units this wave will convert.</param>
/// <param name="AnchorIds">Reporting units reached by the wave, kept apart from its members.</param>
/// <param name="MissingIds">Referenced resources with no file in the inventory.</param>
/// <param name="LoaderIds">Deployable units that write a table the slice reads, added after the first walk.</param>
internal sealed record WaveSlice(
    IReadOnlyList<string> SeedIds,
    IReadOnlySet<string> MemberIds,
    IReadOnlySet<string> AnchorIds,
    IReadOnlySet<string> MissingIds,
    IReadOnlySet<string> LoaderIds)
{
    /// <summary>
    /// Anchors, missing references and loaders do not count, so a slice that reaches only reporting
    /// units is still empty.
    /// </summary>
    public bool IsEmpty => MemberIds.Count == 0;
}

internal static class WaveSliceBuilder
{
    public static WaveSlice Build(CurGraph graph, IReadOnlyCollection<string> seedIds)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(seedIds);

        var walk = new Walk(graph);
        walk.Close(seedIds);

        // Loaders are found only after the first walk, because the tables read are known only once
        // the closure exists; units already walked as members are left out.
        var loaderQueue = walk.TablesRead()
            .SelectMany(table => FlowRule.UpstreamWriters(graph, table))
            .Where(id => graph.TryGetUnit(id, out var unit)
                && WaveUnitFacts.IsDeployable(unit)
                && !walk.Members.Contains(id))
            .Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToList();

        // The same walk is reused, so its visited set keeps loaders from re-adding units the first
        // pass already reached, and their own closures join the slice.
        walk.Close(loaderQueue);

        // Duplicate seeds are dropped in first-seen order; loader identifiers are kept even if the
        // walk later records one as out of scope or missing.
        return new WaveSlice(
            seedIds.Distinct(StringComparer.Ordinal).ToList(),
            walk.Members,
            walk.Anchors,
            walk.Missing,
            new HashSet<string>(loaderQueue, StringComparer.Ordinal));
    }

    /// <summary>
    /// Builds a slice from the set the user chose, rather than from the closure beneath a seed. The flow is
    /// taken as given and nothing is walked again.
    /// </summary>
    /// <remarks>
    /// Walking this set would pull the rest of the closure back in and undo the selection, so no loaders are
    /// added either.
    /// </remarks>
    public static WaveSlice FromFlow(CurGraph graph, IReadOnlyCollection<string> seedIds, IReadOnlySet<string> flow)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(seedIds);
        ArgumentNullException.ThrowIfNull(flow);

        var members = new HashSet<string>(StringComparer.Ordinal);
        var anchors = new HashSet<string>(StringComparer.Ordinal);
        var missing = new HashSet<string>(StringComparer.Ordinal);

        // Out-of-scope units in the flow are dropped silently rather than recorded as missing.
        foreach (var id in flow)
        {
            if (!graph.TryGetUnit(id, out var unit) || WaveUnitFacts.IsMissing(unit))
            {
                missing.Add(id);
            }
            else if (unit.InScope != false)
            {
                (WaveUnitFacts.IsBi(unit) ? anchors : members).Add(id);
            }
        }

        return new WaveSlice(
            seedIds.Distinct(StringComparer.Ordinal).ToList(),
            members,
            anchors,
            missing,
            new HashSet<string>(StringComparer.Ordinal));
    }

    /// <summary>
    /// Adds units that belong to the wave but are not reachable downstream of its seed. Identifiers that do not
    /// resolve to a deployable unit are ignored.
    /// </summary>
    public static WaveSlice WithExtraMembers(this WaveSlice slice, CurGraph graph, IEnumerable<string> extraIds)
    {
        // A null list is treated as empty; only MemberIds changes, so extras are not checked
        // against anchors or missing.
        var extras = (extraIds ?? Array.Empty<string>())
            .Where(id => graph.TryGetUnit(id, out var unit) && WaveUnitFacts.IsDeployable(unit));

        var members = new HashSet<string>(slice.MemberIds.Concat(extras), StringComparer.Ordinal);
        return slice with { MemberIds = members };
    }

    /// <summary>
    /// Breadth-first walk along outgoing dependencies: unresolved or missing units are recorded as missing,
    /// out-of-scope units are skipped, reporting units become anchors and all others members, and the walk
    /// continues from every in-scope unit.
    /// </summary>
    private sealed class Walk(CurGraph graph)
    {
        private readonly HashSet<string> _visited = new(StringComparer.Ordinal);

        public HashSet<string> Members { get; } = new(StringComparer.Ordinal);

        public HashSet<string> Anchors { get; } = new(StringComparer.Ordinal);

        public HashSet<string> Missing { get; } = new(StringComparer.Ordinal);

        public void Close(IEnumerable<string> startIds)
        {
            var queue = new Queue<string>();
            foreach (var id in startIds)
            {
                // Marking ids visited as they are queued keeps a unit from being queued twice and
                // stops cycles in the dependency graph.
                if (_visited.Add(id))
                {
                    queue.Enqueue(id);
                }
            }

            while (queue.Count > 0)
            {
                var id = queue.Dequeue();

                if (!graph.TryGetUnit(id, out var unit) || WaveUnitFacts.IsMissing(unit))
                {
                    Missing.Add(id);
                    continue;
                }

                // Out-of-scope units are visited but not expanded, so anything reachable only
                // through them stays outside the slice.
                if (unit.InScope == false)
                {
                    continue;
                }

                (WaveUnitFacts.IsBi(unit) ? Anchors : Members).Add(id);

                foreach (var target in graph.DependsOn(id))
                {
                    if (_visited.Add(target))
                    {
                        queue.Enqueue(target);
                    }
                }
            }
        }

        /// <summary>
        /// A table counts as read only if it is itself a member, is loadable data and the reading
        /// edge is structural; both members and anchors count as readers.
        /// </summary>
        public IEnumerable<string> TablesRead()
        {
            return Members.Concat(Anchors)
                .SelectMany(reader => graph.DependsOn(reader)
                    .Where(target => Members.Contains(target)
                        && graph.TryGetUnit(target, out var unit)
                        && WaveUnitFacts.IsLoadableData(unit)
                        && graph.Relation(reader, target).ReadsTable))
                .Distinct(StringComparer.Ordinal)
                .ToList();
        }
    }
}
