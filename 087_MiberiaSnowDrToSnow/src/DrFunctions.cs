/*
 * Helpers for translating Druid constructs to Snowflake: building function-call AST nodes,
 * rewriting Joda-Time date patterns as Snowflake format strings, and parsing Druid granularity
 * periods into a count and a unit. The three static classes do not call one another. Their only
 * state is constants, compiled regexes and read-only lookup tables, so the order of calls does not
 * matter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>Small AST construction helpers for Druid-to-Snowflake function replacements.</summary>
    internal static class DrFunctionCallBuilder
    {
        /// <summary>
        /// Snowflake's TO_TIMESTAMP treats an integer with scale 3 as milliseconds since the epoch,
        /// which is why this value is passed as the second argument.
        /// </summary>
        private const int MillisecondScale = 3;

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// The name becomes a single-name expression, and the arguments go into the argument list
        /// in the order given. Passing no arguments yields a call with an empty list.
        /// </summary>
        internal static SqlFunctionExpr Call(string name, params SqlArgumentBase[] arguments)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(arguments));
        }

        /// <summary>
        /// The input is used as the first argument without change. For example, a column holding
        /// 1500 becomes TO_TIMESTAMP(col, 3), which is 1.5 seconds after the epoch.
        /// </summary>
        internal static SqlFunctionExpr MillisToTimestamp(SqlExpr epochMillis)
        {
            return Call(
                "TO_TIMESTAMP",
                Sql.Argument(epochMillis),
                Sql.Argument(Sql.LiteralExpr(MillisecondScale)));
        }
    }

    /// <summary>
    /// Converts the supported subset of Joda-Time format tokens to Snowflake format tokens.
    /// Text inside single-quoted literals is preserved. Unrecognized letters are copied
    /// unchanged and reported through <c>hasUnsupported</c>.
    /// </summary>
    internal static class DrJodaFormat
    {
        /// <summary>
        /// Scans left to right and maps each run of one repeated letter as a unit. For example,
        /// "yyyy-MM-dd HH:mm:ss.SSS" becomes "YYYY-MM-DD HH24:MI:SS.FF3" with hasUnsupported false.
        /// A null pattern throws at joda.Length.
        /// </summary>
        internal static string ToSnowflake(string joda, out bool hasUnsupported)
        {
            hasUnsupported = false;
            var result = new StringBuilder(joda.Length + 8);
            var index = 0;
            while (index < joda.Length)
            {
                var current = joda[index];
                if (current == '\'')
                {
                    // The helper returns the index just past the closing quote, so scanning
                    // resumes after the whole literal.
                    index = AppendQuotedLiteral(joda, index, result);
                    continue;
                }

                // Digits, punctuation, spaces and non-ASCII characters pass through one at a time.
                if (!IsAsciiLetter(current))
                {
                    result.Append(current);
                    index++;
                    continue;
                }

                // The run is the count of consecutive copies of the same letter, so "MMM" arrives
                // as ('M', 3). "Mm" is treated as two separate runs.
                var runLength = 0;
                while (index < joda.Length && joda[index] == current)
                {
                    index++;
                    runLength++;
                }

                var mapped = MapElement(current, runLength);
                if (mapped == null)
                {
                    hasUnsupported = true;
                    // An unmapped run is copied verbatim, so "zzz" stays "zzz" and the flag is
                    // raised. Callers can then decide whether to use the output at all.
                    result.Append(current, runLength);
                }
                else
                {
                    result.Append(mapped);
                }
            }

            return result.ToString();
        }

        private static string MapElement(char letter, int runLength)
        {
            switch (letter)
            {
                case 'Y':
                case 'y':
                    // Exactly two letters give the short year. Runs of 1, 3, 4 or more all give
                    // "YYYY".
                    return runLength == 2 ? "YY" : "YYYY";
                case 'M':
                    // Runs of 1 or 2 give the numeric month, 3 give the abbreviated name, and 4 or
                    // more give the full name.
                    if (runLength <= 2) return "MM";
                    if (runLength == 3) return "MON";
                    return "MMMM";
                case 'd':
                    return "DD";
                case 'H':
                    return "HH24";
                case 'h':
                    return "HH12";
                case 'm':
                    return "MI";
                case 's':
                    return "SS";
                case 'S':
                    // Fraction digits follow the run length but are capped at 9. For example,
                    // "SSSSSS" becomes "FF6" and a run of 12 becomes "FF9".
                    return "FF" + Math.Min(runLength, 9).ToString(CultureInfo.InvariantCulture);
                case 'a':
                    return "AM";
                case 'E':
                    // Only the short day name maps. "EEEE" returns null and is reported as
                    // unsupported.
                    return runLength <= 3 ? "DY" : null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only ASCII letters count as pattern letters, so accented letters are copied as literal
        /// text.
        /// </summary>
        private static bool IsAsciiLetter(char ch)
        {
            return (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z');
        }

        /// <summary>
        /// Reads up to the closing quote, turning each doubled quote inside into one quote. The
        /// text is emitted in Snowflake's double-quoted literal form, so "'at'" becomes "\"at\""
        /// and "'o''clock'" becomes "\"o'clock\"". An empty pair "''" is Joda's escaped quote and
        /// emits a single "'". If the closing quote is missing, the rest of the pattern becomes the
        /// literal.
        /// </summary>
        private static int AppendQuotedLiteral(string joda, int openQuote, StringBuilder output)
        {
            var index = openQuote + 1;
            var literal = new StringBuilder();
            while (index < joda.Length)
            {
                var current = joda[index];
                if (current == '\'')
                {
                    if (index + 1 < joda.Length && joda[index + 1] == '\'')
                    {
                        literal.Append('\'');
                        index += 2;
                        continue;
                    }

                    index++;
                    break;
                }

                literal.Append(current);
                index++;
            }

            if (literal.Length == 0)
            {
                output.Append('\'');
            }
            else
            {
                output.Append('"').Append(literal).Append('"');
            }

            return index;
        }
    }

    /// <summary>
    /// Parses an ISO-8601 duration or a named granularity used as a Druid granularity period.
    /// Time fields follow the `T` designator (`PT1H`), so minute and month are told apart by
    /// the pattern rather than by letter case.
    /// </summary>
    internal static class DrTimePeriod
    {
        /// <summary>
        /// Both patterns are anchored and allow one component only. Compound periods such as
        /// "P1Y2M" or "PT1H30M" match neither.
        /// </summary>
        private static readonly Regex DatePeriod = new Regex("^P([0-9]+)([YMWD])$", RegexOptions.Compiled);
        private static readonly Regex TimePeriod = new Regex("^PT([0-9]+)([HMS])$", RegexOptions.Compiled);
        private static readonly Dictionary<char, string> DateUnits = new Dictionary<char, string>
        {
            { 'Y', "YEAR" }, { 'M', "MONTH" }, { 'W', "WEEK" }, { 'D', "DAY" }
        };
        private static readonly Dictionary<char, string> TimeUnits = new Dictionary<char, string>
        {
            { 'H', "HOUR" }, { 'M', "MINUTE" }, { 'S', "SECOND" }
        };
        /// <summary>
        /// Named granularities are looked up after upper-casing, so "five_minute" yields (5,
        /// MINUTE).
        /// </summary>
        private static readonly Dictionary<string, (int Count, string Unit)> NamedGranularities =
            new Dictionary<string, (int Count, string Unit)>
        {
            { "SECOND", (1, "SECOND") },
            { "MINUTE", (1, "MINUTE") },
            { "FIVE_MINUTE", (5, "MINUTE") },
            { "TEN_MINUTE", (10, "MINUTE") },
            { "FIFTEEN_MINUTE", (15, "MINUTE") },
            { "THIRTY_MINUTE", (30, "MINUTE") },
            { "HOUR", (1, "HOUR") },
            { "SIX_HOUR", (6, "HOUR") },
            { "EIGHT_HOUR", (8, "HOUR") },
            { "DAY", (1, "DAY") },
            { "WEEK", (1, "WEEK") },
            { "MONTH", (1, "MONTH") },
            { "QUARTER", (1, "QUARTER") },
            { "YEAR", (1, "YEAR") }
        };

        /// <summary>
        /// Tries named granularities first, then time periods, then date periods. For example,
        /// "pt15m" is upper-cased to "PT15M" and gives 15 MINUTE. "P1M" gives 1 MONTH. "PT0H"
        /// succeeds with count 0. A digit string too large for int fails int.TryParse, so it falls
        /// through and the method returns false.
        /// </summary>
        internal static bool TryParse(string period, out int count, out string unit)
        {
            count = 0;
            unit = string.Empty;
            if (string.IsNullOrEmpty(period))
            {
                return false;
            }

            var upper = period.ToUpperInvariant();
            if (NamedGranularities.TryGetValue(upper, out var named))
            {
                count = named.Count;
                unit = named.Unit;
                return true;
            }

            var time = TimePeriod.Match(upper);
            if (time.Success && int.TryParse(time.Groups[1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out count))
            {
                unit = TimeUnits[time.Groups[2].Value[0]];
                return true;
            }

            var date = DatePeriod.Match(upper);
            if (date.Success && int.TryParse(date.Groups[1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out count))
            {
                unit = DateUnits[date.Groups[2].Value[0]];
                return true;
            }

            // The reset guarantees count is 0 whenever false is returned, whichever branch
            // rejected the input.
            count = 0;
            return false;
        }
    }
}
