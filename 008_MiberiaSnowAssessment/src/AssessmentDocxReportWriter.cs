/*
 * Builds a Word assessment report by copying a .docx template to the output path and filling the
 * copy in place. GenerateReport copies the template and opens it for editing, then FillDocument
 * runs a fixed sequence. First, placeholder text is replaced across the whole document text. Next,
 * each data table gets rows cloned from one template row. Last, disclaimer paragraphs whose
 * conditions do not hold are removed. Table positions come from the configured template
 * information, and a negative position skips that table. Whether any files were not generated is
 * worked out on first use and cached, so the summary fields and the disclaimers see the same
 * answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Exported through MEF as an IAssessmentSummaryReportWriter, so the composition container
    /// builds it through the importing constructor.
    /// </summary>
    [Export(typeof(IAssessmentSummaryReportWriter))]
    public class AssessmentDocxReportWriter : SnowSummaryReportWriter
    {
        /// <summary>
        /// Position, among a table's rows, of the row whose XML is cloned for each data row. Rows
        /// before it stay as fixed headers.
        /// </summary>
        private const int UnAssessedFileDetailsTemplateRowIndex = 1;
        private const int CodeUnitTemplateRowIndex = 2;
        private const int IssueTemplateRowIndex = 1;
        private const int ActionRequiredTemplateRowIndex = 1;
        private const int PerformanceReviewsTemplateRowIndex = 1;

        private readonly IEwiProcessor ewiProcessor;
        private readonly IEwiFormatter ewiFormatter;
        private readonly IScopeValidationSummary scopeValidationSummary;

        private readonly bool snowScript;
        private readonly bool wasPreprocessed;
        /// <summary>
        /// Null means the files-not-generated check has not run yet. After the first
        /// HasFilesNotGenerated call it holds the answer for the rest of this instance's life.
        /// </summary>
        private bool? hasFilesNotGenerated;

        private IAssessmentOverallCodeUnitSummaryCalculator CodeUnitSummaryCalculator;
        private IUntraceableAstCalculator UntraceableAstCalculator;

        [ImportingConstructor]
        public AssessmentDocxReportWriter(
            IAssessmentConfigurationProvider configurationProvider,
            Miberia.Assessment.AssessmentMode.AssessmentSetup setup,
            IAssessmentWriterModel writerModel,
            IEwiProcessor ewiProcessor,
            IEwiFormatter ewiFormatter,
            IMigrationDataService migrationData,
            IAssessmentOverallCodeUnitSummaryCalculator codeUnitSummaryCalculator,
            IUntraceableAstCalculator untraceableAstCalculator,
            ILogger logger,
            IScopeValidationSummary scopeValidationSummary)
            : base(configurationProvider, setup, writerModel, logger)
        {
            // Only migrationData is read here, and its two flags are copied into fields, so the
            // service is not kept.
            if (migrationData == null)
                throw new ArgumentNullException(nameof(migrationData));
            this.ewiProcessor = ewiProcessor;
            this.ewiFormatter = ewiFormatter;
            this.scopeValidationSummary = scopeValidationSummary;

            hasFilesNotGenerated = null;

            wasPreprocessed = migrationData.Preprocessed;
            snowScript = migrationData.SnowScript;
            CodeUnitSummaryCalculator = codeUnitSummaryCalculator;

            UntraceableAstCalculator = untraceableAstCalculator;
        }

        public override string ReportName => "AssessmentReport.{0}.docx";

        protected override string ReportFriendlyName => "conversion summary";

        /// <summary>
        /// The template is looked up under the current directory, in the docx templates folder, by
        /// the file name from configuration.
        /// </summary>
        private string DocxTemplatePath => FileSystem.Path.Combine(CurrentDirectory, ReportPath.DocxTemplates, TemplateFileName);

        private string TemplateFileName => Configuration.TemplateInformation.FileName;

        private int UnAssessedFileDetailsTableIndex => Configuration.TemplateInformation.UnAssessedFileDetailsTableIndex;

        private int TopLevelCodeUnitsTableIndex => Configuration.TemplateInformation.TopLevelCodeUnitsTableIndex;

        private int ActionRequiredTableIndex => Configuration.TemplateInformation.ActionRequiredTableIndex;

        private int ParsingIssuesTableIndex => Configuration.TemplateInformation.ParsingIssuesTableIndex;

        private int OtherIssuesTableIndex => Configuration.TemplateInformation.OtherIssuesTableIndex;

        private int PerformanceReviewsTableIndex => Configuration.TemplateInformation.PerformanceReviewsTableIndex;

        /// <summary>
        /// The template overwrites any existing file at path, and the copy is edited in place.
        /// Disposing a document opened for editing saves it, so the changes land on disk when the
        /// using block ends. The method returns true whenever no exception is thrown.
        /// </summary>
        protected override bool GenerateReport(IAssessmentSummary summary, string path)
        {
            CopyTemplate(path);
#pragma warning disable CA1416
            using (var docxFile = WordprocessingDocument.Open(path, true))
#pragma warning restore CA1416
            {
                if (docxFile?.MainDocumentPart == null)
                    throw new InvalidOperationException("The Assessment document could not be read");
                FillDocument(summary, docxFile);
                return true;
            }
        }

        /// <summary>
        /// Summary fields run first, while the text is still the template's own. Rows added later
        /// by the table steps therefore never go through placeholder replacement. Disclaimers run
        /// last, once every table is filled.
        /// </summary>
        private void FillDocument(IAssessmentSummary summary, WordprocessingDocument docxFile)
        {
            FillSummaryFields(summary, docxFile);
            FillUnAssessedFileDetailsTable(docxFile);
            FillTopLevelCodeUnitsTable(docxFile);
            FillFunctionalDifferenceTable(docxFile);
            FillEWIsTables(docxFile);
            FillPerformanceReviewsTable(docxFile);
            ValidateDisclaimers(summary, docxFile);
        }

        /// <summary>
        /// Fill the Summary Fields of the document with the corresponding data.
        /// </summary>
        /// <param name="summary">The summary</param>
        /// <param name="docxFile">The document</param>
        private void FillSummaryFields(IAssessmentSummary summary, WordprocessingDocument docxFile)
        {
            // The whole document text is read once, all placeholders are replaced in that string,
            // and it is written back once. Regex.Replace treats each key as a pattern, and each
            // value has its "$" doubled so that it is written literally.
            string docxText = docxFile.GetText();
            //Iterates over each one of the DOCX Fields and replaces the key with the defined value.
            WriterModel.EnumerateInventory(summary, ReportFieldDefinition.DocxFields.Keys, (key, value) =>
            {
                // Maps the inventory key to the regex pattern that marks its placeholder in the
                // document text.
                string regexKey = ReportFieldDefinition.DocxFields[key];
                // For example, a value of "Cost $5" becomes "Cost $$5" and is written as "Cost
                // $5". A null value erases the placeholder.
                docxText = Regex.Replace(docxText, regexKey, value?.Replace("$", "$$") ?? string.Empty);
            });

            // Parse and format the start of conversion.
            DateTime conversionStart = DateTime.Parse(WriterModel.Get(new AssessmentKey("StartConversion", "0"), summary));
            // DateTime.Parse throws if the stored start value cannot be parsed in the current
            // culture. Both the date and the time are formatted with current-culture patterns.
            docxText = Regex.Replace(docxText, "@EXCDT01", conversionStart.ToShortDateString());
            docxText = Regex.Replace(docxText, "@EXCTM01", conversionStart.ToLongTimeString());

            // Warnings fields only shows the info if exists FNG.
            bool withFngs = HasFilesNotGenerated(summary);
            // When no files are missing, these become empty strings, so the warning placeholders
            // are erased and the template lines stay blank.
            string fng_w01 = withFngs ? "WARNING: One or more files from the" : string.Empty;
            string fng_w02 = withFngs ? "migration were not generated." : string.Empty;
            string fng_w03 = withFngs ? "Check end of report for more information." : string.Empty;

            // Snow Script fields only shows if is a Snow Script conversion.
            string scriptReference = snowScript ? "*" : string.Empty;
            string scriptText = snowScript ? "*Stored Procedures were migrated to the Snowflake Scripting language." : string.Empty;

            docxText = Regex.Replace(docxText, "@FNGW01", fng_w01);
            docxText = Regex.Replace(docxText, "@FNGW02", fng_w02);
            docxText = Regex.Replace(docxText, "@FNGW03", fng_w03);
            docxText = Regex.Replace(docxText, "@SC01", scriptReference);
            docxText = Regex.Replace(docxText, "@SC02", scriptText);

            // The whole rewritten text is written back in one step before any element-level edits.
            // The paragraph removal that follows therefore works on the updated document.
            docxFile.WriteText(docxText);
            DeleteMissingObjectReferences(docxFile);
        }

        /// <summary>
        /// Fills the unassessed scope files details table.
        /// </summary>
        /// <param name="docxFile">The document</param>
        private void FillUnAssessedFileDetailsTable(WordprocessingDocument docxFile)
        {
            // Scope files come first, followed by untraceable ASTs converted to the same row type,
            // so both share one table.
            var unassessedScopeFiles = new List<UnassessedScopeFileRow>(scopeValidationSummary.UnassessedScopeFiles);
            IEnumerable<UnassessedScopeFileRow> unassessedUntraceableAsts = UntraceableAstCalculator.UntraceableAsts.Select(
                untraceableAst => new UnassessedScopeFileRow(untraceableAst.RelativePath, untraceableAst.FileSize, untraceableAst.Reason));

            FillTable(docxFile, UnAssessedFileDetailsTableIndex, UnAssessedFileDetailsTemplateRowIndex,
                unassessedScopeFiles.Concat(unassessedUntraceableAsts)
            );
        }

        /// <summary>
        /// Fill the top level codeunit table with the corresponding data.
        /// </summary>
        /// <param name="docxFile">The document</param>
        private void FillTopLevelCodeUnitsTable(WordprocessingDocument docxFile)
        {
            // One entry per column, by position. Null adds nothing, and the entries at positions 2
            // and 3 give those cells a "%" unit.
            var colProps = new[]
            {
                null,
                null,
                new CellProps() { Unit = "%" },
                new CellProps() { Unit = "%" }
            };

            FillTable(docxFile, TopLevelCodeUnitsTableIndex, CodeUnitTemplateRowIndex, CodeUnitSummaryCalculator.CodeUnitSummaries, colProps);
        }

        /// <summary>
        /// Fill the functional difference table with the corresponding data.
        /// </summary>
        /// <param name="docxFile">The document</param>
        private void FillFunctionalDifferenceTable(WordprocessingDocument docxFile)
        {
            var functionalDifferenceIssues = ewiProcessor.GetIssuesOfType(IssueType.FunctionalDifference);
            // Issues here pass through WithHiddenLevel before conversion, unlike the issue tables
            // in FillEWIsTables, which take issues as they are.
            IEnumerable<EWIsRow> functionalDifferenceEWIRows = functionalDifferenceIssues.Select(issue => TransformIssueToEWIRow(issue.WithHiddenLevel(), docxFile));

            FillTable(docxFile, ActionRequiredTableIndex, ActionRequiredTemplateRowIndex, functionalDifferenceEWIRows);
        }

        /// <summary>
        /// Fill the performance reviews table with the corresponding data.
        /// </summary>
        /// <param name="docxFile">The document</param>
        private void FillPerformanceReviewsTable(WordprocessingDocument docxFile)
        {
            var performanceReviewIssues = ewiProcessor.GetIssuesOfType(IssueType.PerformanceReview);
            IEnumerable<EWIsRow> performanceReviewEWIRows = performanceReviewIssues.Select(issue => TransformIssueToEWIRow(issue.WithHiddenLevel(), docxFile));

            FillTable(docxFile, PerformanceReviewsTableIndex, PerformanceReviewsTemplateRowIndex, performanceReviewEWIRows);
        }

        /// <summary>
        /// Transforms a <see cref="CustomIssueItem"/> into a <see cref="EWIsRow"/>.
        /// </summary>
        /// <param name="issue">The issue</param>
        /// <param name="docxFile">The document</param>
        /// <returns>The ewis' row</returns>
        private EWIsRow TransformIssueToEWIRow(CustomIssueItem issue, WordprocessingDocument docxFile)
        {
            return new EWIsRow(issue, ewiFormatter, docxFile);
        }

        /// <summary>
        /// Fill the EWIs tables depending if parsing issues table is enabled with the corresponding data.
        /// </summary>
        /// <param name="docxFile">The document</param>
        private void FillEWIsTables(WordprocessingDocument docxFile)
        {
            // A negative parsing index means the template has no parsing table. In that case every
            // unique issue goes into the other-issues table. When the index is set, parsing issues
            // get their own table, and out-of-scope issues are left out of the other table.
            if (ParsingIssuesTableIndex >= 0)
            {
                IEnumerable<EWIsRow> parsingEWIRows = ewiProcessor.GetIssuesOfType(IssueType.Parsing)
                    .Select(issue => TransformIssueToEWIRow(issue, docxFile));
                IEnumerable<EWIsRow> otherEWIRows = ewiProcessor.GetOtherIssuesWithoutOutOfScopeIssues()
                    .Select(issue => TransformIssueToEWIRow(issue, docxFile));

                FillTable(docxFile, ParsingIssuesTableIndex, IssueTemplateRowIndex, parsingEWIRows);
                FillTable(docxFile, OtherIssuesTableIndex, IssueTemplateRowIndex, otherEWIRows);
            }
            else
            {
                IEnumerable<EWIsRow> ewiRows = ewiProcessor.UniqueIssues.Select(issue => TransformIssueToEWIRow(issue, docxFile));

                FillTable(docxFile, OtherIssuesTableIndex, IssueTemplateRowIndex, ewiRows);
            }
        }

        /// <summary>
        /// Validates the presence of common disclaimers depending if their conditions are satisfied or not.
        /// </summary>
        /// <param name="summary">The summary</param>
        /// <param name="docxFile">The document</param>
        private void ValidateDisclaimers(IAssessmentSummary summary, WordprocessingDocument docxFile)
        {
            // The pre-processing note is kept only for pre-processed input.
            if (!wasPreprocessed)
                docxFile.RemoveText<Paragraph>("The input files for this conversion were pre-processed with SnowConvert's default pre-processing script.", false);


            // The files-not-generated notes section is removed when the cached check finds no such
            // files.
            if (!HasFilesNotGenerated(summary))                
                docxFile.RemoveText<Paragraph>("Notes on Output Files Not Generating", true);
        }

        /// <summary>
        /// Reads the TotalFilesNotGenerated field once and caches the result. For example, "3"
        /// gives true, while "0", an empty value or non-numeric text gives false.
        /// </summary>
        private bool HasFilesNotGenerated(IAssessmentSummary summary)
        {
            if (hasFilesNotGenerated.HasValue)
                return hasFilesNotGenerated.Value;

            var key = new AssessmentKey("TotalFilesNotGenerated", "0");
            var value = WriterModel.Get(key, summary);

            hasFilesNotGenerated = int.TryParse(value, out int files) && files > 0;
            return hasFilesNotGenerated.Value;
        }

        private void CopyTemplate(string assessmentDocFileName)
        {
            try
            {
                // Overwrites any file already at the destination, so a rerun replaces the earlier
                // report.
                FileSystem.File.Copy(DocxTemplatePath, assessmentDocFileName, true);
            }
            catch (Exception ex)
            {
                string message = "Error copying the assessment template file." +
                    "\nError message: " + ex.Message;
                Logger.LogError(ex, message);
                // Rethrows the same exception after logging, keeping its stack. GenerateReport
                // then never opens a half-copied file.
                throw;
            }
        }

        private bool HasMissingObjectReferences()
        {
            // Looks up the EWI code for missing object references, then checks every unique
            // issue's error code against it.
            var missingObjectReferencesCode = ewiProcessor.GetEwiCode(IssueName.MissingObjectReferences);

            return ewiProcessor.UniqueIssues.Any(ewi => ewi.ErrorCode.Equals(missingObjectReferencesCode));
        }

        private void DeleteMissingObjectReferences(WordprocessingDocument docxFile)
        {
            var body = docxFile.MainDocumentPart?.Document.Body;
            // Only direct child paragraphs of the body are searched, so this sentence is not found
            // if it sits inside a table or other container.
            Paragraph? paragraph = body?.Elements<Paragraph>().FirstOrDefault(p => p.InnerText.Contains("Check out the ObjectReferences and MissingObjectReferences report for more information about missing dependencies and SSC-NORVEVEX-0007."));

            // The reference paragraph stays only when at least one missing-object-reference issue
            // exists. After removing it, the document is saved.
            if (paragraph != null && !HasMissingObjectReferences())
            {
                paragraph.Remove();
                docxFile.MainDocumentPart?.Document.Save();
            }
        }

        /// <summary>
        /// Appends one row per data item to the table at tableIndex, counting every table in the
        /// body in document order, nested ones included. ElementAt throws when either index is
        /// beyond the table or row count.
        /// </summary>
        private void FillTable(WordprocessingDocument docxFile, int tableIndex, int templateRowIndex, IEnumerable<IDocxRow> data, CellProps[] colProps = null)
        {
            if (tableIndex < 0) return;

            Table codeUnitTable = docxFile.MainDocumentPart?.Document.Body.Descendants<Table>().ElementAt(tableIndex);
            // The template row's XML is captured before any rows are appended, so each new row
            // starts from the original template markup.
            string templateRowNode = codeUnitTable.Elements<TableRow>().ElementAt(templateRowIndex).OuterXml;

            bool gray = false;
            bool hasRows = false;
            foreach (var cellData in data)
            {
                // Row colours alternate starting with f2f2f2. For three items, rows 1 and 3 get
                // f2f2f2 and row 2 gets fff.
                var colo = new CellProps() { Color = gray ? "fff" : "f2f2f2" };
                TableRow? newRow = cellData.GetAsTableRow(templateRowNode, colo, colProps);
                codeUnitTable.Append(newRow);
                gray = !gray;
                hasRows = true;
            }

            // New rows are appended after every existing row, so the template row is still at
            // templateRowIndex when it is removed. If there is no data, the template row is left
            // in the table.
            if (hasRows)
            {
                codeUnitTable.RemoveChild(codeUnitTable.Elements<TableRow>().ElementAt(templateRowIndex));
            }
        }
    }
}
