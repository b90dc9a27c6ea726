/*
 * Extends the shared dynamic-table filling for Teradata. The base class fills its tables into the
 * JSON report first, then one more table, unassessedScopeUnsupportedLanguageObjects, is added.
 * That table holds six rows built from summary values, covering functions and procedures in Java,
 * C++ and C. The class is exported to MEF under the contract name "Teradata", so an import of
 * IDynamicTablesGenerator by that name resolves to it.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.Generic;
using Article = Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels.UnsupportedLanguageObjectRow;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Issues;
using Newtonsoft.Json.Linq;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
	[Export("Teradata", typeof(IDynamicTablesGenerator))]
	public class TdDynamicTablesGenerator : Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels.DynamicTablesGenerator
	{
		[ImportingConstructor]
		public TdDynamicTablesGenerator(IAssessmentConfigurationProvider configurationProvider,
			IAssessmentOverallCodeUnitSummaryCalculator overallCodeUnitSummaryCalculator,
			IEwiProcessor ewiProcessor,
			IEwiFormatter ewiFormatter,
			IAssessmentWriterModel assessmentWriterModel,
			IUntraceableAstCalculator untraceableAstCalculator,
			IScopeValidationSummary scopeValidationSummary)
			: base(configurationProvider, overallCodeUnitSummaryCalculator, ewiProcessor, ewiFormatter, assessmentWriterModel, untraceableAstCalculator, scopeValidationSummary)
		{
		}

		public override void FillDynamicTables(ref JObject jsonReport, IAssessmentSummary assessmentSummary)
		{
			// The base tables go in first, and the extra table is written afterwards into whatever
			// JObject the base call leaves in the ref parameter.
			base.FillDynamicTables(ref jsonReport, assessmentSummary);
			FillUnassessedScopeUnsupportedLanguageObjects(ref jsonReport, assessmentSummary);
		}

		private void FillUnassessedScopeUnsupportedLanguageObjects(ref JObject jsonReport, IAssessmentSummary summary)
		{
			// The table key string is passed as is, so it is the name under which the rows land in
			// the report.
			FillDynamicTable(ref jsonReport, "unassessedScopeUnsupportedLanguageObjects", GetUnsupportedLanguageObjects(summary));
		}

		private IEnumerable<Article> GetUnsupportedLanguageObjects(IAssessmentSummary summary)
		{
			// Each row pairs a kind and a language with two summary values read by key, the
			// ...Objects value and the ...LoC value; for example, the first row reads
			// UnScopeJavaFunctionsObjects and UnScopeJavaFunctionsLoC for Java functions. A new
			// array is built on every call.
			return new Article[] {
				new ("Function", GetSummaryIntValue("UnScopeJavaFunctionsObjects", summary), GetSummaryIntValue("UnScopeJavaFunctionsLoC", summary), "Java"),
				new ("Procedure", GetSummaryIntValue("UnScopeJavaProceduresObjects", summary), GetSummaryIntValue("UnScopeJavaProceduresLoC", summary), "Java"),
				new ("Function", GetSummaryIntValue("UnScopeCppFunctionsObjects", summary), GetSummaryIntValue("UnScopeCppFunctionsLoC", summary), "C++"),
				new ("Procedure", GetSummaryIntValue("UnScopeCppProceduresObjects", summary), GetSummaryIntValue("UnScopeCppProceduresLoC", summary), "C++"),
				new ("Function", GetSummaryIntValue("UnScopeCFunctionsObjects", summary), GetSummaryIntValue("UnScopeCFunctionsLoC", summary), "C"),
				new ("Procedure", GetSummaryIntValue("UnScopeCProceduresObjects", summary), GetSummaryIntValue("UnScopeCProceduresLoC", summary), "C"),
			};
		}
	}
}
