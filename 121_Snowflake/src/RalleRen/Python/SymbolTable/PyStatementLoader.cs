/*
 * Base class for statements that form their own scope. In the first phase it creates a
 * PyStatementScopeSymbol named by the node, keyed by the current qualified name, and registers and
 * opens it. It also pushes that symbol on SymbolStackForParameters. Every later phase looks the
 * symbol up by the same name and reopens it, so nested nodes resolve inside it. Each ExitNode
 * closes what the matching Visit opened.
 */
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public abstract class PyStatementLoader<T> : PyLoaderDelegate<T>
    where T : class, IPyScopeStatement
{
    protected override bool IsScope => true;

    protected override void Visit1(T node, IPyLoaderContext ctx)
    {
        // The name must come out the same in every phase, because Visit2 finds the symbol by this
        // name alone.
        var name = node.GetScopeName(ctx.CurrentItem.Source.GetLocatorToken());

        var symbol = new PyStatementScopeSymbol(
            name,
            ctx.PrefixWithCurrentQualifiedName(name),
            ctx.CurrentPackageName,
            ctx.Repository,
            ctx.CurrentOrigin
        );

        ctx.Open(symbol, IsScope);
        ctx.SymbolStackForParameters.Push(symbol);
    }

    protected override void ExitNode1(T node, IPyLoaderContext ctx)
    {
        ctx.Close(IsScope);
        // This mirrors the push in Visit1 and keeps SymbolStackForParameters balanced with the
        // scope stack.
        ctx.SymbolStackForParameters.Pop();
    }

    protected override void Visit2(T node, IPyLoaderContext ctx)
    {
        var name = node.GetScopeName(ctx.CurrentItem.Source.GetLocatorToken());

        var symbol = ctx.SymbolResolver.GetSymbol(name);

        ctx.Open(symbol, IsScope);
    }

    protected override void ExitNode2(T node, IPyLoaderContext ctx)
    {
        ctx.Close(IsScope);
    }

    /// <summary>
    /// Phases 3, 4 and the final visit all reuse the Visit2 lookup-and-reopen and its matching
    /// close.
    /// </summary>
    protected override void Visit3(T node, IPyLoaderContext ctx)
    {
        Visit2(node, ctx);
    }

    protected override void ExitNode3(T node, IPyLoaderContext ctx)
    {
        ExitNode2(node, ctx);
    }

    protected override void Visit4(T node, IPyLoaderContext ctx)
    {
        Visit2(node, ctx);
    }

    protected override void ExitNode4(T node, IPyLoaderContext ctx)
    {
        ExitNode2(node, ctx);
    }

    protected override void FinalVisit(T node, IPyLoaderContext ctx)
    {
        Visit2(node, ctx);
    }

    protected override void FinalExitNode(T node, IPyLoaderContext ctx)
    {
        ExitNode2(node, ctx);
    }
}
