using System.Collections.Generic;
using Snowflake.Common.SymbolTable.Interfaces;
namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Represents a SCL symbol that is also a scope, meaning it can contain other symbols.
/// </summary>
public interface ISclScopeSymbol : IScopeSymbol, ISclSymbol
{
    /// <summary>The symbol's name, which is also its name as a stored scope.</summary>
    new string Name { get; }

    /// <summary>
    /// Looks up a direct member by simple name.
    /// </summary>
    ISclSymbol GetSymbol(string name);
    /// <summary>
    /// Every member symbol held in this scope.
    /// </summary>
    IEnumerable<ISclSymbol> GetAllSymbols();
}
