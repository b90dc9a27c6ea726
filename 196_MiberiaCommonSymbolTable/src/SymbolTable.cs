/*
 * Owns a root scope kept in a repository under a fixed item name and passes it to new scope
 * loaders and symbol resolvers. Init creates and stores a fresh root, and Load fetches the stored
 * one. One of the two must run before CreateScopeLoader, CreateSymbolResolver or Store read the
 * root field. Store saves in-memory child scopes depth-first, each before its parent, then
 * persists the root as a revision. Resume reloads the root and collects every scope reachable from
 * it into a list.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Common.SymbolTable
{
    public class SymbolTable : ISymbolTable
    {
        protected internal Repository Repository { get; private set; }
        /// <summary>
        /// Init and Load agree on the root's repository entry only through this name; changing it
        /// makes Load throw for roots stored under the old name.
        /// </summary>
        private const string RootScopeName = "{6F75CE5D-E868-4B36-B61E-B8FB9B3FFA50}/SymbolTableRootScope";

        private Scope rootScope;
        protected Scope RootScope => rootScope;
        /// <summary>
        /// Filled by PinScope and cleared at the start of each Resume.
        /// </summary>
        private readonly List<IScope> resumedScopes = new();

        public SymbolTable(Repository repository) => Repository = repository;

        public virtual void Init()
        {
            rootScope = new TheRootScope(RootScopeName, Repository);
            Repository.Store(rootScope);
        }

        public void Load(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            var item = Repository.RetrieveStored(RootScopeName, exceptionHandler, cancellationToken) as Scope;
            // A result that is null or not a Scope becomes null through the as cast and throws
            // here.
            this.rootScope = item ?? throw new InvalidOperationException("The stored symbol table root was not found.");
        }

        public virtual void Resume(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            Load(exceptionHandler, cancellationToken);
            // Clearing first makes a repeated Resume rebuild the list instead of appending the
            // same scopes again.
            resumedScopes.Clear();
            // A reference-equality visited set stops cycles and shared scopes from being pinned
            // twice, even if Scope overrides Equals.
            PinScope(rootScope, new HashSet<IScope>(ReferenceEqualityComparer.Instance));
        }

        public virtual IScopeLoader CreateScopeLoader() => new ScopeLoader(Repository, this.rootScope);

        public virtual ISymbolResolver CreateSymbolResolver() => new SymbolResolver(rootScope, Repository);

        public virtual void Store(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            // Child scopes are stored before the root revision is persisted, so the root is
            // written last.
            PersistScope(rootScope, new HashSet<IScope>(ReferenceEqualityComparer.Instance), exceptionHandler, cancellationToken);
            ((Scope.Builder)this.rootScope.ToBuilder(true)).PersistAsRevision(exceptionHandler, cancellationToken);
        }

        public virtual void Checkpoint(string snapshotFolder)
        {
            // A null, empty or whitespace folder returns without touching storage.
            if (string.IsNullOrWhiteSpace(snapshotFolder))
            {
                return;
            }

            this.Repository.storage.Checkpoint(snapshotFolder);
        }



        private void PersistScope(IScope scope, HashSet<IScope> visited, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            // Non-Scope items are skipped, and a scope already in visited returns at once, so each
            // scope is stored once even when it is reachable twice.
            if (scope is not Scope current || !visited.Add(current))
            {
                return;
            }

            // Recursing before the Store call saves children first; for a root with child A that
            // holds child B, the order is B, A, root.
            foreach (var child in current.GetInMemoryChildScopes())
            {
                PersistScope(child, visited, exceptionHandler, cancellationToken);
            }

            Repository.Store(current, default, exceptionHandler, cancellationToken);
        }

        private void PinScope(IScope scope, HashSet<IScope> visited)
        {
            if (scope == null || !visited.Add(scope))
            {
                return;
            }

            resumedScopes.Add(scope);

            // Symbols that are themselves scopes are followed before stored child scopes, and both
            // paths share the same visited set.
            foreach (var symbol in scope.Symbols)
            {
                if (symbol is IScope childScope)
                {
                    PinScope(childScope, visited);
                }
            }

            // Only concrete Scope instances expose StoredChildScopes, so other IScope
            // implementations stop after their symbols.
            if (scope is not Scope current)
            {
                return;
            }

            foreach (var child in current.StoredChildScopes())
            {
                PinScope(child, visited);
            }
        }

        /// <summary>
        /// Root scope subtype with its own serializer registration; CreateClone keeps the item name
        /// but passes no repository.
        /// </summary>
        private class TheRootScope : Scope
        {
            internal TheRootScope(string itemName, Repository repository) :
                base(repository, itemName)
            {
            }

            /// <summary>
            /// Parameterless constructor used by the serializer's CreateObject.
            /// </summary>
            internal TheRootScope() { }

            protected override Scope CreateClone()
            {
                return new TheRootScope(GetItemName(), null);
            }

            [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            class Serializer : ScopeItemSerializer<TheRootScope>
            {
                /// <summary>
                /// Key identifying this serializer to the serialization framework.
                /// </summary>
                public override long Key => 637756297086467273L;
                protected override TheRootScope CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new TheRootScope();
            }
        }
    }
}
