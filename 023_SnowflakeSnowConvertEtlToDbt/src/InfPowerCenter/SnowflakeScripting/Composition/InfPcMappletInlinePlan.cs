using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Plan used when inlining a mapplet body.
/// </summary>
/// <param name="Topo">Topological order of the mapplet's transformations.</param>
/// <param name="Dag">Dependency graph of the mapplet's transformations.</param>
public readonly record struct InfPcMappletInlinePlan(
    IReadOnlyList<Transformation> Topo,
    DagPipeline<Transformation> Dag
);
