/*
 * Supplies "INDEX" symbols within the ScopeSymbolProvider flow, building an SqlCreateIndexSymbol
 * from the item's name, database and schema, with an empty string, an empty collection, two false
 * flags and the loader's IsBuiltIn value for the other arguments.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class IndexSymbolProvider : ScopeSymbolProvider
{
    public override string Type => "INDEX";

    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory) =>
        new SqlCreateIndexSymbol(
            key,
            data.GetSymbolName(),
            data.GetSymbolDatabase(),
            data.GetSymbolSchema(),
            string.Empty,
            [],
            false,
            false,
            factory.IsBuiltIn
        );
}
