using System.Globalization;
using System.Runtime.CompilerServices;
using System;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Renders a generated value as culture-neutral text.
/// </summary>
internal static class ValueStringifier
{
    /// <summary>
    /// Numbers follow the invariant culture, which uses '.' and no group
    /// separators.
    /// </summary>
    public static string? Stringify(this object? value) => value switch
    {
        null => null,
        long integral => integral.ToString(CultureInfo.InvariantCulture),
        double real => FixedPoint(real),

        // ISO formats, year first.
        DateOnly date => date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
        // Fraction digits past the seconds are omitted when zero.
        DateTime timestamp => timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),

        // The time of day, with the fraction only where it is not zero.
        TimeOnly time => time.ToString("HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),

        // A truth value as the words true and false.
        bool logical => logical ? "true" : "false",

        string text => text,
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString()
    };

    /// <summary>
    /// A double's shortest round-trip text, but the formatter switches to
    /// exponential notation once the magnitude reaches 1E15. Expands an
    /// exponential spelling into plain digits, exactly, without going through
    /// decimal arithmetic.
    /// </summary>
    static string FixedPoint(double value)
    {
        var canonical = value.ToString(CultureInfo.InvariantCulture);
        var exponentAt = canonical.IndexOf('E', StringComparison.Ordinal);
        if (exponentAt < 0)
        {
            return canonical;
        }

        // A leading minus is set aside so the mantissa digits can be rebuilt without it.
        var sign = canonical[0] == '-' ? "-" : string.Empty;
        // Drops the mantissa's point: "1.2345E+20" gives digits "12345" and exponent 20.
        var digits = canonical[sign.Length..exponentAt].Replace(".", string.Empty, StringComparison.Ordinal);
        var exponent = int.Parse(canonical.AsSpan(exponentAt + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);

        // Invariant formatting never yields a mantissa whose value is not
        // 1 <= |d| < 10, so a whole number is its digits followed by the
        // exponent's zeros, a fraction splits the digits at the point, and a
        // value below one needs its leading zeros restored.
        return exponent >= digits.Length - 1
            ? sign + digits + new string('0', exponent - (digits.Length - 1))
            : exponent >= 0
                ? sign + digits[..(exponent + 1)] + "." + digits[(exponent + 1)..]
                : sign + "0." + new string('0', (-exponent) - 1) + digits;
    }

    /// <summary>
    /// Rounds a value to a declared decimal scale, midpoints away from zero.
    /// </summary>
    public static double RoundToDeclaredScale(double value, int scale)
        => Math.Round(value, NumericKeyDomain.ExactScale(scale), MidpointRounding.AwayFromZero);
}
