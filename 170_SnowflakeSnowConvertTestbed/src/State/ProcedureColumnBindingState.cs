/*
 * Describes one procedure write column as a MessagePack record; each field's Key index fixes its
 * serialized position, so existing indexes must not be renumbered.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Content-addressed structured model for one procedure write column.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureColumnBindingState
{
    /// <summary>
    /// Unlike Column and Operator, Table has no default and stays null when unset.
    /// </summary>
    [Key(0)]
    public string Table { get; init; }

    [Key(1)]
    public string Column { get; init; } = string.Empty;

    [Key(2)]
    public string Operator { get; init; } = string.Empty;

    [Key(3)]
    public int? Rank { get; init; }

    [Key(4)]
    public string PairedWith { get; init; }

    [Key(5)]
    public string ViaVariable { get; init; }

    [Key(6)]
    public string ValueKind { get; init; }

    [Key(7)]
    public ExprState Transform { get; init; }
}
