/*
 * Assesses each function definition. It builds a key from the function and its parent package
 * name, lets the optional UDF transformation service update the function's category under that
 * key, and records the function under a counter chosen by its shape. It then runs the inherited
 * function-visitor logic. Choosing the counter needs both the pattern-recognition collector and
 * the function-info collector; if either one is null, no counter is recorded.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Assessment visitor for Ora function definitions.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraFunctionDefinitionVisitor : SqlBaseCreateFunctionVisitor<OraPlFunctionDefinition, OraPreConversionAssessmentContext>
    {
        private readonly OraUdfTransformationService UdfTransformationService;
        private readonly IFunctionPatternRecognition AssessmentFunctionCollector;
        private readonly IOracleFunctionInfoCollector OracleFunctionInfoCollector;

        /// <summary>
        /// The first two imports allow defaults, so either may be null. The function-info import
        /// has no default and must resolve for composition to succeed.
        /// </summary>
        [ImportingConstructor]
        public OraFunctionDefinitionVisitor(
            [Import(AllowDefault = true)] OraUdfTransformationService udfTransformationService,
            [Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)]
            IFunctionPatternRecognition assessmentFunctionCollector,
            [Import("PlProcedureContract", typeof(IOracleFunctionInfoCollector))] IOracleFunctionInfoCollector oracleFunctionInfoCollector)
        {
            UdfTransformationService = udfTransformationService;
            AssessmentFunctionCollector = assessmentFunctionCollector;
            OracleFunctionInfoCollector = oracleFunctionInfoCollector;
        }

        protected override void VisitLogic(OraPlFunctionDefinition node, OraPreConversionAssessmentContext ctx)
        {
            var parentPackageName = OraDecorations.GetParentPackageName(node, ctx.ItemInstance);
            // GetFunctionDefinitionKey is static, so the key is built even when the service field
            // is null.
            var functionKeyName = OraUdfTransformationService.GetFunctionDefinitionKey(node, parentPackageName);

            UdfTransformationService?.UpdateFunctionCategoryAssessment(functionKeyName, ctx);
            RegisterAssessmentNode(node, ctx);

            base.VisitLogic(node, ctx);
        }

        private void RegisterAssessmentNode(OraPlFunctionDefinition node, OraPreConversionAssessmentContext ctx)
        {
            if (AssessmentFunctionCollector == null || OracleFunctionInfoCollector == null)
                return;

            // Table-valued functions get a multi- or single-statement UDTF counter with
            // TableValuedFunctionsLOC. All other functions get a multi- or single-statement
            // function counter with ScalarFunctionLoc. The early return keeps a function from
            // being recorded twice.
            var isTableValuedFunction = OracleFunctionInfoCollector.IsTableValueFunction(node, ctx.SymbolResolver, ctx.Types);
            if (isTableValuedFunction)
            {
                var udtfCounterName = OracleFunctionInfoCollector.IsMultiStatUdtf(node)
                    ? "MultiStatementPackageUDTFCount"
                    : "SingleStatementPackageUDTFCount";

                AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, udtfCounterName, "TableValuedFunctionsLOC");
                return;
            }

            var udfCounterName = OracleFunctionInfoCollector.IsMultiStatUdf(node)
                ? "MultistatementPackageFunctionCount"
                : "SingleStatementPackageFunctionCount";

            AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, udfCounterName, "ScalarFunctionLoc");
        }
    }
}
