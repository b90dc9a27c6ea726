using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Both keys default to an empty string, never null, so an unset sink reads as an empty table and
/// column name.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record FlatFileSinkState
{
    /// <summary>
    /// The emulated table the matching <c>FromFlatfile</c> task writes into.
    /// </summary>
    [Key(0)]
    public string Table { get; init; } = string.Empty;

    /// <summary>
    /// The emulated column the matching <c>FromFlatfile</c> task writes into.
    /// </summary>
    [Key(1)]
    public string Column { get; init; } = string.Empty;
}
