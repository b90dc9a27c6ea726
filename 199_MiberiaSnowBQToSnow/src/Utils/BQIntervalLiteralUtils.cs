using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow.Utils;

/// <summary>
/// Utility class for BigQuery interval literal conversions to Snowflake
/// </summary>
public static class BQIntervalLiteralUtils
{
    // Static dictionary to map BigQuery interval keywords to Snowflake equivalents
    private static readonly Dictionary<string, string> Labels = new(StringComparer.OrdinalIgnoreCase)
    {
        { "YEAR", "y" },
        { "QUARTER", "q" },
        { "MONTH", "mm" },
        { "WEEK", "w" },
        { "DAY", "d" },
        { "HOUR", "h" },
        { "MINUTE", "m" },
        { "SECOND", "s" }
    };

    /// <summary>
    /// Only the quotes are trimmed, so a literal like '1-2 3' keeps its inner spaces for the range
    /// parsing below.
    /// </summary>
    public static string GenerateSfIntervalLiteral(SqlIntervalLiteral interval)
    {
        var literalValue = interval.Literal.Text.Trim('\'');

        // BigQuery provides alternative option to write interval literal. Example:
        // INTERVAL '3.14' SECOND TO NANOSECOND
        if (interval.IntervalQualifier.Value is SqlIntervalQualifier { To.HasValue: true })
            return GenerateSfIntervalLiteral(interval.IntervalQualifier.Value, literalValue);

        // With no qualifier the key is empty and the bare literal value is returned unchanged.
        return GenerateSfIntervalLiteral(interval.IntervalQualifier.Value?.Start, literalValue);
    }

    public static void GetMainPartsOfInterval(SqlIntervalLiteral node, out SqlIntervalQualifier startToEnd, out string literalValue)
    {
        startToEnd = node.IntervalQualifier.Value;
        literalValue = node.Literal.Text.Trim('\'');
    }

    /// <summary>
    /// Generates a Snowflake interval literal from a BigQuery interval qualifier and literal value
    /// </summary>
    /// <param name="startToEnd">The BigQuery interval qualifier</param>
    /// <param name="literalValue">The literal value</param>
    /// <returns>The Snowflake interval literal</returns>
    private static string GenerateSfIntervalLiteral(SqlIntervalQualifier startToEnd, string literalValue)
    {
        var startField = startToEnd.Start.Keyword.Value.Text.ToUpper();
        var endField = startToEnd.End.Value.Keyword.Value.Text.ToUpper();

        List<string> fieldOrder =
        [
            "YEAR", "MONTH", "DAY", "HOUR", "MINUTE", "SECOND"
        ];

        // Splits on whitespace, colon and dot, so '10:20:30.5' gives 10, 20, 30, 5.
        var timeValues = Regex.Split(literalValue, @"[\s:.]+");
        var stringValues = new List<string>();

        // Handles YEAR to MONTH values
        GetYearMonthPart(startField, literalValue, stringValues, out var startMonth);

        // When year/month parts were emitted, the loop skips them: MONTH start skips one field
        // (MONTH), YEAR start skips two (YEAR, MONTH), and the value index skips the leading
        // 'yyyy-mm' token.
        var startPosition = stringValues.Count == 0 ? 0 : startMonth ? 1 : 2;
        var valuesIndex = stringValues.Count == 0 ? 0 : 1;
        var sign = string.Empty;

        // Handles the conversion of all intervals parts
        for (var i = fieldOrder.IndexOf(startField) + startPosition; i <= fieldOrder.IndexOf(endField); i++)
        {
            var fieldKey = Labels[fieldOrder[i]];
            var fieldValue = timeValues[valuesIndex];

            // A sign on the hour or minute carries over to all later parts; for example '-1:30'
            // gives -1h, -30m.
            if (fieldKey is "h" or "m")
                sign = GetSign(ref fieldValue, sign);

            stringValues.Add(sign + fieldValue + fieldKey);
            valuesIndex++;
        }

        // Handles remaining nanoseconds values
        GetNewTimeParts(literalValue, endField, stringValues, sign);

        return string.Join(", ", stringValues);
    }

    /// <summary>
    /// Single-field form: '5' DAY gives 5d; an unknown keyword is appended unchanged.
    /// </summary>
    private static string GenerateSfIntervalLiteral(SqlSingleDateTimeField? dateTimeField, string literalValue)
    {
        var key = dateTimeField?.Keyword.Value.Text ?? string.Empty;

        if (!Labels.TryGetValue(key, out var value))
            value = key;

        return literalValue + value;
    }

    /// <summary>
    /// Retrieves the sign of a value, removing it from the original string, if needed
    /// </summary>
    /// <param name="fieldValue">The field value containing the sign</param>
    /// <param name="sign">The sign to apply on the next parts of the interval</param>
    /// <returns>The new sign</returns>
    private static string GetSign(ref string fieldValue, string sign)
    {
        // Expects a non-empty value; an empty one throws here.
        var firstChar = fieldValue[0];
        if (firstChar is '-' or '+')
        {
            // A plus sign resets the carried sign to empty, so later parts become positive.
            sign = firstChar == '-' ? firstChar.ToString() : string.Empty;
            fieldValue = fieldValue.Substring(1);
        }

        return sign;
    }

    /// <summary>
    /// Handles the parts before the first time value (YEAR, MONTH)
    /// </summary>
    /// <param name="startField">The start field for the BigQuery interval</param>
    /// <param name="literalValue">The BigQuery literal value</param>
    /// <param name="outputParts">The collection of output parts</param>
    /// <param name="startMonth">True if it starts with month input</param>
    private static void GetYearMonthPart(string startField, string literalValue, List<string> outputParts, out bool startMonth)
    {
        startMonth = false;
        var sign = string.Empty;

        // G:yyyy-mm d hh:mm:ss.ff 
        var yearMonthParts = Regex.Split(literalValue, @"[\s]+")[0];

        // Year appears first
        if (startField.Equals("YEAR"))
        {
            // In YEAR to MONTH, when using the sign, it affects the whole interval
            sign = GetSign(ref yearMonthParts, sign);

            // ['yyyy', 'mm']
            var yearMonthList = yearMonthParts.Split('-');

            // For '-1-2', the sign is stripped before splitting on '-', giving -1y and -2mm.
            outputParts.Add(sign + yearMonthList[0] + "y");

            if (yearMonthList.Length > 1)
                outputParts.Add(sign + yearMonthList[1] + "mm");
        }
        // Month only case
        else if (startField.Equals("MONTH"))
        {
            // In the MONTH case any sign stays inside the value instead of being carried forward.
            outputParts.Add(yearMonthParts + "mm");
            startMonth = true;
        }
    }

    /// <summary>
    /// Handles the new time parts (nanoseconds)
    /// </summary>
    /// <param name="literalValue">The BigQuery literal value</param>
    /// <param name="endField">The last field of the BigQuery interval literal</param>
    /// <param name="outputParts">The collection of output parts</param>
    /// <param name="sign">The sign to apply on new parts of the interval</param>
    private static void GetNewTimeParts(string literalValue, string endField, List<string> outputParts, string sign)
    {
        // The dot is not a separator here, so the last token keeps its fractional part; '1:2:3.25'
        // gives 3.25, and the digits after the dot are scaled to nanoseconds and emitted with the ns label.
        var timeValues = Regex.Split(literalValue, @"[\s:]+");

        if (!endField.Equals("SECOND"))
            return;

        // Determines the number of nanoseconds from the base BigQuery literal
        var lastElements = timeValues[timeValues.Length - 1].Split('.');

        if (lastElements.Length < 2)
            return;

        var nanosecondsValue = lastElements[1].PadRight(9, '0');
        outputParts.Add(sign + nanosecondsValue + "ns");
    }
}
