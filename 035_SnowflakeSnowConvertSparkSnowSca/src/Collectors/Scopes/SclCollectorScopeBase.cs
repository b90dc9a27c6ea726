/*
 * Serves as the base for collectors whose Scala nodes open a symbol-resolver scope when the walk
 * enters them and close it when the walk leaves. Subclasses supply OpenScope to name and open the
 * scope, and may override CloseScope. The base wraps both in log scopes and routes failures to
 * skipped children plus the shared catch handling. A node whose open failed is remembered, so its
 * exit does not close a scope it never got and opens and closes on the resolver stay paired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public abstract class SclCollectorScopeBase<T> : SclCollectorBase<T> where T : class, ISclCompound
    {
        protected abstract void OpenScope(T node, IPySclCollectorContext ctx);
        /// <summary>
        /// Passed to the shared catch logic so that failures here are reported as scope failures.
        /// </summary>
        protected override bool IsScope => true;
        // Nodes whose scope failed to open; ExitNode closes none for them.
        private readonly HashSet<T> nodesWithoutScope = new HashSet<T>(ReferenceEqualityComparer.Instance);

        protected override void EnterNode(T node, PySclCollectorContext ctx)
        {
            // Error nodes open no scope, and ExitNode closes none for them.
            if (node.IsError) return;
            try
            {
                ctx.Logger?.OpenLogScope($"START enter node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
                OpenScope(node, ctx);
            }
            catch (Exception exception)
            {
                // The node's children are skipped, and the node is recorded so that its matching
                // exit returns early.
                ctx.Visitor.SkipChildren(true);
                nodesWithoutScope.Add(node);
                PySclContextUtils.PerformCatchLogic(ctx, "OpenScope", node, IsScope, exception);
            }
            finally
            {
                ctx.Logger?.CloseLogScope($"FINISH enter node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            }
        }
        protected override void ExitNode(T node, PySclCollectorContext ctx)
        {
            // A unit still closes the package scopes opened by its children.
            if ((node.IsError && node is not SclUnit) || nodesWithoutScope.Remove(node)) return;
            try
            {
                ctx.Logger?.OpenLogScope($"START exit node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
                CloseScope(node, ctx);
            }
            catch (Exception exception)
            {
                ctx.Visitor.SkipChildren(true);
                // Same handling as on enter, reported under CloseScope.
                PySclContextUtils.PerformCatchLogic(ctx, "CloseScope", node, IsScope, exception);
            }
            finally
            {
                ctx.Logger?.CloseLogScope($"FINISH exit node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            }
        }
        /// <summary>
        /// Scope collectors collect nothing by default; a subclass overrides this when its node
        /// also feeds an inventory.
        /// </summary>
        protected override void Collect(T node, PySclCollectorContext ctx) {}
        protected void OpenScope(string name, IPySclCollectorContext ctx)
        {
            // Throws when the resolver refuses the name, so the failure reaches the catch in
            // EnterNode.
            if (!ctx.SclSymbolResolver.OpenScope(name))
            {
                throw new InvalidOperationException(ErrorMessageUtils.GetExceptionOpenScopeErrorMessage(name));
            }
        }
        protected virtual void CloseScope(T node, IPySclCollectorContext ctx)
        {
            // Closes only the innermost resolver scope. Subclasses that opened several scopes, or
            // none, override this.
            if (!ctx.SclSymbolResolver.CloseScope())
            {
                throw new InvalidOperationException(ErrorMessageUtils.GetExceptionCloseScopeErrorMessage(node.GetName()));
            }
        }
    }
}
