/*
 * Declares the CSV report of embedded code units, produced only when the migration's source
 * language matches one fixed name. The report is registered with telemetry whether or not it will
 * be generated, and its rows are sorted.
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
public class EmbeddedCodeUnitReportWriter : SnowCustomReportWriter<EmbeddedCodeUnitReportItem>
{
    private readonly bool shouldBeGenerated;

    [ImportingConstructor]
    public EmbeddedCodeUnitReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<EmbeddedCodeUnitReportItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry, IMigrationDataService migrationDataService)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        telemetry.AddReport(Kind, FormattedReportName);
        // Compared once at construction with an ordinal, case-insensitive match, so differently
        // cased spellings of the same name still turn the report on.
        shouldBeGenerated = migrationDataService.SourceLanguage
            .Equals("Oracle", StringComparison.OrdinalIgnoreCase);
    }

    public override string ReportName => "EmbeddedCodeUnits.{0}.csv";
    protected override ReportKind Kind => ReportKind.EmbeddedCodeUnits;
    protected override bool SortsRows => true;
    protected override string EmptyReportMessage => "No embedded code units found";
    protected override string ReportFriendlyName => "embedded code unit";
    protected override bool ShouldBeGenerated => shouldBeGenerated;
}
