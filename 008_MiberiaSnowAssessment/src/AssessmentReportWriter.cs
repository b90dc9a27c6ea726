/*
 * Writes the assessment summary as a CSV file. The writer model enumerates the summary's
 * inventory, limited to the CSV field definitions, and the injected converter turns each item into
 * a record. The writer registers itself with telemetry under the summary kind when it is
 * constructed.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentSummaryReportWriter))]
public class AssessmentReportWriter : SnowSummaryReportWriter
{
    private readonly ITableRecordConverter<AssessmentReportItem> _tableRecordConverter;

    [ImportingConstructor]
    public AssessmentReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<AssessmentReportItem> tableRecordConverter,
        ILogger logger, ISnowTelemetry telemetry, IScopeValidationSummary scopeValidationSummary)
        : base(configurationProvider, setup, writerModel, logger)
    {
        _tableRecordConverter = tableRecordConverter;
        // Registered under ReportKind.Summary, because this class defines no Kind of its own.
        telemetry.AddReport(ReportKind.Summary, FormattedReportName);
    }

    public override string ReportName => "Assessment.{0}.csv";
    protected override string ReportFriendlyName => "Assessment";

    /// <summary>
    /// Returns true once WriteAll completes; nothing here catches an exception thrown while
    /// writing, so it reaches the caller.
    /// </summary>
    protected override bool GenerateReport(IAssessmentSummary summary, string path)
    {
        var items = WriterModel.EnumerateInventory(summary, ReportFieldDefinition.CsvFields);
        CsvObjectWriter<AssessmentReportItem>.WriteAll(path, _tableRecordConverter, items);
        return true;
    }
}
