/*
 * Resolves symbol keys against a stack of open scopes, each paired with an enumerator over its
 * child scope references. The constructor pushes the root. OpenScope with a key pushes the scope
 * that key resolves to, while OpenScope without a key pushes the next child of the current scope,
 * so anonymous scopes open in the order the scope enumerates them. Lookups search from the
 * innermost open scope outward.
 */
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.Tools;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.Common.SymbolTable
{
    public class SymbolResolver : Interfaces.ISymbolResolver
    {
        private readonly Repository repo;
        private readonly IScope rootScope;
        private readonly Stack<(IScope Scope, IEnumerator<ScopeRef> Enumerator)> scopeStack;
        protected readonly ILogger? logger;

        protected internal SymbolResolver(
            IScope scope,
            Repository repo,
            ILogger? logger = null)
        {
            this.logger = logger;
            this.repo = repo;
            scope.SetRepository(repo);
            this.rootScope = scope;
            scopeStack = new Stack<(IScope, IEnumerator<ScopeRef>)>();
            scopeStack.Push((scope, scope.GetEnumerator()));
        }

        public int ScopeStackCount => scopeStack.Count;
        public Stack<(IScope Scope, IEnumerator<ScopeRef> Enumerator)> ScopeStack => scopeStack;

        public bool CloseScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            if (scopeStack.Count > 0)
            {
                scopeStack.Pop();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each public lookup starts a fresh context, so visited marks and the root choice do not
        /// carry over between calls.
        /// </summary>
        public ISymbol? GetSymbol(ISymbolKey symbolKey, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            return GetSymbol(symbolKey, new SymbolResolutionContext(logger), exceptionHandler, cancellationToken);
        }

        private ISymbol? GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
        {
            if (symbolKey is null)
            {
                return null;
            }
            context.RootScope ??= rootScope;

            if (symbolKey is IQualifiedSymbolKey qualifiedKey)
            {
                // The static type IQualifiedSymbolKey binds this call to the protected virtual
                // overload, which subclasses can override.
                var symbol = this.GetSymbol(qualifiedKey, context, exceptionHandler, cancellationToken);
                this.SetRootIfRequired(symbol, context);
                return symbol;
            }

            ISymbol? result = null;
            // Stack enumeration runs from top to bottom, so the innermost open scope that holds
            // the key wins over outer ones.
            foreach (var item in scopeStack)
            {
                result = item.Scope.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
                if (result != null)
                {
                    break;
                }
            }
            if (result == null)
            {
                // Returns null in this class; subclasses can supply another lookup for keys that
                // no open scope holds.
                result = this.GetSymbolWithCustomMethod(symbolKey, context, exceptionHandler, cancellationToken);
            }

            this.SetRootIfRequired(result, context);
            return result;
        }

        /// <summary>
        /// Yields named symbols from the innermost scope down to the root. A Scope contributes a
        /// snapshot and other scopes their NamedSymbols enumeration, so a name that appears at
        /// several levels is yielded once per level.
        /// </summary>
        public IEnumerable<ISymbol> GetSymbols()
        {
            foreach (var item in scopeStack)
            {
                IEnumerable<ISymbol> foundSymbols = item.Scope is Scope scope
                    ? scope.NamedSymbolsSnapshot()
                    : item.Scope.NamedSymbols();

                foreach (var symbol in foundSymbols)
                {
                    yield return symbol;
                }
            }
        }

        public bool OpenScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            if (this.scopeStack.Count is 0)
            {
                return false;
            }
            var current = this.scopeStack.Peek();
            // Each call consumes one child of the current scope; once its enumerator is exhausted,
            // no further anonymous scope opens and false is returned.
            if (current.Enumerator.MoveNext())
            {
                var scopeRef = current.Enumerator.Current;
                // Item can be null for a reference that has not been loaded, and then GetItem
                // fetches the scope from the repository.
                var scope = scopeRef.Item ?? scopeRef.GetItem(repo, exceptionHandler, cancellationToken);
                this.scopeStack.Push((scope, scope.GetEnumerator()));
                return true;
            }
            return false;
        }

        public bool OpenScope(ISymbolKey key, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {

            if (this.GetSymbol(key, exceptionHandler, cancellationToken) is IScope scope)
            {
                // The pushed scope gets a fresh enumerator, so its anonymous children open from
                // the first one again.
                this.scopeStack.Push((scope, scope.GetEnumerator()));
                return true;
            }
            return false;
        }

        protected void SetRootIfRequired(ISymbol? symbol, SymbolResolutionContext? context)
        {
            if (symbol is IRootAwareScope rootAwareScope)
            {
                rootAwareScope.SetRoot(context?.RootScope ?? rootScope);
            }
        }

        protected virtual ISymbol? GetSymbol(IQualifiedSymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
        {
            ISymbol? result = null;
            // The parent key goes through the full lookup, so it can itself be qualified or come
            // from any open scope; a parent that is missing or is not a scope gives null.
            var parent = this.GetSymbol(symbolKey.ParentKey, context, exceptionHandler, cancellationToken) as IScope;
            if (parent != null)
            {
                result = parent.GetSymbol(symbolKey.PruneParent(), context);
            }
            return result;
        }

        protected virtual ISymbol? GetSymbolWithCustomMethod(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
        {
            return null;
        }
    }
}
