using System.Collections.Generic;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// A scope that is also a symbol, so it can be looked up by name and can hold nested declarations.
/// </summary>
public interface IPyScopeSymbol :
    IScopeSymbol,
    IEnumerable<ScopeRef>,
    IPyCompoundSymbol
{
    /// <summary>
    /// Gets all the symbols in the scope including the ones that are in the references
    /// </summary>
    /// <returns>All the symbols in the scope</returns>
    IEnumerable<IPySymbol> GetAllSymbols();

    new string Name { get; }
}
