/*
 * Connects each Ora partitioning, storage and compression node type to its own hooks on the owning
 * OraDelegateProvider. Each nested delegate derives from AstDelegate for one node type and passes
 * its VisitorRequest to that base. Each delegate calls methods on the provider that created it.
 * Each overridden hook makes a single call to the provider method named after the hook and the
 * node type, and passes the node and the context through unchanged. AstDelegate decides when each
 * hook fires. These classes add no state, checks or ordering of their own, so a provider subclass
 * changes traversal behavior only by overriding the provider's per-node methods.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast;



/// <summary>
/// Exposes all the delegates needed to visit all the nodes of the tree
/// </summary>
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	
	private partial class NullOrLiteralDelegate : AstDelegate<OraNullOrLiteral, TContext>
		{
			/// <summary>
			/// The exit hook hands the OraNullOrLiteral node to the provider's
			/// ExitNodeNullOrLiteral. The node arrives already typed, so no cast is needed, and ctx
			/// is passed along exactly as received.
			/// </summary>
			protected override void ExitNode(OraNullOrLiteral node, TContext ctx)
			{
				owner.ExitNodeNullOrLiteral(node, ctx);
			}
		}

	/// <summary>
	/// Binds OraOverFlow nodes to the provider's five OverFlow hooks. The class is private, so only
	/// code inside OraDelegateProvider can construct one.
	/// </summary>
	private class OverFlowDelegate : AstDelegate<OraOverFlow, TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and readonly afterwards, so every hook on this
			/// delegate reaches the same provider instance for the delegate's whole lifetime.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes straight to the AstDelegate base. The owner is not checked, so a
			/// null owner surfaces only as a NullReferenceException when the first hook is invoked,
			/// not at construction.
			/// </summary>
			public OverFlowDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Hooks return void, so any result the provider derives from the node has to be stored
			/// in ctx or in the provider itself. If TContext is a value type, the provider gets a
			/// copy, and changes it makes do not flow back through this call.
			/// </summary>
			protected override void Visit(OraOverFlow node, TContext ctx)
			{
				owner.VisitOverFlow(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren reach separate provider methods. Nothing in this
			/// delegate pairs them, so anything opened in BeforeChildrenOverFlow must be closed by
			/// the provider's own AfterChildrenOverFlow.
			/// </summary>
			protected override void BeforeChildren(OraOverFlow node, TContext ctx)
			{
				owner.BeforeChildrenOverFlow(node, ctx);
			}

			protected override void AfterChildren(OraOverFlow node, TContext ctx)
			{
				owner.AfterChildrenOverFlow(node, ctx);
			}

			protected override void EnterNode(OraOverFlow node, TContext ctx)
			{
				owner.EnterNodeOverFlow(node, ctx);
			}

			protected override void ExitNode(OraOverFlow node, TContext ctx)
			{
				owner.ExitNodeOverFlow(node, ctx);
			}
		}

	/// <summary>
	/// Uses the same forwarding shape for OraOverFlowStoreIn nodes. The provider methods carry the
	/// OverFlowStoreIn suffix, so renaming the node type means renaming all five matching provider
	/// methods too.
	/// </summary>
	private class OverFlowStoreInDelegate : AstDelegate<OraOverFlowStoreIn, TContext>
		{
			/// <summary>
			/// This holds the provider reference the five overrides below call into. Like the other
			/// delegates, this class keeps no other fields, so all per-node state lives in the
			/// provider or in ctx.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;
			public OverFlowStoreInDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// No try/catch wraps the call, so an exception thrown by VisitOverFlowStoreIn
			/// propagates straight out to the AstDelegate code that invoked this hook.
			/// </summary>
			protected override void Visit(OraOverFlowStoreIn node, TContext ctx)
			{
				owner.VisitOverFlowStoreIn(node, ctx);
			}

			protected override void BeforeChildren(OraOverFlowStoreIn node, TContext ctx)
			{
				owner.BeforeChildrenOverFlowStoreIn(node, ctx);
			}

			protected override void AfterChildren(OraOverFlowStoreIn node, TContext ctx)
			{
				owner.AfterChildrenOverFlowStoreIn(node, ctx);
			}

			protected override void EnterNode(OraOverFlowStoreIn node, TContext ctx)
			{
				owner.EnterNodeOverFlowStoreIn(node, ctx);
			}

			protected override void ExitNode(OraOverFlowStoreIn node, TContext ctx)
			{
				owner.ExitNodeOverFlowStoreIn(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraPartitionByInterval nodes. Each override makes exactly one provider call and
	/// adds no work before or after it.
	/// </summary>
	private class PartitionByIntervalDelegate : AstDelegate<OraPartitionByInterval, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// The VisitorRequest is handed to the base unchanged and is not stored here. Whatever
			/// the request controls is therefore handled by AstDelegate, not by this class.
			/// </summary>
			public PartitionByIntervalDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraPartitionByInterval node, TContext ctx)
			{
				owner.VisitPartitionByInterval(node, ctx);
			}

			/// <summary>
			/// The provider's BeforeChildrenPartitionByInterval receives the same node instance
			/// that later reaches AfterChildrenPartitionByInterval, so the provider can use the
			/// node itself as a key to match the two calls.
			/// </summary>
			protected override void BeforeChildren(OraPartitionByInterval node, TContext ctx)
			{
				owner.BeforeChildrenPartitionByInterval(node, ctx);
			}

			protected override void AfterChildren(OraPartitionByInterval node, TContext ctx)
			{
				owner.AfterChildrenPartitionByInterval(node, ctx);
			}

			protected override void EnterNode(OraPartitionByInterval node, TContext ctx)
			{
				owner.EnterNodePartitionByInterval(node, ctx);
			}

			protected override void ExitNode(OraPartitionByInterval node, TContext ctx)
			{
				owner.ExitNodePartitionByInterval(node, ctx);
			}
		}

	/// <summary>
	/// Handles OraPartitionByRange nodes. Each of the five overrides reaches the provider method
	/// that has the same hook name followed by the PartitionByRange suffix.
	/// </summary>
	private class PartitionByRangeDelegate : AstDelegate<OraPartitionByRange, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public PartitionByRangeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraPartitionByRange node, TContext ctx)
			{
				owner.VisitPartitionByRange(node, ctx);
			}

			protected override void BeforeChildren(OraPartitionByRange node, TContext ctx)
			{
				owner.BeforeChildrenPartitionByRange(node, ctx);
			}

			protected override void AfterChildren(OraPartitionByRange node, TContext ctx)
			{
				owner.AfterChildrenPartitionByRange(node, ctx);
			}

			/// <summary>
			/// EnterNode and Visit are distinct hooks that lead to EnterNodePartitionByRange and
			/// VisitPartitionByRange respectively. Moving logic between them changes when it runs,
			/// because AstDelegate calls them at different points.
			/// </summary>
			protected override void EnterNode(OraPartitionByRange node, TContext ctx)
			{
				owner.EnterNodePartitionByRange(node, ctx);
			}

			protected override void ExitNode(OraPartitionByRange node, TContext ctx)
			{
				owner.ExitNodePartitionByRange(node, ctx);
			}
		}

	/// <summary>
	/// This delegate serves only OraRangePartitionDesc. OraRangePartitions,
	/// OraRangePartitionsItemFromSequence and OraRangeValuesClause have their own delegates further
	/// down, because each override signature is bound to a single node class.
	/// </summary>
	private class RangePartitionDescDelegate : AstDelegate<OraRangePartitionDesc, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public RangePartitionDescDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRangePartitionDesc node, TContext ctx)
			{
				owner.VisitRangePartitionDesc(node, ctx);
			}

			protected override void BeforeChildren(OraRangePartitionDesc node, TContext ctx)
			{
				owner.BeforeChildrenRangePartitionDesc(node, ctx);
			}

			protected override void AfterChildren(OraRangePartitionDesc node, TContext ctx)
			{
				owner.AfterChildrenRangePartitionDesc(node, ctx);
			}

			protected override void EnterNode(OraRangePartitionDesc node, TContext ctx)
			{
				owner.EnterNodeRangePartitionDesc(node, ctx);
			}

			protected override void ExitNode(OraRangePartitionDesc node, TContext ctx)
			{
				owner.ExitNodeRangePartitionDesc(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraPartitionDescOptions nodes to the five PartitionDescOptions methods on the
	/// provider.
	/// </summary>
	private class PartitionDescOptionsDelegate : AstDelegate<OraPartitionDescOptions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public PartitionDescOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The ctx reference is shared: the same object flows through every delegate during a
			/// walk, so state one provider hook writes to it is visible to hooks for later nodes.
			/// </summary>
			protected override void Visit(OraPartitionDescOptions node, TContext ctx)
			{
				owner.VisitPartitionDescOptions(node, ctx);
			}

			protected override void BeforeChildren(OraPartitionDescOptions node, TContext ctx)
			{
				owner.BeforeChildrenPartitionDescOptions(node, ctx);
			}

			protected override void AfterChildren(OraPartitionDescOptions node, TContext ctx)
			{
				owner.AfterChildrenPartitionDescOptions(node, ctx);
			}

			protected override void EnterNode(OraPartitionDescOptions node, TContext ctx)
			{
				owner.EnterNodePartitionDescOptions(node, ctx);
			}

			protected override void ExitNode(OraPartitionDescOptions node, TContext ctx)
			{
				owner.ExitNodePartitionDescOptions(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraReadOnlyClause nodes. Nothing is filtered, so every such node handed to this
	/// delegate reaches the provider's ReadOnlyClause hooks.
	/// </summary>
	private class ReadOnlyClauseDelegate : AstDelegate<OraReadOnlyClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public ReadOnlyClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraReadOnlyClause node, TContext ctx)
			{
				owner.VisitReadOnlyClause(node, ctx);
			}

			protected override void BeforeChildren(OraReadOnlyClause node, TContext ctx)
			{
				owner.BeforeChildrenReadOnlyClause(node, ctx);
			}

			protected override void AfterChildren(OraReadOnlyClause node, TContext ctx)
			{
				owner.AfterChildrenReadOnlyClause(node, ctx);
			}

			protected override void EnterNode(OraReadOnlyClause node, TContext ctx)
			{
				owner.EnterNodeReadOnlyClause(node, ctx);
			}

			protected override void ExitNode(OraReadOnlyClause node, TContext ctx)
			{
				owner.ExitNodeReadOnlyClause(node, ctx);
			}
		}

	/// <summary>
	/// This is the first of three reference-partitioning delegates. This one takes the
	/// OraReferencePartitioning node itself, and each of the three calls only the provider methods
	/// carrying its own suffix.
	/// </summary>
	private class ReferencePartitioningDelegate : AstDelegate<OraReferencePartitioning, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public ReferencePartitioningDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraReferencePartitioning node, TContext ctx)
			{
				owner.VisitReferencePartitioning(node, ctx);
			}

			protected override void BeforeChildren(OraReferencePartitioning node, TContext ctx)
			{
				owner.BeforeChildrenReferencePartitioning(node, ctx);
			}

			protected override void AfterChildren(OraReferencePartitioning node, TContext ctx)
			{
				owner.AfterChildrenReferencePartitioning(node, ctx);
			}

			protected override void EnterNode(OraReferencePartitioning node, TContext ctx)
			{
				owner.EnterNodeReferencePartitioning(node, ctx);
			}

			protected override void ExitNode(OraReferencePartitioning node, TContext ctx)
			{
				owner.ExitNodeReferencePartitioning(node, ctx);
			}
		}

	/// <summary>
	/// Takes OraReferencePartitioningDesc nodes. Its hooks are separate from those for
	/// OraReferencePartitioning, so the provider receives a separate hook call for each node type.
	/// </summary>
	private class ReferencePartitioningDescDelegate : AstDelegate<OraReferencePartitioningDesc, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public ReferencePartitioningDescDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraReferencePartitioningDesc node, TContext ctx)
			{
				owner.VisitReferencePartitioningDesc(node, ctx);
			}

			protected override void BeforeChildren(OraReferencePartitioningDesc node, TContext ctx)
			{
				owner.BeforeChildrenReferencePartitioningDesc(node, ctx);
			}

			protected override void AfterChildren(OraReferencePartitioningDesc node, TContext ctx)
			{
				owner.AfterChildrenReferencePartitioningDesc(node, ctx);
			}

			protected override void EnterNode(OraReferencePartitioningDesc node, TContext ctx)
			{
				owner.EnterNodeReferencePartitioningDesc(node, ctx);
			}

			protected override void ExitNode(OraReferencePartitioningDesc node, TContext ctx)
			{
				owner.ExitNodeReferencePartitioningDesc(node, ctx);
			}
		}

	/// <summary>
	/// Takes OraReferencePartitioningDescSequence nodes and forwards them to the
	/// ReferencePartitioningDescSequence hooks.
	/// </summary>
	private class ReferencePartitioningDescSequenceDelegate : AstDelegate<OraReferencePartitioningDescSequence, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public ReferencePartitioningDescSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraReferencePartitioningDescSequence node, TContext ctx)
			{
				owner.VisitReferencePartitioningDescSequence(node, ctx);
			}

			protected override void BeforeChildren(OraReferencePartitioningDescSequence node, TContext ctx)
			{
				owner.BeforeChildrenReferencePartitioningDescSequence(node, ctx);
			}

			protected override void AfterChildren(OraReferencePartitioningDescSequence node, TContext ctx)
			{
				owner.AfterChildrenReferencePartitioningDescSequence(node, ctx);
			}

			protected override void EnterNode(OraReferencePartitioningDescSequence node, TContext ctx)
			{
				owner.EnterNodeReferencePartitioningDescSequence(node, ctx);
			}

			protected override void ExitNode(OraReferencePartitioningDescSequence node, TContext ctx)
			{
				owner.ExitNodeReferencePartitioningDescSequence(node, ctx);
			}
		}

	/// <summary>
	/// This serves OraStoreIn, which is a separate node type from OraOverFlowStoreIn and is routed
	/// to different provider methods. Code that must handle both has to override both sets of
	/// hooks.
	/// </summary>
	private class StoreInDelegate : AstDelegate<OraStoreIn, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public StoreInDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraStoreIn node, TContext ctx)
			{
				owner.VisitStoreIn(node, ctx);
			}

			protected override void BeforeChildren(OraStoreIn node, TContext ctx)
			{
				owner.BeforeChildrenStoreIn(node, ctx);
			}

			protected override void AfterChildren(OraStoreIn node, TContext ctx)
			{
				owner.AfterChildrenStoreIn(node, ctx);
			}

			protected override void EnterNode(OraStoreIn node, TContext ctx)
			{
				owner.EnterNodeStoreIn(node, ctx);
			}

			/// <summary>
			/// The exit hook is the last one this delegate forwards for a node. Any finishing work
			/// the provider does for OraStoreIn belongs in ExitNodeStoreIn.
			/// </summary>
			protected override void ExitNode(OraStoreIn node, TContext ctx)
			{
				owner.ExitNodeStoreIn(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraSystemPartitioning nodes to the SystemPartitioning hooks of the owning provider.
	/// </summary>
	private class SystemPartitioningDelegate : AstDelegate<OraSystemPartitioning, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public SystemPartitioningDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraSystemPartitioning node, TContext ctx)
			{
				owner.VisitSystemPartitioning(node, ctx);
			}

			protected override void BeforeChildren(OraSystemPartitioning node, TContext ctx)
			{
				owner.BeforeChildrenSystemPartitioning(node, ctx);
			}

			protected override void AfterChildren(OraSystemPartitioning node, TContext ctx)
			{
				owner.AfterChildrenSystemPartitioning(node, ctx);
			}

			protected override void EnterNode(OraSystemPartitioning node, TContext ctx)
			{
				owner.EnterNodeSystemPartitioning(node, ctx);
			}

			protected override void ExitNode(OraSystemPartitioning node, TContext ctx)
			{
				owner.ExitNodeSystemPartitioning(node, ctx);
			}
		}

	/// <summary>
	/// Handles OraTableOrIndexCompression. The similarly named OraTableOrPrefixCompression has its
	/// own delegate and its own set of provider methods.
	/// </summary>
	private class TableOrIndexCompressionDelegate : AstDelegate<OraTableOrIndexCompression, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public TableOrIndexCompressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraTableOrIndexCompression node, TContext ctx)
			{
				owner.VisitTableOrIndexCompression(node, ctx);
			}

			protected override void BeforeChildren(OraTableOrIndexCompression node, TContext ctx)
			{
				owner.BeforeChildrenTableOrIndexCompression(node, ctx);
			}

			protected override void AfterChildren(OraTableOrIndexCompression node, TContext ctx)
			{
				owner.AfterChildrenTableOrIndexCompression(node, ctx);
			}

			protected override void EnterNode(OraTableOrIndexCompression node, TContext ctx)
			{
				owner.EnterNodeTableOrIndexCompression(node, ctx);
			}

			protected override void ExitNode(OraTableOrIndexCompression node, TContext ctx)
			{
				owner.ExitNodeTableOrIndexCompression(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraTableOrPrefixCompression nodes. The hooks are kept apart from the
	/// TableOrIndexCompression ones, so each compression form can be treated differently by the
	/// provider.
	/// </summary>
	private class TableOrPrefixCompressionDelegate : AstDelegate<OraTableOrPrefixCompression, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public TableOrPrefixCompressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraTableOrPrefixCompression node, TContext ctx)
			{
				owner.VisitTableOrPrefixCompression(node, ctx);
			}

			protected override void BeforeChildren(OraTableOrPrefixCompression node, TContext ctx)
			{
				owner.BeforeChildrenTableOrPrefixCompression(node, ctx);
			}

			protected override void AfterChildren(OraTableOrPrefixCompression node, TContext ctx)
			{
				owner.AfterChildrenTableOrPrefixCompression(node, ctx);
			}

			protected override void EnterNode(OraTableOrPrefixCompression node, TContext ctx)
			{
				owner.EnterNodeTableOrPrefixCompression(node, ctx);
			}

			protected override void ExitNode(OraTableOrPrefixCompression node, TContext ctx)
			{
				owner.ExitNodeTableOrPrefixCompression(node, ctx);
			}
		}

	/// <summary>
	/// Handles the base OraTablePartitionDescription node. The LobStorage, NestedTable and
	/// VarrayColProperties forms each get their own delegate further down.
	/// </summary>
	private class TablePartitionDescriptionDelegate : AstDelegate<OraTablePartitionDescription, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public TablePartitionDescriptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraTablePartitionDescription node, TContext ctx)
			{
				owner.VisitTablePartitionDescription(node, ctx);
			}

			protected override void BeforeChildren(OraTablePartitionDescription node, TContext ctx)
			{
				owner.BeforeChildrenTablePartitionDescription(node, ctx);
			}

			protected override void AfterChildren(OraTablePartitionDescription node, TContext ctx)
			{
				owner.AfterChildrenTablePartitionDescription(node, ctx);
			}

			protected override void EnterNode(OraTablePartitionDescription node, TContext ctx)
			{
				owner.EnterNodeTablePartitionDescription(node, ctx);
			}

			protected override void ExitNode(OraTablePartitionDescription node, TContext ctx)
			{
				owner.ExitNodeTablePartitionDescription(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraPartitioningStorageClause nodes to the PartitioningStorageClause hooks.
	/// </summary>
	private class PartitioningStorageClauseDelegate : AstDelegate<OraPartitioningStorageClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public PartitioningStorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraPartitioningStorageClause node, TContext ctx)
			{
				owner.VisitPartitioningStorageClause(node, ctx);
			}

			protected override void BeforeChildren(OraPartitioningStorageClause node, TContext ctx)
			{
				owner.BeforeChildrenPartitioningStorageClause(node, ctx);
			}

			protected override void AfterChildren(OraPartitioningStorageClause node, TContext ctx)
			{
				owner.AfterChildrenPartitioningStorageClause(node, ctx);
			}

			protected override void EnterNode(OraPartitioningStorageClause node, TContext ctx)
			{
				owner.EnterNodePartitioningStorageClause(node, ctx);
			}

			protected override void ExitNode(OraPartitioningStorageClause node, TContext ctx)
			{
				owner.ExitNodePartitioningStorageClause(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraPartitioningStorageOverFlow nodes. This is distinct from OraOverFlow and from
	/// OraOverFlowStoreIn, and each of the three reaches its own provider methods.
	/// </summary>
	private class PartitioningStorageOverFlowDelegate : AstDelegate<OraPartitioningStorageOverFlow, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public PartitioningStorageOverFlowDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraPartitioningStorageOverFlow node, TContext ctx)
			{
				owner.VisitPartitioningStorageOverFlow(node, ctx);
			}

			protected override void BeforeChildren(OraPartitioningStorageOverFlow node, TContext ctx)
			{
				owner.BeforeChildrenPartitioningStorageOverFlow(node, ctx);
			}

			protected override void AfterChildren(OraPartitioningStorageOverFlow node, TContext ctx)
			{
				owner.AfterChildrenPartitioningStorageOverFlow(node, ctx);
			}

			protected override void EnterNode(OraPartitioningStorageOverFlow node, TContext ctx)
			{
				owner.EnterNodePartitioningStorageOverFlow(node, ctx);
			}

			protected override void ExitNode(OraPartitioningStorageOverFlow node, TContext ctx)
			{
				owner.ExitNodePartitioningStorageOverFlow(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraLiteralOrMaxValue nodes to the LiteralOrMaxValue hooks. Any decision between the
	/// node's forms is left to the provider.
	/// </summary>
	private class LiteralOrMaxValueDelegate : AstDelegate<OraLiteralOrMaxValue, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public LiteralOrMaxValueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLiteralOrMaxValue node, TContext ctx)
			{
				owner.VisitLiteralOrMaxValue(node, ctx);
			}

			protected override void BeforeChildren(OraLiteralOrMaxValue node, TContext ctx)
			{
				owner.BeforeChildrenLiteralOrMaxValue(node, ctx);
			}

			protected override void AfterChildren(OraLiteralOrMaxValue node, TContext ctx)
			{
				owner.AfterChildrenLiteralOrMaxValue(node, ctx);
			}

			protected override void EnterNode(OraLiteralOrMaxValue node, TContext ctx)
			{
				owner.EnterNodeLiteralOrMaxValue(node, ctx);
			}

			protected override void ExitNode(OraLiteralOrMaxValue node, TContext ctx)
			{
				owner.ExitNodeLiteralOrMaxValue(node, ctx);
			}
		}

	/// <summary>
	/// Handles the OraRangePartitions node, while each OraRangePartitionsItemFromSequence node goes
	/// through the next delegate. The provider therefore sees the container node and the item nodes
	/// as separate hook calls.
	/// </summary>
	private class RangePartitionsDelegate : AstDelegate<OraRangePartitions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public RangePartitionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRangePartitions node, TContext ctx)
			{
				owner.VisitRangePartitions(node, ctx);
			}

			protected override void BeforeChildren(OraRangePartitions node, TContext ctx)
			{
				owner.BeforeChildrenRangePartitions(node, ctx);
			}

			protected override void AfterChildren(OraRangePartitions node, TContext ctx)
			{
				owner.AfterChildrenRangePartitions(node, ctx);
			}

			protected override void EnterNode(OraRangePartitions node, TContext ctx)
			{
				owner.EnterNodeRangePartitions(node, ctx);
			}

			protected override void ExitNode(OraRangePartitions node, TContext ctx)
			{
				owner.ExitNodeRangePartitions(node, ctx);
			}
		}

	/// <summary>
	/// Forwards each OraRangePartitionsItemFromSequence node to the RangePartitionsItemFromSequence
	/// hooks.
	/// </summary>
	private class RangePartitionsItemFromSequenceDelegate : AstDelegate<OraRangePartitionsItemFromSequence, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public RangePartitionsItemFromSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRangePartitionsItemFromSequence node, TContext ctx)
			{
				owner.VisitRangePartitionsItemFromSequence(node, ctx);
			}

			protected override void BeforeChildren(OraRangePartitionsItemFromSequence node, TContext ctx)
			{
				owner.BeforeChildrenRangePartitionsItemFromSequence(node, ctx);
			}

			protected override void AfterChildren(OraRangePartitionsItemFromSequence node, TContext ctx)
			{
				owner.AfterChildrenRangePartitionsItemFromSequence(node, ctx);
			}

			protected override void EnterNode(OraRangePartitionsItemFromSequence node, TContext ctx)
			{
				owner.EnterNodeRangePartitionsItemFromSequence(node, ctx);
			}

			protected override void ExitNode(OraRangePartitionsItemFromSequence node, TContext ctx)
			{
				owner.ExitNodeRangePartitionsItemFromSequence(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraRangeValuesClause nodes. As with every delegate here, the node reaches the
	/// provider unmodified.
	/// </summary>
	private class RangeValuesClauseDelegate : AstDelegate<OraRangeValuesClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public RangeValuesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRangeValuesClause node, TContext ctx)
			{
				owner.VisitRangeValuesClause(node, ctx);
			}

			protected override void BeforeChildren(OraRangeValuesClause node, TContext ctx)
			{
				owner.BeforeChildrenRangeValuesClause(node, ctx);
			}

			protected override void AfterChildren(OraRangeValuesClause node, TContext ctx)
			{
				owner.AfterChildrenRangeValuesClause(node, ctx);
			}

			protected override void EnterNode(OraRangeValuesClause node, TContext ctx)
			{
				owner.EnterNodeRangeValuesClause(node, ctx);
			}

			protected override void ExitNode(OraRangeValuesClause node, TContext ctx)
			{
				owner.ExitNodeRangeValuesClause(node, ctx);
			}
		}

	/// <summary>
	/// Serves the LobStorage form of a table partition description, using hooks separate from the
	/// base OraTablePartitionDescription delegate.
	/// </summary>
	private class TablePartitionDescriptionLobStorageDelegate : AstDelegate<OraTablePartitionDescriptionLobStorage, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public TablePartitionDescriptionLobStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraTablePartitionDescriptionLobStorage node, TContext ctx)
			{
				owner.VisitTablePartitionDescriptionLobStorage(node, ctx);
			}

			protected override void BeforeChildren(OraTablePartitionDescriptionLobStorage node, TContext ctx)
			{
				owner.BeforeChildrenTablePartitionDescriptionLobStorage(node, ctx);
			}

			protected override void AfterChildren(OraTablePartitionDescriptionLobStorage node, TContext ctx)
			{
				owner.AfterChildrenTablePartitionDescriptionLobStorage(node, ctx);
			}

			protected override void EnterNode(OraTablePartitionDescriptionLobStorage node, TContext ctx)
			{
				owner.EnterNodeTablePartitionDescriptionLobStorage(node, ctx);
			}

			protected override void ExitNode(OraTablePartitionDescriptionLobStorage node, TContext ctx)
			{
				owner.ExitNodeTablePartitionDescriptionLobStorage(node, ctx);
			}
		}

	/// <summary>
	/// Serves the NestedTable form of a table partition description and routes it to the
	/// TablePartitionDescriptionNestedTable methods.
	/// </summary>
	private class TablePartitionDescriptionNestedTableDelegate : AstDelegate<OraTablePartitionDescriptionNestedTable, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public TablePartitionDescriptionNestedTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraTablePartitionDescriptionNestedTable node, TContext ctx)
			{
				owner.VisitTablePartitionDescriptionNestedTable(node, ctx);
			}

			protected override void BeforeChildren(OraTablePartitionDescriptionNestedTable node, TContext ctx)
			{
				owner.BeforeChildrenTablePartitionDescriptionNestedTable(node, ctx);
			}

			protected override void AfterChildren(OraTablePartitionDescriptionNestedTable node, TContext ctx)
			{
				owner.AfterChildrenTablePartitionDescriptionNestedTable(node, ctx);
			}

			protected override void EnterNode(OraTablePartitionDescriptionNestedTable node, TContext ctx)
			{
				owner.EnterNodeTablePartitionDescriptionNestedTable(node, ctx);
			}

			protected override void ExitNode(OraTablePartitionDescriptionNestedTable node, TContext ctx)
			{
				owner.ExitNodeTablePartitionDescriptionNestedTable(node, ctx);
			}
		}

	/// <summary>
	/// Serves the VarrayColProperties form of a table partition description. Like its siblings, it
	/// keeps only the provider reference.
	/// </summary>
	private class TablePartitionDescriptionVarrayColPropertiesDelegate : AstDelegate<OraTablePartitionDescriptionVarrayColProperties, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public TablePartitionDescriptionVarrayColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
			{
				owner.VisitTablePartitionDescriptionVarrayColProperties(node, ctx);
			}

			protected override void BeforeChildren(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
			{
				owner.BeforeChildrenTablePartitionDescriptionVarrayColProperties(node, ctx);
			}

			protected override void AfterChildren(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
			{
				owner.AfterChildrenTablePartitionDescriptionVarrayColProperties(node, ctx);
			}

			protected override void EnterNode(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
			{
				owner.EnterNodeTablePartitionDescriptionVarrayColProperties(node, ctx);
			}

			protected override void ExitNode(OraTablePartitionDescriptionVarrayColProperties node, TContext ctx)
			{
				owner.ExitNodeTablePartitionDescriptionVarrayColProperties(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraDirectoryLocation nodes to the DirectoryLocation hooks on the provider.
	/// </summary>
	private class DirectoryLocationDelegate : AstDelegate<OraDirectoryLocation, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public DirectoryLocationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraDirectoryLocation node, TContext ctx)
			{
				owner.VisitDirectoryLocation(node, ctx);
			}

			protected override void BeforeChildren(OraDirectoryLocation node, TContext ctx)
			{
				owner.BeforeChildrenDirectoryLocation(node, ctx);
			}

			protected override void AfterChildren(OraDirectoryLocation node, TContext ctx)
			{
				owner.AfterChildrenDirectoryLocation(node, ctx);
			}

			protected override void EnterNode(OraDirectoryLocation node, TContext ctx)
			{
				owner.EnterNodeDirectoryLocation(node, ctx);
			}

			protected override void ExitNode(OraDirectoryLocation node, TContext ctx)
			{
				owner.ExitNodeDirectoryLocation(node, ctx);
			}
		}

	/// <summary>
	/// Forwards OraIndividualHashSubpartsSequence nodes to the IndividualHashSubpartsSequence
	/// hooks.
	/// </summary>
	private class IndividualHashSubpartsSequenceDelegate : AstDelegate<OraIndividualHashSubpartsSequence, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public IndividualHashSubpartsSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraIndividualHashSubpartsSequence node, TContext ctx)
			{
				owner.VisitIndividualHashSubpartsSequence(node, ctx);
			}

			protected override void BeforeChildren(OraIndividualHashSubpartsSequence node, TContext ctx)
			{
				owner.BeforeChildrenIndividualHashSubpartsSequence(node, ctx);
			}

			protected override void AfterChildren(OraIndividualHashSubpartsSequence node, TContext ctx)
			{
				owner.AfterChildrenIndividualHashSubpartsSequence(node, ctx);
			}

			protected override void EnterNode(OraIndividualHashSubpartsSequence node, TContext ctx)
			{
				owner.EnterNodeIndividualHashSubpartsSequence(node, ctx);
			}

			protected override void ExitNode(OraIndividualHashSubpartsSequence node, TContext ctx)
			{
				owner.ExitNodeIndividualHashSubpartsSequence(node, ctx);
			}
		}

	private partial class ListSubpartitionDescDelegate : AstDelegate<OraListSubpartitionDesc, TContext>
			{
				   /// <summary>
				   /// This is the provider reference the Visit override below calls through. It is
				   /// set once in the constructor and is readonly afterwards.
				   /// </summary>
				   private readonly OraDelegateProvider<TContext> owner;

				   /// <summary>
				   /// As in the other delegates, the request goes to the AstDelegate base and the
				   /// owner is stored without a null check.
				   /// </summary>
				   public ListSubpartitionDescDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
				   {
       						  this.owner = owner;
				   }

				   /// <summary>
				   /// Visit passes the OraListSubpartitionDesc node and ctx to the provider's
				   /// VisitListSubpartitionDesc and returns nothing, so any result must land in ctx
				   /// or the provider.
				   /// </summary>
				   protected override void Visit(OraListSubpartitionDesc node, TContext ctx)
				   {
				   		 owner.VisitListSubpartitionDesc(node, ctx);
				   }
			}
}
