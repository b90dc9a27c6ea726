/*
 * Defines compile-time string constants used as issue code prefixes, each beginning with "SSC-".
 */
namespace Miberia.Snow.Issues;

public static class IssueTypePrefix
{
    public const string EwiIssuePrefix = "SSC-EWI";
    public const string NorvevexIssuePrefix = "SSC-NORVEVEX";
    public const string PrfIssuePrefix = "SSC-PRF";
    public const string OosIssuePrefix = "SSC-OOS";
}
