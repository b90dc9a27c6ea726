/*
 * Wraps JSON-compound replacements in a two-step protocol. IsApplicable accepts a node only while
 * the global Jupyter conversion switch is on, and pushes the accepted node onto the context's
 * ApplicableNodeStack. Replace then pops that entry and passes it, together with the node being
 * replaced, to the subclass's Transform. Replace therefore depends on a successful IsApplicable
 * having run for the same node first. Both steps run inside a log scope when a logger is present,
 * and any exception goes to PySclContextUtils.PerformCatchLogic and comes back as false.
 */
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer
{
    /// <summary>
    /// Both type arguments must be classes so the popped stack entry can be converted with `as
    /// TInput`.
    /// </summary>
    public abstract class JsonReplacerBase<TInput, TOutput> : ReplaceAstDelegate<TInput, TOutput, IPySclReplacerContext> where TInput : class, IJsonCompound where TOutput : class, IJsonCompound
    {
        protected readonly PyEmit Py = PyEmit.Instance;
        protected readonly JupyterEmit Jupyter = JupyterEmit.Instance;
        protected readonly SclEmit Scl = SclEmit.Instance;

        /// <summary>
        /// originalNode is the entry pushed by IsApplicable, or null when the popped object is not
        /// a TInput; returning false means no result was produced.
        /// </summary>
        protected abstract bool Transform(TInput node, IPySclReplacerContext ctx, TInput originalNode, out TOutput result);

        public override int Priority => 14;

        /// <summary>
        /// Forwarded to PerformCatchLogic when an exception is caught; it stays false unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual bool IsScope => false;

        protected override bool IsApplicable(TInput node, IPySclReplacerContext ctx)
        {
            try
            {
                var currentLogger = ctx.Logger;
                currentLogger?.OpenLogScope($"START is applicable of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
                // Applicability depends only on this global flag, never on the node's content.
                var isApplicable = EnableJupyterConversionManager.IsActive;
                if (isApplicable)
                {
                    // A node is pushed only when it is accepted, so each push lines up with
                    // exactly one pop in Replace.
                    ctx.ApplicableNodeStack.Push(node);
                }

                return isApplicable;
            }
            catch (Exception e)
            {
                PySclContextUtils.PerformCatchLogic(ctx, nameof(IsApplicable), node, IsScope, e);
                return false;
            }
            finally
            {
                var currentLogger = ctx.Logger;
                currentLogger?.CloseLogScope($"FINISH is applicable of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            }
        }

        protected override bool Replace(TInput node, IPySclReplacerContext ctx, out TOutput result)
        {
            try
            {
                var currentLogger = ctx.Logger;
                currentLogger?.OpenLogScope($"START transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
                // Takes the most recently pushed node; an exception here is handled by the catch
                // below and yields false.
                var originalNode = ctx.ApplicableNodeStack.Pop() as TInput;
                return Transform(node, ctx, originalNode, out result);
            }
            catch (Exception e)
            {
                PySclContextUtils.PerformCatchLogic(ctx, nameof(Replace), node, IsScope, e);
                // The out parameter must be assigned even on failure, so it is set to null.
                result = default;
                return false;
            }
            finally
            {
                var currentLogger = ctx.Logger;
                currentLogger?.CloseLogScope($"FINISH transformation of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            }
        }
    }
}
