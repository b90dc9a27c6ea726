/*
 * Looks up a symbol defined directly in this scope by key, with an optional exception handler and
 * cancellation token.
 */
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlScope
{
    Miberia.Common.SymbolTable.Interfaces.ISymbol GetLocalSymbol(Miberia.Common.SymbolTable.Interfaces.ISymbolKey symbolKey, Miberia.Common.SymbolTable.SymbolResolutionContext context, Zenletia.Common.Tools.ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
}
