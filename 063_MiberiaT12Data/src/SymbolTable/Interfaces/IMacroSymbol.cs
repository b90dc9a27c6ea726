/*
 * Contract for a Teradata macro symbol: a DDL scope symbol exposing its macro name.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.Interfaces;

public interface IMacroSymbol : IScopeSymbol, IDdlSymbol
{
    public string MacroName { get; }
}
