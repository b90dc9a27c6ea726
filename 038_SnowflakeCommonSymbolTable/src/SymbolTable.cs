/*
 * Owns the root scope of a symbol table stored in a repository, and hands out loaders that fill
 * the root and resolvers that read it. Init creates the root fresh, or Load fetches it from the
 * repository under a fixed name; Store writes it back. One of Init or Load must run first, because
 * each factory passes the current root to the loader or resolver it creates. The root is a private
 * Scope subclass whose only addition is its fixed name, which it serializes ahead of the base
 * scope data.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class SymbolTable : ISymbolTable
    {
        /// <summary>
        /// The same name is used both to create the root and to retrieve it, so Load finds a root
        /// written by Store.
        /// </summary>
        private const string RootScopeName = "{6F75CE5D-E868-4B36-B61E-B8FB9B3FFA50}/SymbolTableRootScope";

        [Obsolete]
        private IRepositoryConnector repositoryConnector;
        
        [Obsolete]
        private ScopeRef rootScopeRef;

        private Scope rootScope;

        [Obsolete("Use SymbolTable(Repository) constructor")]
        public SymbolTable(IRepositoryConnector repositoryConnector)
        {
            RepositoryConnector = repositoryConnector;
        }

        public SymbolTable(Repository repository)
        {
            Repository = repository;
        }

        [Obsolete("Use Repository property")]
        protected internal IRepositoryConnector RepositoryConnector {
            get => repositoryConnector; 
            private set {
                // Setting the connector also sets Repository from it, and Repository becomes null
                // when the connector is null.
                Repository = value?.Repository;
                repositoryConnector = value;
            }
        }
        protected internal Repository Repository { get; private set; }

        [Obsolete("Use RootScope property")]
        protected ScopeRef RootScopeRef => rootScopeRef ?? (rootScopeRef = new ScopeRef(rootScope));

        protected Scope RootScope => rootScope;
        

        public virtual void Init()
        {
            rootScope = new TheRootScope(RootScopeName, Repository);
        }

        public void Load(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            // The cast throws if the retrieved item isn't a Scope.
            rootScope = (Scope)Repository.Retrieve(RootScopeName, int.MinValue + 13, exceptionHandler: exceptionHandler, cancellationToken: cancellationToken);
        }

        public virtual IScopeLoader CreateScopeLoader(bool persistOnLoad = true)
        {
            // Each call builds a new loader whose stack starts at the shared root.
            return new ScopeLoader(Repository, rootScope, persistOnLoad);
        }

        public virtual ISymbolResolver CreateSymbolResolver()
        {
            return new SymbolResolver(rootScope, Repository);
        }

        public virtual void Store(ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            Repository.Store(rootScope, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Just the root symbol table
        /// </summary>
        private class TheRootScope : Scope
        {
            private string itemName;

            public override string Name => itemName;

            internal TheRootScope(string itemName, Repository repository) : base(repository)
            {
                this.itemName = itemName;
            }

            #region Serialization mumbo-jumbo

            [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            private class Serializer : ScopeItemSerializer<TheRootScope>
            {
                public override long Key => 638847432430608380L;

                protected override void Serialize(TheRootScope node, SerializerContext ctx)
                {
                    // The name is written before the base scope data.
                    ctx.Writer.Write(node.itemName);
                    base.Serialize(node, ctx);
                }

                protected override TheRootScope CreateObject(SerializerContext ctx)
                {
                    // Reads the name first, matching the order in which Serialize wrote it, and
                    // passes null as the repository.
                    return new TheRootScope(ctx.Reader.ReadString(), null);
                }
            }

            #endregion
        }
    }
}
