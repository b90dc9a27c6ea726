/*
 * Describes a schema-qualified scope that resolves lazily, returning the real symbol on demand
 * given a resolution context, an optional exception handler and cancellation.
 */
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlLazyScope : ISqlQualifiedSymbol, IRootAwareScope
{
    ISymbol GetSymbolReference(SymbolResolutionContext context, Zenletia.Common.Tools.ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
    string TopLevelSchema { get; }
    ISymbolKey QualifiedKey { get; }
}
