using System;

namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// Builds the scope tree with a stack: the root is at the bottom and the current scope at the
    /// top. Every scope opened with CreateScope or AddScope must be matched by a CloseScope.
    /// </summary>
    public interface IScopeLoader
    {
        /// <summary>
        /// A property to check the current scope stack count.
        /// Used when processing scopes.
        /// </summary>
        int ScopeStackCount { get; }

        /// <summary>
        /// Retrieves the current scope.
        ///
        /// Useful for processed scoped-code.
        /// </summary>
        /// <returns>The scope at the top of the stack</returns>
        IScope CurrentScope { get; }

        /// <summary>
        /// Stays the same while scopes are pushed and popped, unlike CurrentScope.
        /// </summary>
        IScope RootScope { get; }

        /// <summary>
        /// Adds a new symbol to the current scope.
        /// </summary>
        /// <param name="symbol">The symbol to add</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException">If the symbol was already declared in this scope</exception>
        void AddSymbol(ISymbol symbol);

        /// <summary>
        /// Creates a new scope and adds it as a sub-scope in the current one.
        /// This scope is also added to the stack and will be the current scope.
        /// </summary>
        void CreateScope();

        /// <summary>
        /// Adds a pre-existing scope as the current-scope's child (and adds it to the stack).
        /// This method is meant to be used when opening one-time-use scopes, i.e.: methods.
        /// </summary>
        /// <param name="scope">The scope to add</param>
        /// <exception cref="ArgumentNullException">Arg "scope" is null</exception>
        void AddScope(IScope scope);

        /// <summary>
        /// Pops the current scope out of the stack, making the next one the current scope.
        /// </summary>
        /// <exception cref="Exception">No more scopes left to close.</exception>
        bool CloseScope(Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Cascades the symbols from a scope to its parent.
        /// Symbols could be filtered through by using the 'filter' delegate parameter.
        /// </summary>
        /// <param name="scope">The scope to cascade the symbols from.</param>
        /// <param name="filter">Modification delegate. This method will call the delegate on to each symbol before adding it to the parent.
        /// Pass back a null symbol from the delegate to skip cascading the symbol. Leave null to ignore this argument.</param>
        void AddSymbols(Scope scope, Func<ISymbol, ISymbol> filter = null);
    }
}
