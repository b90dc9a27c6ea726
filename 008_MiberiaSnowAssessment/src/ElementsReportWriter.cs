/*
 * Declares the CSV report of element items, built by the generic custom report base. Rows are
 * sorted, and the report is registered with telemetry on construction.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class ElementsReportWriter : SnowCustomReportWriter<ElementReportItem>
{
    [ImportingConstructor]
    public ElementsReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel, ITableRecordConverter<ElementReportItem> tableRecordConverter, 
        ILogger logger, ISnowTelemetry telemetry)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // Kind is an override that returns a constant, so it already has its value during
        // construction.
        telemetry.AddReport(Kind, FormattedReportName);
    }

    public override string ReportName => "Elements.{0}.csv";
    protected override string EmptyReportMessage => "No elements found";
    protected override ReportKind Kind => ReportKind.Elements;
    /// <summary>
    /// Turns on row sorting in the base writer.
    /// </summary>
    protected override bool SortsRows => true;
    protected override string ReportFriendlyName => "Elements";
}
