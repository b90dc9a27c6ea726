namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable view of one generated script-to-workbook sheet mapping.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ScriptWorkbookSheetState
{
    /// <summary>
    /// Gets the workbook sheet name.
    /// </summary>
    [Key(0)]
    public string Sheet { get; init; } = string.Empty;

    /// <summary>
    /// Gets the first output row.
    /// </summary>
    [Key(1)]
    public int StartRow { get; init; } = 1;

    /// <summary>
    /// Gets the first output column.
    /// </summary>
    [Key(2)]
    public string FirstColumn { get; init; } = "A";

    /// <summary>
    /// Gets the last output column.
    /// </summary>
    [Key(3)]
    public string? LastColumn { get; init; }

    /// <summary>
    /// Gets the row gate subject kind.
    /// </summary>
    [Key(4)]
    public string? WhenSubject { get; init; }

    /// <summary>
    /// Gets the row gate operator.
    /// </summary>
    [Key(5)]
    public string? WhenOperator { get; init; }

    /// <summary>
    /// Gets the row gate value literal.
    /// </summary>
    [Key(6)]
    public string? WhenValue { get; init; }
}
