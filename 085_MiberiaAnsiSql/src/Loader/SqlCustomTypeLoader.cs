/*
 * Registers a top-level scope for each CREATE TYPE node, and only under the
 * PartialSemanticAnalysis contract. The name comes from the node's TypeName, and the context's
 * factory builds the symbol from the computed key.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCustomTypeLoader : TopLevelScopeLoader<SqlCreateType, SqlSymbolLoaderContext>
{
    #region Properties
    public override int Priority => 1;
    #endregion

    #region Methods
    /// <inheritdoc />
    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateType node, SqlSymbolLoaderContext ctx)
    {
        // A single-element array, so each CREATE TYPE yields one scope, named by TypeName rather
        // than a GetName call.
        return new[] { node.TypeName };
    }

    /// <inheritdoc />
    protected override IScopeSymbol CreateScope(SqlCreateType node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // Construction is left to the factory, which receives the key, node and context.
        return ctx.Factory.CreateCustomType(data.Key, node, ctx);
    }
    #endregion
}
