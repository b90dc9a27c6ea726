/*
 * Supplies "EXTERNAL TABLE" symbols: ScopeSymbolProvider registers the symbol, loads inner items
 * and closes the scope, and this class only builds an SqlExternalTableSymbol from the item's name,
 * schema and database plus an empty string list.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class ExternalTableSymbolProvider : ScopeSymbolProvider
{
    public override string Type => "EXTERNAL TABLE";

    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory) =>
        new SqlExternalTableSymbol(
            key,
            data.GetSymbolName(),
            data.GetSymbolSchema(),
            ImmutableList.Create<string>(),
            data.GetSymbolDatabase()
        );
}
