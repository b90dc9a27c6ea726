/*
 * Replacer used only to bracket a node's children with scope work; it never replaces anything.
 * ShouldTransform is always true, so each non-error node is pushed in IsApplicable, while
 * Transform returns false with a null result. The sealed BeforeChildren runs OpenScope and then
 * OnBeforeChildren. The sealed AfterChildren runs OnAfterChildren and then CloseScope, mirroring
 * that order. Error nodes skip both hooks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.Common.Visitors;

public abstract class ReplacerScopeBase<TInput, TOutput, TContext> : SingleReplacerBase<TInput, TOutput, TContext>
    where TInput : class, ICompound
    where TOutput : class, ICompound
    where TContext : class, IReplacerContext
{
    protected abstract void OpenScope(TInput node, TContext ctx);
    protected abstract void CloseScope(TInput node, TContext ctx);
    public override int Priority => 100;
    protected override bool IsScope => true;

    /// <summary>
    /// Always true, so every non-error node passes IsApplicable and gets pushed onto the
    /// applicable-node stack.
    /// </summary>
    public override bool ShouldTransform(TInput node, TContext ctx)
    {
        return true;
    }

    /// <summary>
    /// Returning false with a null result leaves the node in the tree unchanged.
    /// </summary>
    public override bool Transform(TInput node, TContext ctx, TInput originalNode, out TOutput result)
    {
        result = null;
        return false;
    }

    /// <summary>
    /// Sealed so subclasses extend it through OpenScope and OnBeforeChildren instead of bypassing
    /// the error skip, logging and catch.
    /// </summary>
    protected sealed override void BeforeChildren(TInput node, TContext ctx)
    {

        if (node.IsError)
        {
            return;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START before children of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

            OpenScope(node, ctx);
            // Runs after OpenScope, so the hook sees the scope already opened.
            OnBeforeChildren(node, ctx);
        }
        catch (Exception exception)
        {
            ctx.PerformCatchLogic(nameof(BeforeChildren), node, IsScope, exception);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH before children of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

        }
    }

    protected virtual void OnBeforeChildren(TInput node, TContext ctx) { }

    /// <summary>
    /// Skips error nodes just as BeforeChildren does, so CloseScope runs only where OpenScope ran.
    /// </summary>
    protected sealed override void AfterChildren(TInput node, TContext ctx)
    {
        if (node.IsError)
        {
            return;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START after children for '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

            // Runs before CloseScope, so the hook still sees the open scope.
            OnAfterChildren(node, ctx);
            CloseScope(node, ctx);
        }
        catch (Exception exception)
        {
            ctx.PerformCatchLogic(nameof(AfterChildren), node, IsScope, exception);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH after children for '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

        }
    }

    protected virtual void OnAfterChildren(TInput node, TContext ctx) { }

}
