using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.DelegateProviderBase;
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
		/// Only the enter and exit hooks are declared for GeneratedAlwaysColumnData. Both carry
		/// value 118 and forward to the Compound hooks, so an override here changes entry and exit
		/// handling for this node kind only.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 118)]
		protected virtual void EnterNodeGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node
			, TContext ctx)
		{
			// Calling the Compound hook keeps any handling written for compound nodes in effect.
			// An override that drops this call loses that handling for this node kind.
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		/// <summary>
		/// The exit hook shares value 118 with the enter hook. Keep the two numbers equal so both
		/// phases stay tied to one node kind.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 118)]
		protected virtual void ExitNodeGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node
			, TContext ctx)
		{
			// Forwarding to the Compound exit hook mirrors the enter hook above. If one is
			// overridden without the other, the two phases can run uneven handling.
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#endregion


		#region GeneratedAlwaysColumnValues

		#region VisitMethod
		/// <summary>
		/// Every hook of GeneratedAlwaysColumnValues carries value 119. The same number must appear
		/// on all five phases of one node kind, and no other kind may reuse it.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 119)]
		protected virtual void VisitGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			// The default hands the node to its more general kind, so handling written once for
			// compound nodes also covers this node.
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		/// <summary>
		/// Before-children runs after visit and before the node's children. This default keeps the
		/// compound before-children handling.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 119)]
		protected virtual void BeforeChildrenGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		/// <summary>
		/// Uses the same value 119 as the other phases of this node kind.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 119)]
		protected virtual void AfterChildrenGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 119)]
		protected virtual void EnterNodeGeneratedAlwaysColumnValues(TSqlGeneratedAlwaysColumnValues node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 119)]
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
		/// NameSequence takes value 120 across all its phases, and each phase defaults to the
		/// matching Compound hook.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 120)]
		protected virtual void VisitNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 120)]
		protected virtual void BeforeChildrenNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 120)]
		protected virtual void AfterChildrenNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 120)]
		protected virtual void EnterNodeNameSequence(TSqlNameSequence node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 120)]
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
		/// PartitionAlterTableClause takes value 121. Although the name suggests an alter-table
		/// part, it falls back to Compound, not to AlterTableAction.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 121)]
		protected virtual void VisitPartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			// The default forwards to the Compound hook. Handling written for AlterTableAction
			// hooks does not reach this node unless an override calls it.
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 121)]
		protected virtual void BeforeChildrenPartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 121)]
		protected virtual void AfterChildrenPartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 121)]
		protected virtual void EnterNodePartitionAlterTableClause(TSqlPartitionAlterTableClause node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 121)]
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
		/// RebuildAlterCompound takes value 122 and falls back to the Compound hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 122)]
		protected virtual void VisitRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 122)]
		protected virtual void BeforeChildrenRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 122)]
		protected virtual void AfterChildrenRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 122)]
		protected virtual void EnterNodeRebuildAlterCompound(TSqlRebuildAlterCompound node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 122)]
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
		/// RebuildAlterTableAction takes value 123. Unlike RebuildAlterCompound, it falls back to
		/// the AlterTableAction hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 123)]
		protected virtual void VisitRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			// Forwarding to the AlterTableAction hook lets one override for all alter-table
			// actions cover this node too. An override here that skips this call cuts that shared
			// handling for this node only.
			VisitAlterTableAction(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 123)]
		protected virtual void BeforeChildrenRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 123)]
		protected virtual void AfterChildrenRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 123)]
		protected virtual void EnterNodeRebuildAlterTableAction(TSqlRebuildAlterTableAction node
			, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 123)]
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
		/// SetAlterTableAction takes value 124 and falls back to the AlterTableAction hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 124)]
		protected virtual void VisitSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			// This hands off to the AlterTableAction visit hook so general alter-table action
			// handling still applies.
			VisitAlterTableAction(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 124)]
		protected virtual void BeforeChildrenSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 124)]
		protected virtual void AfterChildrenSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 124)]
		protected virtual void EnterNodeSetAlterTableAction(TSqlSetAlterTableAction node
			, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 124)]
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
		/// SwitchAlterTableAction takes value 125 and falls back to the AlterTableAction hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 125)]
		protected virtual void VisitSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			VisitAlterTableAction(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 125)]
		protected virtual void BeforeChildrenSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 125)]
		protected virtual void AfterChildrenSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 125)]
		protected virtual void EnterNodeSwitchAlterTableAction(TSqlSwitchAlterTableAction node
			, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 125)]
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
		/// TableOptionLockEscalation takes value 126. Its hooks forward to the TableOption hooks,
		/// so general table-option handling applies to it by default.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 126)]
		protected virtual void VisitTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			// This hands off to the TableOption visit hook. Overrides should call it to keep that
			// shared handling.
			VisitTableOption(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 126)]
		protected virtual void BeforeChildrenTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			BeforeChildrenTableOption(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 126)]
		protected virtual void AfterChildrenTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			AfterChildrenTableOption(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 126)]
		protected virtual void EnterNodeTableOptionLockEscalation(TSqlTableOptionLockEscalation node
			, TContext ctx)
		{
			EnterNodeTableOption(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 126)]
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
		/// WaitAtLowPriority takes value 127 and falls back to the IndexOption hooks, not to
		/// Compound.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 127)]
		protected virtual void VisitWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			// This keeps handling written for index options in effect for this node.
			VisitIndexOption(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 127)]
		protected virtual void BeforeChildrenWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			BeforeChildrenIndexOption(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 127)]
		protected virtual void AfterChildrenWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			AfterChildrenIndexOption(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 127)]
		protected virtual void EnterNodeWaitAtLowPriority(TSqlWaitAtLowPriority node
			, TContext ctx)
		{
			EnterNodeIndexOption(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 127)]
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
		/// WithCheckNoCheck takes value 128 and falls back to the Compound hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 128)]
		protected virtual void VisitWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 128)]
		protected virtual void BeforeChildrenWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 128)]
		protected virtual void AfterChildrenWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 128)]
		protected virtual void EnterNodeWithCheckNoCheck(TSqlWithCheckNoCheck node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 128)]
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
		/// WithLowPriorityLockWait takes value 129. It falls back to Compound, unlike
		/// WaitAtLowPriority, which falls back to IndexOption.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 129)]
		protected virtual void VisitWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 129)]
		protected virtual void BeforeChildrenWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 129)]
		protected virtual void AfterChildrenWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 129)]
		protected virtual void EnterNodeWithLowPriorityLockWait(TSqlWithLowPriorityLockWait node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 129)]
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
		/// WithTrackColumnsClause takes value 130 and falls back to the Compound hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 130)]
		protected virtual void VisitWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 130)]
		protected virtual void BeforeChildrenWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 130)]
		protected virtual void AfterChildrenWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 130)]
		protected virtual void EnterNodeWithTrackColumnsClause(TSqlWithTrackColumnsClause node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 130)]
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
		/// WithValues takes value 131 and falls back to the Compound hooks.
		/// </summary>
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Visit,
			value: 131)]
		protected virtual void VisitWithValues(TSqlWithValues node
			, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.BeforeChildren,
			value: 131)]
		protected virtual void BeforeChildrenWithValues(TSqlWithValues node
			, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.AfterChildren,
			value: 131)]
		protected virtual void AfterChildrenWithValues(TSqlWithValues node
			, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Enter,
			value: 131)]
		protected virtual void EnterNodeWithValues(TSqlWithValues node
			, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			lifeCyclePhase: VisitorRequest.Exit,
			value: 131)]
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
		/// The keyword node kinds use values from 542 upward. AddDropKeyword takes 542 for every
		/// phase and falls back to the Keyword hooks.
		/// </summary>
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Visit,
			 value: 542)]
		protected virtual void VisitAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			// This hands off to the Keyword visit hook, so handling written once for all keywords
			// covers this node too.
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.BeforeChildren,
			 value: 542)]
		protected virtual void BeforeChildrenAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.AfterChildren,
			 value: 542)]
		protected virtual void AfterChildrenAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Enter,
			 value: 542)]
		protected virtual void EnterNodeAddDropKeyword(TSqlAddDropKeyword node
			, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Exit,
			 value: 542)]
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
		/// AllColumnsIndexKeyword takes value 543 for all phases.
		/// </summary>
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Visit,
			 value: 543)]
		protected virtual void VisitAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.BeforeChildren,
			 value: 543)]
		protected virtual void BeforeChildrenAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.AfterChildren,
			 value: 543)]
		protected virtual void AfterChildrenAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Enter,
			 value: 543)]
		protected virtual void EnterNodeAllColumnsIndexKeyword(TSqlAllColumnsIndexKeyword node
			, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Exit,
			 value: 543)]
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
		/// AlterDatabaseScopedKeyword takes value 544 for all phases.
		/// </summary>
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Visit,
			 value: 544)]
		protected virtual void VisitAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.BeforeChildren,
			 value: 544)]
		protected virtual void BeforeChildrenAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.AfterChildren,
			 value: 544)]
		protected virtual void AfterChildrenAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		#endregion

		#region EnterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Enter,
			 value: 544)]
		protected virtual void EnterNodeAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedKeyword node
			, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		#endregion

		#region ExitMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Exit,
			 value: 544)]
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
		/// Visit, before-children and after-children are declared for BackupDeviceOptionKeyword,
		/// all with value 545 and all forwarding to the Keyword hooks.
		/// </summary>
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.Visit,
			 value: 545)]
		protected virtual void VisitBackupDeviceOptionKeyword(TSqlBackupDeviceOptionKeyword node
			, TContext ctx)
		{
			// Forwarding keeps the general keyword handling for this node.
			VisitKeyword(node, ctx);
		}
		#endregion

		#region BeforeMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.BeforeChildren,
			 value: 545)]
		protected virtual void BeforeChildrenBackupDeviceOptionKeyword(TSqlBackupDeviceOptionKeyword node
			, TContext ctx)
		{
			// Before-children uses the same value 545 as the visit hook above.
			BeforeChildrenKeyword(node, ctx);
		}
		#endregion

		#region AfterMethod
		[DelegateRequest(
			 lifeCyclePhase: VisitorRequest.AfterChildren,
			 value: 545)]
		protected virtual void AfterChildrenBackupDeviceOptionKeyword(TSqlBackupDeviceOptionKeyword node
			, TContext ctx)
		{
			// After-children forwards to the Keyword hook so the keyword after-children handling
			// still applies.
			AfterChildrenKeyword(node, ctx);
		}
		#endregion
		#endregion
	}
}
