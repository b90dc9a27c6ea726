/*
 * Describes a type symbol whose SQL type is computed on request within a recursion context.
 */
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface ISqlLazyTypeSymbol: ISqlTypeSymbol, ILocalScopeSymbol
{
    SqlSymbolType? GetTypeSafe(LazySymbolSolverRecursionContext recursionContext);
}
