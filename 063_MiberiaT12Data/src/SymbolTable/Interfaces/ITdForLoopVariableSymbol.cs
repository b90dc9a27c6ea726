// Added: the first commit uses this interface (TdForLoopVariableSymbol implements it; 032 tests a resolved
// symbol for it to find FOR-loop record fields) but does not hold it; written from its callers.
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.Interfaces;

/// <summary>The variable of a stored procedure FOR loop: a scope whose symbols are those of the loop's query.</summary>
public interface ITdForLoopVariableSymbol : IScopeSymbol
{
    /// <summary>The scope of the query the loop iterates over.</summary>
    IScope Query { get; }
}
