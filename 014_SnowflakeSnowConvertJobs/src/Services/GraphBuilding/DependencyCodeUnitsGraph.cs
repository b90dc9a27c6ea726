/*
 * Holds a dependency graph of code units as two adjacency maps keyed by string id. Forward maps a
 * node to the ids it depends on, Reverse maps it to the ids that depend on it, and Nodes gives the
 * unit for each id. Lookups for ids absent from a map return a shared empty set or zero instead of
 * throwing.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.GraphBuilding;

public sealed record DependencyCodeUnitsGraph<TNode>
    where TNode : CodeUnit
{
    public required IReadOnlyDictionary<string, IReadOnlySet<string>> Forward { get; init; }

    public required IReadOnlyDictionary<string, IReadOnlySet<string>> Reverse { get; init; }

    public required IReadOnlyDictionary<string, TNode> Nodes { get; init; }

    private IReadOnlySet<string>? _allNodeIds;
    /// <summary>
    /// Built on first read and cached, so later reads return the same set.
    /// </summary>
    public IReadOnlySet<string> AllNodeIds => _allNodeIds ??= ComputeAllNodeIds();
    private static readonly IReadOnlySet<string> EmptySet = new HashSet<string>();
    /// <summary>
    /// Unions only the keys of both maps, compared ordinally; an id that appears only inside a set
    /// is not included.
    /// </summary>
    private IReadOnlySet<string> ComputeAllNodeIds()
    {
        var ids = new HashSet<string>(Forward.Keys, StringComparer.Ordinal);
        foreach (var id in Reverse.Keys)
        {
            ids.Add(id);
        }
        return ids;
    }

    public IReadOnlySet<string> DirectDeps(string id)
      => Forward.TryGetValue(id, out var set) ? set : EmptySet;

    public IReadOnlySet<string> DirectDependents(string id)
        => Reverse.TryGetValue(id, out var set) ? set : EmptySet;

    public int DirectDepsCount(string id)
        => Forward.TryGetValue(id, out var set) ? set.Count : 0;

    public int DirectDependentsCount(string id)
        => Reverse.TryGetValue(id, out var set) ? set.Count : 0;
}
