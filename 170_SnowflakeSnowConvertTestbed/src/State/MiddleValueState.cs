namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable non-literal value proven to begin at one output position.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record MiddleValueState
{
    /// <summary>
    /// Gets the proven output position.
    /// </summary>
    [Key(0)]
    public int Position { get; init; }

    /// <summary>
    /// Gets the source value expression.
    /// </summary>
    [Key(1)]
    public string Value { get; init; } = string.Empty;

    /// <summary>
    /// Gets a fixed byte width when the value is a fixed-width whole-byte slice.
    /// </summary>
    [Key(2)]
    public int? SliceWidth { get; init; }
}
