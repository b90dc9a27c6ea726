/*
 * Declares a resolver that walks nested scopes using a stack. Each stack entry pairs a scope with
 * an enumerator over its child scope references. OpenScope, either unkeyed or by key, and
 * CloseScope move through that stack, while GetSymbol and GetSymbols read symbols.
 */
using Zenletia.Common.Tools;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface ISymbolResolver
    {
        int ScopeStackCount { get; }
        Stack<(IScope Scope, IEnumerator<ScopeRef> Enumerator)> ScopeStack { get; }

        bool OpenScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
        bool OpenScope(ISymbolKey key, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);

        bool CloseScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);

        ISymbol? GetSymbol(ISymbolKey symbolKey, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);

        IEnumerable<ISymbol> GetSymbols();
    }
}
