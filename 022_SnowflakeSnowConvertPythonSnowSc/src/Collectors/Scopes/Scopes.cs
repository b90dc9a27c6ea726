/*
 * Keeps the symbol resolver's current scope in step with the Scala tree walk.
 * SclCollectorScopeBase opens a scope when the walker enters a compound node and closes it on
 * exit, and each subclass decides only the scope name. A false result from the resolver's
 * OpenScope or CloseScope is turned into an exception, which the enter and exit handlers catch and
 * log. Package scopes differ: SclPackageCollector opens one per name segment and counts them in
 * the shared context, and SclUnitCollector closes that many when its unit ends.
 * SclTmplDefCollector also keeps ctx.ClassStack in step with its scopes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;
using SearchState = Zenletia.Common.Tools.SearchState;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Scopes;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public abstract class SclCollectorScopeBase<T> : SclCollectorBase<T> where T : class, ISclCompound
{
    protected abstract void OpenScope(T node, IPySclCollectorContext ctx);

    protected override bool IsScope => true;

    // Nodes whose scope failed to open; ExitNode closes none for them.
    private readonly HashSet<T> nodesWithoutScope = new HashSet<T>(ReferenceEqualityComparer.Instance);

    protected override void EnterNode(T node, IPySclCollectorContext ctx)
    {
        // Nodes that failed to parse open no scope, and ExitNode closes none for them.
        if (node.IsError)
        {
            return;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START enter node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            OpenScope(node, ctx);
        }
        catch (Exception error)
        {
            // The children are skipped, and the node is remembered by reference identity, so
            // ExitNode will not close a scope that was never opened and unbalance the open and
            // close calls.
            ctx.Visitor.SkipChildren();
            nodesWithoutScope.Add(node);
            ctx.PerformCatchLogic("OpenScope", node, IsScope, error);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH enter node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

    protected override void ExitNode(T node, IPySclCollectorContext ctx)
    {
        // A unit still closes the package scopes opened by its children.
        if ((node.IsError && node is not SclUnit) || nodesWithoutScope.Remove(node))
        {
            // Error nodes other than units never opened a scope. Remove both tests for and forgets
            // a node whose OpenScope failed.
            return;
        }

        try
        {
            ctx.Logger?.OpenLogScope($"START exit node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            CloseScope(node, ctx);
        }
        catch (Exception error)
        {
            // A failed close also skips the remaining children and goes to PerformCatchLogic, as a
            // failed open does.
            ctx.Visitor.SkipChildren();
            ctx.PerformCatchLogic("CloseScope", node, IsScope, error);
        }
        finally
        {
            ctx.Logger?.CloseLogScope($"FINISH exit node of '{node.GetName()}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

    /// <summary>
    /// Scope collectors record nothing by default; the package and unit collectors override this.
    /// </summary>
    protected override void Collect(T node, IPySclCollectorContext ctx)
    {
    }

    /// <summary>
    /// Turns a false result from the resolver into an InvalidOperationException, which EnterNode
    /// catches.
    /// </summary>
    protected void OpenScope(string name, IPySclCollectorContext ctx)
    {
        if (!ctx.SclSymbolResolver.OpenScope(name))
        {
            throw new InvalidOperationException(ErrorMessageUtils.GetExceptionOpenScopeErrorMessage(name));
        }
    }

    /// <summary>
    /// Makes one resolver CloseScope call per node, matching the single open most subclasses make.
    /// The package and unit collectors override it because package scopes are counted instead.
    /// </summary>
    protected virtual void CloseScope(T node, IPySclCollectorContext ctx)
    {
        if (!ctx.SclSymbolResolver.CloseScope())
        {
            throw new InvalidOperationException(ErrorMessageUtils.GetExceptionCloseScopeErrorMessage(node.GetName()));
        }
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclDefTypeDefCollector : SclCollectorScopeBase<SclDefTypeDef>
{
    protected override void OpenScope(SclDefTypeDef node, IPySclCollectorContext ctx)
    {
        var fullQualifiedName = node.GetName();
        OpenScope(fullQualifiedName, ctx);
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclExprLambdaCollector : SclCollectorScopeBase<SclExprLambda>
{
    protected override void OpenScope(SclExprLambda node, IPySclCollectorContext ctx)
    {
        // Because of the null-forgiving operator, a null CurrentItem throws here, and EnterNode
        // treats that as a failed open.
        var lambdaName = node.GetLambdaName(ctx.CurrentItem!.Source.GetLocatorToken());
        OpenScope(lambdaName, ctx);
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclFunDefDclCollector : SclCollectorScopeBase<ISclFunDefDcl>
{
    protected override void OpenScope(ISclFunDefDcl node, IPySclCollectorContext ctx)
    {
        var fullyQualifiedName = GetFunctionFullyQualifiedName(node, ctx);
        OpenScope(fullyQualifiedName, ctx);
    }

    /// <summary>
    /// Builds "name(types)" with the types joined by commas and no spaces, each replaced by its
    /// resolved full name when found. For f(a: A, b: B) where only A resolves, to "p.A", the scope
    /// is "f(p.A,B)".
    /// </summary>
    private string GetFunctionFullyQualifiedName(ISclFunDefDcl node, IPySclCollectorContext ctx)
    {
        var functionName = node.GetName();
        var joinedParams = GetJoinedParams(node.GetParamTypes(), ctx);

        return $"{functionName}({joinedParams})";
    }

    private string GetJoinedParams(string[] parameterTypeNames, IPySclCollectorContext ctx)
    {
        List<string> parameterTypes = new();
        foreach (var paramType in parameterTypeNames)
        {
            var parameterType = ctx.SclSymbolResolver.GetSymbol(paramType);
            parameterTypes.Add(parameterType?.FullName ?? paramType);
        }

        var joinedParams = string.Join(",", parameterTypes);
        return joinedParams;
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclNotebookCollector : SclCollectorScopeBase<SclNotebook>
{
    protected override void OpenScope(SclNotebook node, IPySclCollectorContext ctx)
    {
        var notebookScopeName = ScopeHelper.GetNotebookScopeName(ctx.CurrentFileName, ctx.InputPath);
        OpenScope(notebookScopeName, ctx);
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclPackageCollector : SclCollectorScopeBase<SclPackage>
{
    protected override void OpenScope(SclPackage node, IPySclCollectorContext ctx)
    {
        var packageFullName = node.GetName();
        ctx.ScalaCurrentPackageName = packageFullName;
        // Each dot-separated segment opens a nested scope and bumps ctx.PackageScopesOpened, so
        // "a.b.c" opens a, then b, then c, and adds 3. The count rises only after a successful
        // open, so if a segment fails, the unit later closes just the scopes that did open.
        var nameParts = packageFullName.Split('.');
        foreach (var name in nameParts)
        {
            OpenScope(name, ctx);
            ctx.PackageScopesOpened++;
        }
    }

    protected override void CloseScope(SclPackage node, IPySclCollectorContext ctx)
    {
        // package scopes are closed at the end of the
        // Unit visit.
    }

    protected override void Collect(SclPackage node, IPySclCollectorContext ctx)
    {
        var packageFullName = node.GetName();
        ctx.ScalaCurrentPackageName = packageFullName;
        AddPackageToInventory(ctx, packageFullName);
    }

    private void AddPackageToInventory(IPySclCollectorContext ctx, string fullQualifiedPackageName)
    {
        // One packages inventory row per package clause, tagged as Scala and tied to the current
        // project and file.
        var packageItem = new PackagesInventoryItem
        {
            Element = fullQualifiedPackageName,
            ProjectId = ctx.ProjectId,
            FileId = ctx.GetCurrentFileId(),
            Technology = Technology.Scala.ToString()
        };
        ctx.PackagesInventoryStorage.AddItem(packageItem);
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclTmplDefCollector : SclCollectorScopeBase<SclTmplDef>
{
    protected override void OpenScope(SclTmplDef node, IPySclCollectorContext ctx)
    {
        // The name is pushed only after the scope opens. If opening throws, the node is remembered
        // as scopeless, so CloseScope and its Pop never run and ClassStack stays balanced.
        var className = node.GetName();
        OpenScope(className, ctx);
        ctx.ClassStack.Push(className);
    }

    protected override void CloseScope(SclTmplDef node, IPySclCollectorContext ctx)
    {
        // Pops before the resolver close, so ClassStack drops the class even when closing the
        // scope throws.
        ctx.ClassStack.Pop();
        base.CloseScope(node, ctx);
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclUnitCollector : SclCollectorScopeBase<SclUnit>
{
    protected override void Collect(SclUnit node, IPySclCollectorContext ctx)
    {
        // Adds the current file's entry to the usages inventory.
        AddSparkUsagesInventoryFileItem(ctx);
    }

    /// <summary>
    /// A unit opens no scope of its own; its package clauses open theirs.
    /// </summary>
    protected override void OpenScope(SclUnit node, IPySclCollectorContext ctx)
    {
    }

    protected override void CloseScope(SclUnit node, IPySclCollectorContext ctx)
    {
        // Clears the current package and closes the counted package scopes one by one until the
        // count is zero, making three CloseScope calls after "a.b.c". It then resets
        // LineForEmbedded, so the next unit starts from a clean context.
        ctx.ScalaCurrentPackageName = null;
        while (ctx.PackageScopesOpened > 0)
        {
            base.CloseScope(node, ctx);
            ctx.PackageScopesOpened--;
        }

        ctx.LineForEmbedded = 0;
    }
}
