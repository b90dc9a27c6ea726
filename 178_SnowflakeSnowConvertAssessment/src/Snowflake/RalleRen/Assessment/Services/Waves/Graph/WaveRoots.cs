using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// Finds the plannable graph units that are not depended upon by other plannable units. Roots are the natural
/// seeds from which a wave's dependency closure is built.
/// </summary>
internal static class WaveRoots
{
    /// <summary>
    /// A unit is plannable unless it is missing, explicitly out of scope or a container; a null
    /// InScope still counts as in scope.
    /// </summary>
    public static bool IsPlannable(CodeUnit unit)
    {
        return !WaveUnitFacts.IsMissing(unit)
            && unit.InScope != false && !WaveUnitFacts.IsContainer(unit);
    }

    public static IReadOnlyList<WaveRoot> Find(CurGraph graph)
    {
        ArgumentNullException.ThrowIfNull(graph);

        var roots = new List<WaveRoot>();
        // Ordinal key order makes the root list the same on every run, whatever order the graph's
        // dictionary yields.
        foreach (var (id, unit) in graph.Units.OrderBy(entry => entry.Key, StringComparer.Ordinal))
        {
            if (!IsPlannable(unit))
            {
                continue;
            }

            if (graph.ExternalDependents(id).Any(dependent => IsPlannable(graph, dependent)))
            {
                continue;
            }

            // A root stands alone when every unit it depends on resolves to a container, so a root
            // with no dependencies at all also stands alone.
            var standsAlone = !graph.DependsOn(id).Any(target => !graph.TryGetUnit(target, out var targetUnit) || !WaveUnitFacts.IsContainer(targetUnit));
            roots.Add(new WaveRoot(id, standsAlone));
        }

        return roots;
    }

    private static bool IsPlannable(CurGraph graph, string id)
        => graph.TryGetUnit(id, out var unit) && IsPlannable(unit);
}
