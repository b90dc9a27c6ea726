// Added: IHvSymbolResolver is implemented by HvSymbolResolver but the first commit does not hold it. The Hive
// resolver's contract: the ANSI one (HvSymbolResolver is an AnsiSymbolResolver), with nothing added, as the
// Snowflake twin ISfSymbolResolver.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable.Interfaces;

public interface IHvSymbolResolver : IAnsiSymbolResolver
{
}
