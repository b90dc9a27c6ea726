/*
 * Routes visitor callbacks for nineteen node types to the generic compound-node handlers of the
 * same request kind. Each node type has its own region of protected virtual handlers. Each handler
 * is tagged with a DelegateRequest attribute whose second argument is shared within the region and
 * rises by one from region to region, from 648 to 666. Every handler passes its node and context
 * straight to the matching Compound method, so until a subclass overrides one, these nodes get the
 * same treatment as any compound node. No handler here keeps state; anything that must carry
 * between calls travels in the context object.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.Runtime;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;

	using RS = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

	/// <summary>
	/// Delegate provider base class for visiting each node element.
	/// </summary>
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region KeepSysguidGrant

		/// <summary>
		/// Both handlers in this region carry 648 as the second attribute argument. The first
		/// argument is 1 on every handler in this file, and the third names the visitor request the
		/// method answers.
		/// </summary>
		[DelegateRequest(1, 648, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeepSysguidGrant(OraKeepSysguidGrant node, TContext ctx)
		{
			// Passes node and context on unchanged, so entering this node runs whatever
			// EnterNodeCompound does for a compound node. An override that still wants that
			// behaviour should call base.
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 648, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeepSysguidGrant(OraKeepSysguidGrant node, TContext ctx)
		{
			// Paired with the enter handler above. Neither method stores fields, so anything an
			// override sets up on enter can only reach this call through ctx.
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region LockAnyTableGrant

		/// <summary>
		/// Starts a region of five handlers, one per request kind. All five use 649, following the
		/// pattern every region here keeps of one shared number per node type.
		/// </summary>
		[DelegateRequest(1, 649, VisitorRequest.Visit)]
		protected virtual void VisitLockAnyTableGrant(OraLockAnyTableGrant node, TContext ctx)
		{
			// Nothing runs before or after the forward, so the outcome is whatever VisitCompound
			// produces for this node and context.
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 649, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockAnyTableGrant(OraLockAnyTableGrant node, TContext ctx)
		{
			// Defers to BeforeChildrenCompound. Overriding only this method leaves the other four
			// request kinds of this node on the compound path.
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 649, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockAnyTableGrant(OraLockAnyTableGrant node, TContext ctx)
		{
			// Same forwarding shape as BeforeChildren. Because ctx is passed through untouched,
			// any state the compound handlers build is what this call sees.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 649, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockAnyTableGrant(OraLockAnyTableGrant node, TContext ctx)
		{
			// Enter and exit for this node both go through the compound handlers, so pairing
			// between them is handled there and not in this class.
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 649, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockAnyTableGrant(OraLockAnyTableGrant node, TContext ctx)
		{
			// Closes the 649 region. Changing the attribute numbers here without changing the
			// other four handlers would break the one-number-per-region rule the file follows.
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region ManageSchedulerGrant

		/// <summary>
		/// The region for 650 repeats the same five-handler layout. The node type in the signature
		/// is what separates these handlers from the ones above.
		/// </summary>
		[DelegateRequest(1, 650, VisitorRequest.Visit)]
		protected virtual void VisitManageSchedulerGrant(OraManageSchedulerGrant node, TContext ctx)
		{
			// Forwards the Visit request for this node to VisitCompound with the same arguments.
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 650, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenManageSchedulerGrant(OraManageSchedulerGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// Runs the compound after-children step for this node. An override placed here affects
		/// only this node type, not other compound nodes.
		/// </summary>
		[DelegateRequest(1, 650, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenManageSchedulerGrant(OraManageSchedulerGrant node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 650, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeManageSchedulerGrant(OraManageSchedulerGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// Leaves the node through ExitNodeCompound, so exit behaviour matches every other region
		/// in this file.
		/// </summary>
		[DelegateRequest(1, 650, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeManageSchedulerGrant(OraManageSchedulerGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region ManageTablespaceGrant

		/// <summary>
		/// Region 651. The layout matches region 650, with only the node type and the number
		/// changing.
		/// </summary>
		[DelegateRequest(1, 651, VisitorRequest.Visit)]
		protected virtual void VisitManageTablespaceGrant(OraManageTablespaceGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 651, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenManageTablespaceGrant(OraManageTablespaceGrant node, TContext ctx)
		{
			// A subclass wanting custom output before this node's children would override this
			// handler and call base to keep the compound step.
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 651, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenManageTablespaceGrant(OraManageTablespaceGrant node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 651, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeManageTablespaceGrant(OraManageTablespaceGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// Exit forwarding for region 651, unchanged from the compound default.
		/// </summary>
		[DelegateRequest(1, 651, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeManageTablespaceGrant(OraManageTablespaceGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region MergeViewGrant

		/// <summary>
		/// Region 652. Each region steps the number by exactly one, so the five handlers here share
		/// 652.
		/// </summary>
		[DelegateRequest(1, 652, VisitorRequest.Visit)]
		protected virtual void VisitMergeViewGrant(OraMergeViewGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 652, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMergeViewGrant(OraMergeViewGrant node, TContext ctx)
		{
			// Passes through to BeforeChildrenCompound. The context is the only channel between
			// this call and the after-children call below.
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 652, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMergeViewGrant(OraMergeViewGrant node, TContext ctx)
		{
			// After-children handling for this node is the compound default.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 652, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMergeViewGrant(OraMergeViewGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 652, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMergeViewGrant(OraMergeViewGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region OnCommitRefreshGrant

		/// <summary>
		/// Region 653 follows the same pattern. None of these handlers inspects the node, so the
		/// node's own fields make no difference until an override reads them.
		/// </summary>
		[DelegateRequest(1, 653, VisitorRequest.Visit)]
		protected virtual void VisitOnCommitRefreshGrant(OraOnCommitRefreshGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 653, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOnCommitRefreshGrant(OraOnCommitRefreshGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 653, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOnCommitRefreshGrant(OraOnCommitRefreshGrant node, TContext ctx)
		{
			// Forwards after-children to the compound handler without reading ctx.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 653, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOnCommitRefreshGrant(OraOnCommitRefreshGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 653, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOnCommitRefreshGrant(OraOnCommitRefreshGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region PrivilegeAction

		/// <summary>
		/// Region 654 handles PrivilegeAction nodes, which get the same compound forwarding as the
		/// grant node types around them.
		/// </summary>
		[DelegateRequest(1, 654, VisitorRequest.Visit)]
		protected virtual void VisitPrivilegeAction(OraPrivilegeAction node, TContext ctx)
		{
			// Visit for this node gives the same result as VisitCompound would.
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 654, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPrivilegeAction(OraPrivilegeAction node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 654, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPrivilegeAction(OraPrivilegeAction node, TContext ctx)
		{
			// Compound after-children handling. Overriding here changes behaviour for this node
			// type only.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 654, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePrivilegeAction(OraPrivilegeAction node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 654, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePrivilegeAction(OraPrivilegeAction node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region PurgeDbaRecyclebinGrant

		/// <summary>
		/// Region 655, with the same five request kinds and the same shared number per handler.
		/// </summary>
		[DelegateRequest(1, 655, VisitorRequest.Visit)]
		protected virtual void VisitPurgeDbaRecyclebinGrant(OraPurgeDbaRecyclebinGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 655, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPurgeDbaRecyclebinGrant(OraPurgeDbaRecyclebinGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 655, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPurgeDbaRecyclebinGrant(OraPurgeDbaRecyclebinGrant node, TContext ctx)
		{
			// Forwards unchanged, so a null node or ctx reaches AfterChildrenCompound exactly as
			// received. This method does no checking of its own.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 655, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePurgeDbaRecyclebinGrant(OraPurgeDbaRecyclebinGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 655, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePurgeDbaRecyclebinGrant(OraPurgeDbaRecyclebinGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region QueryRewriteGrant

		/// <summary>
		/// Region 656 starts the second half of the run, which ends at 666.
		/// </summary>
		[DelegateRequest(1, 656, VisitorRequest.Visit)]
		protected virtual void VisitQueryRewriteGrant(OraQueryRewriteGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 656, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQueryRewriteGrant(OraQueryRewriteGrant node, TContext ctx)
		{
			// Before-children forwarding for region 656 nodes.
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 656, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQueryRewriteGrant(OraQueryRewriteGrant node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 656, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQueryRewriteGrant(OraQueryRewriteGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 656, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQueryRewriteGrant(OraQueryRewriteGrant node, TContext ctx)
		{
			// Exit for this node defers entirely to the compound handler.
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region ReadAnyTableGrant

		/// <summary>
		/// Region 657. As in every region, all five attributes use the same number.
		/// </summary>
		[DelegateRequest(1, 657, VisitorRequest.Visit)]
		protected virtual void VisitReadAnyTableGrant(OraReadAnyTableGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 657, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReadAnyTableGrant(OraReadAnyTableGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 657, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReadAnyTableGrant(OraReadAnyTableGrant node, TContext ctx)
		{
			// Compound after-children step. Nothing here depends on the order in which the visitor
			// calls the five handlers.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 657, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReadAnyTableGrant(OraReadAnyTableGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 657, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReadAnyTableGrant(OraReadAnyTableGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region RedefineAnyTableGrant

		/// <summary>
		/// Region 658, same structure as region 657.
		/// </summary>
		[DelegateRequest(1, 658, VisitorRequest.Visit)]
		protected virtual void VisitRedefineAnyTableGrant(OraRedefineAnyTableGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 658, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRedefineAnyTableGrant(OraRedefineAnyTableGrant node, TContext ctx)
		{
			// Any override here should call base unless it intends to replace the compound
			// before-children step for this node type.
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 658, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRedefineAnyTableGrant(OraRedefineAnyTableGrant node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 658, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRedefineAnyTableGrant(OraRedefineAnyTableGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 658, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRedefineAnyTableGrant(OraRedefineAnyTableGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region RestrictedSessionGrant

		/// <summary>
		/// Region 659. The signature's node type is the only difference from neighbouring regions,
		/// so copying a region to add a new type means changing both the type and the number.
		/// </summary>
		[DelegateRequest(1, 659, VisitorRequest.Visit)]
		protected virtual void VisitRestrictedSessionGrant(OraRestrictedSessionGrant node, TContext ctx)
		{
			// Forwards Visit to the compound handler.
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 659, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRestrictedSessionGrant(OraRestrictedSessionGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 659, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRestrictedSessionGrant(OraRestrictedSessionGrant node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 659, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRestrictedSessionGrant(OraRestrictedSessionGrant node, TContext ctx)
		{
			// Entering this node uses EnterNodeCompound, the same as every other region.
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 659, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRestrictedSessionGrant(OraRestrictedSessionGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SelectAnyDictionaryGrant

		/// <summary>
		/// Region 660, with five handlers sharing that number.
		/// </summary>
		[DelegateRequest(1, 660, VisitorRequest.Visit)]
		protected virtual void VisitSelectAnyDictionaryGrant(OraSelectAnyDictionaryGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 660, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectAnyDictionaryGrant(OraSelectAnyDictionaryGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 660, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectAnyDictionaryGrant(OraSelectAnyDictionaryGrant node, TContext ctx)
		{
			// After-children step taken from the compound handler.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 660, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectAnyDictionaryGrant(OraSelectAnyDictionaryGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 660, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectAnyDictionaryGrant(OraSelectAnyDictionaryGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SelectAnyTableGrant

		/// <summary>
		/// Region 661. The number is one above region 660's, matching the step used throughout the
		/// file.
		/// </summary>
		[DelegateRequest(1, 661, VisitorRequest.Visit)]
		protected virtual void VisitSelectAnyTableGrant(OraSelectAnyTableGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 661, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectAnyTableGrant(OraSelectAnyTableGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 661, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectAnyTableGrant(OraSelectAnyTableGrant node, TContext ctx)
		{
			// Context passes through unchanged, as in every handler here.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 661, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectAnyTableGrant(OraSelectAnyTableGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 661, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectAnyTableGrant(OraSelectAnyTableGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SelectAnyTransactionGrant

		/// <summary>
		/// Region 662 follows the same five-handler pattern.
		/// </summary>
		[DelegateRequest(1, 662, VisitorRequest.Visit)]
		protected virtual void VisitSelectAnyTransactionGrant(OraSelectAnyTransactionGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 662, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectAnyTransactionGrant(OraSelectAnyTransactionGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 662, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectAnyTransactionGrant(OraSelectAnyTransactionGrant node, TContext ctx)
		{
			// Compound after-children for this node.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 662, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectAnyTransactionGrant(OraSelectAnyTransactionGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 662, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectAnyTransactionGrant(OraSelectAnyTransactionGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SelectCubeGrant

		/// <summary>
		/// Region 663 repeats the layout of region 662.
		/// </summary>
		[DelegateRequest(1, 663, VisitorRequest.Visit)]
		protected virtual void VisitSelectCubeGrant(OraSelectCubeGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 663, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectCubeGrant(OraSelectCubeGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 663, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectCubeGrant(OraSelectCubeGrant node, TContext ctx)
		{
			// Passes node and context to AfterChildrenCompound as received.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 663, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectCubeGrant(OraSelectCubeGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 663, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectCubeGrant(OraSelectCubeGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SelectMiningModelGrant

		/// <summary>
		/// Region 664, one of the final three regions in the run.
		/// </summary>
		[DelegateRequest(1, 664, VisitorRequest.Visit)]
		protected virtual void VisitSelectMiningModelGrant(OraSelectMiningModelGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 664, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectMiningModelGrant(OraSelectMiningModelGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 664, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectMiningModelGrant(OraSelectMiningModelGrant node, TContext ctx)
		{
			// Defers to the compound after-children handler.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 664, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectMiningModelGrant(OraSelectMiningModelGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 664, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectMiningModelGrant(OraSelectMiningModelGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SelectSequenceGrant

		/// <summary>
		/// Region 665, the second-to-last region in the file.
		/// </summary>
		[DelegateRequest(1, 665, VisitorRequest.Visit)]
		protected virtual void VisitSelectSequenceGrant(OraSelectSequenceGrant node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 665, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectSequenceGrant(OraSelectSequenceGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 665, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectSequenceGrant(OraSelectSequenceGrant node, TContext ctx)
		{
			// Compound after-children step for this node.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 665, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectSequenceGrant(OraSelectSequenceGrant node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 665, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectSequenceGrant(OraSelectSequenceGrant node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion

		#region SetContainerGrant

		/// <summary>
		/// Region 666 closes the run of numbers that began at 648.
		/// </summary>
		[DelegateRequest(1, 666, VisitorRequest.Visit)]
		protected virtual void VisitSetContainerGrant(OraSetContainerGrant node, TContext ctx)
		{
			// Visit for this node gives the same result as VisitCompound.
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 666, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetContainerGrant(OraSetContainerGrant node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 666, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetContainerGrant(OraSetContainerGrant node, TContext ctx)
		{
			// After-children for this node uses the compound default.
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 666, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetContainerGrant(OraSetContainerGrant node, TContext ctx)
		{
			// Entering this node goes through EnterNodeCompound, like every enter handler in the
			// file.
			this.EnterNodeCompound(node, ctx);
		}
		#endregion
	}
}
