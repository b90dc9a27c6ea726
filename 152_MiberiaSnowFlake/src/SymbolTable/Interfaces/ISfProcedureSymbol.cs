/*
 * Procedure symbol that also exposes the name of its database.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces
{
    internal interface ISfProcedureSymbol : IProcedureSymbol
    {
        string DatabaseName { get; }
    }
}
