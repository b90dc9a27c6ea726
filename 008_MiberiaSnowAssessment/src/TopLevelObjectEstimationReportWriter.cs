/*
 * Writes the top-level objects estimation CSV. Whether it is generated depends on the
 * CreateEstimationReports import, which lacks AllowDefault, so composition fails if nothing
 * exports it.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class TopLevelObjectEstimationReportWriter : SnowCustomReportWriter<TopLevelObjectEstimationReportItem>
{
    private readonly bool shouldBeGenerated;

    [ImportingConstructor]
    public TopLevelObjectEstimationReportWriter(
        IAssessmentConfigurationProvider configurationProvider, AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<TopLevelObjectEstimationReportItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry,
        [Import("CreateEstimationReports")] bool shouldBeGenerated)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        this.shouldBeGenerated = shouldBeGenerated;
    }
    public override string ReportName => "TopLevelObjectsEstimation.{0}.csv";
    protected override ReportKind Kind => ReportKind.TopLevelObjectsEstimation;

    protected override string EmptyReportMessage => "No objects found";

    protected override string ReportFriendlyName => "top level objects estimation";

    /// <summary>
    /// Overriding the getter replaces the base default of true with the imported flag; the
    /// parse-and-assess and resync checks still apply.
    /// </summary>
    protected override bool ShouldBeGenerated => shouldBeGenerated;
}
