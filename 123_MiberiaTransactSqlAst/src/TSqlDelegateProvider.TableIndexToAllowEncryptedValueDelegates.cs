/*
 * Routes T-SQL table-definition syntax nodes to hook methods on the enclosing
 * TSqlDelegateProvider<TContext>. These include indexes, table options, stretch and retention
 * settings, system-time periods and unique constraints. Each nested class is a small adapter over
 * AstDelegate for one node type. Its overrides pass the node and the caller's context unchanged to
 * the owner method whose name joins the hook and the node kind, for instance
 * EnterNodeRetentionValue. Most adapters override Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode, while AllowEncryptedValueDelegate declares the first four. No hook returns a
 * value, so anything a traversal produces must be recorded in TContext or in the provider, and the
 * base AstDelegate decides when each hook fires.
 */
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast;

[Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(1, 609)]

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    private partial class TableIndexDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableIndex, TContext>
    {
        /// <summary>
        /// Forwards the visit of a TSqlTableIndex node to the provider. For a node n and context c
        /// the call is exactly this.owner.VisitTableIndex(n, c), so whatever that method does,
        /// including throwing, is what visiting an index does.
        /// </summary>
        protected override void Visit(TSqlTableIndex node, TContext ctx)
        {
            this.owner.VisitTableIndex(node, ctx);
        }

        /// <summary>
        /// Before-children hook for index nodes. The adapter adds no logic, so when this fires
        /// relative to the index's child nodes is set entirely by the base AstDelegate.
        /// </summary>
        protected override void BeforeChildren(TSqlTableIndex node, TContext ctx)
        {
            this.owner.BeforeChildrenTableIndex(node, ctx);
        }

        /// <summary>
        /// Counterpart of the before-children hook. It receives the same node and context object,
        /// so state a provider stores in the context there can be read back here.
        /// </summary>
        protected override void AfterChildren(TSqlTableIndex node, TContext ctx)
        {
            this.owner.AfterChildrenTableIndex(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are forwarded as a pair to EnterNodeTableIndex and
        /// ExitNodeTableIndex. A provider that pushes something onto the context on entry therefore
        /// gets a matching call on exit where it can pop it.
        /// </summary>
        protected override void EnterNode(TSqlTableIndex node, TContext ctx)
        {
            this.owner.EnterNodeTableIndex(node, ctx);
        }

        protected override void ExitNode(TSqlTableIndex node, TContext ctx)
        {
            this.owner.ExitNodeTableIndex(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableIndexColumnItem nodes. It is built from the owning provider and a
    /// VisitorRequest, and each of its five overrides is a one-line call into the owner's
    /// TableIndexColumnItem hooks.
    /// </summary>
    private class TableIndexColumnItemDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableIndexColumnItem, TContext>
    {
        /// <summary>
        /// The provider whose hook methods receive every call from this adapter. Being readonly, it
        /// is fixed for the adapter's lifetime, so one adapter never routes to two providers.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes to the AstDelegate base constructor, which C# runs before this body, so
        /// owner is still unset while the base constructor executes.
        /// </summary>
        public TableIndexColumnItemDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            // Stored as given. A null owner would only surface as a NullReferenceException the
            // first time any hook is forwarded.
            this.owner = owner;
        }

        /// <summary>
        /// For a column item n and context c this calls owner.VisitTableIndexColumnItem(n, c) and
        /// returns. The hook is void, so its outcome has to live in c or in the provider.
        /// </summary>
        protected override void Visit(TSqlTableIndexColumnItem node, TContext ctx)
        {
            this.owner.VisitTableIndexColumnItem(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableIndexColumnItem node, TContext ctx)
        {
            this.owner.BeforeChildrenTableIndexColumnItem(node, ctx);
        }

        protected override void AfterChildren(TSqlTableIndexColumnItem node, TContext ctx)
        {
            this.owner.AfterChildrenTableIndexColumnItem(node, ctx);
        }

        protected override void EnterNode(TSqlTableIndexColumnItem node, TContext ctx)
        {
            this.owner.EnterNodeTableIndexColumnItem(node, ctx);
        }

        protected override void ExitNode(TSqlTableIndexColumnItem node, TContext ctx)
        {
            this.owner.ExitNodeTableIndexColumnItem(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlDataConsistencyCheck nodes. It carries no logic of its own, so changing how
    /// these nodes are handled means changing the provider's DataConsistencyCheck methods rather
    /// than this class.
    /// </summary>
    private class DataConsistencyCheckDelegate : Zenletia.Common.Tools.AstDelegate<TSqlDataConsistencyCheck, TContext>
    {
        /// <summary>
        /// Target of all five forwards below; assigned once in the constructor.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// The request is handed to the base unchanged, and the owner is kept so the overrides can
        /// reach the provider's hooks.
        /// </summary>
        public DataConsistencyCheckDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlDataConsistencyCheck node, TContext ctx)
        {
            // Node and context pass through untouched, with no filtering or type check beyond the
            // generic parameter the base already fixed to TSqlDataConsistencyCheck.
            this.owner.VisitDataConsistencyCheck(node, ctx);
        }

        protected override void BeforeChildren(TSqlDataConsistencyCheck node, TContext ctx)
        {
            this.owner.BeforeChildrenDataConsistencyCheck(node, ctx);
        }

        protected override void AfterChildren(TSqlDataConsistencyCheck node, TContext ctx)
        {
            this.owner.AfterChildrenDataConsistencyCheck(node, ctx);
        }

        protected override void EnterNode(TSqlDataConsistencyCheck node, TContext ctx)
        {
            this.owner.EnterNodeDataConsistencyCheck(node, ctx);
        }

        protected override void ExitNode(TSqlDataConsistencyCheck node, TContext ctx)
        {
            this.owner.ExitNodeDataConsistencyCheck(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlHistoryTable nodes. For example, visiting a history-table node h with
    /// context c results in exactly one call, owner.VisitHistoryTable(h, c).
    /// </summary>
    private class HistoryTableDelegate : Zenletia.Common.Tools.AstDelegate<TSqlHistoryTable, TContext>
    {
        /// <summary>
        /// Readonly link to the provider; every override dereferences it.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public HistoryTableDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            // Assigned after the base constructor has already consumed the request.
            this.owner = owner;
        }

        protected override void Visit(TSqlHistoryTable node, TContext ctx)
        {
            this.owner.VisitHistoryTable(node, ctx);
        }

        protected override void BeforeChildren(TSqlHistoryTable node, TContext ctx)
        {
            this.owner.BeforeChildrenHistoryTable(node, ctx);
        }

        protected override void AfterChildren(TSqlHistoryTable node, TContext ctx)
        {
            // After-children call for a history table, passed on with the same context the
            // before-children call received.
            this.owner.AfterChildrenHistoryTable(node, ctx);
        }

        protected override void EnterNode(TSqlHistoryTable node, TContext ctx)
        {
            this.owner.EnterNodeHistoryTable(node, ctx);
        }

        protected override void ExitNode(TSqlHistoryTable node, TContext ctx)
        {
            this.owner.ExitNodeHistoryTable(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOffMigrationState nodes, mapping each traversal hook one-to-one onto an
    /// OffMigrationState method of the provider.
    /// </summary>
    private class OffMigrationStateDelegate : Zenletia.Common.Tools.AstDelegate<TSqlOffMigrationState, TContext>
    {
        /// <summary>
        /// Holds the provider these calls go to; no other state is kept, so the adapter itself is
        /// the same before and after a traversal.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public OffMigrationStateDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOffMigrationState node, TContext ctx)
        {
            // Visit forwards directly. Any exception from VisitOffMigrationState propagates out of
            // this override unchanged.
            this.owner.VisitOffMigrationState(node, ctx);
        }

        protected override void BeforeChildren(TSqlOffMigrationState node, TContext ctx)
        {
            this.owner.BeforeChildrenOffMigrationState(node, ctx);
        }

        protected override void AfterChildren(TSqlOffMigrationState node, TContext ctx)
        {
            this.owner.AfterChildrenOffMigrationState(node, ctx);
        }

        protected override void EnterNode(TSqlOffMigrationState node, TContext ctx)
        {
            this.owner.EnterNodeOffMigrationState(node, ctx);
        }

        protected override void ExitNode(TSqlOffMigrationState node, TContext ctx)
        {
            this.owner.ExitNodeOffMigrationState(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlOnTableStretchOptions nodes. This is a distinct type from
    /// TSqlTableStretchOptions, handled by TableStretchOptionsDelegate further down, and each
    /// routes to its own set of owner methods.
    /// </summary>
    private class OnTableStretchOptionsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlOnTableStretchOptions, TContext>
    {
        /// <summary>
        /// Provider reference used by every hook of this adapter.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public OnTableStretchOptionsDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlOnTableStretchOptions node, TContext ctx)
        {
            // The On-prefixed node goes to VisitOnTableStretchOptions, not
            // VisitTableStretchOptions; the two node kinds never share a hook through these
            // adapters.
            this.owner.VisitOnTableStretchOptions(node, ctx);
        }

        protected override void BeforeChildren(TSqlOnTableStretchOptions node, TContext ctx)
        {
            this.owner.BeforeChildrenOnTableStretchOptions(node, ctx);
        }

        protected override void AfterChildren(TSqlOnTableStretchOptions node, TContext ctx)
        {
            this.owner.AfterChildrenOnTableStretchOptions(node, ctx);
        }

        protected override void EnterNode(TSqlOnTableStretchOptions node, TContext ctx)
        {
            this.owner.EnterNodeOnTableStretchOptions(node, ctx);
        }

        protected override void ExitNode(TSqlOnTableStretchOptions node, TContext ctx)
        {
            this.owner.ExitNodeOnTableStretchOptions(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlRetentionValue nodes, forwarding the five traversal hooks to the provider's
    /// RetentionValue methods with arguments unchanged.
    /// </summary>
    private class RetentionValueDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRetentionValue, TContext>
    {
        /// <summary>
        /// Readonly provider reference, set once by the constructor below.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public RetentionValueDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlRetentionValue node, TContext ctx)
        {
            this.owner.VisitRetentionValue(node, ctx);
        }

        protected override void BeforeChildren(TSqlRetentionValue node, TContext ctx)
        {
            this.owner.BeforeChildrenRetentionValue(node, ctx);
        }

        protected override void AfterChildren(TSqlRetentionValue node, TContext ctx)
        {
            this.owner.AfterChildrenRetentionValue(node, ctx);
        }

        protected override void EnterNode(TSqlRetentionValue node, TContext ctx)
        {
            // Entry hook for a retention value. With node r and context c this becomes
            // owner.EnterNodeRetentionValue(r, c) and nothing else.
            this.owner.EnterNodeRetentionValue(node, ctx);
        }

        protected override void ExitNode(TSqlRetentionValue node, TContext ctx)
        {
            this.owner.ExitNodeRetentionValue(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionClusteredIndex nodes. This and the following TableOption adapters
    /// each cover one table-option node type with the same five-hook shape.
    /// </summary>
    private class TableOptionClusteredIndexDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionClusteredIndex, TContext>
    {
        /// <summary>
        /// Provider receiving the clustered-index option hooks.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionClusteredIndexDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionClusteredIndex node, TContext ctx)
        {
            // Straight pass-through to VisitTableOptionClusteredIndex; no result is returned to
            // the traversal.
            this.owner.VisitTableOptionClusteredIndex(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionClusteredIndex node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionClusteredIndex(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionClusteredIndex node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionClusteredIndex(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionClusteredIndex node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionClusteredIndex(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionClusteredIndex node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionClusteredIndex(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionDataCompression nodes. Each hook call is redirected to the owner
    /// method of the same hook name suffixed with TableOptionDataCompression.
    /// </summary>
    private class TableOptionDataCompressionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionDataCompression, TContext>
    {
        /// <summary>
        /// The owning provider, captured at construction and never replaced.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionDataCompressionDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionDataCompression node, TContext ctx)
        {
            this.owner.VisitTableOptionDataCompression(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionDataCompression node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionDataCompression(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionDataCompression node, TContext ctx)
        {
            // After-children hook for the data-compression option, forwarded with the same context
            // instance the earlier hooks saw.
            this.owner.AfterChildrenTableOptionDataCompression(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionDataCompression node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionDataCompression(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionDataCompression node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionDataCompression(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionDataDeletion nodes. It routes the five traversal hooks to the
    /// provider's TableOptionDataDeletion methods.
    /// </summary>
    private class TableOptionDataDeletionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionDataDeletion, TContext>
    {
        /// <summary>
        /// Provider reference dereferenced by every override below.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionDataDeletionDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionDataDeletion node, TContext ctx)
        {
            // For a data-deletion option node d and context c this runs
            // owner.VisitTableOptionDataDeletion(d, c) and returns.
            this.owner.VisitTableOptionDataDeletion(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionDataDeletion node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionDataDeletion(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionDataDeletion node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionDataDeletion(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionDataDeletion node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionDataDeletion(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionDataDeletion node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionDataDeletion(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionDistribution nodes. It forwards each of the five hooks to the
    /// matching TableOptionDistribution method on the owner.
    /// </summary>
    private class TableOptionDistributionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionDistribution, TContext>
    {
        /// <summary>
        /// Readonly target of the forwarded distribution-option hooks.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionDistributionDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionDistribution node, TContext ctx)
        {
            this.owner.VisitTableOptionDistribution(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionDistribution node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionDistribution(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionDistribution node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionDistribution(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionDistribution node, TContext ctx)
        {
            // Entry hook; together with the exit hook below it gives the provider a bracketed pair
            // of calls around this node.
            this.owner.EnterNodeTableOptionDistribution(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionDistribution node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionDistribution(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionFileTable nodes. This is separate from AsFileTableDelegate, which
    /// handles TSqlAsFileTable, and the two reach different owner methods.
    /// </summary>
    private class TableOptionFileTableDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionFileTable, TContext>
    {
        /// <summary>
        /// Provider that receives the file-table option hooks.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionFileTableDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionFileTable node, TContext ctx)
        {
            // Forwards to VisitTableOptionFileTable with node and context as received.
            this.owner.VisitTableOptionFileTable(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionFileTable node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionFileTable(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionFileTable node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionFileTable(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionFileTable node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionFileTable(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionFileTable node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionFileTable(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionHeap nodes. It forwards each traversal hook unchanged to the
    /// provider's TableOptionHeap methods.
    /// </summary>
    private class TableOptionHeapDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionHeap, TContext>
    {
        /// <summary>
        /// Owner reference, fixed after construction.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionHeapDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionHeap node, TContext ctx)
        {
            this.owner.VisitTableOptionHeap(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionHeap node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionHeap(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionHeap node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionHeap(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionHeap node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionHeap(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionHeap node, TContext ctx)
        {
            // Exit hook for the heap option, forwarded as the counterpart of
            // EnterNodeTableOptionHeap.
            this.owner.ExitNodeTableOptionHeap(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionMemoryOptimized nodes, with the same one-to-one mapping of hooks
    /// onto owner methods as its neighbours.
    /// </summary>
    private class TableOptionMemoryOptimizedDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionMemoryOptimized, TContext>
    {
        /// <summary>
        /// Provider that the memory-optimized option hooks are sent to.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionMemoryOptimizedDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionMemoryOptimized node, TContext ctx)
        {
            // The node n and context c reach owner.VisitTableOptionMemoryOptimized(n, c)
            // unchanged.
            this.owner.VisitTableOptionMemoryOptimized(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionMemoryOptimized node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionMemoryOptimized(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionMemoryOptimized node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionMemoryOptimized(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionMemoryOptimized node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionMemoryOptimized(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionMemoryOptimized node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionMemoryOptimized(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionPartition nodes. Each of its overrides forwards to the owner's
    /// TableOptionPartition hook of the same name.
    /// </summary>
    private class TableOptionPartitionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionPartition, TContext>
    {
        /// <summary>
        /// Readonly provider reference used by every partition-option hook.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionPartitionDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionPartition node, TContext ctx)
        {
            this.owner.VisitTableOptionPartition(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionPartition node, TContext ctx)
        {
            // Before-children hook for the partition option; its timing relative to child nodes
            // comes from the base AstDelegate.
            this.owner.BeforeChildrenTableOptionPartition(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionPartition node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionPartition(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionPartition node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionPartition(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionPartition node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionPartition(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionRemote nodes, forwarding all five hooks to the provider's
    /// TableOptionRemote methods.
    /// </summary>
    private class TableOptionRemoteDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionRemote, TContext>
    {
        /// <summary>
        /// Provider receiving the remote-option hooks; assigned once.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionRemoteDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionRemote node, TContext ctx)
        {
            // Visit passes straight through; any exception thrown by the owner method leaves this
            // override as is.
            this.owner.VisitTableOptionRemote(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionRemote node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionRemote(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionRemote node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionRemote(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionRemote node, TContext ctx)
        {
            this.owner.EnterNodeTableOptionRemote(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionRemote node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionRemote(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableOptionSystemVersioning nodes. It relays each traversal hook to the
    /// owner's TableOptionSystemVersioning methods.
    /// </summary>
    private class TableOptionSystemVersioningDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableOptionSystemVersioning, TContext>
    {
        /// <summary>
        /// Readonly provider reference, the only field this adapter declares.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableOptionSystemVersioningDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableOptionSystemVersioning node, TContext ctx)
        {
            this.owner.VisitTableOptionSystemVersioning(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableOptionSystemVersioning node, TContext ctx)
        {
            this.owner.BeforeChildrenTableOptionSystemVersioning(node, ctx);
        }

        protected override void AfterChildren(TSqlTableOptionSystemVersioning node, TContext ctx)
        {
            this.owner.AfterChildrenTableOptionSystemVersioning(node, ctx);
        }

        protected override void EnterNode(TSqlTableOptionSystemVersioning node, TContext ctx)
        {
            // Entry hook for the system-versioning option, paired with the exit hook below.
            this.owner.EnterNodeTableOptionSystemVersioning(node, ctx);
        }

        protected override void ExitNode(TSqlTableOptionSystemVersioning node, TContext ctx)
        {
            this.owner.ExitNodeTableOptionSystemVersioning(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for plain TSqlTableStretchOptions nodes, as opposed to the On-prefixed kind handled
    /// by OnTableStretchOptionsDelegate.
    /// </summary>
    private class TableStretchOptionsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableStretchOptions, TContext>
    {
        /// <summary>
        /// Provider whose TableStretchOptions hooks receive these calls.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableStretchOptionsDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableStretchOptions node, TContext ctx)
        {
            // With node s and context c this calls owner.VisitTableStretchOptions(s, c) and
            // nothing more.
            this.owner.VisitTableStretchOptions(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableStretchOptions node, TContext ctx)
        {
            this.owner.BeforeChildrenTableStretchOptions(node, ctx);
        }

        protected override void AfterChildren(TSqlTableStretchOptions node, TContext ctx)
        {
            this.owner.AfterChildrenTableStretchOptions(node, ctx);
        }

        protected override void EnterNode(TSqlTableStretchOptions node, TContext ctx)
        {
            this.owner.EnterNodeTableStretchOptions(node, ctx);
        }

        protected override void ExitNode(TSqlTableStretchOptions node, TContext ctx)
        {
            this.owner.ExitNodeTableStretchOptions(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAsFileTable nodes. It forwards the five hooks to the provider's AsFileTable
    /// methods.
    /// </summary>
    private class AsFileTableDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAsFileTable, TContext>
    {
        /// <summary>
        /// Owner reference, fixed for the life of the adapter.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public AsFileTableDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAsFileTable node, TContext ctx)
        {
            // Pass-through to VisitAsFileTable with no inspection of the node.
            this.owner.VisitAsFileTable(node, ctx);
        }

        protected override void BeforeChildren(TSqlAsFileTable node, TContext ctx)
        {
            this.owner.BeforeChildrenAsFileTable(node, ctx);
        }

        protected override void AfterChildren(TSqlAsFileTable node, TContext ctx)
        {
            this.owner.AfterChildrenAsFileTable(node, ctx);
        }

        protected override void EnterNode(TSqlAsFileTable node, TContext ctx)
        {
            this.owner.EnterNodeAsFileTable(node, ctx);
        }

        protected override void ExitNode(TSqlAsFileTable node, TContext ctx)
        {
            this.owner.ExitNodeAsFileTable(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlPeriodSystemTime nodes. From here on the overrides call owner without the
    /// this. prefix, which refers to the same readonly field.
    /// </summary>
    private class PeriodSystemTimeDelegate : Zenletia.Common.Tools.AstDelegate<TSqlPeriodSystemTime, TContext>
    {
        /// <summary>
        /// Provider reference used by the period hooks below.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public PeriodSystemTimeDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlPeriodSystemTime node, TContext ctx)
        {
            // Forwards to VisitPeriodSystemTime. For node p and context c the single call is
            // owner.VisitPeriodSystemTime(p, c).
            owner.VisitPeriodSystemTime(node, ctx);
        }

        protected override void BeforeChildren(TSqlPeriodSystemTime node, TContext ctx)
        {
            owner.BeforeChildrenPeriodSystemTime(node, ctx);
        }

        protected override void AfterChildren(TSqlPeriodSystemTime node, TContext ctx)
        {
            owner.AfterChildrenPeriodSystemTime(node, ctx);
        }

        protected override void EnterNode(TSqlPeriodSystemTime node, TContext ctx)
        {
            owner.EnterNodePeriodSystemTime(node, ctx);
        }

        protected override void ExitNode(TSqlPeriodSystemTime node, TContext ctx)
        {
            owner.ExitNodePeriodSystemTime(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTableElementList nodes, routing each traversal hook to the owner's
    /// TableElementList method of the same name.
    /// </summary>
    private class TableElementListDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTableElementList, TContext>
    {
        /// <summary>
        /// Readonly provider reference assigned by the constructor.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TableElementListDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTableElementList node, TContext ctx)
        {
            owner.VisitTableElementList(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableElementList node, TContext ctx)
        {
            // Before-children hook for the element list, forwarded with the context the traversal
            // supplied.
            owner.BeforeChildrenTableElementList(node, ctx);
        }

        protected override void AfterChildren(TSqlTableElementList node, TContext ctx)
        {
            owner.AfterChildrenTableElementList(node, ctx);
        }

        protected override void EnterNode(TSqlTableElementList node, TContext ctx)
        {
            owner.EnterNodeTableElementList(node, ctx);
        }

        protected override void ExitNode(TSqlTableElementList node, TContext ctx)
        {
            owner.ExitNodeTableElementList(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlUniqueConstraintDefinition nodes. It is distinct from the unique-index
    /// constraint adapter that follows, and each reaches its own owner hooks.
    /// </summary>
    private class UniqueConstraintDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlUniqueConstraintDefinition, TContext>
    {
        /// <summary>
        /// Provider whose UniqueConstraintDefinition hooks are called.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public UniqueConstraintDefinitionDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlUniqueConstraintDefinition node, TContext ctx)
        {
            // Visit passes node and context unchanged to VisitUniqueConstraintDefinition.
            owner.VisitUniqueConstraintDefinition(node, ctx);
        }

        protected override void BeforeChildren(TSqlUniqueConstraintDefinition node, TContext ctx)
        {
            owner.BeforeChildrenUniqueConstraintDefinition(node, ctx);
        }

        protected override void AfterChildren(TSqlUniqueConstraintDefinition node, TContext ctx)
        {
            owner.AfterChildrenUniqueConstraintDefinition(node, ctx);
        }

        protected override void EnterNode(TSqlUniqueConstraintDefinition node, TContext ctx)
        {
            owner.EnterNodeUniqueConstraintDefinition(node, ctx);
        }

        protected override void ExitNode(TSqlUniqueConstraintDefinition node, TContext ctx)
        {
            owner.ExitNodeUniqueConstraintDefinition(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlUniqueIndexConstraintDefinition nodes, forwarding its five hooks to the
    /// matching UniqueIndexConstraintDefinition methods on the owner.
    /// </summary>
    private class UniqueIndexConstraintDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlUniqueIndexConstraintDefinition, TContext>
    {
        /// <summary>
        /// Owner reference, set once and read by each override.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public UniqueIndexConstraintDefinitionDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlUniqueIndexConstraintDefinition node, TContext ctx)
        {
            owner.VisitUniqueIndexConstraintDefinition(node, ctx);
        }

        protected override void BeforeChildren(TSqlUniqueIndexConstraintDefinition node, TContext ctx)
        {
            owner.BeforeChildrenUniqueIndexConstraintDefinition(node, ctx);
        }

        protected override void AfterChildren(TSqlUniqueIndexConstraintDefinition node, TContext ctx)
        {
            owner.AfterChildrenUniqueIndexConstraintDefinition(node, ctx);
        }

        protected override void EnterNode(TSqlUniqueIndexConstraintDefinition node, TContext ctx)
        {
            // Entry hook, forwarded to EnterNodeUniqueIndexConstraintDefinition and paired with
            // the exit hook below.
            owner.EnterNodeUniqueIndexConstraintDefinition(node, ctx);
        }

        protected override void ExitNode(TSqlUniqueIndexConstraintDefinition node, TContext ctx)
        {
            owner.ExitNodeUniqueIndexConstraintDefinition(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlCreateTypeFromBody nodes. It relays the five hooks to the provider's
    /// CreateTypeFromBody methods.
    /// </summary>
    private class CreateTypeFromBodyDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreateTypeFromBody, TContext>
    {
        /// <summary>
        /// Readonly provider reference used by every override in this adapter.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public CreateTypeFromBodyDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlCreateTypeFromBody node, TContext ctx)
        {
            // With node t and context c this calls owner.VisitCreateTypeFromBody(t, c) and
            // returns.
            owner.VisitCreateTypeFromBody(node, ctx);
        }

        protected override void BeforeChildren(TSqlCreateTypeFromBody node, TContext ctx)
        {
            owner.BeforeChildrenCreateTypeFromBody(node, ctx);
        }

        protected override void AfterChildren(TSqlCreateTypeFromBody node, TContext ctx)
        {
            owner.AfterChildrenCreateTypeFromBody(node, ctx);
        }

        protected override void EnterNode(TSqlCreateTypeFromBody node, TContext ctx)
        {
            owner.EnterNodeCreateTypeFromBody(node, ctx);
        }

        protected override void ExitNode(TSqlCreateTypeFromBody node, TContext ctx)
        {
            owner.ExitNodeCreateTypeFromBody(node, ctx);
        }
    }

    private partial class AllowEncryptedValueDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAllowEncryptedValue, TContext>
    {
        /// <summary>
        /// Provider reference for the AllowEncryptedValue adapter, which handles
        /// TSqlAllowEncryptedValue nodes.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// Same construction pattern as the other adapters: the request goes to the base and the
        /// owner is stored afterwards.
        /// </summary>
        public AllowEncryptedValueDelegate(
            TSqlDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request
        ) : base(request
        )
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAllowEncryptedValue node, TContext ctx)
        {
            // Forwards the visit to VisitAllowEncryptedValue with node and context unchanged.
            owner.VisitAllowEncryptedValue(node, ctx);
        }

        protected override void BeforeChildren(TSqlAllowEncryptedValue node, TContext ctx)
        {
            owner.BeforeChildrenAllowEncryptedValue(node, ctx);
        }

        protected override void AfterChildren(TSqlAllowEncryptedValue node, TContext ctx)
        {
            owner.AfterChildrenAllowEncryptedValue(node, ctx);
        }

        protected override void EnterNode(TSqlAllowEncryptedValue node, TContext ctx)
        {
            // Entry hook for the allow-encrypted value, forwarded to EnterNodeAllowEncryptedValue.
            // This adapter declares four overrides: Visit, BeforeChildren, AfterChildren and
            // EnterNode.
            owner.EnterNodeAllowEncryptedValue(node, ctx);
        }
    }

}
