/*
 * Refers to a scope that is either still being built or already finished, and resolves it on
 * demand. While a builder is pending, Id, Name and Item read straight from it. Finish turns the
 * builder into a scope, switches to a reference and keeps a scope that is not yet stored as a
 * local fallback. GetItem loads from the repository only when no in-memory scope is available, and
 * the serializer finishes the reference before writing it.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Miberia.Common.SymbolTable
{
    /// <summary>
    /// A stateful wrapper around <see cref="ItemRef{Interfaces.IScope}"/>.
    /// </summary>
    /// <remarks>
    /// This instance has two states:
    /// <para><see cref="Id"/> is provided: this instance is in a finished state.  The <see cref="theRef"/>
    /// will simply resolve to the given <see cref="UniqueId"/>.</para>
    /// <para><see cref="pendingChild"/> is provided: this instance has not been finished and the
    /// property <see cref="Item"/> will generate the <see cref="Interfaces.IScope"/> from the given
    /// <see cref="Interfaces.IScopeBuilder"/>.</para>
    /// </remarks>
    public class ScopeRef
    {
        private ItemRef<Interfaces.IScope> theRef;
        private Interfaces.IScopeBuilder? pendingChild;
        private Interfaces.IScope? unstoredChild;

        internal bool IsProvided { get; set; }

        public ScopeRef(Interfaces.IScope scope)
        {
            theRef = new ItemRef<Interfaces.IScope>(scope);
        }
        public ScopeRef(Interfaces.IScopeBuilder builder)
        {
            pendingChild = builder;
        }

        // Constructor for serializers
        private ScopeRef()
        {
            // Gives the deserializer an existing reference to fill in; its id stays the default
            // until Deserialize reads the stored one.
            theRef = new ItemRef<Interfaces.IScope>(default(UniqueId));
        }

        public UniqueId Id => (pendingChild == null) ? theRef.Id : pendingChild.Id;
        public string Name => (pendingChild == null) ? theRef.Name : pendingChild.GetItemName();
        public Interfaces.IScope Item => (pendingChild == null)
            ? (theRef.Item ?? unstoredChild)! : pendingChild.ToScope();

        internal void Finish()
        {
            if (pendingChild != null)
            {
                var finished = pendingChild.ToScope();
                // A builder that has not been stored yet keeps its finished scope here, because
                // Item and GetItem fall back to it when theRef.Item is null.
                if (pendingChild is Scope.Builder { IsStored: false })
                {
                    unstoredChild = finished;
                }
                theRef = new ItemRef<Interfaces.IScope>(finished);
                pendingChild = null;
            }
        }

        /// <summary>
        /// Looks first at the pending builder, then at the cached or unstored scope, then at the
        /// repository; a null repository or a default id gives null instead of a load.
        /// </summary>
        public Interfaces.IScope? GetItem(Repository repo, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            if (pendingChild != null)
            {
                return pendingChild.ToScope();
            }
            var item = theRef.Item ?? unstoredChild;
            if (item != null)
            {
                return item;
            }
            if (repo is null)
            {
                return null;
            }
            var defaultId = this.Id;
            if (UniqueId.IsDefault(defaultId))
            {
                return null;
            }
            // Locking on the repository lets only one caller at a time load through it, and the
            // second check returns a scope that another thread cached on this reference while this
            // one waited.
            lock (repo)
            {
                var existingScope = theRef.Item;
                if (existingScope != null)
                {
                    return existingScope;
                }

                var scope = repo.RetrieveLatest(defaultId, exceptionHandler, cancellationToken) as Interfaces.IScope;
                if (scope != null)
                {
                    scope.SetRepository(repo);
                    theRef = new ItemRef<Interfaces.IScope>(scope);
                }

                return scope;
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        private class Serializer : SerializerDelegate<ScopeRef>
        {
            public override long Key => 636955964140251930L;

            protected override void Serialize(ScopeRef node, SerializerContext ctx)
            {
                // Finishing first means a pending builder is written as a plain reference. Only
                // theRef and IsProvided are written, in the order CreateObject reads them back.
                node.Finish();
                node.theRef.Serialize(ctx);
                ctx.Write(node.IsProvided);
            }
            protected override ScopeRef CreateObject(SerializerContext ctx)
            {
                var scopeRef = new ScopeRef();
                scopeRef.theRef.Deserialize(ctx);
                scopeRef.IsProvided = (bool)ctx.Read()!;
                return scopeRef;
            }
        }
    }
}
