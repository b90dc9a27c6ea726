namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable.Interfaces;

/// <summary>
/// Decides, for one <c>EXEC</c> body, whether the <c>T-SQL</c> procedure it executes can be
/// traced through, and whether it or any procedure it executes controls a transaction of its own.
/// </summary>
public static class TSqlXactAbortCalleeGuard {

    /// <summary>
    /// Classifies one <c>EXEC</c> body by the procedure it executes, walking a user procedure
    /// through the procedures it executes.
    /// </summary>
    /// <param name="body">The <c>EXEC</c> body to classify.</param>
    /// <param name="symbolResolver">The resolver the callee symbol is read from.</param>
    /// <param name="databaseKey">The database the executing procedure was declared in.</param>
    /// <returns>
    /// <see cref="TSqlXactAbortCallReach.Safe" /> when the procedure cannot modify the caller's
    /// transaction, <see cref="TSqlXactAbortCallReach.SafeControllingTransaction" /> when it or a
    /// procedure it reaches holds a transaction statement, <see cref="TSqlXactAbortCallReach.Unsafe" />
    /// when it cannot be traced, and <see cref="TSqlXactAbortCallReach.Unresolved" /> when the
    /// procedure cannot be found.
    /// </returns>
    public static TSqlXactAbortCallReach Classify(SqlExecuteBody body, IAnsiSymbolResolver symbolResolver, ISymbolKey databaseKey) {
        // A dynamic name held in a variable, a missing module name or sp_executesql cannot be
        // traced, so it is judged unsafe before any lookup.
        if (body is not TSqlExecuteBody call || call.ModuleName is null || call.ModuleName.Name is TSqlAtName || body is TSqlExecuteSpExecSqlBody) {
            return TSqlXactAbortCallReach.Unsafe;
        }
        IProcedureSymbol callee = TSqlUseDatabaseTypeResolver.Resolve(
            symbolResolver,
            databaseKey,
            () => symbolResolver.GetSymbol<IProcedureSymbol>(call.GetName())
                ?? symbolResolver.GetAnyOverload<IProcedureSymbol>(call.ModuleName.Name.GetName(NameFormat.WithQuotes))
        );
        return callee is null ? TSqlXactAbortCallReach.Unresolved : Classify(callee, symbolResolver);
    }

    /// <summary>Classifies a resolved callee, reusing the verdicts memoised for its root scope.</summary>
    private static TSqlXactAbortCallReach Classify(IProcedureSymbol callee, IAnsiSymbolResolver symbolResolver) {
        // a built-in routine cannot modify the caller's transaction.
        if (callee.IsBuiltInElement) {
            return TSqlXactAbortCallReach.Safe;
        }
        // a callee without a T-SQL declaration cannot be traced.
        if (callee is not ITSqlProcedureSymbol procedure) {
            return TSqlXactAbortCallReach.Unsafe;
        }
        ConcurrentDictionary<string, TSqlXactAbortCallReach> verdicts = GetVerdicts(symbolResolver);
        string identity = GetIdentity(procedure);
        // Without a resolver scope there is no memo, so every call walks afresh.
        if (verdicts is not null && verdicts.TryGetValue(identity, out TSqlXactAbortCallReach cached)) {
            return cached;
        }
        // a safe walk makes every procedure it visited safe as well.
        TSqlXactAbortCallReach verdict = Walk(procedure, symbolResolver, verdicts, out HashSet<string> visited);
        if (verdicts is not null) {
            // Only a Safe verdict spreads to every procedure visited; an Unsafe or controlling
            // verdict is stored for the start alone, since the visited ones may differ.
            verdicts[identity] = verdict;
            if (verdict == TSqlXactAbortCallReach.Safe) {
                foreach (string key in visited) {
                    verdicts[key] = TSqlXactAbortCallReach.Safe;
                }
            }
        }
        return verdict;
    }

    /// <summary>
    /// Walks a procedure and every procedure it executes. A procedure with a catch that does
    /// not start with a rollback, a dynamic execute, or a callee without a <c>T-SQL</c>
    /// declaration makes the walk unsafe.
    /// </summary>
    /// <param name="start">The procedure the walk starts from.</param>
    /// <param name="symbolResolver">The resolver callees are read from.</param>
    /// <param name="verdicts">The memoised verdicts, or <c>null</c>.</param>
    /// <param name="visited">The identities of the procedures the walk pushed.</param>
    /// <returns>The verdict for <paramref name="start" />.</returns>
    private static TSqlXactAbortCallReach Walk(ITSqlProcedureSymbol start, IAnsiSymbolResolver symbolResolver, ConcurrentDictionary<string, TSqlXactAbortCallReach> verdicts, out HashSet<string> visited) {
        // The start is added first so a call back to it is not pushed again; the set ignores case
        // like the memo.
        visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { GetIdentity(start) };
        Stack<ITSqlProcedureSymbol> pending = new();
        pending.Push(start);
        bool reachesNested = false;
        while (pending.Count > 0) {
            ITSqlProcedureSymbol procedure = pending.Pop();
            // An unsafe procedure ends the walk at once, before its callees or transaction
            // statements are looked at.
            if (procedure.HasCatchWithoutLeadingRollback || procedure.HasDynamicExecute) {
                return TSqlXactAbortCallReach.Unsafe;
            }
            reachesNested |= procedure.HasTransactionStatement;
            // Callees are resolved against the executing procedure's own database, which may be
            // null.
            ISymbolKey databaseKey = GetDatabaseKey(procedure, symbolResolver);
            foreach (string name in procedure.ExecutedProcedureNames) {
                IProcedureSymbol callee = TSqlUseDatabaseTypeResolver.Resolve(
                    symbolResolver,
                    databaseKey,
                    () => symbolResolver.GetAnyOverload<IProcedureSymbol>(name)
                );
                // A resolved built-in callee is skipped before the T-SQL type check, so it never
                // makes the walk unsafe.
                if (callee is not null && callee.IsBuiltInElement) {
                    continue;
                }
                // an unresolved callee or one without a T-SQL declaration cannot be traced.
                if (callee is not ITSqlProcedureSymbol nested) {
                    return TSqlXactAbortCallReach.Unsafe;
                }
                string identity = GetIdentity(nested);
                // A memoised callee is not walked again; its verdict is folded into this walk.
                if (verdicts is not null && verdicts.TryGetValue(identity, out TSqlXactAbortCallReach known)) {
                    if (known == TSqlXactAbortCallReach.Unsafe) {
                        return TSqlXactAbortCallReach.Unsafe;
                    }
                    reachesNested |= known == TSqlXactAbortCallReach.SafeControllingTransaction;
                    continue;
                }
                // A procedure already pushed is skipped, so cycles and shared callees are walked
                // once.
                if (!visited.Add(identity)) {
                    continue;
                }
                pending.Push(nested);
            }
        }
        // Only a walk that finishes without an unsafe finding reaches here; a transaction
        // statement anywhere on it marks the verdict as controlling.
        if (reachesNested) {
            return TSqlXactAbortCallReach.SafeControllingTransaction;
        }
        return TSqlXactAbortCallReach.Safe;
    }

    /// <summary>
    /// Builds the database key for a procedure, or <c>null</c> when it names no database.
    /// </summary>
    private static ISymbolKey GetDatabaseKey(ITSqlProcedureSymbol procedure, IAnsiSymbolResolver symbolResolver) {
        if (string.IsNullOrEmpty(procedure.DatabaseName)) {
            return null;
        }
        return symbolResolver.KeyFactory.CreateKey(procedure.DatabaseName);
    }

    /// <summary>
    /// Identifies a declaration by its database, its schema and its symbol key.
    /// </summary>
    private static string GetIdentity(ITSqlProcedureSymbol procedure) => $"{procedure.DatabaseName}.{procedure.SchemaName}.{procedure.Key.Key}";

    /// <summary>
    /// The memoised verdicts, kept per outermost scope of a resolver.
    /// </summary>
    private static readonly ConditionalWeakTable<IScope, ConcurrentDictionary<string, TSqlXactAbortCallReach>> VerdictsByRoot = new();

    /// <summary>
    /// The verdict memo for the outermost scope of the resolver, or <c>null</c> when the
    /// resolver has no scope.
    /// </summary>
    private static ConcurrentDictionary<string, TSqlXactAbortCallReach> GetVerdicts(IAnsiSymbolResolver symbolResolver) {
        // The last entry of the scope stack is taken as the outermost scope.
        IScope root = symbolResolver.ScopeStack.Select(entry => entry.Item1).LastOrDefault();
        if (root == null) {
            return null;
        }
        // The weak table lets a memo go away with its scope; keys compare ignoring case, like the
        // visited set.
        return VerdictsByRoot.GetValue(root, _ => new ConcurrentDictionary<string, TSqlXactAbortCallReach>(StringComparer.OrdinalIgnoreCase));
    }
}
