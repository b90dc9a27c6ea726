// Added: ICalScopeLoader is used by CalScopeLoader, CalSymbolLoaderContext and ICalSymbolTableLoader but the
// first commit does not hold it. The Calcite scope loader's contract: the ANSI one (the context's setter
// stores it as an IAnsiScopeLoader), with nothing added.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Cal.SymbolTable.Interfaces;

public interface ICalScopeLoader : IAnsiScopeLoader
{
}
