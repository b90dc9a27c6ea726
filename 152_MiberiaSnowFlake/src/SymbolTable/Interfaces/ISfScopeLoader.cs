// Added: ISfScopeLoader is used by SfScopeLoader, SfSymbolLoaderContext and ISfSymbolTableLoader but the
// first commit does not hold it. The Snowflake scope loader's contract: the ANSI one (the context's setter
// stores it as an IAnsiScopeLoader), with nothing added.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces;

public interface ISfScopeLoader : IAnsiScopeLoader
{
}
