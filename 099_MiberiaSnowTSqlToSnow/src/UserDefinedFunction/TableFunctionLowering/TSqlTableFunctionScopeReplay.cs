using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>
/// Walks the function body's scope tree and stops at the construct the pass is rewriting.
/// </summary>
public sealed class TSqlTableFunctionScopeReplay : ITSqlTableFunctionScopeReplay
{
    private readonly ISymbolResolver? resolver;
    private readonly IScope? functionScope;
    private readonly IDecorable instance;

    public TSqlTableFunctionScopeReplay(ISymbolResolver? resolver, IScope? functionScope, IDecorable instance)
    {
        this.resolver = resolver;
        this.functionScope = functionScope;
        this.instance = instance;
    }

    /// <inheritdoc/>
    public int Enter(Compound source)
    {
        var scopes = resolver?.ScopeStack;
        if (scopes == null)
            return 0;
        // Callers pass this depth back to Exit, which closes everything opened here.
        var depth = resolver!.ScopeStackCount;
        // An unlocatable source leaves the stack untouched and still returns a depth Exit can use.
        if (functionScope == null || !TryLocate(source, out var chain, out var skipped))
            return depth;
        // The function scope is pushed with a fresh enumerator so ordinals count from its first
        // child.
        scopes.Push((functionScope, functionScope.GetEnumerator()));
        foreach (var ordinal in chain)
        {
            // Exit never strands the stack: it closes by depth.
            if (!Pass(resolver, ordinal) || !resolver.OpenScope())
            {
                Exit(depth);
                return depth;
            }
        }
        // Last, so the residual keeps the enumerator and the badge matched at exit.
        if (!Pass(resolver, skipped))
            Exit(depth);
        return depth;
    }

    /// <inheritdoc/>
    public void Exit(int depth)
    {
        // Depth rather than a count, which an early return from the inline body stacks across.
        while (resolver != null && resolver.ScopeStackCount > depth && resolver.CloseScope())
            ;
    }

    /// <summary>False when the path cannot be satisfied by <paramref name="nestedScopes"/> nested scopes.</summary>
    private static bool Split(string path, int nestedScopes, out List<int> chain, out int skipped)
    {
        chain = [];
        skipped = 0;
        if (!TSqlTableFunctionScopePath.TryParse(path, out var ordinals) || ordinals.Count < nestedScopes)
            return false;
        // The last nestedScopes ordinals are entered by the source itself; for "1.3.0" with one
        // nested scope the chain is 1,3 and 3 sibling scopes are skipped.
        var residual = ordinals.Count - nestedScopes;
        chain = ordinals.GetRange(0, residual);
        // When the counts are equal the path itself is the skip count and the chain is empty.
        skipped = ordinals[residual];
        return true;
    }

    // False on failure: every scope opened here is closed again.
    private static bool Pass(ISymbolResolver scopes, int count)
    {
        for (var pass = 0; pass < count; pass++)
        {
            if (!scopes.OpenScope())
                return false;
            scopes.CloseScope();
        }
        return true;
    }

    private bool TryLocate(Compound source, out List<int> chain, out int skipped)
    {
        chain = [];
        skipped = 0;
        var anchored = false;
        string? nested = null;
        var frames = new Stack<(Compound Node, int Scopes, bool Residual)>();
        frames.Push((source, 0, false));
        while (frames.Count > 0)
        {
            var (node, scopes, residual) = frames.Pop();
            // Counts scopes the source will open itself before reaching the recorded construct.
            if (node.IsScope(instance))
            {
                // A keyed scope is resolved by key rather than by position, so replay refuses it.
                if (node.GetScopeKey(instance) != null)
                    return false;
                if (!anchored)
                {
                    anchored = true;
                    residual = true;
                }
                scopes++;
            }
            else if (node is SqlExpr expr && TSqlDecorations.GetTableFunctionScopePath(expr, instance) is { } nestedPath && residual)
                return Split(nestedPath, scopes, out chain, out skipped);
            else if (node is SqlExpr expr2 && TSqlDecorations.GetTableFunctionScopePath(expr2, instance) is { } nestedPath2 && nested == null)
                nested = nestedPath2;
            // Pushed in reverse so the children are visited in order.
            var children = new List<Compound>(node.Children(false));
            for (var index = children.Count - 1; index >= 0; index--)
                frames.Push((children[index], scopes, residual));
        }
        return !anchored && nested != null && TSqlTableFunctionScopePath.TryParse(nested, out chain);
    }
}
