/*
 * Shared base for AST replacers. IsApplicable asks the subclass's ShouldTransform and, on true,
 * pushes the node onto the context's ApplicableNodeStack; Replace later pops that entry and hands
 * it to the transform as originalNode, so each push must be matched by one pop. Both steps skip
 * error nodes by default, run inside START/FINISH log scopes and turn exceptions into
 * PerformCatchLogic calls plus a false or default result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.Common.Visitors;

public abstract class ReplacerBase<TInput, TOutput, TContext> : ReplaceAstDelegate<TInput, TOutput, TContext>
    where TInput : class, ICompound
    where TOutput : class, ICompound
    where TContext : class, IReplacerContext
{
    public abstract bool ShouldTransform(TInput node, TContext ctx);

    public override int Priority => 1;
    protected virtual bool IsScope => false;
    /// <summary>
    /// Overriding this to false lets error nodes reach ShouldTransform and the transform; both
    /// IsApplicable and Replace read it, which keeps push and pop in step.
    /// </summary>
    protected virtual bool SkipParsingErrors => true;

    protected override bool IsApplicable(TInput node, TContext ctx)
    {
        // If the node is an error we skip it.
        if (node.IsError && SkipParsingErrors)
        {
            return false;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START is applicable of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

            var shouldTransform = ShouldTransform(node, ctx);
            if (shouldTransform)
            {
                // Only nodes that will be transformed are pushed, so Replace's pop finds the
                // matching entry.
                ctx.ApplicableNodeStack.Push(node);
            }
            return shouldTransform;
        }
        catch (Exception exception)
        {
            ctx.PerformCatchLogic(nameof(IsApplicable), node, IsScope, exception);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH is applicable of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

        }

        // Reached only after an exception, so a failing ShouldTransform counts as not applicable.
        return false;
    }

    protected delegate bool TransformDelegate<TResult>(TInput node, TContext ctx, TInput originalNode, out TResult result);

    /// <summary>
    /// Generic core used by SingleReplacerBase and MultiReplacerBase so that both result shapes
    /// share one code path.
    /// </summary>
    protected bool Replace<TResult>(TInput node, TContext ctx, out TResult result,
        TransformDelegate<TResult> transformFunc)
    {
        if (node.IsError && SkipParsingErrors)
        {
            result = default;
            return false;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);

            // The as cast yields null if the popped entry is not a TInput.
            var originalNode = ctx.ApplicableNodeStack.Pop() as TInput;
            var replaced = transformFunc(node, ctx, originalNode, out result);
            // Runs only when the transform did not throw, and receives the node being replaced.
            this.CommentOutStatWithTermination(ctx, node, result);

            return replaced;
        }
        catch (Exception exception)
        {
            // On failure, result is reset to default and false is returned, so the node is left
            // unchanged.
            ctx.PerformCatchLogic(nameof(Replace), node, IsScope, exception);
            result = default;
            return false;
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

    /// <summary>
    /// Comments out the replacement context's parent when the result node carries a comment-out
    /// decoration and either the replaced node was a parse error or the decorated text IsDefault.
    /// </summary>
    private void CommentOutStatWithTermination<TResult>(TContext ctx, TInput originalNode, TResult output)
    {
        // An array result is not an ICompound, so only single-node results can match this check.
        if (output is ICompound nodeResult && ctx.ItemInstance.GetCommentOutDecoration()
                .TryGetValue(nodeResult, out var textCommentedOut) && (originalNode.IsError || textCommentedOut.IsDefault))
        {
            PrettyPrinter.CommentOut(ctx.ItemInstance, ctx.ReplaceContext.Parent);
        }
    }
}
