// Added: the first commit uses this interface (TSqlSymbolResolver implements it) but does not hold it;
// written from its callers, which use only the members of the ANSI symbol resolver.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable.Interfaces;

/// <summary>The symbol resolver of a T-SQL symbol table.</summary>
public interface ITSqlSymbolResolver : IAnsiSymbolResolver
{
}
