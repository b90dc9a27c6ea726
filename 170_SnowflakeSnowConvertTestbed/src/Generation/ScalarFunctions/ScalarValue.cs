using System;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>A literal argument to a scalar function, kept typed instead of textual.</summary>
internal readonly record struct ScalarValue(
    ScalarValueKind Kind,
    string Text = "",
    decimal Number = 0m,
    bool IsInteger = false,
    DateTime Moment = default,
    bool Truth = false)
{
    /// <summary>The literal's keyword in Snowflake.</summary>
    private const string NullKeyword = "NULL";

    /// <summary>A date literal in Snowflake is written without a time part.</summary>
    private const string DateFormat = "yyyy-MM-dd";

    /// <summary>A timestamp literal keeps whatever sub-second precision it was given.</summary>
    private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

    /// <summary>Every shape Snowflake writes a date literal in.</summary>
    private static readonly string[] DateFormats = ["yyyy-MM-dd", "yyyyMMdd"];

    /// <summary>Every shape Snowflake writes a timestamp literal in.</summary>
    private static readonly string[] DateTimeFormats =
        ["yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF"];

    /// <summary>The SQL null.</summary>
    public static ScalarValue Null { get; } = new(ScalarValueKind.Null);

    /// <summary>The whole of a string literal, quotes excluded.</summary>
    public static ScalarValue OfText(string text) => new(ScalarValueKind.Text, text);

    /// <summary>A decimal literal; integral values keep the flag that lets casts round them.</summary>
    public static ScalarValue OfNumber(decimal number, bool isInteger) =>
        new(ScalarValueKind.Number, Number: isInteger ? decimal.Truncate(number) : number,
            IsInteger: isInteger);

    /// <summary>An integral literal.</summary>
    public static ScalarValue OfInteger(long number) => OfNumber(number, isInteger: true);

    /// <summary>A calendar-day literal, with the hour clock held at its start.</summary>
    public static ScalarValue OfDate(DateOnly date) => new(ScalarValueKind.Date,
        Moment: date.ToDateTime(TimeOnly.MinValue));

    /// <summary>A timestamp literal, kept to whatever precision it carried.</summary>
    public static ScalarValue OfDateTime(DateTime moment) => new(ScalarValueKind.DateTime, Moment: moment);

    /// <summary>A boolean.</summary>
    public static ScalarValue OfTruth(bool truth) => new(ScalarValueKind.Truth, Truth: truth);

    /// <summary>
    /// Reads a literal the planner recorded into a value, telling a <c>NULL</c> keyword and a
    /// number apart from a string.
    /// </summary>
    public static ScalarValue OfLiteral(ExprState literal)
    {
        // Canonical text wins over the raw literal, because a bare keyword operand such as DAY
        // lives only there.
        var text = literal.Canonical ?? literal.Literal ?? string.Empty;
        // A keyword operand or a literal that already carries a type name stays text; only an
        // untyped bare literal goes on to be tested as NULL or a number.
        if (literal.Canonical is not null || literal.TypeName is not null)
        {
            return OfText(text);
        }

        // The NULL keyword is matched case-insensitively, so 'null' and 'Null' both read as the
        // SQL null.
        if (string.Equals(text, NullKeyword, StringComparison.OrdinalIgnoreCase))
        {
            return Null;
        }

        // An integer reading is tried before a decimal one, so '42' becomes an integral 42 while
        // '4.2' stays a fractional number.
        return OfText(text).AsNumber() is { } number ? number : OfText(text);
    }

    /// <summary>Whether the cell is a SQL null.</summary>
    public bool IsNull => Kind == ScalarValueKind.Null;

    /// <summary>Whether this value is one of the two date shapes.</summary>
    private bool IsMomentKind => Kind is ScalarValueKind.Date or ScalarValueKind.DateTime;

    /// <summary>
    /// Reads a cell that came from an existing input. <see langword="false"/> means the type is
    /// one the testbed has no rule for, so a caller can place it without evaluating.
    /// </summary>
    /// <remarks>
    /// A double that is not finite or lies outside the range of a decimal is refused.
    /// </remarks>
    public static bool TryOfCell(object? cell, out ScalarValue value)
    {
        // A type without a case here gives null, and the caller then places that cell without
        // evaluating it.
        ScalarValue? converted = cell switch
        {
            null => Null,
            DateOnly day => OfDate(day),
            DateTime moment => OfDateTime(moment),
            TimeOnly time => OfText(time.ToString("HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture)),
            string text => OfText(text),
            bool bit => OfTruth(bit),
            long or int or short or byte => OfInteger(Convert.ToInt64(cell, System.Globalization.CultureInfo.InvariantCulture)),
            decimal number => OfNumber(number, isInteger: false),
            double fraction when double.IsFinite(fraction) && Math.Abs(fraction) < 7.922816251426434e28 =>
                OfNumber((decimal)fraction, isInteger: false),
            _ => null,
        };

        // A refused cell still gets a defined value, Null, so the out parameter is always
        // assigned.
        value = converted ?? Null;
        return converted is not null;
    }

    /// <summary>The cell kind a placed value carries.</summary>
    public object? AsCell() => Kind switch
    {
        ScalarValueKind.Text => Text,
        ScalarValueKind.Number => IsInteger && AsInteger() is { } whole ? (object)whole : Number,
        ScalarValueKind.Date => DateOnly.FromDateTime(Moment),
        ScalarValueKind.DateTime => Moment,
        ScalarValueKind.Truth => Truth,
        _ => null,
    };

    /// <summary>The value as a number, when it reads as one.</summary>
    public ScalarValue? AsNumber() => Kind switch
    {
        ScalarValueKind.Number => this,
        ScalarValueKind.Text when long.TryParse(Text.Trim(), System.Globalization.NumberStyles.Integer,
            System.Globalization.CultureInfo.InvariantCulture, out var whole) => OfInteger(whole),
        ScalarValueKind.Text when decimal.TryParse(Text.Trim(), System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out var fraction) => OfNumber(fraction, false),
        _ => null,
    };

    /// <summary>The value as an integer, when it is one.</summary>
    public long? AsInteger()
    {
        // A fractional value such as 2.5 is not an integer even when its kind is Number, and text
        // like '3.0' reads as 3.
        if (AsNumber() is not { Number: var number } || number != decimal.Truncate(number))
        {
            return null;
        }

        // A whole decimal beyond the long range, such as 1e20, gives null instead of overflowing
        // the cast.
        return number is >= long.MinValue and <= long.MaxValue ? (long)number : null;
    }

    /// <summary>The value as a timestamp, when it reads as one.</summary>
    public ScalarValue? AsMoment() => Kind switch
    {
        ScalarValueKind.Date or ScalarValueKind.DateTime => this,
        ScalarValueKind.Text => ParseMoment(Text.Trim()),
        _ => null,
    };

    /// <summary>
    /// The canonical text form.
    /// </summary>
    public string AsText() => Kind switch
    {
        ScalarValueKind.Text => Text,
        ScalarValueKind.Number => Number.ToString(System.Globalization.CultureInfo.InvariantCulture),
        ScalarValueKind.Date => Moment.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture),
        ScalarValueKind.DateTime => Moment.ToString(DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture),
        ScalarValueKind.Truth => Truth ? "1" : "0",
        _ => string.Empty,
    };

    /// <summary>
    /// The value's ordering against another, or <see langword="null"/> when the pair has no order.
    /// </summary>
    /// <remarks>
    /// A moment pairs only with what reads as a moment, a number only with what reads as a
    /// number, and a truth only with a truth; any other pair compares ordinally as text.
    /// </remarks>
    public int? Order(ScalarValue other)
    {
        // Moments are tested first, so a date paired with the text '2024-01-02' compares as a date
        // rather than as text.
        if (IsMomentKind || other.IsMomentKind)
        {
            if (AsMoment() is not { } left || other.AsMoment() is not { } right)
            {
                return null;
            }

            return left.Moment.CompareTo(right.Moment);
        }

        // A number paired with text that does not parse, such as 5 against 'abc', has no order
        // instead of falling back to text.
        if (Kind == ScalarValueKind.Number || other.Kind == ScalarValueKind.Number)
        {
            if (AsNumber() is not { } left || other.AsNumber() is not { } right)
            {
                return null;
            }

            return left.Number.CompareTo(right.Number);
        }

        if (Kind == ScalarValueKind.Truth || other.Kind == ScalarValueKind.Truth)
        {
            // A truth orders only against another truth, with false before true; against anything
            // else there is no order.
            return Kind == other.Kind ? Truth.CompareTo(other.Truth) : null;
        }

        // The remaining pairs, text with text or with null, compare ordinally, so 'B' sorts before
        // 'a'.
        return string.CompareOrdinal(AsText(), other.AsText());
    }

    /// <summary>Reads a date or a timestamp out of a string literal, in either accepted shape.</summary>
    private static ScalarValue? ParseMoment(string text)
    {
        // The date shapes are tried first, so '2024-01-02' becomes a Date and not a midnight
        // timestamp.
        if (DateTime.TryParseExact(text, DateFormats, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out var day))
        {
            return OfDate(DateOnly.FromDateTime(day));
        }

        return DateTime.TryParseExact(text, DateTimeFormats, System.Globalization.CultureInfo.InvariantCulture,
                   System.Globalization.DateTimeStyles.None, out var moment)
            ? OfDateTime(moment)
            : null;
    }
}
