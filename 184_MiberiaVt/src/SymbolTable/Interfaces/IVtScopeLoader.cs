// Added: IVtScopeLoader is used by VtScopeLoader, VtSymbolLoaderContext and IVtSymbolTableLoader but the first commit does not hold it.
// The Vertica scope loader's contract: the ANSI one (VtScopeLoader is an AnsiScopeLoader), with nothing
// added, as the PostgreSQL (194) and Snowflake (152) twins.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Vt.SymbolTable.Interfaces;

public interface IVtScopeLoader : IAnsiScopeLoader
{
}
