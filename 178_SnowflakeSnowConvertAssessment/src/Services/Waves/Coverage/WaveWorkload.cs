using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// The part of a parsed project a use case is actually about, worked out once so the coverage
/// numbers and the report agree about what "object" means.
internal sealed class WaveWorkload
{
    private WaveWorkload(
        CurGraph graph,
        IReadOnlyList<string> objects,
        IReadOnlyList<WaveRoot> roots,
        IReadOnlyDictionary<string, string> plumbing,
        IReadOnlyDictionary<string, WaveRootRole> roles)
    {
        Graph = graph;
        Objects = objects;
        Roots = roots;
        Plumbing = plumbing;
        Roles = roles;
        // A root counts as meaningful only if it is not plumbing, so Roles, which holds only
        // meaningful roots, has an entry for every root looked up on the next line.
        MeaningfulRoots = roots.Where(root => !plumbing.ContainsKey(root.Id)).ToList();
        // The indexer throws if a meaningful root has no role, so Roles must be classified from
        // exactly the non-plumbing roots.
        BusinessRoots = MeaningfulRoots.Where(root => roles[root.Id].Role != "dataOnly").ToList();
        // Coverage is built from meaningful roots only, so a plumbing root never pulls its objects
        // into Reachable.
        Reachable = Covered(graph, MeaningfulRoots.Select(root => root.Id).ToList());
        BusinessReachable = Covered(graph, BusinessRoots.Select(root => root.Id).ToList());
    }

    public CurGraph Graph { get; }

    /// Every deployable unit the project holds: the objects a use case is made of.
    public IReadOnlyList<string> Objects { get; }

    /// Every root found in the graph.
    public IReadOnlyList<WaveRoot> Roots { get; }

    /// The roots a coverage number counts actual work from: every root that is not plumbing.
    public IReadOnlyList<WaveRoot> MeaningfulRoots { get; }

    /// The meaningful roots whose role is not data-only.
    public IReadOnlyList<WaveRoot> BusinessRoots { get; }

    /// The objects classified as technical plumbing, with the kind they were classified as.
    public IReadOnlyDictionary<string, string> Plumbing { get; }

    /// The role of each meaningful root.
    public IReadOnlyDictionary<string, WaveRootRole> Roles { get; }

    /// Objects reachable from any meaningful root, roots that are objects included.
    public IReadOnlySet<string> Reachable { get; }

    /// The objects reachable from the business roots.
    public IReadOnlySet<string> BusinessReachable { get; }

    public static WaveWorkload Analyze(CurGraph graph)
    {
        // Ids are sorted ordinally so the object list, and everything built from it, comes out in
        // the same order on every run.
        ArgumentNullException.ThrowIfNull(graph);
        var technical = new TechnicalObjects(graph.Units.Values);
        var objects = graph.Units
            .Where(entry => IsObject(entry.Value))
            .Select(entry => entry.Key)
            .Order(StringComparer.Ordinal)
            .ToList();
        // Only objects are tested for plumbing; a container or non-deployable unit never lands
        // here even if its kind would match.
        var plumbing = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var id in objects)
        {
            if (technical.Kind(graph.Units[id]) is { } kind)
            {
                plumbing[id] = kind;
            }
        }
        var roots = WaveRoots.Find(graph);
        // Plumbing is settled before roles, because roles are classified only for roots that are
        // not plumbing.
        var roles = WaveRootRoles.Classify(graph, roots.Where(root => !plumbing.ContainsKey(root.Id)));
        return new WaveWorkload(graph, objects, roots, plumbing, roles);
    }

    /// <summary>
    /// An object is deployable and is not a container, so containers never count toward coverage.
    /// </summary>
    public static bool IsObject(CodeUnit unit)
    {
        return WaveUnitFacts.IsDeployable(unit) && !WaveUnitFacts.IsContainer(unit);
    }

    /// The objects reachable from the given roots, roots themselves included when they are
    /// objects. Empty when no roots are given.
    public static IReadOnlySet<string> Covered(CurGraph graph, IReadOnlyCollection<string> seedIds) =>
        seedIds.Count == 0
            ? new HashSet<string>(StringComparer.Ordinal)
            : WaveSliceBuilder.Build(graph, seedIds)
                .MemberIds
                .Where(id => IsObject(graph.Units[id]))
                .ToHashSet(StringComparer.Ordinal);
}
