/*
 * Declares the CSV report of object references, built by the generic custom report base. It does
 * not register with telemetry or override sorting or the generation switch, so those follow the
 * base class.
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
public class ObjectReferencesReportWriter : SnowCustomReportWriter<Reference>
{
    /// <summary>
    /// Only forwards its dependencies to the base constructor.
    /// </summary>
    [ImportingConstructor]
    public ObjectReferencesReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<Reference> tableRecordConverter, ILogger logger)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
    }

    public override string ReportName => "ObjectReferences.{0}.csv";
    protected override ReportKind Kind => ReportKind.ObjectReferences;
    protected override string EmptyReportMessage => "No object references found";
    protected override string ReportFriendlyName => "object references";
}
