/*
 * Immutable MessagePack record for one column: its name, its type text and an optional precision
 * that stays null when not set.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureParameterColumnState
{
    [Key(0)]
    public string Column { get; init; } = string.Empty;

    [Key(1)]
    public string Type { get; init; } = string.Empty;

    [Key(2)]
    public int? Precision { get; init; }
}
