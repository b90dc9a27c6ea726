namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable exact-key relationship between parent and child input sheets.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record SharedKeyGroup
{
    /// <summary>
    /// Gets the parent column reference.
    /// </summary>
    [Key(0)]
    public string ParentKey { get; init; } = string.Empty;

    /// <summary>
    /// Gets the child column references.
    /// </summary>
    [Key(1)]
    public IReadOnlyList<string> ChildRefs { get; init; } = Array.Empty<string>();
}
