using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Contract for building the IAL §3.4 effort-estimation JSON report (PR A: SQL,
/// SSIS and Informatica branches, 85/95% OSMR bands).
/// </summary>
public interface IEffortEstimateService
{
    /// <summary>
    /// Generates <c>effortEstimate.json</c> on success. Returns a failed result when
    /// the project folder is missing, the dialect is not SQL-coverable, or no
    /// analysis units are found.
    /// </summary>
    Result<string> Generate(EffortEstimateInput input);
}
