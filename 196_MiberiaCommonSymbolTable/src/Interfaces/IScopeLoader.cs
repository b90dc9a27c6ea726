/*
 * Declares a loader that builds scopes through a stack of builders under RootScope. Its members
 * open and close scopes, add single symbols or whole scopes, and persist a revised scope.
 */
using System.Threading;
using Zenletia.Common.Tools;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface IScopeLoader
    {
        int ScopeStackCount { get; }
        IScopeBuilder CurrentScope { get; }
        IScopeBuilder RootScope { get; }

        void AddSymbol(ISymbol symbol);
        void CreateScope();
        void AddScope(IScope scope);
        bool CloseScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
        void PersistRevision(IScope revisedScope, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
        void AddSymbols(Scope scope, System.Func<ISymbol, ISymbol> filter = null);
    }
}
