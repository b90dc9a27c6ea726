// Not in the first commit: written from its caller. Loads an import (import a.b.C, a.b.{C, D}, a.b._) as the alias symbol
// the resolver follows (SclSymbolResolver.GetSymbolPrivate reads an SclAliasSymbol through its SourceFullName), in the
// scope the import stands in, so the names a file imports resolve in it.
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclImportExprLoader : SclLoaderDelegate<SclImportExpr>
{
    public override int Priority => 0;

    protected override void Visit1(SclImportExpr node, ISclSymbolTableLoaderContext ctx)
    {
        if (node is SclImportExprId importId)
            AddImported(importId.Id.Text, node.StableId.GetName(), importId.Id.Text, ctx);
        // A selector import brings each name it selects, a renamed one (a.b.{C => E}) under its new name; C => _ hides C.
        else if (node is SclImportExprImportSelector importSelector)
        {
            foreach (var selector in importSelector.ImportSelector.ImportSelectors)
            {
                if (selector is SclImportSelectorId selectorId)
                    AddImported(selectorId.Id.Text, node.StableId.GetName(), selectorId.Id.Text, ctx);
                else if (selector is SclImportSelectorLambdaId renamed && renamed.Id2.Text != "_")
                    AddAlias(renamed.Id2.Text, $"{node.StableId.GetName()}.{renamed.Id.Text}", ctx);
            }
        }
        // A wildcard brings the members themselves, as SclSymbolResolver.ImportDefaults does for the default packages.
        else if (node is SclImportExprUnderscore && ctx.SymbolResolver.GetSymbolFromFullName(node.StableId.GetName()) is SclScopeSymbol scope)
            foreach (var member in scope.NamedSymbols().Where(s => s is ISclSymbol && ctx.SymbolTableLoader.ScopeStack.Peek().GetSymbol(s.Key) == null).ToArray())
                ctx.SymbolTableLoader.ScopeStack.Peek().AddSymbol(member);
    }

    // A function is looked up by its signature (col(scala.String)), so a function imported from an object brings its
    // overloads themselves, as a wildcard does; any other member is the alias of its full name.
    private static void AddImported(string name, string stableId, string member, ISclSymbolTableLoaderContext ctx)
    {
        var overloads = (ctx.SymbolResolver.GetSymbolFromFullName(stableId) as SclClassSymbol)?.NamedSymbols()
            .Where(s => s is ISclFunctionSymbol function && function.Name.StartsWith(member + "(")).ToArray() ?? [];
        if (overloads.Length == 0)
            AddAlias(name, $"{stableId}.{member}", ctx);
        foreach (var overload in overloads.Where(s => ctx.SymbolTableLoader.ScopeStack.Peek().GetSymbol(s.Key) == null))
            ctx.SymbolTableLoader.ScopeStack.Peek().AddSymbol(overload);
    }

    private static void AddAlias(string name, string sourceFullName, ISclSymbolTableLoaderContext ctx)
        => ctx.SymbolTableLoader.AddSymbol(new SclAliasSymbol(name, sourceFullName, ctx.CurrentLibraryName, ctx.CurrentPackageName,
            ctx.CurrentOrigin, sourceFullName));
}
