/*
 * Declares the report fields Hive adds to the base definition: docx placeholders for analyze-table
 * metrics, and a CSV field list for analyze-table, external-table, materialized-view and
 * hybrid-table metrics. Each key is built with nameof on a statically imported ReportFieldKey
 * member, so the key text equals the member name; for example,
 * nameof(AnalyzeTableTotalLinesOfCode) gives "AnalyzeTableTotalLinesOfCode". Because nameof
 * follows renames, renaming a member changes the key text everywhere it is used.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using static Miberia.Snow.HvToSnow.ReportFieldKey;

namespace Miberia.Snow.HvToSnow
{
    [Export(typeof(HvReportFieldDefinition))]
    public class HvReportFieldDefinition : ReportFieldDefinition
    {
        /// <summary>
        /// The selector is only forwarded to the base class; this class keeps no reference to it.
        /// </summary>
        [ImportingConstructor]
        public HvReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) :
            base(conversionRateModeSelector)
        {
        }

        /// <summary>
        /// Evaluates to the text "LoCConversionRate", which the base class receives as the
        /// conversion-rate field name.
        /// </summary>
        protected override string ConversionRate => nameof(LoCConversionRate);

        protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // contains Analyze table object, loc, total occurrences and errors conversion
            docxFields.Add(new AssessmentKey(nameof(AnalyzeTableObjectConversionRate), "-"), "@At01");// AnalyzeTableObjectConversionRate
            docxFields.Add(new AssessmentKey(nameof(AnalyzeTableLoCConversionRate), "-"), "@At02");// AnalyzeTableLoCConversionRate
            docxFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalLinesOfCode), "-"), "@At03");// AnalyzeTableTotalLinesOfCode
            docxFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalOccurrences), "-"), "@At04");// AnalyzeTableTotalOccurrences
            docxFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalParsingErrors), "-"), "@At05");// AnalyzeTableTotalParsingErrors
        }

        /// <summary>
        /// List.Add keeps insertion order, so this sequence sets the order of the CSV fields. There
        /// are three blocks of ten per object type, then thirteen hybrid-table counters, for 43
        /// fields in all.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableObjectConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableLoCConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalOccurrences)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableFullyConvertedOccurrences)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalLinesOfCode)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalCharacters)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalParsingErrors)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalConversionErrors)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableTotalWarnings)));
            csvFields.Add(new AssessmentKey(nameof(AnalyzeTableCharacterConversionRate)));

            // External tables use the same ten metrics as analyze tables but in a different order;
            // for example, fully converted occurrences come before total occurrences here, while
            // the analyze-table block lists total occurrences first.
            csvFields.Add(new AssessmentKey(nameof(ExternalTableObjectConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableCharacterConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableLoCConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableFullyConvertedOccurrences)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableTotalOccurrences)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableTotalParsingErrors)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableTotalConversionErrors)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableTotalWarnings)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableTotalCharacters)));
            csvFields.Add(new AssessmentKey(nameof(ExternalTableTotalLinesOfCode)));

            // Materialized views follow the same ten-metric order as the external-table block
            // above.
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewObjectConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewCharacterConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewLoCConversionRate)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewFullyConvertedOccurrences)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewTotalOccurrences)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewTotalParsingErrors)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewTotalConversionErrors)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewTotalWarnings)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewTotalCharacters)));
            csvFields.Add(new AssessmentKey(nameof(MaterializedViewTotalLinesOfCode)));

            // Hybrid-table counters: evaluated, selected and skipped, then eight skip reasons,
            // then two secondary-index counts. Nothing here links them arithmetically.
            csvFields.Add(new AssessmentKey(nameof(HybridTablesEvaluated)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSelected)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkipped)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedMissingPrimaryKey)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedUnsupportedIndexedDataType)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedModeDisabled)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedExcludedByPattern)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedNoMatchingCriterion)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedAnalyticalNamePattern)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedSizeLimitExceeded)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesSkippedOther)));
            csvFields.Add(new AssessmentKey(nameof(HybridSecondaryIndexesGenerated)));
            csvFields.Add(new AssessmentKey(nameof(HybridTablesWithSecondaryIndexesGenerated)));
        }
    }
}
