/*
 * Writes a CSV of files whose ASTs could not be traced, with one row per entry holding relative
 * path, file size and reason. GenerateReport is reached through the summary base, which builds the
 * path and catches failures. It writes nothing and returns false when there are no untraceable
 * ASTs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using CsvHelper;
using CsvHelper.Configuration;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Assessment.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Exported as a summary report writer, so it runs with the other summary reports rather than the
/// custom ones.
/// </summary>
[Export(typeof(IAssessmentSummaryReportWriter))]
public class ScopeValidationReportWriter : SnowSummaryReportWriter
{
    private readonly IUntraceableAstCalculator untraceableAstCalculator;

    [ImportingConstructor]
    public ScopeValidationReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ILogger logger,
        IUntraceableAstCalculator untraceableAstCalculator)
        : base(configurationProvider, setup, writerModel, logger)
    {
        this.untraceableAstCalculator = untraceableAstCalculator;
    }

    /// <summary>
    /// FormattedReportName fills {0} with the session timestamp, and each file goes under a Scope
    /// Validations subfolder.
    /// </summary>
    public override string ReportName => Path.Combine("Scope Validations", "ScopeValidation.{0}.csv");

    protected override string ReportFriendlyName => "Scope Validations";

    protected override bool GenerateReport(IAssessmentSummary summary, string path)
    {
        if (!untraceableAstCalculator.UntraceableAsts.Any())
        {
            return false;
        }

        var fileInfo = new FileInfo(path);
        // Creating the directory first lets GetFiles list it without failing on a missing folder.
        fileInfo.Directory?.Create();
        // If the directory already holds a file, as the scope validator's report of this run, rows
        // are appended to the latest one written, not to the path passed in, and no header is
        // written. Only a new file gets a header.
        var filesInDirectory = fileInfo.Directory?.GetFiles();
        if (filesInDirectory is not null && filesInDirectory.Any())
        {
            // MaxBy on a non-empty array always returns a file here, hence the null-forgiving
            // operator.
            using var writer = filesInDirectory.MaxBy(file => file.LastWriteTimeUtc)!.AppendText();
            WriteRecords(writer, hasHeaderRecord: false);
        }
        else
        {
            using var writer = new StreamWriter(path);
            WriteRecords(writer, hasHeaderRecord: true);
        }
        return true;
    }

    private void WriteRecords(StreamWriter writer, bool hasHeaderRecord)
    {
        // Invariant culture keeps numbers such as file sizes formatted the same on every machine.
        var configuration = new CsvConfiguration(CultureInfo.InvariantCulture) { HasHeaderRecord = hasHeaderRecord };
        // With leaveOpen false, disposing the CSV writer also closes the stream writer passed in.
        using var csv = new CsvWriter(writer, configuration, leaveOpen: false);

        // The projection is deferred and runs while WriteRecords enumerates it.
        IEnumerable<UnassessedScopeFileRow> records = untraceableAstCalculator.UntraceableAsts.Select(untraceableAst => new UnassessedScopeFileRow(untraceableAst.RelativePath, untraceableAst.FileSize, untraceableAst.Reason));
        csv.WriteRecords(records);
    }
}
