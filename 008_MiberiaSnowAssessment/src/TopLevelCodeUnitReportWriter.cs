/*
 * Writes the top-level code units CSV from the writer model's TopLevelCodeUnits inventory, or "No
 * code units found" when there are none.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class TopLevelCodeUnitReportWriter : SnowCustomReportWriter<TopLevelCodeUnitReportItem>
{
    [ImportingConstructor]
    public TopLevelCodeUnitReportWriter(
        IAssessmentConfigurationProvider configurationProvider, AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<TopLevelCodeUnitReportItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // The report is registered with telemetry at construction, whether or not it is later
        // generated.
        telemetry.AddReport(this.Kind, FormattedReportName);
    }
    public override string ReportName => "TopLevelCodeUnits.{0}.csv";
    protected override ReportKind Kind => ReportKind.TopLevelCodeUnits;
    /// <summary>
    /// Sorting by converted field values makes row order independent of the order in which the
    /// inventory is enumerated.
    /// </summary>
    protected override bool SortsRows => true;
    protected override string EmptyReportMessage => "No code units found";
    protected override string ReportFriendlyName => "top level code unit";
}
