/*
 * Writes the type mappings CSV from the writer model's TypeMappings inventory, only when data type
 * customization is enabled.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class TypeMappingReportWriter : SnowCustomReportWriter<TypeMappingReportItem>
{
    [ImportingConstructor]
    public TypeMappingReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<TypeMappingReportItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry,
        [Import("DataTypeCustomizationEnabled", AllowDefault = true)] bool dataTypeCustomizationEnabled)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // The report is registered with telemetry before the flag is known, so it is registered
        // even when disabled.
        telemetry.AddReport(this.Kind, FormattedReportName);
        ShouldBeGenerated = dataTypeCustomizationEnabled;
    }

    public override string ReportName => "TypeMappings.{0}.csv";

    protected override ReportKind Kind => ReportKind.TypeMappings;

    protected override string EmptyReportMessage => "No type mappings found";

    protected override string ReportFriendlyName => "Type Mappings";
}
