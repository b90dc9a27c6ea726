/*
 * Gives a symbol resolver and opens or closes a scope per node; closing returns a bool.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common;

public interface ISymbolResolverContext
{
    IAnsiSymbolResolver SymbolResolver { get; }
    void TryOpenScope(ICompound node);
    bool TryCloseScope(ICompound node);
}
