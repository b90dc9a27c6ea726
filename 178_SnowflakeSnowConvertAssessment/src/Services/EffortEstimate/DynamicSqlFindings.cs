using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Issue codes that flag dynamic SQL findings, kept in one place so
/// callers don't each redefine the literals.
/// </summary>
internal static class DynamicSqlFindings
{
    private const string AnalyzerEwiCode = "SSC-EWI-0125";
    private const string AnalyzerMediumEwiCode = "SSC-EWI-0126";
    private const string AnalyzerLowEwiCode = "SSC-EWI-0129";

    /// <summary>
    /// Matching here is ordinal and case-sensitive, unlike the catalog lookup and note check, so
    /// codes must arrive in exact upper case.
    /// </summary>
    public static readonly IReadOnlySet<string> Codes = new HashSet<string>(
        new[]
        {
            "SSC-EWI-0030",
            AnalyzerEwiCode,
            AnalyzerMediumEwiCode,
            AnalyzerLowEwiCode
        },
        StringComparer.Ordinal);

    /// <summary>
    /// True if any issue carries one of these codes; an empty list gives false.
    /// </summary>
    public static bool AnyIn(IReadOnlyList<ReportedIssue> issues)
        => issues.Any(issue => Codes.Contains(issue.Code));
}
