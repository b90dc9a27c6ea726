using System.Buffers;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Parsing, canonical spelling and comparison of values by kind. Numbers and
/// dates are read in the invariant culture, so the host's culture never changes
/// how a value reads.
/// </summary>
internal static class ValueKindExtensions
{
    /// <summary>
    /// Hex digits of either case.
    /// </summary>
    static readonly SearchValues<char> HexDigits = SearchValues.Create("0123456789ABCDEFabcdef".AsSpan());

    /// <summary>
    /// Parses one value under a kind. Numbers and dates are read in the
    /// invariant culture, a binary value becomes its loadable hex, and any other
    /// kind keeps the text.
    /// </summary>
    public static bool TryParse(this ValueKind kind, string value, out object? parsed)
    {
        switch (kind)
        {
            case ValueKind.Integer:
                if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
                {
                    parsed = integer;
                    return true;
                }
                break;

            case ValueKind.Number:
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                {
                    parsed = number;
                    return true;
                }
                break;

            case ValueKind.Date:
                if (DateOnly.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                {
                    parsed = date;
                    return true;
                }
                break;

            case ValueKind.DateTime:
                // Text with no offset is read as UTC and any offset is converted to UTC, so values
                // compare alike across hosts.
                if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var timestamp))
                {
                    parsed = timestamp;
                    return true;
                }
                break;

            case ValueKind.Time:
                if (DateTimeText.TryParseTime(value, out var time))
                {
                    parsed = time;
                    return true;
                }
                break;

            case ValueKind.Boolean:
                // Plain parsing takes only what bool.TryParse takes; TryCoerce is the path for
                // wider boolean spellings.
                if (bool.TryParse(value, out var logical))
                {
                    parsed = logical;
                    return true;
                }
                break;
            case ValueKind.Binary:
                parsed = value.ToLoadableHex();
                return true;

            default:
                parsed = value;
                return true;
        }

        // On failure parsed is an empty string, not null, so callers must branch on the return
        // value.
        parsed = string.Empty;
        return false;
    }

    /// <summary>
    /// Parses like <see cref="TryParse"/>, except that a boolean accepts every
    /// spelling a boolean literal may take.
    /// </summary>
    public static bool TryCoerce(this ValueKind kind, string value, out object? parsed)
    {
        // Only booleans get the wider reading; every other kind parses as TryParse does.
        if (kind == ValueKind.Boolean && BooleanLiteral.TryParse(value, out var logical))
        {
            parsed = logical;
            return true;
        }

        return kind.TryParse(value, out parsed);
    }

    /// <summary>
    /// The canonical spelling of a value under its kind: a boolean as
    /// true/false, an integer written with a zero fraction as plain digits, a
    /// binary value as loadable hex; anything else unchanged.
    /// </summary>
    public static string Canonicalize(this ValueKind kind, string value)
    {
        return kind switch
        {
            ValueKind.Boolean when BooleanLiteral.TryParse(value, out var logical) => logical.Stringify() ?? value,
            ValueKind.Integer when TryReadZeroFractionInteger(value, out var uncounted) => uncounted.ToString(CultureInfo.InvariantCulture),
            ValueKind.Binary => value.ToLoadableHex(),
            _ => value
        };
    }

    /// <summary>
    /// Whether values of the kind are written as bare literals rather than
    /// quoted.
    /// </summary>
    public static bool RespellsLiterals(this ValueKind kind)
        => kind is ValueKind.Integer or ValueKind.Number or ValueKind.Binary;

    /// <summary>
    /// The value as upper-case hexadecimal digits, two a byte. A wrapped literal
    /// loses its prefix and an odd digit count gets a leading zero; bare text
    /// that is not an even run of hex digits is encoded as its UTF-8 bytes.
    /// </summary>
    static string ToLoadableHex(this string value)
    {
        var digits = value.UnwrapBinaryLiteral();
        var wasWrapped = digits.Length != value.Length;

        // An empty body, as in "0x" or "X''", yields empty hex rather than the UTF-8 bytes of the
        // prefix.
        if (digits.IsEmpty)
        {
            return string.Empty;
        }

        if (digits.ContainsAnyExcept(HexDigits) is false)
        {
            // Wrapped digits are already known to be hex, so an odd count only needs padding; bare
            // text is taken as hex only at whole-byte length, so "ABC" falls through to UTF-8
            // encoding.
            if (wasWrapped || (digits.Length % 2) == 0)
            {
                // A wrapped literal of odd length gains a leading zero: "0xABC" becomes "0ABC".
                return (wasWrapped ? (digits.Length % 2) == 0 ? digits.ToString() : string.Concat("0", digits)
                                    : value)
                    .ToUpperInvariant();
            }
        }

        // An unwrapped odd-length or non-hex value: its UTF-8 bytes as hex.
        return Convert.ToHexString(Encoding.UTF8.GetBytes(value));
    }

    static bool IsBareWholeByteHex(string value)
    {
        // Whole bytes only.
        return value.Length > 0 && (value.Length % 2) == 0 && value.AsSpan().ContainsAnyExcept(HexDigits) is false;
    }

    /// <summary>
    /// The hex digits of a binary literal: a 0x or \x prefix, or an X'…'
    /// wrapper, is stripped; any other text stays whole.
    /// </summary>
    static ReadOnlySpan<char> UnwrapBinaryLiteral(this string value)
    {
        if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
            || value.StartsWith(@"\x", StringComparison.Ordinal))
        {
            return value.AsSpan(start: 2);
        }
        // The X'…' form needs at least three characters, so a lone "X'" or "x'" is left as text
        // and not unwrapped.
        if (value.Length >= 3 && (value[0] is 'X' or 'x') && value[1] == '\'' && value[^1] == '\'')
        {
            // Drops the two leading characters and the closing quote: "X'0A'" yields "0A".
            return value.AsSpan(start: 2, length: value.Length - 3);
        }

        return value.AsSpan();
    }

    static bool TryReadZeroFractionInteger(string value, out long integral)
    {
        integral = 0;
        var trimmed = value.Trim();
        var separator = trimmed.IndexOf('.');

        // Only text that plain integer parsing rejects gets here, and the dot must be followed
        // solely by zeros, so "12.000" qualifies while "12.5" and "12" do not.
        return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _) is false
               && separator >= 0
               && trimmed.AsSpan(separator + 1).ContainsAnyExcept('0') is false
               && decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint
                                                                        | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                                   CultureInfo.InvariantCulture, out var whole)
               && whole == decimal.Truncate(whole)
               && whole >= long.MinValue && whole <= long.MaxValue
               && (integral = (long)whole) == whole;
    }

    /// <summary>
    /// Compares under a kind; false when either value does not parse as it,
    /// whatever the strings happen to sort as.
    /// </summary>
    public static bool TryCompare(this ValueKind kind, string a, string b, out int cmp)
    {
        cmp = 0;
        switch (kind)
        {
            case ValueKind.Integer when long.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out var x)
                                        && long.TryParse(b, NumberStyles.Integer, CultureInfo.InvariantCulture, out var y):
                cmp = x.CompareTo(y);
                return true;
            case ValueKind.Number when double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                                       && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var y):
                cmp = x.CompareTo(y);
                return true;
            case ValueKind.Date when DateOnly.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.None, out var x)
                                     && DateOnly.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.None, out var y):
                cmp = x.CompareTo(y);
                return true;
            case ValueKind.DateTime when DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var x)
                                         && DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var y):
                cmp = x.CompareTo(y);
                return true;
            case ValueKind.Time when DateTimeText.TryParseTime(a, out var x)
                                     && DateTimeText.TryParseTime(b, out var y):
                cmp = x.CompareTo(y);
                return true;
            case ValueKind.Boolean when BooleanLiteral.TryParse(a, out var x)
                                        && BooleanLiteral.TryParse(b, out var y):
                cmp = x.CompareTo(y);
                return true;
            // A parseable kind reaches this case only when one side failed to parse, and the
            // result is then false instead of an ordinal comparison.
            case ValueKind.Integer or ValueKind.Number or ValueKind.Date or ValueKind.DateTime or ValueKind.Time or ValueKind.Boolean:
                return false;
            case ValueKind.Binary:
                // Two bare whole-byte hex strings compare case-insensitively;
                // otherwise both sides compare by their loadable hex.
                cmp = !IsBareWholeByteHex(a) || !IsBareWholeByteHex(b)
                    ? string.CompareOrdinal(a.ToLoadableHex(), b.ToLoadableHex())
                    : string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
                return true;
            default:
                cmp = string.CompareOrdinal(a, b);
                return true;
        }
    }

    /// <summary>
    /// Whether two values are the same value under a kind: "1.50" and "1.5"
    /// are the same number. Falls back to ordinal text equality when either
    /// value does not parse.
    /// </summary>
    public static bool ValuesEqual(this ValueKind kind, string a, string b)
        => kind.TryCompare(a, b, out var cmp) ? cmp == 0 : string.Equals(a, b, StringComparison.Ordinal);
}
