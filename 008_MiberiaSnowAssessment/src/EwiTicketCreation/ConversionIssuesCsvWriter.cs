/*
 * Generates an EWI ticket-creation report when a non-empty EwiTicketCreation value is imported. It
 * enumerates the assessment's issue items and aggregates them, together with the top-level code
 * units, into pivot data, which it saves as a JSON sidecar. It then writes a CSV with one bug row
 * per unique conversion issue. Each row's description is built from the issue and, when both
 * migration input and output paths are known, from a code sample read from those directories. Rows
 * are ordered by instance count, highest first, and every field is CSV-escaped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    [System.ComponentModel.Composition.Export(typeof(ICustomReport))]
    [method: System.ComponentModel.Composition.ImportingConstructor]
    public class ConversionIssuesCsvWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ILogger logger,
        IMigrationDataService migrationDataService,
        [System.ComponentModel.Composition.Import("EwiTicketCreation")] string? ewiTicketCreation)
        : SnowReportWriter(configurationProvider, setup, writerModel, logger), ICustomReport
    {
        /// <summary>
        /// A null import becomes empty, which makes ShouldBeGenerated false; the same value later
        /// names the customer.
        /// </summary>
        private readonly string ewiTicketCreation = ewiTicketCreation ?? string.Empty;
        private readonly string sessionTimestamp = setup.SessionTimestamp;
        private readonly IAssessmentWriterModel writerModel = writerModel;
        private readonly IMigrationDataService migrationDataService = migrationDataService;
        /// <summary>
        /// Jira's summary character limit.
        /// </summary>
        internal const int JiraSummaryCharLimit = 255;

        public override string ReportName => "conversion_issues.{0}.csv";

        protected override string ReportFriendlyName => "EWI Ticket Creation";

        protected override bool ShouldBeGenerated => !string.IsNullOrEmpty(ewiTicketCreation);

        public bool GenerateReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath)
        {
            if (!ShouldReportBeGenerated)
            {
                return false;
            }

            try
            {
                var csvPath = Path.Combine(ReportsCustomPath ?? reportPath, FormattedReportName);
                // The sidecar lands in the same folder as the CSV, and its name is keyed by the
                // session timestamp.
                var sidecarPath = Path.Combine(ReportsCustomPath ?? reportPath, "conversion_issues_data." + sessionTimestamp + ".json");

                logger.LogInformation($"{LogId}Generating EWI ticket creation report");

                if (!writerModel.TryEnumerateInventory<ReportIssueItem>(ReportKind.Issues, assessmentModeModel, out var issueItems))
                {
                    logger.LogWarning($"{LogId}No issues found for EWI ticket creation");
                    return false;
                }

                // Peeking the first item lets an empty inventory log a warning and return before
                // any file is written. The enumerator is disposed on that path because Continue
                // never takes ownership of it.
                var issueEnumerator = issueItems.GetEnumerator();
                if (!issueEnumerator.MoveNext())
                {
                    issueEnumerator.Dispose();
                    logger.LogWarning($"{LogId}No issues found for EWI ticket creation");
                    return false;
                }

                if (!writerModel.TryEnumerateInventory<TopLevelCodeUnitReportItem>(ReportKind.TopLevelCodeUnits, assessmentModeModel, out var topLevelCodeUnits))
                {
                    // A missing code-unit inventory is treated as empty rather than as a failure.
                    topLevelCodeUnits = [];
                }

                var aggregator = new ConversionIssueTicketAggregator();
                // The whitespace check matters because ShouldBeGenerated only rejects empty text,
                // so a whitespace-only value still reaches here and gets the default name.
                var customer = string.IsNullOrWhiteSpace(ewiTicketCreation) ? "SnowConvert AI Customer" : ewiTicketCreation;
                // Continue resumes the already-advanced enumerator, so the peeked first issue is
                // still included.
                var pivotData = aggregator.BuildPivot(Continue(issueEnumerator), topLevelCodeUnits, 50, false, customer);

                // The sidecar is written before the CSV, so it survives even if the CSV step
                // throws.
                PivotDataSerializer.Serialize(pivotData, sidecarPath);
                logger.LogInformation($"{LogId}Writing the Conversion Issues Data report.");

                var inputPath = migrationDataService.InputPath;
                var outputPath = migrationDataService.OutputPath;

                // Without both paths, no extractor exists, and every description is built with a
                // null sample.
                CodeSampleExtractor? sampleExtractor = null;
                if (!string.IsNullOrEmpty(inputPath) && !string.IsNullOrEmpty(outputPath))
                {
                    sampleExtractor = new CodeSampleExtractor(inputPath, outputPath);
                }

                var customerDescBuilder = new JiraDescriptionBuilder();
                var sourceLanguage = pivotData.SourceLanguage;

                WriteCsv(csvPath, pivotData, sampleExtractor, customerDescBuilder, sourceLanguage, logger);

                logger.LogInformation($"{LogId}Writing Conversion Issues CSV report: {pivotData.AllUniqueConversionIssues.Count} tickets");

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged with its stack trace and reported as false, not rethrown.
                logger.LogError($"{LogId}Unable to generate EWI ticket creation report: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// Yields Current before calling MoveNext because the caller has already advanced once. The
        /// using block disposes the enumerator when iteration finishes or when the started iterator
        /// is disposed early.
        /// </summary>
        private static IEnumerable<ReportIssueItem> Continue(IEnumerator<ReportIssueItem> enumerator)
        {
            using (enumerator)
            {
                do
                {
                    yield return enumerator.Current;
                }
                while (enumerator.MoveNext());
            }
        }

        public static void WriteCsv(string csvPath, ConversionIssuesPivotData pivotData, CodeSampleExtractor? extractor, JiraDescriptionBuilder descBuilder, string sourceLanguage, ILogger? logger = null)
        {
            // Upper bound passed to the description builder; only the fitted text (Item1) is kept.
            const int maxDescriptionChars = 100_000;
            var customer = (pivotData.Customer ?? string.Empty).Trim();
            // Each of these four values fills its own "Labels" column, matching the repeated
            // header below. The header therefore has 4 + 4 + 1 = 9 columns, the same as every row.
            var customFields = new List<string> { "agentic-pr-ready", "SC-SQL-Support", "sql-code-conversion", sourceLanguage };

            var csvHeaders = new List<string> { "Summary", "Issue Type", "Area", "Customers" };
            csvHeaders.AddRange(Enumerable.Repeat("Labels", customFields.Count));
            csvHeaders.Add("Description");

            // Counts entries per Code so that codes appearing more than once can be told apart in
            // their summaries.
            var codeCount = new Dictionary<string, int>();
            foreach (var issue in pivotData.AllUniqueConversionIssues)
            {
                codeCount.TryGetValue(issue.Code, out var c);
                codeCount[issue.Code] = c + 1;
            }

            // Build all rows up front so they can be sorted by count (descending).
            var rows = new List<(string Summary, int Count, string Description)>();
            foreach (var conversionIssue in pivotData.AllUniqueConversionIssues)
            {
                CodeSample? ewiSample = null;
                if (extractor != null)
                {
                    ewiSample = extractor.ExtractSample(conversionIssue);
                }

                var description = descBuilder.FitDescriptionToLimit(conversionIssue, ewiSample, sourceLanguage, maxDescriptionChars).Item1;
                var multiple = codeCount.GetValueOrDefault(conversionIssue.Code) > 1;
                // A shared code uses the Description instead of the Name. For example, two entries
                // with code X give "X: <description>" rather than two identical "X: <name>"
                // summaries.
                var summaryName = multiple ? conversionIssue.Code + ": " + conversionIssue.Description : conversionIssue.Code + ": " + conversionIssue.Name;
                // Count is zero-padded to five digits, so 42 becomes "[00042]". The whole summary
                // is then cut to the summary limit.
                var summary = FitJiraSummary($"[{sourceLanguage}][{conversionIssue.Count:D5}] {summaryName}");
                rows.Add((summary, conversionIssue.Count, description));
            }

            // Sorts by Count descending; List.Sort is not stable, so rows with equal counts have
            // no guaranteed order.
            rows.Sort((a, b) => b.Count.CompareTo(a.Count));

            // Overwrites any existing file and writes UTF-8 without a byte-order mark.
            using var writer = new StreamWriter(csvPath, false, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            writer.WriteLine(string.Join(",", csvHeaders.Select(EscapeCsvField)));

            foreach (var (summary, count, description) in rows)
            {
                var values = new List<string> { summary, "Bug", "Migrations", customer };
                values.AddRange(customFields);
                values.Add(description);
                writer.WriteLine(string.Join(",", values.Select(EscapeCsvField)));
            }
        }

        private static string FitJiraSummary(string summary)
        {
            // Keeps only the first 255 characters and may cut mid-word; shorter summaries are
            // returned unchanged.
            return summary.Length <= JiraSummaryCharLimit ? summary : summary[..JiraSummaryCharLimit];
        }

        private static string EscapeCsvField(string field)
        {
            // Quotes a field containing a comma, quote, CR or LF and doubles its inner quotes. For
            // example, a"b becomes "a""b", which keeps multi-line descriptions in one CSV field.
            if (field.Contains(',') || field.Contains('"') || field.Contains('\n') || field.Contains('\r'))
            {
                return "\"" + field.Replace("\"", "\"\"") + "\"";
            }

            return field;
        }
    }

    /// <summary>
    /// Aggregated issue data that is serialized as the sidecar. This writer reads only
    /// SourceLanguage, Customer and AllUniqueConversionIssues from it.
    /// </summary>
    public class ConversionIssuesPivotData
    {
        /// <summary>
        /// Appears in summaries and labels unless the aggregator sets a language.
        /// </summary>
        public string SourceLanguage { get; set; } = "Unknown";
        public int TotalConversionIssueInstances { get; set; }
        public int TotalDistinctPairs { get; set; }
        public int TopN { get; set; }
        public bool IncludeAll { get; set; }
        public int SkippedNorvevexInstances { get; set; }
        /// <summary>
        /// A null value is written as an empty Customers field, and any other value is trimmed.
        /// </summary>
        public string? Customer { get; set; }
        public List<ConversionIssueEntry> OverallConversionIssues { get; set; } = new();
        public List<ObjectTypeRanking> ObjectTypeRankings { get; set; } = new();
        public List<ConversionIssueEntry> AllUniqueConversionIssues { get; set; } = new();
    }
}
