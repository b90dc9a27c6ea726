// Added: the first commit uses this interface (SyScopeLoader implements it, ISySymbolTableLoader and
// SySymbolLoaderContext type their SymbolTableLoader with it) but does not hold it; written from its
// callers, which use only the members of the T-SQL scope loader.
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Sybase.SymbolTable.Interfaces;

/// <summary>The scope loader of a Sybase symbol table (the loader context's SymbolTableLoader).</summary>
public interface ISyScopeLoader : ITSqlScopeLoader
{
}
