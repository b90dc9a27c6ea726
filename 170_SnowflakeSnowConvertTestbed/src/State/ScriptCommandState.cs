namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable structured SQL command generated from one equivalence class.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ScriptCommandState
{
    /// <summary>
    /// Gets the command kind.
    /// </summary>
    [Key(0)]
    public string? Kind { get; init; }

    /// <summary>
    /// Gets the table, view, type, or function target.
    /// </summary>
    [Key(1)]
    public string? Target { get; init; }

    /// <summary>
    /// Gets the command parameters.
    /// </summary>
    [Key(2)]
    public IReadOnlyList<ScriptCommandParameterState> Parameters { get; init; } = [];
}
