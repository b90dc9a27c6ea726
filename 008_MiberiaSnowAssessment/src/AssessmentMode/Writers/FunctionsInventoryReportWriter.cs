/*
 * Writes the SQL functions inventory CSV when the GenerateFunctionsInventory export is set.
 * GenerateReport tries to write the observed function rows. If that fails, it writes a file
 * holding just the column header, so a run with the report enabled always leaves a file at the
 * path.
 */
using System.ComponentModel.Composition;
using System.IO;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment.AssessmentMode.Writers;

[Export(typeof(ICustomReport))]
public class FunctionsInventoryReportWriter : SnowCustomReportWriter<FunctionReferenceItem>
{
    private readonly ITableRecordConverter<FunctionReferenceItem> tableRecordConverter;

    [ImportingConstructor]
    public FunctionsInventoryReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<FunctionReferenceItem> tableRecordConverter,
        ILogger logger,
        [Import("GenerateFunctionsInventory", AllowDefault = true)] bool shouldBeGenerated)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        this.tableRecordConverter = tableRecordConverter;

        // Because of AllowDefault, a missing GenerateFunctionsInventory export imports false, so
        // the report stays off unless it is enabled.
        ShouldBeGenerated = shouldBeGenerated;
    }

    public override string ReportName => "SqlFunctionsInventory.csv";

    protected override string ReportFriendlyName => "Functions Inventory Report";

    protected override ReportKind Kind => ReportKind.FunctionsInventory;

    protected override string EmptyReportMessage => string.Empty;

    protected override bool GenerateReport(string path, Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentModeModel model)
    {
        // The fallback runs when the inventory cannot be enumerated, or when writing the rows
        // reports failure.
        if (!WriterModel.TryEnumerateInventory<FunctionReferenceItem>(Kind, model, out var rows)
            || !WriteObservedRows(path, rows))
        {
            WriteHeaderOnly(path);
            return true;
        }

        return true;
    }

    private void WriteHeaderOnly(string path)
    {
        // FileMode.Create truncates any partial output from the failed row write, leaving only the
        // header.
        using var writer = new StreamWriter(new FileStream(path, FileMode.Create));
        // Column names are joined with plain commas in the converter's column order, without
        // quoting.
        var headerLine = string.Join(',', tableRecordConverter.ColumnNames);
        writer.WriteLine(headerLine);
        writer.Flush();
    }
}
