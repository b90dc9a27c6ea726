/*
 * Shared base for report writers implementing ICustomReport. It holds the template directory,
 * logger, AssessmentManager and a Generator that subclasses set in their constructors before
 * GenerateReport uses it.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports;

/// <summary>
/// Provides a base implementation for custom report generation with template support.
/// </summary>
public abstract class ReportWriterBase : ICustomReport
{
    protected string TemplateDirectoryPath { get; }
    protected ILogger? Logger { get; }

    /// <summary>
    /// Left null by this base; a writer must assign it before GenerateReport runs.
    /// </summary>
    protected ReportGeneratorBase? Generator { get; set; }

    protected AssessmentManager AssessmentManager { get; }

    protected ReportWriterBase(
        string templateDirectoryPath,
        ILogger? logger,
        AssessmentManager assessmentManager
    )
    {
        TemplateDirectoryPath = templateDirectoryPath;
        Logger = logger;
        AssessmentManager = assessmentManager;
    }

    public abstract string ReportName { get; }

    /// <summary>
    /// Deletes the file at the given path through the static File API when it exists; a missing
    /// file is not an error.
    /// </summary>
    public void DeleteReportIfExists(string reportPath)
    {
        if (File.Exists(reportPath))
        {
            File.Delete(reportPath);
        }
    }

    public abstract bool GenerateReport(
        ICodeModelReader codeModelReader,
        IAssessmentModeModel assessmentModeModel,
        ILogger? logger,
        string reportPath
    );

}
