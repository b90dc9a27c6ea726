/*
 * Tracks unit nesting so that only the outermost unit gets the deployment placeholder issue, and
 * only if HasDeploymentPlaceholderReference is set by the time that unit is left. EnterNode clears
 * the flag only when entering a top-level unit, then increments the depth. ReplaceScope checks the
 * state on leaving, then decrements the depth and keeps the node as it is.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSsUnitReplacer
    : ScopeReplaceAstDelegate<RSsUnit, RSsUnit, RSToSnowContext>
{
    protected override void EnterNode(RSsUnit node, RSToSnowContext context)
    {
        if (context.DeploymentPlaceholderUnitDepth == 0)
        {
            context.HasDeploymentPlaceholderReference = false;
        }

        context.DeploymentPlaceholderUnitDepth++;

        base.EnterNode(node, context);
    }

    protected override bool ReplaceScope(RSsUnit node, RSToSnowContext ctx, out RSsUnit result)
    {
        result = node;

        // Depth 1 here means the outermost unit is being left, so nested units never repeat the
        // issue.
        if (ctx.DeploymentPlaceholderUnitDepth == 1 && ctx.HasDeploymentPlaceholderReference)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RsDeploymentIdPlaceholderUnit);
        }

        ctx.DeploymentPlaceholderUnitDepth--;

        return true;
    }
}
