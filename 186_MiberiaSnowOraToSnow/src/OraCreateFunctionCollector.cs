/*
 * Assesses each CREATE FUNCTION statement. It first lets the optional UDF transformation service
 * update the function's category, then adds one to the "FunctionsOutsidePackages" count. When both
 * collaborators are present, it classifies the function into exactly one of four counters: multi-
 * or single-statement table-valued, or multi- or single-statement scalar. Each counter is paired
 * with a lines-of-code key. The table-valued test uses ctx.Types, which OraCreateTypeCollector
 * fills with nested-table types.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCreateFunctionCollector
    : OraBaseAssessmentCollector<SqlCreateFunction>
{
    /// <summary>
    /// Optional import; a null value only skips the category update.
    /// </summary>
    private readonly OraUdfTransformationService UdfTransformationService;
    /// <summary>
    /// Optional import; when null, the per-kind classification is skipped entirely.
    /// </summary>
    private readonly IFunctionPatternRecognition AssessmentFunctionCollector;
    /// <summary>
    /// Required import without AllowDefault, yet it is still null-checked before use.
    /// </summary>
    private readonly IOracleFunctionInfoCollector OracleFunctionCollector;

    protected override string Key => "FunctionsOutsidePackages";

    [ImportingConstructor]
    public OraCreateFunctionCollector(
        [Import(AllowDefault = true)] OraUdfTransformationService udfTransformationService,
        [Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)] IFunctionPatternRecognition assessmentFunctionCollector ,
        [Import("CommonFunctionContract", typeof(IOracleFunctionInfoCollector))] IOracleFunctionInfoCollector oracleFunctionCollector)
    {
        UdfTransformationService = udfTransformationService;
        AssessmentFunctionCollector = assessmentFunctionCollector;
        OracleFunctionCollector = oracleFunctionCollector;
    }

    protected override void Visit(SqlCreateFunction node, OraPreConversionAssessmentContext ctx)
    {
        var functionName = node.GetName().GetName(AnsiSql.AST.NameFormat.FullyQualified);

        // The udf transformation service is imported with AllowDefault, so it may be missing.
        UdfTransformationService?.UpdateFunctionCategoryAssessment(functionName, ctx);
        // Every visited function adds one here, whether or not it is classified later.
        SourceCalculator.Add(Key);

        RegisterAssessmentNode(node, ctx);
    }

    private void RegisterAssessmentNode(SqlCreateFunction node, OraPreConversionAssessmentContext ctx)
    {
        // If either collaborator is missing, only the "FunctionsOutsidePackages" count is
        // recorded.
        if (AssessmentFunctionCollector == null || OracleFunctionCollector == null) return;

        if (OracleFunctionCollector.IsTableValueFunction(node, ctx.SymbolResolver, ctx.Types))
        {
            var udtfKey = OracleFunctionCollector.IsMultiStatUdtf(node)
                ? "MultiStatementUDTFCount"
                : "SingleStatementUDTFCount";

            AssessmentFunctionCollector.AddAssessmentInformation(
                node,
                ctx.CurrentFileLocator,
                udtfKey,
                "TableValuedFunctionsLOC");
            // Returning here keeps a table-valued function out of the scalar counters, so each
            // function lands in only one kind.
            return;
        }

        var udfKey = OracleFunctionCollector.IsMultiStatUdf(node)
            ? "MultistatementFunctionCount"
            : "SingleStatementFunctionCount";

        AssessmentFunctionCollector.AddAssessmentInformation(
            node,
            ctx.CurrentFileLocator,
            udfKey,
            "ScalarFunctionLoc");
    }
}
