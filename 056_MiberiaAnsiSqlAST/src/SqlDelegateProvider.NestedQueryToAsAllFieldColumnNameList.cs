/*
 * Routes each specific SQL syntax node type to the visitor handlers of a broader node kind, with
 * one handler per visitor phase (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Every
 * method is virtual and tagged with a DelegateRequest attribute that carries a number and a
 * VisitorRequest phase. All handlers of one node type share that number. Each body only passes the
 * node and ctx on to the same-phase handler of a broader kind, such as Compound, Expr, SetQuery,
 * SelectBodyClause or SetQuantifier. A subclass can override one broad handler to change many node
 * types at once, or override one specific handler to treat a single type differently. No fields
 * are declared here, so the only state that moves through these calls is what the caller puts in
 * ctx.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST{
[DelegateProviderRoot(0, 992)]
public abstract partial class SqlDelegateProvider<TContext>: DelegateProviderBase<TContext>
{
	//VisitNestedQuery
	[DelegateRequest(559, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNestedQuery(SqlNestedQuery node, TContext ctx)
	{
		// SqlNestedQuery is sent to the set-query handlers, the same place SqlSelect goes. Logic
		// written once in AfterChildrenSetQuery therefore covers both kinds of query node.
		this.AfterChildrenSetQuery(node, ctx);
	}

	/// <summary>
	/// This attribute carries the same number as the other SqlNestedQuery handlers and differs from
	/// them only in its VisitorRequest phase value.
	/// </summary>
	[DelegateRequest(559, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNestedQuery(SqlNestedQuery node, TContext ctx)
	{
		// If a subclass overrides EnterNodeNestedQuery without calling base, the node never
		// reaches EnterNodeSetQuery through this path. Set-query entry work would then be skipped
		// for nested queries only, not for SqlSelect.
		this.EnterNodeSetQuery(node, ctx);
	}

	[DelegateRequest(559, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNestedQuery(SqlNestedQuery node, TContext ctx)
	{
		// ExitNodeSetQuery receives the nested-query node itself, not a wrapper. Code there sees
		// the concrete runtime type and can test for SqlNestedQuery if it must behave differently.
		this.ExitNodeSetQuery(node, ctx);
	}
	//VisitOffsetWithinLimitClause
	[DelegateRequest(560, VisitorRequest.Visit)]
	protected virtual void VisitOffsetWithinLimitClause(SqlOffsetWithinLimitClause node, TContext ctx)
	{
		// SqlOffsetWithinLimitClause gets no clause-specific route. It is handled as a generic
		// compound node, unlike SqlOrderBy, SqlQualify and SqlWhereClause, which go to the
		// select-body clause handlers.
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(560, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOffsetWithinLimitClause(SqlOffsetWithinLimitClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(560, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOffsetWithinLimitClause(SqlOffsetWithinLimitClause node, TContext ctx)
	{
		// The phase never changes while forwarding: the after-children step of this clause calls
		// the after-children compound handler and no other phase.
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(560, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOffsetWithinLimitClause(SqlOffsetWithinLimitClause node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(560, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOffsetWithinLimitClause(SqlOffsetWithinLimitClause node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	//VisitOrderBy
	[DelegateRequest(561, VisitorRequest.Visit)]
	protected virtual void VisitOrderBy(SqlOrderBy node, TContext ctx)
	{
		// Worked example: if a subclass overrides VisitSelectBodyClause, visiting an SqlOrderBy
		// reaches that override through this call. SqlQualify and SqlWhereClause reach it the same
		// way, unless their own Visit handlers are overridden too.
		this.VisitSelectBodyClause(node, ctx);
	}

	[DelegateRequest(561, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOrderBy(SqlOrderBy node, TContext ctx)
	{
		// Overriding BeforeChildrenOrderBy to add work while keeping the shared clause behaviour
		// needs a call to base, or to BeforeChildrenSelectBodyClause directly.
		this.BeforeChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequest(561, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOrderBy(SqlOrderBy node, TContext ctx)
	{
		this.AfterChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequest(561, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOrderBy(SqlOrderBy node, TContext ctx)
	{
		this.EnterNodeSelectBodyClause(node, ctx);
	}

	[DelegateRequest(561, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOrderBy(SqlOrderBy node, TContext ctx)
	{
		this.ExitNodeSelectBodyClause(node, ctx);
	}
	//VisitOrderDirection
	[DelegateRequest(562, VisitorRequest.Visit)]
	protected virtual void VisitOrderDirection(SqlOrderDirection node, TContext ctx)
	{
		// SqlOrderDirection forwards to the order-by-value handlers rather than directly to a base
		// kind such as Expr. Where its chain finally ends depends on what VisitOrderByValue
		// forwards to.
		this.VisitOrderByValue(node, ctx);
	}

	[DelegateRequest(562, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOrderDirection(SqlOrderDirection node, TContext ctx)
	{
		this.BeforeChildrenOrderByValue(node, ctx);
	}

	[DelegateRequest(562, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOrderDirection(SqlOrderDirection node, TContext ctx)
	{
		this.AfterChildrenOrderByValue(node, ctx);
	}

	[DelegateRequest(562, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOrderDirection(SqlOrderDirection node, TContext ctx)
	{
		// Entry handling for an order direction reaches EnterNodeOrderByValue with the direction
		// node itself as the argument.
		this.EnterNodeOrderByValue(node, ctx);
	}

	[DelegateRequest(562, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOrderDirection(SqlOrderDirection node, TContext ctx)
	{
		this.ExitNodeOrderByValue(node, ctx);
	}
	//VisitQualify
	[DelegateRequest(563, VisitorRequest.Visit)]
	protected virtual void VisitQualify(SqlQualify node, TContext ctx)
	{
		// SqlQualify shares the select-body clause route with SqlOrderBy and SqlWhereClause. One
		// override of VisitSelectBodyClause affects all three unless this method is overridden.
		this.VisitSelectBodyClause(node, ctx);
	}

	[DelegateRequest(563, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenQualify(SqlQualify node, TContext ctx)
	{
		this.BeforeChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequest(563, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenQualify(SqlQualify node, TContext ctx)
	{
		this.AfterChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequest(563, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeQualify(SqlQualify node, TContext ctx)
	{
		this.EnterNodeSelectBodyClause(node, ctx);
	}

	[DelegateRequest(563, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeQualify(SqlQualify node, TContext ctx)
	{
		this.ExitNodeSelectBodyClause(node, ctx);
	}
	//VisitSelect
	[DelegateRequest(564, VisitorRequest.Visit)]
	protected virtual void VisitSelect(SqlSelect node, TContext ctx)
	{
		// SqlSelect and SqlNestedQuery meet at the set-query handlers. A Visit override meant only
		// for plain SELECT nodes belongs in this method, not in VisitSetQuery.
		this.VisitSetQuery(node, ctx);
	}

	[DelegateRequest(564, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSelect(SqlSelect node, TContext ctx)
	{
		this.BeforeChildrenSetQuery(node, ctx);
	}

	[DelegateRequest(564, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSelect(SqlSelect node, TContext ctx)
	{
		this.AfterChildrenSetQuery(node, ctx);
	}

	[DelegateRequest(564, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSelect(SqlSelect node, TContext ctx)
	{
		// Entry for a SELECT goes to EnterNodeSetQuery, the same target EnterNodeNestedQuery uses.
		this.EnterNodeSetQuery(node, ctx);
	}

	[DelegateRequest(564, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSelect(SqlSelect node, TContext ctx)
	{
		this.ExitNodeSetQuery(node, ctx);
	}
	//VisitSelectBody
	[DelegateRequest(565, VisitorRequest.Visit)]
	protected virtual void VisitSelectBody(SqlSelectBody node, TContext ctx)
	{
		// The select body itself is handled as a compound node, while its clauses go through the
		// select-body clause handlers. Overriding VisitCompound reaches it, but overriding
		// VisitSelectBodyClause does not.
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(565, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSelectBody(SqlSelectBody node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(565, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSelectBody(SqlSelectBody node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(565, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSelectBody(SqlSelectBody node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(565, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSelectBody(SqlSelectBody node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	//VisitSelectExpr
	[DelegateRequest(566, VisitorRequest.Visit)]
	protected virtual void VisitSelectExpr(SqlSelectExpr node, TContext ctx)
	{
		// SqlSelectExpr falls through to the general expression handlers. Expression-wide logic in
		// VisitExpr also runs for select-list items unless this method is overridden.
		this.VisitExpr(node, ctx);
	}

	[DelegateRequest(566, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSelectExpr(SqlSelectExpr node, TContext ctx)
	{
		this.BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(566, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSelectExpr(SqlSelectExpr node, TContext ctx)
	{
		this.AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(566, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSelectExpr(SqlSelectExpr node, TContext ctx)
	{
		this.EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(566, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSelectExpr(SqlSelectExpr node, TContext ctx)
	{
		// Exit for a select expression is the plain expression exit. Nothing specific to select
		// lists happens here.
		this.ExitNodeExpr(node, ctx);
	}
	//VisitSetQuantifierAll
	[DelegateRequest(567, VisitorRequest.Visit)]
	protected virtual void VisitSetQuantifierAll(SqlSetQuantifierAll node, TContext ctx)
	{
		// ALL and DISTINCT quantifier nodes both forward to the same set-quantifier handlers. Code
		// that must tell them apart has to override one of the two groups or check the node's type
		// in the shared handler.
		this.VisitSetQuantifier(node, ctx);
	}

	[DelegateRequest(567, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetQuantifierAll(SqlSetQuantifierAll node, TContext ctx)
	{
		this.BeforeChildrenSetQuantifier(node, ctx);
	}

	[DelegateRequest(567, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetQuantifierAll(SqlSetQuantifierAll node, TContext ctx)
	{
		this.AfterChildrenSetQuantifier(node, ctx);
	}

	[DelegateRequest(567, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetQuantifierAll(SqlSetQuantifierAll node, TContext ctx)
	{
		this.EnterNodeSetQuantifier(node, ctx);
	}

	[DelegateRequest(567, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetQuantifierAll(SqlSetQuantifierAll node, TContext ctx)
	{
		this.ExitNodeSetQuantifier(node, ctx);
	}
	//VisitSetQuantifierDistinct
	[DelegateRequest(568, VisitorRequest.Visit)]
	protected virtual void VisitSetQuantifierDistinct(SqlSetQuantifierDistinct node, TContext ctx)
	{
		// Same target as VisitSetQuantifierAll. Only the node type passed along differs.
		this.VisitSetQuantifier(node, ctx);
	}

	[DelegateRequest(568, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetQuantifierDistinct(SqlSetQuantifierDistinct node, TContext ctx)
	{
		this.BeforeChildrenSetQuantifier(node, ctx);
	}

	[DelegateRequest(568, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetQuantifierDistinct(SqlSetQuantifierDistinct node, TContext ctx)
	{
		this.AfterChildrenSetQuantifier(node, ctx);
	}

	[DelegateRequest(568, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetQuantifierDistinct(SqlSetQuantifierDistinct node, TContext ctx)
	{
		this.EnterNodeSetQuantifier(node, ctx);
	}

	[DelegateRequest(568, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetQuantifierDistinct(SqlSetQuantifierDistinct node, TContext ctx)
	{
		this.ExitNodeSetQuantifier(node, ctx);
	}
	//VisitSubQuery
	[DelegateRequest(569, VisitorRequest.Visit)]
	protected virtual void VisitSubQuery(SqlSubQuery node, TContext ctx)
	{
		// A subquery goes to the expression handlers rather than to the set-query handlers used by
		// SqlSelect and SqlNestedQuery. Overriding VisitSetQuery does not reach subquery nodes
		// through this call.
		this.VisitExpr(node, ctx);
	}

	[DelegateRequest(569, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSubQuery(SqlSubQuery node, TContext ctx)
	{
		this.BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(569, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSubQuery(SqlSubQuery node, TContext ctx)
	{
		this.AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(569, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSubQuery(SqlSubQuery node, TContext ctx)
	{
		// Subquery entry is handled by EnterNodeExpr, so any entry work done only in
		// EnterNodeSetQuery is not applied to SqlSubQuery here.
		this.EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(569, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSubQuery(SqlSubQuery node, TContext ctx)
	{
		this.ExitNodeExpr(node, ctx);
	}
	//VisitWhereClause
	[DelegateRequest(570, VisitorRequest.Visit)]
	protected virtual void VisitWhereClause(SqlWhereClause node, TContext ctx)
	{
		// SqlWhereClause takes the select-body clause route. Overriding VisitSelectBodyClause also
		// changes how WHERE clauses are visited, unless this method is overridden.
		this.VisitSelectBodyClause(node, ctx);
	}

	[DelegateRequest(570, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWhereClause(SqlWhereClause node, TContext ctx)
	{
		this.BeforeChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequest(570, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWhereClause(SqlWhereClause node, TContext ctx)
	{
		this.AfterChildrenSelectBodyClause(node, ctx);
	}

	[DelegateRequest(570, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWhereClause(SqlWhereClause node, TContext ctx)
	{
		this.EnterNodeSelectBodyClause(node, ctx);
	}

	[DelegateRequest(570, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWhereClause(SqlWhereClause node, TContext ctx)
	{
		this.ExitNodeSelectBodyClause(node, ctx);
	}
	//VisitAllFieldsReference
	[DelegateRequest(571, VisitorRequest.Visit)]
	protected virtual void VisitAllFieldsReference(SqlAllFieldsReference node, TContext ctx)
	{
		// SqlAllFieldsReference goes to the compound handlers rather than to the expression
		// handlers used by SqlArrayAccess and SqlArrayAgg.
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(571, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAllFieldsReference(SqlAllFieldsReference node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(571, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAllFieldsReference(SqlAllFieldsReference node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(571, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAllFieldsReference(SqlAllFieldsReference node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(571, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAllFieldsReference(SqlAllFieldsReference node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	//VisitAlterRole
	[DelegateRequest(572, VisitorRequest.Visit)]
	protected virtual void VisitAlterRole(SqlAlterRole node, TContext ctx)
	{
		// SqlAlterRole is routed to the alter-statement handlers. Any behaviour shared by alter
		// statements is picked up here without role-specific code.
		this.VisitAlterStatement(node, ctx);
	}

	[DelegateRequest(572, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterRole(SqlAlterRole node, TContext ctx)
	{
		this.BeforeChildrenAlterStatement(node, ctx);
	}

	[DelegateRequest(572, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterRole(SqlAlterRole node, TContext ctx)
	{
		this.AfterChildrenAlterStatement(node, ctx);
	}

	[DelegateRequest(572, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterRole(SqlAlterRole node, TContext ctx)
	{
		this.EnterNodeAlterStatement(node, ctx);
	}

	[DelegateRequest(572, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterRole(SqlAlterRole node, TContext ctx)
	{
		this.ExitNodeAlterStatement(node, ctx);
	}
	//VisitAlterSequenceGeneratorRestartOption
	[DelegateRequest(573, VisitorRequest.Visit)]
	protected virtual void VisitAlterSequenceGeneratorRestartOption(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
	{
		// The sequence-generator restart option forwards to the alter-identity-column-option
		// handlers. It shares their behaviour for every phase unless one of these five methods is
		// overridden.
		this.VisitAlterIdentityColumnOption(node, ctx);
	}

	[DelegateRequest(573, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterSequenceGeneratorRestartOption(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
	{
		this.BeforeChildrenAlterIdentityColumnOption(node, ctx);
	}

	[DelegateRequest(573, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterSequenceGeneratorRestartOption(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
	{
		this.AfterChildrenAlterIdentityColumnOption(node, ctx);
	}

	[DelegateRequest(573, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterSequenceGeneratorRestartOption(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
	{
		// Entry for the restart option is EnterNodeAlterIdentityColumnOption called with this
		// node, not with a parent option node.
		this.EnterNodeAlterIdentityColumnOption(node, ctx);
	}

	[DelegateRequest(573, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterSequenceGeneratorRestartOption(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
	{
		this.ExitNodeAlterIdentityColumnOption(node, ctx);
	}
	//VisitArgument
	[DelegateRequest(574, VisitorRequest.Visit)]
	protected virtual void VisitArgument(SqlArgument node, TContext ctx)
	{
		// SqlArgument forwards to the argument-base handlers, while SqlArgumentList below is
		// handled as a plain compound node. An override of VisitArgumentBase affects single
		// arguments but not the list that holds them.
		this.VisitArgumentBase(node, ctx);
	}

	[DelegateRequest(574, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArgument(SqlArgument node, TContext ctx)
	{
		this.BeforeChildrenArgumentBase(node, ctx);
	}

	[DelegateRequest(574, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArgument(SqlArgument node, TContext ctx)
	{
		this.AfterChildrenArgumentBase(node, ctx);
	}

	[DelegateRequest(574, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArgument(SqlArgument node, TContext ctx)
	{
		this.EnterNodeArgumentBase(node, ctx);
	}

	[DelegateRequest(574, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArgument(SqlArgument node, TContext ctx)
	{
		this.ExitNodeArgumentBase(node, ctx);
	}
	//VisitArgumentList
	[DelegateRequest(575, VisitorRequest.Visit)]
	protected virtual void VisitArgumentList(SqlArgumentList node, TContext ctx)
	{
		// Argument lists use the compound route, the same as SqlSelectBody and
		// SqlAllFieldsReference.
		this.VisitCompound(node, ctx);
	}

	[DelegateRequest(575, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArgumentList(SqlArgumentList node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(575, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArgumentList(SqlArgumentList node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(575, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArgumentList(SqlArgumentList node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(575, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArgumentList(SqlArgumentList node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	//VisitArrayAccess
	[DelegateRequest(576, VisitorRequest.Visit)]
	protected virtual void VisitArrayAccess(SqlArrayAccess node, TContext ctx)
	{
		// Array element access is an expression here. It reaches VisitExpr unless this method is
		// overridden.
		this.VisitExpr(node, ctx);
	}

	[DelegateRequest(576, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArrayAccess(SqlArrayAccess node, TContext ctx)
	{
		this.BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(576, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArrayAccess(SqlArrayAccess node, TContext ctx)
	{
		this.AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(576, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArrayAccess(SqlArrayAccess node, TContext ctx)
	{
		this.EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(576, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArrayAccess(SqlArrayAccess node, TContext ctx)
	{
		this.ExitNodeExpr(node, ctx);
	}
	//VisitArrayAgg
	[DelegateRequest(577, VisitorRequest.Visit)]
	protected virtual void VisitArrayAgg(SqlArrayAgg node, TContext ctx)
	{
		// Array aggregation also forwards to the expression handlers, the same route as
		// SqlArrayAccess, SqlSubQuery and SqlSelectExpr.
		this.VisitExpr(node, ctx);
	}

	[DelegateRequest(577, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArrayAgg(SqlArrayAgg node, TContext ctx)
	{
		this.BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(577, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArrayAgg(SqlArrayAgg node, TContext ctx)
	{
		this.AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(577, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArrayAgg(SqlArrayAgg node, TContext ctx)
	{
		this.EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(577, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArrayAgg(SqlArrayAgg node, TContext ctx)
	{
		// Exit for an array aggregate is the plain expression exit, with the aggregate node passed
		// along unchanged.
		this.ExitNodeExpr(node, ctx);
	}
	//VisitAsAllFieldColumnNameList
	[DelegateRequest(578, VisitorRequest.Visit)]
	protected virtual void VisitAsAllFieldColumnNameList(SqlAsAllFieldColumnNameList node, TContext ctx)
	{
		// SqlAsAllFieldColumnNameList is visited as a generic compound node, so overriding
		// VisitCompound changes it together with the other compound-routed types in this class.
		this.VisitCompound(node, ctx);
	}
	
}
}
