/*
 * Exposes the issue counts used in the report. It gives totals by severity (low, medium, high and
 * critical), each as a unique and a plain count, along with functional-difference,
 * performance-review, parsing and other-issue counts.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;
public interface IAssessmentEwiCalculator
{
    public int TotalErrors { get; }
    public int TotalWarnings { get; }
    public int TotalConversionErrors { get; }
    public int LowUniqueIssues { get; }
    public int MediumUniqueIssues { get; }
    public int HighUniqueIssues { get; }
    public int CriticalUniqueIssues { get; }
    public int LowIssues { get; }
    public int MediumIssues { get; }
    public int HighIssues { get; }
    public int CriticalIssues { get; }
    public int FunctionalDifferenceMessages { get; }
    public int PerformanceReviews { get; }
    public int TotalParsingEWIs { get; }
    public int TotalOtherEWIs { get; }
    /// <summary>
    /// These split the other-issue total between procedures and functions.
    /// </summary>
    public int OverallProcedureTotalOtherEWIs { get; }
    public int OverallFunctionTotalOtherEWIs { get; }
    public int UniqueFDMs { get; }
    public int UniquePRFs { get; }
    public int UniqueParsingIssues { get; }
    public int OtherCriticalIssues { get; }
    public int UniqueOtherCriticalIssues { get; }
    public int TotalFDMs { get; }
    public int TotalPRFs { get; }
    public int ParsingIssues { get; }
    /// <summary>
    /// Unlike the properties, this total is computed from the summary passed in, so its result
    /// depends on that summary and not only on state the calculator holds.
    /// </summary>
    public int GetTotalParsingErrors(IAssessmentSummary summary);
}
