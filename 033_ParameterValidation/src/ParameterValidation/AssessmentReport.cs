/*
 * Turns assessment outcomes into numeric result codes. It reads the key/value counters from the
 * newest qualifying assessment CSV and builds warning texts from them. ReadLatestCsv produces the
 * dictionary that BuildWarnings takes, and GetCsvLong turns each looked-up value into a number.
 * Every key, message fragment and the file search pattern come from ValidationStrings accessors.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Strings;
using System.Globalization;

namespace ParameterValidation;

public static class AssessmentReport
{
    /// <summary>
    /// Numeric result codes; FailureLevel has the same value as Failure, 2.
    /// </summary>
    public const int Success      = 0;
    public const int Partial      = 1;
    public const int Failure      = 2;
    public const int Invalid      = 3;
    public const int Skipped      = 4;
    public const int FailureLevel = 2;

    /// <summary>
    /// Slack for timestamp differences: with a tool start at 10.0 s, a file last written at 8.5 s
    /// still qualifies, one at 7.9 s does not.
    /// </summary>
    private static readonly TimeSpan CsvResultsTolerance = TimeSpan.FromSeconds(2);

    /// <summary>
    /// Success maps to 0, Blocked to 2, and every other FinalResult value falls through to 3.
    /// </summary>
    public static int MapFinalResult(FinalResult result) => result switch
    { 
        FinalResult.Success => Success,
        FinalResult.Blocked => Failure,
        _                   => Invalid,
    };

    /// <summary>
    /// Builds warning messages from the counters of the assessment results.
    /// </summary>
    public static IReadOnlyList<string> BuildWarnings(
        IReadOnlyDictionary<string, string> settings)
    {
        var hints = new List<string>();

        var snowCells  = GetCsvLong(settings, ValidationStrings.GetStringEntry80());
        var wspCells   = GetCsvLong(settings, ValidationStrings.GetStringEntry81());
        var zeroMetric = GetCsvLong(settings, ValidationStrings.GetStringEntry85());

        // Warns when the second counter exceeds 2 percent of the first, compared in integers to
        // avoid division: 1000 and 21 give 2100 > 2000 and warn, while 1000 and 20 give 2000 >
        // 2000, which is false, so no warning.
        if (snowCells > 0 && wspCells * 100 > snowCells * 2)
            hints.Add($"{wspCells}{ValidationStrings.GetStringEntry82()}{snowCells}" +
                      $"{ValidationStrings.GetStringEntry83()}{2}{ValidationStrings.GetStringEntry84()}");

        if (zeroMetric > 0)
            hints.Add($"{zeroMetric}{ValidationStrings.GetStringEntry86()}");

        // GetCsvLong returns 0 for a missing or unparsable value, so an absent key also triggers
        // this warning when the first counter is positive.
        if (snowCells > 0 && GetCsvLong(settings, ValidationStrings.GetStringEntry87()) == 0)
            hints.Add($"{ValidationStrings.GetStringEntry88()}{snowCells}{ValidationStrings.GetStringEntry89()}");

        return hints;
    }

    /// <summary>
    /// Scans for assessment CSV files (Assessment.*.csv) and returns a dictionary
    /// of key=value pairs from the most recently modified file whose
    /// LastWriteTimeUtc is no earlier than CsvResultsTolerance before snowToolStartUtc.
    /// Returns an empty dictionary when the directory doesn't exist or no qualifying
    /// file is found.
    /// </summary>
    public static IReadOnlyDictionary<string, string> ReadLatestCsv(
        string directory, DateTime snowToolStartUtc)
    {
        var result = new Dictionary<string, string>();

        if (!Directory.Exists(directory))
            return result;

        var csv = new DirectoryInfo(directory)
            .EnumerateFiles(ValidationStrings.GetStringEntry90())
            .Where(f => f.LastWriteTimeUtc >= snowToolStartUtc - CsvResultsTolerance)
            .OrderByDescending(f => f.LastWriteTimeUtc)
            .FirstOrDefault();

        if (csv is null)
            return result;

        foreach (var line in File.ReadLines(csv.FullName))
        {
            // Splits on the first comma only, so a value may itself contain commas; sep > 0 skips
            // lines without a comma or with an empty key, and TryAdd keeps the first value of a
            // repeated key. The key is not trimmed; the value loses surrounding whitespace, then
            // surrounding quotes.
            var sep = line.IndexOf(',');
            if (sep > 0)
                result.TryAdd(line[..sep], line[(sep + 1)..].Trim().Trim('"'));
        }
        return result;
    }

    // -- CSV assessment results ----------------------------------------------

    private static long GetCsvLong(IReadOnlyDictionary<string, string> csv, string key)
        => csv.TryGetValue(key, out var v) && long.TryParse(v, NumberStyles.Integer,
               CultureInfo.InvariantCulture, out var result)
            ? result
            : 0L;
}
