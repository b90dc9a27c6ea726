/*
 * Routes the visitor callbacks for SQL data-change statements, table factors and join-related
 * nodes to the handlers of broader node kinds, so each node kind listed here is handled like its
 * general kind unless a subclass overrides its own handler. Every method passes its node and
 * context, unchanged, to exactly one other handler and adds no logic of its own. On each method,
 * DelegateRequestAttribute pairs a VisitorRequest value with a number; all handlers of one node
 * kind share that number, and it differs between kinds, running from 290 to 308. One chain is two
 * levels deep: lateral factors go through the derived-table handlers before reaching the
 * table-factor handlers.
 */
#region

using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

#endregion


namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	/// <summary>
	/// SqlDataChangeDeltaTable gets only EnterNode and ExitNode handlers in this class, unlike the
	/// other kinds here, which get all five callbacks; both of its handlers go to the compound-node
	/// handlers rather than to any table-factor handler.
	/// </summary>
	[DelegateRequestAttribute(0, 290, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataChangeDeltaTable(SqlDataChangeDeltaTable node, TContext ctx)
	{
		// ctx is passed on as received, so the compound handler works with the same context the
		// visitor supplied for this node.
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 290, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataChangeDeltaTable(SqlDataChangeDeltaTable node, TContext ctx)
	{
		// Pairs with the EnterNode handler above; because both go to the compound handlers, enter
		// and exit handling for this node stay symmetric unless only one of them is overridden.
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 291 marks the five SqlDataChangeFactor handlers, and each of them goes to the
	/// matching TableFactor handler, so this factor gets plain table-factor treatment for every
	/// callback.
	/// </summary>
	[DelegateRequestAttribute(0, 291, VisitorRequest.Visit)]
	protected virtual void VisitDataChangeFactor(SqlDataChangeFactor node, TContext ctx)
	{
		// Overriding this virtual method without calling base would stop table-factor handling for
		// data-change factors during Visit only; the other four callbacks would still reach the
		// table-factor handlers.
		VisitTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 291, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataChangeFactor(SqlDataChangeFactor node, TContext ctx)
	{
		BeforeChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 291, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataChangeFactor(SqlDataChangeFactor node, TContext ctx)
	{
		// AfterChildren goes to AfterChildrenTableFactor, mirroring BeforeChildren above, so a
		// change to one side of this pair should usually be matched on the other.
		AfterChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 291, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataChangeFactor(SqlDataChangeFactor node, TContext ctx)
	{
		EnterNodeTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 291, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataChangeFactor(SqlDataChangeFactor node, TContext ctx)
	{
		ExitNodeTableFactor(node, ctx);
	}

	/// <summary>
	/// Delete, insert, merge and update statements (numbers 292 to 295) send every callback to the
	/// DataChangeStatement handlers, so logic shared by all four lives there, and overriding one of
	/// these virtual methods affects only its own statement kind.
	/// </summary>
	[DelegateRequestAttribute(0, 292, VisitorRequest.Visit)]
	protected virtual void VisitDataDeleteStatement(SqlDataDeleteStatement node, TContext ctx)
	{
		// A delete statement is visited exactly as a generic data-change statement; nothing
		// specific to delete runs here.
		VisitDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 292, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataDeleteStatement(SqlDataDeleteStatement node, TContext ctx)
	{
		BeforeChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 292, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataDeleteStatement(SqlDataDeleteStatement node, TContext ctx)
	{
		AfterChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 292, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataDeleteStatement(SqlDataDeleteStatement node, TContext ctx)
	{
		// EnterNode and ExitNode both go to the data-change statement handlers, so the generic
		// handler sees a matched enter and exit for each delete node.
		EnterNodeDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 292, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataDeleteStatement(SqlDataDeleteStatement node, TContext ctx)
	{
		ExitNodeDataChangeStatement(node, ctx);
	}

	/// <summary>
	/// Insert statements use the same five forwards as delete statements, differing only in the
	/// node type and the number 293 in the attribute.
	/// </summary>
	[DelegateRequestAttribute(0, 293, VisitorRequest.Visit)]
	protected virtual void VisitDataInsertStatement(SqlDataInsertStatement node, TContext ctx)
	{
		VisitDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 293, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataInsertStatement(SqlDataInsertStatement node, TContext ctx)
	{
		BeforeChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 293, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataInsertStatement(SqlDataInsertStatement node, TContext ctx)
	{
		AfterChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 293, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataInsertStatement(SqlDataInsertStatement node, TContext ctx)
	{
		// Entering an insert node runs only the shared data-change enter handling with the
		// unchanged context.
		EnterNodeDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 293, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataInsertStatement(SqlDataInsertStatement node, TContext ctx)
	{
		ExitNodeDataChangeStatement(node, ctx);
	}

	/// <summary>
	/// Merge statements, number 294, follow the same pattern; any merge-specific handling has to be
	/// added by overriding these methods in a subclass.
	/// </summary>
	[DelegateRequestAttribute(0, 294, VisitorRequest.Visit)]
	protected virtual void VisitDataMergeStatement(SqlDataMergeStatement node, TContext ctx)
	{
		VisitDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 294, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataMergeStatement(SqlDataMergeStatement node, TContext ctx)
	{
		BeforeChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 294, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataMergeStatement(SqlDataMergeStatement node, TContext ctx)
	{
		AfterChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 294, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataMergeStatement(SqlDataMergeStatement node, TContext ctx)
	{
		// A merge node enters through the generic data-change statement handler, like delete and
		// insert nodes.
		EnterNodeDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 294, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataMergeStatement(SqlDataMergeStatement node, TContext ctx)
	{
		ExitNodeDataChangeStatement(node, ctx);
	}

	/// <summary>
	/// Update statements, number 295, complete the group of four statement kinds that share the
	/// DataChangeStatement handlers.
	/// </summary>
	[DelegateRequestAttribute(0, 295, VisitorRequest.Visit)]
	protected virtual void VisitDataUpdateStatement(SqlDataUpdateStatement node, TContext ctx)
	{
		VisitDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 295, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataUpdateStatement(SqlDataUpdateStatement node, TContext ctx)
	{
		BeforeChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 295, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataUpdateStatement(SqlDataUpdateStatement node, TContext ctx)
	{
		AfterChildrenDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 295, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataUpdateStatement(SqlDataUpdateStatement node, TContext ctx)
	{
		EnterNodeDataChangeStatement(node, ctx);
	}

	[DelegateRequestAttribute(0, 295, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataUpdateStatement(SqlDataUpdateStatement node, TContext ctx)
	{
		// Exiting an update node runs only the shared data-change exit handling.
		ExitNodeDataChangeStatement(node, ctx);
	}

	/// <summary>
	/// Derived table factors are handled as table factors; lateral table factors also pass through
	/// this method, because VisitLateralTableFactor calls it.
	/// </summary>
	[DelegateRequestAttribute(0, 296, VisitorRequest.Visit)]
	protected virtual void VisitDerivedTableFactor(SqlDerivedTableFactor node, TContext ctx)
	{
		// Because VisitDerivedTableFactor is virtual, an override of it in a subclass changes the
		// Visit handling of both derived and lateral table factors, while the table-factor
		// handling beneath it still applies to both unless the override skips base.
		VisitTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 296, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDerivedTableFactor(SqlDerivedTableFactor node, TContext ctx)
	{
		BeforeChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 296, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDerivedTableFactor(SqlDerivedTableFactor node, TContext ctx)
	{
		AfterChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 296, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDerivedTableFactor(SqlDerivedTableFactor node, TContext ctx)
	{
		EnterNodeTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 296, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDerivedTableFactor(SqlDerivedTableFactor node, TContext ctx)
	{
		ExitNodeTableFactor(node, ctx);
	}

	/// <summary>
	/// SqlFromValues nodes, number 297, are routed to the table-factor handlers for all five
	/// callbacks, so a VALUES source in FROM is visited like any other table factor.
	/// </summary>
	[DelegateRequestAttribute(0, 297, VisitorRequest.Visit)]
	protected virtual void VisitFromValues(SqlFromValues node, TContext ctx)
	{
		VisitTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 297, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFromValues(SqlFromValues node, TContext ctx)
	{
		BeforeChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 297, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFromValues(SqlFromValues node, TContext ctx)
	{
		AfterChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 297, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFromValues(SqlFromValues node, TContext ctx)
	{
		// Entering a FromValues node runs only the generic table-factor enter handling.
		EnterNodeTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 297, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFromValues(SqlFromValues node, TContext ctx)
	{
		ExitNodeTableFactor(node, ctx);
	}

	/// <summary>
	/// SqlInner and SqlJoinTypeOuter (numbers 298 and 301) both go to the JoinType handlers, so
	/// inner and outer join types share one handling path unless one of them is overridden.
	/// </summary>
	[DelegateRequestAttribute(0, 298, VisitorRequest.Visit)]
	protected virtual void VisitInner(SqlInner node, TContext ctx)
	{
		// The inner join type adds nothing of its own during Visit; the node goes straight to
		// VisitJoinType.
		VisitJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 298, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInner(SqlInner node, TContext ctx)
	{
		BeforeChildrenJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 298, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInner(SqlInner node, TContext ctx)
	{
		AfterChildrenJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 298, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInner(SqlInner node, TContext ctx)
	{
		EnterNodeJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 298, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInner(SqlInner node, TContext ctx)
	{
		ExitNodeJoinType(node, ctx);
	}

	/// <summary>
	/// The join column reference list, number 299, is handled as a general compound node rather
	/// than as a join specification.
	/// </summary>
	[DelegateRequestAttribute(0, 299, VisitorRequest.Visit)]
	protected virtual void VisitJoinColumnReferenceList(SqlJoinColumnReferenceList node, TContext ctx)
	{
		// Only the compound handling runs here, so column-list processing for a join would need an
		// override of this method.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 299, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenJoinColumnReferenceList(SqlJoinColumnReferenceList node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 299, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenJoinColumnReferenceList(SqlJoinColumnReferenceList node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 299, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeJoinColumnReferenceList(SqlJoinColumnReferenceList node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 299, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeJoinColumnReferenceList(SqlJoinColumnReferenceList node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// SqlJoinedTable, number 300, is the only kind in this file routed to the TableReference
	/// handlers instead of TableFactor handlers.
	/// </summary>
	[DelegateRequestAttribute(0, 300, VisitorRequest.Visit)]
	protected virtual void VisitJoinedTable(SqlJoinedTable node, TContext ctx)
	{
		// Visiting a joined table runs the general table-reference handling with the unchanged
		// context.
		VisitTableReference(node, ctx);
	}

	[DelegateRequestAttribute(0, 300, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenJoinedTable(SqlJoinedTable node, TContext ctx)
	{
		BeforeChildrenTableReference(node, ctx);
	}

	[DelegateRequestAttribute(0, 300, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenJoinedTable(SqlJoinedTable node, TContext ctx)
	{
		AfterChildrenTableReference(node, ctx);
	}

	[DelegateRequestAttribute(0, 300, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeJoinedTable(SqlJoinedTable node, TContext ctx)
	{
		EnterNodeTableReference(node, ctx);
	}

	[DelegateRequestAttribute(0, 300, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeJoinedTable(SqlJoinedTable node, TContext ctx)
	{
		ExitNodeTableReference(node, ctx);
	}

	/// <summary>
	/// The outer join type shares the JoinType handlers with SqlInner, so any difference in their
	/// handling has to come from overriding these methods.
	/// </summary>
	[DelegateRequestAttribute(0, 301, VisitorRequest.Visit)]
	protected virtual void VisitJoinTypeOuter(SqlJoinTypeOuter node, TContext ctx)
	{
		VisitJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 301, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenJoinTypeOuter(SqlJoinTypeOuter node, TContext ctx)
	{
		BeforeChildrenJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 301, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenJoinTypeOuter(SqlJoinTypeOuter node, TContext ctx)
	{
		AfterChildrenJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 301, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeJoinTypeOuter(SqlJoinTypeOuter node, TContext ctx)
	{
		EnterNodeJoinType(node, ctx);
	}

	[DelegateRequestAttribute(0, 301, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeJoinTypeOuter(SqlJoinTypeOuter node, TContext ctx)
	{
		ExitNodeJoinType(node, ctx);
	}

	/// <summary>
	/// Example of the two-level chain: for a SqlLateralTableFactor node, VisitLateralTableFactor
	/// calls VisitDerivedTableFactor, which calls VisitTableFactor, so the node reaches
	/// table-factor handling in two steps.
	/// </summary>
	[DelegateRequestAttribute(0, 302, VisitorRequest.Visit)]
	protected virtual void VisitLateralTableFactor(SqlLateralTableFactor node, TContext ctx)
	{
		// The call goes through the virtual derived-table method rather than straight to
		// VisitTableFactor, so a subclass override of VisitDerivedTableFactor also takes effect
		// for lateral factors.
		VisitDerivedTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 302, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLateralTableFactor(SqlLateralTableFactor node, TContext ctx)
	{
		// BeforeChildren follows the same two-step chain through BeforeChildrenDerivedTableFactor
		// to BeforeChildrenTableFactor.
		BeforeChildrenDerivedTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 302, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLateralTableFactor(SqlLateralTableFactor node, TContext ctx)
	{
		AfterChildrenDerivedTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 302, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLateralTableFactor(SqlLateralTableFactor node, TContext ctx)
	{
		EnterNodeDerivedTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 302, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLateralTableFactor(SqlLateralTableFactor node, TContext ctx)
	{
		ExitNodeDerivedTableFactor(node, ctx);
	}

	/// <summary>
	/// SqlNamedColumnsJoin and SqlOnCondition (numbers 303 and 305) both go to the
	/// JoinSpecification handlers, so both ways of specifying a join are handled alike by default.
	/// </summary>
	[DelegateRequestAttribute(0, 303, VisitorRequest.Visit)]
	protected virtual void VisitNamedColumnsJoin(SqlNamedColumnsJoin node, TContext ctx)
	{
		// A named-columns join is visited as a generic join specification, with no handling
		// specific to its column list here.
		VisitJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 303, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNamedColumnsJoin(SqlNamedColumnsJoin node, TContext ctx)
	{
		BeforeChildrenJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 303, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNamedColumnsJoin(SqlNamedColumnsJoin node, TContext ctx)
	{
		AfterChildrenJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 303, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNamedColumnsJoin(SqlNamedColumnsJoin node, TContext ctx)
	{
		EnterNodeJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 303, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNamedColumnsJoin(SqlNamedColumnsJoin node, TContext ctx)
	{
		ExitNodeJoinSpecification(node, ctx);
	}

	/// <summary>
	/// SqlNaturalQualifiedJoin, number 304, goes to the JoinElement handlers rather than to
	/// JoinSpecification or TableReference.
	/// </summary>
	[DelegateRequestAttribute(0, 304, VisitorRequest.Visit)]
	protected virtual void VisitNaturalQualifiedJoin(SqlNaturalQualifiedJoin node, TContext ctx)
	{
		// Visiting a natural qualified join runs only the join-element handling.
		VisitJoinElement(node, ctx);
	}

	[DelegateRequestAttribute(0, 304, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNaturalQualifiedJoin(SqlNaturalQualifiedJoin node, TContext ctx)
	{
		BeforeChildrenJoinElement(node, ctx);
	}

	[DelegateRequestAttribute(0, 304, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNaturalQualifiedJoin(SqlNaturalQualifiedJoin node, TContext ctx)
	{
		AfterChildrenJoinElement(node, ctx);
	}

	[DelegateRequestAttribute(0, 304, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNaturalQualifiedJoin(SqlNaturalQualifiedJoin node, TContext ctx)
	{
		EnterNodeJoinElement(node, ctx);
	}

	[DelegateRequestAttribute(0, 304, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNaturalQualifiedJoin(SqlNaturalQualifiedJoin node, TContext ctx)
	{
		ExitNodeJoinElement(node, ctx);
	}

	/// <summary>
	/// An ON condition is handled as a join specification for all five callbacks, the same as a
	/// named-columns join.
	/// </summary>
	[DelegateRequestAttribute(0, 305, VisitorRequest.Visit)]
	protected virtual void VisitOnCondition(SqlOnCondition node, TContext ctx)
	{
		// Any handling specific to ON conditions, such as looking into the condition expression,
		// would have to come from an override of this method.
		VisitJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 305, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOnCondition(SqlOnCondition node, TContext ctx)
	{
		BeforeChildrenJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 305, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOnCondition(SqlOnCondition node, TContext ctx)
	{
		AfterChildrenJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 305, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOnCondition(SqlOnCondition node, TContext ctx)
	{
		EnterNodeJoinSpecification(node, ctx);
	}

	[DelegateRequestAttribute(0, 305, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOnCondition(SqlOnCondition node, TContext ctx)
	{
		ExitNodeJoinSpecification(node, ctx);
	}

	/// <summary>
	/// SqlOnlyOuterSpec, number 306, is handled as a compound node, while SqlOnlyOuterSpecFactor,
	/// number 307, is handled as a table factor; the two related kinds therefore take different
	/// generic paths.
	/// </summary>
	[DelegateRequestAttribute(0, 306, VisitorRequest.Visit)]
	protected virtual void VisitOnlyOuterSpec(SqlOnlyOuterSpec node, TContext ctx)
	{
		// Visiting this node runs only the compound-node handling with the unchanged context.
		VisitCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 306, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOnlyOuterSpec(SqlOnlyOuterSpec node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 306, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOnlyOuterSpec(SqlOnlyOuterSpec node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 306, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOnlyOuterSpec(SqlOnlyOuterSpec node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequestAttribute(0, 306, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOnlyOuterSpec(SqlOnlyOuterSpec node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// The factor form of the only/outer spec goes to the TableFactor handlers, so it shares a path
	/// with the derived, values and data-change factors above.
	/// </summary>
	[DelegateRequestAttribute(0, 307, VisitorRequest.Visit)]
	protected virtual void VisitOnlyOuterSpecFactor(SqlOnlyOuterSpecFactor node, TContext ctx)
	{
		VisitTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 307, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOnlyOuterSpecFactor(SqlOnlyOuterSpecFactor node, TContext ctx)
	{
		BeforeChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 307, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOnlyOuterSpecFactor(SqlOnlyOuterSpecFactor node, TContext ctx)
	{
		AfterChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 307, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOnlyOuterSpecFactor(SqlOnlyOuterSpecFactor node, TContext ctx)
	{
		EnterNodeTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 307, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOnlyOuterSpecFactor(SqlOnlyOuterSpecFactor node, TContext ctx)
	{
		ExitNodeTableFactor(node, ctx);
	}

	/// <summary>
	/// SqlParenthesizedJoinedTable, number 308, goes to the table-factor handlers, while
	/// SqlJoinedTable above goes to the table-reference handlers.
	/// </summary>
	[DelegateRequestAttribute(0, 308, VisitorRequest.Visit)]
	protected virtual void VisitParenthesizedJoinedTable(SqlParenthesizedJoinedTable node, TContext ctx)
	{
		VisitTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 308, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenParenthesizedJoinedTable(SqlParenthesizedJoinedTable node, TContext ctx)
	{
		BeforeChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 308, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenParenthesizedJoinedTable(SqlParenthesizedJoinedTable node, TContext ctx)
	{
		AfterChildrenTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 308, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeParenthesizedJoinedTable(SqlParenthesizedJoinedTable node, TContext ctx)
	{
		EnterNodeTableFactor(node, ctx);
	}

	[DelegateRequestAttribute(0, 308, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeParenthesizedJoinedTable(SqlParenthesizedJoinedTable node, TContext ctx)
	{
		// Exiting a parenthesized joined table runs only the table-factor exit handling, matching
		// EnterNodeTableFactor above it.
		ExitNodeTableFactor(node, ctx);
	}
}
