// Added: IHvScopeLoader is used by HvScopeLoader, HvSymbolLoaderContext and IHvSymbolTableLoader but the first
// commit does not hold it. The Hive scope loader's contract: the ANSI one (HvScopeLoader is an AnsiScopeLoader),
// with nothing added, as the PostgreSQL and Snowflake twins (IPgScopeLoader, ISfScopeLoader).
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable.Interfaces;

public interface IHvScopeLoader : IAnsiScopeLoader
{
}
