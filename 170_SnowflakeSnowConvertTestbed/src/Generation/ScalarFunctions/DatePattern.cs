using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// The pieces of a Snowflake date format this emulation renders:
/// years, months, days of the week and the time of day, in English for
/// every locale.
/// </summary>
internal sealed class DatePattern
{
    /// <summary>
    /// Whether the quoting is balanced.
    /// </summary>
    public bool IsWellFormed(string pattern)
        => pattern is not null
        && pattern.Count(character => character is '\'') % 2 is 0;

    /// <summary>
    /// The pattern laid over one moment: each recognised token replaced by
    /// its digits or its name, everything else copied.
    /// </summary>
    public string Format(string pattern, DateTime moment)
        => Pieces.Replace(pattern, piece => Render(piece.Value, moment));

    /// <summary>
    /// Invariant names keep the output in English whatever the current culture is.
    /// </summary>
    private static readonly DateTimeFormatInfo English = DateTimeFormatInfo.InvariantInfo;

    // Snowflake's names, in the invariant culture's English.
    private static readonly Dictionary<string, Func<DateTime, string>> Tokens = new(StringComparer.Ordinal)
    {
        ["yyyy"] = moment => Digits(moment.Year, 4),
        ["yy"] = moment => Digits(moment.Year % 100, 2),
        ["MMMM"] = moment => English.GetMonthName(moment.Month),
        ["MMM"] = moment => English.GetAbbreviatedMonthName(moment.Month),
        ["MM"] = moment => Digits(moment.Month, 2),
        ["M"] = moment => Digits(moment.Month, 1),
        ["dddd"] = moment => English.GetDayName(moment.DayOfWeek),
        ["ddd"] = moment => English.GetAbbreviatedDayName(moment.DayOfWeek),
        ["dd"] = moment => Digits(moment.Day, 2),
        ["d"] = moment => Digits(moment.Day, 1),
        ["HH"] = moment => Digits(moment.Hour, 2),
        ["mm"] = moment => Digits(moment.Minute, 2),
        ["ss"] = moment => Digits(moment.Second, 2),
        ["fff"] = moment => Digits(moment.Millisecond, 3)
    };

    // A quoted literal opens a run, then the longest token at each place.
    private static readonly Regex Pieces = new(
        $"{'\''}[^{'\''}]*{'\''}|"
        + string.Join('|', Tokens.Keys.OrderByDescending(token => token.Length).Select(Regex.Escape))
        + "|.",
        RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.Singleline);

    /// <summary>
    /// Unknown single characters pass through unchanged. A quoted run loses its outer quotes, so
    /// 'at' renders as at. A lone quote is copied as is.
    /// </summary>
    private static string Render(string piece, DateTime moment)
        => Tokens.TryGetValue(piece, out var render)
            ? render(moment)
            : piece.Length > 1 && piece[0] is '\'' ? piece[1..^1] : piece;

    /// <summary>
    /// Padding only widens, so a year past 9999 or a longer value is never truncated. For example,
    /// Digits(7, 2) gives "07".
    /// </summary>
    private static string Digits(int value, int width)
        => value.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
}
