/*
 * Scalar function symbol that also exposes the name of its database.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces
{
    internal interface ISfFunctionSymbol : IScalarFunction
    {
        string DatabaseName { get; }
    }
}
