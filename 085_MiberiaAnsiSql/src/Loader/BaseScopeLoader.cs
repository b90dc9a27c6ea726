/*
 * Manages the symbol-table scope for one kind of AST node while a search traversal walks the tree.
 * On entry, it reuses a scope key already recorded for the item instance, or builds scope data,
 * checks each entry and adds it to the symbol table, flagging rejected or duplicate entries. The
 * resulting key is stored on the node and can be reported to an imported updater. Visit either
 * removes the scope, clearing its key and open status, or lets subclasses act and marks the node
 * as a scope. Exit marks the scope valid and closes it in the loader.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using static Miberia.AnsiSql.SymbolTable.Extensions.Extensions;

namespace Miberia.AnsiSql.Loader;

public abstract class BaseScopeLoader<TScope, TContext> : SearchAstDelegate<TScope, TContext>
    where TScope : class, ICompound
    where TContext : SqlSymbolLoaderContext
{
    /// <summary>
    /// Yields the scope entries for a node; TryEnterScope handles them in order, and an empty
    /// sequence leaves the node without a key.
    /// </summary>
    protected abstract IEnumerable<ScopeData> CreateScopeData(TScope node, TContext ctx);

    /// <summary>
    /// Passed as a callback to AddScopeSymbol, which builds the symbol from the same data instance.
    /// </summary>
    protected abstract IScopeSymbol CreateScope(TScope node, TContext ctx, ref ScopeData data);

    /// <summary>
    /// AllowDefault lets composition leave this null when no export exists.
    /// </summary>
    [Import(AllowDefault = true)]
    protected IObjectNameConfiguration? Configuration { get; set; }

    /// <summary>
    /// When null, symbol keys are never reported, whatever the context flag says.
    /// </summary>
    [Import(AllowDefault=true)]
    protected ISymbolKeyUpdater? SymbolKeyUpdater { get; set; }

    /// <summary>
    /// When false, the key is not stored on the node, and Visit stops after VisitScope without
    /// marking the node as a scope.
    /// </summary>
    protected virtual bool SetScopeKey => true;

    protected sealed override void EnterNode(TScope node, TContext ctx)
    {
        // TryEnterScope runs only when no key is recorded for this item instance, so a node
        // already loaded is not added twice; it may also return null.
        var key = node.GetScopeKey(ctx.ItemInstance) ?? TryEnterScope(node, ctx);
        if (key is not null && SetScopeKey)
            node.SetScopeSymbolKey(ctx.ItemInstance, key);
        if (ctx.ShouldNotifySymbolKey && SymbolKeyUpdater is not null && key is not null)
        {
            SymbolKeyUpdater.NotifySymbolKey(node, ctx.ItemInstance, key);
        }

        base.EnterNode(node, ctx);
    }
    
    /// <summary>
    /// Called after signature information has been copied into data, so overrides can inspect
    /// parameter types.
    /// </summary>
    protected virtual bool IsApplicable(TScope node, TContext ctx, ScopeData data)
    {
        return !node.IsError;
    }

    protected virtual bool ShouldRemoveScope(TScope node, TContext ctx)
    {
        return false;
    }

    protected virtual void RemoveScopeFromSymbolTable(TScope node, TContext ctx)
    {
        // Empty implementation
    }

    /// <summary>
    /// Runs whenever a scope entry is rejected or found to be a duplicate.
    /// </summary>
    protected virtual void ResetSetup(TScope node, TContext ctx)
    {
        // Empty implementation
    }

    protected sealed override void Visit(TScope node, TContext ctx)
    {
        // The same check guards ExitNode, so a scope that is not closed here is not exited there
        // either.
        if (!node.ShouldCloseScope(ctx.ItemInstance))
            return;
        // The removal path returns before VisitScope and MarkAsScope, leaving the node with no key
        // and a closed status.
        if (ShouldRemoveScope(node, ctx))
        {
            RemoveScopeFromSymbolTable(node, ctx);
            node.SetScopeSymbolKey(ctx.ItemInstance, null);
            node.MarkScopeStatus(ctx.ItemInstance, false);
            return;
        }
        
        VisitScope(node, ctx);
        if (!SetScopeKey)
            return;
        node.MarkAsScope(ctx.ItemInstance);

        // A scope directly under a file symbol whose current scope has no key is flagged as a
        // top-level anonymous statement.
        if (ctx.SymbolTableLoader.Parent?.As<IFileSymbol>() is not null &&
            ctx.SymbolTableLoader.CurrentScope?.As<IScopeSymbol>() is { Key: null })
        {
            node.MarkAsTopLevelAnonymousStatement(ctx.ItemInstance);
        }
    }

    protected sealed override void ExitNode(TScope node, TContext ctx)
    {
        if (!node.ShouldCloseScope(ctx.ItemInstance))
            return;
        
        // Status and validity are set before ExitScope, whose default closes the loader's current
        // scope.
        node.MarkScopeStatus(ctx.ItemInstance, false);
        node.MarkScopeAsValid(ctx.ItemInstance);
        ExitScope(node, ctx);
    }

    protected virtual void VisitScope(TScope node, TContext ctx)
    {
        // Empty implementation
    }

    protected virtual void ExitScope(TScope node, TContext ctx)
    {
        ctx.SymbolTableLoader.CloseScope();
    }

    /// <summary>
    /// The three lists are parallel, with one entry per parameter in declaration order; a node
    /// without parameters yields three empty lists.
    /// </summary>
    protected void GetParametersInformation(ISqlNodeWithSignatureDefinition node,
        TContext ctx,
        out List<SqlType> parameterTypes,
        out List<string> parameterNames,
        out List<bool> optionaValues)
    {
        parameterTypes = [];
        parameterNames = [];
        optionaValues = [];

        foreach (var param in node.StatementParameters ?? [])
        {
            // A parameter whose type cannot be built is recorded as SqlType.DefaultType, so positions
            // still line up with the names.
            parameterTypes.Add(ctx.TypeAnalyzer.CreateType(param.GetParameterType())?.Value ?? SqlType.DefaultType);
            parameterNames.Add(param.GetParameterName());
            optionaValues.Add(param.IsDefaultValue());
        }
    }

    protected virtual ISymbolKey AddScopeToSymbolTable(TScope node, TContext ctx, ScopeData data, out bool wasDuplicate)
    {
        // wasDuplicate comes from the loader, which still returns a key in that case.
        return ctx.SymbolTableLoader.AddScopeSymbol(node, ctx, ref data, CreateScope, out wasDuplicate);
    }

    /// <summary>
    /// Returns a key only if every entry was applicable and not a duplicate. With two entries where
    /// the first is added and the second is a duplicate, the result is null.
    /// </summary>
    private ISymbolKey? TryEnterScope(TScope node, TContext ctx)
    {
        var symbolSearchContext = (SearchContext)ctx;

        try
        {
            // Created inside the try, so failures while building or enumerating the entries are
            // caught as well.
            var scopeDatas = CreateScopeData(node, ctx);
            var wasAnyScopeSemanticallyInvalid = false;
            ISymbolKey? wasScopeAdded = null;
            foreach (var data in scopeDatas)
            {
                //Load type information before testing if is Applicable
                if (node is ISqlNodeWithSignatureDefinition nodeWithSignature)
                {
                    GetParametersInformation(nodeWithSignature, ctx, out var sqlTypes, out var parameterNames,
                         out var optionalValues);
                    data.ParameterTypes = sqlTypes;
                    data.ParameterNames = parameterNames;
                    data.OptionalValues = optionalValues;
                }
                
                if (!IsApplicable(node, ctx, data))
                {
                    ResetSetup(node, ctx);
                    node.MarkScopeAsSemanticallyInvalid(ctx.ItemInstance);
                    wasAnyScopeSemanticallyInvalid = true;
                }
                else
                {
                    // With several entries, only the key from the last successful add is kept.
                    wasScopeAdded = AddScopeToSymbolTable(node, ctx, data, out var wasDuplicate);

                    if (wasDuplicate)
                    {
                        ResetSetup(node, ctx);
                        node.MarkScopeAsDuplicate(ctx.ItemInstance);
                        node.MarkScopeAsSemanticallyInvalid(ctx.ItemInstance);
                        wasAnyScopeSemanticallyInvalid = true;
                    }
                    else
                    {
                        node.MarkScopeStatus(ctx.ItemInstance, true);
                    }
                }
            }

            return wasAnyScopeSemanticallyInvalid ? null : wasScopeAdded;
        }
        catch (Exception e)
        {
            // The error is logged under the concrete loader's type name, and the visitor skips the
            // current node's subtree.
            ctx.LogError(node, e, GetType().Name);
            symbolSearchContext.Visitor.SkipCurrent();
        }

        return null;
    }
}
