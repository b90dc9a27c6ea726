namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable binding from one command parameter to its input source.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ScriptCommandParameterState
{
    /// <summary>
    /// Gets the SQL parameter name.
    /// </summary>
    [Key(0)]
    public string Parameter { get; init; } = string.Empty;

    /// <summary>
    /// Gets the input source kind.
    /// </summary>
    [Key(1)]
    public string? SourceKind { get; init; }

    /// <summary>
    /// Gets the input source index.
    /// </summary>
    [Key(2)]
    public int? SourceIndex { get; init; }
}
