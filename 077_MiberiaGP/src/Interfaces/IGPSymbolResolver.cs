// Added: IGPSymbolResolver is used by GPSymbolResolver but the first commit does not hold it. The
// Greenplum symbol resolver's contract: the PostgreSQL one, with nothing added (GPSymbolResolver extends
// PgSymbolResolver and adds nothing).
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.GP.SymbolTable.Interfaces;

public interface IGPSymbolResolver : IPgSymbolResolver
{
}
