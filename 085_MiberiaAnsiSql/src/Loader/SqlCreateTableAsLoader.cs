/*
 * Registers a table scope for SqlCreateTable nodes during full semantic analysis, relying on the
 * CreateTableAsLoader base for everything except building the scope symbol.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCreateTableAsLoader : CreateTableAsLoader<SqlCreateTable, SqlSymbolLoaderContext>
{
    #region Methods

    /// <inheritdoc />
    protected override IScopeSymbol CreateScope(SqlCreateTable node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The scope symbol is built by the context's factory from the key already prepared in the
        // scope data, with the whole node and context passed along.
        return ctx.Factory.CreateTable(data.Key, node, ctx);
    }
    #endregion

    #region Properties
    public override int Priority { get; } = 1;
    #endregion
}
