/*
 * Gives each lambda expression its own nested function scope across the three passes. The first
 * pass creates a function symbol named from the lambda and the current source locator, and
 * attaches one untyped parameter symbol per parameter name. It also pushes the lambda onto the
 * qualified-name and scope-symbol stacks. The second pass finds the same symbol by recomputing
 * that name and reopens its resolver and loader scopes, and the final pass reopens only the
 * scopes. Each exit handler closes that pass's scopes and pops whatever its visit pushed.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.Scala.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclExprLambdaLoader : SclLoaderDelegate<SclExprLambda>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void Visit1(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        // The name must come out the same in every pass, because Visit2 and FinalVisit find the
        // symbol only by recomputing it.
        var lambdaName = node.GetLambdaName(ctx.CurrentItem.Source.GetLocatorToken());
        // Parameters are built before the lambda name is pushed, so each parameter's full name is
        // the enclosing qualified name plus the parameter name, without the lambda name in it.
        var parameterSymbols = GetLambdaParameters(node, ctx);
        ctx.QualifiedNameStack.Push(lambdaName);
        // The full name is read after the push and so ends with the lambda name; the symbol starts
        // with no type and nested scope kind.
        var lambdaSymbol = new SclFunctionSymbol(lambdaName, ctx.CurrentQualifiedName, ctx.CurrentLibraryName, ctx.CurrentPackageName, ctx.CurrentOrigin, null, SclScopeKind.Nested, ctx.CurrentAccessModifier, [], 1, false);
        ctx.SymbolTableLoader.AddSymbol(lambdaSymbol);
        ctx.ScopeSymbolStack.Push(lambdaSymbol);
        foreach (var parameter in parameterSymbols)
        {
            lambdaSymbol.AddSymbol(parameter);
            // Each parameter becomes both a member of the lambda's scope and an entry in its
            // parameter list, in source order.
            lambdaSymbol.ParameterTypes.Add(parameter);
        }
    }

    protected override void ExitNode1(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        MustCloseLoaderScope(ctx);
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    protected override void Visit2(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        var lambdaName = node.GetLambdaName(ctx.CurrentItem.Source.GetLocatorToken());
        var scopeSymbol = ctx.SymbolResolver.GetSymbol(lambdaName, true) as ISclScopeSymbol;
        this.MustOpenResolverScope(lambdaName, ctx);
        this.MustOpenLoaderScope(scopeSymbol, ctx);
        // ExitNode2 closes both scopes opened here and pops both stack entries pushed here.
        ctx.ScopeSymbolStack.Push(scopeSymbol);
        ctx.QualifiedNameStack.Push(lambdaName);
    }

    protected override void ExitNode2(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        this.MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    protected override void FinalVisit(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        // Unlike Visit2, this pass pushes nothing onto the stacks, so FinalExitNode only closes
        // the two scopes.
        var lambdaName = node.GetLambdaName(ctx.CurrentItem.Source.GetLocatorToken());
        var scopeSymbol = ctx.SymbolResolver.GetSymbol(lambdaName, true) as ISclScopeSymbol;
        this.MustOpenResolverScope(lambdaName, ctx);
        this.MustOpenLoaderScope(scopeSymbol, ctx);
    }

    protected override void FinalExitNode(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        this.MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
    }

    private IList<ISclSymbol> GetLambdaParameters(SclExprLambda node, ISclSymbolTableLoaderContext ctx)
    {
        var parameters = new List<ISclSymbol>();
        foreach (var parameterName in node.GetParameterNames())
        {
            var parameter = new SclParamSymbol(parameterName, ctx.CurrentQualifiedName + "." + parameterName, ctx.CurrentLibraryName, ctx.CurrentPackageName, ctx.CurrentOrigin, null, false, false, false, false);
            parameters.Add(parameter);
        }
        return parameters;
    }
}
