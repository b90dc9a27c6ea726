using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Ranked severity buckets for conversion EWIs. The enum value order is the sort key.
/// </summary>
public enum EwiSeverity
{
    /// <summary>
    /// None is 0, so a default value sorts lowest.
    /// </summary>
    None = 0,
    /// <summary>
    /// Sorting uses the numeric values, so a new level must be slotted into the order, not just
    /// added at the end.
    /// </summary>
    Low = 1,
    Medium = 2,
    High = 3,
    Critical = 4
}

/// <summary>
/// Reads the assessment reports produced by a conversion and summarizes their EWIs.
/// </summary>
public interface IAssessmentReportReader
{
    /// <summary>
    /// Summarizes the EWIs found in the reports under <paramref name="outputPath"/>.
    /// When <paramref name="notBeforeUtc"/> is set, reports older than that instant are ignored.
    /// </summary>
    Result<EwiSummary> GetEwiSummary(string outputPath, DateTime? notBeforeUtc);
}
