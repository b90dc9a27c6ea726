// Added: IVtSymbolResolver is implemented by VtSymbolResolver but the first commit does not hold it.
// The Vertica resolver's contract: the ANSI one (VtSymbolResolver is an AnsiSymbolResolver); nothing
// calls a member of its own.
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Vt.SymbolTable.Interfaces;

public interface IVtSymbolResolver : IAnsiSymbolResolver, ISymbolResolver
{
}
