/*
 * Retypes the inherited scope loader property as IRSScopeLoader, keeping both parent loader
 * contracts.
 */
using Miberia.AnsiSql.Loader;
using Miberia.Pg.Loader;
using Miberia.RS.SymbolTable.Interfaces;

namespace Miberia.RS.Loader;

public interface IRSSymbolTableLoader : IPgSymbolTableLoader, ISymbolTableLoader
{
    new IRSScopeLoader? SymbolTableLoader { get; set; }
}
