/*
 * Table symbol contract extended with the name of its database.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces
{
    internal interface ISfTableSymbol : ITableSymbol
    {
        string DatabaseName { get; }
    }
}
