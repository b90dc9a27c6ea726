/*
 * Turns a goto node into a Python call to the function named after its target label. In a
 * statement sequence, a return follows the call. IsApplicable drops gotos that have no name.
 * Transform uppercases the name and, when the shared ctx.RepeatedLabelUtils contains it, uses the
 * name from GetNextLabelName instead. TransformGoTo then builds the output.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsGotoTransformer : TdBaseTransformAstDelegate<TdsGoto, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override bool IsApplicable(Miberia.T12Data.Script.Ast.TdsGoto delegator, Miberia.Snow.T12ToSnow.T12ToPythonContext context)
        {
            // Only gotos that name a label are handled, so NameOf has a value when Transform runs.
            return !(TdsDotCommandSection.NameOf(delegator) == null);
        }

        protected override void Transform(TdsGoto node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var name = TdsDotCommandSection.NameOf(node).ToUpper();
            var hasBeenModified = ctx.RepeatedLabelUtils.ContainsLabel(name);
            // Example: GOTO done becomes DONE, or the name GetNextLabelName returns when DONE is a
            // repeated label.
            name = hasBeenModified ? ctx.RepeatedLabelUtils.GetNextLabelName(name) : name;
            TransformGoTo(node, target, ctx, name);
        }

        private void TransformGoTo(TdsGoto node, IBuilderSlot target, T12ToPythonContext ctx, string labelName)
        {
            var expr = Utilities.CreateFunctionCall(null, labelName).AddOriginalComments(node.CopyNodeComments());
            var targetSeq = target as ISequenceBuilder<PyStat>;
            // In a sequence, the return keeps the rest of the current function from running after
            // the jump's call. A single statement slot holds only the call, and any other kind of
            // target gets nothing.
            if (targetSeq is not null)
            {
                targetSeq.Add(expr);
                targetSeq.Add(Py.Return());
            }
            else
            {
                var targetSlot = target as IBuilderSlot<PyStat>;
                if (targetSlot is not null)
                    targetSlot.Value = expr;
            }
        }
    }
}
