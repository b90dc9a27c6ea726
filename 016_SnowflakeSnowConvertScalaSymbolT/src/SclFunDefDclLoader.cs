// Not in the first commit: written from its callers. Loads a function declaration or definition
// (def f(a: T): R) as a function scope named by its signature, the name the converters open it by
// (052 SymbolUtils.GetFunctionFullyQualifiedName: "f(T1,T2)" with each parameter type's full name).
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclFunDefDclLoader : SclLoaderDelegate<ISclFunDefDcl>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void Visit1(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
    {
        var paramTypes = node.GetParamTypes().Select(p => GetUnresolvedSymbol(p, ctx)).ToList();
        var name = node.GetName() + "(" + string.Join(",", paramTypes.Select(p => p.FullName)) + ")";
        ctx.QualifiedNameStack.Push(name);
        var symbol = new SclFunctionSymbol(name, ctx.CurrentQualifiedName, ctx.CurrentLibraryName, ctx.CurrentPackageName,
            ctx.CurrentOrigin, null, SclScopeKind.Nested, ctx.CurrentAccessModifier, paramTypes, node.GetParamListCount());
        ctx.SymbolTableLoader.AddSymbol(symbol);
        ctx.ScopeSymbolStack.Push(symbol);
    }

    protected override void ExitNode1(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
    {
        MustCloseLoaderScope(ctx);
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    protected override void Visit2(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
    {
        var name = GetName(node, ctx);
        this.MustOpenResolverScope(name, ctx);
        this.MustOpenLoaderScope(ctx.SymbolResolver.GetSymbol(name, true) as ISclScopeSymbol, ctx);
        ctx.ScopeSymbolStack.Push(ctx.SymbolResolver.GetSymbol(name, true) as ISclScopeSymbol);
        ctx.QualifiedNameStack.Push(name);
        // The written result type (def f(..): R), looked up once every type of the sources exists, so
        // a call chain resolves through the function's type (SclFunctionSymbol.ResolveType).
        if (ctx.CurrentScopeSymbol is ISclFunctionSymbol function && node.GetTypeName() is { } typeName)
            function.SetType(ctx.SymbolResolver.GetSymbol(typeName) as ISclTypeSymbol);
    }

    protected override void ExitNode2(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
    {
        this.MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    protected override void FinalVisit(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
    {
        var name = GetName(node, ctx);
        this.MustOpenResolverScope(name, ctx);
        this.MustOpenLoaderScope(ctx.SymbolResolver.GetSymbol(name, true) as ISclScopeSymbol, ctx);
    }

    protected override void FinalExitNode(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
    {
        this.MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
    }

    private string GetName(ISclFunDefDcl node, ISclSymbolTableLoaderContext ctx)
        => node.GetName() + "(" + string.Join(",", node.GetParamTypes().Select(p => GetUnresolvedSymbol(p, ctx).FullName)) + ")";
}
