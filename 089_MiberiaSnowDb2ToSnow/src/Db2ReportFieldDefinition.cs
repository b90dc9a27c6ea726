/*
 * Supplies DB2-specific report fields through two InitializeFields overrides. One maps assessment
 * keys to placeholders in the Word template, and the other appends keys to the CSV field list.
 * Each key pairs a name with a second string, which is "-" or "0" here. The conversion rate mode
 * selector goes straight to the base class.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Db2ToSnow
{
    [Export(typeof(Db2ReportFieldDefinition))]
    public class Db2ReportFieldDefinition : ReportFieldDefinition
    {
		[ImportingConstructor]
		public Db2ReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector):base(conversionRateModeSelector)
		{
		}

		/// <summary>
		/// Under the IDictionary contract, Add throws ArgumentException when an equal key is
		/// already present, so these names must not collide with keys already in the dictionary.
		/// </summary>
		protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // Placeholders share a prefix and a number per metric: @Ts03, @Ts04 and @Ts05 hold
            // tablespace lines of code, occurrences and parsing errors. The index rows below reuse
            // the numbers with @In.
            docxFields.Add(new AssessmentKey("SqlTablespaceTotalLinesOfCode", "-"), "@Ts03");
            docxFields.Add(new AssessmentKey("SqlTablespaceTotalOccurrences", "-"), "@Ts04");
            docxFields.Add(new AssessmentKey("SqlTablespaceTotalParsingErrors", "-"), "@Ts05");

            docxFields.Add(new AssessmentKey("SqlIndexTotalLinesOfCode", "-"), "@In03");
            docxFields.Add(new AssessmentKey("SqlIndexTotalOccurrences", "-"), "@In04");
            docxFields.Add(new AssessmentKey("SqlIndexTotalParsingErrors", "-"), "@In05");

            // Unlike the tablespace and index keys, these type counts carry "0" rather than "-" as
            // their second value.
            docxFields.Add(new AssessmentKey("TypeAliasCount", "0"), "@PCATypAl");
            docxFields.Add(new AssessmentKey("TypeObjectCount", "0"), "@PCATypOb");
            docxFields.Add(new AssessmentKey("TypeArrayCount", "0"), "@PCATypAr");
        }

        /// <summary>
        /// CSV fields have no placeholder, and they land in the list in the order they are added.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // Materialized views and external tables each get the same ten metrics, in the same
            // order. These are three conversion rates, fully converted and total occurrences,
            // parsing and conversion errors, warnings, characters and lines of code.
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

            // These three counters track functions turned into procedures, into Snow scripts or
            // into SQL functions.
            csvFields.Add(new AssessmentKey("FunctionsTransformedToProcedures", "0"));
            csvFields.Add(new AssessmentKey("FunctionsTransformedToSnowScript", "0"));
            csvFields.Add(new AssessmentKey("FunctionsTransformedToSQLFunctions", "0"));

            // Both of these keys are all upper-case, unlike the other CSV keys.
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_UDF_COUNT", "0"));
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_NONDET_COUNT", "0"));
        }
    }
}
