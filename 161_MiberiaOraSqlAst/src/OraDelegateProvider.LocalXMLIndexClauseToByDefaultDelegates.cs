/*
 * Sends visitor callbacks for specific Oracle AST node types back to hook methods on the enclosing
 * OraDelegateProvider. Each nested class derives from Zenletia.Common.Tools.AstDelegate for one
 * node type. Its overrides pass the typed node and the caller's TContext to the provider method
 * named after the hook (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) followed by the
 * node name. Most classes keep the provider reference in a readonly field set by a constructor
 * that also hands its VisitorRequest to the base class. So the behaviour for a node lives in the
 * provider, and the delegates hold no other state. ByDefaultDelegate differs: it casts its node to
 * the ANSI SqlByDefault type before forwarding.
 */
namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext>
    {
		/// ***************************
		/// ** Specific OraAST nodes **
		/// ***************************

		private partial class LocalPartitionedIndexDelegate : Zenletia.Common.Tools.AstDelegate<OraLocalPartitionedIndex, TContext>
		{
        	/// <summary>
        	/// This declaration forwards four hooks for OraLocalPartitionedIndex and overrides no
        	/// Visit. Each override passes the node and context straight to the owner method with
        	/// the matching name, with no null check or filtering in between.
        	/// </summary>
        	override protected void BeforeChildren(OraLocalPartitionedIndex node, TContext ctx) { owner.BeforeChildrenLocalPartitionedIndex(node, ctx); }
			/// <summary>
			/// Like the other hooks here, this returns nothing. Any result of the owner's
			/// AfterChildren handling has to travel through ctx or through state kept by the owner.
			/// </summary>
			override protected void AfterChildren(OraLocalPartitionedIndex node, TContext ctx){ owner.AfterChildrenLocalPartitionedIndex(node, ctx); }
        	/// <summary>
        	/// The node arrives already typed as OraLocalPartitionedIndex through the generic base,
        	/// so no cast is needed before handing it on.
        	/// </summary>
        	override protected void EnterNode(OraLocalPartitionedIndex node, TContext ctx) { owner.EnterNodeLocalPartitionedIndex(node, ctx); }
			/// <summary>
			/// An exception thrown by the owner's ExitNode handler is not caught here and
			/// propagates out of this hook to whatever invoked it.
			/// </summary>
			override protected void ExitNode(OraLocalPartitionedIndex node, TContext ctx){ owner.ExitNodeLocalPartitionedIndex(node, ctx); }
		}
		/// <summary>
		/// Binds OraLocalXMLIndexClause nodes to the owner's LocalXMLIndexClause hooks. It is
		/// private and nested, so only code inside OraDelegateProvider can create it, and TContext
		/// is the provider's own type parameter, so both sides always agree on the context type.
		/// </summary>
		private class LocalXMLIndexClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraLocalXMLIndexClause, TContext>
		{
		  	/// <summary>
		  	/// The only state this delegate keeps is this field. Because it is readonly and
		  	/// assigned only in the constructor, an instance stays tied to one provider for its
		  	/// whole life.
		  	/// </summary>
		  	private readonly OraDelegateProvider<TContext>  owner;
        	/// <summary>
        	/// The request goes to the AstDelegate base constructor and is not stored in this
        	/// class. The owner argument is not checked: a null owner would only show up as a
        	/// NullReferenceException once a hook runs.
        	/// </summary>
        	public LocalXMLIndexClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit is forwarded like the four traversal hooks. Renaming VisitLocalXMLIndexClause
			/// on the provider would break this line at compile time, which keeps the two in step.
			/// </summary>
			override protected void Visit(OraLocalXMLIndexClause node, TContext ctx) { owner.VisitLocalXMLIndexClause(node, ctx); }
        	override protected void BeforeChildren(OraLocalXMLIndexClause node, TContext ctx) { owner.BeforeChildrenLocalXMLIndexClause(node, ctx); }
			override protected void AfterChildren(OraLocalXMLIndexClause node, TContext ctx){ owner.AfterChildrenLocalXMLIndexClause(node, ctx); }
        	override protected void EnterNode(OraLocalXMLIndexClause node, TContext ctx) { owner.EnterNodeLocalXMLIndexClause(node, ctx); }
			override protected void ExitNode(OraLocalXMLIndexClause node, TContext ctx){ owner.ExitNodeLocalXMLIndexClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the five hooks for OraNameOrAliasWithIndexExpr nodes to the owner methods whose
		/// names end in NameOrAliasWithIndexExpr. The node and ctx are passed on as received.
		/// </summary>
		private class NameOrAliasWithIndexExprDelegate : Zenletia.Common.Tools.AstDelegate<OraNameOrAliasWithIndexExpr, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	/// <summary>
        	/// Same construction rule as the other delegates: the VisitorRequest is handed to the
        	/// base, and the owner is kept for forwarding.
        	/// </summary>
        	public NameOrAliasWithIndexExprDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Being a nested class, this delegate can call provider members even if they are not
			/// public, so the NameOrAliasWithIndexExpr handlers need not be exposed outside the
			/// provider.
			/// </summary>
			override protected void Visit(OraNameOrAliasWithIndexExpr node, TContext ctx) { owner.VisitNameOrAliasWithIndexExpr(node, ctx); }
        	override protected void BeforeChildren(OraNameOrAliasWithIndexExpr node, TContext ctx) { owner.BeforeChildrenNameOrAliasWithIndexExpr(node, ctx); }
			override protected void AfterChildren(OraNameOrAliasWithIndexExpr node, TContext ctx){ owner.AfterChildrenNameOrAliasWithIndexExpr(node, ctx); }
        	override protected void EnterNode(OraNameOrAliasWithIndexExpr node, TContext ctx) { owner.EnterNodeNameOrAliasWithIndexExpr(node, ctx); }
			override protected void ExitNode(OraNameOrAliasWithIndexExpr node, TContext ctx){ owner.ExitNodeNameOrAliasWithIndexExpr(node, ctx); }
		}
		/// <summary>
		/// Routes OraNameWithAlias nodes. It holds no per-visit state, so the same node and context
		/// objects it receives are the ones the owner's NameWithAlias methods see.
		/// </summary>
		private class NameWithAliasDelegate : Zenletia.Common.Tools.AstDelegate<OraNameWithAlias, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public NameWithAliasDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards to VisitNameWithAlias with no extra logic. Any behaviour change for
			/// this node type belongs in the provider method, not here.
			/// </summary>
			override protected void Visit(OraNameWithAlias node, TContext ctx) { owner.VisitNameWithAlias(node, ctx); }
        	override protected void BeforeChildren(OraNameWithAlias node, TContext ctx) { owner.BeforeChildrenNameWithAlias(node, ctx); }
			override protected void AfterChildren(OraNameWithAlias node, TContext ctx){ owner.AfterChildrenNameWithAlias(node, ctx); }
        	override protected void EnterNode(OraNameWithAlias node, TContext ctx) { owner.EnterNodeNameWithAlias(node, ctx); }
			override protected void ExitNode(OraNameWithAlias node, TContext ctx){ owner.ExitNodeNameWithAlias(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnCompPartitionedTable nodes to the owner's
		/// OnCompPartitionedTable methods, one override per hook.
		/// </summary>
		private class OnCompPartitionedTableDelegate : Zenletia.Common.Tools.AstDelegate<OraOnCompPartitionedTable, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnCompPartitionedTableDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// The generic base fixes the node parameter as OraOnCompPartitionedTable, so the
			/// owner's methods for this type can rely on the static type without casting.
			/// </summary>
			override protected void Visit(OraOnCompPartitionedTable node, TContext ctx) { owner.VisitOnCompPartitionedTable(node, ctx); }
        	override protected void BeforeChildren(OraOnCompPartitionedTable node, TContext ctx) { owner.BeforeChildrenOnCompPartitionedTable(node, ctx); }
			override protected void AfterChildren(OraOnCompPartitionedTable node, TContext ctx){ owner.AfterChildrenOnCompPartitionedTable(node, ctx); }
        	override protected void EnterNode(OraOnCompPartitionedTable node, TContext ctx) { owner.EnterNodeOnCompPartitionedTable(node, ctx); }
			override protected void ExitNode(OraOnCompPartitionedTable node, TContext ctx){ owner.ExitNodeOnCompPartitionedTable(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnHashPartitionedTable nodes. It has the same shape as the
		/// neighbouring delegates: one readonly owner field, a constructor passing the request to
		/// the base, and five one-line overrides.
		/// </summary>
		private class OnHashPartitionedTableDelegate : Zenletia.Common.Tools.AstDelegate<OraOnHashPartitionedTable, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	/// <summary>
        	/// Keeps the owner that is passed in and nothing else from the arguments. The request
        	/// is consumed by the base constructor.
        	/// </summary>
        	public OnHashPartitionedTableDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			override protected void Visit(OraOnHashPartitionedTable node, TContext ctx) { owner.VisitOnHashPartitionedTable(node, ctx); }
        	override protected void BeforeChildren(OraOnHashPartitionedTable node, TContext ctx) { owner.BeforeChildrenOnHashPartitionedTable(node, ctx); }
			override protected void AfterChildren(OraOnHashPartitionedTable node, TContext ctx){ owner.AfterChildrenOnHashPartitionedTable(node, ctx); }
        	override protected void EnterNode(OraOnHashPartitionedTable node, TContext ctx) { owner.EnterNodeOnHashPartitionedTable(node, ctx); }
			override protected void ExitNode(OraOnHashPartitionedTable node, TContext ctx){ owner.ExitNodeOnHashPartitionedTable(node, ctx); }
		}
		/// <summary>
		/// Handles OraOnPartitionedTableItem nodes by calling the owner's OnPartitionedTableItem
		/// methods for each hook.
		/// </summary>
		private class OnPartitionedTableItemDelegate : Zenletia.Common.Tools.AstDelegate<OraOnPartitionedTableItem, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnPartitionedTableItemDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Forwards Visit. As with the other hooks, the owner's method gets the node and ctx
			/// exactly as this override received them.
			/// </summary>
			override protected void Visit(OraOnPartitionedTableItem node, TContext ctx) { owner.VisitOnPartitionedTableItem(node, ctx); }
        	override protected void BeforeChildren(OraOnPartitionedTableItem node, TContext ctx) { owner.BeforeChildrenOnPartitionedTableItem(node, ctx); }
			override protected void AfterChildren(OraOnPartitionedTableItem node, TContext ctx){ owner.AfterChildrenOnPartitionedTableItem(node, ctx); }
        	override protected void EnterNode(OraOnPartitionedTableItem node, TContext ctx) { owner.EnterNodeOnPartitionedTableItem(node, ctx); }
			override protected void ExitNode(OraOnPartitionedTableItem node, TContext ctx){ owner.ExitNodeOnPartitionedTableItem(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnPartitionedTableItemDescription nodes to the owner's methods
		/// whose names end in OnPartitionedTableItemDescription.
		/// </summary>
		private class OnPartitionedTableItemDescriptionDelegate : Zenletia.Common.Tools.AstDelegate<OraOnPartitionedTableItemDescription, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnPartitionedTableItemDescriptionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Adding a hook here requires a provider method named with the same hook prefix and
			/// node suffix, or this class no longer compiles.
			/// </summary>
			override protected void Visit(OraOnPartitionedTableItemDescription node, TContext ctx) { owner.VisitOnPartitionedTableItemDescription(node, ctx); }
        	override protected void BeforeChildren(OraOnPartitionedTableItemDescription node, TContext ctx) { owner.BeforeChildrenOnPartitionedTableItemDescription(node, ctx); }
			override protected void AfterChildren(OraOnPartitionedTableItemDescription node, TContext ctx){ owner.AfterChildrenOnPartitionedTableItemDescription(node, ctx); }
        	override protected void EnterNode(OraOnPartitionedTableItemDescription node, TContext ctx) { owner.EnterNodeOnPartitionedTableItemDescription(node, ctx); }
			override protected void ExitNode(OraOnPartitionedTableItemDescription node, TContext ctx){ owner.ExitNodeOnPartitionedTableItemDescription(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnPartitionedTablePartitionItem nodes to the matching owner
		/// methods.
		/// </summary>
		private class OnPartitionedTablePartitionItemDelegate : Zenletia.Common.Tools.AstDelegate<OraOnPartitionedTablePartitionItem, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnPartitionedTablePartitionItemDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// No check on node or ctx happens before the call, so the owner method handles any
			/// null it may be given.
			/// </summary>
			override protected void Visit(OraOnPartitionedTablePartitionItem node, TContext ctx) { owner.VisitOnPartitionedTablePartitionItem(node, ctx); }
        	override protected void BeforeChildren(OraOnPartitionedTablePartitionItem node, TContext ctx) { owner.BeforeChildrenOnPartitionedTablePartitionItem(node, ctx); }
			override protected void AfterChildren(OraOnPartitionedTablePartitionItem node, TContext ctx){ owner.AfterChildrenOnPartitionedTablePartitionItem(node, ctx); }
        	override protected void EnterNode(OraOnPartitionedTablePartitionItem node, TContext ctx) { owner.EnterNodeOnPartitionedTablePartitionItem(node, ctx); }
			override protected void ExitNode(OraOnPartitionedTablePartitionItem node, TContext ctx){ owner.ExitNodeOnPartitionedTablePartitionItem(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnPartitionedTableSequence nodes to the owner's
		/// OnPartitionedTableSequence methods.
		/// </summary>
		private class OnPartitionedTableSequenceDelegate : Zenletia.Common.Tools.AstDelegate<OraOnPartitionedTableSequence, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnPartitionedTableSequenceDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards in one line. Work that depends on this node's children belongs in the
			/// owner's BeforeChildren and AfterChildren handlers, which are reached through the
			/// overrides below.
			/// </summary>
			override protected void Visit(OraOnPartitionedTableSequence node, TContext ctx) { owner.VisitOnPartitionedTableSequence(node, ctx); }
        	override protected void BeforeChildren(OraOnPartitionedTableSequence node, TContext ctx) { owner.BeforeChildrenOnPartitionedTableSequence(node, ctx); }
			override protected void AfterChildren(OraOnPartitionedTableSequence node, TContext ctx){ owner.AfterChildrenOnPartitionedTableSequence(node, ctx); }
        	override protected void EnterNode(OraOnPartitionedTableSequence node, TContext ctx) { owner.EnterNodeOnPartitionedTableSequence(node, ctx); }
			override protected void ExitNode(OraOnPartitionedTableSequence node, TContext ctx){ owner.ExitNodeOnPartitionedTableSequence(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnPartitionedTableSubpartitionItem nodes to the owner's
		/// OnPartitionedTableSubpartitionItem methods.
		/// </summary>
		private class OnPartitionedTableSubpartitionItemDelegate : Zenletia.Common.Tools.AstDelegate<OraOnPartitionedTableSubpartitionItem, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnPartitionedTableSubpartitionItemDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit hands the subpartition item node and context to the owner unchanged. This
			/// delegate adds nothing of its own.
			/// </summary>
			override protected void Visit(OraOnPartitionedTableSubpartitionItem node, TContext ctx) { owner.VisitOnPartitionedTableSubpartitionItem(node, ctx); }
        	override protected void BeforeChildren(OraOnPartitionedTableSubpartitionItem node, TContext ctx) { owner.BeforeChildrenOnPartitionedTableSubpartitionItem(node, ctx); }
			override protected void AfterChildren(OraOnPartitionedTableSubpartitionItem node, TContext ctx){ owner.AfterChildrenOnPartitionedTableSubpartitionItem(node, ctx); }
        	override protected void EnterNode(OraOnPartitionedTableSubpartitionItem node, TContext ctx) { owner.EnterNodeOnPartitionedTableSubpartitionItem(node, ctx); }
			override protected void ExitNode(OraOnPartitionedTableSubpartitionItem node, TContext ctx){ owner.ExitNodeOnPartitionedTableSubpartitionItem(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnPlSqlFunctionName nodes to the owner's methods whose names
		/// end in OnPlSqlFunctionName.
		/// </summary>
		private class OnPlSqlFunctionNameDelegate : Zenletia.Common.Tools.AstDelegate<OraOnPlSqlFunctionName, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnPlSqlFunctionNameDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Like every Visit override in this class family except ByDefaultDelegate's, this one
			/// passes the node with its own static type.
			/// </summary>
			override protected void Visit(OraOnPlSqlFunctionName node, TContext ctx) { owner.VisitOnPlSqlFunctionName(node, ctx); }
        	override protected void BeforeChildren(OraOnPlSqlFunctionName node, TContext ctx) { owner.BeforeChildrenOnPlSqlFunctionName(node, ctx); }
			override protected void AfterChildren(OraOnPlSqlFunctionName node, TContext ctx){ owner.AfterChildrenOnPlSqlFunctionName(node, ctx); }
        	override protected void EnterNode(OraOnPlSqlFunctionName node, TContext ctx) { owner.EnterNodeOnPlSqlFunctionName(node, ctx); }
			override protected void ExitNode(OraOnPlSqlFunctionName node, TContext ctx){ owner.ExitNodeOnPlSqlFunctionName(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOnRangeOrListPartitionedTable nodes to the matching owner
		/// methods.
		/// </summary>
		private class OnRangeOrListPartitionedTableDelegate : Zenletia.Common.Tools.AstDelegate<OraOnRangeOrListPartitionedTable, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OnRangeOrListPartitionedTableDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// The delegate owns no logic for this node type, so the behaviour depends only on how
			/// the provider implements VisitOnRangeOrListPartitionedTable.
			/// </summary>
			override protected void Visit(OraOnRangeOrListPartitionedTable node, TContext ctx) { owner.VisitOnRangeOrListPartitionedTable(node, ctx); }
        	override protected void BeforeChildren(OraOnRangeOrListPartitionedTable node, TContext ctx) { owner.BeforeChildrenOnRangeOrListPartitionedTable(node, ctx); }
			override protected void AfterChildren(OraOnRangeOrListPartitionedTable node, TContext ctx){ owner.AfterChildrenOnRangeOrListPartitionedTable(node, ctx); }
        	override protected void EnterNode(OraOnRangeOrListPartitionedTable node, TContext ctx) { owner.EnterNodeOnRangeOrListPartitionedTable(node, ctx); }
			override protected void ExitNode(OraOnRangeOrListPartitionedTable node, TContext ctx){ owner.ExitNodeOnRangeOrListPartitionedTable(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraOptimizeClause nodes to the owner's OptimizeClause methods.
		/// </summary>
		private class OptimizeClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraOptimizeClause, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public OptimizeClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards unchanged. Exceptions from the owner method propagate out of this
			/// call.
			/// </summary>
			override protected void Visit(OraOptimizeClause node, TContext ctx) { owner.VisitOptimizeClause(node, ctx); }
        	override protected void BeforeChildren(OraOptimizeClause node, TContext ctx) { owner.BeforeChildrenOptimizeClause(node, ctx); }
			override protected void AfterChildren(OraOptimizeClause node, TContext ctx){ owner.AfterChildrenOptimizeClause(node, ctx); }
        	override protected void EnterNode(OraOptimizeClause node, TContext ctx) { owner.EnterNodeOptimizeClause(node, ctx); }
			override protected void ExitNode(OraOptimizeClause node, TContext ctx){ owner.ExitNodeOptimizeClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraPolicyClause nodes to the owner's PolicyClause methods.
		/// </summary>
		private class PolicyClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraPolicyClause, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public PolicyClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// The node and context go through unmodified; this delegate reads and writes neither.
			/// </summary>
			override protected void Visit(OraPolicyClause node, TContext ctx) { owner.VisitPolicyClause(node, ctx); }
        	override protected void BeforeChildren(OraPolicyClause node, TContext ctx) { owner.BeforeChildrenPolicyClause(node, ctx); }
			override protected void AfterChildren(OraPolicyClause node, TContext ctx){ owner.AfterChildrenPolicyClause(node, ctx); }
        	override protected void EnterNode(OraPolicyClause node, TContext ctx) { owner.EnterNodePolicyClause(node, ctx); }
			override protected void ExitNode(OraPolicyClause node, TContext ctx){ owner.ExitNodePolicyClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraSegmentAttrOrIndexCompression nodes to the owner methods with
		/// that suffix.
		/// </summary>
		private class SegmentAttrOrIndexCompressionDelegate : Zenletia.Common.Tools.AstDelegate<OraSegmentAttrOrIndexCompression, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public SegmentAttrOrIndexCompressionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards directly. The readonly owner field guarantees the call always reaches
			/// the provider this delegate was built with.
			/// </summary>
			override protected void Visit(OraSegmentAttrOrIndexCompression node, TContext ctx) { owner.VisitSegmentAttrOrIndexCompression(node, ctx); }
        	override protected void BeforeChildren(OraSegmentAttrOrIndexCompression node, TContext ctx) { owner.BeforeChildrenSegmentAttrOrIndexCompression(node, ctx); }
			override protected void AfterChildren(OraSegmentAttrOrIndexCompression node, TContext ctx){ owner.AfterChildrenSegmentAttrOrIndexCompression(node, ctx); }
        	override protected void EnterNode(OraSegmentAttrOrIndexCompression node, TContext ctx) { owner.EnterNodeSegmentAttrOrIndexCompression(node, ctx); }
			override protected void ExitNode(OraSegmentAttrOrIndexCompression node, TContext ctx){ owner.ExitNodeSegmentAttrOrIndexCompression(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraTableIndexClause nodes to the owner's TableIndexClause
		/// methods.
		/// </summary>
		private class TableIndexClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraTableIndexClause, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public TableIndexClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// The call goes to the owner with no type test, because the generic base already
			/// narrows the node to OraTableIndexClause.
			/// </summary>
			override protected void Visit(OraTableIndexClause node, TContext ctx) { owner.VisitTableIndexClause(node, ctx); }
        	override protected void BeforeChildren(OraTableIndexClause node, TContext ctx) { owner.BeforeChildrenTableIndexClause(node, ctx); }
			override protected void AfterChildren(OraTableIndexClause node, TContext ctx){ owner.AfterChildrenTableIndexClause(node, ctx); }
        	override protected void EnterNode(OraTableIndexClause node, TContext ctx) { owner.EnterNodeTableIndexClause(node, ctx); }
			override protected void ExitNode(OraTableIndexClause node, TContext ctx){ owner.ExitNodeTableIndexClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraTieringClause nodes to the owner's TieringClause methods.
		/// </summary>
		private class TieringClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraTieringClause, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public TieringClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit passes the tiering clause node and context on as received.
			/// </summary>
			override protected void Visit(OraTieringClause node, TContext ctx) { owner.VisitTieringClause(node, ctx); }
        	override protected void BeforeChildren(OraTieringClause node, TContext ctx) { owner.BeforeChildrenTieringClause(node, ctx); }
			override protected void AfterChildren(OraTieringClause node, TContext ctx){ owner.AfterChildrenTieringClause(node, ctx); }
        	override protected void EnterNode(OraTieringClause node, TContext ctx) { owner.EnterNodeTieringClause(node, ctx); }
			override protected void ExitNode(OraTieringClause node, TContext ctx){ owner.ExitNodeTieringClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraTrackingStatisticsClause nodes to the owner methods with that
		/// suffix.
		/// </summary>
		private class TrackingStatisticsClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraTrackingStatisticsClause, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public TrackingStatisticsClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Forwards Visit. The void return means the owner reports anything it computes through
			/// ctx or its own fields.
			/// </summary>
			override protected void Visit(OraTrackingStatisticsClause node, TContext ctx) { owner.VisitTrackingStatisticsClause(node, ctx); }
        	override protected void BeforeChildren(OraTrackingStatisticsClause node, TContext ctx) { owner.BeforeChildrenTrackingStatisticsClause(node, ctx); }
			override protected void AfterChildren(OraTrackingStatisticsClause node, TContext ctx){ owner.AfterChildrenTrackingStatisticsClause(node, ctx); }
        	override protected void EnterNode(OraTrackingStatisticsClause node, TContext ctx) { owner.EnterNodeTrackingStatisticsClause(node, ctx); }
			override protected void ExitNode(OraTrackingStatisticsClause node, TContext ctx){ owner.ExitNodeTrackingStatisticsClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraUsableUnusableOption nodes to the owner's UsableUnusableOption
		/// methods.
		/// </summary>
		private class UsableUnusableOptionDelegate : Zenletia.Common.Tools.AstDelegate<OraUsableUnusableOption, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public UsableUnusableOptionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// One-line forward. Behaviour for this node type is changed in the provider method,
			/// not in this class.
			/// </summary>
			override protected void Visit(OraUsableUnusableOption node, TContext ctx) { owner.VisitUsableUnusableOption(node, ctx); }
        	override protected void BeforeChildren(OraUsableUnusableOption node, TContext ctx) { owner.BeforeChildrenUsableUnusableOption(node, ctx); }
			override protected void AfterChildren(OraUsableUnusableOption node, TContext ctx){ owner.AfterChildrenUsableUnusableOption(node, ctx); }
        	override protected void EnterNode(OraUsableUnusableOption node, TContext ctx) { owner.EnterNodeUsableUnusableOption(node, ctx); }
			override protected void ExitNode(OraUsableUnusableOption node, TContext ctx){ owner.ExitNodeUsableUnusableOption(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraMergeInsertRecordBody nodes to the owner's
		/// MergeInsertRecordBody methods.
		/// </summary>
		private class MergeInsertRecordBodyDelegate : Zenletia.Common.Tools.AstDelegate<OraMergeInsertRecordBody, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public MergeInsertRecordBodyDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards the node and context to the owner unchanged.
			/// </summary>
			override protected void Visit(OraMergeInsertRecordBody node, TContext ctx) { owner.VisitMergeInsertRecordBody(node, ctx); }
        	override protected void BeforeChildren(OraMergeInsertRecordBody node, TContext ctx) { owner.BeforeChildrenMergeInsertRecordBody(node, ctx); }
			override protected void AfterChildren(OraMergeInsertRecordBody node, TContext ctx){ owner.AfterChildrenMergeInsertRecordBody(node, ctx); }
        	override protected void EnterNode(OraMergeInsertRecordBody node, TContext ctx) { owner.EnterNodeMergeInsertRecordBody(node, ctx); }
			override protected void ExitNode(OraMergeInsertRecordBody node, TContext ctx){ owner.ExitNodeMergeInsertRecordBody(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraAtDbLinkName nodes to the owner's AtDbLinkName methods.
		/// </summary>
		private class AtDbLinkNameDelegate : Zenletia.Common.Tools.AstDelegate<OraAtDbLinkName, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public AtDbLinkNameDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// The owner's AtDbLinkName methods are the only code reached from this delegate's
			/// hooks.
			/// </summary>
			override protected void Visit(OraAtDbLinkName node, TContext ctx) { owner.VisitAtDbLinkName(node, ctx); }
        	override protected void BeforeChildren(OraAtDbLinkName node, TContext ctx) { owner.BeforeChildrenAtDbLinkName(node, ctx); }
			override protected void AfterChildren(OraAtDbLinkName node, TContext ctx){ owner.AfterChildrenAtDbLinkName(node, ctx); }
        	override protected void EnterNode(OraAtDbLinkName node, TContext ctx) { owner.EnterNodeAtDbLinkName(node, ctx); }
			override protected void ExitNode(OraAtDbLinkName node, TContext ctx){ owner.ExitNodeAtDbLinkName(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraAggregateClause nodes to the owner's AggregateClause methods.
		/// </summary>
		private class AggregateClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraAggregateClause, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public AggregateClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards with the node typed as OraAggregateClause and the context as given.
			/// </summary>
			override protected void Visit(OraAggregateClause node, TContext ctx) { owner.VisitAggregateClause(node, ctx); }
        	override protected void BeforeChildren(OraAggregateClause node, TContext ctx) { owner.BeforeChildrenAggregateClause(node, ctx); }
			override protected void AfterChildren(OraAggregateClause node, TContext ctx){ owner.AfterChildrenAggregateClause(node, ctx); }
        	override protected void EnterNode(OraAggregateClause node, TContext ctx) { owner.EnterNodeAggregateClause(node, ctx); }
			override protected void ExitNode(OraAggregateClause node, TContext ctx){ owner.ExitNodeAggregateClause(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraArrobaDblink nodes to the owner's methods with the
		/// ArrobaDblink suffix.
		/// </summary>
		private class ArrobaDblinkDelegate : Zenletia.Common.Tools.AstDelegate<OraArrobaDblink, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public ArrobaDblinkDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Each override in this class makes exactly one owner call. This delegate adds no
			/// order or condition of its own.
			/// </summary>
			override protected void Visit(OraArrobaDblink node, TContext ctx) { owner.VisitArrobaDblink(node, ctx); }
        	override protected void BeforeChildren(OraArrobaDblink node, TContext ctx) { owner.BeforeChildrenArrobaDblink(node, ctx); }
			override protected void AfterChildren(OraArrobaDblink node, TContext ctx){ owner.AfterChildrenArrobaDblink(node, ctx); }
        	override protected void EnterNode(OraArrobaDblink node, TContext ctx) { owner.EnterNodeArrobaDblink(node, ctx); }
			override protected void ExitNode(OraArrobaDblink node, TContext ctx){ owner.ExitNodeArrobaDblink(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraArrobaDblinkOrPartition nodes, a type separate from
		/// OraArrobaDblink above. Each node type gets its own owner methods.
		/// </summary>
		private class ArrobaDblinkOrPartitionDelegate : Zenletia.Common.Tools.AstDelegate<OraArrobaDblinkOrPartition, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public ArrobaDblinkOrPartitionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit forwards to VisitArrobaDblinkOrPartition, not to the ArrobaDblink handlers, so
			/// the two node types never share a handler through this class.
			/// </summary>
			override protected void Visit(OraArrobaDblinkOrPartition node, TContext ctx) { owner.VisitArrobaDblinkOrPartition(node, ctx); }
        	override protected void BeforeChildren(OraArrobaDblinkOrPartition node, TContext ctx) { owner.BeforeChildrenArrobaDblinkOrPartition(node, ctx); }
			override protected void AfterChildren(OraArrobaDblinkOrPartition node, TContext ctx){ owner.AfterChildrenArrobaDblinkOrPartition(node, ctx); }
        	override protected void EnterNode(OraArrobaDblinkOrPartition node, TContext ctx) { owner.EnterNodeArrobaDblinkOrPartition(node, ctx); }
			override protected void ExitNode(OraArrobaDblinkOrPartition node, TContext ctx){ owner.ExitNodeArrobaDblinkOrPartition(node, ctx); }
		}
		/// <summary>
		/// Forwards the hooks for OraAsAlias nodes to the owner's AsAlias methods.
		/// </summary>
		private class AsAliasDelegate : Zenletia.Common.Tools.AstDelegate<OraAsAlias, TContext>
		{
		  	private readonly OraDelegateProvider<TContext>  owner;
        	public AsAliasDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Visit passes the alias node and context on unchanged.
			/// </summary>
			override protected void Visit(OraAsAlias node, TContext ctx) { owner.VisitAsAlias(node, ctx); }
        	override protected void BeforeChildren(OraAsAlias node, TContext ctx) { owner.BeforeChildrenAsAlias(node, ctx); }
			override protected void AfterChildren(OraAsAlias node, TContext ctx){ owner.AfterChildrenAsAlias(node, ctx); }
        	override protected void EnterNode(OraAsAlias node, TContext ctx) { owner.EnterNodeAsAlias(node, ctx); }
			override protected void ExitNode(OraAsAlias node, TContext ctx){ owner.ExitNodeAsAlias(node, ctx); }
		}
		private partial class ByDefaultDelegate : Zenletia.Common.Tools.AstDelegate<OraByDefault, TContext>
		{
			/// <summary>
			/// Holds the provider for ByDefaultDelegate, set once in the constructor below like in
			/// the other delegates.
			/// </summary>
			private readonly OraDelegateProvider<TContext>  owner;
        	/// <summary>
        	/// Same construction as the other delegates: the request goes to the base and the owner
        	/// is stored for forwarding.
        	/// </summary>
        	public ByDefaultDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        	{
        		this.owner = owner;
        	}
			/// <summary>
			/// Unlike the other delegates, this casts the node to Miberia.AnsiSql.AST.SqlByDefault
			/// first, so the owner method called is the one declared for that ANSI type. An
			/// OraByDefault node is therefore handled by the same provider entry point that takes
			/// SqlByDefault.
			/// </summary>
			override protected void Visit(OraByDefault node, TContext ctx) { owner.VisitByDefault((Miberia.AnsiSql.AST.SqlByDefault)node, ctx); }
			/// <summary>
			/// BeforeChildren applies the same cast as Visit, so both forwarded hooks reach owner
			/// methods typed for SqlByDefault. This declaration forwards only Visit and
			/// BeforeChildren.
			/// </summary>
			override protected void BeforeChildren(OraByDefault node, TContext ctx){ owner.BeforeChildrenByDefault((Miberia.AnsiSql.AST.SqlByDefault)node, ctx); }
		}
	}
}
