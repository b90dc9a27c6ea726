/*
 * A Python symbol whose inner symbols are looked up by name through a resolver.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public interface IPyCompoundSymbol : IPySymbol
{
    IPySymbol GetInnerSymbol(string name, IPySymbolResolver resolver);
}
