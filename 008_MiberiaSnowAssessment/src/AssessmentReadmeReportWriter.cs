/*
 * Builds a workload readme in Markdown from a template file. Text placeholders are replaced first,
 * and the result is parsed with Markdig. Imported table calculators then fill the pipe tables, an
 * effort-saved percentage is written into an emphasized paragraph, and list notes are removed when
 * their counts are zero. The parsed document, its table array and two effort totals are instance
 * state shared by these steps, so GenerateReport's call order matters: tables must be filled
 * before the percentage is computed. The rendered text is then written to the target path.
 */
using System.ComponentModel.Composition;
using Markdig;
using Markdig.Extensions.Tables;
using Markdig.Renderers;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using Markdown = Markdig.Markdown;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.MarkdownSerialization;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Snow.Assessment.Readme;
using Miberia.Snow.Constants;
using System.Globalization;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using CommandLine;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Exported as a summary report writer; whether it runs is decided only by the imported
/// estimation-reports flag returned from ShouldBeGenerated.
/// </summary>
[Export(typeof(IAssessmentSummaryReportWriter))]
public class AssessmentReadmeReportWriter : SnowSummaryReportWriter
{
    private const string LangPlaceholder = "@lang(?!D)";
    private const string LangDataTypesPlaceholder = "@langDataTypes";
    /// <summary>
    /// Marker looked up inside an emphasized paragraph by GetParagraphPosition; the regex pass in
    /// ReplaceAtPlaceholders does not touch it.
    /// </summary>
    private const string EffortSaved = "@effortSaved";
    private const string AppVersionPlaceholder = "@appVersion";
    private const string ProjectNamePlaceholder = "@ProjectName";
    private const string SessionExecutionPlaceholder = "@SessionExecution";
    private const string CoreVersionPlaceholder = "@coreVersion";
    private const string UnitsTotalPlaceholder = "@unitsTotal";
    /// <summary>
    /// Composite format with one slot, filled by BuildDataTypesUri with a page path taken from
    /// _pageNameExceptions.
    /// </summary>
    private const string DocumentationPageUrl = "https://docs.translator.example/sc/translation-references/{0}/";
    /// <summary>
    /// Summary keys whose counts decide whether the matching list items stay in the document; a
    /// value of "0" removes the item (see RemoveNotes).
    /// </summary>
    private const string SynonymKey = "SqlSynonymTotalOccurrences";
    private const string TriggerKey = "SqlTriggerTotalOccurrences";
    /// <summary>
    /// Receives the rendered Markdown, because _markdownRenderer writes into it; SerializeReport
    /// then reads the accumulated text.
    /// </summary>
    private readonly TextWriter _writer;
    private readonly MarkdownRenderer _markdownRenderer;
    private readonly bool _flagProvided;
    private readonly IEnumerable<IReadmeTableCalculator> _calculators;
    private readonly string _appVersion;
    private readonly string _coreVersion;
    private readonly string _projectName;
    private readonly DateTime _sessionExecution;

    /// <summary>
    /// Maps a source language name to its data-type page path. The lookup is exact and
    /// case-sensitive, and two language names share one page.
    /// </summary>
    private readonly Dictionary<string, string> _pageNameExceptions = new()
    {
        { "Teradata", "teradata/sql-translation-reference/data-types" },
        { "Oracle", "oracle/basic-elements-of-oracle-sql/data-types" },
        { "Transact", "transact/data-types" },
        { "AzureSynapse", "transact/data-types" },
        { "RedShift", "redshift/data-types" },
        { "Sybase", "sybaseiq/data-types" }
    };

    /// <summary>
    /// Set by ParseMarkdown; every later step reads this tree, so each must run after parsing.
    /// </summary>
    private MarkdownDocument _document;
    /// <summary>
    /// Pipe tables in document order; a calculator's TableIndex is a position in this array.
    /// </summary>
    private Table[] _reportTables;

    /// <summary>
    /// Written by GetEffortSaved while the tables are filled and read by FillEffortSaved; both stay
    /// 0 until the matching calculator's totals have been processed.
    /// </summary>
    private double automaticEffortTotal;
    private double manualEffortTotal;

    [ImportingConstructor]
    public AssessmentReadmeReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel, ILogger logger,
        [ImportMany] IEnumerable<IReadmeTableCalculator> calculators,
        [Import("CreateEstimationReports")] bool shouldBeGenerated,
        IMigrationDataService migrationDataService)
        : base(configurationProvider, setup, writerModel, logger)
    {
        // The writer and renderer are created once per instance and share the same buffer.
        _writer = new StringWriter();
        _markdownRenderer = new MarkdownRenderer(_writer);
        _flagProvided = shouldBeGenerated;
        _calculators = calculators;
        _appVersion = migrationDataService.AppVersion;
        _coreVersion = migrationDataService.ConversionCore;
        _projectName = migrationDataService.ProjectName;
        // The session timestamp is accepted only in this single exact format, parsed with
        // invariant culture.
        string[] validFormats =
        {
            "yyyyMMdd.HHmmss"
        };
        if (!DateTime.TryParseExact(migrationDataService.SessionTimestamp,
                validFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out _sessionExecution))
        {
            // If the timestamp is missing or malformed, the current local time is used instead, so
            // the readme still gets a session date.
            _sessionExecution = DateTime.Now;
        }
    }

    #region Report Generation

    /// <summary>
    /// The file name has one composite-format slot.
    /// </summary>
    public override string ReportName => "Readme.{0}.md";
    protected override string ReportFriendlyName => "Workload readme";
    protected override bool ShouldBeGenerated => _flagProvided;

    private string TemplateName => Configuration.ReadmeTemplateInformation.TemplateName;
    /// <summary>
    /// The template is resolved under the current directory's readme template folder, using the
    /// configured template name.
    /// </summary>
    private string TemplateFullPath => Path.Combine(CurrentDirectory, ReportPath.ReadMeTemplates, TemplateName);

    /// <summary>
    /// Placeholders are replaced in the raw text before parsing, so substituted values become
    /// ordinary Markdown. Tables are filled before FillEffortSaved because that step reads the
    /// totals captured during table filling. Note removal runs last on the parsed list blocks. The
    /// helpers log load and write failures, and this method then raises them as exceptions, so a
    /// true return means the file was written.
    /// </summary>
    protected override bool GenerateReport(IAssessmentSummary summary, string path)
    {
        if (!LoadReportTemplate(out var documentAsText))
        {
            throw new InvalidOperationException("Readme template not found");
        }

        ReplaceAtPlaceholders(ref documentAsText, summary);
        ParseMarkdown(documentAsText);

        FillTables(summary);
        FillEffortSaved();
        RemoveSynonymsAndTriggersNotes(summary);

        if (!SerializeReport(path))
        {
            throw new InvalidOperationException("Readme report not serialized");
        }

        return true;
    }

    private bool LoadReportTemplate(out string documentAsText)
    {
        try
        {
            documentAsText = File.ReadAllText(TemplateFullPath);
            return true;
        }
        catch (Exception e)
        {
            // Any read error, such as a missing file or denied access, is logged and returned as
            // false; GenerateReport turns that into an exception.
            Logger.LogError("Readme template could not be loaded." + $"\nError message: {e.Message}");
            documentAsText = string.Empty;
            return false;
        }
    }

    private void ParseMarkdown(string templateContents)
    {
        // Trivia tracking keeps the template's whitespace and formatting, so rendering the tree
        // back reproduces the parts that were not changed. Pipe tables must be enabled; otherwise
        // the template tables parse as plain paragraphs and _reportTables is empty.
        var pipelineBuilder = new MarkdownPipelineBuilder()
            .EnableTrackTrivia()
            .UsePipeTables();
        _document = Markdown.Parse(templateContents, pipelineBuilder.Build());
        _reportTables = _document.Descendants<Table>().ToArray<Table>();
    }


    private bool SerializeReport(string path)
    {
        try
        {
            // Renders the whole tree into the StringWriter, then writes that text in one call,
            // overwriting any existing file at path.
            _markdownRenderer.Write(_document);
            File.WriteAllText(path, _writer.ToString());
            return true;
        }
        catch (Exception exception)
        {
            Logger.LogError("Readme report could no be written." + $"\nError message: {exception.Message}");
            return false;
        }
    }

    #endregion

    #region Placeholders

    /// <summary>
    /// Values are computed once before the loop. Each pattern then replaces every one of its
    /// occurrences across the whole text, one pattern after another. The session date keeps only
    /// year, month and day.
    /// </summary>
    private void ReplaceAtPlaceholders(ref string templateText, IAssessmentSummary summary)
    {
        var sourceLanguage = Configuration.SourceLanguage;
        var dataTypes = BuildDataTypesUri(sourceLanguage);
        var unitsTotal = WriterModel.Get(new AssessmentKey("TotalCodeUnits", "0"), summary);
        const string sessionTimestampFormat = "yyyy-MM-dd";

        var patternNameSubstitute = new KeyValuePair<string, string>[]
        {
            // If '@lang' is not followed by a 'D' character, it's the '@lang' placeholder
            new(LangPlaceholder, sourceLanguage),
            new(LangDataTypesPlaceholder, dataTypes.ToString()),
            new(AppVersionPlaceholder, _appVersion),
            new(CoreVersionPlaceholder, _coreVersion),
            new(UnitsTotalPlaceholder, unitsTotal),
            new(ProjectNamePlaceholder, _projectName),
            new(SessionExecutionPlaceholder, _sessionExecution.ToString(sessionTimestampFormat))
        };

        foreach (var valueReplacement in patternNameSubstitute)
        {
            // Keys are regular expressions, not literal text; a "$" in a value is escaped so it is
            // written literally.
            templateText = Regex.Replace(templateText, valueReplacement.Key, valueReplacement.Value.Replace("$", "$$"),
                RegexOptions.Compiled);
        }
    }

    /// <summary>
    /// Works on the second list in the document (index 1), so the template must contain at least
    /// two lists. Item 4 is removed before item 3: removing item 3 first would shift the original
    /// item 4 down to position 3, and the second call would delete the wrong item.
    /// </summary>
    private void RemoveSynonymsAndTriggersNotes(IAssessmentSummary summary)
    {
        var itemBlocks = _document.Descendants<ListBlock>().ToArray()[1];
        RemoveNotes(summary, itemBlocks, SynonymKey, 4);
        RemoveNotes(summary, itemBlocks, TriggerKey, 3);
    }

    /// <summary>
    /// The item at index is removed only when the value is exactly the string "0"; any other text
    /// keeps it.
    /// </summary>
    private void RemoveNotes(IAssessmentSummary summary, ContainerBlock itemBlocks,
        string reportFieldKey, int index)
    {
        var value = WriterModel.Get(new AssessmentKey(reportFieldKey, "0"), summary);
        if (value.Equals("0")) itemBlocks.RemoveAt(index);
    }

    /// <summary>
    /// A language not listed in _pageNameExceptions yields an empty page segment in the formatted
    /// address.
    /// </summary>
    private Uri BuildDataTypesUri(string languageName)
    {
        var specificPageName = _pageNameExceptions.TryGetValue(languageName, out var exception)
            ? exception
            : string.Empty;
        return new Uri(string.Format(DocumentationPageUrl, specificPageName));
    }

    #endregion

    #region Fields

    /// <summary>
    /// Computes the share of manual effort saved by automation as 100 - automatic*100/manual,
    /// rounded to two decimals and written with invariant culture. For example, automatic 30 and
    /// manual 120 give 25, so "75" is written. Only the document's top-level blocks are searched
    /// for the marker paragraph.
    /// </summary>
    private void FillEffortSaved()
    {
        _document.FirstOrDefault(GetParagraphPosition).Cast<ParagraphBlock>().UpdateParagraphEmphasis(
            Math.Round(100 - ((automaticEffortTotal * 100) / manualEffortTotal), 2)
            .ToString(CultureInfo.InvariantCulture));
    }

    private bool GetParagraphPosition(Block block)
    {
        if (block is ParagraphBlock { Inline: not null } paragraphBlock)
        {
            var containerInline = paragraphBlock.Inline.Descendants<EmphasisInline>().FirstOrDefault();
            return containerInline is not null &&
                   containerInline.Descendants<LiteralInline>().First().ToString().Contains(EffortSaved);
        }

        return false;
    }

    #endregion

    #region Assessment Tables

    private void FillTables(IAssessmentSummary summary)
    {
        FillTablesWithCalculators(summary);
    }

    /// <summary>
    /// Calculators run in import order, and each gets summary.Model to produce rows for its table.
    /// A calculator with a negative TableIndex fills no table, so it can be left out without
    /// changing the template.
    /// </summary>
    private void FillTablesWithCalculators(IAssessmentSummary summary)
    {
        foreach (var calculator in _calculators)
        {
            if (calculator.TableIndex < 0) continue;
            
            Table table = _reportTables[calculator.TableIndex];
            IEnumerable<IMarkdownTableItem> items = calculator.GetTableItems(summary.Model);
            FillTable(table, items, calculator);
        }
    }


    /// <summary>
    /// Static items overwrite rows that already exist in the template; other items append new rows.
    /// Totals are computed afterwards so they see the final row count.
    /// </summary>
    private void FillTable(Table table, IEnumerable<IMarkdownTableItem> items, IReadmeTableCalculator calculator)
    {
        foreach (var item in items)
        {
            if (item is IStaticMarkdownTableItem staticMarkdownTableItem)
            {
                staticMarkdownTableItem.UpdateStaticTableRow(table);
            }
            else
            {
                item.AddRowToDynamicTable(table, calculator);
            }
        }

        if (calculator.HasTotalRows)
        {
            UpdateTotalRows(table, calculator);
        }
    }

    private void UpdateTotalRows(Table table, IReadmeTableCalculator calculator)
    {
        // The table's current row count, including appended rows, tells the calculator where the
        // total rows fall.
        var totalValues = calculator.GetTotalValues(table.Count).ToArray();
        // Effort totals from these two calculator kinds are captured before the cells are written,
        // so FillEffortSaved can use them later.
        if (calculator is AutomaticConversionEstimateCalculator or ManualConversionCalculator)
        {
            GetEffortSaved(calculator, totalValues);
        }

        // Each total is written at its own row and column.
        foreach (var totalValue in totalValues)
        {
            MarkdownTableModifier.UpdateTableCell(table, totalValue.Row, totalValue.Column, totalValue.Value);
        }
    }

    /// <summary>
    /// Values are parsed as invariant-culture numbers. A calculator of any other kind leaves both
    /// totals unchanged.
    /// </summary>
    private void GetEffortSaved(IReadmeTableCalculator calculator, TotalValueInformation[] totalValues)
    {
        switch (calculator)
        {
            case AutomaticConversionEstimateCalculator:
                // Automatic effort comes from the second total value, manual from the first;
                // both are written with the invariant culture.
                automaticEffortTotal = double.Parse(totalValues[1].Value, CultureInfo.InvariantCulture);
                break;
            case ManualConversionCalculator:
                manualEffortTotal = double.Parse(totalValues[0].Value, CultureInfo.InvariantCulture);
                break;
            default:
                break;
        }
    }

    #endregion
}
