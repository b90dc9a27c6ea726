/*
 * Base class for Scala replacers that puts logging and error handling around the two abstract
 * steps. IsApplicable runs ShouldTransform and pushes each accepted node onto the context's
 * ApplicableNodeStack. Replace pops that entry and passes it to Transform as the original node.
 * Each IsApplicable that returns true must therefore be followed by its Replace, in stack order,
 * or the popped originals will be misaligned.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    public abstract class SclReplacer<TInput, TResult> : ReplaceAstDelegate<TInput, TResult, PySclReplacerContext>
        where TInput : class, ISclCompound
        where TResult : class, ISclCompound
    {
        protected static readonly SclEmit Scl = SclEmit.Instance;

        /// <summary>
        /// Determines if the node should be transfomed
        /// </summary>
        protected abstract bool ShouldTransform(TInput node, PySclReplacerContext context);

        /// <summary>
        /// Transforms an specific node in a given context
        /// </summary>
        protected abstract bool Transform(TInput node, PySclReplacerContext context, TInput originalNode, out TResult result);

        /// <summary>
        /// Determines if the Replacer is meant to start or close an scope
        /// </summary>
        protected virtual bool IsScope => false;

        /// <inheritdoc cref="ReplaceAstDelegate{TRootAst, TInput, TResult, TContext}.IsApplicable" />
        protected override bool IsApplicable(TInput node, PySclReplacerContext context)
        {
            try
            {
                // The log scope opened here is closed in the finally block, whether
                // ShouldTransform returns or throws.
                context.Logger?.OpenLogScope($"START is applicable of '{node.GetName()}' - ['{context.CurrentFileName}']", context.CurrentFileName);
                var result = ShouldTransform(node, context);
                // Only accepted nodes are pushed, so the stack holds one entry per pending
                // Replace.
                if (result) context.ApplicableNodeStack.Push(node);
                return result;
            }
            catch (Exception ex)
            {
                // A thrown exception is handed to the shared catch logic instead of propagating.
                // Nothing is pushed, and execution falls through to return false.
                PySclContextUtils.PerformCatchLogic(context, "checking IsApplicable", node, IsScope, ex);
            }
            finally
            {
                context.Logger?.CloseLogScope($"FINISH is applicable of '{node.GetName()}' - ['{context.CurrentFileName}']", context.CurrentFileName);
            }
            return false;
        }

        /// <inheritdoc cref="ReplaceAstDelegate{TRootAst, TInput, TResult, TContext}.Replace" />
        protected override bool Replace(TInput node, PySclReplacerContext ctx, out TResult result)
        {
            try
            {
                ctx.Logger?.OpenLogScope($"START transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
                // The pop happens before Transform runs, so the entry is consumed even if
                // Transform throws. The as cast yields null when the stored node is not a TInput.
                var original = ctx.ApplicableNodeStack.Pop() as TInput;
                return Transform(node, ctx, original, out result);
            }
            catch (Exception exception)
            {
                PySclContextUtils.PerformCatchLogic(ctx, "Replace", node, IsScope, exception);
                // On failure the out value is null, and false reports that no replacement was
                // made.
                result = null;
                return false;
            }
            finally
            {
                ctx.Logger?.CloseLogScope($"FINISH transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            }

        }
    }
}
