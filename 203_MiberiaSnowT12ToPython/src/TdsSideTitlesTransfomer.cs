/*
 * Translates a side-titles setting into a "side_titles" function call flagged with the
 * not-supported side-titles issue. The on/off keyword is passed as a boolean argument.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Common;

using T12 = Miberia.T12Data.Script.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;
using Miberia.Python.AST;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsSideTitlesTransfomer : TdBaseTransformAstDelegate<T12.TdsSideTitles, T12ToPythonContext>
    {
        protected override void Transform(T12.TdsSideTitles node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var onOffValue = node.OnOrOff.GetOnOrOffBoolValue(LiteralValue.True);

            var exportArgs = new[]
            {
                PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(onOffValue))
            };

            // This helper receives the target itself, so unlike the sibling transformers there is
            // no separate TargetUtils.Add step here.
            Utilities.CreateFunctionCallWithEWI(node, target, ctx, IssueName.NotSupportedStatementSideTitles, "side_titles", null, exportArgs);
        }
    }
}
