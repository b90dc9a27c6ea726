using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service responsible for collecting ETL assessment data (EWIs and Replatform entries)
/// from all pipeline elements and generating the assessment reports.
/// </summary>
public interface IEtlAssessmentReportsService
{
    /// <summary>
    /// Creates an ETL assessment builder for the specified file.
    /// </summary>
    /// <param name="fileName">The relative path of the file within the input folder.</param>
    /// <param name="technologyId">The technology ID of the file.</param>
    /// <returns>A helper interface for this file</returns>
    /// <exception cref="InvalidOperationException">Thrown when the service hasn't been initialized with modified outputs.</exception>
    IEtlAssessmentBuilderForFile CreateForFile(string fileName, EtlTechnology technologyId);
}
