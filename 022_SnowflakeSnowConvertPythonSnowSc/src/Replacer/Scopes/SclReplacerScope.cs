/*
 * Shared base for scope replacers. They never rewrite a node; instead they push a named scope on
 * the context's symbol resolver before a node's children are visited and pop it afterwards, so
 * lookups in the children happen inside that scope. Subclasses change only how the name is chosen
 * or when scopes close. Failures are logged through PySclContextUtils, and the visitor is told to
 * skip children.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Scopes;

public abstract class SclReplacerScope<T> : SclReplacer<T, T> where T : class, ISclCompound
{
    /// <summary>
    /// Runs at priority 1, below issue replacers at 10.
    /// </summary>
    public override int Priority => 1;

    /// <summary>
    /// This method is used to determine if the current node should be transformed.
    /// </summary>
    protected override bool ShouldTransform(T node, IPySclReplacerContext context)
    {
        // Every node of type T qualifies, because the scope work happens in the children hooks.
        return true;
    }

    /// <summary>
    /// This method is not used to transform the node, it is used to open the scope.
    /// </summary>
    protected override bool Transform(T node, IPySclReplacerContext context, T originalNode,
        out T result)
    {
        // A null result with false reports that no transformation took place.
        result = null;
        return false;
    }

    protected override void BeforeChildren(T node, IPySclReplacerContext ctx)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START before children of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            // Opening can throw when the resolver refuses the name; the catch below handles it.
            OpenScope(node, ctx);
        }
        catch (Exception ex)
        {
            // Skipping children avoids visiting them without the scope they expect.
            ctx.Visitor.SkipChildren(true);
            PySclContextUtils.PerformCatchLogic(ctx, "OpenScope", node, IsScope, ex);
        }
        finally
        {
            // Closing the log scope in finally keeps the START and FINISH messages paired even
            // when opening throws.
            ctx.Logger?.CloseLogScope($"FINISH before children of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

    protected override void AfterChildren(T node, IPySclReplacerContext ctx)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START after children for '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            // Runs after all children, so the scope pushed in BeforeChildren has covered them.
            CloseScope(node, ctx);
        }
        catch (Exception ex)
        {
            ctx.Visitor.SkipChildren(true);
            PySclContextUtils.PerformCatchLogic(ctx, "CloseScope", node, IsScope, ex);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH after children for '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }
    
    protected void OpenScope(string name, IPySclReplacerContext ctx)
    {
        // A false return is turned into an exception so it follows the same catch-and-log path as
        // any other failure.
        if (!ctx.SclSymbolResolver.OpenScope(name))
        {
            throw new InvalidOperationException(ErrorMessageUtils.GetExceptionOpenScopeErrorMessage(name));
        }
    }

    /// <summary>
    /// The default scope name is the node's own GetName; subclasses override this when the scope
    /// name comes from elsewhere.
    /// </summary>
    protected virtual void OpenScope(T node, IPySclReplacerContext ctx)
    {
        var name = node.GetName();
        OpenScope(name, ctx);
    }

    protected virtual void CloseScope(T node, IPySclReplacerContext ctx)
    {
        // CloseScope takes no name, so each call pops whichever scope the resolver has open.
        if (!ctx.SclSymbolResolver.CloseScope())
        {
            throw new InvalidOperationException(ErrorMessageUtils.GetExceptionOpenScopeErrorMessage(node.GetName()));
        }
    }
}
