using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// A declared, table constraint relationship.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ForeignKeyGroupState
{
    /// <summary>
    /// The emulated constraint name used in diagnostics.
    /// </summary>
    [Key(0)]
    public string ConstraintName { get; init; }

    /// <summary>
    /// The child table columns ordered by <c>KEY_SEQ</c>.
    /// </summary>
    [Key(1)]
    public IReadOnlyList<string> ChildColumns { get; init; } = Array.Empty<string>();

    /// <summary>
    /// The parent table.
    /// </summary>
    [Key(2)]
    public string ParentTable { get; init; } = string.Empty;

    /// <summary>
    /// The parent table columns ordered by <c>KEY_SEQ</c>.
    /// </summary>
    [Key(3)]
    public IReadOnlyList<string> ParentColumns { get; init; } = Array.Empty<string>();
}
