/*
 * Sends visitor callbacks for a set of Ora* AST node types back into the enclosing
 * OraDelegateProvider. Each nested class is tied to one node type through the generic argument of
 * AstDelegate<TNode, TContext> and overrides traversal hooks such as Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each override calls the provider method whose name joins
 * the hook with the node kind, passing the node and context on unchanged. The delegates keep no
 * state besides the provider reference, so data gathered during a walk has to live in TContext or
 * in the provider. The AstDelegate base decides when, and in what order, the hooks run.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{

		private partial class PrefixCompressionCompressDelegate : AstDelegate<OraPrefixCompressionCompress, TContext>
		{
			/// <summary>
			/// Passes the node and context straight to the provider's
			/// BeforeChildrenPrefixCompressionCompress. This override adds no logic, so to change
			/// what happens for OraPrefixCompressionCompress nodes, change that provider method
			/// rather than this class.
			/// </summary>
			protected override void BeforeChildren(OraPrefixCompressionCompress node, TContext ctx)
			{
				owner.BeforeChildrenPrefixCompressionCompress(node, ctx);
			}

			/// <summary>
			/// AfterChildren mirrors BeforeChildren: it calls only the matching
			/// AfterChildrenPrefixCompressionCompress, so each hook lands on exactly one provider
			/// method.
			/// </summary>
			protected override void AfterChildren(OraPrefixCompressionCompress node, TContext ctx)
			{
				owner.AfterChildrenPrefixCompressionCompress(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode forward like the children hooks. Keeping them as separate
			/// calls gives the provider a distinct method for each hook the base raises on this
			/// node type.
			/// </summary>
			protected override void EnterNode(OraPrefixCompressionCompress node, TContext ctx)
			{
				owner.EnterNodePrefixCompressionCompress(node, ctx);
			}

			protected override void ExitNode(OraPrefixCompressionCompress node, TContext ctx)
			{
				owner.ExitNodePrefixCompressionCompress(node, ctx);
			}
		}

		/// <summary>
		/// Binds OraPrefixCompressionNoCompress nodes to the provider. Each overridden hook becomes
		/// one call to the provider method named after that hook and this node kind; for example,
		/// Visit becomes VisitPrefixCompressionNoCompress(node, ctx).
		/// </summary>
		private class PrefixCompressionNoCompressDelegate : AstDelegate<OraPrefixCompressionNoCompress, TContext>
		{
			/// <summary>
			/// The field is readonly and set only in the constructor, so the delegate stays tied to
			/// the one provider it was built with. Every hook below dereferences it without a null
			/// check.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The constructor hands the request to the AstDelegate base unchanged and only adds
			/// the owner link. If owner were null, construction would still succeed, and the first
			/// hook call would throw a NullReferenceException.
			/// </summary>
			public PrefixCompressionNoCompressDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The generic argument fixes node as OraPrefixCompressionNoCompress, so the value
			/// arrives already typed and goes to VisitPrefixCompressionNoCompress with no cast.
			/// </summary>
			protected override void Visit(OraPrefixCompressionNoCompress node, TContext ctx)
			{
				owner.VisitPrefixCompressionNoCompress(node, ctx);
			}

			protected override void BeforeChildren(OraPrefixCompressionNoCompress node, TContext ctx)
			{
				owner.BeforeChildrenPrefixCompressionNoCompress(node, ctx);
			}

			protected override void AfterChildren(OraPrefixCompressionNoCompress node, TContext ctx)
			{
				owner.AfterChildrenPrefixCompressionNoCompress(node, ctx);
			}

			protected override void EnterNode(OraPrefixCompressionNoCompress node, TContext ctx)
			{
				owner.EnterNodePrefixCompressionNoCompress(node, ctx);
			}

			protected override void ExitNode(OraPrefixCompressionNoCompress node, TContext ctx)
			{
				owner.ExitNodePrefixCompressionNoCompress(node, ctx);
			}
		}

		/// <summary>
		/// Forwards hooks for OraColumnNameUsingItem nodes. Example: when the base raises
		/// BeforeChildren for such a node, the call ends in
		/// owner.BeforeChildrenColumnNameUsingItem(node, ctx) with both arguments untouched.
		/// </summary>
		private class ColumnNameUsingItemDelegate : AstDelegate<OraColumnNameUsingItem, TContext>
		{
			/// <summary>
			/// This is the only state the delegate holds. Two delegates built with different
			/// providers send the same node to different provider methods.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public ColumnNameUsingItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit does nothing besides the forward, so whatever VisitColumnNameUsingItem returns
			/// or throws is what the base traversal sees from this hook.
			/// </summary>
			protected override void Visit(OraColumnNameUsingItem node, TContext ctx)
			{
				owner.VisitColumnNameUsingItem(node, ctx);
			}

			protected override void BeforeChildren(OraColumnNameUsingItem node, TContext ctx)
			{
				owner.BeforeChildrenColumnNameUsingItem(node, ctx);
			}

			protected override void AfterChildren(OraColumnNameUsingItem node, TContext ctx)
			{
				owner.AfterChildrenColumnNameUsingItem(node, ctx);
			}

			protected override void EnterNode(OraColumnNameUsingItem node, TContext ctx)
			{
				owner.EnterNodeColumnNameUsingItem(node, ctx);
			}

			protected override void ExitNode(OraColumnNameUsingItem node, TContext ctx)
			{
				owner.ExitNodeColumnNameUsingItem(node, ctx);
			}
		}

		/// <summary>
		/// Same forwarding pattern for OraColumnNameUsingSequence. It is a separate class from the
		/// item delegate because AstDelegate is typed per node class, so the base can only hand
		/// this delegate sequence nodes.
		/// </summary>
		private class ColumnNameUsingSequenceDelegate : AstDelegate<OraColumnNameUsingSequence, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ColumnNameUsingSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraColumnNameUsingSequence node, TContext ctx)
			{
				// The ctx argument is the same value the base received. This class neither creates
				// nor replaces a context between hooks.
				owner.VisitColumnNameUsingSequence(node, ctx);
			}

			protected override void BeforeChildren(OraColumnNameUsingSequence node, TContext ctx)
			{
				owner.BeforeChildrenColumnNameUsingSequence(node, ctx);
			}

			protected override void AfterChildren(OraColumnNameUsingSequence node, TContext ctx)
			{
				owner.AfterChildrenColumnNameUsingSequence(node, ctx);
			}

			protected override void EnterNode(OraColumnNameUsingSequence node, TContext ctx)
			{
				owner.EnterNodeColumnNameUsingSequence(node, ctx);
			}

			protected override void ExitNode(OraColumnNameUsingSequence node, TContext ctx)
			{
				owner.ExitNodeColumnNameUsingSequence(node, ctx);
			}
		}

		/// <summary>
		/// Hooks for OraInmemoryClause nodes go to the provider's *InmemoryClause methods. Children
		/// typed as OraInmemoryClauseChild are handled by the next delegate, not here.
		/// </summary>
		private class InmemoryClauseDelegate : AstDelegate<OraInmemoryClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public InmemoryClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraInmemoryClause node, TContext ctx)
			{
				// The provider's VisitInmemoryClause receives exactly the node the base passed in.
				// Any decision based on the clause's contents belongs to the provider.
				owner.VisitInmemoryClause(node, ctx);
			}

			protected override void BeforeChildren(OraInmemoryClause node, TContext ctx)
			{
				owner.BeforeChildrenInmemoryClause(node, ctx);
			}

			protected override void AfterChildren(OraInmemoryClause node, TContext ctx)
			{
				owner.AfterChildrenInmemoryClause(node, ctx);
			}

			protected override void EnterNode(OraInmemoryClause node, TContext ctx)
			{
				owner.EnterNodeInmemoryClause(node, ctx);
			}

			protected override void ExitNode(OraInmemoryClause node, TContext ctx)
			{
				owner.ExitNodeInmemoryClause(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraInmemoryClauseChild. It is paired with the clause delegate above only by
		/// node type; neither class references the other.
		/// </summary>
		private class InmemoryClauseChildDelegate : AstDelegate<OraInmemoryClauseChild, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public InmemoryClauseChildDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraInmemoryClauseChild node, TContext ctx)
			{
				owner.VisitInmemoryClauseChild(node, ctx);
			}

			protected override void BeforeChildren(OraInmemoryClauseChild node, TContext ctx)
			{
				// Before and after hooks stay one-to-one with provider methods, so a change to
				// BeforeChildrenInmemoryClauseChild has no effect on
				// AfterChildrenInmemoryClauseChild.
				owner.BeforeChildrenInmemoryClauseChild(node, ctx);
			}

			protected override void AfterChildren(OraInmemoryClauseChild node, TContext ctx)
			{
				owner.AfterChildrenInmemoryClauseChild(node, ctx);
			}

			protected override void EnterNode(OraInmemoryClauseChild node, TContext ctx)
			{
				owner.EnterNodeInmemoryClauseChild(node, ctx);
			}

			protected override void ExitNode(OraInmemoryClauseChild node, TContext ctx)
			{
				owner.ExitNodeInmemoryClauseChild(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraInmemoryText nodes. Each of its five overrides maps to a provider method
		/// ending in InmemoryText.
		/// </summary>
		private class InmemoryTextDelegate : AstDelegate<OraInmemoryText, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public InmemoryTextDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraInmemoryText node, TContext ctx)
			{
				owner.VisitInmemoryText(node, ctx);
			}

			protected override void BeforeChildren(OraInmemoryText node, TContext ctx)
			{
				owner.BeforeChildrenInmemoryText(node, ctx);
			}

			protected override void AfterChildren(OraInmemoryText node, TContext ctx)
			{
				owner.AfterChildrenInmemoryText(node, ctx);
			}

			protected override void EnterNode(OraInmemoryText node, TContext ctx)
			{
				owner.EnterNodeInmemoryText(node, ctx);
			}

			protected override void ExitNode(OraInmemoryText node, TContext ctx)
			{
				owner.ExitNodeInmemoryText(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraAutomaticStoreIn nodes to the provider's *AutomaticStoreIn methods. The
		/// constructor only stores the owner and passes the request to the base.
		/// </summary>
		private class AutomaticStoreInDelegate : AstDelegate<OraAutomaticStoreIn, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AutomaticStoreInDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraAutomaticStoreIn node, TContext ctx)
			{
				// Visit here is a plain forward to VisitAutomaticStoreIn. A null node is passed
				// through unchecked, and the provider method decides how to handle it.
				owner.VisitAutomaticStoreIn(node, ctx);
			}

			protected override void BeforeChildren(OraAutomaticStoreIn node, TContext ctx)
			{
				owner.BeforeChildrenAutomaticStoreIn(node, ctx);
			}

			protected override void AfterChildren(OraAutomaticStoreIn node, TContext ctx)
			{
				owner.AfterChildrenAutomaticStoreIn(node, ctx);
			}

			protected override void EnterNode(OraAutomaticStoreIn node, TContext ctx)
			{
				owner.EnterNodeAutomaticStoreIn(node, ctx);
			}

			protected override void ExitNode(OraAutomaticStoreIn node, TContext ctx)
			{
				owner.ExitNodeAutomaticStoreIn(node, ctx);
			}
		}

		/// <summary>
		/// Forwards hooks for OraCommonListPartition. Several partition-related node types follow,
		/// each with its own delegate, because every delegate binds exactly one node class.
		/// </summary>
		private class CommonListPartitionDelegate : AstDelegate<OraCommonListPartition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CommonListPartitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraCommonListPartition node, TContext ctx)
			{
				owner.VisitCommonListPartition(node, ctx);
			}

			protected override void BeforeChildren(OraCommonListPartition node, TContext ctx)
			{
				owner.BeforeChildrenCommonListPartition(node, ctx);
			}

			protected override void AfterChildren(OraCommonListPartition node, TContext ctx)
			{
				owner.AfterChildrenCommonListPartition(node, ctx);
			}

			protected override void EnterNode(OraCommonListPartition node, TContext ctx)
			{
				owner.EnterNodeCommonListPartition(node, ctx);
			}

			protected override void ExitNode(OraCommonListPartition node, TContext ctx)
			{
				owner.ExitNodeCommonListPartition(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraCompositeHashPartition to the *CompositeHashPartition provider methods. The
		/// singular name matches the node type's singular name, unlike the plural list and range
		/// delegates below.
		/// </summary>
		private class CompositeHashPartitionDelegate : AstDelegate<OraCompositeHashPartition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CompositeHashPartitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraCompositeHashPartition node, TContext ctx)
			{
				owner.VisitCompositeHashPartition(node, ctx);
			}

			protected override void BeforeChildren(OraCompositeHashPartition node, TContext ctx)
			{
				owner.BeforeChildrenCompositeHashPartition(node, ctx);
			}

			protected override void AfterChildren(OraCompositeHashPartition node, TContext ctx)
			{
				owner.AfterChildrenCompositeHashPartition(node, ctx);
			}

			protected override void EnterNode(OraCompositeHashPartition node, TContext ctx)
			{
				owner.EnterNodeCompositeHashPartition(node, ctx);
			}

			protected override void ExitNode(OraCompositeHashPartition node, TContext ctx)
			{
				owner.ExitNodeCompositeHashPartition(node, ctx);
			}
		}

		/// <summary>
		/// Handles OraCompositeListPartitions (plural). Example: ExitNode on such a node becomes
		/// owner.ExitNodeCompositeListPartitions(node, ctx).
		/// </summary>
		private class CompositeListPartitionsDelegate : AstDelegate<OraCompositeListPartitions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CompositeListPartitionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraCompositeListPartitions node, TContext ctx)
			{
				owner.VisitCompositeListPartitions(node, ctx);
			}

			protected override void BeforeChildren(OraCompositeListPartitions node, TContext ctx)
			{
				owner.BeforeChildrenCompositeListPartitions(node, ctx);
			}

			protected override void AfterChildren(OraCompositeListPartitions node, TContext ctx)
			{
				owner.AfterChildrenCompositeListPartitions(node, ctx);
			}

			protected override void EnterNode(OraCompositeListPartitions node, TContext ctx)
			{
				owner.EnterNodeCompositeListPartitions(node, ctx);
			}

			protected override void ExitNode(OraCompositeListPartitions node, TContext ctx)
			{
				owner.ExitNodeCompositeListPartitions(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraCompositeRangePartitions. It has the same structure as the list delegate above
		/// but targets separate provider methods, so the two node kinds can be treated differently.
		/// </summary>
		private class CompositeRangePartitionsDelegate : AstDelegate<OraCompositeRangePartitions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public CompositeRangePartitionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraCompositeRangePartitions node, TContext ctx)
			{
				owner.VisitCompositeRangePartitions(node, ctx);
			}

			protected override void BeforeChildren(OraCompositeRangePartitions node, TContext ctx)
			{
				owner.BeforeChildrenCompositeRangePartitions(node, ctx);
			}

			protected override void AfterChildren(OraCompositeRangePartitions node, TContext ctx)
			{
				owner.AfterChildrenCompositeRangePartitions(node, ctx);
			}

			protected override void EnterNode(OraCompositeRangePartitions node, TContext ctx)
			{
				owner.EnterNodeCompositeRangePartitions(node, ctx);
			}

			protected override void ExitNode(OraCompositeRangePartitions node, TContext ctx)
			{
				owner.ExitNodeCompositeRangePartitions(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraDefaultDirectory hooks to the provider's *DefaultDirectory methods, passing
		/// node and context unchanged.
		/// </summary>
		private class DefaultDirectoryDelegate : AstDelegate<OraDefaultDirectory, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public DefaultDirectoryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraDefaultDirectory node, TContext ctx)
			{
				owner.VisitDefaultDirectory(node, ctx);
			}

			protected override void BeforeChildren(OraDefaultDirectory node, TContext ctx)
			{
				owner.BeforeChildrenDefaultDirectory(node, ctx);
			}

			protected override void AfterChildren(OraDefaultDirectory node, TContext ctx)
			{
				owner.AfterChildrenDefaultDirectory(node, ctx);
			}

			protected override void EnterNode(OraDefaultDirectory node, TContext ctx)
			{
				owner.EnterNodeDefaultDirectory(node, ctx);
			}

			protected override void ExitNode(OraDefaultDirectory node, TContext ctx)
			{
				owner.ExitNodeDefaultDirectory(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraDirectoryLocationSpecifier nodes. Its hooks are independent of the
		/// default-directory delegate even if both node types appear in the same tree.
		/// </summary>
		private class DirectoryLocationSpecifierDelegate : AstDelegate<OraDirectoryLocationSpecifier, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public DirectoryLocationSpecifierDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraDirectoryLocationSpecifier node, TContext ctx)
			{
				owner.VisitDirectoryLocationSpecifier(node, ctx);
			}

			protected override void BeforeChildren(OraDirectoryLocationSpecifier node, TContext ctx)
			{
				owner.BeforeChildrenDirectoryLocationSpecifier(node, ctx);
			}

			protected override void AfterChildren(OraDirectoryLocationSpecifier node, TContext ctx)
			{
				owner.AfterChildrenDirectoryLocationSpecifier(node, ctx);
			}

			protected override void EnterNode(OraDirectoryLocationSpecifier node, TContext ctx)
			{
				owner.EnterNodeDirectoryLocationSpecifier(node, ctx);
			}

			protected override void ExitNode(OraDirectoryLocationSpecifier node, TContext ctx)
			{
				owner.ExitNodeDirectoryLocationSpecifier(node, ctx);
			}
		}

		/// <summary>
		/// Hooks for OraGlobalPartitionedIndex go to *GlobalPartitionedIndex on the provider. The
		/// delegate adds no filtering, so each hook the base raises reaches the provider.
		/// </summary>
		private class GlobalPartitionedIndexDelegate : AstDelegate<OraGlobalPartitionedIndex, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public GlobalPartitionedIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraGlobalPartitionedIndex node, TContext ctx)
			{
				owner.VisitGlobalPartitionedIndex(node, ctx);
			}

			protected override void BeforeChildren(OraGlobalPartitionedIndex node, TContext ctx)
			{
				owner.BeforeChildrenGlobalPartitionedIndex(node, ctx);
			}

			protected override void AfterChildren(OraGlobalPartitionedIndex node, TContext ctx)
			{
				owner.AfterChildrenGlobalPartitionedIndex(node, ctx);
			}

			protected override void EnterNode(OraGlobalPartitionedIndex node, TContext ctx)
			{
				owner.EnterNodeGlobalPartitionedIndex(node, ctx);
			}

			protected override void ExitNode(OraGlobalPartitionedIndex node, TContext ctx)
			{
				owner.ExitNodeGlobalPartitionedIndex(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraGlobalPartitionedRange. Its Visit, children hooks and enter/exit hooks map
		/// one-to-one onto provider methods with the GlobalPartitionedRange suffix.
		/// </summary>
		private class GlobalPartitionedRangeDelegate : AstDelegate<OraGlobalPartitionedRange, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public GlobalPartitionedRangeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraGlobalPartitionedRange node, TContext ctx)
			{
				owner.VisitGlobalPartitionedRange(node, ctx);
			}

			protected override void BeforeChildren(OraGlobalPartitionedRange node, TContext ctx)
			{
				owner.BeforeChildrenGlobalPartitionedRange(node, ctx);
			}

			protected override void AfterChildren(OraGlobalPartitionedRange node, TContext ctx)
			{
				owner.AfterChildrenGlobalPartitionedRange(node, ctx);
			}

			protected override void EnterNode(OraGlobalPartitionedRange node, TContext ctx)
			{
				owner.EnterNodeGlobalPartitionedRange(node, ctx);
			}

			protected override void ExitNode(OraGlobalPartitionedRange node, TContext ctx)
			{
				owner.ExitNodeGlobalPartitionedRange(node, ctx);
			}
		}

		/// <summary>
		/// Forwards hooks for OraHashPartitionByQuantity nodes to the provider's
		/// *HashPartitionByQuantity methods.
		/// </summary>
		private class HashPartitionByQuantityDelegate : AstDelegate<OraHashPartitionByQuantity, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public HashPartitionByQuantityDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraHashPartitionByQuantity node, TContext ctx)
			{
				owner.VisitHashPartitionByQuantity(node, ctx);
			}

			protected override void BeforeChildren(OraHashPartitionByQuantity node, TContext ctx)
			{
				owner.BeforeChildrenHashPartitionByQuantity(node, ctx);
			}

			protected override void AfterChildren(OraHashPartitionByQuantity node, TContext ctx)
			{
				owner.AfterChildrenHashPartitionByQuantity(node, ctx);
			}

			protected override void EnterNode(OraHashPartitionByQuantity node, TContext ctx)
			{
				owner.EnterNodeHashPartitionByQuantity(node, ctx);
			}

			protected override void ExitNode(OraHashPartitionByQuantity node, TContext ctx)
			{
				owner.ExitNodeHashPartitionByQuantity(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraIndexingClause nodes. The next delegate binds the separate node type
		/// OraIndexPartitioningClause, so each clause kind reaches its own provider methods.
		/// </summary>
		private class IndexingClauseDelegate : AstDelegate<OraIndexingClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public IndexingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraIndexingClause node, TContext ctx)
			{
				owner.VisitIndexingClause(node, ctx);
			}

			protected override void BeforeChildren(OraIndexingClause node, TContext ctx)
			{
				owner.BeforeChildrenIndexingClause(node, ctx);
			}

			protected override void AfterChildren(OraIndexingClause node, TContext ctx)
			{
				owner.AfterChildrenIndexingClause(node, ctx);
			}

			protected override void EnterNode(OraIndexingClause node, TContext ctx)
			{
				owner.EnterNodeIndexingClause(node, ctx);
			}

			protected override void ExitNode(OraIndexingClause node, TContext ctx)
			{
				owner.ExitNodeIndexingClause(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraIndexPartitioningClause hooks to the *IndexPartitioningClause provider
		/// methods with the original node and context.
		/// </summary>
		private class IndexPartitioningClauseDelegate : AstDelegate<OraIndexPartitioningClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public IndexPartitioningClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraIndexPartitioningClause node, TContext ctx)
			{
				owner.VisitIndexPartitioningClause(node, ctx);
			}

			protected override void BeforeChildren(OraIndexPartitioningClause node, TContext ctx)
			{
				owner.BeforeChildrenIndexPartitioningClause(node, ctx);
			}

			protected override void AfterChildren(OraIndexPartitioningClause node, TContext ctx)
			{
				owner.AfterChildrenIndexPartitioningClause(node, ctx);
			}

			protected override void EnterNode(OraIndexPartitioningClause node, TContext ctx)
			{
				owner.EnterNodeIndexPartitioningClause(node, ctx);
			}

			protected override void ExitNode(OraIndexPartitioningClause node, TContext ctx)
			{
				owner.ExitNodeIndexPartitioningClause(node, ctx);
			}
		}

		/// <summary>
		/// Handles a single OraIndividualHashPartitionItem. The container type
		/// OraIndividualHashPartitions has its own delegate right below.
		/// </summary>
		private class IndividualHashPartitionItemDelegate : AstDelegate<OraIndividualHashPartitionItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public IndividualHashPartitionItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraIndividualHashPartitionItem node, TContext ctx)
			{
				owner.VisitIndividualHashPartitionItem(node, ctx);
			}

			protected override void BeforeChildren(OraIndividualHashPartitionItem node, TContext ctx)
			{
				owner.BeforeChildrenIndividualHashPartitionItem(node, ctx);
			}

			protected override void AfterChildren(OraIndividualHashPartitionItem node, TContext ctx)
			{
				owner.AfterChildrenIndividualHashPartitionItem(node, ctx);
			}

			protected override void EnterNode(OraIndividualHashPartitionItem node, TContext ctx)
			{
				owner.EnterNodeIndividualHashPartitionItem(node, ctx);
			}

			protected override void ExitNode(OraIndividualHashPartitionItem node, TContext ctx)
			{
				owner.ExitNodeIndividualHashPartitionItem(node, ctx);
			}
		}

		/// <summary>
		/// Routes the OraIndividualHashPartitions container. Work that spans all items has to go
		/// through the provider's *IndividualHashPartitions methods or through ctx, because this
		/// delegate keeps nothing between calls.
		/// </summary>
		private class IndividualHashPartitionsDelegate : AstDelegate<OraIndividualHashPartitions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public IndividualHashPartitionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraIndividualHashPartitions node, TContext ctx)
			{
				owner.VisitIndividualHashPartitions(node, ctx);
			}

			protected override void BeforeChildren(OraIndividualHashPartitions node, TContext ctx)
			{
				owner.BeforeChildrenIndividualHashPartitions(node, ctx);
			}

			protected override void AfterChildren(OraIndividualHashPartitions node, TContext ctx)
			{
				owner.AfterChildrenIndividualHashPartitions(node, ctx);
			}

			protected override void EnterNode(OraIndividualHashPartitions node, TContext ctx)
			{
				owner.EnterNodeIndividualHashPartitions(node, ctx);
			}

			protected override void ExitNode(OraIndividualHashPartitions node, TContext ctx)
			{
				owner.ExitNodeIndividualHashPartitions(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraListPartition hooks. Example: Visit on such a node calls
		/// owner.VisitListPartition(node, ctx) and nothing else.
		/// </summary>
		private class ListPartitionDelegate : AstDelegate<OraListPartition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ListPartitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraListPartition node, TContext ctx)
			{
				owner.VisitListPartition(node, ctx);
			}

			protected override void BeforeChildren(OraListPartition node, TContext ctx)
			{
				owner.BeforeChildrenListPartition(node, ctx);
			}

			protected override void AfterChildren(OraListPartition node, TContext ctx)
			{
				owner.AfterChildrenListPartition(node, ctx);
			}

			protected override void EnterNode(OraListPartition node, TContext ctx)
			{
				owner.EnterNodeListPartition(node, ctx);
			}

			protected override void ExitNode(OraListPartition node, TContext ctx)
			{
				owner.ExitNodeListPartition(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraListPartitionDescription nodes to the *ListPartitionDescription provider
		/// methods.
		/// </summary>
		private class ListPartitionDescriptionDelegate : AstDelegate<OraListPartitionDescription, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ListPartitionDescriptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraListPartitionDescription node, TContext ctx)
			{
				owner.VisitListPartitionDescription(node, ctx);
			}

			protected override void BeforeChildren(OraListPartitionDescription node, TContext ctx)
			{
				owner.BeforeChildrenListPartitionDescription(node, ctx);
			}

			protected override void AfterChildren(OraListPartitionDescription node, TContext ctx)
			{
				owner.AfterChildrenListPartitionDescription(node, ctx);
			}

			protected override void EnterNode(OraListPartitionDescription node, TContext ctx)
			{
				owner.EnterNodeListPartitionDescription(node, ctx);
			}

			protected override void ExitNode(OraListPartitionDescription node, TContext ctx)
			{
				owner.ExitNodeListPartitionDescription(node, ctx);
			}
		}

		/// <summary>
		/// Handles OraListPartitionItem. Like every delegate here, it only holds the owner
		/// reference, so it adds no state of its own between hook calls.
		/// </summary>
		private class ListPartitionItemDelegate : AstDelegate<OraListPartitionItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ListPartitionItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraListPartitionItem node, TContext ctx)
			{
				owner.VisitListPartitionItem(node, ctx);
			}

			protected override void BeforeChildren(OraListPartitionItem node, TContext ctx)
			{
				owner.BeforeChildrenListPartitionItem(node, ctx);
			}

			protected override void AfterChildren(OraListPartitionItem node, TContext ctx)
			{
				owner.AfterChildrenListPartitionItem(node, ctx);
			}

			protected override void EnterNode(OraListPartitionItem node, TContext ctx)
			{
				owner.EnterNodeListPartitionItem(node, ctx);
			}

			protected override void ExitNode(OraListPartitionItem node, TContext ctx)
			{
				owner.ExitNodeListPartitionItem(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraListValues hooks. The clause and specification variants that follow bind
		/// different node types and different provider methods.
		/// </summary>
		private class ListValuesDelegate : AstDelegate<OraListValues, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ListValuesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraListValues node, TContext ctx)
			{
				owner.VisitListValues(node, ctx);
			}

			protected override void BeforeChildren(OraListValues node, TContext ctx)
			{
				owner.BeforeChildrenListValues(node, ctx);
			}

			protected override void AfterChildren(OraListValues node, TContext ctx)
			{
				owner.AfterChildrenListValues(node, ctx);
			}

			protected override void EnterNode(OraListValues node, TContext ctx)
			{
				owner.EnterNodeListValues(node, ctx);
			}

			protected override void ExitNode(OraListValues node, TContext ctx)
			{
				owner.ExitNodeListValues(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraListValuesClause to the *ListValuesClause provider methods with node and
		/// context unchanged.
		/// </summary>
		private class ListValuesClauseDelegate : AstDelegate<OraListValuesClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ListValuesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraListValuesClause node, TContext ctx)
			{
				owner.VisitListValuesClause(node, ctx);
			}

			protected override void BeforeChildren(OraListValuesClause node, TContext ctx)
			{
				owner.BeforeChildrenListValuesClause(node, ctx);
			}

			protected override void AfterChildren(OraListValuesClause node, TContext ctx)
			{
				owner.AfterChildrenListValuesClause(node, ctx);
			}

			protected override void EnterNode(OraListValuesClause node, TContext ctx)
			{
				owner.EnterNodeListValuesClause(node, ctx);
			}

			protected override void ExitNode(OraListValuesClause node, TContext ctx)
			{
				owner.ExitNodeListValuesClause(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraListValuesSpecification hooks to the provider's *ListValuesSpecification
		/// methods.
		/// </summary>
		private class ListValuesSpecificationDelegate : AstDelegate<OraListValuesSpecification, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ListValuesSpecificationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraListValuesSpecification node, TContext ctx)
			{
				owner.VisitListValuesSpecification(node, ctx);
			}

			protected override void BeforeChildren(OraListValuesSpecification node, TContext ctx)
			{
				owner.BeforeChildrenListValuesSpecification(node, ctx);
			}

			protected override void AfterChildren(OraListValuesSpecification node, TContext ctx)
			{
				owner.AfterChildrenListValuesSpecification(node, ctx);
			}

			protected override void EnterNode(OraListValuesSpecification node, TContext ctx)
			{
				owner.EnterNodeListValuesSpecification(node, ctx);
			}

			protected override void ExitNode(OraListValuesSpecification node, TContext ctx)
			{
				owner.ExitNodeListValuesSpecification(node, ctx);
			}
		}

		private partial class NullOrLiteralDelegate : AstDelegate<OraNullOrLiteral, TContext>
		{
			/// <summary>
			/// This readonly owner is the target of every hook this class overrides for
			/// OraNullOrLiteral nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The constructor passes the request to the base and records the owner. As with the
			/// other delegates, a null owner shows up only at the first hook call.
			/// </summary>
			public NullOrLiteralDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwards to VisitNullOrLiteral. Whether the node holds a null or a literal is
			/// for the provider to inspect; this delegate never looks inside the node.
			/// </summary>
			protected override void Visit(OraNullOrLiteral node, TContext ctx)
			{
				owner.VisitNullOrLiteral(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren forward to their matching NullOrLiteral provider
			/// methods, each called with the same node and ctx the base supplied.
			/// </summary>
			protected override void BeforeChildren(OraNullOrLiteral node, TContext ctx)
			{
				owner.BeforeChildrenNullOrLiteral(node, ctx);
			}

			protected override void AfterChildren(OraNullOrLiteral node, TContext ctx)
			{
				owner.AfterChildrenNullOrLiteral(node, ctx);
			}

			/// <summary>
			/// EnterNode forwards to EnterNodeNullOrLiteral in the same way as the hooks above.
			/// </summary>
			protected override void EnterNode(OraNullOrLiteral node, TContext ctx)
			{
				owner.EnterNodeNullOrLiteral(node, ctx);
			}
		}
	}
}
