/*
 * Base class for the symbol-table loader delegates, where each subclass handles one AST node type.
 * Visit and ExitNode read ctx.Phase and pass the node to the matching per-phase hook. Every hook
 * does nothing unless a subclass overrides it. Any exception a hook throws is caught here and
 * turned into a report. The report goes to the logger and to ctx.ErrorList. The visitor is then
 * told to skip the node, so the traversal carries on with the rest of the tree.
 */
using System;
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Tools;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public abstract class PyLoaderDelegate<TDelegator> : SearchAstDelegate<TDelegator, IPyLoaderContext>
    where TDelegator : class, IPy
{
    public override int Priority =>
        // All the delegators must to execute before the 
        // PyIdentifierLoader delegator.
        1;

    /// <summary>
    /// Subclasses that open a scope for their node return true. The same flag is passed to
    /// ctx.Open/ctx.Close, and it decides how much of the tree is skipped after an error.
    /// </summary>
    protected virtual bool IsScope => false;

    protected override void Visit(TDelegator node, IPyLoaderContext ctx)
    {
        try
        {
            // Only these five phases dispatch to a hook; any other phase value leaves the node
            // untouched.
            switch (ctx.Phase)
            {
                case PyLoaderPhase.Visit_1: Visit1(node, ctx); break;
                case PyLoaderPhase.Visit_2: Visit2(node, ctx); break;
                case PyLoaderPhase.Visit_3: Visit3(node, ctx); break;
                case PyLoaderPhase.Visit_4: Visit4(node, ctx); break;
                case PyLoaderPhase.Final_Visit: FinalVisit(node, ctx); break;
            }
        }
        catch (Exception e)
        {
            // The exception is not rethrown, so one bad node does not stop the loading of the
            // package.
            PerformCatchLogic("Visit", node, e, ctx);
        }
    }

    protected override void ExitNode(TDelegator node, IPyLoaderContext ctx)
    {
        try
        {
            switch (ctx.Phase)
            {
                case PyLoaderPhase.Visit_1: ExitNode1(node, ctx); break;
                case PyLoaderPhase.Visit_2: ExitNode2(node, ctx); break;
                case PyLoaderPhase.Visit_3: ExitNode3(node, ctx); break;
                case PyLoaderPhase.Visit_4: ExitNode4(node, ctx); break;
                case PyLoaderPhase.Final_Visit: FinalExitNode(node, ctx); break;
            }
        }
        catch (Exception e)
        {
            PerformCatchLogic("ExitNode", node, e, ctx);
        }
    }

    protected virtual void Visit1(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void ExitNode1(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void Visit2(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void ExitNode2(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void Visit3(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void ExitNode3(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void Visit4(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void ExitNode4(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void FinalVisit(TDelegator node, IPyLoaderContext ctx)
    { }

    protected virtual void FinalExitNode(TDelegator node, IPyLoaderContext ctx)
    { }

    /// <summary>
    /// Builds a multi-line report with these parts: the function and phase, the current symbol name
    /// or "NoCurrentSymbolName", the node's CLR type and the package, a note on what will be
    /// skipped, the module and line, the printed statement, and the exception message.
    /// </summary>
    private void PerformCatchLogic(string funcName, TDelegator node, Exception ex, IPyLoaderContext ctx)
    {
        var errorListStringBuilder = new StringBuilder();
        var symbolName = ctx.CurrentSymbol?.Name ?? "NoCurrentSymbolName";

        string mensaje = $"An error occurred at '{funcName}-{ctx.Phase}' for node with name '{symbolName}' of type '{node.GetType().FullName}'";

        errorListStringBuilder.Append($"{mensaje} in '{ctx.CurrentPackageName}' package.");

        if (IsScope)
        {
            // For a scope delegate the whole subtree is skipped; for any other delegate only this
            // node is skipped.
            ctx.SearchContext.Visitor.SkipChildren(true);
            errorListStringBuilder.Append(" The node and its children will be skipped.");
        }
        else
        {
            ctx.SearchContext.Visitor.SkipCurrent();
            errorListStringBuilder.Append(" The node will be skipped.");
        }

        var currentPackageName = ctx.CurrentPackageName;

        var packageLine = ctx.GetLine(node);

        errorListStringBuilder.AppendLine().Append($"Module name: '{currentPackageName}' Line number: '{packageLine}'");

        // Only PyCompound nodes are printed; any other node, or a null print result, gives
        // "NoStatement".
        var statement = (node is PyCompound compound ? NodesHelper.Print(compound, false) : null) ?? "NoStatement";

        errorListStringBuilder.AppendLine().Append($"Statement: '{statement}'");

        errorListStringBuilder.AppendLine().Append($"Detail: {ex.Message}");

        var detailError = errorListStringBuilder.ToString();

        // The logger may be null, but the report is added to ErrorList either way.
        ctx.Logger?.LogError(ex, "{FileName}{Separator}{Message}", ctx.CurrentPackageName, "₡", detailError);

        ctx.ErrorList.Add(detailError);
    }
}
