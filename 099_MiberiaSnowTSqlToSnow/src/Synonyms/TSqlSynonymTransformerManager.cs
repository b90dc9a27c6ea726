using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Synonyms;

/// <summary>
/// Resolves references through <c>CREATE SYNONYM</c> bindings during SnowFlake translation.
/// </summary>
[Export(typeof(ITSqlSynonymTransformerManager))]
public class TSqlSynonymTransformerManager : ITSqlSynonymTransformerManager
{
    #region ITSqlSynonymTransformerManager implementation

    /// <summary>
    /// Determines whether the given object name corresponds to a known synonym.
    /// </summary>
    /// <param name="name">Object name candidate.</param>
    /// <param name="ctx">Active translation context.</param>
    /// <returns><c>true</c> if the name resolves to a synonym symbol.</returns>
    public bool IsApplicable(string name, TSqlToSnowContext ctx)
    {
        // inside CREATE SYNONYM the name is being defined — never a reference (prevents self-resolve)
        if (ctx.IsInCreateSynonym) return false;
        var sym = ctx.SymbolResolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(name));
        return sym is ISqlSynonymSymbol;
    }

    /// <summary>
    /// Resolves a synonym symbol associated with an EXEC statement.
    /// </summary>
    /// <param name="name">Potential synonym name.</param>
    /// <param name="resolver">Resolver holding the symbol.</param>
    /// <returns>Resolved symbol or <c>null</c>.</returns>
    public IProcedureSymbol? ResolveProcedureThroughSynonym(string name, IAnsiSymbolResolver resolver)
    {
        if (string.IsNullOrEmpty(name) || resolver == null) return null;
        var syn = resolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(name)) as SqlSynonymSymbol;
        if (syn == null) return null;
        var real = syn.GetRealObjectName();
        // A synonym whose target is itself yields null, so a self-referencing synonym cannot loop
        // back into the same lookup.
        if (string.IsNullOrEmpty(real) || real.Equals(name, StringComparison.OrdinalIgnoreCase)) return null;
        return resolver.GetAnyOverload<IProcedureSymbol>(real);
    }

    /// <summary>
    /// Resolves the procedure executed by an EXEC body: by its name, by the body itself,
    /// and finally through a synonym of that name.
    /// </summary>
    public IProcedureSymbol? ResolveExecutedProcedure(TSqlExecuteBody body, IAnsiSymbolResolver resolver)
    {
        var name = body.ModuleName.Name.GetName();
        IProcedureSymbol? target = null;

        if (!string.IsNullOrEmpty(name))
            target = resolver.GetAnyOverload<IProcedureSymbol>(name);

        // Lookup order is plain name, then the body's own binding, then a synonym; a real
        // procedure sharing a synonym's name always wins.
        return target ?? resolver.GetSymbol<IProcedureSymbol>(body.ModuleName.Name)
            ?? ResolveProcedureThroughSynonym(name, resolver);
    }

    /// <summary>
    /// Returns the target object name for a synonym.
    /// </summary>
    /// <param name="synonymName">Synonym name.</param>
    /// <param name="ctx">Translation context.</param>
    /// <returns>Target schema-qualified name.</returns>
    public string GetOriginalObjectName(string synonymName, TSqlToSnowContext ctx)
    {
        var syn = ctx.SymbolResolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(synonymName)) as SqlSynonymSymbol;
        return syn == null ? synonymName : syn.GetRealObjectName();
    }

    #endregion

    // The names of the databases registered under each root scope, computed once per root.
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IScope, System.Lazy<IReadOnlyList<string>>> DatabaseNamesByRoot = new();

    /// <summary>
    /// Resolves a column reference whose qualifier is a synonym, or a bare column that is
    /// reachable through a synonym in the innermost query or table scope.
    /// </summary>
    /// <returns>The resolved column, or <c>null</c> when it cannot be proven.</returns>
    public IColumnSymbol? GetColumnThroughSynonym(ISymbolKey columnKey, IAnsiSymbolResolver resolver)
    {
        if (columnKey == null) return null;
        var scopes = resolver.ScopeStack;
        if (scopes == null || scopes.Count == 0) return null;
        // The last entry of the scope stack is the root that every dereference below is bound to.
        var root = scopes.Last().Item1;
        if (root == null) return null;
        if (columnKey is IQualifiedSymbolKey qualified)
        {
            // Only a single-level qualifier (Alias.Column) is supported.
            if (qualified.ParentKey is IQualifiedSymbolKey) return null;
            if (resolver.GetSymbol(qualified.ParentKey) is not IAliasSymbol alias) return null;
            if (Dereference(alias, root) is not SqlSynonymSymbol synonym) return null;
            // The column is looked up in the synonym's base table or view, with the alias prefix
            // pruned from the key.
            var container = GetSynonymBaseObject(synonym, root, resolver);
            if (container == null) return null;
            return container.GetSymbol(
                qualified.PruneParent(), context: null) as IColumnSymbol;
        }
        // Bare column: bind within the innermost query or table scope.
        foreach (var (scope, _) in scopes)
        {
            // Only the first query or table scope is tried; outer scopes are never consulted for a
            // bare column.
            if (scope is not IQuerySymbol and not ITableSymbol) continue;
            return BindInQuery(scope, columnKey, root, resolver);
        }
        return null;
    }

    /// <summary>
    /// Resolves a table reference whose name matches a synonym to the synonym's target table.
    /// </summary>
    /// <returns>The synonym's target name and table, or <c>null</c> when unresolved.</returns>
    public (string QualifiedName, ITableSymbol Real)? ResolveTableThroughSynonym(string name, IAnsiSymbolResolver resolver)
    {
        if (string.IsNullOrEmpty(name)) return null;
        var stack = resolver.ScopeStack;
        if (stack == null || stack.Count == 0) return null;
        var root = stack.Last().Item1;
        if (root == null) return null;
        if (resolver.GetSymbol(resolver.KeyFactory.CreateKey(name)) is not SqlSynonymSymbol synonym) return null;
        if (GetSynonymBaseObject(synonym, root, resolver) is not ITableSymbol real) return null;
        return (synonym.ForObjectName, real);
    }

    /// <summary>
    /// Binds a bare column inside one query scope. Each synonym child must resolve to its base
    /// object; the column binds only if exactly one of those objects owns it. A plain table or
    /// view child is tolerated only when it does not own the column; any other child makes the
    /// binding unprovable.
    /// </summary>
    private static IColumnSymbol? BindInQuery(IScope query, ISymbolKey columnKey, IScope root, IAnsiSymbolResolver resolver)
    {
        IColumnSymbol? own = null;
        foreach (var child in query.NamedSymbols())
        {
            // Columns already declared in the query are skipped; only sources such as synonyms and
            // tables take part in binding.
            if (child is IColumnSymbol) continue;
            var deref = Dereference(child, root);
            if (deref is SqlSynonymSymbol inner)
            {
                var target = GetSynonymBaseObject(inner, root, resolver);
                // An unresolvable synonym makes the whole binding unprovable rather than skipped.
                if (target == null) return null;
                if (target.GetSymbol(columnKey, context: null) is IColumnSymbol hit)
                {
                    // More than one candidate: ambiguous, leave the column unresolved.
                    if (own != null) return null;
                    own = hit;
                }
                continue;
            }
            if (deref is IScope scope and (ITableSymbol or IViewSymbol))
            {
                // A table or view that also owns the column would compete with the synonym, so
                // binding fails below.
                if (scope.GetSymbol(columnKey, context: null) == null) continue;
            }
            // Any other kind of child, or a table owning the column, leaves the column unresolved.
            return null;
        }
        // Null when no synonym target owns the column.
        return own;
    }

    private static IScope? GetSynonymBaseObject(SqlSynonymSymbol synonym, IScope root, IAnsiSymbolResolver resolver)
    {
        var forObject = synonym.ForObjectName;
        if (string.IsNullOrEmpty(forObject)) return null;
        // A name with no qualifier (no schema) is not resolved; only schema.object and
        // database.schema.object reach a lookup.
        if (TSqlSymbolKeyFactory.Instance.CreateKey(forObject) is not IQualifiedSymbolKey target) return null;
        // database.schema.object: resolve within the named database
        if (target.ParentKey is IQualifiedSymbolKey schemaQualified
            && schemaQualified.ParentKey is not IQualifiedSymbolKey)
            return ResolveInDatabase(forObject, schemaQualified.ParentKey, resolver);
        // Longer chains are not resolved.
        if (target.ParentKey is IQualifiedSymbolKey) return null;
        // A two-part target on a synonym that records its database is resolved inside that
        // database only.
        if (!string.IsNullOrEmpty(synonym.DatabaseName))
            return ResolveInDatabase($"{synonym.DatabaseName}.{forObject}", TSqlSymbolKeyFactory.Instance.CreateKey(synonym.DatabaseName), resolver);
        var declared = ResolveDeclaredObject(forObject, resolver);
        if (declared == null) return null;
        // The object must not also be declared in a different registered database.
        foreach (var database in DatabaseNamesByRoot.GetValue(root, NewDatabaseNames).Value)
        {
            var at = ResolveDeclaredObject($"{database}.{forObject}", resolver);
            if (at == null) continue;
            // Finding the same schema.object in another registered database makes the unqualified
            // target ambiguous, so nothing binds.
            if (!IsSameDatabase(at.Value.Database.DatabaseName, declared.Value.Database.DatabaseName)) return null;
        }
        return declared.Value.Declared;
    }

    /// <summary>
    /// Resolves a qualified object name and accepts it only when its declaring database
    /// matches <paramref name="databaseKey"/>.
    /// </summary>
    private static IScope? ResolveInDatabase(string qualifiedName, ISymbolKey databaseKey, IAnsiSymbolResolver resolver)
    {
        if (ResolveDeclaredObject(qualifiedName, resolver) is not { } declared) return null;
        if (string.IsNullOrEmpty(declared.Database.DatabaseName)) return null;
        // Names are compared as symbol keys, so the match follows the key factory's rules, not raw
        // string equality.
        return TSqlSymbolKeyFactory.Instance.CreateKey(declared.Database.DatabaseName).Equals(databaseKey) ? declared.Declared : null;
    }

    /// <summary>
    /// Resolves a name to a declared table or view.
    /// </summary>
    private static (IScope Declared, IDdlSymbol Database)? ResolveDeclaredObject(string name, IAnsiSymbolResolver resolver)
    {
        if (resolver.GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(name)) is IScope declared and (ITableSymbol or IViewSymbol))
        {
            var database = (IDdlSymbol)declared;
            return (declared, database);
        }
        return null;
    }

    /// <summary>
    /// Database-name match: two absent names are the same; otherwise both must be present
    /// and their keys equal.
    /// </summary>
    private static bool IsSameDatabase(string? left, string? right)
    {
        // One empty name and one present name count as different databases.
        if (string.IsNullOrEmpty(left) || string.IsNullOrEmpty(right))
            return string.IsNullOrEmpty(left) && string.IsNullOrEmpty(right);
        return TSqlSymbolKeyFactory.Instance.CreateKey(left).Equals(TSqlSymbolKeyFactory.Instance.CreateKey(right));
    }

    /// <summary>
    /// Lazily lists the names of the databases declared directly under the root scope.
    /// </summary>
    private static Lazy<IReadOnlyList<string>> NewDatabaseNames(IScope root) => new(() =>
        root.NamedSymbols()
            .OfType<IDatabaseSymbol>()
            .Select(database => ((IDataStorageSymbol)database).ObjectName)
            .ToList());

    /// <summary>
    /// Follows an alias and a lazy scope to the symbol they denote, stamping the root on each
    /// so their lookups resolve against it.
    /// </summary>
    private static ISymbol? Dereference(ISymbol reference, IScope root)
    {
        var current = reference;
        if (current is IAliasSymbol alias)
        {
            // The root is stamped before the reference is read so the alias resolves against the
            // current root.
            if (alias is IRootAwareScope rootAware) rootAware.SetRoot(root);
            current = alias.GetReference<ISymbol>(context: null);
        }
        if (current is ISqlLazyScope lazy)
        {
            lazy.SetRoot(root);
            // A lazy scope resolves to the symbol it stands for; an alias that points to a lazy
            // scope is followed through both steps.
            return lazy.GetSymbolReference(context: null);
        }
        return current;
    }
}
