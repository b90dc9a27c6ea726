// Added: the first commit uses this interface (SySymbolResolver implements it) but does not hold it;
// written from its callers, which use only the members of the T-SQL symbol resolver.
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Sybase.SymbolTable.Interfaces;

/// <summary>The symbol resolver of a Sybase symbol table.</summary>
public interface ISySymbolResolver : ITSqlSymbolResolver
{
}
