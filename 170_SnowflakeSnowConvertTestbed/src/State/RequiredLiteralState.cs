namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable exact literal requirement with a lower-bound string position.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record RequiredLiteralState
{
    /// <summary>
    /// Gets the required literal.
    /// </summary>
    [Key(0)]
    public string Literal { get; init; } = string.Empty;

    /// <summary>
    /// Gets the minimum string position where the literal begins.
    /// </summary>
    [Key(1)]
    public int MinPosition { get; init; }
}
