// Added: ISfDatabaseSymbol is implemented by SfDatabaseSymbol but the first commit does not hold it. A
// Snowflake database is a scope symbol (its scope holds the schemas).
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces;

public interface ISfDatabaseSymbol : IScopeSymbol
{
}
