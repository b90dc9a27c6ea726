/*
 * Converts a title-dashes on/off setting into a Python Export call for the "title_dashes" target.
 * The call takes one boolean literal and carries the node's comments.
 */
using System;
using System.ComponentModel.Composition;

using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

using SnowFlake.Common.Script.Ast;

using T12 = Miberia.T12Data.Script.Ast;
using Py = Miberia.Python.AST;
using IR = Zenletia.Common.AST;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsSetTitleDashesTransformer : TdBaseTransformAstDelegate<T12.TdsTitleDashes, T12ToPythonContext>
    {
        protected override void Transform(T12.TdsTitleDashes node, IR.IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Only the text "on", in any letter case, yields True; anything else, including an
            // absent keyword, yields False.
            var resultValue = string.Equals(node.OnOrOff.Value?.Text, "on", System.StringComparison.OrdinalIgnoreCase)
                ? "True"
                : "False";

            var exportArgs = new[]
            {
                Py.SimpleLiteralExpr(PyEmit.Instance.Literal(Convert.ToBoolean(resultValue)))
            };

            // Comments are cut from the node before the call is built, so they can be attached to
            // the generated statement.
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var result = Utilities.CreateFunctionCall("Export", "title_dashes", exportArgs).AddOriginalComments(comments);

            TargetUtils.Add(target, result);
        }
    }
}
