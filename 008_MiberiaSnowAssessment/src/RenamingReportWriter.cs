/*
 * Exports the renaming CSV report to the assessment reporter, registers it with telemetry when
 * constructed, and marks it for generation only when renaming is enabled in the migration data.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class RenamingReportWriter : SnowCustomReportWriter<RenamingReportItem>
{
    [ImportingConstructor]
    public RenamingReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<RenamingReportItem> tableRecordConverter,
        ILogger logger,
        ISnowTelemetry telemetry,
        IMigrationDataService migrationDataService
    ) : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // Runs before ShouldBeGenerated is set and without any condition, so the report is
        // recorded in telemetry even when it will not be generated.
        telemetry.AddReport(Kind, FormattedReportName);

        ShouldBeGenerated = migrationDataService.RenamingEnabled;
    }

    public override string ReportName => "Renaming.{0}.csv";
    protected override ReportKind Kind => ReportKind.RenamingReport;
    protected override string EmptyReportMessage => "No renaming found";
    protected override string ReportFriendlyName => "Renaming";
}
