/*
 * Gives a package object its own scope across the three passes. The first pass pushes the object's
 * name onto the qualified-name and scope-name stacks. It then reopens an existing scope symbol
 * found under the full qualified name, or else creates a package symbol whose package name is the
 * qualified name minus its last segment. The second pass sets the symbol's type when it is still
 * unresolved, uses an unresolved symbol when the name is not found, and reopens the resolver and
 * loader scopes. The final pass reopens only the scopes. Each exit handler closes that pass's
 * scopes and pops whatever its visit pushed.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclPackageObjectLoader : SclLoaderDelegate<SclPackageObject>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void Visit1(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        ctx.QualifiedNameStack.Push(name);
        ctx.ScopeNameStack.Push(name);

        // The lookup uses the qualified name after the push, so it includes the object's own name.
        var symbol = ctx.SymbolResolver.GetSymbol(ctx.CurrentQualifiedName, true) as ISclScopeSymbol;
        ISclSymbol scopeSymbol;
        if (symbol is not null && symbol is IScope)
        {
            scopeSymbol = symbol;
            // A scope that is found is reopened directly on the loader instead of being added
            // again.
            ctx.SymbolTableLoader.OpenScope(symbol);
        }
        else
        {
            scopeSymbol = CreateSymbol(node, ctx);
            ctx.SymbolTableLoader.AddSymbol(scopeSymbol);
        }
        ctx.ScopeSymbolStack.Push(scopeSymbol as ISclScopeSymbol);
    }

    protected override void ExitNode1(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        MustCloseLoaderScope(ctx);
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    protected override void Visit2(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        // Here the lookup is by the simple name, starting from the resolver's current scope.
        var symbol = ctx.SymbolResolver.GetSymbol(name, true);

        //convert the global scope package object to a scope symbol
        if (symbol is ISclSymbolWithType symbolWithType && SclSymbolResolver.IsUnresolvedType(symbolWithType.ResolveType(ctx.SymbolResolver)))
        {
            // The type becomes the type symbol registered under the symbol's own full name, or
            // null when that lookup finds no type symbol.
            var symbolFound = ctx.SymbolResolver.GetSymbol(symbol.FullName, true) as ISclTypeSymbol;
            symbolWithType.SetType(symbolFound);
        }
        else if (symbol is null)
        {
            symbol = GetUnresolvedSymbol(name, ctx, Origin.Output);
        }

        this.MustOpenResolverScope(name, ctx);
        MustOpenLoaderScope(symbol as SclScopeSymbol, ctx);

        // ExitNode2 pops these three stacks and closes the two scopes opened above.
        ctx.ScopeNameStack.Push(name);
        ctx.ScopeSymbolStack.Push(symbol as ISclScopeSymbol);
        ctx.QualifiedNameStack.Push(name);
    }

    protected override void ExitNode2(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        this.MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
        ctx.ScopeNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
        ctx.QualifiedNameStack.Pop();
    }

    protected override void FinalVisit(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        var symbol = ctx.SymbolResolver.GetSymbol(name, true);

        // No type fix-up happens in this pass; only a missing symbol is replaced before the scopes
        // are reopened.
        if (symbol is null)
        {
            symbol = GetUnresolvedSymbol(name, ctx, Origin.Output);
        }

        this.MustOpenResolverScope(name, ctx);
        MustOpenLoaderScope(symbol as SclScopeSymbol, ctx);
    }

    protected override void FinalExitNode(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        this.MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
    }

    private ISclSymbol CreateSymbol(SclPackageObject node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        var fullName = ctx.CurrentQualifiedName;
        // We'll be able to get symbols from our loaded library with this.SymbolResolver.GetSymbol
        var symbolFound = ctx.SymbolResolver.GetSymbol(fullName, true);

        // Example: fullName a.b.obj and name obj give 7 - 3 - 1 = 3, so the package name is a.b.
        // When fullName is just obj, the index is -1 and the package name is empty.
        var separatorIndex = fullName.Length - name.Length - 1;
        var packageName = separatorIndex > 0 ? fullName.Substring(0, separatorIndex) : string.Empty;
        return new SclPackageSymbol(name, fullName, ctx.CurrentLibraryName, packageName, ctx.CurrentOrigin);
    }
}
