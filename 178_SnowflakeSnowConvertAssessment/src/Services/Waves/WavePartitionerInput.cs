/*
 * Bundles what a partitioning run reads: the dependency graph, nodes by name, groups of node names
 * with a DAG over group indices, a lookup from node to group, prioritize patterns, and size
 * bounds.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;
using System.Collections.Generic;

using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.GraphBuilding;

internal sealed record WavePartitionerInput(
    DependencyCodeUnitsGraph<CodeUnit> Graph,
    IReadOnlyDictionary<string, CodeUnit> Nodes,
    IReadOnlyList<IReadOnlyList<string>> Groups,
    IReadOnlyDictionary<int, HashSet<int>> GroupDag,
    IReadOnlyDictionary<string, int> NodeToGroup,
    IReadOnlyList<string> PrioritizePatterns,
    int MinSize,
    int MaxSize,
    bool CategoryWavesEnabled)
{
    /// <summary>
    /// Starts as an empty ordinal set when no value is given; an object initializer can replace it.
    /// </summary>
    public IReadOnlySet<string> NonSeedNodes { get; init; } = new HashSet<string>(StringComparer.Ordinal);
}
