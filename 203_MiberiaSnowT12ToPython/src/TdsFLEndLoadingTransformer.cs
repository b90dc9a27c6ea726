using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// This transformer comments out the END LOADING clause of a FastLoad script and
    /// clears the IsBeginLoadingActive flag in the context.
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsFLEndLoadingTransformer
        : TdBaseTransformAstDelegate<TdsFLEndLoading, T12ToPythonContext>
    {
        /// <summary>
        /// Cleared on entry so later inserts outside the block are left to other handlers.
        /// </summary>
        protected override void EnterNode(TdsFLEndLoading node, T12ToPythonContext ctx)
        {
            ctx.IsBeginLoadingActive = false;
            base.EnterNode(node, ctx);
        }

        protected override void Transform(TdsFLEndLoading node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // The END LOADING clause produces no code of its own.
            Utilities.CommentOutWithEWI(node, target, ctx, IssueName.NotSupportedStatement,
               "END LOADING");
        }
    }
}
