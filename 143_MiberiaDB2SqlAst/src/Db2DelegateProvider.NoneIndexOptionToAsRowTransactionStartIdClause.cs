/*
 * Forwards visitor hooks for nineteen DB2 syntax-tree node types to the hooks of broader node
 * kinds, as one part of the partial, abstract Db2DelegateProvider class. Each region pairs one
 * node type with virtual hooks for the VisitorRequest kinds Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each hook carries a DelegateRequest attribute and passes its node and
 * context unchanged to the same-named hook of a general kind: Compound, UsingStogroupElement,
 * UsingSpecificationValue or GeneratedClauseValue. No state is kept and no hook calls another hook
 * of its own node, so the order in which they run comes from the caller.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region Db2NoneIndexOption
		/// <summary>
		/// All attributes here share the first value 1. The second value is the same for every hook
		/// of one node type and rises by one per region, from 68 here to 86 in the last one. When
		/// copying a region, change both the second value and the node type together, or two node
		/// types end up with matching attribute pairs.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.Visit)]
		protected virtual void VisitNoneIndexOption(Db2NoneIndexOption node, TContext ctx) { VisitCompound(node, ctx); }
		/// <summary>
		/// Only forwards. A subclass that overrides BeforeChildrenCompound changes this node as
		/// well, unless it also overrides this method, which then takes precedence for
		/// Db2NoneIndexOption alone.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNoneIndexOption(Db2NoneIndexOption node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		/// <summary>
		/// AfterChildren counterpart. The context is handed on untouched, so whatever the general
		/// hook does to it is what this node gets.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNoneIndexOption(Db2NoneIndexOption node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// EnterNode forwards like the other hooks. Overriding it without calling the Compound hook
		/// skips whatever that hook does for this node.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNoneIndexOption(Db2NoneIndexOption node, TContext ctx) { EnterNodeCompound(node, ctx); }
		/// <summary>
		/// ExitNode counterpart. Return type is void for every hook here, so results can only
		/// travel through ctx.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNoneIndexOption(Db2NoneIndexOption node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2NullKeys
		/// <summary>
		/// Db2NullKeys uses pair 1, 69 and, like the region above, falls back to the Compound hooks
		/// for all five requests.
		/// </summary>
		[DelegateRequest(1, 69, VisitorRequest.Visit)]
		protected virtual void VisitNullKeys(Db2NullKeys node, TContext ctx) { VisitCompound(node, ctx); }
		/// <summary>
		/// Forwarding keeps Db2NullKeys on the same default path as every other node type that
		/// calls BeforeChildrenCompound.
		/// </summary>
		[DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNullKeys(Db2NullKeys node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNullKeys(Db2NullKeys node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Overriding this method is the narrow way to change entry handling for Db2NullKeys
		/// without touching other nodes routed to EnterNodeCompound.
		/// </summary>
		[DelegateRequest(1, 69, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNullKeys(Db2NullKeys node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 69, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNullKeys(Db2NullKeys node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2Padded
		/// <summary>
		/// Db2Padded takes pair 1, 70. Its hooks have the same shape as the Compound-forwarding
		/// regions above, so changes to those general hooks reach it too.
		/// </summary>
		[DelegateRequest(1, 70, VisitorRequest.Visit)]
		protected virtual void VisitPadded(Db2Padded node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPadded(Db2Padded node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPadded(Db2Padded node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// A subclass that wants both the general behavior and its own work should call base here
		/// or call EnterNodeCompound itself.
		/// </summary>
		[DelegateRequest(1, 70, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePadded(Db2Padded node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 70, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePadded(Db2Padded node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2PageSplit
		/// <summary>
		/// Db2PageSplit takes pair 1, 71 and forwards each request to the Compound hook of the same
		/// name.
		/// </summary>
		[DelegateRequest(1, 71, VisitorRequest.Visit)]
		protected virtual void VisitPageSplit(Db2PageSplit node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPageSplit(Db2PageSplit node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPageSplit(Db2PageSplit node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Entry hook for page-split nodes, with no handling of its own beyond the general hook.
		/// </summary>
		[DelegateRequest(1, 71, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePageSplit(Db2PageSplit node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 71, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePageSplit(Db2PageSplit node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2PartitionByIndexElement
		/// <summary>
		/// Db2PartitionByIndexElement takes pair 1, 72. Its name is close to the next region's, but
		/// the two have separate pairs and separate overridable hooks.
		/// </summary>
		[DelegateRequest(1, 72, VisitorRequest.Visit)]
		protected virtual void VisitPartitionByIndexElement(Db2PartitionByIndexElement node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionByIndexElement(Db2PartitionByIndexElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionByIndexElement(Db2PartitionByIndexElement node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// EnterNode for the element type only; the option type below is handled by its own method.
		/// </summary>
		[DelegateRequest(1, 72, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionByIndexElement(Db2PartitionByIndexElement node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 72, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionByIndexElement(Db2PartitionByIndexElement node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2PartitionByIndexOption
		/// <summary>
		/// Db2PartitionByIndexOption takes pair 1, 73, one above the element region, and uses the
		/// same Compound fallbacks.
		/// </summary>
		[DelegateRequest(1, 73, VisitorRequest.Visit)]
		protected virtual void VisitPartitionByIndexOption(Db2PartitionByIndexOption node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionByIndexOption(Db2PartitionByIndexOption node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionByIndexOption(Db2PartitionByIndexOption node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Overriding here leaves Db2PartitionByIndexElement unaffected, since each type has its
		/// own virtual method.
		/// </summary>
		[DelegateRequest(1, 73, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionByIndexOption(Db2PartitionByIndexOption node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 73, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionByIndexOption(Db2PartitionByIndexOption node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2Partitioned
		/// <summary>
		/// Db2Partitioned takes pair 1, 74 and forwards all five requests to the Compound hooks.
		/// </summary>
		[DelegateRequest(1, 74, VisitorRequest.Visit)]
		protected virtual void VisitPartitioned(Db2Partitioned node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitioned(Db2Partitioned node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitioned(Db2Partitioned node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Entry hook; ctx passes straight through to EnterNodeCompound.
		/// </summary>
		[DelegateRequest(1, 74, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitioned(Db2Partitioned node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 74, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitioned(Db2Partitioned node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2PiecesizeInteger
		/// <summary>
		/// Db2PiecesizeInteger takes pair 1, 75. Its hooks forward to the Compound hooks unchanged,
		/// the same as the option nodes around it.
		/// </summary>
		[DelegateRequest(1, 75, VisitorRequest.Visit)]
		protected virtual void VisitPiecesizeInteger(Db2PiecesizeInteger node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPiecesizeInteger(Db2PiecesizeInteger node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPiecesizeInteger(Db2PiecesizeInteger node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Nothing is read from the node before it is forwarded, so the general hook sees exactly
		/// the node it was given.
		/// </summary>
		[DelegateRequest(1, 75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePiecesizeInteger(Db2PiecesizeInteger node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePiecesizeInteger(Db2PiecesizeInteger node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2Priqty
		/// <summary>
		/// Db2Priqty takes pair 1, 76. Unlike the regions above, it forwards to the
		/// UsingStogroupElement hooks, so overriding the Compound hooks does not reach it through
		/// these methods.
		/// </summary>
		[DelegateRequest(1, 76, VisitorRequest.Visit)]
		protected virtual void VisitPriqty(Db2Priqty node, TContext ctx) { VisitUsingStogroupElement(node, ctx); }
		/// <summary>
		/// Db2Priqty and Db2Secqty both forward to the UsingStogroupElement hooks. A change in a
		/// UsingStogroupElement hook affects both of them unless one overrides its own method.
		/// </summary>
		[DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPriqty(Db2Priqty node, TContext ctx) { BeforeChildrenUsingStogroupElement(node, ctx); }
		[DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPriqty(Db2Priqty node, TContext ctx) { AfterChildrenUsingStogroupElement(node, ctx); }
		/// <summary>
		/// Entry hook for Db2Priqty. It goes to EnterNodeUsingStogroupElement rather than
		/// EnterNodeCompound.
		/// </summary>
		[DelegateRequest(1, 76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePriqty(Db2Priqty node, TContext ctx) { EnterNodeUsingStogroupElement(node, ctx); }
		[DelegateRequest(1, 76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePriqty(Db2Priqty node, TContext ctx) { ExitNodeUsingStogroupElement(node, ctx); }
		#endregion

		#region Db2RandomOption
		/// <summary>
		/// Db2RandomOption takes pair 1, 77 and goes back to the Compound hooks, the same as the
		/// option regions before Db2Priqty.
		/// </summary>
		[DelegateRequest(1, 77, VisitorRequest.Visit)]
		protected virtual void VisitRandomOption(Db2RandomOption node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRandomOption(Db2RandomOption node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRandomOption(Db2RandomOption node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Entry hook for Db2RandomOption; it forwards to EnterNodeCompound with no handling of its
		/// own.
		/// </summary>
		[DelegateRequest(1, 77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRandomOption(Db2RandomOption node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRandomOption(Db2RandomOption node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2ReverseScans
		/// <summary>
		/// Db2ReverseScans takes pair 1, 78 and forwards to the Compound hooks.
		/// </summary>
		[DelegateRequest(1, 78, VisitorRequest.Visit)]
		protected virtual void VisitReverseScans(Db2ReverseScans node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReverseScans(Db2ReverseScans node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReverseScans(Db2ReverseScans node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Overriding this method affects only Db2ReverseScans; the Compound hook it calls is also
		/// reached by many other regions here.
		/// </summary>
		[DelegateRequest(1, 78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReverseScans(Db2ReverseScans node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReverseScans(Db2ReverseScans node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2Secqty
		/// <summary>
		/// Db2Secqty takes pair 1, 79 and, like Db2Priqty, forwards to the UsingStogroupElement
		/// hooks rather than the Compound ones.
		/// </summary>
		[DelegateRequest(1, 79, VisitorRequest.Visit)]
		protected virtual void VisitSecqty(Db2Secqty node, TContext ctx) { VisitUsingStogroupElement(node, ctx); }
		[DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSecqty(Db2Secqty node, TContext ctx) { BeforeChildrenUsingStogroupElement(node, ctx); }
		[DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSecqty(Db2Secqty node, TContext ctx) { AfterChildrenUsingStogroupElement(node, ctx); }
		/// <summary>
		/// Entry hook; it goes to the UsingStogroupElement hook shared with Db2Priqty.
		/// </summary>
		[DelegateRequest(1, 79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSecqty(Db2Secqty node, TContext ctx) { EnterNodeUsingStogroupElement(node, ctx); }
		[DelegateRequest(1, 79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSecqty(Db2Secqty node, TContext ctx) { ExitNodeUsingStogroupElement(node, ctx); }
		#endregion

		#region Db2SpecificationOnly
		/// <summary>
		/// Db2SpecificationOnly takes pair 1, 80 and forwards all five requests to the Compound
		/// hooks.
		/// </summary>
		[DelegateRequest(1, 80, VisitorRequest.Visit)]
		protected virtual void VisitSpecificationOnly(Db2SpecificationOnly node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSpecificationOnly(Db2SpecificationOnly node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSpecificationOnly(Db2SpecificationOnly node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Entry hook for Db2SpecificationOnly; it forwards to EnterNodeCompound.
		/// </summary>
		[DelegateRequest(1, 80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSpecificationOnly(Db2SpecificationOnly node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSpecificationOnly(Db2SpecificationOnly node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2UsingSpecification
		/// <summary>
		/// Db2UsingSpecification takes pair 1, 81 and forwards to the Compound hooks. It does not
		/// go through the UsingSpecificationValue hooks that the next two regions use.
		/// </summary>
		[DelegateRequest(1, 81, VisitorRequest.Visit)]
		protected virtual void VisitUsingSpecification(Db2UsingSpecification node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(1, 81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingSpecification(Db2UsingSpecification node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(1, 81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingSpecification(Db2UsingSpecification node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// Entry hook for Db2UsingSpecification, routed to EnterNodeCompound.
		/// </summary>
		[DelegateRequest(1, 81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingSpecification(Db2UsingSpecification node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(1, 81, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingSpecification(Db2UsingSpecification node, TContext ctx) { ExitNodeCompound(node, ctx); }
		#endregion

		#region Db2UsingStogroup
		/// <summary>
		/// Db2UsingStogroup takes pair 1, 82 and forwards to the UsingSpecificationValue hooks,
		/// which Db2VcatCatalogName shares.
		/// </summary>
		[DelegateRequest(1, 82, VisitorRequest.Visit)]
		protected virtual void VisitUsingStogroup(Db2UsingStogroup node, TContext ctx) { VisitUsingSpecificationValue(node, ctx); }
		[DelegateRequest(1, 82, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingStogroup(Db2UsingStogroup node, TContext ctx) { BeforeChildrenUsingSpecificationValue(node, ctx); }
		[DelegateRequest(1, 82, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingStogroup(Db2UsingStogroup node, TContext ctx) { AfterChildrenUsingSpecificationValue(node, ctx); }
		/// <summary>
		/// Entry hook; a change to EnterNodeUsingSpecificationValue reaches this node and the
		/// catalog-name node alike.
		/// </summary>
		[DelegateRequest(1, 82, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingStogroup(Db2UsingStogroup node, TContext ctx) { EnterNodeUsingSpecificationValue(node, ctx); }
		[DelegateRequest(1, 82, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingStogroup(Db2UsingStogroup node, TContext ctx) { ExitNodeUsingSpecificationValue(node, ctx); }
		#endregion

		#region Db2VcatCatalogName
		/// <summary>
		/// Db2VcatCatalogName takes pair 1, 83 and forwards to the UsingSpecificationValue hooks,
		/// the same as the region above.
		/// </summary>
		[DelegateRequest(1, 83, VisitorRequest.Visit)]
		protected virtual void VisitVcatCatalogName(Db2VcatCatalogName node, TContext ctx) { VisitUsingSpecificationValue(node, ctx); }
		[DelegateRequest(1, 83, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVcatCatalogName(Db2VcatCatalogName node, TContext ctx) { BeforeChildrenUsingSpecificationValue(node, ctx); }
		[DelegateRequest(1, 83, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVcatCatalogName(Db2VcatCatalogName node, TContext ctx) { AfterChildrenUsingSpecificationValue(node, ctx); }
		/// <summary>
		/// Overriding this method separates catalog-name entry handling from the Db2UsingStogroup
		/// handling that shares the general hook.
		/// </summary>
		[DelegateRequest(1, 83, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVcatCatalogName(Db2VcatCatalogName node, TContext ctx) { EnterNodeUsingSpecificationValue(node, ctx); }
		[DelegateRequest(1, 83, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVcatCatalogName(Db2VcatCatalogName node, TContext ctx) { ExitNodeUsingSpecificationValue(node, ctx); }
		#endregion

		#region Db2AsGeneratedExpressionClause
		/// <summary>
		/// Db2AsGeneratedExpressionClause takes pair 1, 84. The explicit cast to
		/// SqlGeneratedClauseValue fixes the argument's compile-time type, so the call binds to the
		/// GeneratedClauseValue overload that takes that type.
		/// </summary>
		[DelegateRequest(1, 84, VisitorRequest.Visit)]
		protected virtual void VisitAsGeneratedExpressionClause(Db2AsGeneratedExpressionClause node, TContext ctx) { VisitGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		/// <summary>
		/// The cast keeps the call bound to the SqlGeneratedClauseValue overload. If the cast were
		/// dropped, overload resolution would work from the node's own type and could bind to a
		/// different overload.
		/// </summary>
		[DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAsGeneratedExpressionClause(Db2AsGeneratedExpressionClause node, TContext ctx) { BeforeChildrenGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		[DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAsGeneratedExpressionClause(Db2AsGeneratedExpressionClause node, TContext ctx) { AfterChildrenGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		/// <summary>
		/// Entry hook with the same cast, so it reaches the GeneratedClauseValue overload for
		/// SqlGeneratedClauseValue.
		/// </summary>
		[DelegateRequest(1, 84, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAsGeneratedExpressionClause(Db2AsGeneratedExpressionClause node, TContext ctx) { EnterNodeGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		[DelegateRequest(1, 84, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAsGeneratedExpressionClause(Db2AsGeneratedExpressionClause node, TContext ctx) { ExitNodeGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		#endregion

		#region Db2AsRowChangeTimestampClause
		/// <summary>
		/// Db2AsRowChangeTimestampClause takes pair 1, 85 and uses the same cast-and-forward
		/// pattern as the expression clause above.
		/// </summary>
		[DelegateRequest(1, 85, VisitorRequest.Visit)]
		protected virtual void VisitAsRowChangeTimestampClause(Db2AsRowChangeTimestampClause node, TContext ctx) { VisitGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		[DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAsRowChangeTimestampClause(Db2AsRowChangeTimestampClause node, TContext ctx) { BeforeChildrenGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		[DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAsRowChangeTimestampClause(Db2AsRowChangeTimestampClause node, TContext ctx) { AfterChildrenGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		/// <summary>
		/// Entry hook; the cast binds the call to the SqlGeneratedClauseValue overload, as in the
		/// other generated-clause regions.
		/// </summary>
		[DelegateRequest(1, 85, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAsRowChangeTimestampClause(Db2AsRowChangeTimestampClause node, TContext ctx) { EnterNodeGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		[DelegateRequest(1, 85, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAsRowChangeTimestampClause(Db2AsRowChangeTimestampClause node, TContext ctx) { ExitNodeGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		#endregion

		#region Db2AsRowTransactionStartIdClause
		/// <summary>
		/// Db2AsRowTransactionStartIdClause takes pair 1, 86. Its Visit hook casts to
		/// SqlGeneratedClauseValue and forwards, the same as the two clause regions before it.
		/// </summary>
		[DelegateRequest(1, 86, VisitorRequest.Visit)]
		protected virtual void VisitAsRowTransactionStartIdClause(Db2AsRowTransactionStartIdClause node, TContext ctx) { VisitGeneratedClauseValue((SqlGeneratedClauseValue)node, ctx); }
		#endregion
	}
}
