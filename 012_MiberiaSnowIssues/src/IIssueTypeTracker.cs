using System.Collections.Generic;

namespace Miberia.Snow.Issues;

/// <summary>
/// Counts the issues of one issue type (one code prefix, see <see cref="IssueTypePrefix"/>) found in a code unit.
/// Written from its callers in <see cref="CodeUnitIssueTracker"/>; the first commit does not hold it.
/// </summary>
public interface IIssueTypeTracker
{
    /// <summary>
    /// The code prefix this tracker owns, e.g. "SSC-EWI".
    /// </summary>
    string PrefixKey { get; }

    /// <summary>
    /// Number of issues recorded.
    /// </summary>
    int TotalIssueCount { get; }

    /// <summary>
    /// The recorded issue codes as one text.
    /// </summary>
    string IssueCodes { get; }

    /// <summary>
    /// The highest severity among the recorded issues.
    /// </summary>
    string HighestSeverity { get; }

    void AddIssue(IssueName kind);

    int GetIssueCount(string issueCode);

    IDictionary<string, int> GetIssueCountsByCode();

    double GetIssueEffort();
}
