/*
 * Writes the raw assessment data as a JSON file. GenerateReport starts from an empty object, adds
 * the summary fields and the note fields, then lets the dynamic tables generator add its tables.
 * It then writes the result to the target path. The generator is resolved once at construction and
 * reused for every report.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;
using Newtonsoft.Json.Linq;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode;

[Export(typeof(IAssessmentSummaryReportWriter))]
public class RawReportWriter : SnowSummaryReportWriter
{
    private readonly bool snowScript;
    /// <summary>
    /// Null until the first HasFilesNotGenerated call. After that, the cached answer is returned
    /// for every summary, including different ones.
    /// </summary>
    private bool? hasFilesNotGenerated;
    private readonly IDynamicTablesGenerator dynamicTablesGenerator;

    [ImportingConstructor]
    public RawReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        IEwiProcessor ewiProcessor,
        IEwiFormatter ewiFormatter,
        IMigrationDataService migrationData,
        ILogger logger,
        IDynamicTablesGeneratorProvider dynamicTablesGeneratorProvider
    ) : base(configurationProvider, setup, writerModel, logger)
    {
        ArgumentNullException.ThrowIfNull(migrationData);
        hasFilesNotGenerated = null;
        snowScript = migrationData.SnowScript;
        dynamicTablesGenerator = dynamicTablesGeneratorProvider.DynamicTablesGenerator;
    }
    public override string ReportName => "Assessment.{0}.json";
    protected override string ReportFriendlyName => "raw assessment data";

    protected override bool GenerateReport(IAssessmentSummary summary, string path)
    {
        var jsonReport = JObject.Parse("{}");
        // The object is passed by ref so the fill steps may replace it; whatever instance is held
        // afterwards is what gets written.
        FillDocument(summary, ref jsonReport);
        FileSystem.File.WriteAllText(path, jsonReport.ToString());
        return true;
    }

    private void FillDocument(IAssessmentSummary summary, ref JObject jsonReport)
    {
        FillSummaryFields(summary, ref jsonReport);
        dynamicTablesGenerator.FillDynamicTables(ref jsonReport, summary);
    }

    private void FillSummaryFields(IAssessmentSummary summary, ref JObject jsonReport)
    {
        var reportFields = new JObject();
        // Copies each summary value whose key is one of the DOCX field keys into a separate
        // object, which is then merged into the report.
        WriterModel.EnumerateInventory<IAssessmentKey>(summary,
            ReportFieldDefinition.DocxFields.Keys,
            (key, value) => { reportFields.Add(key.Key, value); });
        jsonReport.Merge(reportFields, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Merge });
        // The warning is split into three fragments. The second and third are set only when the
        // first is, so all three are filled or all three are empty.
        var filesNotGeneratedNotesSingle = HasFilesNotGenerated(summary)
            ? "WARNING: One or more files from the"
            : string.Empty;
        var filesNotGeneratedNotesDouble = filesNotGeneratedNotesSingle != string.Empty
            ? "migration were not generated."
            : string.Empty;
        var filesNotGeneratedNotesTriple = filesNotGeneratedNotesSingle != string.Empty
            ? "Check end of report for more information."
            : string.Empty;
        // The mark and the note are filled together when the migration used the scripting option;
        // otherwise both stay empty.
        var notesWithSnowScript = snowScript ? "*" : string.Empty;
        var snowScriptMessage = snowScript ? "*Stored Procedures were migrated to the Snowflake Scripting language." : string.Empty;
        // JObject.Add throws if the property already exists, so these names must not also arrive
        // through the merged summary fields.
        jsonReport.Add("FilesNotGeneratedWarning01", filesNotGeneratedNotesSingle);
        jsonReport.Add("FilesNotGeneratedWarning02", filesNotGeneratedNotesDouble);
        jsonReport.Add("FilesNotGeneratedWarning03", filesNotGeneratedNotesTriple);
        jsonReport.Add("SnowScriptMark", notesWithSnowScript);
        jsonReport.Add("SnowScriptNote", snowScriptMessage);
    }

    private bool HasFilesNotGenerated(IAssessmentSummary summary)
    {
        if (hasFilesNotGenerated != null)
            return hasFilesNotGenerated.Value;
        var totalFilesNotGenerated = new AssessmentKey("TotalFilesNotGenerated", "0");
        var totalFilesNotGeneratedValue = WriterModel.Get(totalFilesNotGenerated, summary);
        // A count that fails to parse, such as an empty value, counts as no missing files. A value
        // of "3" gives true and "0" gives false.
        hasFilesNotGenerated ??= int.TryParse(totalFilesNotGeneratedValue, out var totalFilesNotGeneratedCount) && totalFilesNotGeneratedCount > 0;
        return hasFilesNotGenerated.Value;
    }
}
