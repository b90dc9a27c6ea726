/*
 * Loads symbols for type alias definitions in two passes. Visit1 pushes the alias name, adds an
 * untyped static alias symbol, pushes it and overwrites any inheritance entry under its full name
 * with one that has no parents; ExitNode1 closes the loader scope and pops. Visit2 resolves the
 * aliased type if it is still unresolved, copies that type's members into the loader, opens the
 * resolver scope and sets the this(...) functions to the resolved type; ExitNode2 closes that
 * scope and pops.
 */
using Snowflake.SnowConvert.Scala.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclDefTypeDefLoader : SclLoaderDelegate<SclDefTypeDef>
{
    public override int Priority => 0;

    protected override void Visit1(SclDefTypeDef node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();

        //Push
        ctx.QualifiedNameStack.Push(name);
        ctx.ScopeNameStack.Push(name);

        //Create symbol
        var typeSym = new SclTypeAliasSymbol(
            name,
            ctx.CurrentQualifiedName,
            ctx.CurrentLibraryName,
            ctx.CurrentPackageName,
            ctx.CurrentOrigin,
            null,
            SclScopeKind.Static,
            ctx.CurrentAccessModifier);
        ctx.SymbolTableLoader.AddSymbol(typeSym);

        //Push symbol
        ctx.ScopeSymbolStack.Push(typeSym);

        //Add inheritance dependency
        ctx.InheritanceDependencyDict[ctx.CurrentScopeSymbol.FullName] = new SymbolDependencyInfo(ctx.CurrentScopeSymbol, []);
    }

    protected override void ExitNode1(SclDefTypeDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Close loader scope
        MustCloseLoaderScope(ctx);

        //Pop
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    /// <summary>
    /// Unlike the class loader, this pass pushes only the scope name and the symbol, not the
    /// qualified name, and opens no loader scope. That is why ExitNode2 pops two stacks and closes
    /// one scope.
    /// </summary>
    protected override void Visit2(SclDefTypeDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Get symbol
        var name = node.GetName();
        var sym = ctx.SymbolResolver.GetSymbol(name);
        if (sym is ISclSymbolWithType symWithType
            && SclSymbolResolver.IsUnresolvedType(symWithType.ResolveType(ctx.SymbolResolver)))
        {
            var t = ResolveType(node, ctx);
            symWithType.SetType(t);
            AddReferencedSymbols(t, ctx);
        }
        else if (sym is null)
        {
            sym = GetUnresolvedSymbol(name, ctx, Enums.Origin.Source);
        }
        
        //Push
        MustOpenResolverScope(name, ctx);
        ctx.ScopeNameStack.Push(name);
        ctx.ScopeSymbolStack.Push(sym as ISclScopeSymbol);

        //Resolve constructor return types
        ResolveReturnTypeForConstructors((sym as ISclSymbolWithType).ResolveType(ctx.SymbolResolver), ctx);
    }

    protected override void ExitNode2(SclDefTypeDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Fake close scopes
        MustCloseResolverScope(ctx);

        //Pop
        ctx.ScopeNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    private ISclTypeSymbol ResolveType(SclDefTypeDef node, ISclSymbolTableLoaderContext ctx, bool supportUndefined = false)
    {
        var typeName = node.GetTypeName();

        ISclTypeSymbol? res;
        // Without a written type name, the alias's TypeDef node is resolved directly.
        if (typeName is null)
        {
            res = ctx.SymbolResolver.ResolveType(node.TypeDef);
        }
        else
        {
            res = ctx.SymbolResolver.GetSymbol(typeName) as ISclTypeSymbol;
        }

        if (supportUndefined && res is null)
        {
            res = GetUnresolvedSymbol(typeName, ctx, Enums.Origin.Source);
        }
        return res;
    }

    /// <summary>
    /// Adds each member returned by GetAllSymbols on the target type's scope. After a member that
    /// is itself a scope, the loader scope is closed, so the next member is not nested inside it. A
    /// target that is not a scope adds nothing.
    /// </summary>
    private void AddReferencedSymbols(ISclTypeSymbol typeSymbol, ISclSymbolTableLoaderContext ctx)
    {
        var innerSymbols = (typeSymbol as ISclScopeSymbol)?.GetAllSymbols().ToList();
        if (innerSymbols != null)
        {
            foreach (var innerSymbol in innerSymbols)
            {
                ctx.SymbolTableLoader.AddSymbol(innerSymbol);
                if (innerSymbol is ISclScopeSymbol)
                {
                    MustCloseLoaderScope(ctx);
                }
            }
        }
    }

    /// <summary>
    /// Sets every this(...) function the resolver returns to the alias's resolved type.
    /// </summary>
    private void ResolveReturnTypeForConstructors(ISclTypeSymbol typeSymbol, ISclSymbolTableLoaderContext ctx)
    {
        foreach (var symbol in ctx
            .SymbolResolver
            .GetSymbols()
            .OfType<ISclFunctionSymbol>()
            .Where(s => s.Name.StartsWith("this(")))
        {
            symbol.SetType(typeSymbol);
        }
    }
}
