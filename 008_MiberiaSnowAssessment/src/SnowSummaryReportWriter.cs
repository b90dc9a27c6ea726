/*
 * Base for summary reports. The public GenerateReport checks whether the report is enabled and
 * builds the output path from the custom reports path, or else the given one, plus the formatted
 * name. It then logs and calls the subclass's GenerateReport with the summary. Exceptions are
 * logged and become false. It also exposes a file system wrapper and the executing assembly's
 * directory.
 */
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Snow.Assessment;

public abstract class SnowSummaryReportWriter : SnowReportWriter, IAssessmentSummaryReportWriter
{
    private readonly IFileSystem fileSystem;
    private readonly string currentDirectory;

    protected SnowSummaryReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ILogger logger)
        : base(configurationProvider, setup, writerModel, logger)
    {
        // A concrete FileSystem is created here rather than imported, so subclasses that use
        // FileSystem work on the real disk.
        this.fileSystem = new FileSystem();
        this.currentDirectory = fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    }

    protected IFileSystem FileSystem => this.fileSystem;
    protected string CurrentDirectory => this.currentDirectory;

    /// <summary>
    /// Subclasses write the file and return whether a report was produced.
    /// </summary>
    protected abstract bool GenerateReport(IAssessmentSummary summary, string path);

    public bool GenerateReport(AssessmentSummary assessmentSummary, IAssessmentModeModel assessmentModeModel,
        ICodeModelReader codeModelReader, ILogger logger, string reportPath)
    {
        if (!ShouldReportBeGenerated)
        {
            return false;
        }
        try
        {
            string fullReportPath = Path.Combine(ReportsCustomPath ?? reportPath, FormattedReportName);
            Logger.LogInformation(LogId + "Writing the " + ReportFriendlyName + " report");
            return GenerateReport(assessmentSummary, fullReportPath);
        }
        catch (Exception e)
        {
            Logger?.LogError(LogId + "Unable to generate " + ReportFriendlyName + " report. Please see the details {0} with stacktrace: {1}", e.Message, e.StackTrace);
        }
        return false;
    }
}
