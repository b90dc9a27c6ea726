/*
 * Plugs SqlObjectItem rows into the shared Snow custom-report pipeline as an exported report: the
 * constructor only forwards its imported services to the base writer, and the overrides supply the
 * file name pattern, report kind, sort flag and messages.
 */
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class SqlObjectReportWriter : SnowCustomReportWriter<SqlObjectItem>
{
    [ImportingConstructor]
    public SqlObjectReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<SqlObjectItem> tableRecordConverter,
        ILogger logger
        ) : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
    }

    /// <summary>
    /// The {0} is a composite-format placeholder inside the file name.
    /// </summary>
    public override string ReportName => "SqlObjects.{0}.csv";

    protected override ReportKind Kind => ReportKind.SqlObjects;
    protected override bool SortsRows => true;
    protected override string EmptyReportMessage => "No objects found";
    protected override string ReportFriendlyName => "sql objects";
}
