/*
 * Routes visitor callbacks for Oracle-specific syntax tree nodes to the handlers of the more
 * general node kinds they belong to, as part of the partial generic OraDelegateProvider class.
 * Each protected virtual method carries a DelegateRequest attribute that pairs a number, shared by
 * all handlers of one node type, with a VisitorRequest phase. Its body passes the node and context
 * to the general handler for that same phase. A derived provider can change one node type by
 * overriding its specific method, or a whole family by overriding the general handler, such as the
 * compound, clause or expression one. Some bodies cast the node first, to fix which overload the
 * call binds to.
 */
namespace Miberia.Ora.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

[DelegateProviderRoot(1, 1328)]
public abstract partial class OraDelegateProvider<TContext>
{
	//---ast---Miberia.Ora.Sql.Ast.OraShareClauseRefMember---ast---//
	#region OraShareClauseRefMember
	[DelegateRequest(1, 857, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenShareClauseRefMember(OraShareClauseRefMember node, TContext ctx) =>
		AfterChildrenShareClauseRef(node, ctx);
	/// <summary>
	/// On entry, a member reference runs the shared ShareClauseRef entry handler, so any entry
	/// logic written for share clause references also applies here.
	/// </summary>
	[DelegateRequest(1, 857, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeShareClauseRefMember(OraShareClauseRefMember node, TContext ctx) =>
		EnterNodeShareClauseRef(node, ctx);
	/// <summary>
	/// Exit goes to the ShareClauseRef exit handler, matching the entry routing above so that
	/// paired enter and exit work stays balanced for this node.
	/// </summary>
	[DelegateRequest(1, 857, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeShareClauseRefMember(OraShareClauseRefMember node, TContext ctx) =>
		ExitNodeShareClauseRef(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraShareClauseRefParent---ast---//
	#region OraShareClauseRefParent
	[DelegateRequest(1, 858, VisitorRequest.Visit)]
	protected virtual void VisitShareClauseRefParent(OraShareClauseRefParent node, TContext ctx) =>
		VisitShareClauseRef(node, ctx);
	/// <summary>
	/// The parent variant shares the ShareClauseRef handlers with the member variant. Overriding
	/// BeforeChildrenShareClauseRef therefore changes both types unless one of their own methods is
	/// also overridden.
	/// </summary>
	[DelegateRequest(1, 858, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenShareClauseRefParent(OraShareClauseRefParent node, TContext ctx) =>
		BeforeChildrenShareClauseRef(node, ctx);
	/// <summary>
	/// After the children are walked, control passes to the same ShareClauseRef post-children hook
	/// used by the member variant.
	/// </summary>
	[DelegateRequest(1, 858, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenShareClauseRefParent(OraShareClauseRefParent node, TContext ctx) =>
		AfterChildrenShareClauseRef(node, ctx);
	/// <summary>
	/// Entry for the parent variant is routed exactly like entry for the member variant.
	/// </summary>
	[DelegateRequest(1, 858, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeShareClauseRefParent(OraShareClauseRefParent node, TContext ctx) =>
		EnterNodeShareClauseRef(node, ctx);
	/// <summary>
	/// Exit routing matches entry, keeping the ShareClauseRef enter and exit handlers paired for
	/// parent references.
	/// </summary>
	[DelegateRequest(1, 858, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeShareClauseRefParent(OraShareClauseRefParent node, TContext ctx) =>
		ExitNodeShareClauseRef(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraWithInLevelParentAcross---ast---//
	#region OraWithInLevelParentAcross
	[DelegateRequest(1, 859, VisitorRequest.Visit)]
	protected virtual void VisitWithInLevelParentAcross(OraWithInLevelParentAcross node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// This node gets no handling of its own here. Before its children it is treated as a plain
	/// compound node, so BeforeChildrenCompound decides what happens.
	/// </summary>
	[DelegateRequest(1, 859, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithInLevelParentAcross(OraWithInLevelParentAcross node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// The post-children phase also falls through to the compound handler, keeping all five phases
	/// on one base family.
	/// </summary>
	[DelegateRequest(1, 859, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithInLevelParentAcross(OraWithInLevelParentAcross node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry uses the compound entry handler, the same one shared by the other compound-routed
	/// types in this file.
	/// </summary>
	[DelegateRequest(1, 859, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithInLevelParentAcross(OraWithInLevelParentAcross node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit pairs with the compound entry above. Overriding only one of the two here would split
	/// this node's enter and exit behaviour.
	/// </summary>
	[DelegateRequest(1, 859, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithInLevelParentAcross(OraWithInLevelParentAcross node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraShareOfExpression---ast---//
	#region OraShareOfExpression
	[DelegateRequest(1, 860, VisitorRequest.Visit)]
	protected virtual void VisitShareOfExpression(OraShareOfExpression node, TContext ctx) =>
		VisitExpr((SqlExpr)node, ctx);
	/// <summary>
	/// The SqlExpr cast sets the argument's static type, so overload resolution only considers
	/// expression handlers that accept SqlExpr.
	/// </summary>
	[DelegateRequest(1, 860, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenShareOfExpression(OraShareOfExpression node, TContext ctx) =>
		BeforeChildrenExpr((SqlExpr)node, ctx);
	/// <summary>
	/// Same cast as the other phases of this type: the node reaches the expression post-children
	/// handler typed as SqlExpr.
	/// </summary>
	[DelegateRequest(1, 860, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenShareOfExpression(OraShareOfExpression node, TContext ctx) =>
		AfterChildrenExpr((SqlExpr)node, ctx);
	/// <summary>
	/// Entry is forwarded as a general expression, so this node needs no entry logic of its own
	/// unless this method is overridden.
	/// </summary>
	[DelegateRequest(1, 860, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeShareOfExpression(OraShareOfExpression node, TContext ctx) =>
		EnterNodeExpr((SqlExpr)node, ctx);
	/// <summary>
	/// Exit is also handled as a general expression, matching the entry routing.
	/// </summary>
	[DelegateRequest(1, 860, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeShareOfExpression(OraShareOfExpression node, TContext ctx) =>
		ExitNodeExpr((SqlExpr)node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor---ast---//
	#region OraWithInLevelParentAncestor
	[DelegateRequest(1, 861, VisitorRequest.Visit)]
	protected virtual void VisitWithInLevelParentAncestor(OraWithInLevelParentAncestor node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// The ancestor variant is routed to the compound handlers exactly like the across variant
	/// above, so the two are treated alike unless one is overridden.
	/// </summary>
	[DelegateRequest(1, 861, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithInLevelParentAncestor(OraWithInLevelParentAncestor node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// Post-children work is delegated to AfterChildrenCompound.
	/// </summary>
	[DelegateRequest(1, 861, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithInLevelParentAncestor(OraWithInLevelParentAncestor node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry goes to the compound entry handler.
	/// </summary>
	[DelegateRequest(1, 861, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithInLevelParentAncestor(OraWithInLevelParentAncestor node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit goes to the compound exit handler, pairing with entry.
	/// </summary>
	[DelegateRequest(1, 861, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithInLevelParentAncestor(OraWithInLevelParentAncestor node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraExprList---ast---//
	#region OraExprList
	[DelegateRequest(1, 862, VisitorRequest.Visit)]
	protected virtual void VisitExprList(OraExprList node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// An Oracle expression list is walked as a generic compound: before its items are visited,
	/// BeforeChildrenCompound runs.
	/// </summary>
	[DelegateRequest(1, 862, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExprList(OraExprList node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// Runs after all list items have been visited, through the compound handler.
	/// </summary>
	[DelegateRequest(1, 862, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExprList(OraExprList node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry for the list goes through the compound entry handler.
	/// </summary>
	[DelegateRequest(1, 862, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExprList(OraExprList node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit for the list goes through the compound exit handler.
	/// </summary>
	[DelegateRequest(1, 862, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExprList(OraExprList node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraForceString---ast---//
	#region OraForceString
	[DelegateRequest(1, 863, VisitorRequest.Visit)]
	protected virtual void VisitForceString(OraForceString node, TContext ctx) =>
		this.VisitCompound((SqlCompound)node, ctx);
	/// <summary>
	/// Unlike most compound-routed types here, the node is cast to SqlCompound before forwarding.
	/// The cast only fixes the overload that is bound; the phase is unchanged.
	/// </summary>
	[DelegateRequest(1, 863, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForceString(OraForceString node, TContext ctx) =>
		this.BeforeChildrenCompound((SqlCompound)node, ctx);
	/// <summary>
	/// Same SqlCompound cast and routing for the post-children phase.
	/// </summary>
	[DelegateRequest(1, 863, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForceString(OraForceString node, TContext ctx) =>
		this.AfterChildrenCompound((SqlCompound)node, ctx);
	/// <summary>
	/// Entry binds to the compound entry overload through the cast.
	/// </summary>
	[DelegateRequest(1, 863, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForceString(OraForceString node, TContext ctx) =>
		this.EnterNodeCompound((SqlCompound)node, ctx);
	/// <summary>
	/// Exit binds to the compound exit overload through the cast.
	/// </summary>
	[DelegateRequest(1, 863, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForceString(OraForceString node, TContext ctx) =>
		this.ExitNodeCompound((SqlCompound)node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraForUpdateClause---ast---//
	#region OraForUpdateClause
	[DelegateRequest(1, 864, VisitorRequest.Visit)]
	protected virtual void VisitForUpdateClause(OraForUpdateClause node, TContext ctx) =>
		VisitForUpdate((SqlForUpdate)node, ctx);
	/// <summary>
	/// The Oracle FOR UPDATE clause reuses the ANSI SqlForUpdate handlers. The cast selects the
	/// overload that takes SqlForUpdate.
	/// </summary>
	[DelegateRequest(1, 864, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForUpdateClause(OraForUpdateClause node, TContext ctx) =>
		BeforeChildrenForUpdate((SqlForUpdate)node, ctx);
	/// <summary>
	/// Post-children handling is shared with the general FOR UPDATE node.
	/// </summary>
	[DelegateRequest(1, 864, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForUpdateClause(OraForUpdateClause node, TContext ctx) =>
		AfterChildrenForUpdate((SqlForUpdate)node, ctx);
	/// <summary>
	/// Entry is shared with the general FOR UPDATE node.
	/// </summary>
	[DelegateRequest(1, 864, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForUpdateClause(OraForUpdateClause node, TContext ctx) =>
		EnterNodeForUpdate((SqlForUpdate)node, ctx);
	/// <summary>
	/// Exit is shared with the general FOR UPDATE node, pairing with entry.
	/// </summary>
	[DelegateRequest(1, 864, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForUpdateClause(OraForUpdateClause node, TContext ctx) =>
		ExitNodeForUpdate((SqlForUpdate)node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraIdentifiedByClause---ast---//
	#region OraIdentifiedByClause
	[DelegateRequest(1, 865, VisitorRequest.Visit)]
	protected virtual void VisitIdentifiedByClause(OraIdentifiedByClause node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// An IDENTIFIED BY clause is routed to the compound handlers, not to the clause handlers used
	/// by the password variant below.
	/// </summary>
	[DelegateRequest(1, 865, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdentifiedByClause(OraIdentifiedByClause node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// Post-children phase goes to the compound handler.
	/// </summary>
	[DelegateRequest(1, 865, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdentifiedByClause(OraIdentifiedByClause node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry goes to the compound entry handler.
	/// </summary>
	[DelegateRequest(1, 865, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdentifiedByClause(OraIdentifiedByClause node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit goes to the compound exit handler.
	/// </summary>
	[DelegateRequest(1, 865, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdentifiedByClause(OraIdentifiedByClause node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraIdentifiedByPasswordClause---ast---//
	#region OraIdentifiedByPasswordClause
	[DelegateRequest(1, 866, VisitorRequest.Visit)]
	protected virtual void VisitIdentifiedByPasswordClause(OraIdentifiedByPasswordClause node, TContext ctx) =>
		VisitClause(node, ctx);
	/// <summary>
	/// The password variant uses the Clause handler family, so overrides of the general clause
	/// hooks reach it. They do not reach the plain IDENTIFIED BY node above.
	/// </summary>
	[DelegateRequest(1, 866, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdentifiedByPasswordClause(OraIdentifiedByPasswordClause node, TContext ctx) =>
		BeforeChildrenClause(node, ctx);
	/// <summary>
	/// Post-children work goes to AfterChildrenClause.
	/// </summary>
	[DelegateRequest(1, 866, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdentifiedByPasswordClause(OraIdentifiedByPasswordClause node, TContext ctx) =>
		AfterChildrenClause(node, ctx);
	/// <summary>
	/// Entry goes to the clause entry handler.
	/// </summary>
	[DelegateRequest(1, 866, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdentifiedByPasswordClause(OraIdentifiedByPasswordClause node, TContext ctx) =>
		EnterNodeClause(node, ctx);
	/// <summary>
	/// Exit goes to the clause exit handler, matching entry.
	/// </summary>
	[DelegateRequest(1, 866, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdentifiedByPasswordClause(OraIdentifiedByPasswordClause node, TContext ctx) =>
		ExitNodeClause(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraIdentWithColumnConstraintSeq---ast---//
	#region OraIdentWithColumnConstraintSeq
	[DelegateRequest(1, 867, VisitorRequest.Visit)]
	protected virtual void VisitIdentWithColumnConstraintSeq(OraIdentWithColumnConstraintSeq node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// The identifier with its column constraint sequence is walked as a generic compound node.
	/// </summary>
	[DelegateRequest(1, 867, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdentWithColumnConstraintSeq(OraIdentWithColumnConstraintSeq node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// Post-children phase is routed to the compound handler.
	/// </summary>
	[DelegateRequest(1, 867, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdentWithColumnConstraintSeq(OraIdentWithColumnConstraintSeq node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry goes to the compound entry handler.
	/// </summary>
	[DelegateRequest(1, 867, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdentWithColumnConstraintSeq(OraIdentWithColumnConstraintSeq node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit goes to the compound exit handler.
	/// </summary>
	[DelegateRequest(1, 867, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdentWithColumnConstraintSeq(OraIdentWithColumnConstraintSeq node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraIlmClause---ast---//
	#region OraIlmClause
	[DelegateRequest(1, 868, VisitorRequest.Visit)]
	protected virtual void VisitIlmClause(OraIlmClause node, TContext ctx) =>
		VisitClause(node, ctx);
	/// <summary>
	/// This clause type falls under the general clause handlers for the pre-children phase.
	/// </summary>
	[DelegateRequest(1, 868, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIlmClause(OraIlmClause node, TContext ctx) =>
		BeforeChildrenClause(node, ctx);
	/// <summary>
	/// Post-children phase goes to the clause handler.
	/// </summary>
	[DelegateRequest(1, 868, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIlmClause(OraIlmClause node, TContext ctx) =>
		AfterChildrenClause(node, ctx);
	/// <summary>
	/// Entry goes to the clause entry handler.
	/// </summary>
	[DelegateRequest(1, 868, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIlmClause(OraIlmClause node, TContext ctx) =>
		EnterNodeClause(node, ctx);
	/// <summary>
	/// Exit goes to the clause exit handler.
	/// </summary>
	[DelegateRequest(1, 868, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIlmClause(OraIlmClause node, TContext ctx) =>
		ExitNodeClause(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraConditionalInsertClause---ast---//
	#region OraConditionalInsertClause
	[DelegateRequest(1, 869, VisitorRequest.Visit)]
	protected virtual void VisitConditionalInsertClause(OraConditionalInsertClause node, TContext ctx) =>
		VisitMutiTableInsertValue(node, ctx);
	/// <summary>
	/// A conditional insert clause is handled by the MutiTableInsertValue handlers. Overriding
	/// those also changes how this clause is processed.
	/// </summary>
	[DelegateRequest(1, 869, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConditionalInsertClause(OraConditionalInsertClause node, TContext ctx) =>
		BeforeChildrenMutiTableInsertValue(node, ctx);
	/// <summary>
	/// The post-children phase follows the same MutiTableInsertValue routing.
	/// </summary>
	[DelegateRequest(1, 869, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConditionalInsertClause(OraConditionalInsertClause node, TContext ctx) =>
		AfterChildrenMutiTableInsertValue(node, ctx);
	/// <summary>
	/// Entry goes to EnterNodeMutiTableInsertValue.
	/// </summary>
	[DelegateRequest(1, 869, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConditionalInsertClause(OraConditionalInsertClause node, TContext ctx) =>
		EnterNodeMutiTableInsertValue(node, ctx);
	/// <summary>
	/// Exit goes to ExitNodeMutiTableInsertValue, pairing with entry.
	/// </summary>
	[DelegateRequest(1, 869, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConditionalInsertClause(OraConditionalInsertClause node, TContext ctx) =>
		ExitNodeMutiTableInsertValue(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraConditionalInsertElse---ast---//
	#region OraConditionalInsertElse
	[DelegateRequest(1, 870, VisitorRequest.Visit)]
	protected virtual void VisitConditionalInsertElse(OraConditionalInsertElse node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// The ELSE branch of a conditional insert is a plain compound. It does not share the
	/// MutiTableInsertValue routing of its enclosing clause.
	/// </summary>
	[DelegateRequest(1, 870, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConditionalInsertElse(OraConditionalInsertElse node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// Post-children phase is routed to the compound handler.
	/// </summary>
	[DelegateRequest(1, 870, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConditionalInsertElse(OraConditionalInsertElse node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry goes to the compound entry handler.
	/// </summary>
	[DelegateRequest(1, 870, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConditionalInsertElse(OraConditionalInsertElse node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit goes to the compound exit handler.
	/// </summary>
	[DelegateRequest(1, 870, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConditionalInsertElse(OraConditionalInsertElse node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraConditionalInsertItem---ast---//
	#region OraConditionalInsertItem
	[DelegateRequest(1, 871, VisitorRequest.Visit)]
	protected virtual void VisitConditionalInsertItem(OraConditionalInsertItem node, TContext ctx) =>
		VisitCompound(node, ctx);
	/// <summary>
	/// Each WHEN item of a conditional insert is likewise walked as a generic compound.
	/// </summary>
	[DelegateRequest(1, 871, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConditionalInsertItem(OraConditionalInsertItem node, TContext ctx) =>
		BeforeChildrenCompound(node, ctx);
	/// <summary>
	/// Post-children phase is routed to the compound handler.
	/// </summary>
	[DelegateRequest(1, 871, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConditionalInsertItem(OraConditionalInsertItem node, TContext ctx) =>
		AfterChildrenCompound(node, ctx);
	/// <summary>
	/// Entry goes to the compound entry handler.
	/// </summary>
	[DelegateRequest(1, 871, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConditionalInsertItem(OraConditionalInsertItem node, TContext ctx) =>
		EnterNodeCompound(node, ctx);
	/// <summary>
	/// Exit goes to the compound exit handler.
	/// </summary>
	[DelegateRequest(1, 871, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConditionalInsertItem(OraConditionalInsertItem node, TContext ctx) =>
		ExitNodeCompound(node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraInsertColumnList---ast---//
	#region OraInsertColumnList
	[DelegateRequest(1, 872, VisitorRequest.Visit)]
	protected virtual void VisitInsertColumnList(OraInsertColumnList node, TContext ctx) =>
		VisitInsertIntoValues((SqlInsertIntoValues)node, ctx);
	/// <summary>
	/// The insert column list is handled as an ANSI SqlInsertIntoValues node. The cast picks that
	/// overload.
	/// </summary>
	[DelegateRequest(1, 872, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsertColumnList(OraInsertColumnList node, TContext ctx) =>
		BeforeChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
	/// <summary>
	/// Post-children phase uses the InsertIntoValues handler through the same cast.
	/// </summary>
	[DelegateRequest(1, 872, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInsertColumnList(OraInsertColumnList node, TContext ctx) =>
		AfterChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
	/// <summary>
	/// Entry uses the InsertIntoValues entry handler.
	/// </summary>
	[DelegateRequest(1, 872, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInsertColumnList(OraInsertColumnList node, TContext ctx) =>
		EnterNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
	/// <summary>
	/// Exit uses the InsertIntoValues exit handler.
	/// </summary>
	[DelegateRequest(1, 872, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInsertColumnList(OraInsertColumnList node, TContext ctx) =>
		ExitNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraInsertIntoBody---ast---//
	#region OraInsertIntoBody
	[DelegateRequest(1, 873, VisitorRequest.Visit)]
	protected virtual void VisitInsertIntoBody(OraInsertIntoBody node, TContext ctx) =>
		this.VisitInsertIntoBody((SqlInsertIntoBody)node, ctx);
	/// <summary>
	/// The general handler has the same name as this method, so the SqlInsertIntoBody cast is what
	/// binds the call to it. Without the cast, an OraInsertIntoBody argument matches this method
	/// exactly, and the method would call itself until the stack overflows.
	/// </summary>
	[DelegateRequest(1, 873, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsertIntoBody(OraInsertIntoBody node, TContext ctx) =>
		this.BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
	/// <summary>
	/// The same cast rule applies here: removing it turns this forwarding call into self-recursion.
	/// </summary>
	[DelegateRequest(1, 873, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInsertIntoBody(OraInsertIntoBody node, TContext ctx) =>
		this.AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
	/// <summary>
	/// The cast is required for the same reason, since the entry handler shares this method's name.
	/// </summary>
	[DelegateRequest(1, 873, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInsertIntoBody(OraInsertIntoBody node, TContext ctx) =>
		this.EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
	/// <summary>
	/// The cast is required again: the exit handler shares this method's name, so without it the
	/// method would call itself.
	/// </summary>
	[DelegateRequest(1, 873, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInsertIntoBody(OraInsertIntoBody node, TContext ctx) =>
		this.ExitNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
	#endregion

	//---ast---Miberia.Ora.Sql.Ast.OraInsertionTargetTableExpression---ast---//
	#region OraInsertionTargetTableExpression
	[DelegateRequest(1, 874, VisitorRequest.Visit)]
	protected virtual void VisitInsertionTargetTableExpression(OraInsertionTargetTableExpression node, TContext ctx) =>
		VisitInsertionTarget((SqlInsertionTarget)node, ctx);
	/// <summary>
	/// For this node the pre-children phase is forwarded to the general insertion target handler,
	/// after a cast to SqlInsertionTarget.
	/// </summary>
	[DelegateRequest(1, 874, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsertionTargetTableExpression(OraInsertionTargetTableExpression node, TContext ctx) =>
		BeforeChildrenInsertionTarget((SqlInsertionTarget)node, ctx);
	#endregion

}
