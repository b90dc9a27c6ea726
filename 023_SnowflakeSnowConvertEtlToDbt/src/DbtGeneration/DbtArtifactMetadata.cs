/*
 * Immutable bundle of optional per-artifact dbt settings: tags, materialization, hooks,
 * incremental and merge options, target naming variables, column lists and an update-strategy
 * replay plan; every member defaults to null or false except MergeUpdateLegInsertsUnmatched, which
 * defaults to true.
 */
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// As a positional record it compares by value, and a `with` expression can copy it while changing
/// single settings.
/// </summary>
public record DbtArtifactMetadata(
    string[]? Tags = null,
    DbtModelMaterialization? Materialization = null,
    string? PreHook = null,
    string? PostHook = null,
    string? IncrementalStrategy = null,
    object? UniqueKey = null,
    string[]? MergeUpdateColumns = null,
    string? TargetSchema = null,
    string? AliasVar = null,
    string? SchemaVar = null,
    string? DatabaseVar = null,
    string? TargetDatabase = null,
    bool TargetSchemaIsAbsolute = false,
    string[]? TargetColumnNames = null,
    UpdateStrategyReplayPlan? UpdateStrategyReplay = null,
    string[][]? MergeUpdateLegs = null,
    bool MergeUpdateLegInsertsUnmatched = true);
