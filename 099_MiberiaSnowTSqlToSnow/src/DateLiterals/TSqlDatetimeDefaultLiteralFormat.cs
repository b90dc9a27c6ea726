using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

/// <summary>
/// Decides whether a column default that is a T-SQL date or time literal can be respelled in the ISO
/// layout Snowflake reads, or has to stay marked.
/// </summary>
/// <remarks>
/// The literal may sit under parentheses, signs, <c>CAST</c>, <c>CONVERT</c> and the Snowflake
/// conversion functions. Each conversion crossed on the way out must keep the value's time of day;
/// otherwise the literal is marked with its own spelling.
/// </remarks>
public static class TSqlDatetimeDefaultLiteralFormat
{
    /// <summary>
    /// SQL Server's century window for a two-digit year: <c>49</c> and below is 20xx, 50 and above 19xx.
    /// </summary>
    private const int TwoDigitYearCutoff = 49;

    /// <summary>The ISO date layout every respelled value is rendered in.</summary>
    private const string IsoDateFormat = "yyyy-MM-dd";

    /// <summary>T-SQL's unseparated date layout, <c>YYYYMMDD</c>.</summary>
    private const string PackedDateFormat = "yyyyMMdd";

    /// <summary>The T-SQL <c>CONVERT</c> function's name.</summary>
    private const string ConvertFunctionName = "CONVERT";

    /// <summary>T-SQL <c>CONVERT</c> takes a type, an expression, and an optional style.</summary>
    private const int ConvertArgCountWithoutStyle = 2;

    /// <summary>
    /// A time type's scale when its T-SQL spelling carries none: <c>time</c> defaults to seven digits,
    /// and <c>datetime2</c> shares that default.
    /// </summary>
    private const int DefaultFractionalDigits = 7;

    /// <summary>The calendar date SQL Server numbers day zero: 1 January 1900.</summary>
    private static readonly DateTime NumericEpoch = new(1900, 1, 1);

    /// <summary>Minutes in a day, the factor turning a numeric's time-of-day fraction into minutes.</summary>
    private static readonly decimal MinutesPerDay = 1440m;

    /// <summary>The smallest day offset a numeric value accepts.</summary>
    private static readonly decimal MinDayOffset = -693593m;

    /// <summary>The first day offset past the last day of 9999, which a numeric value no longer reaches.</summary>
    private static readonly decimal MaxDayOffset = 2958464m;

    /// <summary>The separators between the date and time fields of a quoted form.</summary>
    private static readonly char[] DateTimeSeparators = [' ', 'T'];

    /// <summary>
    /// The conversion calls that read their argument as another type, with the family each one reads as.
    /// </summary>
    private static readonly Dictionary<string, Destination> ConversionFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        ["TO_DATE"] = Destination.Date,
        ["TRY_TO_DATE"] = Destination.Date,
        ["TO_TIME"] = Destination.Time,
        ["TRY_TO_TIME"] = Destination.Time,
        ["TO_TIMESTAMP"] = Destination.Timestamp,
        ["TO_TIMESTAMP_NTZ"] = Destination.Timestamp,
        ["TO_TIMESTAMP_TZ"] = Destination.Timestamp,
        ["TRY_TO_TIMESTAMP"] = Destination.Timestamp,
        ["TRY_TO_TIMESTAMP_NTZ"] = Destination.Timestamp,
        ["TRY_TO_TIMESTAMP_TZ"] = Destination.Timestamp
    };

    private static readonly Regex AllDigits = new(@"^\d+$", RegexOptions.Compiled);

    private static readonly Regex SeparatedDate = new(
        @"^(?<a>[0-9]{1,4})(?<sep>[-/.])(?<b>[0-9]{1,2})\k<sep>(?<c>[0-9]{1,4})$", RegexOptions.Compiled);

    private static readonly Regex TimeOfDay = new(
        @"^(?<h>[0-9]{1,2}):(?<m>[0-9]{2})(?::(?<s>[0-9]{2})(?:\.(?<f>[0-9]{1,7}))?)?$", RegexOptions.Compiled);

    private static readonly Regex CanonicalTimeOfDay = new(
        @"^\d{2}:\d{2}:(?<s>\d{2})(?:\.(?<f>\d+))?$", RegexOptions.Compiled);

    /// <summary>
    /// What to do with a default expression, and the text to do it with.
    /// </summary>
    public readonly record struct TSqlDatetimeDefaultLiteralDecision(
        TSqlDatetimeDefaultLiteralAction Action, string Text)
    {
        /// <summary>Nothing to do.</summary>
        public static readonly TSqlDatetimeDefaultLiteralDecision NoAction = new(
            TSqlDatetimeDefaultLiteralAction.Leave, string.Empty);

        /// <summary>Whether writing <see cref="Text"/> over the expression fixes it.</summary>
        public bool IsRespell => Action == TSqlDatetimeDefaultLiteralAction.Respell;

        /// <summary>
        /// Whether the expression can not be fixed, and the marker is to stay with
        /// <see cref="Text"/> as the spelling it quotes.
        /// </summary>
        public bool IsMark => Action == TSqlDatetimeDefaultLiteralAction.Mark;

        /// <summary>
        /// The expression that takes the place of <paramref name="expr"/>: a literal of <see cref="Text"/>
        /// for a respell, and <paramref name="expr"/> itself otherwise.
        /// </summary>
        public SqlExpr Apply(SqlExpr expr)
        {
            if (IsRespell)
            {
                return SqlEmit.Instance.LiteralExpr((SqlLiteral)Text);
            }

            return expr;
        }
    }

    /// <summary>
    /// Whether two data types print the same, ignoring underscores and letter case.
    /// </summary>
    public static bool AreSameDataType(SqlDataType left, SqlDataType right)
    {
        // Underscores are dropped before comparing, so TIMESTAMP_NTZ and TIMESTAMPNTZ count as the
        // same type.
        string leftText = CommonUtils.PrettyPrint(left, default(AstLocatorToken), true, false, null).Replace("_", string.Empty);
        string rightText = CommonUtils.PrettyPrint(right, default(AstLocatorToken), true, false, null).Replace("_", string.Empty);

        return string.Equals(leftText, rightText, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Decides what to do with the default <paramref name="expr"/> of a column of type
    /// <paramref name="columnType"/>.
    /// </summary>
    /// <param name="expr">The default expression.</param>
    /// <param name="columnType">The declared type of the column.</param>
    public static TSqlDatetimeDefaultLiteralDecision Decide(
        SqlExpr? expr,
        SqlDataType columnType)
    {
        Destination destination = ClassifyDestination(columnType.Value);

        if (expr is null || destination == Destination.None)
        {
            return TSqlDatetimeDefaultLiteralDecision.NoAction;
        }

        // A NULL default has nothing to classify.
        if (ExpressionUtils.IsNullExpression(expr))
        {
            return TSqlDatetimeDefaultLiteralDecision.NoAction;
        }

        var chain = new ConversionChain();

        // An expression that is not a literal under known wrappers is left alone.
        if (!TryReadLiteral(expr, chain, out LiteralSpelling literal))
        {
            return TSqlDatetimeDefaultLiteralDecision.NoAction;
        }

        if (chain.HasUnclassified)
        {
            // A conversion whose target has no known family makes the time of day it keeps
            // unknowable, so the literal is marked even though it was read.
            return Mark(literal);
        }

        // The innermost conversion decides which format set the literal's text is read against;
        // with no conversion, the column's own family does. For example, CAST('12:30' AS time) in
        // a timestamp column is read as a time.
        Destination readAs = chain.Innermost?.Family ?? destination;

        if (!TryReadValue(literal, readAs, out ReadInstant value))
        {
            return Mark(literal);
        }

        // Every conversion crossed must keep the time of day the value carries.
        foreach (Conversion conversion in chain.Crossed)
        {
            if (!KeepsTimeOfDay(conversion, value))
            {
                return Mark(literal);
            }

            // Each conversion narrows the value before the next, outer one is checked. A date
            // conversion drops the time, so conversions further out see no time of day.
            if (!TryNarrow(value, conversion.Family, keepTimeOnDate: false, out value))
            {
                return Mark(literal);
            }
        }

        // The value settles into the column's own field set last; a date position keeps a time it
        // still carries.
        if (!TryNarrow(value, destination, keepTimeOnDate: true, out value))
        {
            return Mark(literal);
        }

        return Respell(Render(value));
    }

    /// <summary>The family and time precision a data type's spelling names.</summary>
    private static Conversion ClassifyDataType(SqlDataType type)
    {
        if (type is null)
        {
            return Conversion.Unclassified;
        }

        if (type is SqlDateTimeType)
        {
            return ClassifyTypeName(SpelledTypeName(type), SpelledScale(type));
        }

        return FromSpelledScale(ClassifyDestination(type.Value), SpelledScale(type));
    }

    /// <summary>
    /// The family and time precision a cast's target names.
    /// </summary>
    private static Conversion ClassifyCastTarget(SqlCastTarget target)
    {
        if (target is SqlCastTargetType typeTarget)
        {
            return ClassifyDataType(typeTarget.TypeTarget);
        }

        return FromSpelledScale(ClassifyDestination(target.GetDataType()), null);
    }

    private static Conversion FromSpelledScale(Destination family, int? scale)
    {
        if (scale is null)
        {
            // A type spelled without a scale is taken to keep whole minutes only.
            return new Conversion(family, TimePrecision.Minutes, 0);
        }

        return new Conversion(family, TimePrecision.FractionalSeconds, scale.Value);
    }

    /// <summary>The precision the type's own spelling carries, <see langword="null"/> when it has none.</summary>
    private static int? SpelledScale(SqlDataType type)
    {
        if (type.GetSize() is SqlDataTypeSize size && size.TypePrecision is not null
            && int.TryParse(size.TypePrecision.GetPrecisionValue(), NumberStyles.None,
                CultureInfo.InvariantCulture, out int scale))
        {
            return scale;
        }

        return null;
    }

    /// <summary>
    /// The name a data type is spelled with: a T-SQL date or time type by its keyword alias, any
    /// other type by its printed name.
    /// </summary>
    private static string? SpelledTypeName(SqlDataType type)
    {
        if (type is TSqlDateTimeType)
        {
            // A T-SQL date or time type is named by its keyword alias. Without one the name is
            // null, which classifies as unclassified.
            if (type is SqlDateTimeType { DateTime: TSqlDateTimes tSqlDateTimes }
                && tSqlDateTimes.Alias is TSqlDateTimeKeyword alias)
            {
                return alias.Kind.ToString();
            }

            return null;
        }

        return type.GetName(NameFormat.DataType | NameFormat.Type);
    }

    /// <summary>
    /// Classifies a spelled type name into a family, deciding its time precision.
    /// </summary>
    private static Conversion ClassifyTypeName(string? name, int? scale)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return Conversion.Unclassified;
        }

        // Brackets and quotes are stripped and any parameter list is cut, so [datetime2](3)
        // classifies as DATETIME2. The scale comes separately from the type's size.
        string normalized = name.Trim().Trim('[', ']', '"').ToUpperInvariant();

        int parameters = normalized.IndexOf('(');

        if (parameters >= 0)
        {
            normalized = normalized[..parameters];
        }

        return normalized.Replace("_", string.Empty).Trim() switch
        {
            "DATE" =>
                new Conversion(Destination.Date, TimePrecision.Minutes, 0),

            "TIME" or "TIMETZ" =>
                new Conversion(Destination.Time, TimePrecision.FractionalSeconds, scale ?? DefaultFractionalDigits),

            "SMALLDATETIME" =>
                new Conversion(Destination.Timestamp, TimePrecision.Minutes, 0),

            "DATETIME" =>
                new Conversion(Destination.Timestamp, TimePrecision.Seconds, 0),

            "DATETIME2" or "TIMESTAMP" or "DATETIMEOFFSET"
                or "TIMESTAMPNTZ" or "TIMESTAMPLTZ"
                or "TIMESTAMPTZ" =>
                new Conversion(Destination.Timestamp, TimePrecision.FractionalSeconds, scale ?? DefaultFractionalDigits),

            _ => Conversion.Unclassified
        };
    }

    /// <summary>
    /// Whether a read value's time of day survives a conversion: to a date field there is no time at
    /// all, and each time target keeps up to its own precision of the time.
    /// </summary>
    private static bool KeepsTimeOfDay(Conversion conversion, ReadInstant value)
    {
        if (conversion.Family == Destination.Date || value.Time is null)
        {
            return true;
        }

        // Times only come from TryReadTime or TimeOfDayOf, both of which produce HH:mm:ss with an
        // optional fraction. Anything else is treated as not kept.
        Match match = CanonicalTimeOfDay.Match(value.Time);

        if (!match.Success)
        {
            return false;
        }

        string fraction = match.Groups["f"].Value;

        switch (conversion.Kept)
        {
            case TimePrecision.Minutes:
                // At minute precision the seconds must be 00 and any fraction all zeros. For
                // example, 10:30:00.000 is kept but 10:30:15 is not.
                return match.Groups["s"].Value == "00" && IsAllZeros(fraction);

            case TimePrecision.Seconds:
                return IsAllZeros(fraction);

            case TimePrecision.FractionalSeconds:
                if (conversion.FractionalDigits < 0)
                {
                    return false;
                }

                // Trailing digits past the scale are allowed only when they are zeros. For
                // example, scale 3 keeps .1230000 but not .1234.
                if (conversion.FractionalDigits >= fraction.Length)
                {
                    return true;
                }

                return IsAllZeros(fraction[conversion.FractionalDigits..]);

            default:
                return false;
        }
    }

    private static bool IsAllZeros(string digits)
    {
        foreach (char digit in digits)
        {
            if (digit != '0')
            {
                return false;
            }
        }

        return true;
    }

    private static Destination ClassifyDestination(SqlType? type)
    {
        return type switch
        {
            SqlType.Date => Destination.Date,

            SqlType.Time or SqlType.Timetz =>
                Destination.Time,

            SqlType.Timestamp or SqlType.Datetime or SqlType.SmallDateTime
                or SqlType.Timestamp_LTZ or SqlType.Timestamp_NTZ or SqlType.Timestamptz =>
                Destination.Timestamp,

            _ => Destination.None
        };
    }

    /// <summary>
    /// Finds the literal under an expression's wrappers, recording each conversion crossed on the way.
    /// </summary>
    private static bool TryReadLiteral(SqlExpr expr, ConversionChain conversions, out LiteralSpelling literal)
    {
        literal = default;

        switch (expr)
        {
            case SqlParenthesizedExpr parenthesized when parenthesized.Expr.Count == 1:
                // Only a single parenthesized expression is unwrapped; a parenthesized list falls
                // through and is left alone.
                return TryReadLiteral(parenthesized.Expr[0], conversions, out literal);

            case SqlExplicitCast cast:
                if (!TryReadLiteral(cast.Expr, conversions, out literal))
                {
                    return false;
                }

                // The conversion is recorded after the recursion returns, so inner wrappers are
                // added first and the chain stays ordered innermost first, which Innermost and the
                // crossing loop rely on.
                conversions.Add(ClassifyDataType(cast.DataType));
                return true;

            case SqlCastSpecification specification when specification.CastOperand.Operand.HasValue1:
                if (!TryReadLiteral(specification.CastOperand.Operand.Value1, conversions, out literal))
                {
                    return false;
                }

                // Added after recursing, for the same innermost-first order.
                conversions.Add(ClassifyCastTarget(specification.Target));
                return true;

            case SqlFunctionExpr function
                when string.Equals(
                         FunctionArgumentUtils.GetFunctionName(function, NameFormat.DataType | NameFormat.Type), ConvertFunctionName, StringComparison.OrdinalIgnoreCase)
                     && function.ArgumentList.Arguments.Count == ConvertArgCountWithoutStyle
                     && function.ArgumentList.Arguments[0] is TSqlDataTypeArgument target:

                // A value that is not a readable literal leaves the expression alone.
                if (FunctionArgumentUtils.ToRegularArgument(function.ArgumentList.Arguments[1])?.Expr is not { } convertValue
                    || !TryReadLiteral(convertValue, conversions, out literal))
                {
                    return false;
                }

                // Added after recursing, for the same innermost-first order.
                conversions.Add(ClassifyDataType(target.DataType));
                return true;

            case SqlFunctionExpr function
                when ConversionFunctions.TryGetValue(FunctionArgumentUtils.GetFunctionName(function, NameFormat.DataType | NameFormat.Type), out Destination readAs)
                     && function.ArgumentList.Arguments.Count == 1:
                int conversionsBefore = conversions.Crossed.Count;

                if (FunctionArgumentUtils.ToRegularArgument(function.ArgumentList.Arguments[0])?.Expr is not { } tryConvertValue
                    || !TryReadLiteral(tryConvertValue, conversions, out literal))
                {
                    return false;
                }

                // The function names a family but no precision. It does not read a bare number as a
                // day count, so such a number is left with no known family.
                conversions.Add(!literal.IsString && conversions.Crossed.Count == conversionsBefore
                    ? Conversion.Unclassified
                    : new Conversion(readAs, TimePrecision.Minutes, 0));
                return true;

            case SqlPositive positive:
                // A unary plus applies to numbers only and keeps the sign the literal already carried.
                if (!TryReadLiteral(positive.Expr, conversions, out LiteralSpelling positiveLiteral)
                    || positiveLiteral.IsString)
                {
                    return false;
                }

                literal = positiveLiteral;
                return true;

            case SqlNegate negate:
                // A sign on top of a sign already present cancels out, so the operator flips the flag.
                if (!TryReadLiteral(negate.Expr, conversions, out LiteralSpelling negatedLiteral)
                    || negatedLiteral.IsString)
                {
                    return false;
                }

                // Each minus toggles the sign, so -(-5) reads as a positive 5.
                literal = negatedLiteral with { IsNegative = !negatedLiteral.IsNegative };
                return true;

            case SqlNLiteralExpr nString:
                // An N-prefixed literal is always a character string.
                literal = new LiteralSpelling(true, nString.GetLiteral(LiteralFormat.Unquoted), false);
                return true;

            case SqlSignedNumericLiteral signedLiteral:
                // The grammar carries the sign apart from the digits.
                literal = new LiteralSpelling(false, signedLiteral.Literal.Text,
                    signedLiteral.Sign is { HasValue: true, Value: SqlMinusOperator });
                return true;

            case SqlLiteralExpr { Literal.Kind: LiteralKind.String } stringLiteral:
                literal = new LiteralSpelling(true, stringLiteral.GetLiteral(LiteralFormat.Unquoted), false);
                return true;

            case SqlLiteralExpr numericLiteral:
                // An unsigned numeric literal; any sign is its own node above it.
                literal = new LiteralSpelling(false, numericLiteral.Literal.Text, false);
                return true;
        }

        return false;
    }

    /// <summary>Reads a literal against a destination's own format set.</summary>
    private static bool TryReadValue(LiteralSpelling literal, Destination readAs, out ReadInstant value)
    {
        return literal.IsString ? TryReadStringValue(literal.Text, readAs, out value) : TryReadNumericValue(literal, readAs, out value);
    }

    /// <summary>Reads a numeric literal as a day count since the 1900 epoch.</summary>
    /// <remarks>
    /// The whole part names the days and the fraction the time of day as a share of 24 hours; only
    /// values that come out as whole minutes are accepted.
    /// </remarks>
    private static bool TryReadNumericValue(LiteralSpelling literal, Destination readAs, out ReadInstant value)
    {
        value = default;

        // Only a timestamp position reads a numeric.
        if (readAs != Destination.Timestamp)
        {
            return false;
        }

        if (!decimal.TryParse(literal.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal magnitude))
        {
            return false;
        }

        if (literal.IsNegative)
        {
            magnitude = -magnitude;
        }

        // The upper bound is exclusive, so the last day of 9999 is the latest date reached and
        // AddDays stays within DateTime's range.
        if (magnitude < MinDayOffset || magnitude >= MaxDayOffset)
        {
            return false;
        }

        // Floor rather than truncation keeps the fraction non-negative. For example, 2.25 gives
        // day 2 and a fraction of 0.25.
        decimal days = decimal.Floor(magnitude);
        // The fraction of a day becomes minutes. For example, 0.25 × 1440 = 360, so 2.25 reads as
        // 1900-01-03 06:00:00.
        decimal minutes = (magnitude - days) * MinutesPerDay;

        // Whole minutes only.
        if (minutes != decimal.Truncate(minutes))
        {
            return false;
        }

        // A negative value with a time of day is declined.
        if (magnitude < 0 && minutes != 0)
        {
            return false;
        }

        // The offset is within range and the minutes are whole, so the double conversions do not
        // lose precision that matters here.
        DateTime moment = NumericEpoch.AddDays((double)days).AddMinutes((double)minutes);
        value = new ReadInstant(moment.Date, TimeOfDayOf(moment));
        return true;
    }

    /// <summary>Reads a string literal's text against a destination's own format set.</summary>
    /// <remarks>
    /// The time is checked as a clock would be: at most seven fraction digits and valid fields, so a
    /// minute of 65 is declined rather than wound into the next hour.
    /// </remarks>
    private static bool TryReadStringValue(string text, Destination readAs, out ReadInstant value)
    {
        value = default;

        if (text.Length == 0)
        {
            // An empty string converts to the epoch.
            value = new ReadInstant(NumericEpoch, null);
            return true;
        }

        // The first space or T splits the date from the time, as in 2024-01-01T10:00.
        int separator = text.IndexOfAny(DateTimeSeparators);

        string datePart = text;
        string? timePart = null;

        if (separator >= 0)
        {
            datePart = text[..separator];
            timePart = text[(separator + 1)..];
        }

        if (!TryReadDate(datePart, out DateTime date))
        {
            // A lone text that is no date may still be a time where a time is read.
            if (timePart is null && readAs == Destination.Time && TryReadTime(text, out string? timeOfDay))
            {
                value = new ReadInstant(null, timeOfDay);
                return true;
            }

            return false;
        }

        if (timePart is null)
        {
            value = new ReadInstant(date, null);
            return true;
        }

        // A time part that is present but unreadable declines the whole literal instead of being
        // dropped.
        if (!TryReadTime(timePart, out string? time))
        {
            return false;
        }

        value = new ReadInstant(date, time);
        return true;
    }

    /// <summary>
    /// Narrows a read value's fields to those of a family: a date keeps none of the time unless asked
    /// to, a time none of its date, and a timestamp takes both, the date defaulting to the epoch where
    /// the text had none.
    /// </summary>
    private static bool TryNarrow(ReadInstant value, Destination family, bool keepTimeOnDate, out ReadInstant narrowed)
    {
        narrowed = value;

        switch (family)
        {
            case Destination.Date:
                if (value.Date is null)
                {
                    return false;
                }

                if (!keepTimeOnDate)
                {
                    narrowed = new ReadInstant(value.Date, null);
                }

                return true;

            case Destination.Time:
                // A time position with no time read gets midnight.
                narrowed = new ReadInstant(null, value.Time ?? "00:00:00");
                return true;

            case Destination.Timestamp:
                // A timestamp with no date, such as one read from a time, is placed on the epoch
                // date.
                narrowed = new ReadInstant(value.Date ?? NumericEpoch, value.Time);
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Reads a span of date fields: the packed digits, a four-digit year alone, or a separated field
    /// list with the year first or last.
    /// </summary>
    private static bool TryReadDate(string text, out DateTime date)
    {
        date = default;

        if (AllDigits.IsMatch(text))
        {
            if (text.Length == PackedDateFormat.Length)
            {
                // Eight digits are read as year, month and day, and an impossible date such as
                // 20240230 fails here.
                return DateTime.TryParseExact(text, PackedDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
            }

            // Only a four-digit year is a date among the other digit runs.
            return text.Length == 4 && int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int standalone)
                   && TryBuildDate(standalone, 1, 1, out date);
        }

        Match match = SeparatedDate.Match(text);

        if (!match.Success)
        {
            return false;
        }

        string first = match.Groups["a"].Value;
        string second = match.Groups["b"].Value;
        string third = match.Groups["c"].Value;

        // A leading four-digit year fixes the order: year, month, day.
        if (first.Length == 4)
        {
            // A year-first date needs a day of at most two digits, as in 2024-1-05.
            return third.Length <= 2 && TryBuildDate(ToInt(first), ToInt(second), ToInt(third), out date);
        }

        // A three-digit leading field is no month or day.
        if (first.Length > 2)
        {
            return false;
        }

        if (third.Length == 4)
        {
            // With the year last, the first field is the month. For example, 12/31/2024 reads as
            // 31 December 2024.
            return TryBuildDate(ToInt(third), ToInt(first), ToInt(second), out date);
        }

        // A trailing two-digit year is expanded against the century window; the first field is the month.
        if (third.Length == 2)
        {
            // For example, 01/02/49 reads as 2 January 2049 and 01/02/50 as 2 January 1950.
            return TryBuildDate(ExpandTwoDigitYear(ToInt(third)), ToInt(first), ToInt(second), out date);
        }

        // A trailing field of one or three digits is not a year this reader accepts.
        return false;
    }

    /// <summary>
    /// Reads a span of time fields into the <c>HH:mm:ss</c> layout, keeping any fraction as written.
    /// </summary>
    private static bool TryReadTime(string text, out string canonical)
    {
        canonical = string.Empty;

        Match match = TimeOfDay.Match(text);

        if (!match.Success)
        {
            return false;
        }

        int hours = ToInt(match.Groups["h"].Value);
        int minute = ToInt(match.Groups["m"].Value);
        int seconds = 0;

        if (match.Groups["s"].Success)
        {
            seconds = ToInt(match.Groups["s"].Value);
        }

        // The pattern allows hours up to 99 and minutes and seconds up to 99, so the clock ranges
        // are enforced here. An hour of 24 is declined.
        if (hours > 23 || minute > 59 || seconds > 59)
        {
            return false;
        }

        // Hours are padded to two digits, so 9:05 becomes 09:05:00.
        canonical = $"{hours:00}:{minute:00}:{seconds:00}";

        if (match.Groups["f"].Success)
        {
            // The fraction is kept exactly as written, trailing zeros included; KeepsTimeOfDay
            // relies on this to judge precision.
            canonical += "." + match.Groups["f"].Value;
        }

        return true;
    }

    private static bool TryBuildDate(int year, int month, int day, out DateTime date)
    {
        date = default;

        // DateTime.DaysInMonth throws outside these ranges, so they are checked first.
        if (year < 1 || year > 9999 || month < 1 || month > 12)
        {
            return false;
        }

        if (day < 1 || day > DateTime.DaysInMonth(year, month))
        {
            return false;
        }

        date = new DateTime(year, month, day);
        return true;
    }

    /// <summary>The century SQL Server assigns a two-digit year, at <see cref="TwoDigitYearCutoff"/>.</summary>
    private static int ExpandTwoDigitYear(int twoDigitYear)
    {
        // 49 and below map to 20xx, everything above to 19xx. For example, 49 gives 2049 and 50
        // gives 1950.
        return twoDigitYear <= TwoDigitYearCutoff ? 2000 + twoDigitYear : 1900 + twoDigitYear;
    }

    private static int ToInt(string digits)
    {
        return int.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
    }

    private static string TimeOfDayOf(DateTime instant)
    {
        // A numeric value always comes out in whole minutes, so no fraction is rendered.
        return $"{instant.Hour:00}:{instant.Minute:00}:{instant.Second:00}";
    }

    /// <summary>
    /// The date in ISO layout, followed by the time when there is one.
    /// </summary>
    private static string Render(DateTime date, string? time)
    {
        string datePart = date.ToString(IsoDateFormat, CultureInfo.InvariantCulture);

        return time is null ? datePart : datePart + " " + time;
    }

    private static string Render(ReadInstant value)
    {
        return value.Date is not null ? Render(value.Date.Value, value.Time) : value.Time ?? string.Empty;
    }

    private static TSqlDatetimeDefaultLiteralDecision Respell(string isoText)
    {
        return new TSqlDatetimeDefaultLiteralDecision(TSqlDatetimeDefaultLiteralAction.Respell, isoText);
    }

    private static TSqlDatetimeDefaultLiteralDecision Mark(string text)
    {
        return new TSqlDatetimeDefaultLiteralDecision(TSqlDatetimeDefaultLiteralAction.Mark, text);
    }

    /// <summary>The literal marked as read, with its sign folded back onto its text.</summary>
    private static TSqlDatetimeDefaultLiteralDecision Mark(LiteralSpelling literal)
    {
        // The sign was read apart from the digits, so it is put back to quote the literal as
        // written.
        return Mark(literal.IsNegative ? "-" + literal.Text : literal.Text);
    }

    public enum TSqlDatetimeDefaultLiteralAction
    {
        Leave,

        /// <summary>
        /// The expression is replaced by the rendered ISO text.
        /// </summary>
        Respell,

        /// <summary>
        /// The marker stays, quoting the literal as it was written.
        /// </summary>
        Mark
    }

    /// <summary>Which field set a family's text is read and rendered against.</summary>
    private enum Destination
    {
        None,
        Date,
        Time,
        Timestamp
    }

    /// <summary>
    /// How much of a read value's time of day a type keeps: whole minutes, whole seconds, or fractions
    /// up to the type's own scale.
    /// </summary>
    private enum TimePrecision
    {
        Minutes,
        Seconds,
        FractionalSeconds
    }

    /// <summary>
    /// A literal's text, whether it is a string, and any sign carried apart from it.
    /// </summary>
    private readonly record struct LiteralSpelling(bool IsString, string Text, bool IsNegative)
    {
    }

    /// <summary>
    /// A read value as the date and the time of day it carries, either of which may be missing.
    /// </summary>
    private readonly record struct ReadInstant(DateTime? Date, string? Time)
    {
    }

    /// <summary>The family a conversion yields and the time precision it keeps.</summary>
    private readonly record struct Conversion(Destination Family, TimePrecision Kept, int FractionalDigits)
    {
        /// <summary>A target type with no family this class knows.</summary>
        public static readonly Conversion Unclassified = new(Destination.None, TimePrecision.Minutes, 0);
    }

    /// <summary>The conversions over a literal, innermost first, with whether any were unclassified.</summary>
    private sealed class ConversionChain
    {
        private readonly List<Conversion> conversions = [];

        /// <summary>The classified conversions, outermost last.</summary>
        public IReadOnlyList<Conversion> Crossed => conversions;

        /// <summary>Whether any conversion had a target of no known family.</summary>
        public bool HasUnclassified { get; private set; }

        /// <summary>The innermost conversion, <see langword="null"/> when there is none.</summary>
        public Conversion? Innermost => conversions.Count > 0 ? conversions[0] : null;

        /// <summary>
        /// Records a conversion; one of no known family is only flagged, not kept.
        /// </summary>
        public void Add(Conversion conversion)
        {
            // An unclassified conversion is not stored, so Innermost and Crossed see only known
            // families. The flag alone is enough for Decide to mark the literal.
            if (conversion.Family == Destination.None)
            {
                HasUnclassified = true;
                return;
            }

            conversions.Add(conversion);
        }
    }
}
