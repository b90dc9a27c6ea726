using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Invokes the report generation script with a JSON configuration.
/// </summary>
public interface IAssessmentReportPythonInvoker
{
    /// <summary>
    /// Runs the report generation with <paramref name="configJson"/>.
    /// </summary>
    Result<string> Invoke(string configJson);
}
