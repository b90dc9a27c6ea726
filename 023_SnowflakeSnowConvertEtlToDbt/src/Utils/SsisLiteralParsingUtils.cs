using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using System;
using System.Globalization;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Utilities for parsing literal values from DTSX AST objects.
/// </summary>
public static class SsisLiteralParsingUtils
{
    /// <summary>
    /// Parses a DTSX boolean literal value. Accepts "true" (any case), "1" or "-1" as true.
    /// </summary>
    public static bool ParseBool(Option<DtsxLiteral> value)
    {
        if (!value.HasValue)
            return false;

        var text = value.Value.Value.AsString();
        // Matching "-1" also covers a true value written as -1. The ?. makes a null string give
        // false rather than throw.
        return text?.ToLowerInvariant() == "true" || text == "1" || text?.ToLowerInvariant() == "-1";
    }

    /// <summary>
    /// Parses a DTSX integer literal value with a fallback default.
    /// </summary>
    public static int ParseInt(Option<DtsxLiteral> value, int defaultValue)
    {
        if (!value.HasValue)
            return defaultValue;

        // The current culture is used here. Text with whitespace, decimals or out-of-range digits
        // falls back to defaultValue.
        return int.TryParse(value.Value.Value.AsString(), out var result) ? result : defaultValue;
    }

    /// <summary>
    /// Parses a DTSX integer literal value, returning null if parsing fails.
    /// </summary>
    public static int? ParseNullableInt(Option<DtsxLiteral> value)
    {
        if (!value.HasValue)
            return null;

        // Text that is null or cannot be parsed gives null, the same result as a missing literal.
        return int.TryParse(value.Value.Value.AsString(), out var result) ? result : null;
    }

    /// <summary>
    /// Parses a floating-point cast dimension string and rounds it to an integer string.
    /// </summary>
    public static string? ParseCastDimension(string? text)
    {
        // The invariant culture requires "." as the decimal separator. NumberStyles.Float also
        // accepts exponents such as "1E2".
        if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
        {
            return null;
        }

        // Banker's rounding sends midpoints to the even integer: "2.5" gives "2", "3.5" gives "4",
        // "10.0" gives "10".
        return decimal.Round(value, MidpointRounding.ToEven)
            .ToString(CultureInfo.InvariantCulture);
    }
}
