/*
 * Declares the mutable counterpart of IScope. It has the same lookup, enumeration and
 * serialization members, plus adding and removing symbols and child scopes. A builder converts
 * back through ToScope or As and is finished with Close.
 */
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.Tools;
using Zenletia.Common.Store;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface IScopeBuilder : IRepositoryItem, IRepositoryAwareObject, IEnumerable<ScopeRef>
    {
        string ScopeName { get; }

        IEnumerable<ISymbol> Symbols { get; }

        ISymbol? GetSymbol(ISymbolKey symbolKey, SymbolResolutionContext? context = null, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);

        IEnumerable<ISymbol> NamedSymbols();

        object Serialize(bool isRoot = false);

        IEnumerable<IScope> GetScopes();

        IScope ToScope();

        T As<T>() where T : class;

        IScopeBuilder ToBuilder(bool stored);

        void AddSymbol(ISymbol symbol);
        /// <summary>
        /// The overload without a flag leaves the choice of adding to hard references to the
        /// implementation.
        /// </summary>
        void AddSymbol(ISymbol symbol, bool addToHardRefs);

        bool TryAddScopeSymbol(IScopeSymbol scope);
        void AddScope(IScope newScope);

        bool AddScope(IScopeBuilder child);
        void RemoveSymbol(ISymbol symbol);

        /// <summary>
        /// The flags let a caller skip pending changes or also close nested scopes; both default to
        /// false.
        /// </summary>
        void Close(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default, bool ignoreChanges = false, bool closeNestedScopes = false);

    }
}
