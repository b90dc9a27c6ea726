/*
 * Routes visitor callbacks for a group of T-SQL syntax-tree nodes to handlers for their more
 * general node kinds. Each node type gets protected virtual handlers tagged with DelegateRequest,
 * pairing a number shared by all handlers of that node with a VisitorRequest kind (Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode). Every handler here only forwards the node
 * and context to the matching handler of a broader kind: Compound, AlterTableAction, TableOption,
 * IndexOption or Keyword. A derived provider can override one specific handler and leave the rest
 * on the shared fallback. The same TContext object is passed through unchanged, so any state a
 * traversal keeps lives in that context.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// TSQL specific delegates
    /// </summary>
	public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		#region GeneratedAlwaysColumnData

		#region EnterMethod
		/// <summary>
		/// The number 118 ties this handler to the GeneratedAlwaysColumnData node. Its ExitNode
		/// partner below uses the same number. For this node only the EnterNode and ExitNode
		/// handlers are declared in this region.
		/// </summary>
		[DelegateRequest(118, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node
			, TContext ctx)
		{
			// Forwards to the generic compound handler, so any enter logic for compound nodes also
			// runs for this node. An override that does not call base skips that shared logic for
			// this node alone.
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		/// <summary>
		/// Uses the same number, 118, as the EnterNode handler above, so both callbacks belong to
		/// one node type and differ only in the VisitorRequest kind.
		/// </summary>
		[DelegateRequest(118, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node
			, TContext ctx)
		{
			// Mirrors the EnterNode forward. A derived class that overrides only one of the pair
			// should decide whether the compound exit step still needs to run.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region GeneratedAlwaysColumnValues

		#region VisitMethod
		/// <summary>
		/// The number 119 groups all five handlers of GeneratedAlwaysColumnValues, one for each
		/// VisitorRequest kind. A handler added for this node should use the same number.
		/// </summary>
		[DelegateRequest(119, VisitorRequest.Visit)]
		protected virtual void VisitGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			// Has no behaviour of its own. The node is treated exactly like any compound node
			// unless this method is overridden.
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		/// <summary>
		/// Each of these per-request wrappers calls the compound handler of the same request kind,
		/// never a different kind. BeforeChildren therefore maps to BeforeChildrenCompound.
		/// </summary>
		[DelegateRequest(119, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(119, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			// With no override, a node of this type produces the same AfterChildren effect as any
			// other compound node.
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(119, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(119, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region NameSequence

		#region VisitMethod
		/// <summary>
		/// The number 120 tags every handler of NameSequence. The pattern is the same as for the
		/// two node types above, with all five request kinds declared.
		/// </summary>
		[DelegateRequest(120, VisitorRequest.Visit)]
		protected virtual void VisitNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			// Overriding VisitCompound in a derived provider changes this node's behaviour as
			// well, because this method just delegates to it.
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(120, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(120, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(120, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			// The enter and exit forwards stay paired. If a subclass pushes state into ctx in
			// EnterNodeCompound, the matching pop runs in ExitNodeCompound for this node too.
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(120, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region PartitionAlterTableClause

		#region VisitMethod
		/// <summary>
		/// The number 121 groups the handlers of PartitionAlterTableClause. Although its name
		/// suggests an alter-table action, this node falls back to the compound handlers, not the
		/// AlterTableAction ones.
		/// </summary>
		[DelegateRequest(121, VisitorRequest.Visit)]
		protected virtual void VisitPartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			// Forwards to the compound handler. Moving this node onto AlterTableAction handling
			// would mean changing all five forwards in this region together.
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(121, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(121, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(121, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(121, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion

		#region RebuildAlterCompound

		#region VisitMethod
		/// <summary>
		/// The number 122 identifies RebuildAlterCompound. Like the clause above, it takes the
		/// compound fallback for every request kind.
		/// </summary>
		[DelegateRequest(122, VisitorRequest.Visit)]
		protected virtual void VisitRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(122, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(122, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(122, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(122, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region RebuildAlterTableAction

		#region VisitMethod
		/// <summary>
		/// The number 123 groups RebuildAlterTableAction. Unlike the compound nodes before it, this
		/// node falls back to the AlterTableAction handlers, which accept it as the more general
		/// action type.
		/// </summary>
		[DelegateRequest(123, VisitorRequest.Visit)]
		protected virtual void VisitRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			// The node is passed on as the action type that VisitAlterTableAction expects. Shared
			// logic for alter-table actions written there therefore applies to rebuild actions
			// too.
			VisitAlterTableAction(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(123, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			// Keeps the request kind unchanged. BeforeChildren on this action maps to
			// BeforeChildren on the general action handler.
			BeforeChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(123, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(123, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(123, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		#endregion
		#endregion

		#region SetAlterTableAction

		#region VisitMethod
		/// <summary>
		/// The number 124 groups SetAlterTableAction. All five of its handlers forward to the
		/// AlterTableAction handlers, as the rebuild action above does.
		/// </summary>
		[DelegateRequest(124, VisitorRequest.Visit)]
		protected virtual void VisitSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			VisitAlterTableAction(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(124, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(124, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(124, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			// The enter and exit forwards both target the action handlers. This keeps any state a
			// subclass pairs across EnterNodeAlterTableAction and ExitNodeAlterTableAction
			// balanced for this node.
			EnterNodeAlterTableAction(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(124, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		#endregion
		#endregion


		#region SwitchAlterTableAction

		#region VisitMethod
		/// <summary>
		/// The number 125 groups SwitchAlterTableAction. It is the third action type in this file
		/// that shares the AlterTableAction fallback.
		/// </summary>
		[DelegateRequest(125, VisitorRequest.Visit)]
		protected virtual void VisitSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			VisitAlterTableAction(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(125, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(125, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(125, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(125, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		#endregion
		#endregion

		#region TableOptionLockEscalation

		#region VisitMethod
		/// <summary>
		/// The number 126 groups TableOptionLockEscalation. Its handlers fall back to the general
		/// TableOption handlers, so option-wide logic applies without extra code here.
		/// </summary>
		[DelegateRequest(126, VisitorRequest.Visit)]
		protected virtual void VisitTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			// Forwards to VisitTableOption. Overriding this method changes only this option's
			// handling, while overriding VisitTableOption would also reach the other table options
			// that forward there.
			VisitTableOption(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(126, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			BeforeChildrenTableOption(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(126, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			AfterChildrenTableOption(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(126, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			EnterNodeTableOption(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(126, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			ExitNodeTableOption(node, ctx);
		}
		#endregion
		#endregion

		#region WaitAtLowPriority

		#region VisitMethod
		/// <summary>
		/// The number 127 groups WaitAtLowPriority. This node falls back to the IndexOption
		/// handlers rather than the compound ones used by the similarly named
		/// WithLowPriorityLockWait node below.
		/// </summary>
		[DelegateRequest(127, VisitorRequest.Visit)]
		protected virtual void VisitWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			// The node is handed to the index-option visit handler as the more general type that
			// handler takes.
			VisitIndexOption(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(127, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			BeforeChildrenIndexOption(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(127, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			AfterChildrenIndexOption(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(127, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			EnterNodeIndexOption(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(127, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			ExitNodeIndexOption(node, ctx);
		}
		#endregion
		#endregion


		#region WithCheckNoCheck

		#region VisitMethod
		/// <summary>
		/// The number 128 groups WithCheckNoCheck. All five of its handlers use the compound
		/// fallback.
		/// </summary>
		[DelegateRequest(128, VisitorRequest.Visit)]
		protected virtual void VisitWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(128, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(128, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(128, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(128, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region WithLowPriorityLockWait

		#region VisitMethod
		/// <summary>
		/// The number 129 groups WithLowPriorityLockWait. This is a separate node type from
		/// WaitAtLowPriority above, with its own number and its own fallback kind, Compound.
		/// </summary>
		[DelegateRequest(129, VisitorRequest.Visit)]
		protected virtual void VisitWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(129, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(129, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(129, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(129, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region WithTrackColumnsClause

		#region VisitMethod
		/// <summary>
		/// The number 130 groups WithTrackColumnsClause. Each handler forwards to the compound
		/// handler of the same request kind.
		/// </summary>
		[DelegateRequest(130, VisitorRequest.Visit)]
		protected virtual void VisitWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(130, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(130, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(130, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(130, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region WithValues

		#region VisitMethod
		/// <summary>
		/// The number 131 groups WithValues. It is the last of the consecutive numbers from 118 in
		/// this file. The keyword nodes that follow use numbers starting at 542.
		/// </summary>
		[DelegateRequest(131, VisitorRequest.Visit)]
		protected virtual void VisitWithValues(TSqlWithValues node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(131, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithValues(TSqlWithValues node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(131, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithValues(TSqlWithValues node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(131, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithValues(TSqlWithValues node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(131, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithValues(TSqlWithValues node
			, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region AddDropKeyword

		#region VisitMethod
		/// <summary>
		/// The number 542 groups AddDropKeyword. Keyword node types forward to the Keyword handlers
		/// instead of the compound ones.
		/// </summary>
		[DelegateRequest(542, VisitorRequest.Visit)]
		protected virtual void VisitAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			// Delegates to VisitKeyword, so this node gets whatever generic keyword handling a
			// derived provider defines there.
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(542, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(542, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(542, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(542, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}
		#endregion
		#endregion


		#region AllColumnsIndexKeyword

		#region VisitMethod
		/// <summary>
		/// The number 543 groups AllColumnsIndexKeyword. All five request kinds forward to the
		/// matching Keyword handler.
		/// </summary>
		[DelegateRequest(543, VisitorRequest.Visit)]
		protected virtual void VisitAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(543, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(543, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(543, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(543, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}
		#endregion
		#endregion


		#region AlterDatabaseScopedKeyword

		#region VisitMethod
		/// <summary>
		/// The number 544 groups AlterDatabaseScopedKeyword, following the same keyword forwarding
		/// pattern.
		/// </summary>
		[DelegateRequest(544, VisitorRequest.Visit)]
		protected virtual void VisitAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(544, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(544, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(544, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(544, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}
		#endregion
		#endregion


		#region BackupDeviceOptionKeyword

		#region VisitMethod
		/// <summary>
		/// The number 545 groups BackupDeviceOptionKeyword. Only the Visit, BeforeChildren and
		/// AfterChildren handlers are declared for it here, all forwarding to the Keyword handlers.
		/// </summary>
		[DelegateRequest(545, VisitorRequest.Visit)]
		protected virtual void VisitBackupDeviceOptionKeyword(TSqlBackupDeviceOptionKeyword node
			, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(545, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBackupDeviceOptionKeyword(TSqlBackupDeviceOptionKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(545, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBackupDeviceOptionKeyword(TSqlBackupDeviceOptionKeyword node
			, TContext ctx)
		{
			// This is the last handler in the class part. Its request kind and number must stay
			// consistent with the two other handlers of this node above.
			AfterChildrenKeyword(node, ctx);
		}
		#endregion
		#endregion
	}
}
