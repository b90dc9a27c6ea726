using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
///     Plans the deployment of CycleAffected code units, which cannot be placed in the
///     ordinary dependency-ordered stream because their dependencies form cycles.
///
///     Nothing here is ordered by anything but identifiers alone - the input list order
///     carries no meaning, so every tie and every component's internal order is either
///     intrinsic or id-ordinal.
/// </summary>
public static class CycleAffectedDeploymentPlan
{
    /// <summary>
    ///     The rank of a cycle-affected placement, ahead of every ordinary unit (which all
    ///     carry a non-negative <see cref="CodeUnit.ExecutionOrder" />).
    /// </summary>
    public const int CycleAffectedRank = -1;

    /// <summary>
    ///     The placements of the CycleAffected units among themselves, layered from
    ///     <paramref name="firstOrder" />. Dependencies on units outside the group are ignored;
    ///     a table's foreign-key edges inside its own strongly connected component are dropped
    ///     so the cycle can be broken.
    /// </summary>
    public static IReadOnlyDictionary<string, Placement> Plan(
        IReadOnlyList<CodeUnit> cycleAffected,
        int firstOrder)
    {
        // Units without an id are skipped, and the first unit with a given id wins, so duplicate
        // ids in the input never raise.
        var byId = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in cycleAffected)
            if (!string.IsNullOrEmpty(unit.Id))
                byId.TryAdd(unit.Id, unit);

        // Every kept id gets an entry, even with no edges, so later lookups by id always succeed.
        var dependencies = byId.Keys.ToDictionary(id => id, _ => new List<(string Id, bool IsForeignKey)>());
        foreach (var (id, unit) in byId)
        foreach (var dependency in unit.Dependencies?.DependsOn ?? [])
            if (!string.IsNullOrEmpty(dependency.Id) && byId.ContainsKey(dependency.Id))
                dependencies[id].Add((dependency.Id, RelationTypeClassifier.IsForeignKey(dependency.RelationTypes)));

        // Components are computed over all in-group edges, foreign keys included, so a table can
        // tell whether a foreign key stays inside its own cycle.
        var component = StronglyConnectedComponents(
            dependencies.ToDictionary(kv => kv.Key, kv => kv.Value.Select(e => e.Id).ToList()));

        var placements = new Dictionary<string, Placement>(StringComparer.Ordinal);
        var dependsOn = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        foreach (var (id, edges) in dependencies)
        {
            // A table counts as a member only when at least one foreign-key edge stays inside its
            // own component; a table whose foreign keys all point out of its cycle keeps every
            // edge.
            var isMember = byId[id].Target?.ObjectType == ObjectType.Table
                && edges.Any(e => e.IsForeignKey && component[e.Id] == component[id]);
            placements[id] = new Placement(
                firstOrder,
                isMember);
            // Self-edges are dropped so a unit never waits on itself. A member also loses its
            // in-component foreign-key edges, which is what lets the cycle be broken.
            dependsOn[id] = edges
                .Where(e => e.Id != id && (!isMember || !e.IsForeignKey || component[e.Id] != component[id]))
                .Select(e => e.Id)
                .Distinct(StringComparer.Ordinal)
                .ToList();
        }

        // Layer numbers count from zero, so with firstOrder 5, units in layers 0, 1 and 2 deploy
        // at orders 5, 6 and 7.
        foreach (var (id, layer) in Layer(dependsOn))
            placements[id] = placements[id] with { DeploymentOrder = firstOrder + layer };

        return placements;
    }

    // Greedy layering: each layer holds every unit whose dependencies are all placed, in id
    // order. When a cycle leaves none ready, one unit is forced through whose dependencies are
    // all placed or inside its own component.
    private static IEnumerable<(string Id, int Layer)> Layer(Dictionary<string, List<string>> dependsOn)
    {
        // Components are recomputed because dropping foreign-key edges may have split cycles
        // apart.
        var component = StronglyConnectedComponents(dependsOn);
        var remaining = new SortedSet<string>(dependsOn.Keys, StringComparer.Ordinal);
        var placed = new HashSet<string>(StringComparer.Ordinal);

        // Each pass places at least one unit, so the loop always ends.
        for (var layer = 0; remaining.Count > 0; layer++)
        {
            var ready = remaining.Where(id => dependsOn[id].All(placed.Contains)).ToList();
            // First() cannot fail here: every remaining unit's missing dependencies lie in
            // remaining components, and in the condensed graph some component has no outside
            // dependency left, so its members qualify. The SortedSet makes the forced unit the
            // smallest such id.
            if (ready.Count == 0)
                ready = [remaining.First(id => dependsOn[id].All(d => placed.Contains(d)
                    || component[d] == component[id]))];
            remaining.ExceptWith(ready);
            placed.UnionWith(ready);
            foreach (var id in ready)
                yield return (id, layer);
        }
    }

    private static Dictionary<string, int> StronglyConnectedComponents(
        Dictionary<string, List<string>> dependsOn)
    {
        // Kosaraju: post-order on the dependency graph, then reachability on the reversed one,
        // in reverse post-order. Each stack frame holds a node and its next child index.
        var order = new List<string>();
        var visited = new HashSet<string>(StringComparer.Ordinal);
        // Starting points and child order follow the id order and the stored edge lists, so the
        // numbering is the same on every run.
        foreach (var start in dependsOn.Keys.OrderBy(id => id, StringComparer.Ordinal))
        {
            if (!visited.Add(start))
                continue;
            var stack = new Stack<(string Id, int Child)>();
            stack.Push((start, 0));
            while (stack.Count > 0)
            {
                // The frame is pushed back with the next child index before the child is pushed,
                // so the node is emitted only after all its children finish.
                var (id, child) = stack.Pop();
                var children = dependsOn[id];
                if (child < children.Count)
                {
                    stack.Push((id, child + 1));
                    if (visited.Add(children[child]))
                        stack.Push((children[child], 0));
                }
                else
                {
                    order.Add(id);
                }
            }
        }

        // A dependency id absent from the keys would throw here; Plan only passes edges whose
        // targets are keys.
        var reverse = dependsOn.Keys.ToDictionary(id => id, _ => new List<string>());
        foreach (var (id, children) in dependsOn)
        foreach (var child in children)
            reverse[child].Add(id);

        var component = new Dictionary<string, int>(StringComparer.Ordinal);
        var components = 0;
        // Walking post-order backwards over reversed edges collects exactly one strongly connected
        // component per new root.
        for (var i = order.Count - 1; i >= 0; i--)
        {
            if (component.ContainsKey(order[i]))
                continue;
            var stack = new Stack<string>();
            stack.Push(order[i]);
            component[order[i]] = components;
            while (stack.Count > 0)
                foreach (var next in reverse[stack.Pop()])
                    if (component.TryAdd(next, components))
                        stack.Push(next);
            components++;
        }

        return component;
    }

    /// <param name="IsForeignKeyCycleMember">
    ///     Whether the unit is a table with a foreign-key dependency inside its own strongly
    ///     connected component.
    /// </param>
    public sealed record Placement(int DeploymentOrder, bool IsForeignKeyCycleMember);
}
