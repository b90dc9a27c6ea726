/*
 * Casts scalar values to type names written like decimal(10,2) or text(5). Parse splits the name
 * from its parenthesised integer arguments, checks the name against the Rules table and the
 * argument count against that rule's range, and rejects anything else with null. Cast returns null
 * for an unknown type and a null value for a null input. Otherwise it returns the rule's converter
 * result, which is null when the value can't be converted or doesn't fit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal sealed class NeutralTypes
{
    private const char ArgumentsOpen = '(';
    private const char ArgumentsClose = ')';
    private const char ArgumentSeparator = ',';
    private const NumberStyles ArgumentStyle =
        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
    private const int MaxScale = 28;

    public bool Knows(string canonical)
    {
        return Parse(canonical) != null;
    }

    public ScalarValue? Cast(ScalarValue value, string canonical)
    {
        var parsed = Parse(canonical);
        if (parsed == null)
        {
            return null;
        }

        return value.IsNull ? ScalarValue.Null : parsed.Rule.Convert(value, parsed.Arguments);
    }

    private static ParsedType Parse(string canonical)
    {
        if (canonical == null)
        {
            return null;
        }

        var open = canonical.IndexOf(ArgumentsOpen);
        // The name is not trimmed and the lookup is ordinal, so "decimal (10,2)" and "Decimal" are
        // both unknown.
        var name = open < 0 ? canonical : canonical[..open];
        var arguments = open < 0 ? Array.Empty<int>() : Arguments(canonical, open);
        if (arguments == null || !Rules.TryGetValue(name, out var rule) || !rule.Takes(
                arguments.Length))
        {
            return null;
        }

        return new ParsedType(rule, arguments);
    }

    private sealed record TypeRule(
        int Fewest,
        int Most,
        Func<ScalarValue, int[], ScalarValue?> Convert)
    {
        public bool Takes(int count)
        {
            return count >= Fewest && count <= Most;
        }
    }

    private sealed record ParsedType(TypeRule Rule, int[] Arguments);

    private static int[] Arguments(string canonical, int open)
    {
        if (canonical[^1] != ArgumentsClose)
        {
            return null;
        }

        // Whitespace around each argument is allowed. Empty parentheses split into one empty text
        // that fails to parse, so "text()" is rejected.
        var texts = canonical[(open + 1)..^1].Split(ArgumentSeparator);
        var numbers = new int[texts.Length];
        for (var index = 0; index < texts.Length; index++)
        {
            if (!int.TryParse(texts[index], ArgumentStyle, CultureInfo.InvariantCulture,
                    out numbers[index]))
            {
                return null;
            }
        }

        return numbers;
    }

    private static ScalarValue? Fit(ScalarValue value, int[] width)
    {
        var text = value.AsText();
        // Text within the width, or with no width given, passes whole. Longer text is cut, so
        // text(3) of "abcdef" gives "abc", but a number that doesn't fit gives null instead of
        // losing digits.
        if (width.Length == 0 || text.Length <= width[0])
        {
            return ScalarValue.OfText(text);
        }

        return value.Kind == ScalarValueKind.Number ? null : ScalarValue.OfText(text[..width[0]]);
    }

    private static ScalarValue? NumberOf(ScalarValue value)
    {
        return value.Kind == ScalarValueKind.Truth
            ? ScalarValue.OfInteger(value.Truth != false ? 1 : 0)
            : value.AsNumber();
    }

    private static ScalarValue? ToInteger(ScalarValue value)
    {
        // Text goes through AsInteger. Other kinds become numbers flagged true, the same flag
        // ToDecimal sets for scale 0, while ToFloat passes false.
        return value.Kind == ScalarValueKind.Text
            ? value.AsInteger() is { } text ? ScalarValue.OfInteger(text) : null
            : NumberOf(value) is { } number
                ? ScalarValue.OfNumber(number.Number, true)
                : null;
    }

    private static ScalarValue? ToFloat(ScalarValue value)
    {
        return NumberOf(value) is { } number ? ScalarValue.OfNumber(number.Number, false) : null;
    }

    private static ScalarValue? ToDate(ScalarValue value)
    {
        return value.AsMoment() is { } moment
            ? ScalarValue.OfDate(DateOnly.FromDateTime(moment.Moment))
            : null;
    }

    private static ScalarValue? ToDecimal(ScalarValue value, int[] arguments)
    {
        var (precision, scale) = (arguments[0], arguments[1]);
        // Scale must lie in 0..28, the most a decimal holds, and may not exceed precision.
        if (scale is < 0 or > MaxScale
            || precision < scale
            || NumberOf(value) is not { } number)
        {
            return null;
        }

        // Adding a zero carrying the target scale makes the result show that many digits, since
        // decimal addition keeps the larger scale: 1.5 as decimal(5,2) becomes 1.50, and 2.345
        // rounds away from zero to 2.35.
        var rounded = decimal.Round(number.Number, scale, MidpointRounding.AwayFromZero) +
            new decimal(0, 0, 0, false, (byte)scale);
        // The integer part may have at most precision - scale digits: 123.456 as decimal(4,2)
        // rounds to 123.46, and 123 >= 10^2 gives null. Past 28 integer digits the check is
        // skipped, since 10^29 exceeds the decimal range.
        if (precision - scale <= MaxScale
            && Math.Abs(decimal.Truncate(rounded)) >= Power10(precision - scale))
        {
            return null;
        }

        return ScalarValue.OfNumber(rounded, scale == 0);
    }

    private static decimal Power10(int exponent)
    {
        var value = decimal.One;
        for (var index = 0; index < exponent; index++)
        {
            value *= new decimal(10);
        }

        return value;
    }

    private static ScalarValue? ToTime(ScalarValue value)
    {
        // The F specifiers drop trailing fraction zeros, and the dot as well when the fraction is
        // zero: half a second past 10:30:00 gives "10:30:00.5", and exactly 10:30:00 gives
        // "10:30:00".
        if (value.Kind == ScalarValueKind.Text
            && DateTimeText.TryParseTime(value.Text.Trim(), out var time))
        {
            return ScalarValue.OfText(time.ToString("HH:mm:ss.FFFFFFF",
                CultureInfo.InvariantCulture));
        }

        // Only a datetime moment yields a time; a plain date gives null.
        return value.AsMoment() is { Kind: ScalarValueKind.DateTime } moment
            ? ScalarValue.OfText(TimeOnly.FromDateTime(moment.Moment).ToString(
                "HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture))
            : null;
    }

    /// <summary>
    /// fixed_text fits like text and then pads with spaces to the width, so "ab" as fixed_text(4)
    /// becomes "ab  ". Rules with range 0..0 accept no arguments.
    /// </summary>
    private static readonly Dictionary<string, TypeRule> Rules =
        new(StringComparer.Ordinal)
        {
            ["text"] = new TypeRule(0, 1, Fit),
            ["fixed_text"] = new TypeRule(1, 1, (value, width) => Fit(value, width) is { } text
                ? ScalarValue.OfText(text.Text.PadRight(width[0]))
                : null),
            ["integer"] = new TypeRule(0, 0, (value, _) => ToInteger(value)),
            ["decimal"] = new TypeRule(2, 2, ToDecimal),
            ["float"] = new TypeRule(0, 0, (value, _) => ToFloat(value)),
            ["date"] = new TypeRule(0, 0, (value, _) => ToDate(value)),
            ["datetime"] = new TypeRule(0, 0, (value, _) => value.AsMoment() is { } moment
                ? ScalarValue.OfDateTime(moment.Moment)
                : null),
            ["time"] = new TypeRule(0, 0, (value, _) => ToTime(value)),
            ["boolean"] = new TypeRule(0, 0, (value, _) => ToBoolean(value)),
        };

    private static ScalarValue? ToBoolean(ScalarValue value)
    {
        // Text that bool.TryParse rejects still falls through to the numeric path, where any
        // nonzero number is true.
        return value.Kind == ScalarValueKind.Text
            && bool.TryParse(value.Text.Trim(), out var truth)
            ? ScalarValue.OfTruth(truth)
            : NumberOf(value) is { } number
                ? ScalarValue.OfTruth(number.Number != decimal.Zero)
                : null;
    }
}
