/*
 * Converts a DataStage date format string into a Snowflake format string and fails the whole
 * conversion as soon as any %-token is unsupported. TryConvert scans left to right. At each %, it
 * hands the rest of the string to TryMatchToken, which tries the token regexes in a fixed order
 * and reports the Snowflake token, how many characters it used and any fractional-seconds scale.
 * Separators are copied as they are, and every other character is gathered into a double-quoted
 * literal.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

public static class DsDateFormatConverter
{
    /// <summary>
    /// Each pattern is anchored with ^ because it is tested against the text starting at the
    /// current %, never searched further along.
    /// </summary>
    private static readonly Regex CenturyPivotToken = new(@"^%\d+yy", RegexOptions.Compiled);
    private static readonly Regex FractionalSecondsToken = new(@"^%ss\.(\d+)", RegexOptions.Compiled);
    private static readonly Regex VariableWidthToken = new(@"^%\(([mdhns]),s\)", RegexOptions.Compiled);
    private static readonly Regex YearRun = new(@"^%y+", RegexOptions.Compiled);
    private static readonly Regex MonthRun = new(@"^%m+", RegexOptions.Compiled);
    private static readonly Regex DayRun = new(@"^%d+", RegexOptions.Compiled);
    private static readonly Regex HourRun = new(@"^%h+", RegexOptions.Compiled);
    private static readonly Regex MinuteRun = new(@"^%n+", RegexOptions.Compiled);
    private static readonly Regex SecondRun = new(@"^%s+", RegexOptions.Compiled);
    private static readonly Regex WeekdayRun = new(@"^%e+", RegexOptions.Compiled);

    /// <summary>
    /// Example: "%yyyy-%mm-%dd %hh:%nn:%ss.3" gives "YYYY-MM-DD HH24:MI:SS.FF3" with scale 3. On
    /// failure, result is null and no partial output is returned.
    /// </summary>
    public static bool TryConvert(
        string dataStageFormat,
        DsDateFormatDirection direction,
        out DsDateFormatConversion result)
    {
        var output = new StringBuilder();
        var literalBuffer = new StringBuilder();
        // Stays null when no token carries a scale. Otherwise it keeps the first non-null scale,
        // because later tokens cannot overwrite it.
        int? precisionScale = null;
        int index = 0;
        while (index < dataStageFormat.Length)
        {
            char current = dataStageFormat[index];
            if (current == '%')
            {
                if (!TryMatchToken(dataStageFormat, index, direction, out var token, out var scale, out int consumedLength))
                {
                    result = null;
                    return false;
                }
                // Pending literal text is emitted before the token so that output order follows
                // input order, e.g. "%ddT%hh" becomes DD"T"HH24.
                FlushLiteral(literalBuffer, output);
                output.Append(token);
                if (precisionScale is null)
                {
                    precisionScale = scale;
                }
                index += consumedLength;
            }
            else if (IsDirectSeparator(current))
            {
                FlushLiteral(literalBuffer, output);
                output.Append(current);
                index++;
            }
            else
            {
                // Characters other than % and the separators are buffered, so consecutive ones
                // form a single quoted literal.
                literalBuffer.Append(current);
                index++;
            }
        }
        // Flushes trailing literal text that no token or separator followed.
        FlushLiteral(literalBuffer, output);
        result = new DsDateFormatConversion(output.ToString(), precisionScale);
        return true;
    }

    private static bool TryMatchToken(
        string format,
        int start,
        DsDateFormatDirection direction,
        out string snowflakeToken,
        out int? scale,
        out int consumedLength)
    {
        scale = null;
        var remaining = format.Substring(start);
        // This is checked first, so a % followed by digits and yy is rejected instead of falling
        // through to the year run.
        if (CenturyPivotToken.IsMatch(remaining))
        {
            snowflakeToken = string.Empty;
            consumedLength = 0;
            return false;
        }
        // This must run before the SecondRun test. Otherwise that test would take "%ss" alone and
        // leave ".3" as a separator plus a quoted literal.
        var fractionalMatch = FractionalSecondsToken.Match(remaining);
        if (fractionalMatch.Success)
        {
            var digits = fractionalMatch.Groups[1].Value;
            // Only one digit from 1 to 9 is accepted, so "%ss.0" and "%ss.12" fail. The digit
            // becomes both the scale and the FF precision.
            if (digits.Length != 1 || digits[0] == '0')
            {
                snowflakeToken = string.Empty;
                consumedLength = 0;
                return false;
            }
            scale = digits[0] - '0';
            snowflakeToken = "SS.FF" + digits;
            consumedLength = fractionalMatch.Length;
            return true;
        }
        // The run regexes are greedy, so a run of unsupported length is rejected whole rather than
        // split; e.g. "%yyy" yields three letters and fails.
        if (TryLetterRun(remaining, YearRun, out int yearLetters, out consumedLength))
        {
            snowflakeToken = yearLetters switch
            {
                2 => "YY",
                4 => "YYYY",
                _ => string.Empty,
            };
            // Reject resets both outs and returns false, which turns an empty token into a failure
            // within a single expression.
            return snowflakeToken.Length != 0 || Reject(out snowflakeToken, out consumedLength);
        }
        if (TryLetterRun(remaining, MonthRun, out int monthLetters, out consumedLength))
        {
            // Four, three and two letters map to MMMM, MON and MM. One letter, or five or more,
            // fails.
            snowflakeToken = monthLetters switch
            {
                4 => "MMMM",
                3 => "MON",
                2 => "MM",
                _ => string.Empty,
            };
            return snowflakeToken.Length != 0 || Reject(out snowflakeToken, out consumedLength);
        }
        if (TryLetterRun(remaining, DayRun, out int dayLetters, out consumedLength))
        {
            // Day, hour, minute and second runs accept exactly two letters, and hours map to HH24.
            snowflakeToken = dayLetters == 2 ? "DD" : string.Empty;
            return snowflakeToken.Length != 0 || Reject(out snowflakeToken, out consumedLength);
        }
        if (TryLetterRun(remaining, HourRun, out int hourLetters, out consumedLength))
        {
            snowflakeToken = hourLetters == 2 ? "HH24" : string.Empty;
            return snowflakeToken.Length != 0 || Reject(out snowflakeToken, out consumedLength);
        }
        if (TryLetterRun(remaining, MinuteRun, out int minuteLetters, out consumedLength))
        {
            snowflakeToken = minuteLetters == 2 ? "MI" : string.Empty;
            return snowflakeToken.Length != 0 || Reject(out snowflakeToken, out consumedLength);
        }
        if (TryLetterRun(remaining, SecondRun, out int secondLetters, out consumedLength))
        {
            snowflakeToken = secondLetters == 2 ? "SS" : string.Empty;
            return snowflakeToken.Length != 0 || Reject(out snowflakeToken, out consumedLength);
        }
        // Every weekday token is unsupported, whatever its length.
        if (WeekdayRun.IsMatch(remaining))
        {
            return Reject(out snowflakeToken, out consumedLength);
        }
        var variableWidthMatch = VariableWidthToken.Match(remaining);
        if (variableWidthMatch.Success)
        {
            // Variable-width tokens such as "%(d,s)" are accepted only when direction is the
            // enum's default value; any other direction fails the conversion.
            if (direction != default(DsDateFormatDirection))
            {
                snowflakeToken = string.Empty;
                consumedLength = 0;
                return false;
            }
            snowflakeToken = variableWidthMatch.Groups[1].Value switch
            {
                "m" => "MM",
                "d" => "DD",
                "h" => "HH24",
                "n" => "MI",
                "s" => "SS",
                _ => string.Empty,
            };
            consumedLength = variableWidthMatch.Length;
            return true;
        }
        // A % followed by anything else, including a lone % at the end of the string, fails the
        // conversion.
        snowflakeToken = string.Empty;
        consumedLength = 0;
        return false;
    }

    /// <summary>
    /// letterCount excludes the leading %, e.g. "%mmm" matches four characters and yields three
    /// letters.
    /// </summary>
    private static bool TryLetterRun(string remaining, Regex letterRun, out int letterCount, out int consumedLength)
    {
        var match = letterRun.Match(remaining);
        if (!match.Success)
        {
            letterCount = 0;
            consumedLength = 0;
            return false;
        }
        consumedLength = match.Length;
        letterCount = match.Length - 1;
        return true;
    }

    private static bool Reject(out string snowflakeToken, out int consumedLength)
    {
        snowflakeToken = string.Empty;
        consumedLength = 0;
        return false;
    }

    /// <summary>
    /// These characters are copied unquoted; any other character outside a token goes into a
    /// double-quoted literal.
    /// </summary>
    private static bool IsDirectSeparator(char c) => c is '-' or '/' or '.' or ':' or ' ';

    /// <summary>
    /// Wraps the buffered text in double quotes and clears the buffer. It does nothing when the
    /// buffer is empty, so no "" pair is emitted.
    /// </summary>
    private static void FlushLiteral(StringBuilder literalBuffer, StringBuilder output)
    {
        if (literalBuffer.Length == 0)
        {
            return;
        }
        output.Append('"').Append(literalBuffer).Append('"');
        literalBuffer.Clear();
    }
}
