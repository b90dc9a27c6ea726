/*
 * Base for replacers that track symbol scopes while the AST is visited: they never replace a node,
 * but open a resolver scope before the node's children and close one after them. Subclasses choose
 * the scope name or count by overriding OpenScope(T, ctx) or CloseScope. A failure in either hook
 * is logged through PerformCatchLogic, and the visitor is told to skip children.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
/// Abstract class for replacers that create a new scope.
/// </summary>
/// <typeparam name="T">Type of the AST node</typeparam>
public abstract class SclReplacerScope<T> : SclReplacer<T,T> where T : class, ISclCompound
{
    /// <summary>
    /// High priority replacer
    /// </summary>
    public override int Priority => 1;

    protected override bool ShouldTransform(T node, PySclReplacerContext context) => true;

    /// <summary>
    /// Returning false with a default result leaves the node unchanged, so all of this replacer's
    /// work happens in BeforeChildren and AfterChildren.
    /// </summary>
    protected override bool Transform(T node, PySclReplacerContext context, T originalNode, [NotNullWhen(true)] out T result)
    {
        result = default;
        return false;
    }

    protected override void BeforeChildren(T node, PySclReplacerContext ctx)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START before children of '{node.GetName()}' - ['{ctx.CurrentFileName}']",ctx.CurrentFileName);
            OpenScope(node, ctx);
        }
        catch (Exception e)
        {
            // When opening fails, this node's children are skipped, and the error is passed on
            // with IsScope.
            ctx.Visitor.SkipChildren(true);
            PySclContextUtils.PerformCatchLogic(ctx, "OpenScope",node,IsScope,e);
        }
        finally
        {
            // Runs in finally, so the log scope opened above is closed even when OpenScope throws.
            ctx.Logger?.CloseLogScope($"FINISH before children of '{node.GetName()}' - ['{ctx.CurrentFileName}']",ctx.CurrentFileName);
        }
    }

    protected override void AfterChildren(T node, PySclReplacerContext ctx)
    {
        try
        {
            ctx.Logger?.OpenLogScope($"START after children for '{node.GetName()}' - ['{ctx.CurrentFileName}']",ctx.CurrentFileName);
            CloseScope(node, ctx);
        }
        catch (Exception e)
        {
            ctx.Visitor.SkipChildren(true);
            PySclContextUtils.PerformCatchLogic(ctx, "CloseScope",node,IsScope,e);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH after children for '{node.GetName()}' - ['{ctx.CurrentFileName}']",ctx.CurrentFileName);

        }
    }

    protected void OpenScope(string name, IPySclReplacerContext ctx)
    {
        // A false result from the resolver becomes an InvalidOperationException, which the
        // BeforeChildren catch handles.
        if (!ctx.SclSymbolResolver.OpenScope(name))
        {
            throw new InvalidOperationException(ErrorMessageUtils.GetExceptionOpenScopeErrorMessage(name));
        }
    }

    /// <summary>
    /// By default the scope is named after node.GetName(); overrides may compute a different name
    /// or open several scopes.
    /// </summary>
    protected virtual void OpenScope(T node, IPySclReplacerContext ctx)
    {
        var scopeName = node.GetName();
        OpenScope(scopeName, ctx);
    }

    protected virtual void CloseScope(T node, IPySclReplacerContext ctx)
    {
        // A false result from the resolver becomes an exception, which the AfterChildren catch
        // handles.
        if (!ctx.SclSymbolResolver.CloseScope())
        {
            throw new InvalidOperationException(ErrorMessageUtils.GetExceptionOpenScopeErrorMessage(node.GetName()));
        }
    }
}
