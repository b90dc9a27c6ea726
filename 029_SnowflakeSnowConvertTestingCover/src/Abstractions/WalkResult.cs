/*
 * Immutable pair of coverable nodes and nested call target strings produced by a source walk.
 */
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

public readonly record struct WalkResult(
    IReadOnlyList<CoverableNode> Nodes,
    IReadOnlyList<string> NestedCallTargets);
