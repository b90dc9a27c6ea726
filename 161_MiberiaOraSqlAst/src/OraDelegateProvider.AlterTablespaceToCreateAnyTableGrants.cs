/*
 * Supplies default handlers for a delegate-based visitor over a run of grant node types, with one
 * overridable method for each pairing of node type and request kind. Each method carries a
 * DelegateRequest attribute. The attribute's number is shared by every handler of the same node
 * type, and its second argument names the request kind the method answers: Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode. Most handlers pass the node and context unchanged to the
 * Compound handler of the same kind, so these grants are treated like any compound node by
 * default. Numbers 559 and 560 forward instead to the CreateProcedureGrant and CreateTableGrant
 * handlers, so those nodes take on that other grant's handling.
 */
namespace Miberia.Ora.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
/// Delegate provider for visits and transformation providers of Sql nodes (nodes extending from Zenletia.Common.Ast.SqlNode).
/// </summary>
/// <typeparam name="TContext">The type of context object passed to delegate providers.</typeparam>
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

	/// <summary>
	/// Number 542 ties this handler and the ExitNode handler below to OraAlterSystemGrant nodes.
	/// Every handler here for one node type reuses the same number and differs only in the request
	/// kind.
	/// </summary>
	[DelegateRequest(542, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterSystemGrant(OraAlterSystemGrant node, TContext ctx)
	{
		// Forwarding to EnterNodeCompound makes this node's entry behave exactly as a generic
		// compound node's. An override that still wants that default should call this base method.
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(542, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterSystemGrant(OraAlterSystemGrant node, TContext ctx)
	{
		// This mirrors the EnterNode handler above. If a subclass override of EnterNode for this
		// node type pushes state into the context, the matching ExitNode override is the place to
		// undo it.
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 543 gathers all five request kinds for OraAlterTablespaceGrant. Each one forwards to
	/// the Compound handler of the same kind, and the context is passed on as received.
	/// </summary>
	[DelegateRequest(543, VisitorRequest.Visit)]
	protected virtual void VisitAlterTablespaceGrant(OraAlterTablespaceGrant node, TContext ctx)
	{
		// Visit hands the node straight to VisitCompound. Nothing here reads the node's own
		// members, so all default work for this grant happens in the compound handler.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	/// BeforeChildren and AfterChildren are named for points around the node's children. Both defer
	/// to the compound versions, so whatever those do with the children also happens for this
	/// grant.
	/// </summary>
	[DelegateRequest(543, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterTablespaceGrant(OraAlterTablespaceGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	/// Overriding only this method changes behaviour after the children for this grant type alone.
	/// Other grant types keep the compound default.
	/// </summary>
	[DelegateRequest(543, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterTablespaceGrant(OraAlterTablespaceGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	/// EnterNode and ExitNode for this grant likewise reach the compound handlers. A subclass that
	/// overrides one of them should usually keep the pair consistent.
	/// </summary>
	[DelegateRequest(543, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterTablespaceGrant(OraAlterTablespaceGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(543, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterTablespaceGrant(OraAlterTablespaceGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 544, OraAlterUserGrant, follows the same five-way forwarding to the Compound
	/// handlers.
	/// </summary>
	[DelegateRequest(544, VisitorRequest.Visit)]
	protected virtual void VisitAlterUserGrant(OraAlterUserGrant node, TContext ctx)
	{
		// Like every Visit handler from 542 to 558, this passes the node on without inspecting or
		// changing it.
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(544, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterUserGrant(OraAlterUserGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(544, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterUserGrant(OraAlterUserGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(544, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterUserGrant(OraAlterUserGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(544, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterUserGrant(OraAlterUserGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 545, OraAnalyzeAnyDictionaryGrant, gets the plain compound treatment for every
	/// request kind.
	/// </summary>
	[DelegateRequest(545, VisitorRequest.Visit)]
	protected virtual void VisitAnalyzeAnyDictionaryGrant(OraAnalyzeAnyDictionaryGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(545, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAnalyzeAnyDictionaryGrant(OraAnalyzeAnyDictionaryGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(545, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAnalyzeAnyDictionaryGrant(OraAnalyzeAnyDictionaryGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(545, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAnalyzeAnyDictionaryGrant(OraAnalyzeAnyDictionaryGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(545, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAnalyzeAnyDictionaryGrant(OraAnalyzeAnyDictionaryGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 546, OraAnalyzeAnyGrant, is a separate node type with its own number, so it is
	/// handled apart from the dictionary variant above, even though the default code is identical.
	/// </summary>
	[DelegateRequest(546, VisitorRequest.Visit)]
	protected virtual void VisitAnalyzeAnyGrant(OraAnalyzeAnyGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(546, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAnalyzeAnyGrant(OraAnalyzeAnyGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(546, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAnalyzeAnyGrant(OraAnalyzeAnyGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(546, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAnalyzeAnyGrant(OraAnalyzeAnyGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(546, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAnalyzeAnyGrant(OraAnalyzeAnyGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 547, OraAuditAnyGrant, forwards each request kind to the Compound handler of the same
	/// name.
	/// </summary>
	[DelegateRequest(547, VisitorRequest.Visit)]
	protected virtual void VisitAuditAnyGrant(OraAuditAnyGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(547, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAuditAnyGrant(OraAuditAnyGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(547, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAuditAnyGrant(OraAuditAnyGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(547, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAuditAnyGrant(OraAuditAnyGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(547, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAuditAnyGrant(OraAuditAnyGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 548, OraAuditSystemGrant, uses the same pattern. Overriding these methods affects
	/// only this node type.
	/// </summary>
	[DelegateRequest(548, VisitorRequest.Visit)]
	protected virtual void VisitAuditSystemGrant(OraAuditSystemGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(548, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAuditSystemGrant(OraAuditSystemGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(548, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAuditSystemGrant(OraAuditSystemGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(548, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAuditSystemGrant(OraAuditSystemGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(548, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAuditSystemGrant(OraAuditSystemGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 549, OraBackupAnyTableGrant, is routed to the compound handlers for all five kinds.
	/// </summary>
	[DelegateRequest(549, VisitorRequest.Visit)]
	protected virtual void VisitBackupAnyTableGrant(OraBackupAnyTableGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(549, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBackupAnyTableGrant(OraBackupAnyTableGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(549, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBackupAnyTableGrant(OraBackupAnyTableGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(549, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBackupAnyTableGrant(OraBackupAnyTableGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(549, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBackupAnyTableGrant(OraBackupAnyTableGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 550, OraBecomeUserGrant, uses the same compound forwarding.
	/// </summary>
	[DelegateRequest(550, VisitorRequest.Visit)]
	protected virtual void VisitBecomeUserGrant(OraBecomeUserGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(550, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBecomeUserGrant(OraBecomeUserGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(550, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBecomeUserGrant(OraBecomeUserGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(550, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBecomeUserGrant(OraBecomeUserGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(550, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBecomeUserGrant(OraBecomeUserGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 551, OraChangeNotificationGrant, forwards each request to the compound handler of the
	/// same kind.
	/// </summary>
	[DelegateRequest(551, VisitorRequest.Visit)]
	protected virtual void VisitChangeNotificationGrant(OraChangeNotificationGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(551, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenChangeNotificationGrant(OraChangeNotificationGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(551, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenChangeNotificationGrant(OraChangeNotificationGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(551, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeChangeNotificationGrant(OraChangeNotificationGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(551, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeChangeNotificationGrant(OraChangeNotificationGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 552, OraCommentAnyTableGrant, is another plain compound grant.
	/// </summary>
	[DelegateRequest(552, VisitorRequest.Visit)]
	protected virtual void VisitCommentAnyTableGrant(OraCommentAnyTableGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(552, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCommentAnyTableGrant(OraCommentAnyTableGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(552, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCommentAnyTableGrant(OraCommentAnyTableGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(552, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCommentAnyTableGrant(OraCommentAnyTableGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(552, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCommentAnyTableGrant(OraCommentAnyTableGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 553, OraCommentMiningModelGrant, is handled like the grants above, with no
	/// node-specific logic.
	/// </summary>
	[DelegateRequest(553, VisitorRequest.Visit)]
	protected virtual void VisitCommentMiningModelGrant(OraCommentMiningModelGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(553, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCommentMiningModelGrant(OraCommentMiningModelGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(553, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCommentMiningModelGrant(OraCommentMiningModelGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(553, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCommentMiningModelGrant(OraCommentMiningModelGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(553, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCommentMiningModelGrant(OraCommentMiningModelGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 554, OraCreateAnalyticViewGrant, forwards to the compound handlers. Unlike 559 and
	/// 560 below, it does not chain to another grant's handlers.
	/// </summary>
	[DelegateRequest(554, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnalyticViewGrant(OraCreateAnalyticViewGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(554, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnalyticViewGrant(OraCreateAnalyticViewGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(554, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateAnalyticViewGrant(OraCreateAnalyticViewGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(554, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateAnalyticViewGrant(OraCreateAnalyticViewGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(554, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateAnalyticViewGrant(OraCreateAnalyticViewGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 555, OraCreateAnyContextGrant, uses the compound forwarding for every request kind.
	/// </summary>
	[DelegateRequest(555, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnyContextGrant(OraCreateAnyContextGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(555, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnyContextGrant(OraCreateAnyContextGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(555, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateAnyContextGrant(OraCreateAnyContextGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(555, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateAnyContextGrant(OraCreateAnyContextGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(555, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateAnyContextGrant(OraCreateAnyContextGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 556, OraCreateAnyDirectoryGrant, follows the same five-handler pattern.
	/// </summary>
	[DelegateRequest(556, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnyDirectoryGrant(OraCreateAnyDirectoryGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(556, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnyDirectoryGrant(OraCreateAnyDirectoryGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(556, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateAnyDirectoryGrant(OraCreateAnyDirectoryGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(556, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateAnyDirectoryGrant(OraCreateAnyDirectoryGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(556, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateAnyDirectoryGrant(OraCreateAnyDirectoryGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 557, OraCreateAnyEditionGrant, forwards each request kind to the compound handlers.
	/// </summary>
	[DelegateRequest(557, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnyEditionGrant(OraCreateAnyEditionGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(557, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnyEditionGrant(OraCreateAnyEditionGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(557, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateAnyEditionGrant(OraCreateAnyEditionGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(557, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateAnyEditionGrant(OraCreateAnyEditionGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(557, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateAnyEditionGrant(OraCreateAnyEditionGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 558, OraCreateAnyIndexGrant, is the last group here that forwards directly to the
	/// Compound handlers.
	/// </summary>
	[DelegateRequest(558, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnyIndexGrant(OraCreateAnyIndexGrant node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(558, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnyIndexGrant(OraCreateAnyIndexGrant node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(558, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateAnyIndexGrant(OraCreateAnyIndexGrant node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(558, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateAnyIndexGrant(OraCreateAnyIndexGrant node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(558, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateAnyIndexGrant(OraCreateAnyIndexGrant node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Number 559 breaks the pattern. OraCreateAnyProcedureGrant's handlers forward to the
	/// CreateProcedureGrant handlers of the same request kind instead of the Compound ones.
	/// </summary>
	[DelegateRequest(559, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnyProcedureGrant(OraCreateAnyProcedureGrant node, TContext ctx)
	{
		// Whatever VisitCreateProcedureGrant does, including the compound forwarding it may reach
		// in turn, also applies to this node. A change there therefore affects both grant types
		// unless this method is overridden separately.
		this.VisitCreateProcedureGrant(node, ctx);
	}

	[DelegateRequest(559, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnyProcedureGrant(OraCreateAnyProcedureGrant node, TContext ctx)
	{
		// BeforeChildren chains to the procedure grant's BeforeChildren handler, keeping the same
		// request kind on both sides of the chain.
		this.BeforeChildrenCreateProcedureGrant(node, ctx);
	}

	[DelegateRequest(559, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateAnyProcedureGrant(OraCreateAnyProcedureGrant node, TContext ctx)
	{
		// The same chaining for AfterChildren. Mixing kinds here, such as calling a BeforeChildren
		// handler, would run that logic at the wrong point in the walk.
		this.AfterChildrenCreateProcedureGrant(node, ctx);
	}

	[DelegateRequest(559, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateAnyProcedureGrant(OraCreateAnyProcedureGrant node, TContext ctx)
	{
		// EnterNode for this node delegates to the procedure grant's EnterNode, so entry handling
		// is shared between the two node types.
		this.EnterNodeCreateProcedureGrant(node, ctx);
	}

	[DelegateRequest(559, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateAnyProcedureGrant(OraCreateAnyProcedureGrant node, TContext ctx)
	{
		// ExitNode completes the chain, pairing with the EnterNode delegation above.
		this.ExitNodeCreateProcedureGrant(node, ctx);
	}

	/// <summary>
	/// Number 560 chains OraCreateAnyTableGrant onto the CreateTableGrant handlers, in the same way
	/// 559 chains onto CreateProcedureGrant.
	/// </summary>
	[DelegateRequest(560, VisitorRequest.Visit)]
	protected virtual void VisitCreateAnyTableGrant(OraCreateAnyTableGrant node, TContext ctx)
	{
		// Visit goes through VisitCreateTableGrant, so that method's behaviour reaches this node
		// as well.
		this.VisitCreateTableGrant(node, ctx);
	}

	/// <summary>
	/// The BeforeChildren handler for number 560 also defers to the table grant's handler of the
	/// same kind, consistent with the Visit handler above.
	/// </summary>
	[DelegateRequest(560, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateAnyTableGrant(OraCreateAnyTableGrant node, TContext ctx)
	{
		// The node and context pass through unchanged. Any per-node work comes from
		// BeforeChildrenCreateTableGrant or from a subclass override of this method.
		this.BeforeChildrenCreateTableGrant(node, ctx);
	}
}
