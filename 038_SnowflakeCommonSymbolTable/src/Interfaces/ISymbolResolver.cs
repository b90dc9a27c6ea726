using System.Collections.Generic;

namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// Walks an existing scope tree read-only; opening and closing scopes move a cursor and never
    /// change the tree.
    /// </summary>
    public interface ISymbolResolver
    {
        /// <summary>
        /// Matches the depth of ScopeStack; the root counts as one entry that cannot be closed.
        /// </summary>
        int ScopeStackCount { get; }

        /// <summary>
        /// Current scope iteration stack
        ///
        /// This stack keeps the references as well as the enumerators
        /// to the inner named-scopes.
        ///
        /// This way we can properly resolve the original symbol-enumerator,
        /// as well the current named-scope enumerator.
        /// </summary>
        Stack<(IScope scope, IEnumerator<ScopeRef> enumerator)> ScopeStack { get; }

        // Opens the current scope
        bool OpenScope(
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default);
        // Opens a named scope with the provided key
        bool OpenScope(ISymbolKey key,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default);
        // Closes the current scope, assuming the root scope cannot be closed.
        bool CloseScope(
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the 'first-found' declared symbol by its key, recursively searching
        /// through all parent scopes until the symbol is found.
        /// </summary>
        /// <param name="symbolKey">The key of the symbol to search for.</param>
        /// <returns>The original symbol. null if not found.</returns>
        ISymbol GetSymbol(ISymbolKey symbolKey,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the current scope's declared symbols.
        /// Does not traverse parent scopes, but returns symbols directly of the current scope.
        /// </summary>
        /// <returns>The scope's symbol collection.</returns>
        IEnumerable<ISymbol> GetSymbols();
    }
}
