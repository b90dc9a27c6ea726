using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;

/// <summary>
/// Walks a flow's reachable member set over the discovered CUR graph, reusing
/// the <see cref="FlowRule"/> traversal, and resolves each candidate id against
/// <see cref="CurGraph"/> to the deduplicated, ordinally sorted deployable
/// (non-container) unit ids. Identity and structure only: this classifies nothing.
/// </summary>
internal static class UseCaseMembership
{
    /// <summary>
    /// Walks the closure of <paramref name="anchorIds"/> over
    /// <paramref name="graph"/> by delegating to <see cref="FlowRule.Walk"/>.
    /// Returns the reached ids of every kind; <see cref="Deployable"/> narrows
    /// them to the member ids of interest.
    /// </summary>
    /// <param name="graph">The CUR graph being walked; only read.</param>
    /// <param name="anchorIds">The flow's anchors.</param>
    /// <returns>The reachable set, every kind.</returns>
    public static IReadOnlySet<string> Walk(CurGraph graph, IEnumerable<string> anchorIds)
        => FlowRule.Walk(graph, anchorIds);

    /// <summary>
    /// Narrows an id set to the flow's member ids of interest.
    /// Each id is resolved against <see cref="CurGraph"/>; only ids resolving to
    /// a deployable, non-container unit survive. Containers and ids absent from
    /// the graph are dropped. The projection is deduplicated and ordinally
    /// sorted, so the list is deterministic regardless of <paramref name="ids"/>'
    /// iteration order.
    /// </summary>
    /// <param name="graph">The CUR graph the ids are resolved against.</param>
    /// <param name="ids">Candidate unit ids (typically a <see cref="Walk"/> result).</param>
    /// <returns>Distinct deployable non-container member unit ids, ordinally sorted.</returns>
    public static IReadOnlyList<string> Deployable(CurGraph graph, IEnumerable<string> ids)
        => ids.Where(id => graph.TryGetUnit(id, out CodeUnitRegistry.CodeUnit? unit)
                         && WaveUnitFacts.IsDeployable(unit)
                         && !WaveUnitFacts.IsContainer(unit))
              .Distinct(StringComparer.Ordinal)
              .Order(StringComparer.Ordinal)
              .ToList();
}
