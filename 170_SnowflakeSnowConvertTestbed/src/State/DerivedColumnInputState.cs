using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// One input column a derived-column formula reads (see
/// DerivedColumnDefinitionState). Only Column is required; the other fields are
/// optional metadata.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record DerivedColumnInputState
{
    /// <summary>
    /// Key order defines the wire layout; keep these indexes stable across changes.
    /// </summary>
    [Key(0)] public string Column { get; init; }
    [Key(1)] public string Table { get; init; }
    [Key(2)] public bool IsInteger { get; init; }
    [Key(3)] public bool IsNumber { get; init; }
    [Key(4)] public int? Precision { get; init; }
    [Key(5)] public int? Scale { get; init; }

    public DerivedColumnInputState()
    {
        // Column is the only required field, so it defaults to empty rather than null.
        Column = string.Empty;
    }
}
