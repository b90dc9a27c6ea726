/*
 * Resolves symbols against a stack of opened scopes, with the innermost scope on top. Each stack
 * entry pairs a scope with an enumerator over its child scope references. The keyless OpenScope
 * steps into the top scope's next child in order, while OpenScope with a key looks that key up and
 * pushes the scope it names. Lookups search from the innermost scope outward, and CloseScope pops
 * and closes the top entry.
 */
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class SymbolResolver : ISymbolResolver
    {
        private readonly Repository repo;
        /// <summary>
        /// Each enumerator stays with its scope. After a child scope is closed, the next keyless
        /// open on the parent therefore continues with the following child instead of starting
        /// over.
        /// </summary>
        private readonly System.Collections.Generic.Stack<(IScope scope, System.Collections.Generic.IEnumerator<ScopeRef> enumerator)> scopeStack;

        /// <summary>
        /// Create scopeStack by hand, for testing purposes.
        /// </summary>
        /// <param name="scope">root scopeStack</param>
        /// <param name="repo">repository</param>
        protected internal SymbolResolver(IScope scope, Repository repo)
        {
            this.repo = repo;
            scope.SetRepository(repo);
            scopeStack = new System.Collections.Generic.Stack<(IScope scope, System.Collections.Generic.IEnumerator<ScopeRef> enumerator)>();
            scopeStack.Push((scope, scope.GetEnumerator()));
        }
        
        public int ScopeStackCount => scopeStack.Count;

        public System.Collections.Generic.Stack<(IScope scope, System.Collections.Generic.IEnumerator<ScopeRef> enumerator)> ScopeStack => scopeStack;

        public bool CloseScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            if (scopeStack.Count > 0)
            {
                // Unlike ScopeLoader, which passes its negated persist flag, this always passes
                // true as Close's third argument.
                scopeStack.Pop().scope.Close(exceptionHandler, cancellationToken, true, false);
                return true;
            }
            return false;
        }

        public ISymbol? GetSymbol(ISymbolKey symbolKey, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            // Qualified keys go to the protected overload, which never falls through to the
            // custom-method hook.
            if (symbolKey is IQualifiedSymbolKey qualifiedSymbolKey)
            {
                return GetSymbol(qualifiedSymbolKey, exceptionHandler, cancellationToken);
            }
            ISymbol? symbol = null;
            // Stack enumeration runs top first, so a symbol in an inner scope hides a symbol with
            // the same key in an outer scope.
            foreach (var item in scopeStack)
            {
                if ((symbol = item.scope.GetSymbol(symbolKey, exceptionHandler, cancellationToken)) != null)
                    break;
            }
            // The overridable hook runs only when every scope on the stack misses; the base
            // version returns null.
            return symbol ?? GetSymbolWithCustomMethod(symbolKey, exceptionHandler, cancellationToken);
        }

        public System.Collections.Generic.IEnumerable<ISymbol> GetSymbols()
        {
            foreach (var item in scopeStack)
            {
                // Yields the innermost scope's named symbols first, and shadowed duplicates from
                // outer scopes are still yielded.
                foreach (var symbol in item.scope.NamedSymbols())
                {
                    yield return symbol;
                }
            }
        }

        /// <summary>
        /// This works on a per scopeStack-definition way, so if we have two scopeStack definitions that are 
        /// similar, we will open both, but not more than one time.
        /// </summary>
        /// <returns></returns>
        public bool OpenScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            var enumerator = scopeStack.Peek().enumerator;
            // Each call uses up one child reference. Once the children are exhausted it returns
            // false and pushes nothing, which is why callers count only true results.
            if (enumerator.MoveNext())
            {
                var sref = enumerator.Current;
                // Uses the already loaded scope when there is one; otherwise the scope is fetched
                // from the repository.
                var scope = sref.Item ?? sref.GetItem(repo, exceptionHandler, cancellationToken);
                scopeStack.Push((scope, scope.GetEnumerator()));
                return true;
            }
            return false;
        }

        public bool OpenScope(ISymbolKey key, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            // Only a symbol that is itself a scope can be opened. Any other symbol, or a miss,
            // returns false without changing the stack.
            if (GetSymbol(key, exceptionHandler, cancellationToken) is IScope scope)
            {
                scopeStack.Push((scope, scope.GetEnumerator()));
                return true;
            }
            return false;
        }

        protected virtual ISymbol? GetSymbol(IQualifiedSymbolKey symbolKey, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
        {
            ISymbol? symbol = null;
            // The parent key goes through the public lookup, so it can be found anywhere on the
            // stack. The pruned remainder is looked up only inside the scope that the parent
            // names. A parent that isn't a scope yields null.
            if (GetSymbol(symbolKey.ParentKey, exceptionHandler, cancellationToken) is IScope s)
            {
                symbol = s.GetSymbol(symbolKey.PruneParent());
            }
            return symbol;
        }

        protected virtual ISymbol? GetSymbolWithCustomMethod(ISymbolKey symbolKey, ExceptionHandler? exceptionHandler, CancellationToken cancellationToken)
        {
            return null;
        }
    }
}
