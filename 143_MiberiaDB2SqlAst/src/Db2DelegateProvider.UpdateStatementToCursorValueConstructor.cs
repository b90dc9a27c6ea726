/*
 * Routes visitor callbacks for DB2-specific nodes to the handlers of more general node kinds. The
 * nodes covered are update statements and their targets and options, constant assignments,
 * condition declarations and cursor parts. A provider subclass therefore treats each DB2 node like
 * its general counterpart unless it overrides the DB2-typed method. Every method is protected
 * virtual and carries a DelegateRequestAttribute naming one VisitorRequest phase. Each passes the
 * node and the caller's TContext on unchanged and keeps no state of its own, so the order of calls
 * is set entirely by whatever traversal invokes them.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast
{
	public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext> 
	{
		#region Db2UpdateStatement
		/// <summary>
		/// BeforeChildren handler for Db2UpdateStatement; it does no work itself and hands the node
		/// to the SqlUpdateStatement handler of the same phase. All four methods in this region
		/// carry the same second attribute argument, 414, and differ only in the VisitorRequest
		/// value.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 414, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateStatement(Db2UpdateStatement node, TContext ctx)
		{
			// The cast is required: without it, overload resolution would pick this same method,
			// whose Db2UpdateStatement parameter is the exact match, and the call would recurse
			// until the stack overflows. Casting binds the call to the overload whose parameter is
			// SqlUpdateStatement.
			BeforeChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
		}

		/// <summary>
		/// AfterChildren counterpart of the handler above, forwarding to the SqlUpdateStatement
		/// overload in the same phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 414, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateStatement(Db2UpdateStatement node, TContext ctx)
		{
			// As in the BeforeChildren handler, the cast keeps this call from binding back to this
			// method.
			AfterChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
		}

		/// <summary>
		/// EnterNode handler; an override here changes only the DB2 path, while plain
		/// SqlUpdateStatement nodes still reach the general overload directly.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 414, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateStatement(Db2UpdateStatement node, TContext ctx)
		{
			// The cast selects the general overload; dropping it would make the method call
			// itself.
			EnterNodeUpdateStatement((SqlUpdateStatement)node, ctx);
		}

		/// <summary>
		/// ExitNode handler, closing the set of phases declared for Db2UpdateStatement in this
		/// region.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 414, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateStatement(Db2UpdateStatement node, TContext ctx)
		{
			// Same cast rule as the other phases: it picks the SqlUpdateStatement overload rather
			// than this one.
			ExitNodeUpdateStatement((SqlUpdateStatement)node, ctx);
		}
		#endregion

		#region Db2UpdateTargetName
		/// <summary>
		/// Visit handler for Db2UpdateTargetName, forwarding to the SqlUpdateTargetName handler.
		/// This region, marked 415, declares all five phases, unlike the statement region above,
		/// which has no Visit handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 415, VisitorRequest.Visit)]
		protected virtual void VisitUpdateTargetName(Db2UpdateTargetName node, TContext ctx)
		{
			// The method name matches the general handler's, so the cast to SqlUpdateTargetName is
			// what stops the call from resolving to this method again.
			VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase, forwarding through the same cast so general target-name logic runs
		/// for DB2 nodes.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 415, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateTargetName(Db2UpdateTargetName node, TContext ctx)
		{
			BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
		}

		/// <summary>
		/// AfterChildren phase; overriding it affects DB2 target names only.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 415, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateTargetName(Db2UpdateTargetName node, TContext ctx)
		{
			AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
		}

		/// <summary>
		/// EnterNode phase, forwarding to the SqlUpdateTargetName overload.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 415, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateTargetName(Db2UpdateTargetName node, TContext ctx)
		{
			EnterNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
		}

		/// <summary>
		/// ExitNode phase, forwarding to the SqlUpdateTargetName overload.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 415, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateTargetName(Db2UpdateTargetName node, TContext ctx)
		{
			ExitNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
		}
		#endregion

		#region Db2UpdateTargetOnly
		/// <summary>
		/// Visit handler for Db2UpdateTargetOnly. It forwards to the UpdateTarget handler family
		/// instead of a same-named one, so no cast is needed to avoid recursion.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 416, VisitorRequest.Visit)]
		protected virtual void VisitUpdateTargetOnly(Db2UpdateTargetOnly node, TContext ctx)
		{
			// The node is passed with its own static type, so if several VisitUpdateTarget
			// overloads exist, C# binds to the most specific one applicable to
			// Db2UpdateTargetOnly.
			VisitUpdateTarget(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase, delegating to BeforeChildrenUpdateTarget with the same uncast
		/// argument.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 416, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateTargetOnly(Db2UpdateTargetOnly node, TContext ctx)
		{
			BeforeChildrenUpdateTarget(node, ctx);
		}

		/// <summary>
		/// AfterChildren phase, delegating to the UpdateTarget handler for that phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 416, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateTargetOnly(Db2UpdateTargetOnly node, TContext ctx)
		{
			AfterChildrenUpdateTarget(node, ctx);
		}

		/// <summary>
		/// EnterNode phase, delegating to EnterNodeUpdateTarget.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 416, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateTargetOnly(Db2UpdateTargetOnly node, TContext ctx)
		{
			EnterNodeUpdateTarget(node, ctx);
		}

		/// <summary>
		/// ExitNode phase, delegating to ExitNodeUpdateTarget.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 416, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateTargetOnly(Db2UpdateTargetOnly node, TContext ctx)
		{
			ExitNodeUpdateTarget(node, ctx);
		}
		#endregion

		#region Db2UpdateFetchOption
		/// <summary>
		/// Visit handler for Db2UpdateFetchOption. It sends the node to the shared UpdateOption
		/// handlers, so general option handling runs for it unless this method is overridden. The
		/// eight option regions, marked 417 through 424, all follow this pattern.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 417, VisitorRequest.Visit)]
		protected virtual void VisitUpdateFetchOption(Db2UpdateFetchOption node, TContext ctx)
		{
			// No cast: the callee's name differs from this method's, so binding cannot return
			// here; the most specific applicable VisitUpdateOption overload is chosen.
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the fetch option, forwarded to BeforeChildrenUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 417, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateFetchOption(Db2UpdateFetchOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// AfterChildren phase for the fetch option, forwarded to AfterChildrenUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 417, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateFetchOption(Db2UpdateFetchOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the fetch option, forwarded to EnterNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 417, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateFetchOption(Db2UpdateFetchOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		/// <summary>
		/// ExitNode phase for the fetch option, forwarded to ExitNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 417, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateFetchOption(Db2UpdateFetchOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateNoWaitOption
		/// <summary>
		/// Visit handler for Db2UpdateNoWaitOption, marked 418. Like every option region, it
		/// funnels into the UpdateOption handler of the matching phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 418, VisitorRequest.Visit)]
		protected virtual void VisitUpdateNoWaitOption(Db2UpdateNoWaitOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the no-wait option; it shares the general option behaviour.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 418, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateNoWaitOption(Db2UpdateNoWaitOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 418, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateNoWaitOption(Db2UpdateNoWaitOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase; an override here changes only no-wait options, not the other option
		/// kinds.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 418, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateNoWaitOption(Db2UpdateNoWaitOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 418, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateNoWaitOption(Db2UpdateNoWaitOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateOffsetOption
		/// <summary>
		/// Visit handler for Db2UpdateOffsetOption, marked 419, delegating to VisitUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 419, VisitorRequest.Visit)]
		protected virtual void VisitUpdateOffsetOption(Db2UpdateOffsetOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the offset option, forwarded unchanged with the caller's
		/// context.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 419, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateOffsetOption(Db2UpdateOffsetOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 419, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateOffsetOption(Db2UpdateOffsetOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the offset option; the same context object flows through to the
		/// general handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 419, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateOffsetOption(Db2UpdateOffsetOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 419, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateOffsetOption(Db2UpdateOffsetOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateOrderByOption
		/// <summary>
		/// Visit handler for Db2UpdateOrderByOption, marked 420. It treats the order-by option as a
		/// generic update option.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 420, VisitorRequest.Visit)]
		protected virtual void VisitUpdateOrderByOption(Db2UpdateOrderByOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the order-by option, forwarded to the UpdateOption handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 420, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateOrderByOption(Db2UpdateOrderByOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 420, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateOrderByOption(Db2UpdateOrderByOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the order-by option, forwarded to EnterNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 420, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateOrderByOption(Db2UpdateOrderByOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 420, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateOrderByOption(Db2UpdateOrderByOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateSkipLockedOption
		/// <summary>
		/// Visit handler for Db2UpdateSkipLockedOption, marked 421, delegating to
		/// VisitUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 421, VisitorRequest.Visit)]
		protected virtual void VisitUpdateSkipLockedOption(Db2UpdateSkipLockedOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the skip-locked option, forwarded to the general option
		/// handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 421, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateSkipLockedOption(Db2UpdateSkipLockedOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 421, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateSkipLockedOption(Db2UpdateSkipLockedOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the skip-locked option, forwarded to EnterNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 421, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateSkipLockedOption(Db2UpdateSkipLockedOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 421, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateSkipLockedOption(Db2UpdateSkipLockedOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateWaitForOption
		/// <summary>
		/// Visit handler for Db2UpdateWaitForOption, marked 422, delegating to VisitUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 422, VisitorRequest.Visit)]
		protected virtual void VisitUpdateWaitForOption(Db2UpdateWaitForOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the wait-for option, forwarded to the general option handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 422, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateWaitForOption(Db2UpdateWaitForOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 422, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateWaitForOption(Db2UpdateWaitForOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the wait-for option, forwarded to EnterNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 422, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateWaitForOption(Db2UpdateWaitForOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 422, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateWaitForOption(Db2UpdateWaitForOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateWaitTimeSecOption
		/// <summary>
		/// Visit handler for Db2UpdateWaitTimeSecOption, marked 423, delegating to
		/// VisitUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 423, VisitorRequest.Visit)]
		protected virtual void VisitUpdateWaitTimeSecOption(Db2UpdateWaitTimeSecOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the wait-time option, forwarded to the general option handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 423, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateWaitTimeSecOption(Db2UpdateWaitTimeSecOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 423, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateWaitTimeSecOption(Db2UpdateWaitTimeSecOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the wait-time option, forwarded to EnterNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 423, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateWaitTimeSecOption(Db2UpdateWaitTimeSecOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 423, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateWaitTimeSecOption(Db2UpdateWaitTimeSecOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2UpdateWithOption
		/// <summary>
		/// Visit handler for Db2UpdateWithOption, marked 424. It is the last option region and
		/// follows the same forwarding pattern.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 424, VisitorRequest.Visit)]
		protected virtual void VisitUpdateWithOption(Db2UpdateWithOption node, TContext ctx)
		{
			VisitUpdateOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the with-option, forwarded to BeforeChildrenUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 424, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateWithOption(Db2UpdateWithOption node, TContext ctx)
		{
			BeforeChildrenUpdateOption(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 424, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateWithOption(Db2UpdateWithOption node, TContext ctx)
		{
			AfterChildrenUpdateOption(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the with-option, forwarded to EnterNodeUpdateOption.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 424, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateWithOption(Db2UpdateWithOption node, TContext ctx)
		{
			EnterNodeUpdateOption(node, ctx);
		}

		/// <summary>
		/// ExitNode phase for the with-option; it completes the five-phase set for this node kind.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 424, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateWithOption(Db2UpdateWithOption node, TContext ctx)
		{
			ExitNodeUpdateOption(node, ctx);
		}
		#endregion

		#region Db2AssignConstant
		/// <summary>
		/// Visit handler for Db2AssignConstant, marked 425. It forwards to the Compound handler
		/// family, so a constant assignment gets the same traversal treatment as any compound node.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 425, VisitorRequest.Visit)]
		protected virtual void VisitAssignConstant(Db2AssignConstant node, TContext ctx)
		{
			// Passed uncast; the callee's name differs, so the most specific applicable
			// VisitCompound overload is bound.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the constant assignment, forwarded to BeforeChildrenCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 425, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssignConstant(Db2AssignConstant node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// AfterChildren phase for the constant assignment, forwarded to AfterChildrenCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 425, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssignConstant(Db2AssignConstant node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the constant assignment, forwarded to EnterNodeCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 425, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssignConstant(Db2AssignConstant node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// ExitNode phase for the constant assignment, forwarded to ExitNodeCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 425, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssignConstant(Db2AssignConstant node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region Db2ConditionDeclaration
		/// <summary>
		/// Visit handler for Db2ConditionDeclaration, marked 426. It forwards to the Stat handler
		/// family, the only region here that routes to statement handlers.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 426, VisitorRequest.Visit)]
		protected virtual void VisitConditionDeclaration(Db2ConditionDeclaration node, TContext ctx)
		{
			// The cast fixes the call to the VisitStat overload whose parameter is SqlStat, even
			// if a more specific VisitStat overload would otherwise match the node's own type.
			VisitStat((SqlStat)node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase, with the same SqlStat cast controlling which overload receives the
		/// node.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 426, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConditionDeclaration(Db2ConditionDeclaration node, TContext ctx)
		{
			BeforeChildrenStat((SqlStat)node, ctx);
		}

		/// <summary>
		/// AfterChildren phase, forwarding through the SqlStat cast.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 426, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConditionDeclaration(Db2ConditionDeclaration node, TContext ctx)
		{
			AfterChildrenStat((SqlStat)node, ctx);
		}

		/// <summary>
		/// EnterNode phase, forwarding through the SqlStat cast.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 426, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConditionDeclaration(Db2ConditionDeclaration node, TContext ctx)
		{
			EnterNodeStat((SqlStat)node, ctx);
		}

		/// <summary>
		/// ExitNode phase, forwarding through the SqlStat cast.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 426, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConditionDeclaration(Db2ConditionDeclaration node, TContext ctx)
		{
			ExitNodeStat((SqlStat)node, ctx);
		}
		#endregion

		#region Db2CursorParameterContainer
		/// <summary>
		/// Visit handler for Db2CursorParameterContainer, marked 427. Like the constant assignment,
		/// it is handled as a compound node in every phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 427, VisitorRequest.Visit)]
		protected virtual void VisitCursorParameterContainer(Db2CursorParameterContainer node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the parameter container, forwarded to BeforeChildrenCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 427, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorParameterContainer(Db2CursorParameterContainer node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 427, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorParameterContainer(Db2CursorParameterContainer node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the parameter container, forwarded to EnterNodeCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 427, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorParameterContainer(Db2CursorParameterContainer node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 427, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorParameterContainer(Db2CursorParameterContainer node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region Db2CursorParameterDeclaration
		/// <summary>
		/// Visit handler for Db2CursorParameterDeclaration, marked 428. Each single parameter
		/// declaration is also routed to the Compound handlers.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 428, VisitorRequest.Visit)]
		protected virtual void VisitCursorParameterDeclaration(Db2CursorParameterDeclaration node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the parameter declaration, forwarded to the Compound handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 428, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorParameterDeclaration(Db2CursorParameterDeclaration node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 428, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorParameterDeclaration(Db2CursorParameterDeclaration node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// EnterNode phase for the parameter declaration, forwarded to EnterNodeCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 428, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorParameterDeclaration(Db2CursorParameterDeclaration node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 428, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorParameterDeclaration(Db2CursorParameterDeclaration node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region Db2CursorValueConstructor
		/// <summary>
		/// Visit handler for Db2CursorValueConstructor, marked 429. This region declares only the
		/// Visit and BeforeChildren phases, and both forward to the Compound handlers.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 429, VisitorRequest.Visit)]
		protected virtual void VisitCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase for the cursor value constructor; it passes the node and context
		/// straight to BeforeChildrenCompound.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 429, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorValueConstructor(Db2CursorValueConstructor node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		#endregion
	}
}
