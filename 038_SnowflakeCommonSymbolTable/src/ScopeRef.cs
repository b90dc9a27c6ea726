/*
 * A reference to a scope, held through ItemRef and serialized by an exported delegate. When the
 * referenced item isn't already present, the reference can also fetch its scope through an
 * optional repository connector.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class ScopeRef : ItemRef<IScope>
    {
        public ScopeRef(IScope scope) : base(scope)
        {
        }

        /// <summary>
        /// Private, so only the nested serializer's CreateObject uses it.
        /// </summary>
        private ScopeRef() {}

        /// <summary>
        /// To be used until we get rid of the need of a repository connector
        /// </summary>
        [Obsolete("No replacement needed")]
        public IRepositoryConnector? RepositoryConnector { get; set; }

        [Obsolete("Use pattern aref.Item ?? await aref.GetItem(Repository, ErrorHandler, CancellationToken)")]
        public IScope? Scope
        {
            get
            {
                // Prefers the held item. Without it, a connector resolves this reference, and the
                // connector is set on the resulting scope. With neither an item nor a connector,
                // the result is null.
                var scope = Item;
                if (scope == null && RepositoryConnector != null)
                {
                    var self = this;
                    // The local copy exists because GetScope takes a ref parameter, and this
                    // cannot be passed by ref inside a class.
                    scope = RepositoryConnector.GetScope(ref self);
                    scope.RepositoryConnector = RepositoryConnector;
                }
                return scope;
            }
        }


        #region Serialization mumbo-jumbo
        
        [ExcludeFromCodeCoverage]
        protected override IScope? Cast(IRepositoryItem source) => (IScope)source;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class Serializer : ItemRef<IScope>.Serializer<ScopeRef>
        {
            public override long Key => 638847430202731660L;

            protected override ScopeRef CreateObject(SerializerContext ctx)
            {
                return new ScopeRef();
            }
        }
        #endregion
    }
}
