using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Provisions a headless Chromium runtime and prints assessment HTML artifacts to PDF.
/// </summary>
public interface IAssessmentReportPdfExporter
{
    /// <summary>
    /// Returns the reason a PDF export of the HTML artifact would be skipped.
    /// </summary>
    string SkipReason(string htmlPath);

    /// <summary>
    /// Prints <paramref name="htmlPath"/> to <paramref name="pdfPath"/>,
    /// installing/updating the managed Chromium runtime when needed
    /// (first-run provisioning needs network access unless an offline cache was primed).
    /// </summary>
    Result<string> Export(string htmlPath, string pdfPath, TimeSpan timeout);
}
