/*
 * Declares a symbol table lifecycle of Init, Load and Store, plus factories for scope loaders and
 * symbol resolvers.
 */
using System.Threading;
using Zenletia.Common.Tools;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface ISymbolTable
    {
        void Init();
        void Load(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
        void Store(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// By default Resume only loads, and Checkpoint does nothing unless an implementing type
        /// supplies its own.
        /// </summary>
        public void Resume(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default) => Load(exceptionHandler, cancellationToken);
        public void Checkpoint(string snapshotFolder)
        {
        }

        IScopeLoader CreateScopeLoader();
        ISymbolResolver CreateSymbolResolver();
    }
}
