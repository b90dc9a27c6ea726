/*
 * Supplies "PROCEDURE" symbols within the ScopeSymbolProvider flow, building a ProcedureSymbol
 * from the item's name, schema and database, an empty string list and the loader's IsBuiltIn
 * value.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class ProcedureSymbolProvider : ScopeSymbolProvider
{
    public override string Type => "PROCEDURE";

    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory) =>
        new ProcedureSymbol(
            key,
            data.GetSymbolName(),
            data.GetSymbolSchema(),
            ImmutableList<string>.Empty,
            factory.IsBuiltIn,
            data.GetSymbolDatabase()
        );
}
