// Added: ICalSymbolResolver is implemented by CalSymbolResolver but the first commit does not hold it. The
// Calcite resolver's contract: the ANSI one, with nothing added.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Cal.SymbolTable.Interfaces;

public interface ICalSymbolResolver : IAnsiSymbolResolver
{
}
