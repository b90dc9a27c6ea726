/*
 * Builds one package symbol per dot-separated component of a package clause and leaves every one
 * of them open as a nested scope. In the first pass each component is pushed onto the
 * qualified-name stack and looked up by its full qualified name. Existing symbols are reused only
 * up to the first component that has to be created; every later component gets a new symbol. The
 * second and final passes look each component up by its simple name inside the previous
 * component's scope and set the current package name. The exit handlers are empty, so scopes and
 * stack entries stay in place until SclUnitLoader's exits unwind them.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclPackageLoader : SclLoaderDelegate<SclPackage>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void Visit1(SclPackage node, ISclSymbolTableLoaderContext ctx)
    {
        var components = node.GetName().Split('.');
        var isFirst = true;
        var fqNameList = new List<string>();
        foreach (var item in components)
        {
            ctx.QualifiedNameStack.Push(item);

            // The lookup runs after the push, so it uses the qualified name that ends with this
            // component.
            var symbol = ctx.SymbolResolver.GetSymbol(ctx.CurrentQualifiedName, true) as ISclScopeSymbol;
            if (symbol is not null && isFirst)
            {
                MustOpenLoaderScope(symbol, ctx);
                MustOpenResolverScope(item, ctx);
            }
            else
            {
                // Example for a.b.c when nothing exists yet: a gets package name "", b gets "a"
                // and c gets "a.b", because fqNameList holds only the components before the
                // current one.
                symbol = new SclPackageSymbol(item, ctx.CurrentQualifiedName, ctx.CurrentLibraryName, string.Join(".", fqNameList), ctx.CurrentOrigin);
                ctx.SymbolTableLoader.AddSymbol(symbol);
                MustOpenResolverScope(item, ctx);
                isFirst = false;
            }
            fqNameList.Add(item);
            ctx.ScopeSymbolStack.Push(symbol);
        }

        // The full dotted name becomes the current package, which later symbols in this unit read
        // as their package name.
        ctx.CurrentPackageName = node.GetName();
    }

    protected override void ExitNode1(SclPackage node, ISclSymbolTableLoaderContext ctx)
    {
    }

    protected override void Visit2(SclPackage node, ISclSymbolTableLoaderContext ctx)
    {
        var components = node.GetName().Split('.');
        ctx.CurrentPackageName = node.GetName();

        foreach (var item in components)
        {
            // The lookup runs before this component's resolver scope is opened, so it searches
            // inside the scope opened for the previous component.
            var symbol = ctx.SymbolResolver.GetSymbol(item, true) as ISclScopeSymbol;
            this.MustOpenResolverScope(item, ctx);
            MustOpenLoaderScope(symbol, ctx);
            ctx.QualifiedNameStack.Push(item);
            ctx.ScopeSymbolStack.Push(symbol);
        }
    }

    protected override void ExitNode2(SclPackage node, ISclSymbolTableLoaderContext ctx)
    {
    }

    protected override void FinalVisit(SclPackage node, ISclSymbolTableLoaderContext ctx)
    {
        var components = node.GetName().Split('.');
        ctx.CurrentPackageName = node.GetName();

        foreach (var item in components)
        {
            // Components that are not found are skipped, and nothing is pushed onto the stacks in
            // this pass.
            var symbol = ctx.SymbolResolver.GetSymbol(item, true) as ISclScopeSymbol;
            if (symbol is not null)
            {
                this.MustOpenResolverScope(item, ctx);
                MustOpenLoaderScope(symbol, ctx);
            }
        }
    }

    protected override void FinalExitNode(SclPackage node, ISclSymbolTableLoaderContext ctx)
    {
    }
}
