using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// Buckets a load-script table error string into a
/// <see cref="SourceLoadFailureCategory"/>, first by native SQL Server error
/// code, then by English text heuristics, else Other.
/// </summary>
public static class SourceLoadFailureClassifier
{
    /// <summary>
    /// The <c>(NNNN) (SQL...)</c> native-code form in driver messages.
    /// </summary>
    private static readonly Regex NativeCode = new(
        @"\((?<code>\d+)\)\s*\(SQL[A-Za-z]+\)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static readonly IReadOnlyDictionary<int, SourceLoadFailureCategory> ByNumber =
        new Dictionary<int, SourceLoadFailureCategory>
        {
            [515] = SourceLoadFailureCategory.NotNullViolation,
            [8152] = SourceLoadFailureCategory.Truncation,
            [2628] = SourceLoadFailureCategory.Truncation,
            [2627] = SourceLoadFailureCategory.DuplicateKey,
            [2601] = SourceLoadFailureCategory.DuplicateKey,
            [1946] = SourceLoadFailureCategory.IndexKeyLimit,
            [511] = SourceLoadFailureCategory.RowSizeLimit,
            [245] = SourceLoadFailureCategory.TypeConversion,
            [8114] = SourceLoadFailureCategory.TypeConversion,
            [241] = SourceLoadFailureCategory.TypeConversion,
            [8115] = SourceLoadFailureCategory.TypeConversion,
            [232] = SourceLoadFailureCategory.TypeConversion,
            [244] = SourceLoadFailureCategory.TypeConversion,
        };

    /// <summary>
    /// Classifies a load error string by its native code; falls back to
    /// English keyword heuristics, else <see cref="SourceLoadFailureCategory.Other"/>.
    /// </summary>
    public static SourceLoadFailureCategory Classify(string? error)
    {
        if (string.IsNullOrWhiteSpace(error))
        {
            return SourceLoadFailureCategory.None;
        }

        // Every code-shaped match is tried in order; the first one present in the table wins, and
        // codes not in the table fall through to the text checks. For example "(1234)
        // (SQLExecDirectW) ... (515) (SQLExecDirectW)" classifies as NotNullViolation when 1234 is
        // not listed.
        foreach (Match match in NativeCode.Matches(error))
        {
            // TryParse rejects digit runs too long for int, so such a code is skipped instead of
            // throwing.
            if (int.TryParse(match.Groups["code"].Value, out var code) &&
                ByNumber.TryGetValue(code, out var category))
            {
                return category;
            }
        }

        return ClassifyByText(error);
    }

    /// <summary>
    /// Checks run in order and the first hit wins, so moving a block can change the bucket for
    /// messages that contain several phrases.
    /// </summary>
    private static SourceLoadFailureCategory ClassifyByText(string error)
    {
        // CSV reader errors carry no driver codes.
        if (Contains(error, "No such file or directory") ||
            Contains(error, "Testbed CSV has no header row") ||
            Contains(error, "[Errno"))
        {
            return SourceLoadFailureCategory.CsvParse;
        }

        if (Contains(error, "does not allow nulls") ||
            Contains(error, "Cannot insert the value NULL"))
        {
            return SourceLoadFailureCategory.NotNullViolation;
        }

        // Checked before truncation so a key violation whose message also
        // mentions truncation still buckets as a key violation.
        if (Contains(error, "duplicate key") ||
            Contains(error, "Violation of PRIMARY KEY") ||
            Contains(error, "Violation of UNIQUE KEY"))
        {
            return SourceLoadFailureCategory.DuplicateKey;
        }

        if (Contains(error, "conflicted with the FOREIGN KEY constraint"))
        {
            return SourceLoadFailureCategory.ForeignKeyViolation;
        }

        if (Contains(error, "would be truncated"))
        {
            return SourceLoadFailureCategory.Truncation;
        }

        // Both phrases are required so that "exceeds the maximum length" alone, without mentioning
        // an index, is not treated as a key-size limit.
        if (Contains(error, "exceeds the maximum length") && Contains(error, "index"))
        {
            return SourceLoadFailureCategory.IndexKeyLimit;
        }

        if (Contains(error, "greater than the allowable maximum row size"))
        {
            return SourceLoadFailureCategory.RowSizeLimit;
        }

        // Tested last because "out of range" and "overflow" are broad phrases that could otherwise
        // capture more specific errors.
        if (Contains(error, "Conversion failed") ||
            Contains(error, "Error converting data type") ||
            Contains(error, "Arithmetic overflow") ||
            Contains(error, "overflowed an INT") ||
            Contains(error, "out of range"))
        {
            return SourceLoadFailureCategory.TypeConversion;
        }

        return SourceLoadFailureCategory.Other;
    }

    /// <summary>
    /// Matching ignores case but not culture, so the phrases match regardless of capitalisation.
    /// </summary>
    private static bool Contains(string haystack, string needle) =>
        haystack.Contains(needle, StringComparison.OrdinalIgnoreCase);
}
