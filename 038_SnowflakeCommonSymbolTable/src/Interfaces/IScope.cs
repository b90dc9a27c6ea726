using System;
using System.Collections.Generic;
using Zenletia.Common.Store;

namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// A scope is enumerated as references to its child scopes; its symbols and named scopes are
    /// reached through separate members.
    /// </summary>
    public interface IScope : IRepositoryItem, IRepositoryAwareObject, IEnumerable<ScopeRef>
    {
        /// <summary>
        /// A single connector ties the scope to one repository, so multiple repositories cannot be
        /// reached through it at once.
        /// </summary>
        [Obsolete("Use Repository property in target object directly")]
        /// <summary>
        /// An interface to connect this instance with a higher level repository object.
        /// This removes the need to pass repository entities through the SymbolTable interface
        /// but also removes the ability to access multiple repositories at the same time.
        /// </summary>
        IRepositoryConnector RepositoryConnector { get; set; }

        /// <summary>
        /// Adds a symbol to the scope.
        /// Symbols will be converted to 'NamedScopes' if they are also IScopes.                                          
        ///
        /// If a symbol with the same key already exists, it will be thrown.
        /// </summary>
        /// <param name="symbol">The symbol to add.</param>
        void AddSymbol(ISymbol symbol);

        /// <summary>
        /// Optionally closes nested scopes too; ignoreChanges and the cancellation token are passed
        /// on to the implementation.
        /// </summary>
        void Close(Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default,
            bool ignoreChanges = false, bool closeNestedScopes = false);

        /// <summary>                     
        /// Adds a scope as a child of current one. 
        /// Items added by this method will not be converted to NamedScopes if they implement ISymbol                    
        /// </summary>
        /// <param name="newScope">The new scope to open.</param>
        void AddScope(IScope newScope);

        /// <summary>
        /// Gets a symbol from the scope.
        ///
        /// If a symbol with the provided key is not found in this scope, it will recursively search through parent/higher scopes.
        /// You can assume the symbol won't be found outside of this exact scope if null is returned.
        /// </summary>
        /// <param name="symbolKey">The key of the symbol to search.</param>
        /// <returns>The symbol with the corresponding key.</returns>
        ISymbol GetSymbol(ISymbolKey symbolKey, Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Reverses AddSymbol for a symbol already present in this scope.
        /// </summary>
        void RemoveSymbol(ISymbol symbol);

        /// <summary>
        /// Read-only, so a scope cannot be renamed through this interface.
        /// </summary>
        string ScopeName { get; }
        IEnumerable<ISymbol> Symbols { get; }

        /// <summary>
        /// Returns the symbols that were added as named scopes because they also implement IScope.
        /// </summary>
        IEnumerable<ISymbol> NamedSymbols();
    }
}
