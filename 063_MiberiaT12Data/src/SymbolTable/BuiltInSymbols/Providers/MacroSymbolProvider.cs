/*
 * Exports, under the "Teradata" contract name, a scope symbol provider that builds macro symbols
 * for entries of type MACRO.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.BuiltInSymbols.Providers;

[Export("Teradata", typeof(ISymbolProvider))]
public class MacroSymbolProvider : ScopeSymbolProvider
{
    public override string Type => "MACRO";

    /// <summary>
    /// Name and schema are read from the data, and the built-in flag is taken from the loader
    /// passed in.
    /// </summary>
    protected override IScopeSymbol CreateSymbol(
        IData data,
        ISymbolKey key,
        SymbolLoader factory) =>
        new MacroSymbol(key, data.GetSymbolName(), data.GetSymbolSchema(), factory.IsBuiltIn);
}
