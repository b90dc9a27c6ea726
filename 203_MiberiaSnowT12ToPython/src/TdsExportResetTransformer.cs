/*
 * Turns an export reset command into a call on Export with no arguments. The method name is the
 * reset keyword's source text in lower case. The node's comments are cut and attached to the call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsExportResetTransformer : TdBaseTransformAstDelegate<TdsExportReset, T12ToPythonContext>
    {
        protected override void Transform(TdsExportReset node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            // Lowercasing makes a keyword written as RESET or Reset produce the same
            // Export.reset() call.
            var callStat = Utilities.CreateFunctionCall("Export", node.Reset.Text.ToLower()).AddOriginalComments(comments);
            target.Add(callStat);
        }
    }
}
