/*
 * Converts a titles on/off setting into a Python Export call for the "titles" target and keeps the
 * node's comments on the generated call.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

using T12 = Miberia.T12Data.Script.Ast;
using Py = Miberia.Python.AST;
using IR = Zenletia.Common.AST;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsTitlesTransformer : TdBaseTransformAstDelegate<T12.TdsTitles, T12ToPythonContext>
    {
        protected override void Transform(T12.TdsTitles node, IR.IBuilderSlot target, T12ToPythonContext ctx)
        {
            // "on" in any letter case gives "True"; any other text or a missing keyword gives
            // "False".
            string resultValue = string.Equals(node.OnOrOff.Value?.Text, "on", System.StringComparison.OrdinalIgnoreCase)
                ? "True"
                : "False";

            var exportArgs = new[]
            {
                Py.SimpleLiteralExpr(Py.Literal(resultValue))
            };

            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var result = Utilities.CreateFunctionCall("Export", "titles", exportArgs)
                                  .AddOriginalComments(comments);
            TargetUtils.Add(target, result);
        }
    }
}
