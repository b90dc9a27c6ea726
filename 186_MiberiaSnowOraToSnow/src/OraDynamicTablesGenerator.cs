/*
 * Fills Oracle dynamic tables in the JSON report. After the base tables, it adds a table of Java
 * and C functions and procedures left out of scope, and a table of procedure and function figures
 * inside package bodies. It also supplies its own rows for unassessed-scope code units. Every
 * value is read by key from the assessment summary through base helpers, and the conversion-rate
 * key suffix is taken from the selector at call time.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Issues;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Oracle", typeof(IDynamicTablesGenerator))]
    public class OraDynamicTablesGenerator : DynamicTablesGenerator
    {
        /// <summary>
        /// Chooses which conversion-rate summary key suffix is used in the package body table.
        /// </summary>
        private readonly IConversionRateModeSelector conversionRateModeSelector;

        [ImportingConstructor]
        public OraDynamicTablesGenerator(
            IAssessmentConfigurationProvider configurationProvider,
            IAssessmentOverallCodeUnitSummaryCalculator overallCodeUnitSummaryCalculator,
            IEwiProcessor ewiProcessor,
            IEwiFormatter ewiFormatter,
            IConversionRateModeSelector conversionRateModeSelector,
            IAssessmentWriterModel assessmentWriterModel,
            IUntraceableAstCalculator untraceableAstCalculator,
            IScopeValidationSummary scopeValidationSummary)
            : base(configurationProvider, overallCodeUnitSummaryCalculator, ewiProcessor, ewiFormatter, assessmentWriterModel, untraceableAstCalculator, scopeValidationSummary)
        {
            this.conversionRateModeSelector = conversionRateModeSelector;
        }

        /// <summary>
        /// Evaluated on each access rather than stored at construction.
        /// </summary>
        private string ConversionRate => conversionRateModeSelector.ConversionRateKey;

        /// <summary>
        /// The base tables are filled first, then the two Oracle tables. Each helper takes the
        /// report by ref, so it may replace the JObject, and later steps work on that result.
        /// </summary>
        public override void FillDynamicTables(ref JObject jsonReport, IAssessmentSummary assessmentSummary)
        {
            base.FillDynamicTables(ref jsonReport, assessmentSummary);
            FillUnassessedScopeUnsupportedLanguageObjects(ref jsonReport, assessmentSummary);
            FillPackageBodies(ref jsonReport, assessmentSummary);
        }

        /// <summary>
        /// Three fixed rows (Grant, Trigger and Database Link Definition), each pairing an object
        /// count key with a lines-of-code key in the summary.
        /// </summary>
        protected override IEnumerable<UnassessedScopeRow> GetUnassessedScopeCodeUnitsDetails(IAssessmentSummary assessmentSummary)
        {
            return new UnassessedScopeRow[]{
                new ("Grant", GetSummaryIntValue("GrantStatements", assessmentSummary),
                    GetSummaryIntValue("GrantStatementLinesOfCode", assessmentSummary)),
                new ("Trigger", GetSummaryIntValue("Triggers", assessmentSummary),
                    GetSummaryIntValue("TriggerLinesOfCode", assessmentSummary)),
                new ("Database Link Definition", GetSummaryIntValue("DatabaseLinks", assessmentSummary),
                    GetSummaryIntValue("DatabaseLinkLinesOfCode", assessmentSummary))
            };
        }

        private void FillUnassessedScopeUnsupportedLanguageObjects(ref JObject jsonReport, IAssessmentSummary summary)
        {
            // "unassessedScopeUnsupportedLanguageObjects" names the table in the JSON report that
            // receives these rows.
            FillDynamicTable(ref jsonReport, "unassessedScopeUnsupportedLanguageObjects", GetUnsupportedLanguageObjects(summary));
        }

        private IEnumerable<UnsupportedLanguageObjectRow> GetUnsupportedLanguageObjects(IAssessmentSummary summary)
        {
            // Four rows in fixed order: Java functions, Java procedures, C functions, C
            // procedures. Each row gives the object kind, count, lines of code and language.
            return new UnsupportedLanguageObjectRow[]{
                new UnsupportedLanguageObjectRow("Function", GetSummaryIntValue("UnScopeJavaFunctionsObjects", summary),
                    GetSummaryIntValue("UnScopeJavaFunctionsLoC", summary), "Java"),
                new UnsupportedLanguageObjectRow("Procedure", GetSummaryIntValue("UnScopeJavaProceduresObjects", summary),
                    GetSummaryIntValue("UnScopeJavaProceduresLoC", summary), "Java"),
                new UnsupportedLanguageObjectRow("Function", GetSummaryIntValue("UnScopeCFunctionsObjects", summary),
                    GetSummaryIntValue("UnScopeCFunctionsLoC", summary), "C"),
                new UnsupportedLanguageObjectRow("Procedure", GetSummaryIntValue("UnScopeCProceduresObjects", summary),
                    GetSummaryIntValue("UnScopeCProceduresLoC", summary), "C")
            };
        }

        private void FillPackageBodies(ref JObject jsonReport, IAssessmentSummary summary)
        {
            FillDynamicTable(ref jsonReport, "packageBodies", GetPackageBodies(summary));
        }

        private IEnumerable<PackageBodyRow> GetPackageBodies(IAssessmentSummary summary)
        {
            // Two rows, Procedures and Functions, each with the object conversion rate, the rate
            // picked by the selector, lines of code, occurrences and parsing errors; if
            // ConversionRateKey returned "CodeConversionRate", the second value would be read from
            // "SqlProcedureInsidePackageCodeConversionRate".
            return new PackageBodyRow[]{
                new("Procedures",
                    GetSummaryDoubleValue("SqlProcedureInsidePackageObjectConversionRate", summary),
                    GetSummaryDoubleValue($"SqlProcedureInsidePackage{ConversionRate}", summary),
                    GetSummaryIntValue("SqlProcedureInsidePackageTotalLinesOfCode", summary),
                    GetSummaryIntValue("SqlProcedureInsidePackageTotalOccurrences", summary),
                    GetSummaryIntValue("SqlProcedureInsidePackageTotalParsingErrors", summary)),
                new("Functions",
                    GetSummaryDoubleValue("SqlFunctionInsidePackageObjectConversionRate", summary),
                    GetSummaryDoubleValue($"SqlFunctionInsidePackage{ConversionRate}", summary),
                    GetSummaryIntValue("SqlFunctionInsidePackageTotalLinesOfCode", summary),
                    GetSummaryIntValue("SqlFunctionInsidePackageTotalOccurrences", summary),
                    GetSummaryIntValue("SqlFunctionInsidePackageTotalParsingErrors", summary))
            };
        }
    }
}
