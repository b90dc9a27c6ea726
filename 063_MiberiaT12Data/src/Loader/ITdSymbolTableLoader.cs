/*
 * Extends the Ansi symbol table loader contract with a settable Teradata scope loader.
 */
using Miberia.AnsiSql.Loader;
using Miberia.T12Data.SymbolTable.Interfaces;

namespace Miberia.T12Data.Loader;

public interface ITdSymbolTableLoader : ISymbolTableLoader
{
    ITdScopeLoader SymbolTableLoader { get; set; }
}
