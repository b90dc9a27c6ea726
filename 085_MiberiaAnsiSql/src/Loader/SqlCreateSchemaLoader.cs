using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

/// <summary>
/// Registered for both partial and full semantic analysis, so schemas exist before any later loader
/// resolves names against them.
/// </summary>
[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCreateSchemaLoader : BaseScopeLoader<SqlCreateSchema, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    /// <summary>
    /// The schema name is not pushed as the current scope key, so names declared later are not
    /// qualified by this schema.
    /// </summary>
    protected override bool SetScopeKey => false;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlCreateSchema node, SqlSymbolLoaderContext ctx)
    {
        var name = node.GetName().GetName(NameFormat.SimpleQualified);

        // One scope per statement, keyed by the quoted name without escaping, so a quoted and an
        // unquoted spelling of the same name map to one key.
        yield return new ScopeData(name, isTopLevel: false, null, null, true);
    }

    /// <summary>
    /// Returns null when the name is already taken and not shadowed by another database, which
    /// leaves the existing symbol in place.
    /// </summary>
    protected override IScopeSymbol CreateScope(SqlCreateSchema node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // Exact-key check first: if already registered and not shadowed by another database, skip.
        if (ctx.SymbolTableLoader.RootScope.GetSymbol(data.Key) is IScopeSymbol existingExact)
        {
            // Lock-free fast path. The answer may be stale, so the same check is repeated under
            // the lock before anything is added.
            if (DatabaseOfSchemaShadowedByAnotherDatabase(existingExact, data.Name, ctx) is null)
            {
                return null;
            }
        }

        // Reserve atomically.
        lock (AnsiScopeLoader.DATABASE_LOCK)
        {
            // Read again inside the lock: another thread may have registered this key between the
            // first check and here.
            var existing = ctx.SymbolTableLoader.RootScope.GetSymbol(data.Key);
            if (existing is IScopeSymbol)
            {
                var shadowingDatabase = DatabaseOfSchemaShadowedByAnotherDatabase(existing, data.Name, ctx);
                // A database slot that shadows this schema gets the schema nested under that
                // database instead of replacing the root entry.
                return shadowingDatabase is null
                    ? null : ctx.SymbolTableLoader.AddSchemaToDatabase(data.Name, shadowingDatabase);
            }

            // A free slot gets a root-level schema, attached to the current top-level database,
            // which may be null.
            return ctx.SymbolTableLoader.AddSchema(data.Name, ctx.CurrentTopLevelDatabase);
        }
    }

    /// <summary>
    /// Checks whether a slot (regardless of type — could be a SchemaSymbol or a DatabaseSymbol)
    /// currently registered under the exact schema name is actually a top-level
    /// DatabaseSymbol shadowing this schema. If so, returns the database name; if not,
    /// returns <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Also returns <c>null</c> when the current script declares no top-level database
    /// (<c>ctx.CurrentTopLevelDatabase</c> is null/empty) — otherwise the schema would
    /// be considered shadowed by "null" and the slot would never be reservable.
    /// </remarks>
    private static string DatabaseOfSchemaShadowedByAnotherDatabase(ISymbol slot, string schemaName, SqlSymbolLoaderContext ctx)
    {
        // Keys are compared through the factory so that case and quoting rules match those of the
        // symbol table.
        var keyFactory = ctx.Factory.KeyFactory;
        if (slot is IDatabaseSymbol)
        {
            var topLevelDb = ctx.CurrentTopLevelDatabase;
            // A database with the same key as the schema is the schema's own slot and does not
            // count as shadowing.
            if (!string.IsNullOrEmpty(topLevelDb)
                && !keyFactory.CreateKey(topLevelDb).Equals(keyFactory.CreateKey(schemaName)))
            {
                return topLevelDb;
            }
        }

        return null;
    }

    protected override void ExitScope(SqlCreateSchema node, SqlSymbolLoaderContext ctx)
    {
    }
}
