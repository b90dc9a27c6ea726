/*
 * Base for preprocess steps that mark a qualifying select inside a function being preprocessed so
 * it is later turned into an assignment. IsApplicable is sealed, so subclasses only supply
 * CustomIsApplicable, which returns false unless overridden, so nothing is marked by default.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    public abstract class SelectSsUdfPreProcess<TNode, TContext> : BaseSearchAstDelegate<TNode, TContext>
        where TNode : class, ISqlSelect
        where TContext : PreProcessContext
    {
        protected sealed override bool IsApplicable(TNode node, TContext ctx)
        {
            // A null context makes the step not applicable instead of throwing.
            return ctx is not null && ctx.IsInsideFunction && CustomIsApplicable(node, ctx);
        }

        protected override void EnterNodeLogic(TNode node, TContext ctx)
        {
            node.SetShouldTransformISqlSelectToAssign(ctx.ItemInstance);

            MarkVariablesAsNotBinding(node, ctx);

            base.EnterNodeLogic(node, ctx);
        }

        protected virtual void MarkVariablesAsNotBinding(TNode node, TContext ctx)
        { }

        protected virtual bool CustomIsApplicable(TNode node, TContext context)
        {
            return false;
        }
    }
}
