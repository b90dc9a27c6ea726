/*
 * Supplies "SEQUENCE" symbols within the ScopeSymbolProvider flow, building a SequenceSymbol from
 * the item's name, schema and database and the loader's IsBuiltIn value.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class SequenceSymbolProvider : ScopeSymbolProvider
{
    public override string Type => "SEQUENCE";

    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory) =>
        new SequenceSymbol(
            key,
            data.GetSymbolName(),
            data.GetSymbolSchema(),
            factory.IsBuiltIn,
            data.GetSymbolDatabase()
        );
}
