/*
 * Maps Td syntax-tree node kinds onto visitor hooks: for each node kind listed, virtual methods
 * tagged with DelegateRequest fill VisitorRequest slots such as Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Every hook does nothing of its own and forwards the node
 * and context unchanged to the same-slot hook of a broader kind: Compound,
 * AbstractRangeExpression, AlterPartitioning, AlterTableAction or AlterTableAlterOptions. A
 * subclass can handle a whole family in the broader hook and single out one kind by overriding its
 * specific method. Any state shared during a traversal lives in the TContext object, which must be
 * a reference type.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Base class of the delegate provider defined for the <c>Td</c> tree
/// </summary>
[DelegateProviderRoot(1, 871)]
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
{
	/// <summary>
	/// Binds the provider to TdLanguageServices.Instance, so a subclass that needs no other
	/// language services can call this constructor without arguments.
	/// </summary>
	protected TdDelegateProvider() : base(TdLanguageServices.Instance)
	{}

	/// <summary>
	/// Lets a subclass supply a different LanguageServices, passed straight to the
	/// SqlDelegateProvider base with no checks here.
	/// </summary>
	protected TdDelegateProvider(LanguageServices language) : base(language)
	{}

	/// <summary>
	/// The first DelegateRequest value is 1, the same as the first value of DelegateProviderRoot on
	/// this class. The second value is a per-node index, running from 0 up to 15 in the order of
	/// this listing. The third value names the VisitorRequest slot, and every method's name starts
	/// with that slot's name.
	/// </summary>
	[DelegateRequest(1, 0, VisitorRequest.Visit)]
	protected virtual void VisitRangeExpression(TdRangeExpression node, TContext ctx)
	{
		// Range expressions fall back to the Compound hooks, not the AbstractRangeExpression ones.
		// Code placed in VisitAbstractRangeExpression is therefore not reached for this node
		// unless an override here calls it.
		VisitCompound(node, ctx);
	}

	/// <summary>
	/// The other four slots for index 0 follow the same pattern: same node type, same fallback to
	/// Compound, with only the slot and the method prefix changed.
	/// </summary>
	[DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeExpression(TdRangeExpression node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeExpression(TdRangeExpression node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 0, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeExpression(TdRangeExpression node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 0, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeExpression(TdRangeExpression node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Index 1 is the first of four range-expression kinds (indexes 1, 2, 4 and 5) whose hooks fall
	/// back to AbstractRangeExpression. Those four therefore share behavior that indexes 0 and 3 do
	/// not get.
	/// </summary>
	[DelegateRequest(1, 1, VisitorRequest.Visit)]
	protected virtual void VisitRangeExpressionBetween(TdRangeExpressionBetween node, TContext ctx)
	{
		// Whatever VisitAbstractRangeExpression does also applies to BETWEEN nodes, unless a
		// subclass overrides this method. An override that still wants the shared handling must
		// call base or VisitAbstractRangeExpression itself.
		VisitAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeExpressionBetween(TdRangeExpressionBetween node, TContext ctx)
	{
		BeforeChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeExpressionBetween(TdRangeExpressionBetween node, TContext ctx)
	{
		AfterChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 1, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeExpressionBetween(TdRangeExpressionBetween node, TContext ctx)
	{
		EnterNodeAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 1, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeExpressionBetween(TdRangeExpressionBetween node, TContext ctx)
	{
		ExitNodeAbstractRangeExpression(node, ctx);
	}

	/// <summary>
	/// Index 2 uses the same AbstractRangeExpression fallback as index 1, so both kinds behave
	/// alike until one of them is overridden.
	/// </summary>
	[DelegateRequest(1, 2, VisitorRequest.Visit)]
	protected virtual void VisitRangeExpressionNoRange(TdRangeExpressionNoRange node, TContext ctx)
	{
		VisitAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeExpressionNoRange(TdRangeExpressionNoRange node, TContext ctx)
	{
		BeforeChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeExpressionNoRange(TdRangeExpressionNoRange node, TContext ctx)
	{
		AfterChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 2, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeExpressionNoRange(TdRangeExpressionNoRange node, TContext ctx)
	{
		EnterNodeAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 2, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeExpressionNoRange(TdRangeExpressionNoRange node, TContext ctx)
	{
		ExitNodeAbstractRangeExpression(node, ctx);
	}

	/// <summary>
	/// Index 3 is grouped with index 0 rather than with its neighbours, because its hooks go to
	/// Compound. Overriding the AbstractRangeExpression hooks leaves StartEach nodes unaffected.
	/// </summary>
	[DelegateRequest(1, 3, VisitorRequest.Visit)]
	protected virtual void VisitRangeExpressionStartEach(TdRangeExpressionStartEach node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeExpressionStartEach(TdRangeExpressionStartEach node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeExpressionStartEach(TdRangeExpressionStartEach node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 3, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeExpressionStartEach(TdRangeExpressionStartEach node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 3, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeExpressionStartEach(TdRangeExpressionStartEach node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Index 4 falls back to AbstractRangeExpression, so any generic range-expression handling also
	/// covers this kind. The type name alone does not change how it is routed.
	/// </summary>
	[DelegateRequest(1, 4, VisitorRequest.Visit)]
	protected virtual void VisitRangeExpressionUnknown(TdRangeExpressionUnknown node, TContext ctx)
	{
		VisitAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeExpressionUnknown(TdRangeExpressionUnknown node, TContext ctx)
	{
		BeforeChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeExpressionUnknown(TdRangeExpressionUnknown node, TContext ctx)
	{
		AfterChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 4, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeExpressionUnknown(TdRangeExpressionUnknown node, TContext ctx)
	{
		EnterNodeAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 4, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeExpressionUnknown(TdRangeExpressionUnknown node, TContext ctx)
	{
		ExitNodeAbstractRangeExpression(node, ctx);
	}

	/// <summary>
	/// Index 5 is the last of the AbstractRangeExpression group. The hooks that follow move on to
	/// partitioning and ALTER TABLE nodes.
	/// </summary>
	[DelegateRequest(1, 5, VisitorRequest.Visit)]
	protected virtual void VisitRangeExpressionWhere(TdRangeExpressionWhere node, TContext ctx)
	{
		VisitAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeExpressionWhere(TdRangeExpressionWhere node, TContext ctx)
	{
		BeforeChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeExpressionWhere(TdRangeExpressionWhere node, TContext ctx)
	{
		AfterChildrenAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 5, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeExpressionWhere(TdRangeExpressionWhere node, TContext ctx)
	{
		EnterNodeAbstractRangeExpression(node, ctx);
	}

	[DelegateRequest(1, 5, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeExpressionWhere(TdRangeExpressionWhere node, TContext ctx)
	{
		ExitNodeAbstractRangeExpression(node, ctx);
	}

	/// <summary>
	/// Index 6 starts the AlterPartitioning family, which also holds indexes 8 and 10. Behavior
	/// placed in the AlterPartitioning hooks reaches all three kinds at once.
	/// </summary>
	[DelegateRequest(1, 6, VisitorRequest.Visit)]
	protected virtual void VisitAddDropRangeExpressionWith(TdAddDropRangeExpressionWith node, TContext ctx)
	{
		VisitAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddDropRangeExpressionWith(TdAddDropRangeExpressionWith node, TContext ctx)
	{
		BeforeChildrenAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddDropRangeExpressionWith(TdAddDropRangeExpressionWith node, TContext ctx)
	{
		AfterChildrenAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 6, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddDropRangeExpressionWith(TdAddDropRangeExpressionWith node, TContext ctx)
	{
		EnterNodeAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 6, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddDropRangeExpressionWith(TdAddDropRangeExpressionWith node, TContext ctx)
	{
		ExitNodeAlterPartitioning(node, ctx);
	}

	/// <summary>
	/// Indexes 7 and 9 fall back to Compound, and they sit between the AlterPartitioning indexes.
	/// Index order therefore does not tell you which fallback a node uses; check the body of each
	/// method.
	/// </summary>
	[DelegateRequest(1, 7, VisitorRequest.Visit)]
	protected virtual void VisitAddRangeExpression(TdAddRangeExpression node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddRangeExpression(TdAddRangeExpression node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddRangeExpression(TdAddRangeExpression node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 7, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddRangeExpression(TdAddRangeExpression node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 7, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddRangeExpression(TdAddRangeExpression node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Index 8 joins indexes 6 and 10 in forwarding every slot to the matching AlterPartitioning
	/// hook.
	/// </summary>
	[DelegateRequest(1, 8, VisitorRequest.Visit)]
	protected virtual void VisitAlterPartitioningPartition(TdAlterPartitioningPartition node, TContext ctx)
	{
		VisitAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterPartitioningPartition(TdAlterPartitioningPartition node, TContext ctx)
	{
		BeforeChildrenAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterPartitioningPartition(TdAlterPartitioningPartition node, TContext ctx)
	{
		AfterChildrenAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 8, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterPartitioningPartition(TdAlterPartitioningPartition node, TContext ctx)
	{
		EnterNodeAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 8, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterPartitioningPartition(TdAlterPartitioningPartition node, TContext ctx)
	{
		ExitNodeAlterPartitioning(node, ctx);
	}

	/// <summary>
	/// Index 9 pairs with index 7: both go to the Compound hooks and skip the AlterPartitioning
	/// ones.
	/// </summary>
	[DelegateRequest(1, 9, VisitorRequest.Visit)]
	protected virtual void VisitDropRangeExpression(TdDropRangeExpression node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropRangeExpression(TdDropRangeExpression node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropRangeExpression(TdDropRangeExpression node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 9, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropRangeExpression(TdDropRangeExpression node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 9, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropRangeExpression(TdDropRangeExpression node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Index 10 is the last AlterPartitioning kind. Any change to the shared AlterPartitioning
	/// behavior affects this node together with indexes 6 and 8.
	/// </summary>
	[DelegateRequest(1, 10, VisitorRequest.Visit)]
	protected virtual void VisitNotPartitioned(TdNotPartitioned node, TContext ctx)
	{
		VisitAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNotPartitioned(TdNotPartitioned node, TContext ctx)
	{
		BeforeChildrenAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNotPartitioned(TdNotPartitioned node, TContext ctx)
	{
		AfterChildrenAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 10, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNotPartitioned(TdNotPartitioned node, TContext ctx)
	{
		EnterNodeAlterPartitioning(node, ctx);
	}

	[DelegateRequest(1, 10, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNotPartitioned(TdNotPartitioned node, TContext ctx)
	{
		ExitNodeAlterPartitioning(node, ctx);
	}

	/// <summary>
	/// Index 11 is the only kind in this listing whose hooks forward to AlterTableAction. Logic
	/// meant only for this node belongs in an override of these methods, not in AlterTableAction.
	/// </summary>
	[DelegateRequest(1, 11, VisitorRequest.Visit)]
	protected virtual void VisitAlterTableAddNormalize(TdAlterTableAddNormalize node, TContext ctx)
	{
		VisitAlterTableAction(node, ctx);
	}

	[DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTableAddNormalize(TdAlterTableAddNormalize node, TContext ctx)
	{
		BeforeChildrenAlterTableAction(node, ctx);
	}

	[DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTableAddNormalize(TdAlterTableAddNormalize node, TContext ctx)
	{
		AfterChildrenAlterTableAction(node, ctx);
	}

	[DelegateRequest(1, 11, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTableAddNormalize(TdAlterTableAddNormalize node, TContext ctx)
	{
		EnterNodeAlterTableAction(node, ctx);
	}

	[DelegateRequest(1, 11, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTableAddNormalize(TdAlterTableAddNormalize node, TContext ctx)
	{
		ExitNodeAlterTableAction(node, ctx);
	}

	/// <summary>
	/// Indexes 12 through 15 all fall back to AlterTableAlterOptions. One override of that hook
	/// therefore covers the ADD COLUMN and DROP CHECK/CONSTRAINT option kinds together.
	/// </summary>
	[DelegateRequest(1, 12, VisitorRequest.Visit)]
	protected virtual void VisitAlterOptionsAddColumnName(TdAlterOptionsAddColumnName node, TContext ctx)
	{
		VisitAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterOptionsAddColumnName(TdAlterOptionsAddColumnName node, TContext ctx)
	{
		BeforeChildrenAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterOptionsAddColumnName(TdAlterOptionsAddColumnName node, TContext ctx)
	{
		AfterChildrenAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 12, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterOptionsAddColumnName(TdAlterOptionsAddColumnName node, TContext ctx)
	{
		EnterNodeAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 12, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterOptionsAddColumnName(TdAlterOptionsAddColumnName node, TContext ctx)
	{
		ExitNodeAlterTableAlterOptions(node, ctx);
	}

	/// <summary>
	/// Index 13 is routed exactly like index 12. A subclass can tell the two apart only by the node
	/// type received in an override of these specific methods.
	/// </summary>
	[DelegateRequest(1, 13, VisitorRequest.Visit)]
	protected virtual void VisitAlterOptionsAddColumnNameConstraint(TdAlterOptionsAddColumnNameConstraint node, TContext ctx)
	{
		VisitAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterOptionsAddColumnNameConstraint(TdAlterOptionsAddColumnNameConstraint node, TContext ctx)
	{
		BeforeChildrenAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterOptionsAddColumnNameConstraint(TdAlterOptionsAddColumnNameConstraint node, TContext ctx)
	{
		AfterChildrenAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 13, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterOptionsAddColumnNameConstraint(TdAlterOptionsAddColumnNameConstraint node, TContext ctx)
	{
		EnterNodeAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 13, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterOptionsAddColumnNameConstraint(TdAlterOptionsAddColumnNameConstraint node, TContext ctx)
	{
		ExitNodeAlterTableAlterOptions(node, ctx);
	}

	/// <summary>
	/// Index 14 keeps the AlterTableAlterOptions fallback for every slot shown, the same as its
	/// neighbours 12, 13 and 15.
	/// </summary>
	[DelegateRequest(1, 14, VisitorRequest.Visit)]
	protected virtual void VisitAlterOptionsDropCheck(TdAlterOptionsDropCheck node, TContext ctx)
	{
		VisitAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 14, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterOptionsDropCheck(TdAlterOptionsDropCheck node, TContext ctx)
	{
		BeforeChildrenAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 14, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterOptionsDropCheck(TdAlterOptionsDropCheck node, TContext ctx)
	{
		AfterChildrenAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 14, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterOptionsDropCheck(TdAlterOptionsDropCheck node, TContext ctx)
	{
		EnterNodeAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 14, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterOptionsDropCheck(TdAlterOptionsDropCheck node, TContext ctx)
	{
		ExitNodeAlterTableAlterOptions(node, ctx);
	}

	/// <summary>
	/// Index 15 forwards each slot given here to the matching AlterTableAlterOptions hook, the same
	/// as indexes 12 through 14.
	/// </summary>
	[DelegateRequest(1, 15, VisitorRequest.Visit)]
	protected virtual void VisitAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
	{
		VisitAlterTableAlterOptions(node, ctx);
	}

	[DelegateRequest(1, 15, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
	{
		BeforeChildrenAlterTableAlterOptions(node, ctx);
	}

	/// <summary>
	/// AfterChildren for index 15 keeps the same slot name on both sides of the call. A hook that
	/// forwarded to a different slot would run the broader kind's logic at the wrong point of the
	/// visit.
	/// </summary>
	[DelegateRequest(1, 15, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
	{
		AfterChildrenAlterTableAlterOptions(node, ctx);
	}

}
