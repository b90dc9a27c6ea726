/*
 * Supplies "MATERIALIZED VIEW" symbols within the ScopeSymbolProvider flow, building a
 * MaterializedViewSymbol from the item's name, schema and database, an empty string and the
 * loader's IsBuiltIn value.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class MaterializedViewSymbolProvider : ScopeSymbolProvider
{
    public override string Type => "MATERIALIZED VIEW";

    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory) =>
        new MaterializedViewSymbol(
            key,
            data.GetSymbolName(),
            data.GetSymbolSchema(),
            string.Empty,
            factory.IsBuiltIn,
            data.GetSymbolDatabase()
        );
}
