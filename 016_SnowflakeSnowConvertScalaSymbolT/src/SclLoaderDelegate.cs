/*
 * Base for the symbol table loaders. Each Visit or ExitNode call is routed by the context's loader
 * phase to one of three pairs of overridable hooks, which do nothing unless a subclass overrides
 * them. An exception from a hook is caught and turned into a detailed message that is logged and
 * added to the context's error list, and the visitor skips the node, or the node with its children
 * for scope loaders. Helpers open and close scopes or throw, and create placeholder symbols in a
 * shared '_Unresolved' package.
 */
using System.IO;
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public abstract class SclLoaderDelegate<TDelegator> : SearchAstDelegate<TDelegator, ISclSymbolTableLoaderContext>
    where TDelegator : class, ISclAst
{
    /// <summary>
    /// Subclasses set this to true when their node opens a scope; it changes how errors are named
    /// and how much of the tree is skipped.
    /// </summary>
    protected virtual bool IsScope => false;

    /// <summary>
    /// Used only by Print to render the failing statement into error messages.
    /// </summary>
    private readonly PrettyPrinterOptions printerOptions = PrettyPrinterOptions.Spaced(3, 3, null, false, null, 150_000);

    protected override void Visit(TDelegator node, ISclSymbolTableLoaderContext ctx)
    {
        try
        {
            switch (ctx.Phase)
            {
                case SclLoaderPhase.Visit_1:
                    Visit1(node, ctx);
                    break;
                case SclLoaderPhase.Visit_2:
                    Visit2(node, ctx);
                    break;
                case SclLoaderPhase.Final_Visit:
                    FinalVisit(node, ctx);
                    break;
            }
        }
        catch (Exception ex)
        {
            // The exception is not rethrown, so one bad node doesn't stop the loading pass.
            PerformCatchLogic("Visit", node, ex, ctx);
        }
    }

    protected override void ExitNode(TDelegator node, ISclSymbolTableLoaderContext ctx)
    {
        try
        {
            switch (ctx.Phase)
            {
                case SclLoaderPhase.Visit_1:
                    ExitNode1(node, ctx);
                    break;
                case SclLoaderPhase.Visit_2:
                    ExitNode2(node, ctx);
                    break;
                case SclLoaderPhase.Final_Visit:
                    FinalExitNode(node, ctx);
                    break;
            }
        }
        catch (Exception ex)
        {
            PerformCatchLogic("Exit", node, ex, ctx);
        }
    }

    /// <summary>
    /// Builds a multi-line report: phase and node identity, package, module and line, the printed
    /// statement, then the exception text.
    /// </summary>
    private void PerformCatchLogic(string funcName, TDelegator node, Exception ex, ISclSymbolTableLoaderContext ctx)
    {
        var builder = new StringBuilder();
        // Scope loaders prefer the context's current scope name, falling back to the node's name
        // and then 'NoName'.
        var name = IsScope
            ? ctx.CurrentScopeName ?? (node as ISclAst)?.GetName() ?? "NoName"
            : (node as ISclAst)?.GetName() ?? "NoName";

        builder.Append(
            $"An error occurred at '{funcName}-{ctx.Phase}' for node with name '{name}' of type '{(node as object)?.GetType().FullName}'"
        );
        builder.Append($" in '{ctx.CurrentQualifiedName}' package.");

        // Scope nodes skip their whole subtree; other nodes skip only themselves, as the appended
        // message states.
        if (IsScope)
        {
            ctx.SearchContext?.Visitor.SkipChildren(true);
            builder.Append(" The node and its children will be skipped.");
        }
        else
        {
            ctx.SearchContext?.Visitor.SkipCurrent();
            builder.Append(" The node will be skipped.");
        }

        var moduleName = ctx.SymbolResolver?.Source?.Name ?? "NoModuleFullName";
        var lineNumber = ctx.GetLine(node);
        builder.AppendLine().Append($"Module name: '{moduleName}' Line number: '{lineNumber}'");

        string statement = Print(node as ISclCompound);
        builder.AppendLine().Append($"Statement: '{statement}'");

        builder.AppendLine().Append($"Detail: {ex.Message}");

        var errorMessage = builder.ToString();
        ctx.Logger?.LogError(ex, "{FileName}{Separator}{Message}", ctx.CurrentPackageName, "₡", errorMessage);
        // The same text is also collected in the context's error list.
        ctx.ErrorList.Add(errorMessage);
    }

    protected virtual void Visit1(TDelegator node, ISclSymbolTableLoaderContext ctx) { }

    protected virtual void ExitNode1(TDelegator node, ISclSymbolTableLoaderContext ctx) { }

    protected virtual void Visit2(TDelegator node, ISclSymbolTableLoaderContext ctx) { }

    protected virtual void ExitNode2(TDelegator node, ISclSymbolTableLoaderContext ctx) { }

    protected virtual void FinalVisit(TDelegator node, ISclSymbolTableLoaderContext ctx) { }

    protected virtual void FinalExitNode(TDelegator node, ISclSymbolTableLoaderContext ctx) { }

    /// <summary>
    /// Returns true or throws NotSupportedException; when called from a hook, the throw lands in
    /// the catch logic and the node is skipped.
    /// </summary>
    protected bool MustOpenResolverScope(string scopeName, ISclSymbolTableLoaderContext ctx)
    {
        var opened = ctx.SymbolResolver.OpenScope(scopeName);
        if (!opened)
        {
            throw new NotSupportedException(
                $"The scope '{scopeName}' wasn't open at Resolver Phase{ctx.Phase} when loading node of type '{typeof(TDelegator).FullName}'."
            );
        }
        return opened;
    }

    protected bool MustOpenLoaderScope(ISclScopeSymbol symbolScope, ISclSymbolTableLoaderContext ctx)
    {
        var opened = ctx.SymbolTableLoader.OpenScope(symbolScope);
        if (!opened)
        {
            throw new NotSupportedException(
                $"The scope '{symbolScope.FullName}' wasn't open at Loader Phase{ctx.Phase} when loading node of type '{typeof(TDelegator).FullName}'."
            );
        }
        return opened;
    }

    protected bool MustCloseResolverScope(ISclSymbolTableLoaderContext ctx)
    {
        var closed = ctx.SymbolResolver.CloseScope();
        if (!closed)
        {
            throw new NotSupportedException(
                $"The current scope wasn't closed at Phase{ctx.Phase} of Resolver when loading node of type '{typeof(TDelegator).FullName}'."
            );
        }
        return closed;
    }

    protected bool MustCloseLoaderScope(ISclSymbolTableLoaderContext ctx)
    {
        var closed = ctx.SymbolTableLoader.CloseScope();
        if (!closed)
        {
            throw new NotSupportedException(
                $"The current scope wasn't closed at Phase{ctx.Phase} of Loader when loading node of type '{typeof(TDelegator).FullName}'."
            );
        }
        return closed;
    }

    /// <summary>
    /// Returns the resolver's symbol for the full name if one exists; otherwise gets or creates a
    /// placeholder in the '_Unresolved' package keyed by the last dotted segment, e.g. 'a.b.Foo'
    /// becomes 'Foo' with qualified name '_Unresolved.Foo'.
    /// </summary>
    protected virtual ISclTypeSymbol GetUnresolvedSymbol(
        string name,
        ISclSymbolTableLoaderContext ctx,
        SparkCommon.Utils.Enums.Origin origin = SparkCommon.Utils.Enums.Origin.ThirdPartyLib
    )
    {
        // A null name is replaced by a fixed marker so all null lookups share one placeholder.
        if (name is null)
        {
            name = "#NullName#";
        }
        var symbol = ctx.SymbolResolver.GetSymbol(name, supportUnresolved: true) as ISclTypeSymbol;
        if (symbol is not null)
        {
            return symbol;
        }

        var unresolvedPackageSymbol = GetOrCreateUnresolvedPackage(ctx);

        // Generic names are rebuilt as the last segment of the generic name followed by the
        // comma-joined type parameters in brackets, so distinct argument lists get distinct
        // placeholders.
        if (GenericsHelper.IsGeneric(name))
        {
            var typeParameters = GetParametersNormalize(name);
            var parameters = string.Join(",", typeParameters);

            var lastName = GenericsHelper.GetGenericName(name).Split('.').LastOrDefault();

            symbol = GetOrCreateUnresolvedSymbol($"{lastName}[{parameters}]", ctx, origin);
        }
        else
        {
            symbol = GetOrCreateUnresolvedSymbol(name.Split('.').LastOrDefault(), ctx, origin);
        }
        // The placeholder is registered in the package here, since GetOrCreateUnresolvedSymbol
        // only builds it.
        unresolvedPackageSymbol.AddSymbol(symbol);

        return symbol;
    }

    private IEnumerable<string> GetParametersNormalize(string name)
    {
        IEnumerable<string> typeParameters = GenericsHelper.GetTypeParameters(name);
        return typeParameters;
    }

    /// <summary>
    /// Looks up the short name in the '_Unresolved' package and creates a new symbol only when it
    /// is missing, so repeated misses reuse one symbol.
    /// </summary>
    private ISclUnresolvedSymbol GetOrCreateUnresolvedSymbol(
        string name,
        ISclSymbolTableLoaderContext ctx,
        SparkCommon.Utils.Enums.Origin origin
    )
    {
        var unresolvedSymbol = GetOrCreateUnresolvedPackage(ctx).GetSymbol(name) as ISclUnresolvedSymbol;
        if (unresolvedSymbol is null)
        {
            var qualifiedName = "_Unresolved." + name;
            unresolvedSymbol = new SclUnresolvedSymbol(name, qualifiedName, "_Unresolved", "_Unresolved", origin);
        }
        return unresolvedSymbol;
    }

    /// <summary>
    /// Creates the '_Unresolved' package and adds it to the root scope the first time it is needed;
    /// later calls find it through the resolver.
    /// </summary>
    private ISclScopeSymbol GetOrCreateUnresolvedPackage(ISclSymbolTableLoaderContext ctx)
    {
        var unresolvedPackageSymbol = ctx.SymbolResolver.GetSymbol("_Unresolved", supportUnresolved: true) as ISclScopeSymbol;
        if (unresolvedPackageSymbol is null)
        {
            unresolvedPackageSymbol = new SclPackageSymbol("_Unresolved", "_Unresolved", "_Unresolved", "_Unresolved", ctx.CurrentOrigin);
            ctx.SymbolTableLoader.AddSymbolInRootScope(unresolvedPackageSymbol);
        }
        return unresolvedPackageSymbol;
    }

    /// <summary>
    /// Renders the node on one line for error messages; a node that isn't a compound prints as
    /// 'NodeNull'.
    /// </summary>
    private string Print(ISclCompound? node)
    {
        if (node is null)
        {
            return "NodeNull";
        }
        var writer = new StringWriter();
        SclPrettyPrinter.Instance.Print(node, writer, printerOptions);
        writer.Close();
        // Environment.NewLine is replaced first so a CR-LF pair becomes one space, then any
        // remaining bare line feeds.
        return writer.ToString().Replace(Environment.NewLine, " ").Replace("\n", " ");
    }
}
