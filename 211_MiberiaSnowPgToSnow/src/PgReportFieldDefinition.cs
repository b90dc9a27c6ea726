/*
 * Declares the PostgreSQL-specific fields of the assessment report in two forms: a dictionary from
 * assessment keys to placeholder tags for the document report, and a list of keys for the CSV
 * report. Each category gets a block of keys named by category plus metric, and every key carries
 * a default value. In the document map the default is '-' except for the three type counts, and in
 * the CSV list it is '0' throughout. Both overloads only add entries to the collection they are
 * given and return nothing, so the base class decides when they run and what happens to the filled
 * collections.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// The export uses the concrete type as its contract, so an importer must ask for
    /// PgReportFieldDefinition itself, not the base type.
    /// </summary>
    [Export(typeof(PgReportFieldDefinition))]
    public class PgReportFieldDefinition : ReportFieldDefinition
    {
        /// <summary>
        /// MEF builds the instance through this constructor and supplies the conversion rate mode
        /// selector, which is passed straight to the base class.
        /// </summary>
        [ImportingConstructor]
        public PgReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector)
        {
        }

        /// <summary>
        /// IDictionary.Add throws when an equal key is already present, so none of these keys may
        /// match one already in the dictionary when this runs; equality is whatever AssessmentKey
        /// defines.
        /// </summary>
        protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // Tags follow one scheme per category: a two-letter prefix plus a slot number, where
            // 01 is the object conversion rate, 02 the conversion rate, 03 total lines of code, 04
            // total occurrences and 05 total parsing errors; for example
            // MaterializedViewTotalLinesOfCode maps to @Ma03.
            docxFields.Add(new AssessmentKey($"AggregateObjectConversionRate", "-"), "@Ag01");
            // The metric part of this key comes from the inherited ConversionRate member, so the
            // key name for slot 02 follows that value while the tag stays @Ag02.
            docxFields.Add(new AssessmentKey($"Aggregate{ConversionRate}", "-"), "@Ag02");
            docxFields.Add(new AssessmentKey($"AggregateTotalLinesOfCode", "-"), "@Ag03");
            docxFields.Add(new AssessmentKey($"AggregateTotalOccurrences", "-"), "@Ag04");
            docxFields.Add(new AssessmentKey($"AggregateTotalParsingErrors", "-"), "@Ag05");

            docxFields.Add(new AssessmentKey($"MaterializedViewObjectConversionRate", "-"), "@Ma01");
            docxFields.Add(new AssessmentKey($"MaterializedView{ConversionRate}", "-"), "@Ma02");
            docxFields.Add(new AssessmentKey($"MaterializedViewTotalLinesOfCode", "-"), "@Ma03");
            docxFields.Add(new AssessmentKey($"MaterializedViewTotalOccurrences", "-"), "@Ma04");
            docxFields.Add(new AssessmentKey($"MaterializedViewTotalParsingErrors", "-"), "@Ma05");

            // Indexes get only slots 03 to 05; no conversion rate tags are defined for them here.
            docxFields.Add(new AssessmentKey($"SqlIndexTotalLinesOfCode", "-"), "@In03");
            docxFields.Add(new AssessmentKey($"SqlIndexTotalOccurrences", "-"), "@In04");
            docxFields.Add(new AssessmentKey($"SqlIndexTotalParsingErrors", "-"), "@In05");

            docxFields.Add(new AssessmentKey($"SqlGrantObjectConversionRate", "-"), "@Gr01");
            // Grant and Revoke use the fixed name LoCConversionRate for slot 02 instead of the
            // inherited ConversionRate value.
            docxFields.Add(new AssessmentKey($"SqlGrantLoCConversionRate", "-"), "@Gr02");
            docxFields.Add(new AssessmentKey($"SqlGrantTotalLinesOfCode", "-"), "@Gr03");
            docxFields.Add(new AssessmentKey($"SqlGrantTotalOccurrences", "-"), "@Gr04");
            docxFields.Add(new AssessmentKey($"SqlGrantTotalParsingErrors", "-"), "@Gr05");

            docxFields.Add(new AssessmentKey($"SqlRevokeObjectConversionRate", "-"), "@Re01");
            docxFields.Add(new AssessmentKey($"SqlRevokeLoCConversionRate", "-"), "@Re02");
            docxFields.Add(new AssessmentKey($"SqlRevokeTotalLinesOfCode", "-"), "@Re03");
            docxFields.Add(new AssessmentKey($"SqlRevokeTotalOccurrences", "-"), "@Re04");
            docxFields.Add(new AssessmentKey($"SqlRevokeTotalParsingErrors", "-"), "@Re05");

            // Sequences and types follow the same five-slot layout as aggregates and materialized
            // views.
            docxFields.Add(new AssessmentKey($"SequenceObjectConversionRate", "-"), "@Se01");
            docxFields.Add(new AssessmentKey($"Sequence{ConversionRate}", "-"), "@Se02");
            docxFields.Add(new AssessmentKey($"SequenceTotalLinesOfCode", "-"), "@Se03");
            docxFields.Add(new AssessmentKey($"SequenceTotalOccurrences", "-"), "@Se04");
            docxFields.Add(new AssessmentKey($"SequenceTotalParsingErrors", "-"), "@Se05");

            docxFields.Add(new AssessmentKey($"SqlTypeObjectConversionRate", "-"), "@Ty01");
            docxFields.Add(new AssessmentKey($"SqlType{ConversionRate}", "-"), "@Ty02");
            docxFields.Add(new AssessmentKey($"SqlTypeTotalLinesOfCode", "-"), "@Ty03");
            docxFields.Add(new AssessmentKey($"SqlTypeTotalOccurrences", "-"), "@Ty04");
            docxFields.Add(new AssessmentKey($"SqlTypeTotalParsingErrors", "-"), "@Ty05");

            // These three counts default to 0 rather than '-' and use longer tags outside the
            // two-letter slot scheme.
            docxFields.Add(new AssessmentKey($"TypeAliasCount", "0"), "@PCATypAl");
            docxFields.Add(new AssessmentKey($"TypeObjectCount", "0"), "@PCATypOb");
            docxFields.Add(new AssessmentKey($"TypeArrayCount", "0"), "@PCATypAr");

        }

        /// <summary>
        /// The CSV list holds keys without tags; every default is '0', and the list keeps the order
        /// in which keys are added.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // Categories with a full block get ten metrics. Besides the five in the document map,
            // they add character and line-of-code rates, fully converted occurrences, conversion
            // errors, warnings and total characters. The rates are spelled out here instead of
            // taken from the inherited ConversionRate member.
            csvFields.Add(new AssessmentKey($"AggregateObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"AggregateCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"AggregateLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"AggregateFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"AggregateTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"AggregateTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey($"AggregateTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey($"AggregateTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey($"AggregateTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey($"AggregateTotalLinesOfCode", "0"));

            csvFields.Add(new AssessmentKey($"MaterializedViewObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey($"MaterializedViewTotalLinesOfCode", "0"));

            // Grant and Revoke keep the same five keys as in the document map, not the ten-metric
            // block.
            csvFields.Add(new AssessmentKey($"SqlGrantObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlGrantLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlGrantTotalLinesOfCode", "0"));
            csvFields.Add(new AssessmentKey($"SqlGrantTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"SqlGrantTotalParsingErrors", "0"));

            csvFields.Add(new AssessmentKey($"SqlRevokeObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlRevokeLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlRevokeTotalLinesOfCode", "0"));
            csvFields.Add(new AssessmentKey($"SqlRevokeTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"SqlRevokeTotalParsingErrors", "0"));


            csvFields.Add(new AssessmentKey($"SequenceObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SequenceCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SequenceLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SequenceFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"SequenceTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"SequenceTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey($"SequenceTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey($"SequenceTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey($"SequenceTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey($"SequenceTotalLinesOfCode", "0"));

            csvFields.Add(new AssessmentKey($"SqlTypeObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey($"SqlTypeTotalLinesOfCode", "0"));

            // External tables appear only in the CSV list, while indexes and the three type counts
            // appear only in the document map.
            csvFields.Add(new AssessmentKey($"ExternalTableObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey($"ExternalTableTotalLinesOfCode", "0"));

            // Counters of function shapes and lines of code by function kind; these keys stand
            // alone rather than following the category plus metric naming.
            csvFields.Add(new AssessmentKey($"MultiStatementUDTFCount", "0"));
            csvFields.Add(new AssessmentKey($"SingleStatementUDTFCount", "0"));
            csvFields.Add(new AssessmentKey($"MultistatementFunctionCount", "0"));
            csvFields.Add(new AssessmentKey($"SingleStatementFunctionCount", "0"));
            csvFields.Add(new AssessmentKey($"ScalarFunctionLoc", "0"));
            csvFields.Add(new AssessmentKey($"TableValuedFunctionsLOC", "0"));
            csvFields.Add(new AssessmentKey($"FunctionReturnsVoidCount", "0"));
            csvFields.Add(new AssessmentKey($"FunctionReturnsVoidLoc", "0"));
            csvFields.Add(new AssessmentKey($"CC_UNSUPPORTED_EXPR_UDF_COUNT", "0"));
            csvFields.Add(new AssessmentKey($"CC_UNSUPPORTED_EXPR_NONDET_COUNT", "0"));

            // Hybrid table counters: evaluated, selected and skipped totals, the skipped total
            // broken down by reason, plus counts of generated secondary indexes and of tables that
            // received them.
            csvFields.Add(new AssessmentKey($"HybridTablesEvaluated", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSelected", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkipped", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedMissingPrimaryKey", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedUnsupportedIndexedDataType", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedModeDisabled", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedExcludedByPattern", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedNoMatchingCriterion", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedAnalyticalNamePattern", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedSizeLimitExceeded", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesSkippedOther", "0"));
            csvFields.Add(new AssessmentKey($"HybridSecondaryIndexesGenerated", "0"));
            csvFields.Add(new AssessmentKey($"HybridTablesWithSecondaryIndexesGenerated", "0"));
        }
    }
}
