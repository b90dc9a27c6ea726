/*
 * Writes the SQL functions usage CSV from the function usage inventory, with rows sorted. The base
 * writer handles the generation, and the empty-report message is an empty string.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment.AssessmentMode.Writers;

[Export(typeof(ICustomReport))]
public class FunctionsUsageReportWriter : SnowCustomReportWriter<FunctionUsageItem>
{
    private readonly ITableRecordConverter<FunctionUsageItem> tableRecordConverter;

    [ImportingConstructor]
    public FunctionsUsageReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<FunctionUsageItem> tableRecordConverter,
        ILogger logger)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        this.tableRecordConverter = tableRecordConverter;
    }

    public override string ReportName => "SqlFunctionsUsage.{0}.csv";

    protected override string ReportFriendlyName => "Functions Usage Report";

    protected override ReportKind Kind => ReportKind.FunctionsUsage;
    /// <summary>
    /// Turns on the base writer's row sorting for this report.
    /// </summary>
    protected override bool SortsRows => true;

    /// <summary>
    /// Empty, so the base writer has no text to report when there are no usage rows.
    /// </summary>
    protected override string EmptyReportMessage => string.Empty;
}
