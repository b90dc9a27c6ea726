using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decides how a T-SQL stored procedure's temporary tables and table variables are named, based on the static
/// call graph between the created procedures. A node is a procedure and an edge is a call. The graph is walked
/// backwards to find the procedures that call a given one. A procedure with an unresolved (dynamic) EXECUTE is
/// treated as a possible caller of every other procedure.
///
/// <para>
/// A created temporary table gets a name scoped to its procedure when a static ancestor also creates it. It is
/// marked as shared when the procedure calls itself, when any ancestor creates it, or when the procedure reads a
/// table that no ancestor creates. A reference binds to the spelling used by the creating caller, and is marked
/// when more than one spelling is possible.
/// </para>
/// </summary>
public sealed class TSqlSessionTableCallGraph
{
    private readonly Dictionary<string, ProcedureNode> procedures = new(TSqlRoutineName.Comparer);
    private readonly Dictionary<string, HashSet<string>> staticCallers = new(TSqlRoutineName.Comparer);
    private readonly HashSet<string> unresolvedExecutors = TSqlRoutineName.NewIdentitySet();
    private readonly ConcurrentDictionary<string, HashSet<string>> staticAncestors = new(TSqlRoutineName.Comparer);
    private readonly ConcurrentDictionary<string, HashSet<string>> allAncestors = new(TSqlRoutineName.Comparer);
    private readonly ConcurrentDictionary<string, TSqlProcedureSessionTableScope> scopes =
        new(TSqlRoutineName.Comparer);
    private readonly ConcurrentDictionary<string, bool> outOfScopeCallerEvidence = new(TSqlRoutineName.Comparer);

    /// <summary>A procedure of the graph, with its created tables, table variables, references, and callees.</summary>
    private sealed class ProcedureNode
    {
        public ProcedureNode(string identity) => Identity = identity;

        public string Identity { get; }
        public HashSet<string> CreatedTemporaryTables { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> UnguardedCreations { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> TableVariables { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> ReferencedTemporaryTables { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Callees { get; } = TSqlRoutineName.NewIdentitySet();

        public bool HasUnresolvedExecute { get; private set; }

        /// <summary>Whether this procedure creates the named table or declares it as a table variable.</summary>
        public bool Creates(string name) => CreatedTemporaryTables.Contains(name) || TableVariables.Contains(name);

        /// <summary>Whether this procedure creates the named temporary table only when it does not already exist.</summary>
        public bool CreatesOnlyWhenMissing(string name)
            => CreatedTemporaryTables.Contains(name) && !UnguardedCreations.Contains(name);

        /// <summary>Folds this procedure's table usage and callees into this node's accumulating accounting.</summary>
        public void Add(TSqlProcedureTableUsage usage, Func<string, bool> isTableType)
        {
            CreatedTemporaryTables.UnionWith(usage.CreatedTemporaryTables);
            // A name created unguarded in any merged symbol stays unguarded, even if another
            // symbol of the same identity guards it.
            UnguardedCreations.UnionWith(usage.CreatedTemporaryTables.Except(usage.GuardedTemporaryTables,
                StringComparer.OrdinalIgnoreCase));
            TableVariables.UnionWith(usage.TableVariables);
            foreach (var (variableName, typeName) in usage.UserDefinedTypeVariables)
            {
                // A variable of a user-defined type is a table variable only when the type
                // predicate says so; with the default predicate none is.
                if (isTableType(typeName)) TableVariables.Add(variableName);
            }
            ReferencedTemporaryTables.UnionWith(usage.ReferencedTemporaryTables);
            foreach (var calleeName in usage.CalleeNames)
            {
                var callee = TSqlRoutineName.Unqualified(calleeName);
                if (callee != null) Callees.Add(callee);
            }
            // Once any merged symbol has a dynamic EXEC, the node stays a dynamic executor.
            HasUnresolvedExecute |= usage.HasUnresolvedExecute;
        }
    }

    private enum Creation
    {
        Shared,
        Scoped,
        Marked
    }

    /// <summary>
    /// Builds the graph from the given procedures. Procedures are identified by their unqualified name without
    /// their parameter list, so the schema does not take part in a routine's identity
    /// (<see cref="TSqlRoutineName"/>).
    /// </summary>
    private TSqlSessionTableCallGraph(IEnumerable<ITSqlProcedureSymbol> procedureSymbols,
        Func<string, bool> isTableType)
    {
        foreach (var symbol in procedureSymbols)
        {
            // The schema and parameter list are dropped, so dbo.p and sales.p fold into one node
            // whose usage is the union of both.
            var identity = TSqlRoutineName.Unqualified(WithoutSignature(symbol.ObjectName));
            if (identity == null) continue;
            if (!procedures.TryGetValue(identity, out var node))
            {
                node = new ProcedureNode(identity);
                procedures.Add(identity, node);
            }
            node.Add(symbol.TableUsage, isTableType);
        }

        foreach (var node in procedures.Values)
        {
            // A dynamic EXEC might name any procedure; it is treated as a caller of every other procedure.
            if (node.HasUnresolvedExecute) unresolvedExecutors.Add(node.Identity);
            foreach (var callee in node.Callees)
            {
                // Calls to procedures outside the given set add no edge; only known procedures can
                // be callers or ancestors.
                if (!procedures.ContainsKey(callee)) continue;
                if (!staticCallers.TryGetValue(callee, out var callers))
                {
                    callers = TSqlRoutineName.NewIdentitySet();
                    staticCallers.Add(callee, callers);
                }
                callers.Add(node.Identity);
            }
        }
    }

    /// <summary>
    /// Builds a call graph from the given procedures.
    /// </summary>
    public static TSqlSessionTableCallGraph Build(IEnumerable<ITSqlProcedureSymbol> procedureSymbols,
        Func<string, bool>? isTableType = null)
        => new(procedureSymbols, isTableType ?? (_ => false));

    /// <summary>
    /// Whether <paramref name="procedure"/> can be reached again from its own static callers, that is, whether it
    /// takes part in a static call cycle.
    /// </summary>
    public static bool IsReentrant(SqlCreateProcedure procedure, IAnsiSymbolResolver symbolResolver)
    {
        // With a null resolver the symbol is null and the procedure is reported as not reentrant.
        var symbol = symbolResolver?
            .GetSymbol<ITSqlProcedureSymbol>(procedure.GetName());
        if (symbol == null) return false;
        return ForResolver(symbolResolver).IsReentrant(WithoutSignature(symbol.ObjectName));
    }

    /// <summary>
    /// Whether <paramref name="procedureName"/> is among its own static ancestors.
    /// </summary>
    public bool IsReentrant(string procedureName)
    {
        var identity = TSqlRoutineName.Unqualified(procedureName);
        return identity != null && procedures.ContainsKey(identity)
            && GetStaticAncestors(identity).Contains(identity);
    }

    /// <summary>
    /// Returns how to render the session tables declared or referenced by the given procedure, or
    /// <see cref="TSqlProcedureSessionTableScope.Empty"/> when the generator should keep its flat per-session naming.
    /// </summary>
    public static TSqlProcedureSessionTableScope GetScope(SqlCreateProcedure procedure, TSqlToSnowContext ctx)
    {
        var symbol = ctx.SymbolResolver
            .GetSymbol<ITSqlProcedureSymbol>(procedure.GetName());
        // A procedure that uses no session tables at all skips graph construction entirely.
        if (symbol == null || !UsesSessionTables(symbol.TableUsage)) return TSqlProcedureSessionTableScope.Empty;
        ctx.SessionTableCallGraph ??= ForResolver(ctx.SymbolResolver);
        return ctx.SessionTableCallGraph.GetScope(WithoutSignature(symbol.ObjectName));
    }

    /// <summary>Whether any procedure resolved by this symbol table might reach another through a dynamic EXEC.</summary>
    public static bool HasDynamicExecutor(TSqlToSnowContext ctx)
    {
        ctx.SessionTableCallGraph ??= ForResolver(ctx.SymbolResolver);
        return ctx.SessionTableCallGraph.unresolvedExecutors.Count > 0;
    }

    public TSqlProcedureSessionTableScope GetScope(string procedureName)
    {
        var identity = TSqlRoutineName.Unqualified(procedureName);
        if (identity == null || !procedures.TryGetValue(identity, out var node))
            return TSqlProcedureSessionTableScope.Empty;

        // The scope is computed once per identity and cached; concurrent callers may run
        // BuildScope more than once, but only one result is kept.
        return scopes.GetOrAdd(identity, _ => BuildScope(node));
    }

    /// <summary>
    /// Returns the call graph of the <see cref="IAnsiSymbolResolver"/>. The graph is cached per root scope of the
    /// resolver and built on first demand; without a root scope it is built anew.
    /// </summary>
    private static TSqlSessionTableCallGraph ForResolver(IAnsiSymbolResolver symbolResolver)
    {
        // The last scope on the stack is taken as the root; the graph is then shared by every
        // resolver with that root until the root is collected.
        var root = symbolResolver.ScopeStack.LastOrDefault().Item1;
        // Without a root there is no key to cache under, so each call builds a fresh graph.
        if (root == null) return BuildFrom(symbolResolver);
        return GraphsByRoot.GetValue(root,
            _ => new Lazy<TSqlSessionTableCallGraph>(() => BuildFrom(symbolResolver))).Value;
    }

    /// <summary>The graphs already built per scope root; the scope keeps the entry for its own lifetime.</summary>
    private static readonly ConditionalWeakTable<IScope, Lazy<TSqlSessionTableCallGraph>> GraphsByRoot = new();

    private static TSqlSessionTableCallGraph BuildFrom(IAnsiSymbolResolver symbolResolver)
        => Build(TSqlDynamicProcedureCallUtilities.AllProcedures(symbolResolver).OfType<ITSqlProcedureSymbol>()
            .Where(candidate => !candidate.IsBuiltInElement), typeName =>
                TSqlTableTypeVariableAdmission.IsTableType(typeName, symbolResolver));

    /// <summary>
    /// The procedure's own name, with any formal parameter list dropped: the name ends at the first opening
    /// parenthesis that is not within a bracket- or double-quote-delimited identifier.
    /// </summary>
    private static string WithoutSignature(string objectName)
    {
        char? closingQuote = null;
        for (var i = 0; i < objectName.Length; i++)
        {
            var c = objectName[i];
            if (closingQuote != null)
            {
                // Inside a delimited identifier only the matching closing character ends it, so a
                // parenthesis in "[a(b]" is kept. For "p(@x int)" the result is "p".
                if (c == closingQuote) closingQuote = null;
                continue;
            }
            if (c == '[') closingQuote = ']';
            else if (c == '"') closingQuote = '"';
            else if (c == '(') return objectName[..i];
        }
        return objectName;
    }

    private static bool UsesSessionTables(TSqlProcedureTableUsage usage) =>
        usage.CreatedTemporaryTables.Any() ||
        usage.TableVariables.Any() ||
        usage.ReferencedTemporaryTables.Any() ||
        usage.UserDefinedTypeVariables.Any();

    /// <summary>
    /// Keeps one procedure's created tables apart from every other procedure's: the procedure's identity, with
    /// every character that is not a letter or digit replaced by an underscore, is prefixed to the table name.
    /// </summary>
    private static string ScopedName(ProcedureNode node, string name)
    {
        var builder = new StringBuilder(node.Identity.Length + name.Length + 1);
        foreach (var c in node.Identity)
            builder.Append(char.IsLetterOrDigit(c) ? c : '_');
        return builder.Append('_').Append(name).ToString();
    }

    private TSqlProcedureSessionTableScope BuildScope(ProcedureNode node)
    {
        var temporaryTableNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var tableVariableNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var sharedTemporaryTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var dynamicReferences = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var name in node.CreatedTemporaryTables)
        {
            // A creation guarded by an existence check reuses a caller's table when there is one,
            // so it is bound like a reference instead of being given a creation decision.
            if (node.CreatesOnlyWhenMissing(name))
            {
                BindReference(node, name, temporaryTableNames, dynamicReferences);
                continue;
            }
            switch (DecideCreation(node, name))
            {
                case Creation.Scoped:
                    temporaryTableNames[name] = ScopedName(node, name);
                    break;
                case Creation.Marked:
                    sharedTemporaryTables.Add(name);
                    break;
            }
        }

        // All ancestors, including dynamic executors, are used for table variables, because any
        // caller creating the name could clash with a flat per-session name.
        var ancestors = GetAllAncestors(node.Identity);
        foreach (var name in node.TableVariables)
        {
            // Table variables do not cross execution contexts, so one whose name a caller also creates gets a
            // name of its own.
            if (ancestors.Any(ancestor =>
                    !TSqlRoutineName.Comparer.Equals(ancestor, node.Identity)
                    && procedures[ancestor].Creates(name)))
                tableVariableNames[name] = ScopedName(node, name);
        }

        foreach (var name in node.ReferencedTemporaryTables)
        {
            // Names the procedure also creates were already handled in the creation loop, where
            // guarded ones are bound and unguarded ones decided.
            if (node.CreatedTemporaryTables.Contains(name)) continue;
            BindReference(node, name, temporaryTableNames, dynamicReferences);
        }

        // Empty tells the generator to keep its flat naming, so a scope is built only when at
        // least one rename or mark exists.
        return temporaryTableNames.Count == 0 && tableVariableNames.Count == 0
            && sharedTemporaryTables.Count == 0 && dynamicReferences.Count == 0
            ? TSqlProcedureSessionTableScope.Empty
            : new TSqlProcedureSessionTableScope(temporaryTableNames, tableVariableNames,
                sharedTemporaryTables, dynamicReferences);
    }

    /// <summary>
    /// Binds <paramref name="node"/>'s reference to <paramref name="name"/> to the spelling used by the callers that
    /// create it. When the callers disagree the reference is marked; when the single spelling differs from the
    /// reference's own it is recorded in <paramref name="temporaryTableNames"/>.
    /// </summary>
    private void BindReference(ProcedureNode node, string name,
        Dictionary<string, string> temporaryTableNames, HashSet<string> markedReferences)
    {
        var creatorBindings = GetReaderBindings(node, name);
        // Two or more spellings mean the bound table depends on the runtime call path, so the
        // reference is marked and left for the generator to resolve. No bindings at all leaves the
        // reference untouched.
        if (creatorBindings.Count > 1)
        {
            markedReferences.Add(name);
            return;
        }

        // A single binding equal to the reference's own spelling needs no entry; only a differing
        // spelling, such as a scoped name, is recorded.
        if (creatorBindings.SingleOrDefault() is { } creatorSpelling &&
            !string.Equals(creatorSpelling, name, StringComparison.OrdinalIgnoreCase))
            temporaryTableNames[name] = creatorSpelling;
    }

    private Creation DecideCreation(ProcedureNode node, string name)
    {
        // A procedure that calls itself directly sees its own earlier creation at run time, so its
        // tables are always marked rather than scoped, before any ancestor check.
        if (node.Callees.Contains(node.Identity))
            return Creation.Marked;
        // A static ancestor that creates the same name would collide with this creation in one
        // flat session, so the table gets a procedure-prefixed name. The procedure itself is
        // skipped because a cycle puts it among its own ancestors.
        if (GetStaticAncestors(node.Identity)
            .Any(ancestor => !TSqlRoutineName.Comparer.Equals(ancestor, node.Identity)
                && procedures[ancestor].Creates(name)))
            return Creation.Scoped;
        // SQL Server's #temporary tables, by contrast, are visible from every nested call; a caller that has
        // already created one of them before calling this procedure shares it.
        if (GetAllAncestors(node.Identity)
            .Any(ancestor => !TSqlRoutineName.Comparer.Equals(ancestor, node.Identity)
                && procedures[ancestor].Creates(name)))
            return Creation.Marked;
        // Only when no caller creates the name does the out-of-scope evidence decide; a procedure
        // that reads tables no known caller creates may be called from outside the graph, so its
        // own creations are marked too.
        return HasOutOfScopeCaller(node) ? Creation.Marked : Creation.Shared;
    }

    /// <summary>
    /// Whether the procedure references a temporary table that neither it nor any of its callers creates, so the
    /// table must come from a caller outside this call graph.
    /// </summary>
    private bool HasOutOfScopeCaller(ProcedureNode node)
        => outOfScopeCallerEvidence.GetOrAdd(node.Identity, _ =>
        {
            // Ancestors include every dynamic executor, so a procedure read as out-of-scope has no
            // known or possible caller creating the table.
            var ancestors = GetAllAncestors(node.Identity);
            return node.ReferencedTemporaryTables.Any(name =>
                !node.CreatedTemporaryTables.Contains(name) && !ancestors.Any(ancestor =>
                    procedures[ancestor].CreatedTemporaryTables.Contains(name)));
        });

    /// <summary>
    /// The spellings under which the callers of <paramref name="reader"/> create <paramref name="name"/>. The walk
    /// stops at a caller that creates the table unconditionally, and goes on past one that creates it only when
    /// it is missing.
    /// </summary>
    private HashSet<string> GetReaderBindings(ProcedureNode reader, string name)
    {
        var bindings = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var visited = TSqlRoutineName.NewIdentitySet();
        // The reader is marked visited up front so a cycle back to it does not count its own
        // creation as a caller's binding.
        visited.Add(reader.Identity);
        var pending = new Queue<string>(GetCallers(reader.Identity));
        while (pending.Count > 0)
        {
            var callerIdentity = pending.Dequeue();
            if (!visited.Add(callerIdentity)) continue;
            var caller = procedures[callerIdentity];
            // A guarded creator binds to the plain name and the walk keeps climbing, because an
            // outer caller may have created the table first and its spelling would then win too.
            if (caller.CreatesOnlyWhenMissing(name))
            {
                bindings.Add(name);
            }
            else if (caller.CreatedTemporaryTables.Contains(name))
            {
                // An unguarded creator ends this branch: its spelling is the plain name unless its
                // own decision scopes it, in which case the reader must use that scoped name.
                // DecideCreation here may recurse through further callers' ancestor sets, which
                // are cached.
                bindings.Add(DecideCreation(caller, name) == Creation.Scoped ? ScopedName(caller, name) : name);
                continue;
            }
            foreach (var next in GetCallers(callerIdentity))
                pending.Enqueue(next);
        }
        return bindings;
    }

    private HashSet<string> GetStaticAncestors(string identity)
        => staticAncestors.GetOrAdd(identity, _ => Walk(identity, GetStaticCallers));

    private HashSet<string> GetAllAncestors(string identity)
        => allAncestors.GetOrAdd(identity, _ => Walk(identity, GetCallers));

    private HashSet<string> Walk(string identity, Func<string, IEnumerable<string>> callersOf)
    {
        var ancestors = TSqlRoutineName.NewIdentitySet();
        var pending = new Queue<string>(callersOf(identity));
        while (pending.Count > 0)
        {
            var ancestor = pending.Dequeue();
            // The visited check stops cycles; the start identity is not seeded, so it appears in
            // its own result exactly when it lies on a cycle.
            if (!ancestors.Add(ancestor)) continue;
            foreach (var caller in callersOf(ancestor))
                pending.Enqueue(caller);
        }
        return ancestors;
    }

    private IEnumerable<string> GetStaticCallers(string identity)
        => staticCallers.TryGetValue(identity, out var callers) ? callers : Array.Empty<string>();

    private IEnumerable<string> GetCallers(string identity)
        => GetStaticCallers(identity)
            .Concat(unresolvedExecutors.Where(executor => !TSqlRoutineName.Comparer.Equals(executor, identity)));
}
