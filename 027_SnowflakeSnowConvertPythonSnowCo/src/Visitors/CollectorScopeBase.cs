/*
 * Base for collectors that act only when a scope node is entered and exited. Collect does nothing;
 * EnterNode and ExitNode call the subclass's OpenScope and CloseScope inside START/FINISH log
 * scopes. Exceptions are handed to PerformCatchLogic instead of propagating. Error nodes are
 * skipped on both entry and exit, so OpenScope and CloseScope stay paired.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using System.Runtime.CompilerServices;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Utils;
using IAst=Zenletia.Common.AST.IAst;

namespace Snowflake.SnowConvert.PythonSnow.Common.Visitors;

public abstract class CollectorScopeBase<TNode, TContext> : CollectorBase<TNode, TContext> where TNode : class, ICompound where TContext : class, ICollectorContext
{
    protected abstract void OpenScope(TNode node, TContext ctx);
    protected abstract void CloseScope(TNode node, TContext ctx);
    public override int Priority => 100;
    protected override bool IsScope => true;

    /// <summary>
    /// Per-node collection is left empty; all work happens in OpenScope and CloseScope.
    /// </summary>
    public override void Collect(TNode node, TContext ctx)
    {
        return;
    }

    protected override void EnterNode(TNode node, TContext ctx)
    {

        // Skipping here matches the skip in ExitNode, so no CloseScope runs for a scope that was
        // never opened.
        if (node.IsError)
        {
            return;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START enter node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

            OpenScope(node, ctx);
        }

        catch (Exception exception)
        {
            // IsScope is true here, which is passed so the catch logic knows the failure came from
            // a scope handler.
            ctx.PerformCatchLogic(nameof(OpenScope), node, IsScope, exception);
        }
        finally
        {
            // The log scope closes in finally, so it stays balanced even when OpenScope throws.
            ctx.Logger?.CloseLogScope($"FINISH enter node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

    protected override void ExitNode(TNode node, TContext ctx)
    {
        if (node.IsError)
        {
            return;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START exit node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

            CloseScope(node, ctx);
        }
        catch (Exception exception)
        {
            ctx.PerformCatchLogic(nameof(CloseScope), node, IsScope, exception);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH exit node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

}
