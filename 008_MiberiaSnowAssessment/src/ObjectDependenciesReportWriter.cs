using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Object dependencies report writer.
/// </summary>
[Export(typeof(ICustomReport))]
public class ObjectDependenciesReportWriter : SnowCustomReportWriter<ObjectDependency>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectDependenciesReportWriter"/> class.
    /// </summary>
    [ImportingConstructor]
    public ObjectDependenciesReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        Miberia.Assessment.AssessmentMode.AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<ObjectDependency> tableRecordConverter,
        ILogger logger) :
        base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    { }

    /// <inheritdoc />
    public override string ReportName => "ObjectDependencies.{0}.csv";

    /// <inheritdoc/>
    protected override ReportKind Kind => ReportKind.ObjectDependencies;

    /// <inheritdoc/>
    protected override bool SortsRows => true;

    /// <inheritdoc/>
    protected override string EmptyReportMessage => "No object dependencies found";

    /// <inheritdoc/>
    protected override string ReportFriendlyName => "object dependencies";
}
