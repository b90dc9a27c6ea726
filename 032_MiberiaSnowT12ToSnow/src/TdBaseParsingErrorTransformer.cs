/*
 * Base for delegates that replace nodes the parser flagged as errors. IsApplicable picks only
 * compounds whose IsError is set. Transform then gathers the error arguments and builds a
 * parsing-error EWI message from them. It also pretty-prints the failed source in a
 * block-comment-aware way and passes both strings to the subclass's GetResultCompound, whose node
 * is added to the target slot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdBaseParsingErrorTransformer<TDelegator, TContext> : TdBaseTransformAstDelegate<TDelegator, TContext>
        where TDelegator : class, IAst
        where TContext : IPrefixTransformContext, IAssessmentContext, ISqlTransformContext
    {
        protected override bool IsApplicable(TDelegator delegator, TContext context)
        {
            // The direct cast throws InvalidCastException when a TDelegator does not implement
            // ICompound, so concrete subclasses must use compound node types.
            return ((ICompound)delegator).IsError; 
        }

        /// <summary>
        /// Subclasses decide how the EWI text and the commented-out original are combined into the
        /// output node.
        /// </summary>
        protected abstract Compound GetResultCompound(string ewiMessage, string commentedNode);

        protected override void Transform(TDelegator node, IBuilderSlot target, TContext ctx)
        {
            // node must implement ICompound 
            ICompound nodeAsT12Compound = node as ICompound;

            string[] errorArgs = ParsingErrorInformationHelper.GetArgumentsForParsingError(nodeAsT12Compound, ctx);

            // The true argument and errorArgs go to the EWI processor together with the
            // ParsingError issue.
            string ewiMessage = this.EwiProcessor.ProcessEWI(nodeAsT12Compound, ctx, IssueName.ParsingError, true, errorArgs);
            string commentedNode = CommonUtils.PrettyPrintBlockCommentAware(nodeAsT12Compound, ctx.CurrentFileLocator);

            Compound result = GetResultCompound(ewiMessage, commentedNode);

            TargetUtils.Add(target, result);
        }
    }
}
