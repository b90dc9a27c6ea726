/*
 * Base class for AST visitors that gather data from each node of type TNode. Visit wraps the
 * overridable Collect in an opened and closed log scope, start and end debug messages, and
 * exception handling through the context. Subclasses override Collect, which does nothing by
 * default, and may override IsScope to change how failures are handled.
 */
using System;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.Common.Visitors
{
    public abstract class CollectorBase<TNode, TContext> : SearchAstDelegate<TNode, TContext>
        where TNode : class, ICompound
        where TContext : class, ICollectorContext
    {
        public override int Priority => 1;

        /// <summary>
        /// Passed to PerformCatchLogic when Collect throws, so overriding it changes how a failure
        /// is treated.
        /// </summary>
        protected virtual bool IsScope => false;

        public virtual void Collect(TNode node, TContext ctx)
        { }

#pragma warning disable SA1123

        #region Deprecated Methods

        /// <summary>
        /// The log scope is closed in finally, so it is balanced even when collection throws.
        /// Exceptions are not rethrown here; they go to PerformCatchLogic, and what follows depends
        /// on that method.
        /// </summary>
        protected override void Visit(TNode node, TContext ctx)
        {
            try
            {
                ctx.Logger?.OpenLogScope
                (
                    $"START collecting '{node.GetName() ?? string.Empty}' - ['{ctx.CurrentFileName}']",
                    ctx.CurrentFileName
                );

                PrivateCollect(node, ctx);
            }
            catch (Exception e)
            {
                ctx.PerformCatchLogic("Collect", node, IsScope, e);
            }
            finally
            {
                ctx.Logger?.CloseLogScope
                (
                    $"FINISH collecting '{node.GetName()}' - ['{ctx.CurrentFileName}']",
                    ctx.CurrentFileName
                );
            }
        }

        /// <summary>
        /// This is the same as Collect() but with log messages
        /// </summary>
        /// <param name="node">AST node</param>
        /// <param name="ctx">Context</param>
        private void PrivateCollect(TNode node, TContext ctx)
        {
            // The file id and line are computed once, so the start and end debug messages name the
            // same location even if Collect changes the context.
            string fileId = ctx.GetCurrentFileId(false);
            string line = ctx.GetLine(node);
            ctx.Logger?.LogDebug
            (
                $"{ctx.CurrentFileName}₡" +
                $"Start collecting node: {typeof(TNode)}, '{fileId}:{line}'"
            );

            Collect(node, ctx);

            ctx.Logger?.LogDebug
            (
                $"{ctx.CurrentFileName}₡" +
                $"End collecting node: {typeof(TNode)}, '{fileId}:{line}'"
            );
        }   
        #endregion
#pragma warning restore SA1123
    }
}
