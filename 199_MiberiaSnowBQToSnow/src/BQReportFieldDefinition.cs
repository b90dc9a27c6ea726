/*
 * Declares the assessment-report fields for this conversion. One method registers keys mapped to
 * tags in a .docx template, and the other lists keys for CSV output. Both override base-class
 * hooks that take a collection to fill, so the base decides when they run and what is done with
 * the entries. Every docx key carries "-" as its second argument, and every CSV key carries "0".
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export(typeof(BQReportFieldDefinition))]
    public class BQReportFieldDefinition : ReportFieldDefinition
    {
        /// <summary>
        /// Built by MEF composition, which supplies the conversion-rate mode selector that is
        /// handed straight to the base class.
        /// </summary>
        [ImportingConstructor]
        public BQReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector) { }

        protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // Schema group: the object rate, the ConversionRate-suffixed key, lines of code,
            // occurrences and parsing errors map to tags @Sc01 to @Sc05, in that order.
            docxFields.Add(new AssessmentKey("SqlSchemaObjectConversionRate", "-"), "@Sc01");
            // The key text is built from the inherited ConversionRate member, so its final form
            // depends on the base class; with a value V, the key reads SqlSchemaV.
            docxFields.Add(new AssessmentKey("SqlSchema" + ConversionRate, "-"), "@Sc02");
            docxFields.Add(new AssessmentKey("SqlSchemaTotalLinesOfCode", "-"), "@Sc03");
            docxFields.Add(new AssessmentKey("SqlSchemaTotalOccurrences", "-"), "@Sc04");
            docxFields.Add(new AssessmentKey("SqlSchemaTotalParsingErrors", "-"), "@Sc05");

            // Materialized views repeat the schema pattern with tags @Ma01 to @Ma05, again using
            // the inherited ConversionRate suffix for the second key.
            docxFields.Add(new AssessmentKey("SqlMaterializedViewObjectConversionRate", "-"), "@Ma01");
            docxFields.Add(new AssessmentKey("SqlMaterializedView" + ConversionRate, "-"), "@Ma02");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewTotalLinesOfCode", "-"), "@Ma03");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewTotalOccurrences", "-"), "@Ma04");
            docxFields.Add(new AssessmentKey("SqlMaterializedViewTotalParsingErrors", "-"), "@Ma05");

            // Each function kind gets a count key and a lines-of-code key. The table-function
            // count is keyed SqlTableValueFunction, while its LoC key is SqlTableFunctionLoC, and
            // the scalar count uses a TotalOccurrences suffix instead of a bare name.
            docxFields.Add(new AssessmentKey("SqlRemoteFunction", "-"), "@FuRemote01");
            docxFields.Add(new AssessmentKey("SqlRemoteFunctionLoC", "-"), "@FuRemote02");
            docxFields.Add(new AssessmentKey("SqlJavaScriptFunction", "-"), "@FuJs01");
            docxFields.Add(new AssessmentKey("SqlJavaScriptFunctionLoC", "-"), "@FuJs02");
            docxFields.Add(new AssessmentKey("SqlTableValueFunction", "-"), "@FuTableFunctions01");
            docxFields.Add(new AssessmentKey("SqlTableFunctionLoC", "-"), "@FuTableFunctions02");
            docxFields.Add(new AssessmentKey("SqlScalarFunctionTotalOccurrences", "-"), "@FuScalar01");
            docxFields.Add(new AssessmentKey("SqlScalarFunctionLoC", "-"), "@FuScalar02");

            // For ALTER statements, table, view, materialized view and schema each get an
            // occurrences key and a LoC key, followed by the unqualified SqlAlter pair.
            docxFields.Add(new AssessmentKey("SqlAlterTableTotalOccurrences", "-"), "@AlTable01");
            docxFields.Add(new AssessmentKey("SqlAlterTableLoC", "-"), "@AlTable02");
            docxFields.Add(new AssessmentKey("SqlAlterViewTotalOccurrences", "-"), "@AlView01");
            docxFields.Add(new AssessmentKey("SqlAlterViewLoC", "-"), "@AlView02");
            docxFields.Add(new AssessmentKey("BQAlterMaterializedViewTotalOccurrences", "-"), "@AlMateView01");
            docxFields.Add(new AssessmentKey("BQAlterMaterializedViewLoC", "-"), "@AlMateView02");
            docxFields.Add(new AssessmentKey("BQAlterSchemaTotalOccurrences", "-"), "@AlSchema01");
            docxFields.Add(new AssessmentKey("BQAlterSchemaLoC", "-"), "@AlSchema02");
            docxFields.Add(new AssessmentKey("SqlAlterTotalOccurrences", "-"), "@Alter01");
            docxFields.Add(new AssessmentKey("SqlAlterLoC", "-"), "@Alter02");

        }

        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // Entries go into a List, which keeps insertion order and allows repeats, so the order
            // written here is the order any reader of the list sees. Materialized views get ten
            // keys: three conversion rates, fully converted count, occurrences, parsing errors,
            // conversion errors, warnings, characters and lines of code.
            csvFields.Add(new AssessmentKey("MaterializedViewObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey("MaterializedViewTotalLinesOfCode", "0"));

            // External tables use the same ten suffixes in the same order.
            csvFields.Add(new AssessmentKey("ExternalTableObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalLinesOfCode", "0"));

            // The function and ALTER keys use the same names as the docx keys above, character for
            // character.
            csvFields.Add(new AssessmentKey("SqlRemoteFunction", "0"));
            csvFields.Add(new AssessmentKey("SqlRemoteFunctionLoC", "0"));
            csvFields.Add(new AssessmentKey("SqlJavaScriptFunction", "0"));
            csvFields.Add(new AssessmentKey("SqlJavaScriptFunctionLoC", "0"));
            csvFields.Add(new AssessmentKey("SqlTableValueFunction", "0"));
            csvFields.Add(new AssessmentKey("SqlTableFunctionLoC", "0"));
            csvFields.Add(new AssessmentKey("SqlScalarFunctionTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("SqlScalarFunctionLoC", "0"));
            csvFields.Add(new AssessmentKey("SqlAlterTableTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("SqlAlterTableLoC", "0"));
            csvFields.Add(new AssessmentKey("SqlAlterViewTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("SqlAlterViewLoC", "0"));
            csvFields.Add(new AssessmentKey("BQAlterMaterializedViewTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("BQAlterMaterializedViewLoC", "0"));
            csvFields.Add(new AssessmentKey("BQAlterSchemaTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("BQAlterSchemaLoC", "0"));
            csvFields.Add(new AssessmentKey("SqlAlterTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("SqlAlterLoC", "0"));

            // The schema group here has six keys. It adds the character and LoC conversion rates,
            // but unlike materialized views it has no fully converted, conversion error, warning
            // or character counts.
            csvFields.Add(new AssessmentKey("SqlSchemaObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey("SqlSchemaCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey("SqlSchemaLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey("SqlSchemaTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("SqlSchemaTotalLinesOfCode", "0"));
            csvFields.Add(new AssessmentKey("SqlSchemaTotalParsingErrors", "0"));
        }
    }
}
