/*
 * Turns a foldline setting into a Python Export call and keeps the node's comments on that call.
 * The call targets "foldline_all" or "foldline" and takes one boolean literal built from the
 * on/off keyword.
 */
using System;
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

using SnowFlake.Common.Script.Ast;

using T12 = Miberia.T12Data.Script.Ast;
using Py = Miberia.Python.AST;
using IR = Zenletia.Common.AST;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsSetFoldlineTransformer : TdBaseTransformAstDelegate<T12.TdsFoldLine, T12ToPythonContext>
    {
        protected override void Transform(T12.TdsFoldLine node, IR.IBuilderSlot target, T12ToPythonContext ctx)
        {
            // The keyword text is matched without regard to case, so "ON" or "on" gives "True".
            // "off", any other text or a missing keyword gives "False".
            var resultValue = string.Equals(node.OnOrOff.Value?.Text, "on", System.StringComparison.OrdinalIgnoreCase)
                ? "True"
                : "False";

            // The check is null-safe: with no parameter list the comparison to true fails, and the
            // plain "foldline" target is used.
            var exportType = node.Parameters.Value?.Parameters.HasValue1 == true ? "foldline_all" : "foldline";
            var exportArgs = new[]
            {
                Py.SimpleLiteralExpr(Py.Literal(Convert.ToBoolean(resultValue)))
            };

            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var result = Utilities.CreateFunctionCall("Export", exportType, exportArgs).AddOriginalComments(comments);

            TargetUtils.Add(target, result);
        }
    }
}
