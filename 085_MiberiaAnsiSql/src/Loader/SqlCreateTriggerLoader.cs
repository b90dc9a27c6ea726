/*
 * Registers a top-level trigger scope for each SqlCreateTrigger node during full semantic
 * analysis. The trigger's own name is the only name handed to the TopLevelScopeLoader base, and
 * the symbol is created directly from the resulting scope data.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCreateTriggerLoader : TopLevelScopeLoader<SqlCreateTrigger, SqlSymbolLoaderContext>
{
    #region Properties
    public override int Priority => 1;
    #endregion

    #region Methods
    /// <inheritdoc />
    protected override IScopeSymbol CreateScope(SqlCreateTrigger node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // No factory is involved: the trigger symbol is built directly from the key, name, schema
        // and database already held in the scope data.
        return new TriggerSymbol(data.Key, data.Name, data.Schema, data.Database);
    }

    /// <inheritdoc />
    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateTrigger node, SqlSymbolLoaderContext ctx)
    {
        // Yields exactly one name, the trigger's own, so each node produces a single scope.
        yield return node.GetName();
    }
    #endregion
}
