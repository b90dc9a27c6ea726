/*
 * Adds a database symbol under the root scope for each CREATE DATABASE during partial and full
 * analysis. A database that already exists is not added again.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCreateDatabaseLoader : BaseScopeLoader<SqlCreateDatabase, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
    /// <summary>
    /// SetScopeKey is false, so this loader does not set a scope key.
    /// </summary>
    protected override bool SetScopeKey => false;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlCreateDatabase node, SqlSymbolLoaderContext ctx)
    {
        var key = node.Name.GetName(NameFormat.SimpleQualified);

        return new[] { new ScopeData(key, false, null, null, true) };
    }

    protected override IScopeSymbol? CreateScope(SqlCreateDatabase node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // Sequential SQLFiles processing may repeat creating databases
        if (ctx.SymbolTableLoader.RootScope.GetSymbol(data.Key) is IScopeSymbol)
            return null;

        // Parallel SQLFiles processing may create the same database in the same moment but Key should be unique
        lock (AnsiScopeLoader.DATABASE_LOCK)
        {
            // The second check inside the lock covers a database that another caller added between
            // the first check and taking the lock.
            if (ctx.SymbolTableLoader.RootScope.GetSymbol(data.Key) is IScopeSymbol)
                return null;

            return ctx.SymbolTableLoader.AddDatabase(data.Name);
        }
    }

    /// <summary>
    /// The empty override means the base class's exit step never runs for database nodes.
    /// </summary>
    protected override void ExitScope(SqlCreateDatabase node, SqlSymbolLoaderContext ctx)
    {
    }
}
