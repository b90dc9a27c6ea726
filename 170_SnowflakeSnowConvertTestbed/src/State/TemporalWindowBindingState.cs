/*
 * Immutable MessagePack records describe a binding as six table and column name strings, two
 * string lists and a list of nested column/value filter records.
 */
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record TemporalWindowBindingState
{
    [Key(0)] public required string BindingId { get; init; } = string.Empty;

    [Key(1)] public required string ChildTable { get; init; } = string.Empty;

    [Key(2)] public required string ChildDateColumn { get; init; } = string.Empty;

    [Key(3)] public required string ParentTable { get; init; } = string.Empty;

    [Key(4)] public required string ParentFromColumn { get; init; } = string.Empty;

    [Key(5)] public required string ParentToColumn { get; init; } = string.Empty;

    /// <summary>
    /// The required modifier forces callers to assign the list anyway, so the [] default never
    /// stands on its own. Key indexes fix each value's array position, so renumbering them breaks
    /// data that was already serialized.
    /// </summary>
    [Key(6)] public required IReadOnlyList<string> ChildKeyColumns { get; init; } = [];

    [Key(7)] public required IReadOnlyList<string> ParentKeyColumns { get; init; } = [];

    [Key(8)] public required IReadOnlyList<TemporalWindowFilterState> ParentFilters { get; init; } = [];
}

/// <summary>
/// Element type of ParentFilters. Its keys start again at 0, separate from the outer record's keys.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record TemporalWindowFilterState
{
    [Key(0)] public required string Column { get; init; } = string.Empty;

    [Key(1)] public required string Value { get; init; } = string.Empty;
}
