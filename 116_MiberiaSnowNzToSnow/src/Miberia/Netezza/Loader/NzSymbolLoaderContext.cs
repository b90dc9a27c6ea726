// Added: Miberia.Netezza.Loader.NzSymbolLoaderContext (the loader context of 116's semantic analysis tasks) is
// used by the first commit but not held by it; written on the pattern of its twin GPSymbolLoaderContext (077).
using Miberia.Netezza.SymbolTable;
using Miberia.Pg.Loader;
using Miberia.Pg.SymbolTable;

namespace Miberia.Netezza.Loader
{
	public class NzSymbolLoaderContext : PgSymbolLoaderContext
	{
		public NzSymbolLoaderContext() : base(NzTypeSolver.Instance, PgTypeAnalyzer.Instance, null)
		{
		}
	}
}
