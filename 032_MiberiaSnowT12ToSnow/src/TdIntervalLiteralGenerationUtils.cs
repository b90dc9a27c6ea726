/*
 * Rewrites Teradata interval literals into the text form Snowflake accepts, and normalises
 * Teradata-style interval strings. GetSnowflakeIntervalFieldsText strips the literal's quotes and
 * chooses one of three shapes. A start-to-end range becomes one labelled part per field, a SECOND
 * interval becomes seconds plus microseconds, and any other single field becomes its value
 * followed by the keyword. In that text the sign is repeated on every part.
 * FixStringRepresentation works separately on range strings: it carries overflow from smaller
 * fields into larger ones, zero-pads fixed-length fields and puts the sign once in front.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// This class provides utilities for generating and manipulating Snowflake-compliant interval literals
/// from Teradata interval data, including handling start-to-end ranges and second decimal precision.
/// </summary>
public static class TdIntervalLiteralGenerationUtils
{
    private const string YearKeyword = "YEAR";
    private const string MonthKeyword = "MONTH";
    private const string DayKeyword = "DAY";
    private const string HourKeyword = "HOUR";
    private const string MinuteKeyword = "MINUTE";
    private const string SecondKeyword = "SECOND";
    private const string MicrosecondKeyword = "MICROSECOND";

    private const string IntervalPartSeparator = ", ";

    /// <summary>
    /// Fields ordered from largest to smallest; the start and end keywords of a qualifier are
    /// located here by index, and both range walks rely on that order.
    /// </summary>
    private static readonly List<string> TeradataDateTimeHierarchy = new() { YearKeyword, MonthKeyword, DayKeyword, HourKeyword, MinuteKeyword, SecondKeyword };
    /// <summary>
    /// Fields padded to two digits when below 10; YEAR and DAY values are left as written.
    /// </summary>
    private static readonly List<string> FixedLength = new() { MonthKeyword, HourKeyword, MinuteKeyword, SecondKeyword };

    /// <summary>
    /// How many units of a field make one unit of the next larger field; any field missing here
    /// gets a divisor of 1.
    /// </summary>
    private static readonly Dictionary<string, int> FieldDivisors = new()
    {
        { MonthKeyword, 12 },
        { HourKeyword, 24 },
        { MinuteKeyword, 60 },
        { SecondKeyword, 60 }
    };

    /// <summary>
    /// Entry i-1 is the separator written before hierarchy field i: a hyphen before MONTH, a space
    /// before DAY and HOUR, and a colon before MINUTE and SECOND.
    /// </summary>
    private static readonly List<string> FieldSeparators = new() { "-", " ", " ", ":", ":" };

    /// <summary>
    /// Matches runs of digits and dots, so a sign never belongs to a value and a fractional second
    /// such as 10.5 stays one match.
    /// </summary>
    private static readonly Regex NumericRegex = new Regex("[0-9.]+", RegexOptions.Compiled);
    private static readonly char[] SeparatorChars = new[] { ',', ' ' };

    /// <summary>
    /// Checks if the interval literal has a negative sign.
    /// </summary>
    public static bool HasNegativeSign(SqlIntervalLiteral intervalLiteral)
    {
        // A literal with no sign counts as not negative.
        return intervalLiteral.Sign is { HasValue: true }
            ? intervalLiteral.Sign.Value.Operator.Text.Equals("-", StringComparison.Ordinal)
            : false;
    }

    /// <summary>
    /// Generates a Snowflake-compliant interval literal from a Teradata-format interval.
    /// </summary>
    public static SqlIntervalLiteral GenerateSnowflakeIntervalLiteral(
        SqlLiteral originalLiteralValue,
        SqlIntervalQualifier intervalQualifier,
        bool isNegative = false)
    {
        var fieldsText = GetSnowflakeIntervalFieldsText(originalLiteralValue, intervalQualifier, isNegative);
        // Sign and qualifier are left empty because the sign and the field keywords are already
        // inside the generated text.
        return SqlEmit.Instance.IntervalLiteral(fieldsText, sign: null, intervalQualifier: null);
    }

    /// <summary>
    /// Returns the Snowflake interval literal/fields text (without enclosing quotes).
    /// </summary>
    public static string GetSnowflakeIntervalFieldsText(
        SqlLiteral originalLiteralValue,
        SqlIntervalQualifier intervalQualifier,
        bool isNegative = false)
    {
        var nodeSign = isNegative ? "-" : string.Empty;
        // Trim removes every leading and trailing single quote, so '5' becomes 5.
        var intervalLiteral = originalLiteralValue.Text.Trim('\'');

        // Example: DAY alone with '5' and isNegative gives -5 DAY; SECOND alone goes through
        // GetSecondsString so any fraction turns into microseconds; any qualifier with a To part
        // takes the range path.
        return intervalQualifier is { To.HasValue: true }
            ? GenerateStartToEndIntervalString(intervalQualifier, intervalLiteral, nodeSign)
            : intervalQualifier.Start.Keyword.Value.Text.Equals(SecondKeyword, StringComparison.OrdinalIgnoreCase)
                ? GetSecondsString(intervalLiteral, nodeSign)
                : nodeSign + intervalLiteral + " " + intervalQualifier.Start.Keyword.Value.Text;
    }

    /// <summary>
    /// Adjusts a Teradata-style interval string for Snowflake compatibility by carrying field overflow
    /// into the next larger field and zero-padding single-digit values of fixed-length fields.
    /// </summary>
    public static string FixStringRepresentation(string intervalString, SqlIntervalQualifier? qualifier, bool isNegative)
    {
        // Only range qualifiers are normalised; a null or single-field qualifier returns the
        // string unchanged, with a leading hyphen when negative.
        if (qualifier is { To.HasValue: true })
        {
            var startValue = qualifier.Start.Keyword.Value.Text.ToUpper();
            var endValue = qualifier.End!.Value.Keyword.Value.Text.ToUpper();
            var startIndex = TeradataDateTimeHierarchy.IndexOf(startValue);
            var endIndex = TeradataDateTimeHierarchy.IndexOf(endValue);

            var result = string.Empty;
            // Numbers are consumed from the last match backwards, so the last number pairs with
            // the end field and any extra leading numbers are ignored.
            var numericValues = NumericRegex.Matches(intervalString);
            var valuesIndex = numericValues.Count - 1;

            var lastValueExcess = 0;

            // Example for HOUR TO MINUTE with 1:75: MINUTE takes 75, keeps 15 and carries 1 after
            // the colon separator, then HOUR takes 1 plus the carry, padded to 02, giving 02:15.
            for (int index = endIndex; index >= startIndex; index--)
            {
                var currentField = TeradataDateTimeHierarchy[index];
                // Only the integer part is normalised; a fractional part such as the .5 of 10.5 seconds is kept as is.
                var rawValue = numericValues[valuesIndex--].Value;
                var fractionIndex = rawValue.IndexOf('.');
                var fractionPart = fractionIndex >= 0 ? rawValue.Substring(fractionIndex) : string.Empty;
                var originalValue = int.Parse(fractionIndex >= 0 ? rawValue.Substring(0, fractionIndex) : rawValue);
                var isStartField = index == startIndex;

                // The start field only absorbs the carry and is never divided, because the range
                // has no larger field to pass overflow to.
                int originalFieldValue = CalculateNewFieldValue(originalValue, ref lastValueExcess, currentField, !isStartField);

                var currentSeparator = isStartField ? string.Empty : FieldSeparators[index - 1];
                var fieldStringValueRepresentation = originalFieldValue < 10 && FixedLength.Contains(currentField)
                    ? "0" + originalFieldValue.ToString()
                    : originalFieldValue.ToString();

                // Each field is prepended, so the result is built from right to left.
                result = currentSeparator + fieldStringValueRepresentation + fractionPart + result;
            }

            // Here the sign is placed once in front of the whole string, not on each field.
            return isNegative ? "-" + result : result;
        }

        return isNegative ? "-" + intervalString : intervalString;
    }

    private static int CalculateNewFieldValue(
        int originalValue,
        ref int lastValueExcess,
        string fieldKeyword,
        bool calculateNewExcess)
    {
        // Example: 75 minutes with no carry sets lastValueExcess to 1 and returns 15; with a
        // divisor of 1 the whole total becomes the carry and 0 is returned.
        var totalFieldValue = originalValue + lastValueExcess;
        if (!calculateNewExcess)
        {
            return totalFieldValue;
        }

        var divisor = FieldDivisors.TryGetValue(fieldKeyword, out var div) ? div : 1;

        lastValueExcess = totalFieldValue / divisor;
        return totalFieldValue % divisor;
    }

    private static string GenerateStartToEndIntervalString(SqlIntervalQualifier interval, string intervalLiteral, string nodeSign)
    {
        StringBuilder result = new();
        var startValue = interval.Start.Keyword.Value.Text.ToUpper();
        var endValue = interval.End!.Value.Keyword.Value.Text.ToUpper();
        var restrictedStartIndex = TeradataDateTimeHierarchy.IndexOf(startValue);
        var restrictedEndIndex = TeradataDateTimeHierarchy.IndexOf(endValue);

        // Each number is paired with the next field, starting at the start keyword; numbers beyond
        // the end field are dropped by the break.
        foreach (Match numericValue in NumericRegex.Matches(intervalLiteral))
        {
            if (restrictedStartIndex > restrictedEndIndex)
            {
                break;
            }

            var currentValueRepresentation = TeradataDateTimeHierarchy[restrictedStartIndex++];
            if (currentValueRepresentation.Equals(SecondKeyword))
            {
                // SECOND is last in the hierarchy, so its part needs no trailing separator.
                result.Append(GetSecondsString(numericValue.Value, nodeSign));
                continue;
            }

            result.Append(nodeSign);
            // Example: DAY TO MINUTE with '3 04:05' and a negative sign gives -3 DAY, -04 HOUR,
            // -05 MINUTE after the final trim.
            result.Append(numericValue.Value + " " + currentValueRepresentation + IntervalPartSeparator);
        }

        // Removes the comma and space left after the final part.
        return result.ToString().TrimEnd(SeparatorChars);
    }

    private static string GetSecondsString(string secondsValue, string nodeSign)
    {
        var intervalParts = secondsValue.Split('.');
        var hasMicroseconds = intervalParts.Length > 1;
        var secondsString = nodeSign + intervalParts[0] + " " + SecondKeyword;

        if (hasMicroseconds)
        {
            // The fraction is cut to at most six digits and right-padded with zeros, so 12.5 gives
            // 12 SECOND, 500000 MICROSECOND and 1.1234567 gives 123456 MICROSECOND.
            var microSecondsValue = intervalParts[1].Length > 6 ? intervalParts[1].Substring(0, 6) : intervalParts[1];
            var secondsPadding = 6 - microSecondsValue.Length;
            var microseconds = nodeSign + microSecondsValue + new string('0', secondsPadding) + " " + MicrosecondKeyword;

            secondsString += IntervalPartSeparator + microseconds;
        }

        return secondsString;
    }
}
