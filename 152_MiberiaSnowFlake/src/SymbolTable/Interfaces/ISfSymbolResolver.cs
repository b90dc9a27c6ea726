// Added: ISfSymbolResolver is implemented by SfSymbolResolver but the first commit does not hold it. The
// Snowflake resolver's contract: the ANSI one, with nothing added.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces;

public interface ISfSymbolResolver : IAnsiSymbolResolver
{
}
