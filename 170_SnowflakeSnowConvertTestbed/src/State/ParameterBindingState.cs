using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     One named value bound for a predicate fill.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ParameterBindingState
{
    /// <summary>
    /// The parameter name the value is bound to.
    /// </summary>
    [Key(0)]
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// The bound value; null when none is given.
    /// </summary>
    [Key(1)]
    public string? Value { get; init; }
}
