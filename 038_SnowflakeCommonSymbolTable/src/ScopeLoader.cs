/*
 * Builds a scope tree while loading symbols, using a stack whose top is the scope that receives
 * new symbols. The scope given to the constructor sits at the bottom of the stack. Adding a scope
 * symbol or creating an anonymous scope nests into the tree by pushing, and CloseScope pops and
 * closes the top. Symbols and new scopes are bound to the loader's repository as they are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class ScopeLoader : IScopeLoader
    {
        private readonly bool persistOnLoad;
        private readonly Repository? repo;
        protected readonly Stack<IScope> scopeStack;
        
        [System.Obsolete("Use ScopeLoader(Repository, IScope)")]
        protected ScopeLoader(IScope scope, IRepositoryConnector repo) : this(repo.Repository, scope, true)
        {

        }
        
        public int ScopeStackCount => scopeStack.Count;

        /// <summary>
        /// Returns null rather than throwing once every scope, including the bottom one, has been
        /// popped.
        /// </summary>
        public IScope? CurrentScope => scopeStack is {Count: > 0} ? scopeStack.Peek() : null;
        
        /// <summary>
        /// Stack enumeration runs from top to bottom, so the last element is the bottom-most entry.
        /// That entry is the constructor's scope for as long as it remains on the stack.
        /// </summary>
        public IScope? RootScope => scopeStack?.LastOrDefault();

        protected internal ScopeLoader(Repository repo, IScope scope, bool persistOnLoad = true)
        {
            this.persistOnLoad = persistOnLoad;
            this.repo = repo;
            scopeStack = new Stack<IScope>();
            scopeStack.Push(scope);
            scope.SetRepository(repo);
        }

        public virtual void AddScope(IScope scope)
        {
        }

        public void AddSymbol(ISymbol symbol)
        {
            // Peek throws when the stack is empty, so adding after every scope has been closed
            // fails.
            scopeStack.Peek().AddSymbol(symbol);
            if (symbol is IRepositoryAwareObject rao)
                rao.SetRepository(repo);
            // A scope symbol becomes the new target, so later symbols nest inside it until
            // CloseScope pops it.
            if (symbol is IScopeSymbol scopeSymbol)
                scopeStack.Push(scopeSymbol);
        }

        public void CreateScope()
        {
            var newScope = new Scope(repo);
            scopeStack.Peek().AddScope(newScope);
            scopeStack.Push(newScope);
        }
        
        public bool CloseScope(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            if (scopeStack.Count > 0)
            {
                // Close receives the negation of persistOnLoad, so a loader built with the default
                // true passes false.
                scopeStack.Pop().Close(exceptionHandler, cancellationToken, !persistOnLoad, false);
                return true;
            }
            return false;
        }

        public void AddSymbols(Scope scope, Func<ISymbol, ISymbol?>? filter = null)
        {
            if (scope == null)
                return;

            foreach (var symbol in scope.Symbols)
            {
                if (filter == null)
                {
                    AddSymbol(symbol);
                }
                else
                {
                    // A filter that returns null drops the symbol. Otherwise the filter's result,
                    // which may be a different symbol, is added in its place, including any push
                    // if that result is a scope.
                    var symbolFiltered = filter(symbol);
                    if (symbolFiltered != null)
                        AddSymbol(symbolFiltered);
                }
            }
        }

        internal virtual IScope? CloseScopeMock()
        {
            // Pops without calling Close, unlike CloseScope, and returns the popped scope.
            return scopeStack.Count > 0 ? scopeStack.Pop() : null;
        }
    }
}
