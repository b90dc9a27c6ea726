using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlFileSymbolLoader : BaseScopeLoader<IScriptUnit, SqlSymbolLoaderContext>
{
    #region Properties
    public override int Priority => 0;
    #endregion

    #region Methods
    protected override IEnumerable<ScopeData> CreateScopeData(IScriptUnit node, SqlSymbolLoaderContext ctx)
    {
        // The file scope is keyed by the parent file name, so two units sharing a file name share
        // one slot.
        yield return new ScopeData(ctx.ParentFileName, isTopLevel: false);
    }

    protected override ISymbolKey AddScopeToSymbolTable(IScriptUnit node, SqlSymbolLoaderContext ctx, ScopeData data, out bool wasDuplicate)
    {
        // Duplicates are handled inside AddFileSymbol, so this override never reports one.
        wasDuplicate = false;
        return ctx.SymbolTableLoader.AddFileSymbol(node, ctx, ref data, CreateScope);
    }

    // The loaders walk pre-order, so at Visit the file's statements are not loaded yet and its scope is always
    // empty: an empty file scope is removed at its exit instead. Removed at Visit, every file's anonymous
    // statements went to the root's one list, filled by files loading in parallel, and a file's query then
    // opened (by position) another file's query scope.
    protected override bool ShouldRemoveScope(IScriptUnit node, SqlSymbolLoaderContext ctx) => false;

    protected override void ExitScope(IScriptUnit node, SqlSymbolLoaderContext ctx)
    {
        if (IsEmptyFileScope(ctx))
            RemoveScopeFromSymbolTable(node, ctx);
        else
            base.ExitScope(node, ctx);
    }

    private static bool IsEmptyFileScope(SqlSymbolLoaderContext ctx)
    {
        IEnumerable<ScopeRef> scopeRefs = ctx.SymbolTableLoader.CurrentScope;
        var noChildScopes = !scopeRefs.Any();
        var noSymbols = !ctx.SymbolTableLoader.CurrentScope.Symbols.Any();
        // The empty file scope is dropped only when nothing else refers to it, including temp
        // tables kept under the per-file schema.
        return noChildScopes && noSymbols && !HoldsLocalTemporaryTables(ctx);
    }

    /// <summary>
    /// A per-file temp-schema may exist in its own RootScope slot (created when
    /// ANSI-92 temp tables are defined) without any child scopes or direct symbols of its own —
    /// because the temp tables live under the nested schema scope, not the file scope. Without
    /// this check, those files would have their temp-schema slot deleted on exit.
    /// </summary>
    private static bool HoldsLocalTemporaryTables(SqlSymbolLoaderContext ctx)
    {
        var tempDatabase = ctx.SymbolResolver.TempDatabase;
        // With no temp database configured, no temp tables can exist, so the file scope holds
        // none.
        if (string.IsNullOrEmpty(tempDatabase))
        {
            return false;
        }

        var perFileSchema = ctx.SymbolResolver.GetPerFileTemporaryTableSchema(ctx.ParentFileName);
        if (perFileSchema is null)
        {
            return false;
        }

        // Looks up the path "tempDb.perFileSchema"; for example, "tmp" and "f1" give the lookup
        // "tmp.f1".
        return ctx.SymbolResolver.GetSymbol<IScopeSymbol>($"{tempDatabase}.{perFileSchema}") is not null;
    }

    protected override void RemoveScopeFromSymbolTable(IScriptUnit node, SqlSymbolLoaderContext ctx)
    {
        // Removes the file slot from the root scope, matching where AddFileSymbol registered it.
        ctx.SymbolTableLoader.RemoveCurrentFileSymbolFromRootScope();
    }

    /// <inheritdoc />
    protected override IScopeSymbol CreateScope(IScriptUnit node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        return new FileSymbol(data.Key, data.Name);
    }
    #endregion
}
