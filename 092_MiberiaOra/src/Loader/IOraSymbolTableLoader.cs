/*
 * Extends the ANSI symbol table loader contract with a settable Oracle scope loader property.
 */
using Miberia.AnsiSql.Loader;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.Loader
{
  public interface IOraSymbolTableLoader : ISymbolTableLoader
  {
    IOraScopeLoader SymbolTableLoader { get; set; }
  }
}
