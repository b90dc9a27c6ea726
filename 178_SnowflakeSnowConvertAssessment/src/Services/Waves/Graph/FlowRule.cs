using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph
{
    /// <summary>
    /// What a wave carries when assembling around its roots: the writers a
    /// member's data comes from, what a pipeline root writes and what depends
    /// on it, and the units a member depends on.
    /// </summary>
    internal static class FlowRule
    {
        /// <summary>
        /// How many recorded writers turn a table into shared infrastructure.
        /// The writers of a table this many units write are not followed.
        /// </summary>
        public const int SharedSinkWriters = 10;

        /// <summary>
        /// How many tables a writer has to write to before it counts as a hub
        /// and is left out whenever another writer speaks for the table.
        /// </summary>
        public const int HubWriterTables = 20;

        /// <summary>
        /// Whether the table or procedure is shared infrastructure: ten or more
        /// units are recorded writing into it.
        /// </summary>
        public static bool IsSharedSink(CurGraph graph, string id)
        {
            // Ten is the threshold itself, so a table with exactly ten writers is already a shared
            // sink and keeps no upstream writers.
            return graph.WritersOf(id).Count >= SharedSinkWriters;
        }

        /// <summary>
        /// Whether the writer is a hub: it writes to <see cref="HubWriterTables" />
        /// tables or more.
        /// </summary>
        public static bool IsHubWriter(CurGraph graph, string id)
        {
            return graph.TablesWrittenBy(id) >= HubWriterTables;
        }

        /// <summary>
        /// The writers a member's upstream context stops at. A shared sink keeps
        /// none; everything else keeps its producers.
        /// </summary>
        public static IReadOnlySet<string> UpstreamWriters(CurGraph graph, string id)
        {
            // A fresh empty set is returned per call, so callers can never share or alter a common
            // instance.
            return IsSharedSink(graph, id)
                ? new HashSet<string>(StringComparer.Ordinal)
                : ProducersOf(graph, id);
        }

        /// <summary>
        /// The writers a root's own sources come from - its producers, whether
        /// or not the root is a shared sink.
        /// </summary>
        public static IReadOnlySet<string> RootWriters(CurGraph graph, string id)
        {
            // Unlike members, a root keeps its producers even when it is a shared sink, so a
            // root's own sources always travel with it.
            return ProducersOf(graph, id);
        }

        /// <summary>
        /// Every writer of the table or procedure, minus the hubs when some
        /// non-hub writer remains. When every writer is a hub, all of them are
        /// kept.
        /// </summary>
        private static IReadOnlySet<string> ProducersOf(CurGraph graph, string id)
        {
            var writers = graph.WritersOf(id);
            var producers = writers
                .Where(writer => !IsHubWriter(graph, writer))
                .ToHashSet(StringComparer.Ordinal);

            // Falling back to the full writer set means a table written only by hubs still keeps
            // its producers rather than losing them all.
            return producers.Count > 0 ? producers : writers;
        }

        /// <summary>
        /// Walks the graph from the given roots and returns the ids the roots'
        /// waves carry. When some root is a pipeline seed, only the roots' own
        /// writers are followed, together with what each unit writes and, for
        /// roots and units whose writers are already carried, the units that
        /// require them. Every unit that is not missing also carries the
        /// non-container units it depends on.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="graph" /> or <paramref name="rootIds" /> is <c>null</c>.</exception>
        public static IReadOnlySet<string> Walk(CurGraph graph, IEnumerable<string> rootIds)
        {
            ArgumentNullException.ThrowIfNull(graph);
            ArgumentNullException.ThrowIfNull(rootIds);

            var flow = new HashSet<string>(StringComparer.Ordinal);
            var queue = new Queue<string>();

            void Add(string id)
            {
                // Enqueueing only on a first insert keeps each id processed once, so cycles in the
                // graph cannot loop forever.
                if (flow.Add(id))
                {
                    queue.Enqueue(id);
                }
            }

            var roots = rootIds.ToHashSet(StringComparer.Ordinal);
            // Pipeline mode is decided once for the whole walk: one seed among the roots switches
            // every visited unit to the pipeline rules.
            var pipeline = roots.Any(id => IsPipelineSeed(graph, id));

            foreach (var root in roots)
            {
                Add(root);
            }

            while (queue.Count > 0)
            {
                var id = queue.Dequeue();

                IEnumerable<string> writers = Array.Empty<string>();
                // In pipeline mode only roots follow their writers; other units reach upstream
                // only through their dependencies, which keeps the wave from spreading back
                // through shared producers.
                if (!pipeline || roots.Contains(id))
                {
                    writers = roots.Contains(id) ? RootWriters(graph, id) : UpstreamWriters(graph, id);
                }

                foreach (var writer in writers)
                {
                    Add(writer);
                }

                if (pipeline)
                {
                    foreach (var written in graph.WritesOf(id))
                    {
                        Add(written);
                    }

                    // Dependents are pulled in only from roots or from units whose data already
                    // comes from the flow, so the walk stays on the path the roots feed.
                    if (roots.Contains(id) || graph.WritersOf(id).Any(flow.Contains))
                    {
                        foreach (var dependent in graph.RequiredBy(id))
                        {
                            var relation = graph.Relation(dependent, id);
                            // Item1 must hold and Item2 must not for the dependent to join; any
                            // other relation leaves it out.
                            if (relation.Item1 && !relation.Item2)
                            {
                                Add(dependent);
                            }
                        }
                    }
                }

                // Missing units have no known dependencies worth following, so only their writers
                // and writes are walked.
                if (graph.TryGetUnit(id, out var unit) && !WaveUnitFacts.IsMissing(unit))
                {
                    foreach (var dependency in graph.DependsOn(id))
                    {
                        if (!graph.Relation(id, dependency).Item1)
                        {
                            continue;
                        }

                        // Containers are never carried as dependencies, but an id with no unit
                        // record still is.
                        if (!graph.TryGetUnit(dependency, out var dependencyUnit) || !WaveUnitFacts.IsContainer(dependencyUnit))
                        {
                            Add(dependency);
                        }
                    }
                }
            }

            return flow;
        }

        /// <summary>
        /// The out-of-scope units of a flow that nothing in the flow continues
        /// from, in ordinal order.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="graph" /> or <paramref name="flow" /> is <c>null</c>.</exception>
        public static IReadOnlyList<string> Ends(CurGraph graph, IReadOnlySet<string> flow)
        {
            ArgumentNullException.ThrowIfNull(graph);
            ArgumentNullException.ThrowIfNull(flow);

            return flow
                .Where(id => IsEnd(graph, id, flow))
                .Order(StringComparer.Ordinal)
                .ToList();
        }

        private static bool IsEnd(CurGraph graph, string id, IReadOnlySet<string> flow)
        {
            // InScope must be exactly false; a null InScope does not count as out of scope.
            if (!graph.TryGetUnit(id, out var unit) || WaveUnitFacts.IsContainer(unit) || unit.InScope != false)
            {
                return false;
            }

            if (graph.WritesOf(id).Any(flow.Contains))
            {
                return false;
            }

            // A unit still counts as an end when flow members require it through relations whose
            // Item1 is false.
            return !graph.RequiredBy(id).Any(dependent =>
                flow.Contains(dependent) && graph.Relation(dependent, id).Item1);
        }

        private static bool IsPipelineSeed(CurGraph graph, string id)
        {
            if (!graph.TryGetUnit(id, out var unit))
            {
                return false;
            }

            if (WaveUnitFacts.IsMissing(unit))
            {
                // A missing unit is treated as a pipeline seed only when something is recorded
                // writing into it.
                return graph.WritersOf(id).Count > 0;
            }

            return unit.Kind is CodeUnitKind.Etl or CodeUnitKind.Orchestration
                || WaveUnitFacts.ObjectTypeOf(unit) is ObjectType.Job or ObjectType.Task;
        }
    }
}
