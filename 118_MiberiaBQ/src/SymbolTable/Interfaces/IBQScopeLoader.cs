// Added: IBQScopeLoader is used by BQScopeLoader, BQSymbolLoaderContext and IBQSymbolTableLoader but the first commit does not hold it.
// The BigQuery scope loader's contract: the ANSI one (BQScopeLoader is an AnsiScopeLoader), with nothing
// added, as the PostgreSQL (194) and Snowflake (152) twins.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.BQ.SymbolTable.Interfaces;

public interface IBQScopeLoader : IAnsiScopeLoader
{
}
