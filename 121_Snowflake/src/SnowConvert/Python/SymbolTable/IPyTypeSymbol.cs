/*
 * A type symbol that reports whether the type is generic.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public interface IPyTypeSymbol : IPySymbol
{
    bool IsGeneric { get; }
}
