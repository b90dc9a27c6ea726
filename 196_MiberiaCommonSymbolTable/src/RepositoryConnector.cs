/*
 * Routes scope reads and writes to one Repository, using the exception handler and cancellation
 * token captured at construction. GetScope turns a null reference into one for a new Scope before
 * resolving it through the repository. StoreScope saves a scope with the same handler and token.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Threading;

namespace Miberia.Common.SymbolTable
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

        Repository IRepositoryConnector.Repository
        {
            get { return this.repository; }
        }

        public IScope GetScope(ref ScopeRef itemRef)
        {
            if (itemRef == null)
            {
                // Because the parameter is ref, the caller keeps this new reference and later
                // calls resolve the same scope.
                itemRef = new ScopeRef(new Scope(repository));
            }

            var result = itemRef.GetItem(repository, exceptionHandler, cancellationToken);
            return result;
        }

        public void StoreScope(IScope scope)
        {
            repository.Store(scope, exceptionHandler: exceptionHandler, cancellationToken: cancellationToken);
        }
    }
}
