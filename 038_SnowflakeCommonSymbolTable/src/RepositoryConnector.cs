/*
 * Bundles a repository with an exception handler and a cancellation token, so scopes can be loaded
 * and stored without passing them on each call. GetScope makes a new root scope when given a null
 * reference and then resolves the reference through the repository.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using System.Threading;
using Zenletia.Common.Tools;
using System;

namespace Snowflake.Common.SymbolTable
{
    [Obsolete("Use Repository property in target object directly")]
    public class RepositoryConnector : IRepositoryConnector
    {
        private readonly Repository repository;
        private readonly ExceptionHandler exceptionHandler;
        private readonly CancellationToken cancellationToken;

        public RepositoryConnector(Repository repository, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            this.repository = repository;
            this.exceptionHandler = exceptionHandler;
            this.cancellationToken = cancellationToken;
        }

        Repository IRepositoryConnector.Repository => this.repository;

        public IScope GetScope(ref ScopeRef itemRef)
        {
            // On null, the caller's variable receives the new reference, so later calls with it
            // reach the same scope; both the scope and its reference point back to this connector.
            if (itemRef is null)
            {
                itemRef = new ScopeRef(new Scope(this.repository)
                {
                    RepositoryConnector = this
                }) { RepositoryConnector = this };
            }

            return itemRef.GetItem(this.repository, this.exceptionHandler, this.cancellationToken);
        }

        public void StoreScope(IScope scope)
        {
            // Uses the handler and token fixed at construction.
            this.repository.Store(scope, this.exceptionHandler, this.cancellationToken);
        }


    }
}
