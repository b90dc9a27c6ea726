using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// A single per-fixture inline-contract fact (spec 01_spec_drop_guards.md
/// misc rule 10). Kind is "not-null", "column-default", or "check-constraint";
/// suite promise "not-null" names a required colspec while "column-default"
/// and "check-constraint" name a forbidden colspec. "drop-not-null" and
/// "drop-default" are NOT kinds of their own: they lift into not-null /
/// column-default as an absent_key of the MODIFY colspec (empty Columns =
/// obligation owner is the table).
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ContractFactState
{
    /// <summary>
    /// Empty defaults keep every member non-null after deserialization, even when a field was never
    /// written.
    /// </summary>
    [Key(0)]
    public string Object { get; init; } = string.Empty;

    [Key(1)]
    public string? Table { get; init; }

    /// <summary>
    /// An empty list means the obligation owner is the table itself, as with lifted drop-not-null
    /// or drop-default facts.
    /// </summary>
    [Key(2)]
    public IReadOnlyList<string> Columns { get; init; } = [];

    /// <summary>
    /// Only "not-null", "column-default" or "check-constraint" are expected; drop forms are lifted
    /// into the first two.
    /// </summary>
    [Key(3)]
    public string Kind { get; init; } = string.Empty;

    [Key(4)]
    public IReadOnlyList<string> Values { get; init; } = [];

    [Key(5)]
    public string? Other { get; init; }

    [Key(6)]
    public string? Rows { get; init; }

    [Key(7)]
    public IReadOnlyList<SourceSpanState> Evidence { get; init; } = [];
}

/// <summary>
/// A source_span cited by spec 01_spec.md for one fact.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record SourceSpanState
{
    [Key(0)]
    public string File { get; init; } = string.Empty;

    /// <summary>
    /// Defaults to zero when unset, so zero carries no position of its own.
    /// </summary>
    [Key(1)]
    public int Line { get; init; }

    [Key(2)]
    public string Quote { get; init; } = string.Empty;
}
