/*
 * Supplies overridable hooks for a walk over SQL syntax nodes, up to five per node type, each
 * tagged by a DelegateRequest attribute carrying a number for its node type and one of the
 * VisitorRequest kinds Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Most hooks do
 * no work of their own: each one calls the hook of the same kind for a more general node type,
 * passing the same node and context on. Behaviour placed on a general hook therefore reaches every
 * type that forwards to it. The chains end in the empty SqlAtom and SqlCompound hooks, or leave
 * this file through the Expr, Query and Stat hooks. The context is only passed along here, never
 * read or changed.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext>
	: DelegateProviderBase<TContext>
{
	#region SqlPredicate#

	/// <summary>
	/// All five hooks in this region share the number 1105 and differ only in the VisitorRequest
	/// kind, so the number groups them by node type and the kind picks the step; a new hook for an
	/// existing type needs that type's number.
	/// </summary>
	[DelegateRequest(1105, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitPredicate(SqlPredicate node, TContext ctx)
	{
		// The node is accepted unchanged where VisitExpr expects its argument, so an override of
		// VisitExpr also runs for predicates unless VisitPredicate itself is overridden without
		// calling base.
		VisitExpr(node, ctx);
	}

	[DelegateRequest(1105, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPredicate(SqlPredicate node, TContext ctx)
	{
		// Each hook forwards to the Expr hook of the same kind, never to a different kind, so a
		// predicate's BeforeChildren step only ever reaches BeforeChildrenExpr.
		BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(1105, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPredicate(SqlPredicate node, TContext ctx)
	{
		AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(1105, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodePredicate(SqlPredicate node, TContext ctx)
	{
		EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(1105, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodePredicate(SqlPredicate node, TContext ctx)
	{
		ExitNodeExpr(node, ctx);
	}
	#endregion SqlPredicate#

	#region SqlExceptionCondition#

	/// <summary>
	/// SqlExceptionCondition forwards straight to the SqlCompound hooks, whose bodies are empty
	/// here, so by default these calls do nothing until a derived class overrides either level.
	/// </summary>
	[DelegateRequest(1106, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitExceptionCondition(SqlExceptionCondition node, TContext ctx)
	{
		// Because the same ctx instance is handed on, any state a derived VisitCompound records in
		// it is visible to whoever later reads that context for this node.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1106, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExceptionCondition(SqlExceptionCondition node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1106, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExceptionCondition(SqlExceptionCondition node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1106, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExceptionCondition(SqlExceptionCondition node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1106, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExceptionCondition(SqlExceptionCondition node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlExceptionCondition#

	#region SqlReference#

	/// <summary>
	/// SqlReference follows the same direct path to the Compound hooks under number 1107;
	/// overriding only VisitReference without calling base stops VisitCompound from running for
	/// reference nodes.
	/// </summary>
	[DelegateRequest(1107, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitReference(SqlReference node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1107, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReference(SqlReference node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1107, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReference(SqlReference node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1107, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReference(SqlReference node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1107, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReference(SqlReference node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlReference#

	#region SqlRowValueConstructorPredicand#

	/// <summary>
	/// This type goes through two levels before reaching the empty sink; for example,
	/// VisitRowValueConstructorPredicand calls VisitRowValuePredicand, which calls VisitCompound,
	/// so a node numbered 1108 passes through both hooks before the chain ends.
	/// </summary>
	[DelegateRequest(1108, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitRowValueConstructorPredicand(SqlRowValueConstructorPredicand node, TContext ctx)
	{
		// Overriding VisitRowValuePredicand also changes what happens here, because this call
		// dispatches virtually to the most derived override.
		VisitRowValuePredicand(node, ctx);
	}

	[DelegateRequest(1108, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRowValueConstructorPredicand(SqlRowValueConstructorPredicand node, TContext ctx)
	{
		BeforeChildrenRowValuePredicand(node, ctx);
	}

	[DelegateRequest(1108, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRowValueConstructorPredicand(SqlRowValueConstructorPredicand node, TContext ctx)
	{
		AfterChildrenRowValuePredicand(node, ctx);
	}

	[DelegateRequest(1108, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRowValueConstructorPredicand(SqlRowValueConstructorPredicand node, TContext ctx)
	{
		EnterNodeRowValuePredicand(node, ctx);
	}

	[DelegateRequest(1108, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRowValueConstructorPredicand(SqlRowValueConstructorPredicand node, TContext ctx)
	{
		ExitNodeRowValuePredicand(node, ctx);
	}
	#endregion SqlRowValueConstructorPredicand#

	#region SqlRowValuePredicand#

	/// <summary>
	/// These hooks serve both SqlRowValuePredicand nodes and, through the forwarding above,
	/// SqlRowValueConstructorPredicand nodes. Overriding here affects both unless the 1108 hooks
	/// are overridden separately.
	/// </summary>
	[DelegateRequest(1109, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitRowValuePredicand(SqlRowValuePredicand node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1109, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRowValuePredicand(SqlRowValuePredicand node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1109, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRowValuePredicand(SqlRowValuePredicand node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1109, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRowValuePredicand(SqlRowValuePredicand node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1109, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRowValuePredicand(SqlRowValuePredicand node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlRowValuePredicand#

	#region SqlOrderByValue#

	/// <summary>
	/// SqlOrderByValue has no intermediate level and reaches the Compound hooks directly under
	/// number 1110.
	/// </summary>
	[DelegateRequest(1110, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitOrderByValue(SqlOrderByValue node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1110, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOrderByValue(SqlOrderByValue node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1110, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOrderByValue(SqlOrderByValue node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1110, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOrderByValue(SqlOrderByValue node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1110, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOrderByValue(SqlOrderByValue node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlOrderByValue#

	#region SqlSelectBodyClause#

	/// <summary>
	/// SqlSelectBodyClause forwards to Compound rather than to the Clause hooks further down, so an
	/// override of VisitClause does not run for select body clauses.
	/// </summary>
	[DelegateRequest(1111, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSelectBodyClause(SqlSelectBodyClause node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1111, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSelectBodyClause(SqlSelectBodyClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1111, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSelectBodyClause(SqlSelectBodyClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1111, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSelectBodyClause(SqlSelectBodyClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1111, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSelectBodyClause(SqlSelectBodyClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlSelectBodyClause#

	#region SqlSetQuantifier#

	/// <summary>
	/// SqlSetQuantifier hooks (1112) forward straight to the Compound hooks of the same kind.
	/// </summary>
	[DelegateRequest(1112, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSetQuantifier(SqlSetQuantifier node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1112, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetQuantifier(SqlSetQuantifier node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1112, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetQuantifier(SqlSetQuantifier node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1112, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetQuantifier(SqlSetQuantifier node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1112, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetQuantifier(SqlSetQuantifier node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlSetQuantifier#

	#region SqlSetQuery#

	/// <summary>
	/// Unlike most types here, SqlSetQuery leaves this file's Compound chain and forwards to the
	/// Query hooks, so Query-level overrides also take effect for set queries.
	/// </summary>
	[DelegateRequest(1113, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSetQuery(SqlSetQuery node, TContext ctx)
	{
		// Skipping base in an override of VisitSetQuery also skips VisitQuery and whatever it
		// forwards to.
		VisitQuery(node, ctx);
	}

	[DelegateRequest(1113, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetQuery(SqlSetQuery node, TContext ctx)
	{
		BeforeChildrenQuery(node, ctx);
	}

	[DelegateRequest(1113, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetQuery(SqlSetQuery node, TContext ctx)
	{
		AfterChildrenQuery(node, ctx);
	}

	[DelegateRequest(1113, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetQuery(SqlSetQuery node, TContext ctx)
	{
		EnterNodeQuery(node, ctx);
	}

	[DelegateRequest(1113, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetQuery(SqlSetQuery node, TContext ctx)
	{
		ExitNodeQuery(node, ctx);
	}
	#endregion SqlSetQuery#

	#region SqlAlterIdentityColumnOption#

	/// <summary>
	/// SqlAlterIdentityColumnOption (1114) uses the direct Compound path in all five kinds.
	/// </summary>
	[DelegateRequest(1114, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitAlterIdentityColumnOption(SqlAlterIdentityColumnOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1114, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterIdentityColumnOption(SqlAlterIdentityColumnOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1114, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterIdentityColumnOption(SqlAlterIdentityColumnOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1114, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterIdentityColumnOption(SqlAlterIdentityColumnOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1114, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterIdentityColumnOption(SqlAlterIdentityColumnOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlAlterIdentityColumnOption#

	#region SqlArgumentBase#

	/// <summary>
	/// SqlArgumentBase joins SqlPredicate in forwarding to the Expr hooks, so an Expr-level
	/// override reaches both types under numbers 1105 and 1115.
	/// </summary>
	[DelegateRequest(1115, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitArgumentBase(SqlArgumentBase node, TContext ctx)
	{
		VisitExpr(node, ctx);
	}

	[DelegateRequest(1115, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArgumentBase(SqlArgumentBase node, TContext ctx)
	{
		BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(1115, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArgumentBase(SqlArgumentBase node, TContext ctx)
	{
		AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(1115, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArgumentBase(SqlArgumentBase node, TContext ctx)
	{
		EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(1115, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArgumentBase(SqlArgumentBase node, TContext ctx)
	{
		ExitNodeExpr(node, ctx);
	}
	#endregion SqlArgumentBase#

	#region SqlAtom#

	/// <summary>
	/// The SqlAtom hooks have empty bodies and forward nowhere, so by default an atom node triggers
	/// no work, and overrides of Compound, Expr or other general hooks never run for it through
	/// this file.
	/// </summary>
	[DelegateRequest(1116, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitAtom(SqlAtom node, TContext ctx)
	{
	}

	/// <summary>
	/// Work meant for atoms has to be placed in these overrides themselves, since there is no
	/// shared hook behind them to extend.
	/// </summary>
	[DelegateRequest(1116, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAtom(SqlAtom node, TContext ctx)
	{
	}

	[DelegateRequest(1116, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAtom(SqlAtom node, TContext ctx)
	{
	}

	[DelegateRequest(1116, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAtom(SqlAtom node, TContext ctx)
	{
	}

	[DelegateRequest(1116, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAtom(SqlAtom node, TContext ctx)
	{
	}
	#endregion SqlAtom#

	#region BaseParameterMode#

	/// <summary>
	/// The hook names in this region leave out the Sql prefix that the node type
	/// SqlBaseParameterMode carries, so searching by the type's full name finds the parameters but
	/// not the method names.
	/// </summary>
	[DelegateRequest(1117, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitBaseParameterMode(SqlBaseParameterMode node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1117, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBaseParameterMode(SqlBaseParameterMode node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1117, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBaseParameterMode(SqlBaseParameterMode node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1117, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBaseParameterMode(SqlBaseParameterMode node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1117, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBaseParameterMode(SqlBaseParameterMode node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion BaseParameterMode#

	#region SqlCaseOption#

	/// <summary>
	/// SqlCaseOption (1118) forwards each kind to the matching Compound hook.
	/// </summary>
	[DelegateRequest(1118, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCaseOption(SqlCaseOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1118, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCaseOption(SqlCaseOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1118, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCaseOption(SqlCaseOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1118, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCaseOption(SqlCaseOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1118, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCaseOption(SqlCaseOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlCaseOption#

	#region SqlCastTarget#

	/// <summary>
	/// SqlCastTarget (1119) takes the direct Compound path.
	/// </summary>
	[DelegateRequest(1119, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCastTarget(SqlCastTarget node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1119, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCastTarget(SqlCastTarget node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1119, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCastTarget(SqlCastTarget node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1119, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCastTarget(SqlCastTarget node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1119, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCastTarget(SqlCastTarget node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlCastTarget#

	#region SqlClause#

	/// <summary>
	/// SqlClause reaches Compound directly; it is not an intermediate level for
	/// SqlSelectBodyClause, which skips it.
	/// </summary>
	[DelegateRequest(1120, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitClause(SqlClause node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1120, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenClause(SqlClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1120, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenClause(SqlClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1120, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeClause(SqlClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1120, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeClause(SqlClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlClause#

	#region SqlCloseStatementValue#

	/// <summary>
	/// SqlCloseStatementValue (1121) forwards to the Compound hooks in all five kinds.
	/// </summary>
	[DelegateRequest(1121, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCloseStatementValue(SqlCloseStatementValue node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1121, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCloseStatementValue(SqlCloseStatementValue node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1121, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCloseStatementValue(SqlCloseStatementValue node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1121, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCloseStatementValue(SqlCloseStatementValue node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1121, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCloseStatementValue(SqlCloseStatementValue node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	#endregion SqlCloseStatementValue#

	#region SqlCompound#

	/// <summary>
	/// The empty Compound hooks are where most chains in this file end, so an override here takes
	/// effect for every type above that forwards to Compound directly or through
	/// SqlRowValuePredicand, unless that type's own hook is overridden without calling base.
	/// </summary>
	[DelegateRequest(1122, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCompound(SqlCompound node, TContext ctx)
	{
	}

	/// <summary>
	/// Empty by default, which makes overriding these hooks optional: a derived class that needs no
	/// per-step work for compound nodes can leave them alone without losing anything.
	/// </summary>
	[DelegateRequest(1122, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCompound(SqlCompound node, TContext ctx)
	{
	}

	[DelegateRequest(1122, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCompound(SqlCompound node, TContext ctx)
	{
	}

	[DelegateRequest(1122, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCompound(SqlCompound node, TContext ctx)
	{
	}

	/// <summary>
	/// With no body, calling base from an override of this hook has no effect today, but keeping
	/// the call preserves forwarding if a base body is ever added.
	/// </summary>
	[DelegateRequest(1122, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCompound(SqlCompound node, TContext ctx)
	{
	}
	#endregion SqlCompound#

	#region SqlDataControlLanguage#

	/// <summary>
	/// SqlDataControlLanguage hooks (1123) forward to the Stat hooks, linking this type to
	/// statement-level handling rather than to the Compound sink.
	/// </summary>
	[DelegateRequest(1123, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitDataControlLanguage(SqlDataControlLanguage node, TContext ctx)
	{
		// An override of VisitStat also runs for data control language nodes, because this call
		// dispatches virtually.
		VisitStat(node, ctx);
	}

	[DelegateRequest(1123, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataControlLanguage(SqlDataControlLanguage node, TContext ctx)
	{
		BeforeChildrenStat(node, ctx);
	}

	[DelegateRequest(1123, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataControlLanguage(SqlDataControlLanguage node, TContext ctx)
	{
		AfterChildrenStat(node, ctx);
	}

	[DelegateRequest(1123, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataControlLanguage(SqlDataControlLanguage node, TContext ctx)
	{
		EnterNodeStat(node, ctx);
	}

	[DelegateRequest(1123, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataControlLanguage(SqlDataControlLanguage node, TContext ctx)
	{
		ExitNodeStat(node, ctx);
	}
	#endregion SqlDataControlLanguage#

	#region SqlDataFillingOption#

	/// <summary>
	/// SqlDataFillingOption (1124) forwards to the Compound hooks like most types above.
	/// </summary>
	[DelegateRequest(1124, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitDataFillingOption(SqlDataFillingOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	/// <summary>
	/// The BeforeChildren hook passes the same node and context to BeforeChildrenCompound, so a
	/// Compound-level override of that step also applies to data filling options.
	/// </summary>
	[DelegateRequest(1124, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataFillingOption(SqlDataFillingOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	#endregion SqlDataFillingOption#
}
