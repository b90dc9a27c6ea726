/*
 * Declares a scope with no mutating members. It is a repository item that enumerates references to
 * its child scopes, looks up symbols by key, lists its symbols and child scopes, serializes itself
 * and converts to a builder.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface IScope : IRepositoryItem, IRepositoryAwareObject, IEnumerable<ScopeRef>
    {
        ISymbol? GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext? context = null, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);

        string ScopeName { get; }

        IEnumerable<ISymbol> Symbols { get; }

        IEnumerable<ISymbol> NamedSymbols();

        object Serialize(bool isRoot = false);

        IEnumerable<IScope> GetScopes();

        IScopeBuilder ToBuilder(bool stored);
    }
}
