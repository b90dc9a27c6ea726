/*
 * Opens a notebook-level scope named from the source name and the input folder, and creates its
 * symbol in the first pass if it does not exist yet. The second and final passes reopen the same
 * scope by recomputing that name. None of the exit handlers close scopes or pop stacks, so the
 * notebook scope stays open for the nodes visited after it. SclUnitLoader's exit handlers close
 * scopes down to the bottom one.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using System.ComponentModel.Composition;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclNotebookLoader : SclLoaderDelegate<SclNotebook>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void Visit1(SclNotebook node, ISclSymbolTableLoaderContext ctx)
    {
        var notebookName = ctx.SymbolResolver.Source.Name;
        var inputFolder = ctx.InputFolder;
        // The same name computation is repeated in every pass so that each pass lands on the same
        // symbol.
        var scopeName = ScopeHelper.GetNotebookScopeName(notebookName, inputFolder);

        // Check if symbol already exists, otherwise create it
        ISclScopeSymbol? symbol = ctx.SymbolResolver.GetSymbol(scopeName, true) as ISclScopeSymbol;
        ctx.QualifiedNameStack.Push(scopeName);

        // An existing symbol has both its loader and resolver scopes reopened; a new one is added
        // through AddSymbol and only its resolver scope is opened here.
        if (symbol is not null)
        {
            this.MustOpenLoaderScope(symbol, ctx);
            this.MustOpenResolverScope(scopeName, ctx);
        }
        else
        {
            // The scope name serves as the name, the full name and the package name.
            symbol = new SclNotebookSymbol(scopeName, scopeName, ctx.CurrentLibraryName, scopeName, ctx.CurrentOrigin);
            ctx.SymbolTableLoader.AddSymbol(symbol);
            this.MustOpenResolverScope(scopeName, ctx);
        }

        ctx.ScopeSymbolStack.Push(symbol);
    }

    protected override void ExitNode1(SclNotebook node, ISclSymbolTableLoaderContext ctx)
    {
        // Keep scope open for next visits
    }

    protected override void Visit2(SclNotebook node, ISclSymbolTableLoaderContext ctx)
    {
        var notebookName = ctx.SymbolResolver.Source.Name;
        var inputFolder = ctx.InputFolder;
        var scopeName = ScopeHelper.GetNotebookScopeName(notebookName, inputFolder);

        // Unlike FinalVisit there is no null check, so this pass relies on the first pass having
        // added the symbol.
        var symbol = ctx.SymbolResolver.GetSymbol(scopeName, true) as ISclScopeSymbol;
        MustOpenLoaderScope(symbol, ctx);
        this.MustOpenResolverScope(scopeName, ctx);
        ctx.QualifiedNameStack.Push(scopeName);
        ctx.ScopeSymbolStack.Push(symbol);
    }

    protected override void ExitNode2(SclNotebook node, ISclSymbolTableLoaderContext ctx)
    {
        // Keep scope open for Pass 3 and final processing
    }

    protected override void FinalVisit(SclNotebook node, ISclSymbolTableLoaderContext ctx)
    {
        var notebookName = ctx.SymbolResolver.Source.Name;
        var inputFolder = ctx.InputFolder;
        var scopeName = ScopeHelper.GetNotebookScopeName(notebookName, inputFolder);

        var symbol = ctx.SymbolResolver.GetSymbol(scopeName, true) as ISclScopeSymbol;
        // A missing symbol is skipped, and this pass pushes nothing onto the stacks.
        if (symbol is not null)
        {
            MustOpenLoaderScope(symbol, ctx);
            this.MustOpenResolverScope(scopeName, ctx);
        }
    }

    protected override void FinalExitNode(SclNotebook node, ISclSymbolTableLoaderContext ctx)
    {
    }
}
