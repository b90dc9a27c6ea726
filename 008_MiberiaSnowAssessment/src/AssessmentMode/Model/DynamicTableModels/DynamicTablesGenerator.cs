/*
 * Fills the JSON report with the assessment's dynamic tables, each stored as a JArray of row
 * objects under its own key. FillDynamicTables calls six fillers in a fixed order, and each one
 * passes rows from a single source into FillDynamicTable, which converts them and appends the
 * array. The sources are issues from the EWI processor, unassessed files from the scope validation
 * summary together with untraceable ASTs, code unit summaries, and grant and trigger counts read
 * through the writer model. JObject.Add throws when a key already exists, so each key can be
 * filled only once per report. Derived classes can override the overall fill and the unassessed
 * scope rows, and can reuse the summary readers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Dynamic;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using CsvHelper.TypeConversion;
using DocumentFormat.OpenXml.Wordprocessing;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Issues;
using Newtonsoft.Json.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels
{
    /// <summary>
    /// Generates all the dynamic tables for an assessment
    /// </summary>
    [Export(typeof(IDynamicTablesGenerator))]
    public class DynamicTablesGenerator : IDynamicTablesGenerator
    {

        private readonly string languageSlug;
        private readonly IEwiProcessor ewiProcessor;
        private readonly IEwiFormatter ewiFormatter;
        private readonly IAssessmentWriterModel assessmentWriterModel;
        private readonly IScopeValidationSummary scopeValidationSummary;
        private readonly IAssessmentOverallCodeUnitSummaryCalculator overallCodeUnitSummaryCalculator;
        private readonly IUntraceableAstCalculator untraceableAstCalculator;

        [ImportingConstructor]
        public DynamicTablesGenerator(
            IAssessmentConfigurationProvider configurationProvider,
            IAssessmentOverallCodeUnitSummaryCalculator overallCodeUnitSummaryCalculator,
            IEwiProcessor ewiProcessor,
            IEwiFormatter ewiFormatter,
            IAssessmentWriterModel assessmentWriterModel,
            IUntraceableAstCalculator untraceableAstCalculator,
            IScopeValidationSummary scopeValidationSummary
            )
        {
            // The language slug is read from the configuration once, when the generator is built.
            this.languageSlug = configurationProvider.Configuration.LanguageSlug;
            this.overallCodeUnitSummaryCalculator = overallCodeUnitSummaryCalculator;
            this.ewiProcessor = ewiProcessor;
            this.ewiFormatter = ewiFormatter;
            this.assessmentWriterModel = assessmentWriterModel;
            this.scopeValidationSummary = scopeValidationSummary;
            this.untraceableAstCalculator = untraceableAstCalculator;
        }

        /// <summary>
        /// The order of these calls sets the order of the table keys in the JSON, and calling this
        /// twice on the same report throws on the first key that repeats.
        /// </summary>
        public virtual void FillDynamicTables(ref JObject jsonReport, IAssessmentSummary assessmentSummary)
        {
            FillIssuesBreakdown(ref jsonReport);
            FillUnassessedScopeFiles(ref jsonReport);
            FillFunctionalDifferenceMessages(ref jsonReport);
            FillPerformanceReviews(ref jsonReport);
            FillTopLevelCodeUnits(ref jsonReport);
            FillUnassessedScopeCodeUnitsDetails(ref jsonReport, assessmentSummary);
        }

        /// <summary>
        /// Builds one Grant row and one Trigger row, each labelled with its enum member name. A
        /// count that can't be read shows as -1.
        /// </summary>
        protected virtual IEnumerable<UnassessedScopeRow> GetUnassessedScopeCodeUnitsDetails(IAssessmentSummary assessmentSummary)
        {
            return new List<UnassessedScopeRow>
            {
                new UnassessedScopeRow(
                    nameof(UnassessedScopeDetailType.Grant),
                    GetSummaryIntValue("GrantStatements", assessmentSummary),
                    GetSummaryIntValue("GrantStatementLinesOfCode", assessmentSummary)
                ),
                new UnassessedScopeRow(
                    nameof(UnassessedScopeDetailType.Trigger),
                    GetSummaryIntValue("Triggers", assessmentSummary),
                    GetSummaryIntValue("TriggerLinesOfCode", assessmentSummary)
                )
            };
        }

        /// <summary>
        /// Returns the parsed integer, or -1 when the text from the writer model does not parse.
        /// For example, "12" gives 12, while "12.5" or null gives -1, so a stored -1 cannot be told
        /// apart from a failed read.
        /// </summary>
        protected int GetSummaryIntValue(string key, IAssessmentSummary assessmentSummary)
        {
            return int.TryParse(assessmentWriterModel.Get(new AssessmentKey(key, "0"), assessmentSummary), out var value)
                ? value
                : -1;
        }
        /// <summary>
        /// double.TryParse without a culture uses the current culture, so whether "1.5" parses as
        /// one and a half depends on the machine; text that does not parse gives -1.
        /// </summary>
        protected double GetSummaryDoubleValue(string key, IAssessmentSummary assessmentSummary)
        {
            return double.TryParse(assessmentWriterModel.Get(new AssessmentKey(key, "0"), assessmentSummary), out var value)
                ? value
                : -1;
        }

        /// <summary>
        /// Serialises the issue's public properties and adds a "uri" property from
        /// DocumentationUrl, so each issue row carries its documentation link under that key.
        /// </summary>
        private JObject TransformIssueToJObject(CustomIssueItem issue)
        {
            var jObject = JObject.FromObject(issue);
            jObject.Add("uri", issue.DocumentationUrl);
            return jObject;
        }
        /// <summary>
        /// Parsing issues and the remaining issues, with out-of-scope ones excluded, go into two
        /// separate tables.
        /// </summary>
        private void FillIssuesBreakdown(ref JObject jsonReport)
        {
            FillDynamicTable<CustomIssueItem>(
                ref jsonReport,
                "parsingIssuesDetails",
                ewiProcessor.GetIssuesOfType(IssueType.Parsing),
                TransformIssueToJObject);

            FillDynamicTable<CustomIssueItem>(
                ref jsonReport,
                "otherIssues",
                ewiProcessor.GetOtherIssuesWithoutOutOfScopeIssues(),
                TransformIssueToJObject);
        }

        private void FillUnassessedScopeFiles(ref JObject jsonReport)
        {
            // Rows from the scope validator come first and untraceable ASTs follow. The Select is
            // lazy, so the AST rows are only built when FillDynamicTable enumerates them.
            var validatorUnassessedScopeFiles = new List<UnassessedScopeFileRow>(scopeValidationSummary.UnassessedScopeFiles);

            var calculatorUnassessedScopeFiles = untraceableAstCalculator
                .UntraceableAsts
                .Select(untraceableAst =>
                    new UnassessedScopeFileRow(
                        untraceableAst.RelativePath,
                        untraceableAst.FileSize,
                        untraceableAst.Reason
                    ));

            FillDynamicTable(
                ref jsonReport,
                "unassessedScopeFiles",
                validatorUnassessedScopeFiles.Concat(calculatorUnassessedScopeFiles)
            );
        }

        private void FillFunctionalDifferenceMessages(ref JObject jsonReport)
        {
            FillDynamicTable(
                ref jsonReport,
                "functionalDifferenceMessagesDetails",
                this.ewiProcessor.GetIssuesOfType(IssueType.FunctionalDifference),
                TransformIssueToJObject);
        }

        private void FillPerformanceReviews(ref JObject jsonReport)
        {
            FillDynamicTable(
                ref jsonReport,
                "performanceReviewsDetails",
                this.ewiProcessor.GetIssuesOfType(IssueType.PerformanceReview),
                TransformIssueToJObject);
        }

        private void FillTopLevelCodeUnits(ref JObject jsonReport)
        {
            FillDynamicTable(
                ref jsonReport,
                "topLevelCodeUnits",
                this.overallCodeUnitSummaryCalculator.CodeUnitSummaries
            );
        }

        private void FillUnassessedScopeCodeUnitsDetails(ref JObject jsonReport, IAssessmentSummary summary)
        {
            FillDynamicTable(
                ref jsonReport,
                "unassessedScopeCodeUnitsDetails",
                GetUnassessedScopeCodeUnitsDetails(summary)
            );
        }

        /// <summary>
        /// Without a transformer, each row is serialised whole. Null rows are skipped, and an empty
        /// sequence still adds its key with an empty array.
        /// </summary>
        protected void FillDynamicTable<T>(ref JObject jsonReport, string tableKey, IEnumerable<T> rows, Func<T, JObject> jsonTransformer = null)
        {
            jsonTransformer ??= row => JObject.FromObject(row);
            var jsonRows = new JArray();

            foreach (var row in rows)
            {
                if (row != null)
                {
                    jsonRows.Add(jsonTransformer(row));
                }
            }

            jsonReport.Add(tableKey, jsonRows);
        }
    }
}
