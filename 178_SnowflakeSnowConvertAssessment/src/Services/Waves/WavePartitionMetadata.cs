/*
 * Holds the data gathered for one wave partition: its node names, the group ids and group nodes
 * picked for it, root and leaf node sets, dependency counters and counts per node type. Every
 * collection starts empty and is filled from outside this class.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;
using System.Collections.Generic;

internal sealed class WavePartitionMetadata
{
    public List<int> PickedGroupIds { get; } = new();

    public List<string> PickedGroupNodes { get; } = new();
    public List<string> Nodes { get; } = new();
    public int PartitionNumber { get; set; } = 0;
    /// <summary>
    /// Computed from Nodes on each read, so it follows later additions to Nodes; PickedGroupNodes
    /// does not count toward it.
    /// </summary>
    public int Size => Nodes.Count;
    public PartitionKind PartitionType { get; set; }
    public bool IsSimpleObjectWave { get; set; } = false;
    public HashSet<string> RootNodes { get; } = new();
    public HashSet<string> LeafNodes { get; } = new();
    public Dictionary<int, int> DependenciesByPartition { get; } = new();
    /// <summary>
    /// Keys compare by ordinal, so type names that differ only in case are kept as separate
    /// entries.
    /// </summary>
    public Dictionary<string, int> NodeTypes { get; } = new(StringComparer.Ordinal);
    public int InternalDependencies { get; set; } = 0;
    public int ExternalDependencies { get; set; } = 0;
}
