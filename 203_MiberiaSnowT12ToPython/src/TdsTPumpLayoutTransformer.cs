/*
 * Emits the Python for a TPump layout from statements already stored for this node in the pattern
 * transformation state, instead of building them itself. It acts only in TPump files.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTPumpLayoutTransformer :
    TdBaseTransformAstDelegate<TdsTPumpLayout, T12ToPythonContext>
{
    protected override bool IsApplicable(TdsTPumpLayout delegator, T12ToPythonContext context)
    {
        return context.CurrentFileLanguage == FileExtensions.TPump;
    }

    protected override void Transform(TdsTPumpLayout node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        // When no statements are stored for this layout, nothing is written to the target.
        if (!ctx.PatternTransformationState.PopPythonStatementsForNode(node, out var pyStat))
        {
            return;
        }

        // Statements are added to the target in their stored order.
        foreach (var stat in pyStat)
        {
            TargetUtils.Add(target, stat);
        }
    }
}
