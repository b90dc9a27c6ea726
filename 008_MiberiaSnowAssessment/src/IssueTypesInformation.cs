
namespace Miberia.Snow.Assessment;

/// <summary>
/// Types of different EWIs
/// </summary>
public static class IssueTypesInformation
{
    public const string OutOfScopeIssue = "SSC-OOS";
    private static readonly Dictionary<string, IssueType> IssuePrefixTypes = new Dictionary<string, IssueType>
    {
        { "SSC-NORVEVEX", IssueType.FunctionalDifference },
        { "SSC-PRF", IssueType.PerformanceReview },
        { "SSC-EWI", IssueType.Other },
    };
    private static readonly HashSet<string> ParsingIssues = new HashSet<string>()
    {
        "SSC-EWI-0001",
    };

    private static readonly HashSet<string> UnassessedFileIssues = new HashSet<string>()
    {
        OutOfScopeIssue + "-0001",
    };

    /// <summary>
    /// Retrieves the issue type associated with the specified issue code.
    /// </summary>
    /// <param name="issueCode">The issue code to retrieve the type for.</param>
    /// <returns>The issue type of the provided issue code.</returns>
    public static IssueType GetIssueType(string issueCode)
    {
        // Exact codes are checked before prefixes, so SSC-EWI-0001 is Parsing and not Other.
        if (ParsingIssues.Contains(issueCode))
        {
            return IssueType.Parsing;
        }

        if (UnassessedFileIssues.Contains(issueCode))
        {
            return IssueType.UnassessedFile;
        }

        // The code must have at least 7 characters, or Substring throws. For example,
        // "SSC-NORVEVEX-0003" has the prefix "SSC-NORVEVEX".
        var issuePrefix = issueCode.StartsWith("SSC-NORVEVEX", StringComparison.Ordinal) ? "SSC-NORVEVEX" : issueCode.Substring(0, 7);
        // Unknown prefixes fall back to Other.
        return IssuePrefixTypes.TryGetValue(issuePrefix, out var issueType) ? issueType : IssueType.Other;
    }
}
