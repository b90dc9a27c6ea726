// Added: IPgScopeLoader is used by PgScopeLoader, PgSymbolLoaderContext and IPgSymbolTableLoader (and 039's
// Redshift loader) but the first commit does not hold it. The PostgreSQL scope loader's contract: the ANSI one
// (the context's setter stores it as an IAnsiScopeLoader), with nothing added, as the Snowflake twin
// ISfScopeLoader (152).
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable.Interfaces;

public interface IPgScopeLoader : IAnsiScopeLoader
{
}
