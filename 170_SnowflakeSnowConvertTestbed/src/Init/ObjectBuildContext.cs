using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Carries the per-artifact context through the <c>InitCommand</c> builder dispatch.
/// </summary>
internal sealed record ObjectBuildContext(
    TestbedArtifact Artifact,
    string Stem,
    string ObjectType,
    string? CodeUnitId,
    string? ArtifactsPath,
    TestbedStateAccumulator Accumulator,
    string? SourceDatabase = null,
    string? SourceSchema = null,
    string? SourceName = null,
    string? TargetDatabase = null,
    string? TargetSchema = null,
    string? TargetName = null,
    IReadOnlyDictionary<string, bool>? ColumnCaseInsensitive = null,
    string? ReturnKind = null);
