/*
 * Converts functions defined in a package into top-level statements through the UDF transformation
 * service. BeforeChildren resets the per-function counters and scratch variables and looks up the
 * function's target transformation. An owner-lookup function is forced to a procedure, and that
 * choice is recorded in the context. The context flags and the procedural context are then set
 * from the target. AfterChildren clears most of this state again. ReplaceProceduralScope builds
 * the result under a new name, marks split candidates and flags routines that contain nested
 * routines.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using UdfToProcedureHelper = Miberia.Snow.Common.UdfToProcedureHelper;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlPackageFunctionDefinitionReplacer : OraProceduralScopeReplaceAstDelegate<OraPlFunctionDefinition, ISqlTopLevelStatement>
    {
        private readonly OraUdfTransformationService UdfTransformationService;
        private readonly OraPackageSplitter PackageSplitter;

        [ImportingConstructor]
        public OraPlPackageFunctionDefinitionReplacer([Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler, [Import(AllowDefault = true)] OraUdfTransformationService udfTransformationService,
            [Import(AllowDefault = true)] OraPackageSplitter packageSplitter) : base(embeddedUnitStateHandler)
        {
            UdfTransformationService = udfTransformationService;
            PackageSplitter = packageSplitter;
        }

        protected override void BeforeChildren(OraPlFunctionDefinition node, OraToSnowContext ctx)
        {
            // The counters and scratch set are reset here so that nothing carries over from the
            // previous function into this one.
            ctx.ExecuteImmediateSelectIntoCounter = 0;
            ctx.PackageCursorState.ResetCounters();
            ctx.PackageVariableSelectIntoScratchVariables.Clear();
            var functionDefinitionKey = OraUdfTransformationService.GetFunctionDefinitionKey(node, ctx.GetImplicitHierarchyName());
            Miberia.Snow.Common.UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(ctx.UserDefinedFunctionTargetTransformation, functionDefinitionKey, out var functionTargetTransformation);
            var isOwnerLookupFunction = OraToSSPackageOwnerLookupReplacer.IsOwnerLookupFunction(node, ctx);
            if (isOwnerLookupFunction)
            {
                functionTargetTransformation = FunctionTargetTransformation.ToSsProcedure;
                // The override is stored under the normalized key, so later lookups of this
                // function see ToSsProcedure.
                ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionDefinitionKey)] = functionTargetTransformation;
            }

            // For example, a Table target sets only the pipelined flag, and a ToSsProcedure target
            // sets only the lifted flag.
            ctx.IsInsidePipelinedTableFunction = functionTargetTransformation == FunctionTargetTransformation.Table;
            ctx.IsInsideLiftedSqlFunction = functionTargetTransformation == FunctionTargetTransformation.ToSsProcedure;
            ctx.IsInsideCountExistenceFunction = OraDecorations.HasCountExistenceFunction(node, ctx.ItemInstance);
            OraUdfTransformationService.GetProceduralContextInformation(functionTargetTransformation, out ProceduralScope.ProceduralObjectKind proceduralObjectKind, out TargetLanguages targetLanguage);
            ctx.ProceduralContext.Update(ProceduralScope.ProceduralObjectKind.Function, proceduralObjectKind, targetLanguage);
            // This second Update runs after the first and replaces its target language with SQL
            // for UDF targets when SnowScript migration is on.
            if (ctx.ShouldMigrateToSnowScript && functionTargetTransformation == FunctionTargetTransformation.UDF)
            {
                //In this case SFScript is not supported at all
                ctx.ProceduralContext.Update(ProceduralScope.ProceduralObjectKind.Function, proceduralObjectKind, TargetLanguages.SQL);
            }
            // This flag is not cleared in AfterChildren; it is reset to false in
            // ReplaceProceduralScope instead.
            ctx.IsInsidePackageOwnerLookupFunction = isOwnerLookupFunction;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraPlFunctionDefinition node, OraToSnowContext ctx)
        {
            ctx.PackageVariableSelectIntoScratchVariables.Clear();
            ctx.IsInsidePipelinedTableFunction = false;
            ctx.IsInsideLiftedSqlFunction = false;
            ctx.IsInsideCountExistenceFunction = false;
            base.AfterChildren(node, ctx);
        }

        protected override bool ReplaceProceduralScope(OraPlFunctionDefinition node, OraToSnowContext ctx, out ISqlTopLevelStatement result)
        {
            var functionDefinitionKey = OraUdfTransformationService.GetFunctionDefinitionKey(node, ctx.GetImplicitHierarchyName());
            // The original name comes from the context's original node, which is cast to a
            // function definition. The new name is derived from the current heading.
            SqlName originalName = ((OraPlFunctionDefinition)ctx.OriginalNode).Heading.Name;
            var newName = OraCreatePackageTransformationUtils.GetProceduralObjectNewName(node.Heading.Name, ctx, SourceCalculator);
            result = UdfTransformationService.TransformUserDefinedFunction(node, newName, originalName, functionDefinitionKey, ctx);
            ctx.IsInsidePackageOwnerLookupFunction = false;
            // When no splitter was imported, the null-conditional call yields null, and the ==
            // true test then skips the decoration.
            if (PackageSplitter?.IsSourceStored(ctx.CurrentFileName, ctx.OriginalNode.GetHashCode()) == true)
            {
                result.SetSplitObjectCandidateDecoration(ctx.OriginalNode.GetHashCode(), ctx.ItemInstance);
            }
            // The nested-routines EWI is attached to the produced result, not to the source node.
            if (node.IsRoutineWithNestedRoutines(ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PackageRoutineWithNestedRoutinesReference);
            }
            return true;
        }
    }
}
