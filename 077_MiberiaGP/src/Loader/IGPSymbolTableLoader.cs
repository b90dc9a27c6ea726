/*
 * Narrows the Pg loader contract so that its scope loader is GP-typed.
 */
using Miberia.Pg.Loader;

using Miberia.GP.SymbolTable.Interfaces;

namespace Miberia.GP.Loader
{
	public interface IGPSymbolTableLoader : IPgSymbolTableLoader
	{
		new IGPScopeLoader SymbolTableLoader { get; set; }
	}
}
