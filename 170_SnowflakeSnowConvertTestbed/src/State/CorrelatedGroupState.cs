using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// One source table of a correlated-row group (spec
/// 02_spec_insert_values.md correlated_groups + misc rule 11): the
/// generator emits two shapes per reachable table; SampleTuples is that
/// table's own Columns subsequence of the shared tuple set, in encounter
/// order.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record CorrelatedGroupTableState
{
    [Key(0)]
    public string Table { get; init; } = string.Empty;

    [Key(1)]
    public IReadOnlyList<string> Columns { get; init; } = [];
}

/// <summary>
/// Per-fixture correlated-row promise: the state-declared columns that
/// must fold into one multi-row INSERT ... VALUES across every parseable
/// source table. Repeat (misc rule 11) is how many times the whole
/// per-table pair repeats.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record CorrelatedGroupState
{
    [Key(0)]
    public string GroupId { get; init; } = string.Empty;

    [Key(1)]
    public IReadOnlyList<CorrelatedGroupTableState> Tables { get; init; } = [];

    /// <summary>
    /// Each table's Columns is a subsequence of these, and SampleTuples rows follow this column
    /// order.
    /// </summary>
    [Key(2)]
    public IReadOnlyList<string> TupleColumns { get; init; } = [];

    /// <summary>
    /// Tuples are kept in encounter order, so reordering changes the emitted rows.
    /// </summary>
    [Key(3)]
    public IReadOnlyList<IReadOnlyList<string>> SampleTuples { get; init; } = [];

    /// <summary>
    /// Defaults to one so an unset value still emits the per-table pair once; zero would emit
    /// nothing.
    /// </summary>
    [Key(4)]
    public int Repeat { get; init; } = 1;
}
