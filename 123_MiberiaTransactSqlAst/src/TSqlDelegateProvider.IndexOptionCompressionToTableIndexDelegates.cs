/*
 * Routes traversal callbacks for T-SQL index-option, partition, column-option and table-option
 * syntax nodes to per-node-type handler methods on the enclosing TSqlDelegateProvider. Each nested
 * delegate is tied to one node type through AstDelegate<TNode, TContext> and keeps a reference to
 * the provider it was built with. It overrides the lifecycle hooks it handles (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), and each override is a single call passing
 * the same node and context to the owner method with the matching name. The base AstDelegate
 * decides when those hooks fire and in what sequence; the delegates add no logic or state of their
 * own, so all behaviour and accumulated results live in the owner's handlers and the shared
 * TContext. The unique-column-constraint delegate differs by casting its node to
 * SqlUniqueColumnConstraint before forwarding.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
		public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	    {
        private partial class IndexOptionCompressionDelayDelegate : AstDelegate<TSqlIndexOptionCompressionDelay, TContext>
        {
		    /// <summary>
		    /// Forwards the node and context unchanged to the owner's
		    /// BeforeChildrenIndexOptionCompressionDelay. The delegate adds no work of its own, so
		    /// whatever happens for a compression-delay node at this point is defined entirely by
		    /// that handler, and any exception it throws escapes to whatever invoked this hook.
		    /// </summary>
		    protected override void BeforeChildren(TSqlIndexOptionCompressionDelay node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionCompressionDelay(node, ctx);
            }
		    /// <summary>
		    /// Counterpart to the before-children hook for the same node type; because the two
		    /// forward to separately named owner methods, the owner can put set-up work in one and
		    /// matching tear-down work in the other and share data between them through ctx.
		    /// </summary>
		    protected override void AfterChildren(TSqlIndexOptionCompressionDelay node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionCompressionDelay(node, ctx);
            }
		    /// <summary>
		    /// Entry and exit forward to their own owner methods, separate from the
		    /// before/after-children pair, so the owner receives four distinct signals per
		    /// compression-delay node and can react to whichever one it needs.
		    /// </summary>
		    protected override void EnterNode(TSqlIndexOptionCompressionDelay node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionCompressionDelay(node, ctx);
            }

		    /// <summary>
		    /// The exit hook does nothing but forward, so any clean-up the owner expects after a
		    /// compression-delay node must live in ExitNodeIndexOptionCompressionDelay itself.
		    /// </summary>
		    protected override void ExitNode(TSqlIndexOptionCompressionDelay node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionCompressionDelay(node, ctx);
            }
		}

        /// <summary>
        /// Adapter between the visitor machinery and the owner's IndexOptionDataCompression
        /// handlers: AstDelegate supplies the traversal and the typed node, and this class supplies
        /// only the routing. Changing how data-compression options are processed therefore means
        /// changing the owner methods, not this class.
        /// </summary>
        private class IndexOptionDataCompressionDelegate : AstDelegate<TSqlIndexOptionDataCompression, TContext>
        {
            /// <summary>
            /// The provider whose handlers receive every callback. Being readonly, it cannot be
            /// replaced after construction. Nothing checks it for null, so a null owner does not
            /// fail here but with a NullReferenceException at the first hook that fires.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

		    /// <summary>
		    /// The request goes straight to the AstDelegate base and is not stored in this class,
		    /// so whatever it configures is handled entirely by the base; only owner is captured
		    /// locally.
		    /// </summary>
		    public IndexOptionDataCompressionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// No cast is needed here because the generic argument already fixes the node type to
		    /// TSqlIndexOptionDataCompression, so the call binds directly to the owner's handler
		    /// for that type.
		    /// </summary>
		    protected override void Visit(TSqlIndexOptionDataCompression node, TContext ctx)
            {
                this.owner.VisitIndexOptionDataCompression(node, ctx);
            }
		    protected override void BeforeChildren(TSqlIndexOptionDataCompression node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionDataCompression(node, ctx);
            }
		    protected override void AfterChildren(TSqlIndexOptionDataCompression node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionDataCompression(node, ctx);
            }
		    protected override void EnterNode(TSqlIndexOptionDataCompression node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionDataCompression(node, ctx);
            }

		    protected override void ExitNode(TSqlIndexOptionDataCompression node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionDataCompression(node, ctx);
            }
		}

        /// <summary>
        /// Same forwarding pattern for fill-factor index options. The five overrides map one-to-one
        /// onto five owner methods ending in IndexOptionFillfactor, so renaming one of those owner
        /// methods also means changing the matching call here.
        /// </summary>
        private class IndexOptionFillfactorDelegate : AstDelegate<TSqlIndexOptionFillfactor, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by every hook below; it is the only field, so
            /// the delegate keeps no state between nodes.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

		    public IndexOptionFillfactorDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Nothing here inspects or checks the node's contents; interpreting the fill-factor
		    /// value is left to the owner's VisitIndexOptionFillfactor, with ctx passed through so
		    /// results can build up there.
		    /// </summary>
		    protected override void Visit(TSqlIndexOptionFillfactor node, TContext ctx)
            {
                this.owner.VisitIndexOptionFillfactor(node, ctx);
            }
		    protected override void BeforeChildren(TSqlIndexOptionFillfactor node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionFillfactor(node, ctx);
            }
		    protected override void AfterChildren(TSqlIndexOptionFillfactor node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionFillfactor(node, ctx);
            }
		    protected override void EnterNode(TSqlIndexOptionFillfactor node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionFillfactor(node, ctx);
            }

		    protected override void ExitNode(TSqlIndexOptionFillfactor node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionFillfactor(node, ctx);
            }
		}

        /// <summary>
        /// Routes ON/OFF-style index option nodes. The delegate holds no per-node state, so one
        /// instance can serve many nodes of this type, and all per-node data has to travel in ctx
        /// or be kept by the owner.
        /// </summary>
        private class IndexOptionOnOffDelegate : AstDelegate<TSqlIndexOptionOnOff, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public IndexOptionOnOffDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Forwards the typed node unchanged; the owner method receives the same object the
		    /// traversal handed to this hook, not a copy made here.
		    /// </summary>
		    protected override void Visit(TSqlIndexOptionOnOff node, TContext ctx)
            {
                this.owner.VisitIndexOptionOnOff(node, ctx);
            }
		    protected override void BeforeChildren(TSqlIndexOptionOnOff node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionOnOff(node, ctx);
            }
		    protected override void AfterChildren(TSqlIndexOptionOnOff node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionOnOff(node, ctx);
            }
		    protected override void EnterNode(TSqlIndexOptionOnOff node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionOnOff(node, ctx);
            }

		    protected override void ExitNode(TSqlIndexOptionOnOff node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionOnOff(node, ctx);
            }
		}

        /// <summary>
        /// Handles single index-option value nodes, while the next delegate handles lists of them.
        /// They are separate node types with separate owner handlers, so a list node reaches only
        /// the list handlers, and its elements reach these handlers only if the traversal visits
        /// them as nodes in their own right.
        /// </summary>
        private class IndexOptionValueDelegate : AstDelegate<TSqlIndexOptionValue, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public IndexOptionValueDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// The value node is passed through as-is; any reading of the value belongs in
		    /// VisitIndexOptionValue on the owner.
		    /// </summary>
		    protected override void Visit(TSqlIndexOptionValue node, TContext ctx)
            {
                this.owner.VisitIndexOptionValue(node, ctx);
            }
		    protected override void BeforeChildren(TSqlIndexOptionValue node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionValue(node, ctx);
            }
		    protected override void AfterChildren(TSqlIndexOptionValue node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionValue(node, ctx);
            }
		    protected override void EnterNode(TSqlIndexOptionValue node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionValue(node, ctx);
            }

		    protected override void ExitNode(TSqlIndexOptionValue node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionValue(node, ctx);
            }
		}

        /// <summary>
        /// Delegate for list nodes of index-option values, forwarding each lifecycle event to the
        /// owner's IndexOptionValueList handlers.
        /// </summary>
        private class IndexOptionValueListDelegate : AstDelegate<TSqlIndexOptionValueList, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public IndexOptionValueListDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// This override does not loop over the list's elements; if elements are processed,
		    /// that happens through the base class's traversal or inside the owner handler, not
		    /// here.
		    /// </summary>
		    protected override void Visit(TSqlIndexOptionValueList node, TContext ctx)
            {
                this.owner.VisitIndexOptionValueList(node, ctx);
            }
		    /// <summary>
		    /// Before- and after-children hooks frame the handling of the list's children, letting
		    /// the owner, for example, open a collection in ctx before the elements and close it
		    /// after them, with the timing decided by the base class.
		    /// </summary>
		    protected override void BeforeChildren(TSqlIndexOptionValueList node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionValueList(node, ctx);
            }
		    protected override void AfterChildren(TSqlIndexOptionValueList node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionValueList(node, ctx);
            }
		    protected override void EnterNode(TSqlIndexOptionValueList node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionValueList(node, ctx);
            }

		    protected override void ExitNode(TSqlIndexOptionValueList node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionValueList(node, ctx);
            }
		}

        /// <summary>
        /// Handles TSqlIndexOptionXMLCompression, a different node type from TSqlXMLCompression
        /// handled further down. Each has its own delegate and its own set of owner handlers, so
        /// handling one does not cover the other.
        /// </summary>
        private class IndexOptionXMLCompressionDelegate : AstDelegate<TSqlIndexOptionXMLCompression, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public IndexOptionXMLCompressionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Forwards to VisitIndexOptionXMLCompression, not VisitXMLCompression, which keeps the
		    /// two compression node kinds on separate handler paths.
		    /// </summary>
		    protected override void Visit(TSqlIndexOptionXMLCompression node, TContext ctx)
            {
                this.owner.VisitIndexOptionXMLCompression(node, ctx);
            }
		    protected override void BeforeChildren(TSqlIndexOptionXMLCompression node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionXMLCompression(node, ctx);
            }
		    protected override void AfterChildren(TSqlIndexOptionXMLCompression node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionXMLCompression(node, ctx);
            }
		    protected override void EnterNode(TSqlIndexOptionXMLCompression node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionXMLCompression(node, ctx);
            }

		    protected override void ExitNode(TSqlIndexOptionXMLCompression node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionXMLCompression(node, ctx);
            }
		}

        /// <summary>
        /// Forwards MAXDOP index-option nodes to the owner's MaxdopIndexOption handlers; any
        /// interpretation of the option's value is done by those handlers, not here.
        /// </summary>
        private class MaxdopIndexOptionDelegate : AstDelegate<TSqlMaxdopIndexOption, TContext>
        {
            /// <summary>
            /// Same single readonly owner reference as the other delegates; each delegate instance
            /// is bound to exactly one provider for its whole lifetime.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

		    public MaxdopIndexOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Passes ctx straight through, so whatever the owner records for this option is
		    /// visible to later hooks and later nodes sharing the same context.
		    /// </summary>
		    protected override void Visit(TSqlMaxdopIndexOption node, TContext ctx)
            {
                this.owner.VisitMaxdopIndexOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlMaxdopIndexOption node, TContext ctx)
            {
                this.owner.BeforeChildrenMaxdopIndexOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlMaxdopIndexOption node, TContext ctx)
            {
                this.owner.AfterChildrenMaxdopIndexOption(node, ctx);
            }
		    protected override void EnterNode(TSqlMaxdopIndexOption node, TContext ctx)
            {
                this.owner.EnterNodeMaxdopIndexOption(node, ctx);
            }

		    protected override void ExitNode(TSqlMaxdopIndexOption node, TContext ctx)
            {
                this.owner.ExitNodeMaxdopIndexOption(node, ctx);
            }
		}

        /// <summary>
        /// Forwards max-duration option nodes; like the other delegates it contains no branching,
        /// so every such node takes the same route to the owner regardless of its contents.
        /// </summary>
        private class MaxDurationOptionDelegate : AstDelegate<TSqlMaxDurationOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public MaxDurationOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// A single direct call; there is no fallback if the owner handler does nothing, so an
		    /// empty owner implementation means the node is effectively ignored by this visit.
		    /// </summary>
		    protected override void Visit(TSqlMaxDurationOption node, TContext ctx)
            {
                this.owner.VisitMaxDurationOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlMaxDurationOption node, TContext ctx)
            {
                this.owner.BeforeChildrenMaxDurationOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlMaxDurationOption node, TContext ctx)
            {
                this.owner.AfterChildrenMaxDurationOption(node, ctx);
            }
		    protected override void EnterNode(TSqlMaxDurationOption node, TContext ctx)
            {
                this.owner.EnterNodeMaxDurationOption(node, ctx);
            }

		    protected override void ExitNode(TSqlMaxDurationOption node, TContext ctx)
            {
                this.owner.ExitNodeMaxDurationOption(node, ctx);
            }
		}

        /// <summary>
        /// Forwards MOVE TO index-option nodes to the owner's MoveToIndexOption handlers.
        /// </summary>
        private class MoveToIndexOptionDelegate : AstDelegate<TSqlMoveToIndexOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public MoveToIndexOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Any child nodes of the option are not touched here; whether they are visited is
		    /// decided by the base traversal, and this hook only reports the node itself to the
		    /// owner.
		    /// </summary>
		    protected override void Visit(TSqlMoveToIndexOption node, TContext ctx)
            {
                this.owner.VisitMoveToIndexOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlMoveToIndexOption node, TContext ctx)
            {
                this.owner.BeforeChildrenMoveToIndexOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlMoveToIndexOption node, TContext ctx)
            {
                this.owner.AfterChildrenMoveToIndexOption(node, ctx);
            }
		    protected override void EnterNode(TSqlMoveToIndexOption node, TContext ctx)
            {
                this.owner.EnterNodeMoveToIndexOption(node, ctx);
            }

		    protected override void ExitNode(TSqlMoveToIndexOption node, TContext ctx)
            {
                this.owner.ExitNodeMoveToIndexOption(node, ctx);
            }
		}

        /// <summary>
        /// Forwards NOT FOR REPLICATION option nodes; the owner receives them through the same
        /// five-hook sequence as every other node type in this provider.
        /// </summary>
        private class NotForReplicationOptionDelegate : AstDelegate<TSqlNotForReplicationOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public NotForReplicationOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Forwards with no inspection, so the option node reaches VisitNotForReplicationOption
		    /// exactly as the traversal supplied it.
		    /// </summary>
		    protected override void Visit(TSqlNotForReplicationOption node, TContext ctx)
            {
                this.owner.VisitNotForReplicationOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlNotForReplicationOption node, TContext ctx)
            {
                this.owner.BeforeChildrenNotForReplicationOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlNotForReplicationOption node, TContext ctx)
            {
                this.owner.AfterChildrenNotForReplicationOption(node, ctx);
            }
		    protected override void EnterNode(TSqlNotForReplicationOption node, TContext ctx)
            {
                this.owner.EnterNodeNotForReplicationOption(node, ctx);
            }

		    protected override void ExitNode(TSqlNotForReplicationOption node, TContext ctx)
            {
                this.owner.ExitNodeNotForReplicationOption(node, ctx);
            }
		}

        /// <summary>
        /// Forwards ON filegroup default nodes to the owner's OnFileGroupDefault handlers.
        /// </summary>
        private class OnFileGroupDefaultDelegate : AstDelegate<TSqlOnFileGroupDefault, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public OnFileGroupDefaultDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// No handling specific to the default filegroup happens here; the owner method decides
		    /// what the node means for its ctx.
		    /// </summary>
		    protected override void Visit(TSqlOnFileGroupDefault node, TContext ctx)
            {
                this.owner.VisitOnFileGroupDefault(node, ctx);
            }
		    protected override void BeforeChildren(TSqlOnFileGroupDefault node, TContext ctx)
            {
                this.owner.BeforeChildrenOnFileGroupDefault(node, ctx);
            }
		    protected override void AfterChildren(TSqlOnFileGroupDefault node, TContext ctx)
            {
                this.owner.AfterChildrenOnFileGroupDefault(node, ctx);
            }
		    protected override void EnterNode(TSqlOnFileGroupDefault node, TContext ctx)
            {
                this.owner.EnterNodeOnFileGroupDefault(node, ctx);
            }

		    protected override void ExitNode(TSqlOnFileGroupDefault node, TContext ctx)
            {
                this.owner.ExitNodeOnFileGroupDefault(node, ctx);
            }
		}

        /// <summary>
        /// Forwards ONLINE index-option nodes to the owner's OnlineIndexOption handlers.
        /// </summary>
        private class OnlineIndexOptionDelegate : AstDelegate<TSqlOnlineIndexOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public OnlineIndexOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// The owner method runs with the caller's ctx; because the delegate never creates or
		    /// resets a context, state from earlier nodes is still present when this call runs.
		    /// </summary>
		    protected override void Visit(TSqlOnlineIndexOption node, TContext ctx)
            {
                this.owner.VisitOnlineIndexOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlOnlineIndexOption node, TContext ctx)
            {
                this.owner.BeforeChildrenOnlineIndexOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlOnlineIndexOption node, TContext ctx)
            {
                this.owner.AfterChildrenOnlineIndexOption(node, ctx);
            }
		    protected override void EnterNode(TSqlOnlineIndexOption node, TContext ctx)
            {
                this.owner.EnterNodeOnlineIndexOption(node, ctx);
            }

		    protected override void ExitNode(TSqlOnlineIndexOption node, TContext ctx)
            {
                this.owner.ExitNodeOnlineIndexOption(node, ctx);
            }
		}

        /// <summary>
        /// Forwards ON PARTITIONS nodes. This node type, the partition-scheme node and the
        /// individual partition items each have their own delegate, so the owner sees the container
        /// and its items through separate handler sets.
        /// </summary>
        private class OnPartitionsDelegate : AstDelegate<TSqlOnPartitions, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public OnPartitionsDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Only the container node is reported here; each partition item reaches the owner
		    /// through PartitionsItemDelegate, if and when the traversal visits it.
		    /// </summary>
		    protected override void Visit(TSqlOnPartitions node, TContext ctx)
            {
                this.owner.VisitOnPartitions(node, ctx);
            }
		    protected override void BeforeChildren(TSqlOnPartitions node, TContext ctx)
            {
                this.owner.BeforeChildrenOnPartitions(node, ctx);
            }
		    protected override void AfterChildren(TSqlOnPartitions node, TContext ctx)
            {
                this.owner.AfterChildrenOnPartitions(node, ctx);
            }
		    protected override void EnterNode(TSqlOnPartitions node, TContext ctx)
            {
                this.owner.EnterNodeOnPartitions(node, ctx);
            }

		    protected override void ExitNode(TSqlOnPartitions node, TContext ctx)
            {
                this.owner.ExitNodeOnPartitions(node, ctx);
            }
		}

        /// <summary>
        /// Forwards ON partition-scheme nodes to the owner's OnPartitionSchema handlers.
        /// </summary>
        private class OnPartitionSchemaDelegate : AstDelegate<TSqlOnPartitionSchema, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public OnPartitionSchemaDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Straight pass-through; the scheme node is not split into its parts here.
		    /// </summary>
		    protected override void Visit(TSqlOnPartitionSchema node, TContext ctx)
            {
                this.owner.VisitOnPartitionSchema(node, ctx);
            }
		    protected override void BeforeChildren(TSqlOnPartitionSchema node, TContext ctx)
            {
                this.owner.BeforeChildrenOnPartitionSchema(node, ctx);
            }
		    protected override void AfterChildren(TSqlOnPartitionSchema node, TContext ctx)
            {
                this.owner.AfterChildrenOnPartitionSchema(node, ctx);
            }
		    protected override void EnterNode(TSqlOnPartitionSchema node, TContext ctx)
            {
                this.owner.EnterNodeOnPartitionSchema(node, ctx);
            }

		    protected override void ExitNode(TSqlOnPartitionSchema node, TContext ctx)
            {
                this.owner.ExitNodeOnPartitionSchema(node, ctx);
            }
		}

        /// <summary>
        /// Forwards individual partition-item nodes, the entries handled apart from the
        /// OnPartitions container above.
        /// </summary>
        private class PartitionsItemDelegate : AstDelegate<TSqlPartitionsItem, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public PartitionsItemDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Each item gets its own call, so an owner that collects items into ctx receives them
		    /// one at a time, in whatever order the traversal produces.
		    /// </summary>
		    protected override void Visit(TSqlPartitionsItem node, TContext ctx)
            {
                this.owner.VisitPartitionsItem(node, ctx);
            }
		    protected override void BeforeChildren(TSqlPartitionsItem node, TContext ctx)
            {
                this.owner.BeforeChildrenPartitionsItem(node, ctx);
            }
		    protected override void AfterChildren(TSqlPartitionsItem node, TContext ctx)
            {
                this.owner.AfterChildrenPartitionsItem(node, ctx);
            }
		    protected override void EnterNode(TSqlPartitionsItem node, TContext ctx)
            {
                this.owner.EnterNodePartitionsItem(node, ctx);
            }

		    protected override void ExitNode(TSqlPartitionsItem node, TContext ctx)
            {
                this.owner.ExitNodePartitionsItem(node, ctx);
            }
		}

        /// <summary>
        /// Forwards PERSISTED column-option nodes to the owner's PersistedColumnOption handlers.
        /// </summary>
        private class PersistedColumnOptionDelegate : AstDelegate<TSqlPersistedColumnOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public PersistedColumnOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// No cast or conversion is applied, unlike the unique-column-constraint delegate
		    /// below; the owner handler receives the T-SQL node type directly.
		    /// </summary>
		    protected override void Visit(TSqlPersistedColumnOption node, TContext ctx)
            {
                this.owner.VisitPersistedColumnOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlPersistedColumnOption node, TContext ctx)
            {
                this.owner.BeforeChildrenPersistedColumnOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlPersistedColumnOption node, TContext ctx)
            {
                this.owner.AfterChildrenPersistedColumnOption(node, ctx);
            }
		    protected override void EnterNode(TSqlPersistedColumnOption node, TContext ctx)
            {
                this.owner.EnterNodePersistedColumnOption(node, ctx);
            }

		    protected override void ExitNode(TSqlPersistedColumnOption node, TContext ctx)
            {
                this.owner.ExitNodePersistedColumnOption(node, ctx);
            }
		}

        /// <summary>
        /// The one delegate in this group that converts its node before forwarding: every hook
        /// casts the TSqlUniqueColumnConstraint to SqlUniqueColumnConstraint, so the owner's
        /// handlers declared for that type are the ones that run.
        /// </summary>
        private class UniqueColumnConstraintDelegate : AstDelegate<TSqlUniqueColumnConstraint, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public UniqueColumnConstraintDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// The explicit cast decides which owner overload the call binds to, so a T-SQL unique
		    /// column constraint goes through the handler declared for SqlUniqueColumnConstraint.
		    /// If the conversion failed at run time, the cast would throw InvalidCastException
		    /// before the owner is called.
		    /// </summary>
		    protected override void Visit(TSqlUniqueColumnConstraint node, TContext ctx)
            {
                this.owner.VisitUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);
            }
		    /// <summary>
		    /// The same cast is repeated in all five hooks so that every lifecycle event for this
		    /// node reaches the SqlUniqueColumnConstraint handlers. Dropping it from one hook would
		    /// change which owner method that call resolves to, or stop it compiling if only that
		    /// overload exists.
		    /// </summary>
		    protected override void BeforeChildren(TSqlUniqueColumnConstraint node, TContext ctx)
            {
                this.owner.BeforeChildrenUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);
            }
		    protected override void AfterChildren(TSqlUniqueColumnConstraint node, TContext ctx)
            {
                this.owner.AfterChildrenUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);
            }
		    protected override void EnterNode(TSqlUniqueColumnConstraint node, TContext ctx)
            {
                this.owner.EnterNodeUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);
            }

		    protected override void ExitNode(TSqlUniqueColumnConstraint node, TContext ctx)
            {
                this.owner.ExitNodeUniqueColumnConstraint((SqlUniqueColumnConstraint)node, ctx);
            }
		}

        /// <summary>
        /// Forwards unique index column-constraint nodes without the cast used in the previous
        /// delegate, so these reach owner methods typed for TSqlUniqueIndexColumnConstraint itself.
        /// </summary>
        private class UniqueIndexColumnConstraintDelegate : AstDelegate<TSqlUniqueIndexColumnConstraint, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public UniqueIndexColumnConstraintDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Direct typed forwarding; the constraint node is handed over unchanged for the owner
		    /// to interpret.
		    /// </summary>
		    protected override void Visit(TSqlUniqueIndexColumnConstraint node, TContext ctx)
            {
                this.owner.VisitUniqueIndexColumnConstraint(node, ctx);
            }
		    protected override void BeforeChildren(TSqlUniqueIndexColumnConstraint node, TContext ctx)
            {
                this.owner.BeforeChildrenUniqueIndexColumnConstraint(node, ctx);
            }
		    protected override void AfterChildren(TSqlUniqueIndexColumnConstraint node, TContext ctx)
            {
                this.owner.AfterChildrenUniqueIndexColumnConstraint(node, ctx);
            }
		    protected override void EnterNode(TSqlUniqueIndexColumnConstraint node, TContext ctx)
            {
                this.owner.EnterNodeUniqueIndexColumnConstraint(node, ctx);
            }

		    protected override void ExitNode(TSqlUniqueIndexColumnConstraint node, TContext ctx)
            {
                this.owner.ExitNodeUniqueIndexColumnConstraint(node, ctx);
            }
		}

        /// <summary>
        /// Handles TSqlWithFillFactor, a node type separate from TSqlIndexOptionFillfactor above.
        /// Each has its own delegate and handlers, so logic for one form does not automatically
        /// apply to the other.
        /// </summary>
        private class WithFillFactorDelegate : AstDelegate<TSqlWithFillFactor, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public WithFillFactorDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Forwards to VisitWithFillFactor; an owner that wants both fill-factor forms treated
		    /// alike has to do so in both handler sets.
		    /// </summary>
		    protected override void Visit(TSqlWithFillFactor node, TContext ctx)
            {
                this.owner.VisitWithFillFactor(node, ctx);
            }
		    protected override void BeforeChildren(TSqlWithFillFactor node, TContext ctx)
            {
                this.owner.BeforeChildrenWithFillFactor(node, ctx);
            }
		    protected override void AfterChildren(TSqlWithFillFactor node, TContext ctx)
            {
                this.owner.AfterChildrenWithFillFactor(node, ctx);
            }
		    protected override void EnterNode(TSqlWithFillFactor node, TContext ctx)
            {
                this.owner.EnterNodeWithFillFactor(node, ctx);
            }

		    protected override void ExitNode(TSqlWithFillFactor node, TContext ctx)
            {
                this.owner.ExitNodeWithFillFactor(node, ctx);
            }
		}

        /// <summary>
        /// Forwards WITH index-option nodes, which the owner sees separately from the individual
        /// option nodes routed by the delegates above.
        /// </summary>
        private class WithIndexOptionDelegate : AstDelegate<TSqlWithIndexOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public WithIndexOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Only the WITH node itself is reported here; the options inside it are forwarded by
		    /// their own delegates, if the traversal visits them.
		    /// </summary>
		    protected override void Visit(TSqlWithIndexOption node, TContext ctx)
            {
                this.owner.VisitWithIndexOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlWithIndexOption node, TContext ctx)
            {
                this.owner.BeforeChildrenWithIndexOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlWithIndexOption node, TContext ctx)
            {
                this.owner.AfterChildrenWithIndexOption(node, ctx);
            }
		    protected override void EnterNode(TSqlWithIndexOption node, TContext ctx)
            {
                this.owner.EnterNodeWithIndexOption(node, ctx);
            }

		    protected override void ExitNode(TSqlWithIndexOption node, TContext ctx)
            {
                this.owner.ExitNodeWithIndexOption(node, ctx);
            }
		}

        /// <summary>
        /// Handles TSqlXMLCompression, distinct from the TSqlIndexOptionXMLCompression delegate
        /// earlier; calls here go to the XMLCompression handlers, not the IndexOptionXMLCompression
        /// ones.
        /// </summary>
        private class XMLCompressionDelegate : AstDelegate<TSqlXMLCompression, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public XMLCompressionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Straight pass-through of the node and shared context to VisitXMLCompression.
		    /// </summary>
		    protected override void Visit(TSqlXMLCompression node, TContext ctx)
            {
                this.owner.VisitXMLCompression(node, ctx);
            }
		    protected override void BeforeChildren(TSqlXMLCompression node, TContext ctx)
            {
                this.owner.BeforeChildrenXMLCompression(node, ctx);
            }
		    protected override void AfterChildren(TSqlXMLCompression node, TContext ctx)
            {
                this.owner.AfterChildrenXMLCompression(node, ctx);
            }
		    protected override void EnterNode(TSqlXMLCompression node, TContext ctx)
            {
                this.owner.EnterNodeXMLCompression(node, ctx);
            }

		    protected override void ExitNode(TSqlXMLCompression node, TContext ctx)
            {
                this.owner.ExitNodeXMLCompression(node, ctx);
            }
		}

        /// <summary>
        /// Forwards column-set definition nodes to the owner's ColumnSetDefinition handlers.
        /// </summary>
        private class ColumnSetDefinitionDelegate : AstDelegate<TSqlColumnSetDefinition, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public ColumnSetDefinitionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// The definition node is not examined here; its name and type are left for the owner
		    /// method to read.
		    /// </summary>
		    protected override void Visit(TSqlColumnSetDefinition node, TContext ctx)
            {
                this.owner.VisitColumnSetDefinition(node, ctx);
            }
		    protected override void BeforeChildren(TSqlColumnSetDefinition node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnSetDefinition(node, ctx);
            }
		    protected override void AfterChildren(TSqlColumnSetDefinition node, TContext ctx)
            {
                this.owner.AfterChildrenColumnSetDefinition(node, ctx);
            }
		    protected override void EnterNode(TSqlColumnSetDefinition node, TContext ctx)
            {
                this.owner.EnterNodeColumnSetDefinition(node, ctx);
            }

		    protected override void ExitNode(TSqlColumnSetDefinition node, TContext ctx)
            {
                this.owner.ExitNodeColumnSetDefinition(node, ctx);
            }
		}

        /// <summary>
        /// Forwards FILESTREAM ON option nodes to the owner's FileStreamOnOption handlers.
        /// </summary>
        private class FileStreamOnOptionDelegate : AstDelegate<TSqlFileStreamOnOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public FileStreamOnOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// A single direct call, with no condition on the node's contents, so every such node
		    /// reaches the owner the same way.
		    /// </summary>
		    protected override void Visit(TSqlFileStreamOnOption node, TContext ctx)
            {
                this.owner.VisitFileStreamOnOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlFileStreamOnOption node, TContext ctx)
            {
                this.owner.BeforeChildrenFileStreamOnOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlFileStreamOnOption node, TContext ctx)
            {
                this.owner.AfterChildrenFileStreamOnOption(node, ctx);
            }
		    protected override void EnterNode(TSqlFileStreamOnOption node, TContext ctx)
            {
                this.owner.EnterNodeFileStreamOnOption(node, ctx);
            }

		    protected override void ExitNode(TSqlFileStreamOnOption node, TContext ctx)
            {
                this.owner.ExitNodeFileStreamOnOption(node, ctx);
            }
		}

        /// <summary>
        /// Forwards TEXTIMAGE ON nodes to the owner's TextImageOn handlers.
        /// </summary>
        private class TextImageOnDelegate : AstDelegate<TSqlTextImageOn, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public TextImageOnDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Passes the node and ctx through; whatever storage target the node names is
		    /// interpreted only in VisitTextImageOn.
		    /// </summary>
		    protected override void Visit(TSqlTextImageOn node, TContext ctx)
            {
                this.owner.VisitTextImageOn(node, ctx);
            }
		    protected override void BeforeChildren(TSqlTextImageOn node, TContext ctx)
            {
                this.owner.BeforeChildrenTextImageOn(node, ctx);
            }
		    protected override void AfterChildren(TSqlTextImageOn node, TContext ctx)
            {
                this.owner.AfterChildrenTextImageOn(node, ctx);
            }
		    protected override void EnterNode(TSqlTextImageOn node, TContext ctx)
            {
                this.owner.EnterNodeTextImageOn(node, ctx);
            }

		    protected override void ExitNode(TSqlTextImageOn node, TContext ctx)
            {
                this.owner.ExitNodeTextImageOn(node, ctx);
            }
		}

        /// <summary>
        /// Forwards WITH table-option nodes, the table-level counterpart of the WITH index-option
        /// delegate above, to the owner's WithTableOption handlers.
        /// </summary>
        private class WithTableOptionDelegate : AstDelegate<TSqlWithTableOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

		    public WithTableOptionDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

		    /// <summary>
		    /// Only the WITH clause node is reported here; individual table options reach the owner
		    /// through their own delegates when visited.
		    /// </summary>
		    protected override void Visit(TSqlWithTableOption node, TContext ctx)
            {
                this.owner.VisitWithTableOption(node, ctx);
            }
		    protected override void BeforeChildren(TSqlWithTableOption node, TContext ctx)
            {
                this.owner.BeforeChildrenWithTableOption(node, ctx);
            }
		    protected override void AfterChildren(TSqlWithTableOption node, TContext ctx)
            {
                this.owner.AfterChildrenWithTableOption(node, ctx);
            }
		    protected override void EnterNode(TSqlWithTableOption node, TContext ctx)
            {
                this.owner.EnterNodeWithTableOption(node, ctx);
            }

		    protected override void ExitNode(TSqlWithTableOption node, TContext ctx)
            {
                this.owner.ExitNodeWithTableOption(node, ctx);
            }
		}

        private partial class TableIndexDelegate : AstDelegate<TSqlTableIndex, TContext>
        {
            /// <summary>
            /// Reference to the provider for table-index nodes, stored the same way as in the other
            /// delegates: readonly, set once in the constructor, and not checked for null.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

		    /// <summary>
		    /// Hands the request to the AstDelegate base and keeps the owner, the same two-step
		    /// set-up every delegate here uses, so creating one requires both the provider instance
		    /// and a VisitorRequest.
		    /// </summary>
		    public TableIndexDelegate(TSqlDelegateProvider<TContext> owner,VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
		}
	}
}
