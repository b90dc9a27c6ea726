namespace Miberia.Snow.Issues;

/// <summary>
/// Helpers on issue codes such as "SSC-EWI-OR0015". Written from its callers; the first commit does not hold it.
/// </summary>
public static class IssueCodeExtensions
{
    /// <summary>
    /// The code without its last dash-separated number, i.e. its <see cref="IssueTypePrefix"/>:
    /// "SSC-EWI-OR0015" gives "SSC-EWI", "SSC-NORVEVEX-0003" gives "SSC-NORVEVEX". A code without a dash is its own prefix.
    /// </summary>
    public static string GetIssuePrefix(this string issueCode)
    {
        var lastDash = issueCode.LastIndexOf('-');
        return lastDash < 0 ? issueCode : issueCode.Substring(0, lastDash);
    }
}
