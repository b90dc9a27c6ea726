using System.Numerics;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The miss synthesizer for the numeric value types.
/// </summary>
internal sealed class NumericMissSynthesizer<T> : IMissSynthesizer
    where T : INumber<T>, IMinMaxValue<T>
{
    /// <summary>
    /// The bounds are typed as T, so a prepared miss stays tied to the one numeric type it was made
    /// for.
    /// </summary>
    private sealed record PreparedMiss(T Min, T Max) : IPreparedMiss;
}
