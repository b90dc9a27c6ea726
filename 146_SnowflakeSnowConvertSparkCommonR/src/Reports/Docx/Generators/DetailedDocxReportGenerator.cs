/*
 * Fills a Word report template with assessment figures in two stages. GenerateReportContent reads
 * the template's content as a string and passes it by ref through a fixed chain of section
 * fillers. Each filler swaps '@'-prefixed placeholder tags for values taken from the summary
 * information given to the constructor, and that string is the only state the fillers share. Once
 * a caller has saved the filled text as a .docx file, RemoveDuplicatedTableRows and
 * AddDynamicInformationToDocx reopen that file and hand its body to a DetailedDocxReportManager.
 * Both calls therefore need the file to exist on disk first.
 */
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators.DetailedGenerators;

namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports.Docx.Generators
{
    public class DetailedDocxReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Source of every value placed in the template; it is set once in the constructor and only
        /// read afterwards.
        /// </summary>
        private readonly AssessmentReportSummaryInformation summaryInformation;

        /// <summary>
        /// Only stores the summary; no template is read until GenerateReportContent is called.
        /// </summary>
        public DetailedDocxReportGenerator(
            ILogger logger,
            AssessmentReportSummaryInformation summaryInformation)
            : base(logger)
        {
            this.summaryInformation = summaryInformation;
        }

        /// <summary>
        /// Template file name, looked up under the directory passed to GenerateReportContent; the
        /// writer also uses it to copy the same template into the output folder.
        /// </summary>
        public override string ReportTemplateFileName => "DetailedReport_template.docx";

        /// <summary>
        /// Reading the template is the only file system access here: the template is read, every
        /// tag group is replaced in the order set by FillInformationToDocx, and the resulting text
        /// is returned for the caller to write.
        /// </summary>
        public override string GenerateReportContent(string templateDirectoryPath)
        {
            // Path.Combine with an empty directory yields just the file name, which is then
            // resolved against the process's current directory.
            var templateReportPath = Path.Combine(templateDirectoryPath, ReportTemplateFileName);
            var reportContent = GetDocxTemplateContent(templateReportPath);
            FillInformationToDocx(ref reportContent);
            return reportContent;
        }

        /// <summary>
        /// Opens the saved report at reportPath, with the second argument set to true, and lets the
        /// manager add its content to the document body. The using declaration disposes the
        /// document when the method returns, after the manager has finished. The manager's boolean
        /// result is passed back unchanged.
        /// </summary>
        public bool AddDynamicInformationToDocx(string reportPath, DetailedDocxReportManager reportManager)
        {
            using WordprocessingDocument doc = DocxReportUtils.GetWordDocumentReference(reportPath, true);
            Body body = DocxReportUtils.GetBody(doc);
            return reportManager.AddDynamicInformationToDocx(body);
        }

        /// <summary>
        /// Same open, hand-over and dispose pattern as AddDynamicInformationToDocx, but the
        /// manager's duplicate-row pass returns nothing, so this method reports no outcome.
        /// </summary>
        public void RemoveDuplicatedTableRows(string reportPath, DetailedDocxReportManager detailedDocxReportManager)
        {
            using WordprocessingDocument doc = DocxReportUtils.GetWordDocumentReference(reportPath, true);
            Body body = DocxReportUtils.GetBody(doc);
            detailedDocxReportManager.RemoveDuplicatedTableRows(body);
        }

        /// <summary>
        /// Runs every section filler against the one shared string, each replacing only its own
        /// tags. FillFileSizingTable runs before FillSupportCategoryUsagesTables, although it is
        /// declared further down the class.
        /// </summary>
        private void FillInformationToDocx(ref string reportContent)
        {
            FillSparkAppConversionSummarySection(ref reportContent);
            FillSqlConversionSummarySection(ref reportContent);
            FillScosScoreSection(ref reportContent);
            FillCodeFilesSection(ref reportContent);
            FillSparkUsageSummaryTables(ref reportContent);
            FillFileContentTables(ref reportContent);
            FillFileTypeSummaryTables(ref reportContent);
            FillFileSizingTable(ref reportContent);
            FillSupportCategoryUsagesTables(ref reportContent);
            FillIssuesBreakdownTable(ref reportContent);
            FillExecutionSummarySection(ref reportContent);
            FillFilesWithSparkUsages(ref reportContent);
            FillFilesWithSparkUsagesBySupportStatus(ref reportContent);
        }

        /// <summary>
        /// Fills the Spark application conversion summary and the third-party library figures. As
        /// in most fillers, the last ReplaceTag argument is the constant true; only
        /// FillScosScoreSection computes it from data.
        /// </summary>
        private void FillSparkAppConversionSummarySection(ref string reportContent)
        {
            DocxReportUtils.ReplaceTag(
                "@SACS1",
                summaryInformation.SparkAppConversionSummaryInfo.SnowparkReadinessScoreLabel,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@SACS4",
                summaryInformation.SparkAppConversionSummaryInfo.ConversionScoreLabel,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@SACS5",
                summaryInformation.SparkAppConversionSummaryInfo.ConvertedUsages,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@MEP",
                summaryInformation.SparkAppConversionSummaryInfo.ReadinessScoreMarginErrorLabel,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@SACS2",
                summaryInformation.SparkAppConversionSummaryInfo.IdentifiedUsages,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@SACS3",
                summaryInformation.SparkAppConversionSummaryInfo.FullyConvertedUsages,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@RACSR",
                summaryInformation.SparkAppConversionSummaryInfo.ReadinessAndConversionScoreRemarks,
                ref reportContent,
                true);

            // The last three tags of this section come from ThirdPartyLibrariesSummaryInformation
            // rather than from the Spark conversion info.
            DocxReportUtils.ReplaceTag(
                "@TPLIS",
                summaryInformation.ThirdPartyLibrariesSummaryInformation.ThirdPartyLibraryIndicatorScoreLabel,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@TTPLI",
                summaryInformation.ThirdPartyLibrariesSummaryInformation.TotalThirdPartyLibraryImports,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@STPLI",
                summaryInformation.ThirdPartyLibrariesSummaryInformation.SupportedThirdPartyLibraryImports,
                ref reportContent,
                true);
        }

        /// <summary>
        /// Three SQL figures: the readiness score label, the converted lines of code and the total
        /// lines of code.
        /// </summary>
        private void FillSqlConversionSummarySection(ref string reportContent)
        {
            DocxReportUtils.ReplaceTag(
                "@SQRS",
                summaryInformation.SqlConversionSummaryInformation.ReadinessScoreLabel,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@SQTS",
                summaryInformation.SqlConversionSummaryInformation.TotalConvertedLinesOfCode,
                ref reportContent,
                true);

            DocxReportUtils.ReplaceTag(
                "@SQTE",
                summaryInformation.SqlConversionSummaryInformation.TotalLinesOfCode,
                ref reportContent,
                true);
        }

        /// <summary>
        /// Fills the SCOS statistics block; all five tags share one flag derived from the readiness
        /// score value.
        /// </summary>
        private void FillScosScoreSection(ref string reportContent)
        {
            // The flag is true only when ReadinessScoreValue is null. A null score passes true to
            // all five calls below, and any present value passes false to all of them.
            bool removeRow = summaryInformation.ScosStatsSummaryInformation.ReadinessScoreValue is null;
            
            DocxReportUtils.ReplaceTag(
                "@SCOSIU",
                summaryInformation.ScosStatsSummaryInformation.IdentifiedSparkUsages,
                ref reportContent,
                removeRow);

            DocxReportUtils.ReplaceTag(
                "@SCOSSU",
                summaryInformation.ScosStatsSummaryInformation.SupportedSparkUsages,
                ref reportContent,
                removeRow);

            DocxReportUtils.ReplaceTag(
                "@SCOSRDDU",
                summaryInformation.ScosStatsSummaryInformation.PercentageRddUsages,
                ref reportContent,
                removeRow);

            DocxReportUtils.ReplaceTag(
                "@SCOSMLU",
                summaryInformation.ScosStatsSummaryInformation.PercentageMlUsages,
                ref reportContent,
                removeRow);

            DocxReportUtils.ReplaceTag(
                "@SCOSRS",
                summaryInformation.ScosStatsSummaryInformation.ReadinessScoreLabel,
                ref reportContent,
                removeRow);
        }

        /// <summary>
        /// One tag, filled from the import call count of the code files summary.
        /// </summary>
        private void FillCodeFilesSection(ref string reportContent)
        {
            DocxReportUtils.ReplaceTag(
                "@ICC",
                summaryInformation.CodeFilesSummaryInfo.ImportCallsCount,
                ref reportContent,
                true);
        }

        /// <summary>
        /// Fills one template row per entry of the Spark usage summary table. For each entry the
        /// tag set is generated from the row's Name, and each column's tag is looked up in that set
        /// by key. If the table is empty the loop does nothing and these tags stay in the text.
        /// </summary>
        private void FillSparkUsageSummaryTables(ref string reportContent)
        {
            foreach (var row in summaryInformation.SparkUsageSummaryTable)
            {
                var tags = DocxReportTagsConstants.GenerateSparkUsageSummaryRowTags(row.Name);
                DocxReportUtils.ReplaceTag(
                    tags["UsagesCount"],
                    row.UsagesCount,
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["FileCount"],
                    row.FileCount,
                    ref reportContent,
                    true);
                // The percentage goes through DefaultSummaryInformation.AddPercentage before
                // insertion, while the two counts above are inserted as they are.
                DocxReportUtils.ReplaceTag(
                    tags["Percentage"],
                    DefaultSummaryInformation.AddPercentage(row.Percentage),
                    ref reportContent,
                    true);
            }
        }

        /// <summary>
        /// Same per-row pattern for the file content table: a file count and a percentage, with the
        /// percentage passed through AddPercentage.
        /// </summary>
        private void FillFileContentTables(ref string reportContent)
        {
            foreach (var row in summaryInformation.FileContentTable)
            {
                var tags = DocxReportTagsConstants.GenerateFileContentRowTags(row.Name);
                DocxReportUtils.ReplaceTag(
                    tags["CountOfFiles"],
                    row.CountOfFiles,
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["PercentageOfFiles"],
                    DefaultSummaryInformation.AddPercentage(row.PercentageOfFiles),
                    ref reportContent,
                    true);
            }
        }

        /// <summary>
        /// Rows here are keyed by FileType rather than Name, with lines of code, file count and
        /// files percentage per row.
        /// </summary>
        private void FillFileTypeSummaryTables(ref string reportContent)
        {
            foreach (var row in summaryInformation.FileTypeSummaryTable)
            {
                var tags = DocxReportTagsConstants.GenerateFileTypeSummaryRowTags(row.FileType);
                DocxReportUtils.ReplaceTag(
                    tags["LOC"],
                    row.LinesOfCode,
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["FC"],
                    row.FileTypeCount,
                    ref reportContent,
                    true);
                // Unlike the Spark usage, file content and support category tables, this
                // percentage is inserted without AddPercentage, so it appears in whatever form
                // FilesPercentage already holds.
                DocxReportUtils.ReplaceTag(
                    tags["PTF"],
                    row.FilesPercentage,
                    ref reportContent,
                    true);
            }
        }

        /// <summary>
        /// Per support category, fills its count and its percentage, the latter formatted by
        /// AddPercentage.
        /// </summary>
        private void FillSupportCategoryUsagesTables(ref string reportContent)
        {
            foreach (var row in summaryInformation.SupportCategoryUsagesTable)
            {
                var tags = DocxReportTagsConstants.GenerateSupportUsagesCategoryRowTags(row.Name);
                DocxReportUtils.ReplaceTag(
                    tags["SupportCategoriesCount"],
                    row.SupportCategoriesCount,
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["SupportCategoriesPercentage"],
                    DefaultSummaryInformation.AddPercentage(row.SupportCategoriesPercentage),
                    ref reportContent,
                    true);
            }
        }

        /// <summary>
        /// One row per issue category, holding warning, conversion error and parsing error counts,
        /// each tag looked up by column key in the set generated from the row's Name.
        /// </summary>
        private void FillIssuesBreakdownTable(ref string reportContent)
        {
            foreach (var row in summaryInformation.IssuesBreakdownTable)
            {
                var tags = DocxReportTagsConstants.GenerateIssuesBreakdownRowTags(row.Name);
                DocxReportUtils.ReplaceTag(
                    tags["Warnings"],
                    row.Warnings,
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["ConversionErrors"],
                    row.ConversionErrors,
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["ParsingErrors"],
                    row.ParsingErrors,
                    ref reportContent,
                    true);
            }
        }

        /// <summary>
        /// Fills the execution metadata block. The parsing score comes from
        /// ParsingStatsSummaryInformation; every other value comes from ExecutionSummary.
        /// </summary>
        private void FillExecutionSummarySection(ref string reportContent)
        {
            var execSummary = summaryInformation.ExecutionSummary;
            // @ES10 and @ES11 are replaced before @ES1, because both begin with @ES1's text. If
            // ReplaceTag matched plain substrings and @ES1 went first, each longer tag would be
            // left as the @ES1 value followed by a stray 0 or 1.
            DocxReportUtils.ReplaceTag(
                "@ES10",
                summaryInformation.ParsingStatsSummaryInformation.ParsingScore,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES11",
                execSummary.SqlFlavor,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES1",
                execSummary.Customer.Name,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES2",
                execSummary.Customer.CompanyName,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES3",
                execSummary.Customer.Email,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES8",
                execSummary.SessionId,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES4",
                execSummary.ExecutionId,
                ref reportContent,
                true);
            // The custom format gives year/month/day followed by 24-hour time with zero-padded
            // fields. In .NET, '/' and ':' in a custom format string stand for the current
            // culture's date and time separators, so other characters may appear in their place.
            DocxReportUtils.ReplaceTag(
                "@ES5",
                execSummary.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss"),
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES6",
                execSummary.SnowConvertVersion,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES7",
                execSummary.SnowparkPythonLibraryVersion,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ESP",
                execSummary.SnowparkPandasLibraryVersion,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ES9",
                execSummary.SnowparkScalaLibraryVersion,
                ref reportContent,
                true);
            DocxReportUtils.ReplaceTag(
                "@ESEM",
                execSummary.ExecutionMode,
                ref reportContent,
                true);
        }

        /// <summary>
        /// Sizing rows are keyed by Abbreviation. Count is turned into text with ToString() here,
        /// while the percentage is inserted unchanged.
        /// </summary>
        private void FillFileSizingTable(ref string reportContent)
        {
            foreach (var row in summaryInformation.SizingTable)
            {
                var tags = DocxReportTagsConstants.GenerateSizingRowTags(row.Abbreviation);
                DocxReportUtils.ReplaceTag(
                    tags["Count"],
                    row.Count.ToString(),
                    ref reportContent,
                    true);
                DocxReportUtils.ReplaceTag(
                    tags["Percentage"],
                    row.Percentage,
                    ref reportContent,
                    true);
            }
        }

        private void FillFilesWithSparkUsages(ref string reportContent)
        {
            // Python
            var python = summaryInformation.FilesWithSparkUsages.Python;
            DocxReportUtils.ReplaceTag(
                "@PFWS",
                python.FilesWithSpark,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@PAF",
                python.AllFiles,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@PPFWS",
                python.PercentageOfFilesWithSpark,
                ref reportContent,
                true
            );

            // Scala
            var scala = summaryInformation.FilesWithSparkUsages.Scala;
            DocxReportUtils.ReplaceTag(
                "@SFWS",
                scala.FilesWithSpark,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@SAF",
                scala.AllFiles,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@SPFWS",
                scala.PercentageOfFilesWithSpark,
                ref reportContent,
                true
            );

            // Notebook
            var notebook = summaryInformation.FilesWithSparkUsages.Notebook;
            DocxReportUtils.ReplaceTag(
                "@NFWS",
                notebook.FilesWithSpark,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@NAF",
                notebook.AllFiles,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@NPFWS",
                notebook.PercentageOfFilesWithSpark,
                ref reportContent,
                true
            );

            // Total
            var total = summaryInformation.FilesWithSparkUsages.Total;
            // The Total group is read from its own entry; nothing here sums the Python, Scala and
            // Notebook figures.
            DocxReportUtils.ReplaceTag(
                "@TFWS",
                total.FilesWithSpark,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@TAF",
                total.AllFiles,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@TPFWS",
                total.PercentageOfFilesWithSpark,
                ref reportContent,
                true
            );
        }
        private void FillFilesWithSparkUsagesBySupportStatus(ref string reportContent)
        {
            // Python
            var python = summaryInformation.FilesWithSparkUsages.Python;
            DocxReportUtils.ReplaceTag(
                "@PFSU",
                python.FilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@PFWUU",
                python.FilesWithUnsupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@PPFSU",
                python.PercentageOfFilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@PPFWUU",
                python.PercentageOfFilesWithUnsupportedUsages,
                ref reportContent,
                true
            );

            // Scala
            var scala = summaryInformation.FilesWithSparkUsages.Scala;
            DocxReportUtils.ReplaceTag(
                "@SFSU",
                scala.FilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@SFWUU",
                scala.FilesWithUnsupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@SPFSU",
                scala.PercentageOfFilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@SPFWUU",
                scala.PercentageOfFilesWithUnsupportedUsages,
                ref reportContent,
                true
            );

            // Notebook
            var notebook = summaryInformation.FilesWithSparkUsages.Notebook;
            DocxReportUtils.ReplaceTag(
                "@NFSU",
                notebook.FilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@NFWUU",
                notebook.FilesWithUnsupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@NPFSU",
                notebook.PercentageOfFilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@NPFWUU",
                notebook.PercentageOfFilesWithUnsupportedUsages,
                ref reportContent,
                true
            );

            // Total
            var total = summaryInformation.FilesWithSparkUsages.Total;
            // The Total values are again taken as given from the Total entry.
            DocxReportUtils.ReplaceTag(
                "@TFSU",
                total.FilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@TFWUU",
                total.FilesWithUnsupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@TPFSU",
                total.PercentageOfFilesWithSupportedUsages,
                ref reportContent,
                true
            );
            DocxReportUtils.ReplaceTag(
                "@TPFWUU",
                total.PercentageOfFilesWithUnsupportedUsages,
                ref reportContent,
                true
            );
        }
    }
}
