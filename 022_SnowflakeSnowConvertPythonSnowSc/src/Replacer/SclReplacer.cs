/*
 * Base class for replacers on Scala compound nodes; it follows the same check-then-rewrite
 * protocol as the JSON replacer base. IsApplicable calls ShouldTransform and, on success, pushes
 * the node onto the context's ApplicableNodeStack. Replace pops that entry and passes it to
 * Transform as originalNode, so replacements must come in the same order as successful
 * applicability checks. Exceptions from either step go to PySclContextUtils.PerformCatchLogic and
 * become a false result. Log scopes are opened and closed around both steps. The Scl emitter is
 * static here, so every subclass shares one instance.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;

public abstract class SclReplacer<TInput, TResult> : ReplaceAstDelegate<TInput, TResult, IPySclReplacerContext>
    where TInput : class, ISclCompound
    where TResult : class, ISclCompound
{
    protected static readonly SclEmit Scl = SclEmit.Instance;

    protected abstract bool ShouldTransform(TInput node, IPySclReplacerContext context);

    protected override bool IsApplicable(TInput node, IPySclReplacerContext context)
    {
        try
        {
            context.Logger?.OpenLogScope(
                $"START is applicable of '{node.GetName()}' - ['{context.CurrentFileName}']",
                context.CurrentFileName
            );

            var result = ShouldTransform(node, context);
            if (result)
            {
                // Pushing only on success keeps each stack entry matched with a later Replace;
                // without it, Replace would pop an unrelated node.
                context!.ApplicableNodeStack!.Push(node);
            }

            return result;
        }
        catch (Exception e)
        {
            // The label differs from the "Replace" label used below so that logged errors show
            // which step failed; afterwards control falls through to return false.
            PySclContextUtils.PerformCatchLogic(context, "checking IsApplicable", node, IsScope, e);
        }
        finally
        {
            context.Logger?.CloseLogScope(
                $"FINISH is applicable of '{node.GetName()}' - ['{context.CurrentFileName}']",
                context.CurrentFileName
            );
        }

        return false;
    }

    protected virtual bool IsScope => false;

    protected override bool Replace(TInput node, IPySclReplacerContext ctx, out TResult result)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                ctx.CurrentFileName);

            // The as cast yields null when the popped entry is not a TInput, and Transform then
            // receives a null originalNode.
            var originalNode = ctx.ApplicableNodeStack!.Pop() as TInput;
            return Transform(node, ctx, originalNode, out result);
        }
        catch (Exception ex)
        {
            PySclContextUtils.PerformCatchLogic(ctx, "Replace", node, IsScope, ex);
            result = null;
            return false;
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                ctx.CurrentFileName);
        }
    }

    /// <summary>
    /// Implemented by subclasses to build the replacement; it sees both the current node and the
    /// one saved at applicability time, which may differ if the tree changed in between.
    /// </summary>
    protected abstract bool Transform(TInput node, IPySclReplacerContext context, TInput originalNode,
        out TResult result);
}
