/*
 * Contract for a Teradata constraint symbol: a DDL scope symbol exposing its constraint name.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.Interfaces;

public interface IConstraintSymbol : IScopeSymbol, IDdlSymbol
{
    public string ConstraintName { get; }
}
