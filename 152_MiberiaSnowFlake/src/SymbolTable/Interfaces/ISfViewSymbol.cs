/*
 * View symbol contract extended with the name of its database.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces
{
    internal interface ISfViewSymbol : IViewSymbol
    {
        string DatabaseName { get; }
    }
}
