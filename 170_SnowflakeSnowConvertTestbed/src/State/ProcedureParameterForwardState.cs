/*
 * Immutable MessagePack record naming a procedure and a parameter with a resolved flag; key order
 * fixes each field's slot in the serialized array.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureParameterForwardState
{
    [Key(0)]
    public string Procedure { get; init; } = string.Empty;

    [Key(1)]
    public string Parameter { get; init; }

    [Key(2)]
    public bool Resolved { get; init; }
}
