/*
 * Replaces a script defaults statement with a Python function call statement built from "Export"
 * and "defaults". The statement's comments are first cut from the node and then reattached to the
 * new call, which is appended to the target as a statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.NodeCommentsUtils;

namespace Miberia.Snow.T12ToPython
{
    [Export(ExtensionName.ScriptToPython, typeof(IExtensibleAstDelegate))]
    public class TdsDefaultsTransformer : TdBaseTransformAstDelegate<TdsDefaults, T12ToPythonContext>
    {
        protected override void Transform(TdsDefaults node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Cutting by reference takes the comments off the node, as the context's embedded
            // comment setting directs, so they move to the call instead of staying on the
            // original.
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var sensorStmt = Utilities.CreateFunctionCall("Export", "defaults").AddOriginalComments(comments);
            TargetUtils.Add<PyStat>(target, sensorStmt);
        }
    }
}
