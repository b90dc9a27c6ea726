using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     One join branch of a row-scoped generation unit: an equality edge
///     between a column and a column of a parent table, with the number of
///     rows to generate.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record RowScopedJoinState
{
    /// <summary>
    /// The joining column on this side of the edge.
    /// </summary>
    [Key(0)]
    public string Column { get; init; } = string.Empty;

    /// <summary>
    /// Kept as given.
    /// </summary>
    [Key(1)]
    public string User { get; init; } = string.Empty;

    /// <summary>
    /// The parent table the equality edge points to.
    /// </summary>
    [Key(2)]
    public string ParentTable { get; init; } = string.Empty;

    /// <summary>
    /// The parent column matched for equality against Column.
    /// </summary>
    [Key(3)]
    public string ParentColumn { get; init; } = string.Empty;

    /// <summary>
    /// Number of rows to generate for this branch; zero when unset.
    /// </summary>
    [Key(4)]
    public int Rows { get; init; }
}
