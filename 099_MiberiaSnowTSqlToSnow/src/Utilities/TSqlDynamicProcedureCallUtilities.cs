using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Resolves procedures called through the <c>EXEC @variable</c> form and reports the dynamic
/// callee facts of procedure definitions.
/// </summary>
public static class TSqlDynamicProcedureCallUtilities
{
    /// <summary>
    /// Finds the exact variable-only execute-string form.
    /// </summary>
    /// <param name="node">The execute. The parser has already distinguished literal strings,
    /// concatenations, and variables syntactically.</param>
    /// <returns><see langword="true"/> only when the executed module is a variable.</returns>
    public static bool IsVariableProcedureExecute(SqlExecute node)
    {
        // Only a bare variable qualifies; a literal string or concatenation module name is
        // rejected here because its name node is not a TSqlAtName.
        return node.ExecuteBody is TSqlExecuteBody body &&
               body.ModuleName?.Name is TSqlAtName;
    }

    /// <summary>
    /// Admits the variable-only profile when no unsupported loop result is recorded for it, its
    /// default keyword arguments can be rendered for the resolved callee, and no argument is an
    /// output argument.
    /// </summary>
    /// <param name="node">The variable execute.</param>
    /// <param name="context">The current statement context.</param>
    /// <param name="itemInstance">The item being rendered, which scopes branch-local facts.</param>
    /// <returns><see langword="true"/> when the variable execute is admitted.</returns>
    public static bool IsAdmittedVariableProcedureExecute(
        SqlExecute node,
        ISymbolResolverContext context,
        IDecorable itemInstance) =>
        node.ExecuteBody is TSqlExecuteBody body
        && body.ModuleName?.Name is TSqlAtName variableName
        && !TSqlDecorations.HasUnsupportedLoopDynamicProcedureResult(node, itemInstance)
        && TSqlExecuteProcedureUtilities.AreDefaultKeywordArgumentsRenderable(
            body.Parameters,
            ResolveLiteralCallee(
                node, variableName, body.Parameters.Count, context.SymbolResolver, itemInstance),
            context)
        && body.Parameters.All(argument => argument is TSqlExecuteProcedureArg { Output.HasValue: false });

    /// <summary>
    /// Finds the one procedure callable through the executed variable: a literal name recorded
    /// for the execute, the literal default value of the variable, or else the only visible
    /// non-builtin procedure whose parameter count matches.
    /// </summary>
    /// <param name="execute">The execute itself, which anchors it to the scope stack.</param>
    /// <param name="variableName">The executed variable.</param>
    /// <param name="argumentCount">The explicit argument count used to reject incompatible names.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <param name="itemInstance">The item being rendered, which scopes branch-local facts.</param>
    /// <returns>Exactly one compatible procedure symbol, or <see langword="null"/>.</returns>
    public static IProcedureSymbol ResolveLiteralCallee(
        SqlExecute execute,
        TSqlAtName variableName,
        int argumentCount,
        IAnsiSymbolResolver symbolResolver,
        IDecorable itemInstance)
    {
        // A reassigned procedure-name variable has no single literal callee.
        if (TSqlDecorations.IsLiteralDynamicProcedureNameReassigned(execute, itemInstance))
        {
            // Returning null here also stops the recorded literal name and the default value from
            // being used, since either could be stale after reassignment.
            return null;
        }

        // A literal name recorded for this execute decides the callee directly.
        if (TSqlDecorations.GetLiteralDynamicProcedureName(execute, itemInstance) is { } packageName)
        {
            // The argument count is not checked on this path: the recorded name alone decides, and
            // any overload of it is accepted.
            return symbolResolver.GetAnyOverload<IProcedureSymbol>(packageName);
        }

        // The canonical variable name, with its at sign as the parser keeps it, is the key the
        // resolver indexes local declarations by.
        ISymbolKey key = TSqlSymbolKeyFactory.Instance.CreateKey(variableName.GetName(NameFormat.Canonical));

        // The declaration the resolver finds is the one this execute reads; a literal default
        // value names the callee.
        ILocalVariableSymbol scalar = symbolResolver.GetSymbol(key) as ILocalVariableSymbol;

        // A literal default decides the callee only for a local variable, not for a parameter.
        if (scalar is not IParameterSymbol
            && GetLiteralRoutineName(scalar?.DefaultValue) is { } scalarTargetName)
        {
            return symbolResolver.GetAnyOverload<IProcedureSymbol>(scalarTargetName);
        }

        // A parameter's value comes from the caller, so no callee is guessed for it.
        if (scalar is IParameterSymbol)
        {
            // Without this return, a parameter would fall through to the parameter-count guess
            // below.
            return null;
        }

        // Take(2) is enough to tell "exactly one" from "more than one" without walking every
        // reachable scope. Distinct removes the same symbol reached through two scope paths.
        List<IProcedureSymbol> namedCallees = AllProcedures(symbolResolver)
            .Where(candidate => !candidate.IsBuiltInElement
                                && candidate.ParametersNameList.Count == argumentCount)
            .Distinct()
            .Take(2)
            .ToList();

        // Zero or several matching procedures both give null, so an ambiguous execute never
        // resolves.
        return namedCallees.Count == 1 ? namedCallees[0] : null;
    }

    /// <summary>
    /// Tells whether this procedure is named as a literal dynamic callee by an enclosing scope or
    /// by its own scope.
    /// </summary>
    /// <param name="procedure">The current procedure definition.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns><see langword="true"/> when the procedure is a literally nameable dynamic
    /// callee.</returns>
    public static bool IsLiteralDynamicCallee(
        SqlCreateProcedure procedure,
        IAnsiSymbolResolver symbolResolver)
    {
        // Comparison is on the unqualified name, so a schema-qualified definition matches callees
        // written without a schema.
        string identity = TSqlRoutineName.Unqualified(
            procedure.GetName()?.GetName(NameFormat.Canonical));

        if (identity == null)
        {
            return false;
        }

        // The last scope-stack entry is this routine's own scope; the entries before it are the
        // enclosing scopes, which share one visited set.
        List<IScope> roots = symbolResolver.ScopeStack.Select(entry => entry.Item1).ToList();
        // With an empty scope stack there is no own scope to take with Last().
        if (roots.Count == 0)
        {
            return false;
        }

        IScope body = roots.Last();
        var visited = new HashSet<IScope>();
        var enclosingIdentities = TSqlRoutineName.NewIdentitySet();

        // Enclosing scopes are collected fresh on each call; only the own scope goes through the
        // per-root cache.
        foreach (IScope enclosing in roots.Take(roots.Count - 1))
        {
            CollectLiteralCalleeIdentities(enclosing, visited, enclosingIdentities);
        }

        // The own scope's names come from the cache, so repeated checks against the same root
        // collect its callee identities only once.
        return enclosingIdentities.Contains(identity)
               || RootNamesLiteralDynamicCallee(body, identity);
    }

    /// <summary>
    /// Tells whether the last scope of the scope stack names the procedure as a literal dynamic
    /// callee.
    /// </summary>
    /// <param name="procedure">The procedure symbol at the top of the scope stack.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns><see langword="true"/> when that scope names the procedure as a literal dynamic
    /// callee.</returns>
    public static bool IsRootLiteralDynamicCallee(
        IProcedureSymbol procedure,
        IAnsiSymbolResolver symbolResolver)
    {
        // ScopeName is the symbol's own name, unlike the definition name used by
        // IsLiteralDynamicCallee.
        string identity = TSqlRoutineName.Unqualified(procedure.ScopeName);
        if (identity == null || symbolResolver.ScopeStack.Count == 0)
        {
            return false;
        }

        // Only the last scope of the stack is consulted.
        return RootNamesLiteralDynamicCallee(symbolResolver.ScopeStack.Last().Item1, identity);
    }

    /// <summary>
    /// Tells whether a procedure that has an explicit scalar return and is known to send no
    /// result set is also named as a literal dynamic callee.
    /// </summary>
    /// <param name="procedure">The procedure whose declarations and caller are indexed.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns><see langword="true"/> when the procedure's return contract conflicts with its
    /// use as a literal dynamic callee.</returns>
    public static bool HasConflictingDynamicReturnContract(
        IProcedureSymbol procedure,
        IAnsiSymbolResolver symbolResolver)
    {
        // Both flags must hold. A procedure that may send result sets does not conflict, whatever
        // its scalar return.
        return procedure is ITSqlProcedureSymbol { HasExplicitScalarReturn: true, IsKnownToSendNoResultSet: true }
               && IsRootLiteralDynamicCallee(procedure, symbolResolver);
    }

    private static bool RootNamesLiteralDynamicCallee(IScope root, string identity)
    {
        // GetValue runs NewRootIdentities at most once per scope, and the Lazy defers the walk
        // until it is first read. Entries go away when the scope object is collected.
        ISet<string> names = LiteralCalleeIdentitiesByRoot
            .GetValue(root, NewRootIdentities)
            .Value;

        return names.Contains(identity);
    }

    /// <summary>
    /// Tells whether at least two distinct non-builtin procedure names are visible and this
    /// procedure is one of them.
    /// </summary>
    /// <param name="procedure">The procedure to describe.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns><see langword="true"/> when another non-builtin procedure is visible beside this
    /// one.</returns>
    public static bool HasExternalProcedureContext(
        SqlCreateProcedure procedure,
        IAnsiSymbolResolver symbolResolver)
    {
        string identity = TSqlRoutineName.Unqualified(
            procedure.GetName()?.GetName(NameFormat.Canonical));
        if (identity == null)
        {
            return false;
        }

        // Names are compared case-insensitively through TSqlRoutineName.Comparer. Two overloads of
        // one name count as a single invoker.
        List<string> invokers = AllProcedures(symbolResolver)
            .Where(candidate => !candidate.IsBuiltInElement)
            .Select(candidate => TSqlRoutineName.Unqualified(candidate.ScopeName))
            .Where(candidate => candidate != null)
            .Distinct(TSqlRoutineName.Comparer)
            .Take(2)
            .ToList();

        // A single visible procedure, even this one, is not enough context.
        return invokers.Count > 1
               && AllProcedures(symbolResolver)
                   .Where(candidate => !candidate.IsBuiltInElement)
                   .Any(candidate => TSqlRoutineName.Comparer.Equals(
                       TSqlRoutineName.Unqualified(candidate.ScopeName), identity));
    }

    /// <summary>
    /// Reports whether the fact collector already observed a literal dynamic execute in this
    /// procedure.
    /// </summary>
    /// <param name="procedure">The procedure whose indexed symbol is queried.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns><see langword="true"/> when this procedure body can invoke another body.</returns>
    public static bool HasNestedLiteralDynamicProcedureExecute(
        SqlCreateProcedure procedure,
        IAnsiSymbolResolver symbolResolver)
    {
        // The true argument is passed through to GetSymbol; a missing or non-T-SQL symbol gives
        // false rather than an exception.
        return symbolResolver.GetSymbol<ITSqlProcedureSymbol>(procedure.GetName(), true) is
               { HasNestedLiteralDynamicProcedureExecute: true };
    }

    /// <summary>
    /// Reports whether this procedure has an explicit scalar return.
    /// </summary>
    /// <param name="procedure">The procedure whose indexed symbol is queried.</param>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns><see langword="true"/> when the indexed procedure symbol has an explicit scalar
    /// return.</returns>
    public static bool HasExplicitScalarReturn(
        SqlCreateProcedure procedure,
        IAnsiSymbolResolver symbolResolver)
    {
        return symbolResolver.GetSymbol<ITSqlProcedureSymbol>(procedure.GetName(), true) is
               { HasExplicitScalarReturn: true };
    }

    /// <summary>
    /// Enumerates the procedure symbols reachable from every scope on the scope stack. The visited
    /// set keeps imported or diamond-shaped scope graphs from producing duplicate effort.
    /// </summary>
    /// <param name="symbolResolver">The active symbol resolver.</param>
    /// <returns>All reachable procedure symbols; builtins are filtered by callers.</returns>
    public static IEnumerable<IProcedureSymbol> AllProcedures(IAnsiSymbolResolver symbolResolver)
    {
        // One visited set for the whole stack means a scope shared by several stack entries is
        // yielded from only once.
        var visited = new HashSet<IScope>();

        foreach ((IScope scope, _) in symbolResolver.ScopeStack)
        {
            foreach (IProcedureSymbol procedure in ProceduresInScope(scope, visited))
            {
                yield return procedure;
            }
        }
    }

    private static IEnumerable<IProcedureSymbol> ProceduresInScope(
        IScope scope,
        ISet<IScope> visited)
    {
        // Add returns false for a scope already walked, which also stops cycles in the scope
        // graph.
        if (!visited.Add(scope))
        {
            yield break;
        }

        // Materialize once, since the symbols are read twice below.
        List<ISymbol> scopeSymbols = scope.NamedSymbols().Concat(scope.Symbols).ToList();

        foreach (IProcedureSymbol procedure in scopeSymbols.OfType<IProcedureSymbol>())
        {
            yield return procedure;
        }

        // Nested scopes come both from GetScopes and from symbols that are themselves scopes, such
        // as procedure bodies.
        foreach (IScope nested in scope.GetScopes().Concat(scopeSymbols.OfType<IScope>()))
        {
            foreach (IProcedureSymbol procedure in ProceduresInScope(nested, visited))
            {
                yield return procedure;
            }
        }
    }

    private static Lazy<ISet<string>> NewRootIdentities(IScope root)
    {
        return new Lazy<ISet<string>>(() => CollectRootLiteralCalleeIdentities(root));
    }

    private static ISet<string> CollectRootLiteralCalleeIdentities(IScope root)
    {
        var identities = TSqlRoutineName.NewIdentitySet();

        CollectLiteralCalleeIdentities(root, new HashSet<IScope>(), identities);

        return identities;
    }

    private static void CollectLiteralCalleeIdentities(
        IScope scope,
        ISet<IScope> visited,
        ISet<string> identities)
    {
        if (!visited.Add(scope))
        {
            return;
        }

        // Both named and unnamed symbols are read so that no declaration in the scope is skipped.
        List<ISymbol> scopeSymbols = scope.NamedSymbols().Concat(scope.Symbols).ToList();

        foreach (ILocalVariableSymbol variable in scopeSymbols.OfType<ILocalVariableSymbol>())
        {
            // A non-literal or missing default gives null, and AddIdentity ignores it.
            AddIdentity(identities, GetLiteralRoutineName(variable.DefaultValue));
        }

        foreach (ITSqlProcedureSymbol procedure in scopeSymbols.OfType<ITSqlProcedureSymbol>()
                     .Where(candidate => !candidate.IsBuiltInElement))
        {
            foreach (string name in procedure.LiteralDynamicCalleeNames)
            {
                AddIdentity(identities, name);
            }
        }

        foreach (IScope nested in scope.GetScopes().Concat(scopeSymbols.OfType<IScope>()))
        {
            CollectLiteralCalleeIdentities(nested, visited, identities);
        }
    }

    /// <summary>
    /// Only names that reduce to one component are kept; multi-part or null names are dropped.
    /// </summary>
    private static void AddIdentity(ISet<string> identities, string name)
    {
        if (TSqlRoutineName.SingleComponent(name) is { } identity)
        {
            identities.Add(identity);
        }
    }

    // Literal callee identities, collected once per root scope.
    private static readonly ConditionalWeakTable<IScope, Lazy<ISet<string>>> LiteralCalleeIdentitiesByRoot =
        new ConditionalWeakTable<IScope, Lazy<ISet<string>>>();

    private static string GetLiteralRoutineName(SqlExpr expression)
    {
        return (expression as ISqlLiteral)?.GetLiteral(LiteralFormat.Unquoted);
    }

}
