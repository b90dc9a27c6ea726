// Not in the first commit: written from its caller. Loads an import (import a.b.C, import a.b._) as the alias symbol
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
            AddAlias(importId.Id.Text, node.GetName(), ctx);
        // A wildcard brings the members themselves, as SclSymbolResolver.ImportDefaults does for the default packages.
        else if (node is SclImportExprUnderscore && ctx.SymbolResolver.GetSymbolFromFullName(node.StableId.GetName()) is SclScopeSymbol scope)
            foreach (var member in scope.NamedSymbols().Where(s => s is ISclSymbol && ctx.SymbolTableLoader.ScopeStack.Peek().GetSymbol(s.Key) == null).ToArray())
                ctx.SymbolTableLoader.ScopeStack.Peek().AddSymbol(member);
    }

    private static void AddAlias(string name, string sourceFullName, ISclSymbolTableLoaderContext ctx)
        => ctx.SymbolTableLoader.AddSymbol(new SclAliasSymbol(name, sourceFullName, ctx.CurrentLibraryName, ctx.CurrentPackageName,
            ctx.CurrentOrigin, sourceFullName));
}
