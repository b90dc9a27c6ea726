/*
 * Handles a statement that ends with a semicolon and routes the inner statement to the Python
 * output supplied by the parent. Comments written before the semicolon are saved in the shared
 * context, where the SQL transformer reads them. The list is cleared once the node's children are
 * done, so those comments do not carry over to the next statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;

using T12 = Miberia.T12Data.Script.Ast;
using IR = Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsStatementSColonTransformer : TdBaseTransformAstDelegate<T12.TdsStatementSColon, T12ToPythonContext>
    {
        protected override void Transform(T12.TdsStatementSColon node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // A single slot also gets PyDefaults.DefaultStatement, while a sequence builder is
            // passed without one. Any other kind of target leaves the inner statement without a
            // target.
            if (target is IBuilderSlot<PyStat> preStatTarget)
            {
                node.Statement.SetTarget(preStatTarget, PyDefaults.DefaultStatement, ctx);
            }
            else if (target is ISequenceBuilder<PyStat> seqTarget)
            {
                node.Statement.SetTarget(seqTarget, ctx);
            }

            ExtractSemicolonComment(node, ctx);
        }

        protected override void AfterChildren(T12.TdsStatementSColon node, T12ToPythonContext ctx)
        {
            ctx.SemicolonComments.Clear();
        }

        private void ExtractSemicolonComment(T12.TdsStatementSColon node, T12ToPythonContext ctx)
        {
            // Without a semicolon there are no comments to read, and a null lookup result is
            // skipped as well.
            if (!node.Semicolon.HasValue)
            {
                return;
            }
            var sco = Snow.Common.CommentUtils.Natives.GetCommentsAtPosition(node.Semicolon.Value, CommentPos.Before);

            if (sco != null)
            {
                ctx.SemicolonComments.AddRange(sco);
            }
        }
    }
}
