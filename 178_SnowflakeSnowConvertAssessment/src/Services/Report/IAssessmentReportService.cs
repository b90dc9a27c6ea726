using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Generates the assessment report artifacts.
/// </summary>
public interface IAssessmentReportService
{
    /// <summary>
    /// Generates the assessment report for the given input.
    /// </summary>
    Result<AssessmentReportOutput> Generate(AssessmentReportInput input);

    /// <summary>
    /// Publishes the outcome of the report command.
    /// </summary>
    void PublishResult(bool commandSucceeded);
}
