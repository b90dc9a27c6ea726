/*
 * Binds each of a set of Oracle SQL syntax-tree node types to five visitor callbacks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each callback carries a DelegateRequest
 * attribute giving the request kind and a numeric id, and the five handlers of one node type share
 * that id. Every handler only passes the node and the caller's context on, either to a handler for
 * a more general node shape (filter clause, compound, WITH element, length-unit base, atom,
 * expression) or to the same-named member of SqlDelegateProvider. The handlers keep no state, so
 * ctx reaches the general handler unchanged. A subclass overrides one handler to give a single
 * node type its own behaviour; otherwise the type shares the general handler's behaviour.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Visitor.VisitorRequest;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	// AUTO GENERATED FROM OraCalcMeasClause

	[DelegateRequest(1, 1141, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCalcMeasClause(OraCalcMeasClause node, TContext ctx)
	{
		// On exit the calc-meas clause gets the generic compound treatment, so an override here
		// changes only this node type's exit step and leaves every other compound alone.
		ExitNodeCompound(node, ctx);
	}

	// AUTO GENERATED FROM OraFilterClauseHierAlias

	[DelegateRequest(1, 1142, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitFilterClauseHierAlias(OraFilterClauseHierAlias node, TContext ctx)
	{
		// The hier-alias filter clause reuses the generic filter-clause Visit step, so logic
		// common to both filter-clause variants in this file belongs in VisitFilterClause, not in
		// this handler.
		VisitFilterClause(node, ctx);
	}

	/// <summary>
	/// Uses the same id, 1142, as the Visit handler above; among the five handlers of one node type
	/// only the request kind differs.
	/// </summary>
	[DelegateRequest(1, 1142, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFilterClauseHierAlias(OraFilterClauseHierAlias node, TContext ctx)
	{
		// Work done before children uses the shared filter-clause step, so this node's children
		// are prepared the same way as those of any other filter clause.
		BeforeChildrenFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1142, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFilterClauseHierAlias(OraFilterClauseHierAlias node, TContext ctx)
	{
		// Passes control to the generic post-children step; nothing extra runs here between the
		// children and the exit callback.
		AfterChildrenFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1142, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFilterClauseHierAlias(OraFilterClauseHierAlias node, TContext ctx)
	{
		EnterNodeFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1142, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFilterClauseHierAlias(OraFilterClauseHierAlias node, TContext ctx)
	{
		// The exit step ends in the filter-clause handler, matching the other four hier-alias
		// handlers, so all five stages stay on the same general path.
		ExitNodeFilterClause(node, ctx);
	}

	// AUTO GENERATED FROM OraFilterClauseMeasures

	[DelegateRequest(1, 1143, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitFilterClauseMeasures(OraFilterClauseMeasures node, TContext ctx)
	{
		// The measures variant routes to the same FilterClause handlers as the hier-alias variant,
		// so the two types behave the same until one of them is overridden.
		VisitFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1143, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFilterClauseMeasures(OraFilterClauseMeasures node, TContext ctx)
	{
		BeforeChildrenFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1143, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFilterClauseMeasures(OraFilterClauseMeasures node, TContext ctx)
	{
		AfterChildrenFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1143, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFilterClauseMeasures(OraFilterClauseMeasures node, TContext ctx)
	{
		// Uses the same forwarding as the hier-alias EnterNode handler; changing
		// EnterNodeFilterClause affects both variants at once.
		EnterNodeFilterClause(node, ctx);
	}

	[DelegateRequest(1, 1143, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFilterClauseMeasures(OraFilterClauseMeasures node, TContext ctx)
	{
		ExitNodeFilterClause(node, ctx);
	}

	// AUTO GENERATED FROM OraFilterClauses

	[DelegateRequest(1, 1144, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitFilterClauses(OraFilterClauses node, TContext ctx)
	{
		// OraFilterClauses goes to the Compound handlers, not to the FilterClause handlers used by
		// the two single-clause types above.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 1144, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFilterClauses(OraFilterClauses node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1144, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFilterClauses(OraFilterClauses node, TContext ctx)
	{
		// Uses the generic compound post-children step, so a change to AfterChildrenCompound also
		// reaches this clause list.
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1144, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFilterClauses(OraFilterClauses node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 1144, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFilterClauses(OraFilterClauses node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	// AUTO GENERATED FROM OraHierarchiesClause

	[DelegateRequest(1, 1145, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitHierarchiesClause(OraHierarchiesClause node, TContext ctx)
	{
		// The hierarchies clause has no handling of its own and is visited as a plain compound.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 1145, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHierarchiesClause(OraHierarchiesClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1145, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHierarchiesClause(OraHierarchiesClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1145, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHierarchiesClause(OraHierarchiesClause node, TContext ctx)
	{
		// The compound enter step is reused unchanged, so an override here changes only how
		// hierarchies clauses are entered.
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 1145, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHierarchiesClause(OraHierarchiesClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	// AUTO GENERATED FROM OraSearchOderName

	[DelegateRequest(1, 1146, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSearchOderName(OraSearchOderName node, TContext ctx)
	{
		// Calls the same-named SqlDelegateProvider member rather than a general shape handler; the
		// base prefix binds the call to the base-class implementation directly, so it does not
		// loop back into this method or its overrides.
		base.VisitSearchOderName(node, ctx);
	}

	[DelegateRequest(1, 1146, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSearchOderName(OraSearchOderName node, TContext ctx)
	{
		base.BeforeChildrenSearchOderName(node, ctx);
	}

	[DelegateRequest(1, 1146, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSearchOderName(OraSearchOderName node, TContext ctx)
	{
		// Same base-class delegation as the Visit handler: the post-children step for this node
		// type comes entirely from SqlDelegateProvider.
		base.AfterChildrenSearchOderName(node, ctx);
	}

	[DelegateRequest(1, 1146, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSearchOderName(OraSearchOderName node, TContext ctx)
	{
		base.EnterNodeSearchOderName(node, ctx);
	}

	[DelegateRequest(1, 1146, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSearchOderName(OraSearchOderName node, TContext ctx)
	{
		// Completes the base-routed set for id 1146; all five stages of this node type end in
		// base-class code.
		base.ExitNodeSearchOderName(node, ctx);
	}

	// AUTO GENERATED FROM OraSubAvClause

	[DelegateRequest(1, 1147, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSubAvClause(OraSubAvClause node, TContext ctx)
	{
		// The sub-AV clause is visited as a plain compound, like the hierarchies and write clauses
		// in this file.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 1147, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSubAvClause(OraSubAvClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1147, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSubAvClause(OraSubAvClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1147, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSubAvClause(OraSubAvClause node, TContext ctx)
	{
		// Uses the generic compound enter step, so this node type shares its entry handling with
		// every other type routed to EnterNodeCompound.
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 1147, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSubAvClause(OraSubAvClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	// AUTO GENERATED FROM OraSubavFactoringClause

	[DelegateRequest(1, 1148, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSubavFactoringClause(OraSubavFactoringClause node, TContext ctx)
	{
		// The cast fixes the argument's static type to SqlWithElement, so compile-time overload
		// resolution binds the call to the WITH-element handler that takes that type.
		VisitWithElement((SqlWithElement)node, ctx);
	}

	[DelegateRequest(1, 1148, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSubavFactoringClause(OraSubavFactoringClause node, TContext ctx)
	{
		// Same explicit cast as the Visit handler; keep it if the parameter type changes, because
		// it decides which overload of the WITH-element handler is called.
		BeforeChildrenWithElement((SqlWithElement)node, ctx);
	}

	[DelegateRequest(1, 1148, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSubavFactoringClause(OraSubavFactoringClause node, TContext ctx)
	{
		AfterChildrenWithElement((SqlWithElement)node, ctx);
	}

	[DelegateRequest(1, 1148, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSubavFactoringClause(OraSubavFactoringClause node, TContext ctx)
	{
		// The entry step also goes through the SqlWithElement cast, so all five stages of this
		// clause reach the WITH-element handlers.
		EnterNodeWithElement((SqlWithElement)node, ctx);
	}

	[DelegateRequest(1, 1148, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSubavFactoringClause(OraSubavFactoringClause node, TContext ctx)
	{
		// The exit step ends in the same WITH-element path as the other four handlers for id 1148.
		ExitNodeWithElement((SqlWithElement)node, ctx);
	}

	// AUTO GENERATED FROM OraWithCte

	[DelegateRequest(1, 1149, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitWithCte(OraWithCte node, TContext ctx)
	{
		// Goes straight to the SqlDelegateProvider member of the same name; the base prefix keeps
		// this a non-virtual call to the base implementation.
		base.VisitWithCte(node, ctx);
	}

	[DelegateRequest(1, 1149, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithCte(OraWithCte node, TContext ctx)
	{
		base.BeforeChildrenWithCte(node, ctx);
	}

	[DelegateRequest(1, 1149, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithCte(OraWithCte node, TContext ctx)
	{
		// Like every OraWithCte stage, the post-children step is left to the base class.
		base.AfterChildrenWithCte(node, ctx);
	}

	[DelegateRequest(1, 1149, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithCte(OraWithCte node, TContext ctx)
	{
		base.EnterNodeWithCte(node, ctx);
	}

	[DelegateRequest(1, 1149, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithCte(OraWithCte node, TContext ctx)
	{
		// Ends the id-1149 group with the same direct base-class call as its other four handlers.
		base.ExitNodeWithCte(node, ctx);
	}

	// AUTO GENERATED FROM OraWithContext

	[DelegateRequest(1, 1150, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitWithContext(OraWithContext node, TContext ctx)
	{
		// The WITH context node is treated as a generic compound, unlike the neighbouring
		// OraWithCte type, which goes to the base class.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 1150, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithContext(OraWithContext node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1150, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithContext(OraWithContext node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1150, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithContext(OraWithContext node, TContext ctx)
	{
		// Compound enter step, shared with every node type in this file that routes to
		// EnterNodeCompound.
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 1150, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithContext(OraWithContext node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	// AUTO GENERATED FROM OraWriteClause

	[DelegateRequest(1, 1151, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitWriteClause(OraWriteClause node, TContext ctx)
	{
		// The write clause has no specific handling and follows the generic compound path at every
		// stage.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 1151, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWriteClause(OraWriteClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1151, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWriteClause(OraWriteClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 1151, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWriteClause(OraWriteClause node, TContext ctx)
	{
		// Overriding this handler changes only how write clauses are entered; other compounds
		// still use EnterNodeCompound.
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 1151, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWriteClause(OraWriteClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	// AUTO GENERATED FROM OraXmlRegularColumnDefinition

	[DelegateRequest(1, 1152, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitXmlRegularColumnDefinition(OraXmlRegularColumnDefinition node, TContext ctx)
	{
		// Routes to the base-class member of the same name, so XML regular column definitions get
		// whatever SqlDelegateProvider does for them.
		base.VisitXmlRegularColumnDefinition(node, ctx);
	}

	[DelegateRequest(1, 1152, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenXmlRegularColumnDefinition(OraXmlRegularColumnDefinition node, TContext ctx)
	{
		base.BeforeChildrenXmlRegularColumnDefinition(node, ctx);
	}

	[DelegateRequest(1, 1152, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenXmlRegularColumnDefinition(OraXmlRegularColumnDefinition node, TContext ctx)
	{
		// The post-children step is base-class code, as for all five id-1152 handlers.
		base.AfterChildrenXmlRegularColumnDefinition(node, ctx);
	}

	[DelegateRequest(1, 1152, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeXmlRegularColumnDefinition(OraXmlRegularColumnDefinition node, TContext ctx)
	{
		base.EnterNodeXmlRegularColumnDefinition(node, ctx);
	}

	[DelegateRequest(1, 1152, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeXmlRegularColumnDefinition(OraXmlRegularColumnDefinition node, TContext ctx)
	{
		base.ExitNodeXmlRegularColumnDefinition(node, ctx);
	}

	// AUTO GENERATED FROM OraQStringLiteral

	[DelegateRequest(1, 1326, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitQStringLiteral(OraQStringLiteral node, TContext ctx)
	{
		// OraQStringLiteral and OraQStringLiteralExpr are separate node types with separate ids,
		// 1326 and 1153, and go to different general handlers: Atom here, Expr below.
		VisitAtom(node, ctx);
	}

	[DelegateRequest(1, 1326, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenQStringLiteral(OraQStringLiteral node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx);
	}

	[DelegateRequest(1, 1326, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenQStringLiteral(OraQStringLiteral node, TContext ctx)
	{
		// Forwards to the atom post-children step, so this literal shares that step with every
		// other node routed to AfterChildrenAtom.
		AfterChildrenAtom(node, ctx);
	}

	[DelegateRequest(1, 1326, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeQStringLiteral(OraQStringLiteral node, TContext ctx)
	{
		EnterNodeAtom(node, ctx);
	}

	[DelegateRequest(1, 1326, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeQStringLiteral(OraQStringLiteral node, TContext ctx)
	{
		ExitNodeAtom(node, ctx);
	}

	// AUTO GENERATED FROM OraQStringLiteralExpr

	[DelegateRequest(1, 1153, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitQStringLiteralExpr(OraQStringLiteralExpr node, TContext ctx)
	{
		// The Q-string expression type is visited through the generic expression handler, not the
		// atom path used by OraQStringLiteral.
		VisitExpr(node, ctx);
	}

	[DelegateRequest(1, 1153, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenQStringLiteralExpr(OraQStringLiteralExpr node, TContext ctx)
	{
		BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(1, 1153, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenQStringLiteralExpr(OraQStringLiteralExpr node, TContext ctx)
	{
		// Generic expression post-children step; a change to AfterChildrenExpr reaches this type
		// as well.
		AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(1, 1153, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeQStringLiteralExpr(OraQStringLiteralExpr node, TContext ctx)
	{
		EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(1, 1153, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeQStringLiteralExpr(OraQStringLiteralExpr node, TContext ctx)
	{
		ExitNodeExpr(node, ctx);
	}

	// AUTO GENERATED FROM OraUStringLiteral

	[DelegateRequest(1, 1327, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitUStringLiteral(OraUStringLiteral node, TContext ctx)
	{
		// Mirrors the Q-string literal: OraUStringLiteral (id 1327) goes to the Atom handlers.
		VisitAtom(node, ctx);
	}

	[DelegateRequest(1, 1327, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUStringLiteral(OraUStringLiteral node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx);
	}

	[DelegateRequest(1, 1327, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUStringLiteral(OraUStringLiteral node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx);
	}

	[DelegateRequest(1, 1327, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUStringLiteral(OraUStringLiteral node, TContext ctx)
	{
		// Atom enter step, the same one the Q-string literal uses.
		EnterNodeAtom(node, ctx);
	}

	[DelegateRequest(1, 1327, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUStringLiteral(OraUStringLiteral node, TContext ctx)
	{
		ExitNodeAtom(node, ctx);
	}

	// AUTO GENERATED FROM OraUStringLiteralExpr

	[DelegateRequest(1, 1154, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitUStringLiteralExpr(OraUStringLiteralExpr node, TContext ctx)
	{
		// Mirrors the Q-string expression type: OraUStringLiteralExpr (id 1154) goes to the Expr
		// handlers.
		VisitExpr(node, ctx);
	}

	[DelegateRequest(1, 1154, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUStringLiteralExpr(OraUStringLiteralExpr node, TContext ctx)
	{
		BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(1, 1154, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUStringLiteralExpr(OraUStringLiteralExpr node, TContext ctx)
	{
		AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(1, 1154, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUStringLiteralExpr(OraUStringLiteralExpr node, TContext ctx)
	{
		// Expression enter step, shared with OraQStringLiteralExpr.
		EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(1, 1154, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUStringLiteralExpr(OraUStringLiteralExpr node, TContext ctx)
	{
		ExitNodeExpr(node, ctx);
	}

	// AUTO GENERATED FROM OraLengthUnit

	[DelegateRequest(1, 1155, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitLengthUnit(OraLengthUnit node, TContext ctx)
	{
		// The cast to SqlLengthUnitBase sets the static argument type, so overload resolution
		// picks the length-unit base handler that takes SqlLengthUnitBase.
		VisitLengthUnitBase((SqlLengthUnitBase)node, ctx);
	}

	[DelegateRequest(1, 1155, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLengthUnit(OraLengthUnit node, TContext ctx)
	{
		BeforeChildrenLengthUnitBase((SqlLengthUnitBase)node, ctx);
	}

	[DelegateRequest(1, 1155, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLengthUnit(OraLengthUnit node, TContext ctx)
	{
		// Same cast and forwarding as the other length-unit stages; all five use the
		// SqlLengthUnitBase overloads.
		AfterChildrenLengthUnitBase((SqlLengthUnitBase)node, ctx);
	}

	[DelegateRequest(1, 1155, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLengthUnit(OraLengthUnit node, TContext ctx)
	{
		EnterNodeLengthUnitBase((SqlLengthUnitBase)node, ctx);
	}

	[DelegateRequest(1, 1155, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLengthUnit(OraLengthUnit node, TContext ctx)
	{
		// Last handler for id 1155; like the others it only forwards through the SqlLengthUnitBase
		// cast and adds no behaviour of its own.
		ExitNodeLengthUnitBase((SqlLengthUnitBase)node, ctx);
	}

}
