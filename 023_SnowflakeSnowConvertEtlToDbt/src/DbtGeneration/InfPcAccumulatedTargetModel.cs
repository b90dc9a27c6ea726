using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// One leg inside an <see cref="InfPcAccumulatedTargetModel"/>: the CTE inner query, its output
/// columns, the update-strategy operations of the leg, the upstream model it refers to and the
/// target transformation it comes from.
/// </summary>
public record InfPcAccumulatedTargetLeg(
    SqlSelect CteInnerQuery,
    SqlExpr[] OutputColumns,
    UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations LegOperations,
    string UpstreamModelRef,
    TargetTransformation SourceTransformation);

/// <summary>
/// A dbt model that accumulates several target legs, with its mart name, alias, metadata,
/// source transformation and pre/post hooks.
/// </summary>
public record InfPcAccumulatedTargetModel(
    string MartName,
    string Alias,
    DbtArtifactMetadata Metadata,
    Transformation Transformation,
    List<InfPcAccumulatedTargetLeg> Legs,
    List<string> PreHooks,
    List<string> PostHooks);
