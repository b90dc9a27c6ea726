using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Transact.Loader;

public interface ITSqlSymbolTableLoader : ISymbolTableLoader
{
    /// <summary>
    /// Gets or sets a reference to the symbol table loader that should be used 
    /// to construct and update the symbol table.
    /// </summary>
    ITSqlScopeLoader SymbolTableLoader { get; set; }
}
