/*
 * Wraps each replace step of the Snowflake conversion with code-unit bookkeeping. The Replace
 * overloads run the supplied delegate, then pass its result through GetTransformedObjectWithInfo,
 * which runs the missing-dependency check and copies the code-unit id from the original top-level
 * node onto the result. AddCodeUnit registers a counted node with the overall calculator and the
 * context. UpdateCodeUnitContextFlags closes that node out after transformation. Both sit behind
 * the same guard: an imported top-level calculator and a true ShouldCount. Subclasses change only
 * the import contract and ShouldCount.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;


namespace Miberia.Snow.Common
{
    public class CodeUnitStateHandler : ISqlCodeUnitStateHandler
    {
        readonly IAssessmentOverallTopLevelCalculator overallTopLevelCalculator;
        readonly MissingDependenciesHelper missingDependenciesHelper;
        readonly IAssessmentConfigurationProvider configurationProvider;
        /// <summary>
        /// Imported with AllowDefault, so it is null when no calculator matches the contract; both
        /// counting paths check for that before use.
        /// </summary>
        readonly IAssessmentTopLevelCalculator topLevelCalculator;

        public CodeUnitStateHandler(MissingDependenciesHelper missingDependenciesHelper,
                                    IAssessmentOverallTopLevelCalculator overallTopLevelCalculator,
                                    [Import("Unit", AllowDefault = true)] IAssessmentTopLevelCalculator topLevelCalculator,
                                    IAssessmentConfigurationProvider configurationProvider)
        {
            this.missingDependenciesHelper = missingDependenciesHelper;
            this.overallTopLevelCalculator = overallTopLevelCalculator;
            this.topLevelCalculator = topLevelCalculator;
            this.configurationProvider = configurationProvider;
        }


        /// <summary>
        /// Both properties read through configurationProvider on every access rather than caching,
        /// so they follow whatever configuration is current.
        /// </summary>
        IObjectDefinition ObjectDefinition => configurationProvider.Configuration.ObjectDefinition;

        protected ISqlCodeUnitValidator CodeUnitValidator => configurationProvider.Configuration.CodeUnitValidator;

        public bool Replace<TDelegator, TResult, TContext, TLocalContext>(ISqlCodeUnitStateHandler.ReplaceDelegate<TDelegator, TResult, TContext, TLocalContext> replaceDelegate, TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result) where TDelegator : class, Zenletia.Common.AST.ICompound where TResult : class, Zenletia.Common.AST.ICompound where TContext : ToSnowContext where TLocalContext : struct
        {
            // The delegate's return value is passed back unchanged; only result is post-processed,
            // and GetTransformedObjectWithInfo hands back the same object.
            var replaced = replaceDelegate.Invoke(node, ctx, ref localCtx, out result);
            result = GetTransformedObjectWithInfo<TDelegator, TContext, TResult>(node, ctx, result);
            return replaced;
        }

        public bool Replace<TDelegator, TResult, TContext>(ISqlCodeUnitStateHandler.ReplaceDelegate<TDelegator, TResult, TContext> replaceDelegate, TDelegator node, TContext ctx, out TResult result) where TDelegator : class, Zenletia.Common.AST.ICompound where TResult : class, Zenletia.Common.AST.ICompound where TContext : ToSnowContext
        {
            var replaced = replaceDelegate.Invoke(node, ctx, out result);
            result = GetTransformedObjectWithInfo<TDelegator, TContext, TResult>(node, ctx, result);
            return replaced;
        }

        public virtual void AddCodeUnit<TDelegator, TContext>(TDelegator node, TContext ctx) where TDelegator : class, ICompound where TContext : ToSnowContext
        {
            // Skips all bookkeeping when no calculator was imported or the validator says this
            // node is not a counted unit.
            if (topLevelCalculator == null || !ShouldCount(node, ctx))
                return;

            var codeUnitIdentity = CodeUnitValidator.CreateCodeUnitIdentity(node, topLevelCalculator.Category, ctx);
            var codeUnitInformation = topLevelCalculator.CreateCodeUnitInformation(codeUnitIdentity, node, ctx);

            // For nodes analysed as dynamic SQL, the counterpart found by OriginNodeLocator is
            // recorded as the assessment origin node.
            if (Decorations.WasAnalyzedForDynamicSql(ctx))
            {
                codeUnitInformation.AssessmentOriginNode = OriginNodeLocator.FindOriginCounterpart(node, ctx);
            }

            // Code lines exclude comment lines: a unit with LinesOfCode 40 and CommentLinesOfCode
            // 6 adds 34 code lines and 6 comment lines for the current file.
            overallTopLevelCalculator.AddLines(codeUnitIdentity.Type, codeUnitInformation.LinesOfCode - codeUnitInformation.CommentLinesOfCode, codeUnitInformation.CommentLinesOfCode, ctx.CurrentFileName);

            var isProceduralObjectType = CodeUnitValidator.IsProceduralObjectType(codeUnitIdentity.Type);

            ctx.SetupTopLevelInformation(codeUnitInformation, isProceduralObjectType);
        }

        public void UpdateCodeUnitContextFlags<TDelegator, TResult, TContext>(TDelegator node, TResult result, TContext ctx) where TDelegator : class, ICompound where TResult : class, ICompound where TContext : ToSnowContext
        {
            // Runs before the guard, so semantic errors are verified for every node, counted or
            // not.
            ctx.VerifySemanticError((ICompound)ctx.OriginalNode, result);

            if (topLevelCalculator == null || !ShouldCount(node, ctx))
                return;

            // The object kind is read before NestingLevel is decremented, and the decrement
            // happens only on the counted path, behind the same guard AddCodeUnit uses.
            var objectKind = ObjectDefinition.GetTopLevelType(node, ctx);
            ctx.NestingLevel--;
            // The null-conditional call skips the update when the hierarchy has no current code
            // unit.
            ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.UpdateCodeUnitInformation(result, ctx);
            ctx.GenerateAdditionalDetails(CodeUnitValidator.IsCurrentObjectProcedure(objectKind));
        }

        private void CopyCodeUnitIdToResult<TContext, TResult>(TContext ctx, TResult result) where TContext : ToSnowContext where TResult : class, ICompound
        {
            // Only when the original node is a top-level object is its id read from the
            // decorations for ctx.ItemInstance and set on the result; otherwise nothing is copied.
            if(ctx.OriginalNode is not ISqlTopLevelObject block)
                return;
            
            var id = AssessmentDecorations.GetCodeUnitId(block, ctx.ItemInstance);
            AssessmentDecorations.SetCodeUnitId(result, ctx.ItemInstance, id);
        }
        
        private TResult GetTransformedObjectWithInfo<TDelegator, TContext, TResult>(TDelegator node, TContext ctx, TResult result) where TDelegator : class, ICompound where TContext : ToSnowContext where TResult : class, ICompound
        {
            missingDependenciesHelper.CheckForMissingDependencies(result, ctx);
            CopyCodeUnitIdToResult<TContext, TResult>(ctx, result);
            return result;
        }

        /// <summary>
        /// Base rule for top-level units; EmbeddedUnitStateHandler overrides it to use the embedded
        /// rule instead.
        /// </summary>
        protected virtual bool ShouldCount(ICompound node, ISnowReportContext ctx)
        {
            return CodeUnitValidator.ShouldCountAsTopLevel(node, ctx);
        }
    }
}
