/*
 * Writes the trial mode report as indented JSON of the ranked object items the writer model lists
 * for the TrialMode kind, and writes a literal empty JSON array when no such inventory can be
 * listed. The writer is exported through MEF as a custom report, and an optional imported flag
 * decides whether it is generated.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Snow.Assessment;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Text.Json;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class TrialModeReportWriter : SnowCustomReportWriter<RankedObjectItem>
{
    [ImportingConstructor]
    public TrialModeReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ILogger logger,
        [Import("TrialModeEnabled", AllowDefault = true)] bool trialModeEnabled
    ) : base(configurationProvider, setup, writerModel, tableRecordConverter: null, logger)
    {
        // AllowDefault means a missing "TrialModeEnabled" export leaves this false, so the report
        // is skipped.
        ShouldBeGenerated = trialModeEnabled;
    }

    public override string ReportName => ".trial-mode-index.json";
    protected override string EmptyReportMessage => "[]";
    protected override ReportKind Kind => ReportKind.TrialMode;
    protected override string ReportFriendlyName => "Trial Mode";

    protected override bool GenerateReport(string path, IAssessmentModeModel model)
    {
        if (!WriterModel.TryEnumerateInventory<RankedObjectItem>(Kind, model, out var items))
        {
            // A failed enumeration still produces a file, holding "[]", so readers get parsable
            // JSON instead of no file.
            return GenerateEmptyReport(path);
        }

        var options = new JsonSerializerOptions { WriteIndented = true };
        // The element type is declared as RankedObjectItem, so System.Text.Json writes only that
        // type's properties, even for derived instances.
        var json = JsonSerializer.Serialize<IEnumerable<RankedObjectItem>>(items, options);
        File.WriteAllText(path, json);
        return true;
    }

    protected override bool GenerateEmptyReport(string path)
    {
        File.WriteAllText(path, EmptyReportMessage);
        return true;
    }
}
