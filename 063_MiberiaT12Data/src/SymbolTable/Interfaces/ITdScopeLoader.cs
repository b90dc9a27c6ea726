// Added: the first commit uses this interface (TdScopeLoader implements it; ITdSymbolTableLoader and the
// Teradata loader context hold the scope loader as one) but does not hold it; written from its callers, as
// the other dialects' scope loader interfaces (ISfScopeLoader, IOraScopeLoader).
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.Interfaces;

/// <summary>The scope loader of the Teradata symbol table.</summary>
public interface ITdScopeLoader : IAnsiScopeLoader
{
}
