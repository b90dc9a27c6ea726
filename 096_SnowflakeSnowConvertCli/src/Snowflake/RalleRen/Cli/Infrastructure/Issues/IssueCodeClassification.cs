namespace Snowflake.SnowConvert.Cli.Infrastructure.Issues;

public static class IssueCodeClassification
{
    public static class Tokens
    {
        public const string Norvevex = "NORVEVEX";
        public const string Prf = "PRF";
        public const string Oos = "OOS";
    }

    /// <summary>
    /// Matches on substrings, case-insensitively and in a fixed order, so a code containing both
    /// NORVEVEX and PRF is classed as functional.
    /// </summary>
    public static IssueCodeKind Classify(string code)
    {
        // Null, empty and any unmatched code all count as conversion issues.
        if (string.IsNullOrEmpty(code))
        {
            return IssueCodeKind.Conversion;
        }

        if (code.Contains(Tokens.Norvevex, StringComparison.OrdinalIgnoreCase))
            return IssueCodeKind.FunctionalDifference;
        if (code.Contains(Tokens.Prf, StringComparison.OrdinalIgnoreCase))
            return IssueCodeKind.PerformanceRemark;
        if (code.Contains(Tokens.Oos, StringComparison.OrdinalIgnoreCase))
            return IssueCodeKind.OutOfScope;
        return IssueCodeKind.Conversion;
    }
}
