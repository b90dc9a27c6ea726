/*
 * MessagePack records describing how a workbook is read: a header flag, row-skip counts, sheets
 * and label rows, with unset lists starting as empty arrays rather than null.
 */
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record ScriptWorkbookState
{
    [Key(0)] public bool HeaderRow { get; init; }
    [Key(1)] public int SkipRows { get; init; }
    [Key(2)] public IReadOnlyList<ScriptWorkbookSheetState> Sheets { get; init; }
        = System.Array.Empty<ScriptWorkbookSheetState>();
    /// <summary>
    /// The key, not the declaration order, fixes the serialized position, so SkipLastRows sits at 3
    /// even though it comes after Sheets.
    /// </summary>
    [Key(3)] public int SkipLastRows { get; init; }
    [Key(4)] public IReadOnlyList<ScriptLabelRowState> LabelRows { get; init; }
        = System.Array.Empty<ScriptLabelRowState>();
}

/// <summary>
/// Label starts empty rather than null, while Index and Stops default to 0 and false.
/// </summary>
[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record ScriptLabelRowState
{
    [Key(0)] public string Label { get; init; } = string.Empty;
    [Key(1)] public int Index { get; init; }
    [Key(2)] public bool Stops { get; init; }
}
