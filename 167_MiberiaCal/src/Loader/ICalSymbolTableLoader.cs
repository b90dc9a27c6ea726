/*
 * Narrows the table loader's scope-loader property to the Calcite scope loader type.
 */
using Miberia.AnsiSql.Loader;
using Miberia.Cal.SymbolTable.Interfaces;

namespace Miberia.Cal.Loader
{
	public interface ICalSymbolTableLoader : ISymbolTableLoader
    {
        new ICalScopeLoader SymbolTableLoader { get; set; }
    }
}
