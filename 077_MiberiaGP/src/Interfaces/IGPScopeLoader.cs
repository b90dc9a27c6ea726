// Added: IGPScopeLoader is used by GPScopeLoader, GPSymbolLoaderContext and IGPSymbolTableLoader but the
// first commit does not hold it. The Greenplum scope loader's contract: the PostgreSQL one, with nothing
// added (GPScopeLoader extends PgScopeLoader and adds nothing).
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.GP.SymbolTable.Interfaces;

public interface IGPScopeLoader : IPgScopeLoader
{
}
