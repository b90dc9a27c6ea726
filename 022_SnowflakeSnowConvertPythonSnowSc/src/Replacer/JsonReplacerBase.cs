/*
 * Base class for replacers that work on JSON compound nodes, split into a check and a rewrite.
 * IsApplicable runs the subclass's ShouldTransform and, on success, pushes the node onto the
 * context's ApplicableNodeStack. Replace pops that entry and hands it to Transform as
 * originalNode, so each Replace call must follow a successful IsApplicable for the same node. Both
 * steps wrap their work in a log scope, send any exception to PySclContextUtils.PerformCatchLogic,
 * and report failure instead of throwing.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;

public abstract class JsonReplacerBase<TInput, TOutput> : ReplaceAstDelegate<TInput, TOutput, IPySclReplacerContext>
    where TInput : class, IJsonCompound
    where TOutput : class, IJsonCompound
{
    protected readonly PyEmit Py = PyEmit.Instance;
    protected readonly JupyterEmit Jupyter = JupyterEmit.Instance;
    protected readonly SclEmit Scl = SclEmit.Instance;

    public override int Priority => 14;

    /// <summary>
    /// Gets the node to rewrite and, as originalNode, the entry that IsApplicable pushed; that
    /// entry is null when the popped item is not a TInput.
    /// </summary>
    protected abstract bool Transform(TInput node, IPySclReplacerContext ctx, TInput originalNode, out TOutput result);

    protected abstract bool ShouldTransform(TInput node, IPySclReplacerContext ctx);

    protected override bool IsApplicable(TInput node, IPySclReplacerContext ctx)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START is applicable of '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                ctx.CurrentFileName);
            var result = ShouldTransform(node, ctx);
            if (result)
            {
                // Only accepted nodes are pushed, so the stack stays paired one-to-one with the
                // Replace calls that follow.
                ctx.ApplicableNodeStack.Push(node);
            }

            return result;
        }
        catch (Exception e)
        {
            // If ShouldTransform throws, nothing is pushed and execution falls through to return
            // false.
            PySclContextUtils.PerformCatchLogic(ctx, "IsApplicable", node, IsScope, e);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH is applicable of '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                ctx.CurrentFileName);
        }

        return false;
    }

    /// <summary>
    /// Passed to PerformCatchLogic so subclasses can mark themselves as scope replacers when an
    /// error is reported.
    /// </summary>
    protected virtual bool IsScope => false;

    protected override bool Replace(TInput node, IPySclReplacerContext ctx, out TOutput result)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                ctx.CurrentFileName);

            // Takes back the entry pushed by IsApplicable; the as cast turns a mismatched entry
            // into null rather than throwing.
            var originalNode = ctx.ApplicableNodeStack.Pop() as TInput;

            return Transform(node, ctx, originalNode, out result);
        }
        catch (Exception ex)
        {
            PySclContextUtils.PerformCatchLogic(ctx, "Replace", node, IsScope, ex);
            // An out parameter must be set even on failure; callers should read false as "no
            // replacement".
            result = null;
            return false;
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                ctx.CurrentFileName);
        }
    }
}
