/*
 * MessagePack record pairing a JSON member Path, which starts empty, with an optional ClrType
 * string.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record ScriptJsonMemberState
{
    [Key(0)] public string Path { get; init; } = string.Empty;
    [Key(1)] public string? ClrType { get; init; }
}
