namespace Miberia.Ora.Sql.Ast;

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	#region OraHashPartitionByQuantity

	/// <summary>
	/// This region has no Visit hook, only the before/after-children and enter/exit hooks, and each
	/// passes the node to the Compound handler of the same kind.
	/// </summary>
	[DelegateRequest(1, 387, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHashPartitionByQuantity(OraHashPartitionByQuantity node, TContext ctx)
	{
		// Calling the base-kind handler keeps the Compound behaviour for this node. An override
		// that drops this call leaves this node out of whatever the Compound hooks do.
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 387, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHashPartitionByQuantity(OraHashPartitionByQuantity node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 387, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHashPartitionByQuantity(OraHashPartitionByQuantity node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 387, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHashPartitionByQuantity(OraHashPartitionByQuantity node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraIndexingClause

	/// <summary>
	/// Indexing clauses defer to the Clause handlers, not the Compound ones that most partitioning
	/// nodes here use. A Clause override in a derived class therefore also reaches this node.
	/// </summary>
	[DelegateRequest(1, 388, VisitorRequest.Visit)]
	protected virtual void VisitIndexingClause(OraIndexingClause node, TContext ctx)
	{
		// Removing this call means a Clause-level override no longer sees indexing clauses.
		VisitClause(node, ctx);
	}

	[DelegateRequest(1, 388, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIndexingClause(OraIndexingClause node, TContext ctx)
	{
		BeforeChildrenClause(node, ctx);
	}

	[DelegateRequest(1, 388, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIndexingClause(OraIndexingClause node, TContext ctx)
	{
		AfterChildrenClause(node, ctx);
	}

	[DelegateRequest(1, 388, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIndexingClause(OraIndexingClause node, TContext ctx)
	{
		EnterNodeClause(node, ctx);
	}

	[DelegateRequest(1, 388, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIndexingClause(OraIndexingClause node, TContext ctx)
	{
		ExitNodeClause(node, ctx);
	}
	#endregion

	#region OraIndexPartitioningClause

	/// <summary>
	/// Like most nodes in this file, this one falls back to the Compound handlers. Overriding a
	/// Compound hook therefore changes the default for every such node kind here at once.
	/// </summary>
	[DelegateRequest(1, 389, VisitorRequest.Visit)]
	protected virtual void VisitIndexPartitioningClause(OraIndexPartitioningClause node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	/// <summary>
	/// This runs before the node's children. State put into ctx here is seen by every child hook.
	/// </summary>
	[DelegateRequest(1, 389, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIndexPartitioningClause(OraIndexPartitioningClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	/// This runs after all children are handled, so results gathered from the children in ctx are
	/// available here.
	/// </summary>
	[DelegateRequest(1, 389, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIndexPartitioningClause(OraIndexPartitioningClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	/// The enter and exit hooks bracket the whole node. An override of one should keep the matching
	/// call in the other so nesting in ctx stays balanced.
	/// </summary>
	[DelegateRequest(1, 389, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIndexPartitioningClause(OraIndexPartitioningClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 389, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIndexPartitioningClause(OraIndexPartitioningClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraIndividualHashPartitionItem

	/// <summary>
	/// Hash partition items defer to the SubpartsSequence handlers, so they follow any override
	/// made for subpartition sequences rather than the Compound defaults.
	/// </summary>
	[DelegateRequest(1, 390, VisitorRequest.Visit)]
	protected virtual void VisitIndividualHashPartitionItem(OraIndividualHashPartitionItem node, TContext ctx)
	{
		// All five hooks in this region forward to the matching SubpartsSequence hook. Changing
		// only some of them would give this node a mix of SubpartsSequence and custom handling
		// during one traversal.
		VisitSubpartsSequence(node, ctx);
	}

	[DelegateRequest(1, 390, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIndividualHashPartitionItem(OraIndividualHashPartitionItem node, TContext ctx)
	{
		BeforeChildrenSubpartsSequence(node, ctx);
	}

	[DelegateRequest(1, 390, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIndividualHashPartitionItem(OraIndividualHashPartitionItem node, TContext ctx)
	{
		AfterChildrenSubpartsSequence(node, ctx);
	}

	[DelegateRequest(1, 390, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIndividualHashPartitionItem(OraIndividualHashPartitionItem node, TContext ctx)
	{
		EnterNodeSubpartsSequence(node, ctx);
	}

	[DelegateRequest(1, 390, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIndividualHashPartitionItem(OraIndividualHashPartitionItem node, TContext ctx)
	{
		ExitNodeSubpartsSequence(node, ctx);
	}
	#endregion

	#region OraIndividualHashPartitions

	/// <summary>
	/// This is the container for the individual hash partition items above. It uses the Compound
	/// handlers, while each item uses the SubpartsSequence ones.
	/// </summary>
	[DelegateRequest(1, 391, VisitorRequest.Visit)]
	protected virtual void VisitIndividualHashPartitions(OraIndividualHashPartitions node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 391, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIndividualHashPartitions(OraIndividualHashPartitions node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 391, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIndividualHashPartitions(OraIndividualHashPartitions node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 391, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIndividualHashPartitions(OraIndividualHashPartitions node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 391, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIndividualHashPartitions(OraIndividualHashPartitions node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraListPartition

	/// <summary>
	/// List partitions defer to the TablePartitioningClause handlers. An override there applies to
	/// list partitions too unless it is overridden again here.
	/// </summary>
	[DelegateRequest(1, 392, VisitorRequest.Visit)]
	protected virtual void VisitListPartition(OraListPartition node, TContext ctx)
	{
		// Keep the fallback kind the same across all five hooks so that enter, before-children,
		// after-children and exit pair up on the same base handlers.
		VisitTablePartitioningClause(node, ctx);
	}

	[DelegateRequest(1, 392, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenListPartition(OraListPartition node, TContext ctx)
	{
		BeforeChildrenTablePartitioningClause(node, ctx);
	}

	[DelegateRequest(1, 392, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenListPartition(OraListPartition node, TContext ctx)
	{
		AfterChildrenTablePartitioningClause(node, ctx);
	}

	[DelegateRequest(1, 392, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeListPartition(OraListPartition node, TContext ctx)
	{
		// The enter hook pairs with the exit hook below. An override of one usually needs a
		// matching override of the other to keep any state in ctx balanced.
		EnterNodeTablePartitioningClause(node, ctx);
	}

	[DelegateRequest(1, 392, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeListPartition(OraListPartition node, TContext ctx)
	{
		ExitNodeTablePartitioningClause(node, ctx);
	}
	#endregion

	#region OraListPartitionDescription

	/// <summary>
	/// List partition descriptions use the Compound handlers, not the TablePartitioningClause ones
	/// that list partitions use.
	/// </summary>
	[DelegateRequest(1, 393, VisitorRequest.Visit)]
	protected virtual void VisitListPartitionDescription(OraListPartitionDescription node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 393, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenListPartitionDescription(OraListPartitionDescription node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 393, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenListPartitionDescription(OraListPartitionDescription node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 393, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeListPartitionDescription(OraListPartitionDescription node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 393, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeListPartitionDescription(OraListPartitionDescription node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraListPartitionItem

	[DelegateRequest(1, 394, VisitorRequest.Visit)]
	protected virtual void VisitListPartitionItem(OraListPartitionItem node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 394, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenListPartitionItem(OraListPartitionItem node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 394, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenListPartitionItem(OraListPartitionItem node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 394, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeListPartitionItem(OraListPartitionItem node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 394, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeListPartitionItem(OraListPartitionItem node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraListValues

	/// <summary>
	/// List values, their clause and their specification all default to Compound. Overriding
	/// Compound treats all three the same unless one is overridden here.
	/// </summary>
	[DelegateRequest(1, 395, VisitorRequest.Visit)]
	protected virtual void VisitListValues(OraListValues node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 395, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenListValues(OraListValues node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 395, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenListValues(OraListValues node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 395, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeListValues(OraListValues node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 395, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeListValues(OraListValues node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraListValuesClause

	[DelegateRequest(1, 396, VisitorRequest.Visit)]
	protected virtual void VisitListValuesClause(OraListValuesClause node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 396, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenListValuesClause(OraListValuesClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 396, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenListValuesClause(OraListValuesClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 396, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeListValuesClause(OraListValuesClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 396, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeListValuesClause(OraListValuesClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraListValuesSpecification

	[DelegateRequest(1, 397, VisitorRequest.Visit)]
	protected virtual void VisitListValuesSpecification(OraListValuesSpecification node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 397, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenListValuesSpecification(OraListValuesSpecification node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 397, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenListValuesSpecification(OraListValuesSpecification node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 397, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeListValuesSpecification(OraListValuesSpecification node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 397, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeListValuesSpecification(OraListValuesSpecification node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraNullOrLiteral

	/// <summary>
	/// Null-or-literal values inside list partitions default to Compound like other list value
	/// nodes.
	/// </summary>
	[DelegateRequest(1, 398, VisitorRequest.Visit)]
	protected virtual void VisitNullOrLiteral(OraNullOrLiteral node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 398, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNullOrLiteral(OraNullOrLiteral node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 398, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNullOrLiteral(OraNullOrLiteral node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 398, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNullOrLiteral(OraNullOrLiteral node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 398, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNullOrLiteral(OraNullOrLiteral node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraOverFlow

	/// <summary>
	/// Overflow nodes defer to the TablePartitionDescriptionItem handlers, so they are handled like
	/// any other partition description item by default.
	/// </summary>
	[DelegateRequest(1, 399, VisitorRequest.Visit)]
	protected virtual void VisitOverFlow(OraOverFlow node, TContext ctx)
	{
		// Dropping this call removes overflow nodes from whatever a TablePartitionDescriptionItem
		// override does.
		VisitTablePartitionDescriptionItem(node, ctx);
	}

	[DelegateRequest(1, 399, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOverFlow(OraOverFlow node, TContext ctx)
	{
		BeforeChildrenTablePartitionDescriptionItem(node, ctx);
	}

	[DelegateRequest(1, 399, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOverFlow(OraOverFlow node, TContext ctx)
	{
		AfterChildrenTablePartitionDescriptionItem(node, ctx);
	}

	[DelegateRequest(1, 399, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOverFlow(OraOverFlow node, TContext ctx)
	{
		EnterNodeTablePartitionDescriptionItem(node, ctx);
	}

	[DelegateRequest(1, 399, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOverFlow(OraOverFlow node, TContext ctx)
	{
		ExitNodeTablePartitionDescriptionItem(node, ctx);
	}
	#endregion

	#region OraOverFlowStoreIn

	/// <summary>
	/// The store-in part of an overflow defers to Compound, not to TablePartitionDescriptionItem
	/// like its overflow node does. The two are not handled alike by default.
	/// </summary>
	[DelegateRequest(1, 400, VisitorRequest.Visit)]
	protected virtual void VisitOverFlowStoreIn(OraOverFlowStoreIn node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 400, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOverFlowStoreIn(OraOverFlowStoreIn node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 400, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOverFlowStoreIn(OraOverFlowStoreIn node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 400, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOverFlowStoreIn(OraOverFlowStoreIn node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 400, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOverFlowStoreIn(OraOverFlowStoreIn node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraPartitionByInterval

	/// <summary>
	/// Interval and range partitioning both default to Compound. An override needed for only one
	/// kind belongs in that kind's hook, not in Compound.
	/// </summary>
	[DelegateRequest(1, 401, VisitorRequest.Visit)]
	protected virtual void VisitPartitionByInterval(OraPartitionByInterval node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 401, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPartitionByInterval(OraPartitionByInterval node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 401, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPartitionByInterval(OraPartitionByInterval node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 401, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePartitionByInterval(OraPartitionByInterval node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 401, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePartitionByInterval(OraPartitionByInterval node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraPartitionByRange

	[DelegateRequest(1, 402, VisitorRequest.Visit)]
	protected virtual void VisitPartitionByRange(OraPartitionByRange node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 402, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPartitionByRange(OraPartitionByRange node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 402, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPartitionByRange(OraPartitionByRange node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 402, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePartitionByRange(OraPartitionByRange node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 402, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePartitionByRange(OraPartitionByRange node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraRangePartitionDesc

	/// <summary>
	/// Range partition descriptions default to Compound.
	/// </summary>
	[DelegateRequest(1, 403, VisitorRequest.Visit)]
	protected virtual void VisitRangePartitionDesc(OraRangePartitionDesc node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 403, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangePartitionDesc(OraRangePartitionDesc node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 403, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangePartitionDesc(OraRangePartitionDesc node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 403, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangePartitionDesc(OraRangePartitionDesc node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 403, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangePartitionDesc(OraRangePartitionDesc node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraPartitionDescOptions

	/// <summary>
	/// Partition description options default to Compound.
	/// </summary>
	[DelegateRequest(1, 404, VisitorRequest.Visit)]
	protected virtual void VisitPartitionDescOptions(OraPartitionDescOptions node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 404, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPartitionDescOptions(OraPartitionDescOptions node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 404, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPartitionDescOptions(OraPartitionDescOptions node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 404, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePartitionDescOptions(OraPartitionDescOptions node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 404, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePartitionDescOptions(OraPartitionDescOptions node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion

	#region OraReadOnlyClause

	/// <summary>
	/// Read-only clauses defer to the Clause handlers, the same as indexing clauses. A Clause
	/// override affects both.
	/// </summary>
	[DelegateRequest(1, 405, VisitorRequest.Visit)]
	protected virtual void VisitReadOnlyClause(OraReadOnlyClause node, TContext ctx)
	{
		// Without this call a Clause-level Visit override would not run for read-only clauses.
		VisitClause(node, ctx);
	}

	[DelegateRequest(1, 405, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReadOnlyClause(OraReadOnlyClause node, TContext ctx)
	{
		BeforeChildrenClause(node, ctx);
	}

	[DelegateRequest(1, 405, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReadOnlyClause(OraReadOnlyClause node, TContext ctx)
	{
		AfterChildrenClause(node, ctx);
	}

	[DelegateRequest(1, 405, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReadOnlyClause(OraReadOnlyClause node, TContext ctx)
	{
		EnterNodeClause(node, ctx);
	}

	[DelegateRequest(1, 405, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReadOnlyClause(OraReadOnlyClause node, TContext ctx)
	{
		ExitNodeClause(node, ctx);
	}
	#endregion
}
