/*
 * Writes the SQL table properties CSV. It is enabled only when the migration's source language
 * matches, ignoring case, one of the three names in sources.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class TableInformationReportWriter : SnowCustomReportWriter<TableInformationReportItem>
{
    private HashSet<string> sources = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) { "Databricks", "Hive", "Spark" };

    [ImportingConstructor]
    public TableInformationReportWriter(
        IAssessmentConfigurationProvider configurationProvider, AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<TableInformationReportItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry,
        IMigrationDataService migrationDataService)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // The report is registered with telemetry at construction, whether or not it is later
        // generated.
        telemetry.AddReport(this.Kind, FormattedReportName);
        // Sets the base's init-only flag from the derived constructor, replacing its default of
        // true; the parse-and-assess and resync checks still apply.
        ShouldBeGenerated = sources.Contains(migrationDataService.SourceLanguage);
    }
    public override string ReportName => "SQLTableProperties.{0}.csv";
    protected override ReportKind Kind => ReportKind.SQLTableProperties;

    protected override string EmptyReportMessage => "No tables information found";

    protected override string ReportFriendlyName => "sql table properties";
}
