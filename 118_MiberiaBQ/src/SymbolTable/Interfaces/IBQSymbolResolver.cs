// Added: IBQSymbolResolver is implemented by BQSymbolResolver but the first commit does not hold it.
// The BigQuery resolver's contract: the ANSI one (BQSymbolResolver is an AnsiSymbolResolver); nothing
// calls a member of its own.
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.BQ.SymbolTable.Interfaces;

public interface IBQSymbolResolver : IAnsiSymbolResolver, ISymbolResolver
{
}
