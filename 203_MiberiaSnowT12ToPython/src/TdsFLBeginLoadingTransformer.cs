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
    /// This transformer flags the BEGIN LOADING clause of a FastLoad script as processed, avoiding loops while the source tree is recursively iterated.
    /// It also toggles a context variable which changes the behaviour when processing INSERT statements.
    /// If the flag IsBeginLoadingActive is set in the context, it will generate extra code in between statements.
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsFLBeginLoadingTransformer
        : TdBaseTransformAstDelegate<TdsFLBeginLoading, T12ToPythonContext>
    {
        /// <summary>
        /// Set on entry so inserts nested under BEGIN LOADING see the flag before their own
        /// applicability check runs.
        /// </summary>
        protected override void EnterNode(TdsFLBeginLoading node, T12ToPythonContext ctx)
        {
            ctx.IsBeginLoadingActive = true;
            base.EnterNode(node, ctx);
        }

        /// <summary>
        /// Only comments the clause out; the import itself is emitted by the insert handler.
        /// </summary>
        protected override void Transform(TdsFLBeginLoading node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            Utilities.CommentOutWithEWI(node, target, ctx, IssueName.NotSupportedStatement,
               "TRANSLATED BELOW");
            
        }
    }
}
