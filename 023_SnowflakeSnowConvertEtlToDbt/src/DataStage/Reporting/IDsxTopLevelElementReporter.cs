using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Handles reporting/backtracking for a single type of DsxTopLevelElement.
/// Each DataStage project element type (Job, Shared Container, Parallel Routine, etc.)
/// implements this to generate its assessment reports.
/// </summary>
public interface IDsxTopLevelElementReporter
{
    /// <summary>
    /// Returns true if this reporter can handle the given element type.
    /// </summary>
    bool CanReport(DsxTopLevelElement element);

    /// <summary>
    /// Generates assessment reports for the given element.
    /// </summary>
    /// <param name="element">The project element to report on.</param>
    /// <param name="projectId">The project identifier.</param>
    /// <param name="reportsBuilder">Report builder for file-level assessment.</param>
    void Report(
        DsxTopLevelElement element,
        string projectId,
        IEtlAssessmentBuilderForFile reportsBuilder);
}
