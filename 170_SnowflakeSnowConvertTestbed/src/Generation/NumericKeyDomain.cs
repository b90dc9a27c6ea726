using System.Numerics;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The closed interval of integer cell units a decimal key can carry at a scale: the bounds
/// divided by the decimal scale factor of <see cref="Scale" /> are the decimal bounds.
/// </summary>
public readonly record struct NumericKeyDomain(long Low, long High, int Scale)
{
    /// <summary>
    /// The deepest scale the double scale factor applies.
    /// </summary>
    public const int MaxExactScale = 15;

    /// <summary>
    /// The deepest scale the decimal scale factor applies.
    /// </summary>
    public const int MaxDecimalScale = 28;

    /// <summary>
    /// The declared scale clamped to <see cref="MaxExactScale" />.
    /// </summary>
    public static int ExactScale(int scale) => Math.Clamp(scale, 0, MaxExactScale);

    /// <summary>
    /// The double scale factor: one, multiplied by ten once per digit of the exact scale.
    /// </summary>
    public static double DoubleScaleFactor(int scale)
    {
        var factor = 1.0;
        // The loop uses ExactScale, so any scale above 15 gives the same factor as 15 instead of
        // growing further.
        for (var step = 0; step < ExactScale(scale); step++)
        {
            factor *= 10.0;
        }

        return factor;
    }

    /// <summary>
    /// The exact decimal scale factor: one, multiplied by ten once per scale digit, up to
    /// <see cref="MaxDecimalScale" />.
    /// </summary>
    public static decimal DecimalScaleFactor(int scale)
    {
        var factor = decimal.One;
        // The clamp keeps the loop within 28 steps, matching the deepest scale decimal can
        // represent.
        for (var step = 0; step < Math.Clamp(scale, 0, MaxDecimalScale); step++)
        {
            factor *= 10m;
        }

        return factor;
    }

    /// <summary>
    /// The decimal value of integer cell units at the scale.
    /// </summary>
    public static decimal UnitsToDecimal(long units, int scale) =>
        units / DecimalScaleFactor(scale);

    /// <summary>
    /// The signed integer mantissa of a decimal value, without its scale.
    /// </summary>
    public static BigInteger Mantissa(decimal value)
    {
        var bits = decimal.GetBits(value);
        // The 96-bit magnitude is built from the three low words of GetBits; the scale word is
        // left out, so 1.23m and 123m give the same mantissa, 123.
        var magnitude = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
        // The sign comes from the value itself, so negative zero comes back as zero.
        return value < 0 ? -magnitude : magnitude;
    }
}
