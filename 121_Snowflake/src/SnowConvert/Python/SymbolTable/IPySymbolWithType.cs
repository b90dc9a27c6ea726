/*
 * A Python symbol with a settable type full name, as passed to SetTypeFullName.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public interface IPySymbolWithType : IPySymbol
{
    string TypeFullName { get; set; }
}
