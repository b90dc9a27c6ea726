/*
 * Declares the CSV report of effort estimation formula items. All writing is inherited from the
 * generic custom report base; this class only supplies the name, kind, empty-report message and an
 * on/off switch.
 */
using Miberia.Assessment.AssessmentMode;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class EffortEstimationFormulaReportWriter : SnowCustomReportWriter<EffortEstimationFormulaItem>
{
    private readonly bool shouldBeGenerated;

    /// <summary>
    /// Unlike the Elements or Issues writers, it takes no telemetry and registers nothing.
    /// </summary>
    [ImportingConstructor]
    public EffortEstimationFormulaReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<EffortEstimationFormulaItem> tableRecordConverter, ILogger logger,
        [Import("CreateEstimationReports")] bool shouldBeGenerated)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // Copied from the "CreateEstimationReports" import, the same flag that switches the readme
        // and both issues estimation reports.
        this.shouldBeGenerated = shouldBeGenerated;
    }

    public override string ReportName => "EffortEstimationFormula.{0}.csv";
    protected override string ReportFriendlyName => "Effort Estimation Formula";
    protected override ReportKind Kind => ReportKind.EffortEstimationFormula;
    protected override string EmptyReportMessage => "No efforts found.";
    protected override bool ShouldBeGenerated => shouldBeGenerated;
}
