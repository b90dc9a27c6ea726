/*
 * Ranks a set of wave members by dependency depth. Dependency edges are first cut down to those
 * between members. Cycles are then collapsed into groups through `DependencyGroups`. Groups are
 * ranked in dependency order, and each member takes its group's rank.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph
{
    /// <summary>
    /// Ranks wave members by the longest dependency chain below them; members
    /// of one dependency cycle share a rank.
    /// </summary>
    internal static class WaveRanker
    {
        /// <exception cref="ArgumentNullException"><paramref name="graph" /> or <paramref name="memberIds" /> is <c>null</c>.</exception>
        public static IReadOnlyDictionary<string, int> Rank(CurGraph graph, IReadOnlyCollection<string> memberIds)
        {
            ArgumentNullException.ThrowIfNull(graph);
            ArgumentNullException.ThrowIfNull(memberIds);

            var members = new HashSet<string>(memberIds, StringComparer.Ordinal);
            // Dependencies outside the member set are dropped, so units that are not members never
            // raise a rank.
            var dependsOn = members.ToDictionary<string, string, IReadOnlySet<string>>(
                id => id,
                id => new HashSet<string>(graph.DependsOn(id).Where(members.Contains), StringComparer.Ordinal),
                StringComparer.Ordinal);

            var groups = DependencyGroups.FindAll(dependsOn);
            var (groupDependsOn, nodeToGroup) = DependencyGroups.BuildDag(dependsOn, groups);
            var groupRanks = LongestPathRanks(groupDependsOn);

            return members.ToDictionary(id => id, id => groupRanks[nodeToGroup[id]], StringComparer.Ordinal);
        }

        private static Dictionary<int, int> LongestPathRanks(IReadOnlyDictionary<int, HashSet<int>> dependsOn)
        {
            // Counts, for each group, the dependencies not yet ranked.
            var remaining = dependsOn.ToDictionary(entry => entry.Key, entry => entry.Value.Count);
            var dependents = dependsOn.Keys.ToDictionary(group => group, _ => new List<int>());
            foreach (var (group, dependencies) in dependsOn)
            {
                foreach (var dependency in dependencies)
                {
                    dependents[dependency].Add(group);
                }
            }

            var ranks = new Dictionary<int, int>();
            // Starts from groups with no dependencies, in ascending order, so processing runs in a
            // fixed order.
            var ready = new Queue<int>(remaining.Where(entry => entry.Value == 0).Select(entry => entry.Key).Order());
            while (ready.Count > 0)
            {
                var group = ready.Dequeue();
                // A group is queued only once all its dependencies are ranked. For example, A with
                // no dependencies gets 1, B depending on A gets 2, and C depending on A and B gets
                // 3.
                ranks[group] = 1 + dependsOn[group].Select(dependency => ranks[dependency]).DefaultIfEmpty(0).Max();

                foreach (var dependent in dependents[group])
                {
                    // The last dependency to be ranked releases the dependent group into the
                    // queue.
                    if (--remaining[dependent] == 0)
                    {
                        ready.Enqueue(dependent);
                    }
                }
            }

            return ranks;
        }
    }
}
