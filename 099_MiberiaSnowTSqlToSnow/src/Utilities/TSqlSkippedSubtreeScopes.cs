using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
///    <para>
///        Keeps scope ordinals aligned when conversion skips a T-SQL subtree that the symbol table annotated during its resolve pass.
///    </para> 
/// </summary>
public static class TSqlSkippedSubtreeScopes
{
    /// <summary>
    ///    <para>
    ///        Walks the original skipped subtree and opens-then-closes one throwaway scope for every anonymous scope node it owns, replaying the resolver's scope events.
    ///    </para> 
    /// </summary>
    public static void PassOver(ICompound node, TSqlToSnowContext ctx)
    {
        // With no resolver there are no scope ordinals to keep aligned.
        if (ctx.SymbolResolver is null)
        {
            return;
        }

        // Counts only the outermost anonymous scopes; scoped nodes are not descended, and keyed
        // scopes are neither counted nor entered.
        var pending = new Stack<ICompound>();
        PushChildren(node, pending);
        var scopesOpened = 0;

        while (pending.Count > 0)
        {
            var child = pending.Pop();
            if (!child.IsScope(ctx.ItemInstance))
            {
                PushChildren(child, pending);
            }
            else if (child.GetScopeKey(ctx.ItemInstance) is null)
            {
                scopesOpened++;
            }
        }

        // The count is taken first, then replayed as open/close pairs so the resolver's next scope
        // ordinal matches the one after the skipped subtree.
        for (var scopeIndex = 0; scopeIndex < scopesOpened; scopeIndex++)
        {
            // Stops at the first scope the resolver refuses to open and leaves no scope opened.
            if (!ctx.SymbolResolver.OpenScope())
            {
                return;
            }

            ctx.SymbolResolver.CloseScope();
        }
    }

    /// <summary>
    ///    <para>
    ///        Returns true for a node that is an anonymous scope and holds no anonymous scope beneath it.
    ///    </para> 
    /// </summary>
    public static bool NeedsOwnScopePassedOver(ICompound node, IDecorable instance)
    {
        // A leaf anonymous scope is passed over by its own single open/close; one with nested
        // anonymous scopes is handled through them instead.
        return node.IsScope(instance)
            && node.GetScopeKey(instance) is null
            && !HoldsAnonymousScope(node, instance);
    }

    /// <summary>
    ///    <para>
    ///        Opens and closes one resolver scope.
    ///    </para> 
    /// </summary>
    public static void PassOverNextScope(TSqlToSnowContext ctx)
    {
        if (ctx.SymbolResolver is not null && ctx.SymbolResolver.OpenScope())
        {
            ctx.SymbolResolver.CloseScope();
        }
    }

    private static bool HoldsAnonymousScope(ICompound node, IDecorable instance)
    {
        var pending = new Stack<ICompound>();
        PushChildren(node, pending);
        while (pending.Count > 0)
        {
            var child = pending.Pop();
            if (!child.IsScope(instance))
            {
                PushChildren(child, pending);
            }
            else if (child.GetScopeKey(instance) is null)
            {
                return true;
            }
        }

        return false;
    }

    private static void PushChildren(ICompound node, Stack<ICompound> pending)
    {
        // Null children are skipped so the walks never dereference an absent child.
        foreach (var child in node.Children(false))
        {
            if (child is not null)
            {
                pending.Push(child);
            }
        }
    }
}
