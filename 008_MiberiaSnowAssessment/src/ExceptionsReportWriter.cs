/*
 * Declares the CSV report of exception items. It is registered with telemetry on construction and
 * produced only when the "CreateExceptionReport" import is true.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class ExceptionsReportWriter : SnowCustomReportWriter<ExceptionReportItem>
{
    private readonly bool shouldBeGenerated;

    /// <summary>
    /// AllowDefault lets composition succeed when no "CreateExceptionReport" value is exported; the
    /// parameter then receives false and the report is off.
    /// </summary>
    [ImportingConstructor]
    public ExceptionsReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel, ITableRecordConverter<ExceptionReportItem> tableRecordConverter, 
        ILogger logger, ISnowTelemetry telemetry, [Import("CreateExceptionReport", AllowDefault = true)] bool shouldBeGenerated)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        this.shouldBeGenerated = shouldBeGenerated;
        telemetry.AddReport(Kind, FormattedReportName);
    }

    public override string ReportName => "Exceptions.{0}.csv";
    protected override string EmptyReportMessage => "No exceptions found";
    protected override ReportKind Kind => ReportKind.Exceptions;
    protected override string ReportFriendlyName => "Exceptions";
    protected override bool ShouldBeGenerated => shouldBeGenerated;
}
