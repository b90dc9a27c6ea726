using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Result of a topological analysis of a data flow.
/// </summary>
/// <param name="TopologicalOrder">
/// Entities in topological order.
/// </param>
/// <param name="OutDegree">
/// Number of outgoing edges per entity.
/// </param>
/// <param name="Successors">
/// Downstream entity references keyed by producing entity.
/// </param>
public readonly record struct DataFlowTopologyAnalysis(
    IReadOnlyList<Transformation> TopologicalOrder,
    IReadOnlyDictionary<Transformation, int> OutDegree,
    IReadOnlyDictionary<Transformation, IReadOnlyList<Transformation>> Successors);
