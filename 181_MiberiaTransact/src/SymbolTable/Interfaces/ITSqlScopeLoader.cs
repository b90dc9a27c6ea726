// Added: the first commit uses this interface (TSqlScopeLoader implements it, ITSqlSymbolTableLoader and the
// Sybase scope loader build on it) but does not hold it; written from its callers, which use only the
// members of the ANSI scope loader.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable.Interfaces;

/// <summary>The scope loader of a T-SQL symbol table (the loader contexts' SymbolTableLoader).</summary>
public interface ITSqlScopeLoader : IAnsiScopeLoader
{
}
