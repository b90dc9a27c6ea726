/*
 * Holds one row of the exceptions report: the process type, file path and error message, each
 * bound to a named report column. The properties start as empty strings, so an instance built with
 * the parameterless constructor has no null fields.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;

public class ExceptionReportItem : IReportField
{
    [ReportColumn("Process Type", false)] public string ProcessType { get; set; } = string.Empty;
    [ReportColumn("File Path", false)] public string FilePath { get; set; } = string.Empty;
    [ReportColumn("Error Message", false)] public string ErrorMessage { get; set; } = string.Empty;

    public ExceptionReportItem(string processType, string filePath, string errorMessage)
    {
        ProcessType = processType;
        FilePath = filePath;
        ErrorMessage = errorMessage;
    }

    public ExceptionReportItem() { }
}
