/*
 * Resolves variable reads and function calls for the expression folder during if-conversion, and
 * replays the symbol resolver's scope nesting so a nested node can be converted with the right
 * scopes open. TSqlIfConversionScope answers Binds and Resolve from a TSqlIfConversionState, an
 * optional guarded query and the function context, wrapping a guarded query's reads and calls in
 * that query's path. TSqlIfConversionScopeReplay numbers a body's scopes once at construction.
 * Enter then rebuilds the resolver's stack down to a node and returns the depth that the matching
 * Exit must be given.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
/// The fold scope of one if-conversion read: a name binds when the state holds it, a guarded query
/// reads it, or it truncates a parameter; @@ROWCOUNT binds once the state holds a row count. Reads
/// and calls inside a guarded query are guarded by that query's path.
public sealed class TSqlIfConversionScope : ITSqlFoldScope {
    /// <summary>
    /// With no query, guardedNames is empty. Calls are collected by reference from the query node
    /// and all its descendants, and only when the query's state has a path, so ResolveCall guards
    /// nothing otherwise.
    /// </summary>
    public TSqlIfConversionScope(
        TSqlIfConversionState state,
        TSqlIfConversionQuery? query,
        TSqlFunctionToSqlContext context) {
        this.state = state;
        this.query = query;
        this.context = context;
        this.guardedNames = new HashSet<string>(
            query?.GuardedReads.Select(read => read.GetName(NameFormat.Uppercase))
            ?? [],
            StringComparer.OrdinalIgnoreCase);
        this.guardedCalls = new HashSet<SqlFunctionExpr>(ReferenceEqualityComparer.Instance);
        if (query is { State.Path: { } }) {
            guardedCalls.UnionWith(TSqlOpenQueryUnwrapUtils.SelfAndDescendants(query.Node)
                .OfType<SqlFunctionExpr>());
        }
    }

    private readonly TSqlIfConversionState state;
    private readonly TSqlIfConversionQuery? query;
    private readonly TSqlFunctionToSqlContext context;
    private readonly HashSet<string> guardedNames;
    private readonly HashSet<SqlFunctionExpr> guardedCalls;

    public bool Binds(string name) => string.Equals(name, "@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)
        ? state.RowCount is not null
        : state.Holds(name)
        || guardedNames.Contains(name)
        || TSqlIfConversionEmitter.TruncatesParameter(name, context);

    public SqlExpr Resolve(TSqlAtNameExpr read) {
        var name = read.GetName(NameFormat.Uppercase);
        SqlExpr value;
        if (string.Equals(name, "@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)
            && state.RowCount is { } rowCount) {
            value = TSqlIfConversionEmitter.EmitValue(rowCount, context);
        } else if (state.TryGetValue(name, out var held)) {
            value = TSqlIfConversionEmitter.EmitValue(held, context);
        } else if (query is not null
                   && context.FunctionPattern.IfConversionArgumentParameters.Contains(name)) {
            value = TSqlIfConversionEmitter.Convert(read, null, context);
        } else {
            value = TSqlIfConversionEmitter.ParameterRead(read, context);
        }

        // The value is made atomic before any guard wraps it.
        value = TSqlIfConversionEmitter.Atomic(value);
        // Only reads listed in the query's GuardedReads are wrapped, and only when the query runs
        // under a path condition.
        return query is { State.Path: { } path } && query.GuardedReads.Contains(read)
            ? TSqlIfConversionEmitter.Guard(path, value, context)
            : value;
    }

    // A call inside the guarded query is guarded by the query's path.
    public SqlExpr ResolveCall(SqlFunctionExpr call, SqlExpr converted)
        => query is { State.Path: { } branchPath } && guardedCalls.Contains(call)
            ? TSqlIfConversionEmitter.Guard(branchPath, converted, context)
            : converted;
}

/// Replays the symbol resolver's scope nesting over a function body: For records each compound's
/// position among the scopes (the root is depth zero), and Enter/Exit push and pop the function scope
/// and open the scopes that lead to a node.
public sealed class TSqlIfConversionScopeReplay {
    private TSqlIfConversionScopeReplay(ISymbolResolver resolver, IScope functionScope, Compound body, IDecorable instance) {
        this.resolver = resolver;
        this.functionScope = functionScope;

        this.Record(body, [], 0, instance);
    }

    private readonly ISymbolResolver resolver;
    private readonly IScope functionScope;

    private readonly Dictionary<Compound, Position> positions = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Returns null when there is no resolver with a scope stack, no item instance, or an empty
    /// stack. The top of the stack becomes the function scope that Enter pushes again.
    /// </summary>
    public static TSqlIfConversionScopeReplay? For(Compound body, TSqlFunctionToSqlContext ctx) {
        if (ctx.SymbolResolver is not { ScopeStack: { } stack } resolver
            || ctx.ItemInstance is not { } item
            || !stack.TryPeek(out var functionScope)) {
            return null;
        }

        return new(resolver, functionScope.Item1, body, item);
    }

    /// <summary>
    /// Returns the stack count from before the call, including on every failure, so the caller can
    /// always hand it to Exit. A node that cannot be located changes nothing. Otherwise the
    /// function scope is pushed with a fresh enumerator. Each holder index h is reached by passing
    /// h sibling scopes and opening the next, and then Start siblings are passed. Example: for ([0,
    /// 1], 2, 3) it passes 0 and opens, passes 1 and opens, then passes 2. Any failed open unwinds
    /// to the old depth.
    /// </summary>
    public int Enter(ICompound node) {
        var depth = this.resolver.ScopeStackCount;
        if (this.Locate(node) is not { } position) {
            return depth;
        }

        this.resolver.ScopeStack.Push((this.functionScope, this.functionScope.GetEnumerator()));
        foreach (var surrogate in position.Holders) {
            if (this.Pass(surrogate) && this.resolver.OpenScope()) {
                continue;
            }

            this.Exit(depth);
            return depth;
        }

        if (!this.Pass(position.Start)) {
            this.Exit(depth);
        }

        return depth;
    }

    /// <summary>
    /// Closes scopes until the count is back at depth, and stops early if CloseScope reports
    /// failure.
    /// </summary>
    public void Exit(int depth) {
        while (this.resolver.ScopeStackCount > depth && this.resolver.CloseScope()) { }
    }

    /// <summary>
    /// Numbers scopes per nesting level and returns the next free index at this level. An unkeyed
    /// scope takes one index and records [next, next+1). Its children are numbered from zero, with
    /// its index appended to the holders. A keyed scope is skipped, and its subtree is left
    /// unrecorded. A non-scope compound records the range its scoped descendants took, which is
    /// empty if it has none. Example: body ([], 0, 1), two child scopes ([0], 0, 1) and ([0], 1,
    /// 2), then a plain block holding one scope ([0], 2, 3).
    /// </summary>
    private int Record(Compound node, List<int> holders, int next, IDecorable instance) {
        if (node.IsScope(instance)) {
            if (node.GetScopeKey(instance) is not null) {
                return next;
            }

            this.positions[node] = new(holders, next, next + 1);
            List<int> innerHolders = [.. holders, next];
            var innerNext = 0;
            foreach (var child in node.Children(false)) {
                innerNext = this.RecordChild(child, innerHolders, innerNext, instance);
            }

            return next + 1;
        }

        var start = next;
        foreach (var child in node.Children(false)) {
            next = this.RecordChild(child, holders, next, instance);
        }

        this.positions[node] = new(holders, start, next);
        return next;
    }

    private int RecordChild(IAst child, List<int> holders, int next, IDecorable instance)
        => child is Compound compound ? this.Record(compound, holders, next, instance) : next;

    /// <summary>
    /// Walks down from the node in child order, stopping at each recorded compound and collecting
    /// its position, so an unrecorded node is placed by the recorded compounds beneath it.
    /// </summary>
    private Position? Locate(ICompound node) {
        List<Position> anchors = [];
        Stack<IAst> stack = [];
        stack.Push(node);
        while (stack.Count > 0) {
            if (stack.Pop() is not Compound current) {
                continue;
            }

            if (this.positions.TryGetValue(current, out var position)) {
                anchors.Add(position);
                continue;
            }

            foreach (var child in current.Children(false).Reverse()) {
                stack.Push(child);
            }
        }

        // Ranges with End > Start hold scopes. If none do, the first anchor is returned, or null
        // when nothing beneath the node was recorded.
        var scopes = anchors.Where(anchor => anchor.End > anchor.Start).ToList();
        if (scopes.Count is 0) {
            return anchors.FirstOrDefault();
        }

        // The scopes must share their holders and follow one another without gaps.
        for (var i = 1; i < scopes.Count; i++) {
            if (!scopes[i].Holders.SequenceEqual(scopes[0].Holders) || scopes[i].Start != scopes[i - 1].End) {
                return null;
            }
        }

        // The first scope's position stands for the whole run, since Enter uses only Holders and
        // Start.
        return scopes[0];
    }

    /// <summary>
    /// Skips count scopes at the current level by opening and closing each one. A count of zero
    /// skips nothing and returns true.
    /// </summary>
    private bool Pass(int count) {
        for (var i = 0; i < count; i++) {

            if (!this.resolver.OpenScope()) {
                return false;
            }

            this.resolver.CloseScope();
        }

        return true;
    }

    /// <summary>
    /// Holders lists the index taken at each enclosing scope level. Start and End bound a half-open
    /// range of indices at the innermost level.
    /// </summary>
    private sealed record Position(List<int> Holders, int Start, int End);
}
