/*
 * Supplies the default hooks for walking PostgreSQL-specific AST nodes, five per node type, one
 * for each VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * Each hook carries a DelegateRequestAttribute that names its phase. Its body only passes the node
 * and ctx to the hook of the same phase for a more general node kind, such as Compound, Predicate
 * or an ANSI Sql base type. Overriding a general hook in a subclass therefore changes every node
 * routed to it here, while overriding one of these methods intercepts only its own node type. This
 * part of the class keeps no fields, so any state moves through ctx.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
	public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The SetData hooks hand the node to the Compound hooks by an implicit reference
		/// conversion. An override of a Compound phase therefore also runs for SetData nodes,
		/// unless the matching SetData method is overridden as well.
		/// </summary>
		[DelegateRequestAttribute(1, 313, VisitorRequest.Visit)]
		protected virtual void VisitSetData(PgSetData node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// Within one node type, all five hooks share the same first two attribute arguments, and
		/// only the VisitorRequest value tells them apart.
		/// </summary>
		[DelegateRequestAttribute(1, 313, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetData(PgSetData node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 313, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetData(PgSetData node, TContext ctx)
		{
			// ctx is passed on unchanged, so this phase sees whatever an earlier phase for the
			// same node stored in it, and nothing else.
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 313, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetData(PgSetData node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 313, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetData(PgSetData node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SetResetExpression is routed the same way as SetData, onto the Compound hooks, so by
		/// default the two node kinds behave identically in every phase.
		/// </summary>
		[DelegateRequestAttribute(1, 314, VisitorRequest.Visit)]
		protected virtual void VisitSetResetExpression(PgSetResetExpression node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 314, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetResetExpression(PgSetResetExpression node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 314, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetResetExpression(PgSetResetExpression node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 314, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetResetExpression(PgSetResetExpression node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 314, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetResetExpression(PgSetResetExpression node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SkipLocked nodes fall back to the WaitOption hooks rather than to Compound. An override
		/// of a WaitOption phase covers SkipLocked too, unless the SkipLocked method for that phase
		/// is overridden itself.
		/// </summary>
		[DelegateRequestAttribute(1, 315, VisitorRequest.Visit)]
		protected virtual void VisitSkipLocked(PgSkipLocked node, TContext ctx)
		{
			VisitWaitOption(node, ctx);
		}

		[DelegateRequestAttribute(1, 315, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSkipLocked(PgSkipLocked node, TContext ctx)
		{
			BeforeChildrenWaitOption(node, ctx);
		}

		[DelegateRequestAttribute(1, 315, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSkipLocked(PgSkipLocked node, TContext ctx)
		{
			AfterChildrenWaitOption(node, ctx);
		}

		[DelegateRequestAttribute(1, 315, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSkipLocked(PgSkipLocked node, TContext ctx)
		{
			EnterNodeWaitOption(node, ctx);
		}

		[DelegateRequestAttribute(1, 315, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSkipLocked(PgSkipLocked node, TContext ctx)
		{
			ExitNodeWaitOption(node, ctx);
		}

		[DelegateRequestAttribute(1, 316, VisitorRequest.Visit)]
		protected virtual void VisitStat(PgStat node, TContext ctx)
		{
			// The cast gives the argument the static type SqlStat, so overload resolution cannot
			// bind this call back to VisitStat(PgStat) and recurse without end; it reaches the
			// overload that takes SqlStat. The other four Stat hooks below use the same cast for
			// the same reason.
			VisitStat((SqlStat)(node), ctx);
		}

		[DelegateRequestAttribute(1, 316, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStat(PgStat node, TContext ctx)
		{
			BeforeChildrenStat((SqlStat)(node), ctx);
		}

		[DelegateRequestAttribute(1, 316, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStat(PgStat node, TContext ctx)
		{
			AfterChildrenStat((SqlStat)(node), ctx);
		}

		[DelegateRequestAttribute(1, 316, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStat(PgStat node, TContext ctx)
		{
			EnterNodeStat((SqlStat)(node), ctx);
		}

		[DelegateRequestAttribute(1, 316, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStat(PgStat node, TContext ctx)
		{
			ExitNodeStat((SqlStat)(node), ctx);
		}

		[DelegateRequestAttribute(1, 317, VisitorRequest.Visit)]
		protected virtual void VisitTableClause(PgTableClause node, TContext ctx)
		{
			// There is no cast here, so the overload is chosen from the static type PgTableClause.
			// When PgTableClause derives from PgStat, the PgStat hook above is picked, and the
			// SqlStat hook runs after two forwarding steps.
			VisitStat(node, ctx);
		}

		[DelegateRequestAttribute(1, 317, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableClause(PgTableClause node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		[DelegateRequestAttribute(1, 317, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableClause(PgTableClause node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		[DelegateRequestAttribute(1, 317, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableClause(PgTableClause node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		[DelegateRequestAttribute(1, 317, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableClause(PgTableClause node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		[DelegateRequestAttribute(1, 318, VisitorRequest.Visit)]
		protected virtual void VisitTimestampLiteral(PgTimestampLiteral node, TContext ctx)
		{
			// As with Stat, the cast to SqlTimestampLiteral selects the base-type overload of the
			// same name. Without it, the exact-type match would pick this method again and recurse
			// until the stack overflows.
			VisitTimestampLiteral((SqlTimestampLiteral)(node), ctx);
		}

		[DelegateRequestAttribute(1, 318, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTimestampLiteral(PgTimestampLiteral node, TContext ctx)
		{
			BeforeChildrenTimestampLiteral((SqlTimestampLiteral)(node), ctx);
		}

		[DelegateRequestAttribute(1, 318, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTimestampLiteral(PgTimestampLiteral node, TContext ctx)
		{
			AfterChildrenTimestampLiteral((SqlTimestampLiteral)(node), ctx);
		}

		[DelegateRequestAttribute(1, 318, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTimestampLiteral(PgTimestampLiteral node, TContext ctx)
		{
			EnterNodeTimestampLiteral((SqlTimestampLiteral)(node), ctx);
		}

		[DelegateRequestAttribute(1, 318, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTimestampLiteral(PgTimestampLiteral node, TContext ctx)
		{
			ExitNodeTimestampLiteral((SqlTimestampLiteral)(node), ctx);
		}

		[DelegateRequestAttribute(1, 319, VisitorRequest.Visit)]
		protected virtual void VisitTriggerExecuteFunction(PgTriggerExecuteFunction node, TContext ctx)
		{
			// TriggerExecuteFunction nodes reuse the TriggeredStatement hooks, so whatever a
			// subclass does for triggered statements applies to them unless these methods are
			// overridden.
			VisitTriggeredStatement(node, ctx);
		}

		[DelegateRequestAttribute(1, 319, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTriggerExecuteFunction(PgTriggerExecuteFunction node, TContext ctx)
		{
			BeforeChildrenTriggeredStatement(node, ctx);
		}

		[DelegateRequestAttribute(1, 319, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTriggerExecuteFunction(PgTriggerExecuteFunction node, TContext ctx)
		{
			AfterChildrenTriggeredStatement(node, ctx);
		}

		[DelegateRequestAttribute(1, 319, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTriggerExecuteFunction(PgTriggerExecuteFunction node, TContext ctx)
		{
			EnterNodeTriggeredStatement(node, ctx);
		}

		[DelegateRequestAttribute(1, 319, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTriggerExecuteFunction(PgTriggerExecuteFunction node, TContext ctx)
		{
			ExitNodeTriggeredStatement(node, ctx);
		}

		[DelegateRequestAttribute(1, 320, VisitorRequest.Visit)]
		protected virtual void VisitUsingIndex(PgUsingIndex node, TContext ctx)
		{
			// UsingIndex is another node type that falls back to the Compound hooks with no cast.
			VisitCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 320, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingIndex(PgUsingIndex node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 320, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingIndex(PgUsingIndex node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 320, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingIndex(PgUsingIndex node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 320, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingIndex(PgUsingIndex node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 321, VisitorRequest.Visit)]
		protected virtual void VisitUsingItem(PgUsingItem node, TContext ctx)
		{
			// The cast to SqlUsingItem stops this call from resolving to
			// VisitUsingItem(PgUsingItem) itself. It sends the node to the ANSI handler of the
			// same name, which is the same guard against self-recursion used for Stat.
			VisitUsingItem((SqlUsingItem)(node), ctx);
		}

		[DelegateRequestAttribute(1, 321, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingItem(PgUsingItem node, TContext ctx)
		{
			BeforeChildrenUsingItem((SqlUsingItem)(node), ctx);
		}

		[DelegateRequestAttribute(1, 321, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingItem(PgUsingItem node, TContext ctx)
		{
			AfterChildrenUsingItem((SqlUsingItem)(node), ctx);
		}

		[DelegateRequestAttribute(1, 321, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingItem(PgUsingItem node, TContext ctx)
		{
			EnterNodeUsingItem((SqlUsingItem)(node), ctx);
		}

		[DelegateRequestAttribute(1, 321, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingItem(PgUsingItem node, TContext ctx)
		{
			ExitNodeUsingItem((SqlUsingItem)(node), ctx);
		}

		[DelegateRequestAttribute(1, 322, VisitorRequest.Visit)]
		protected virtual void VisitUsingOperator(PgUsingOperator node, TContext ctx)
		{
			// UsingOperator nodes go to the Direction hooks through a cast to SqlDirection, not to
			// an operator hook. A change to how SqlDirection nodes are handled therefore also
			// reaches UsingOperator nodes in all five phases.
			VisitDirection((SqlDirection)(node), ctx);
		}

		[DelegateRequestAttribute(1, 322, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingOperator(PgUsingOperator node, TContext ctx)
		{
			BeforeChildrenDirection((SqlDirection)(node), ctx);
		}

		[DelegateRequestAttribute(1, 322, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingOperator(PgUsingOperator node, TContext ctx)
		{
			AfterChildrenDirection((SqlDirection)(node), ctx);
		}

		[DelegateRequestAttribute(1, 322, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingOperator(PgUsingOperator node, TContext ctx)
		{
			EnterNodeDirection((SqlDirection)(node), ctx);
		}

		[DelegateRequestAttribute(1, 322, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingOperator(PgUsingOperator node, TContext ctx)
		{
			ExitNodeDirection((SqlDirection)(node), ctx);
		}

		[DelegateRequestAttribute(1, 422, VisitorRequest.Visit)]
		protected virtual void VisitUsingOperatorProcessor(PgUsingOperatorProcessor node, TContext ctx)
		{
			// UsingOperatorProcessor forwards to the Operator hooks with no cast, so the overload
			// is chosen from its static type. Its routing is independent of UsingOperator, which
			// goes to Direction.
			VisitOperator(node, ctx);
		}

		[DelegateRequestAttribute(1, 422, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingOperatorProcessor(PgUsingOperatorProcessor node, TContext ctx)
		{
			BeforeChildrenOperator(node, ctx);
		}

		[DelegateRequestAttribute(1, 422, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingOperatorProcessor(PgUsingOperatorProcessor node, TContext ctx)
		{
			AfterChildrenOperator(node, ctx);
		}

		[DelegateRequestAttribute(1, 422, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingOperatorProcessor(PgUsingOperatorProcessor node, TContext ctx)
		{
			EnterNodeOperator(node, ctx);
		}

		[DelegateRequestAttribute(1, 422, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingOperatorProcessor(PgUsingOperatorProcessor node, TContext ctx)
		{
			ExitNodeOperator(node, ctx);
		}

		[DelegateRequestAttribute(1, 323, VisitorRequest.Visit)]
		protected virtual void VisitValuesQuery(PgValuesQuery node, TContext ctx)
		{
			// ValuesQuery nodes reuse the SetQuery hooks, so a subclass that handles set queries
			// also sees VALUES lists here by default.
			VisitSetQuery(node, ctx);
		}

		[DelegateRequestAttribute(1, 323, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenValuesQuery(PgValuesQuery node, TContext ctx)
		{
			BeforeChildrenSetQuery(node, ctx);
		}

		[DelegateRequestAttribute(1, 323, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenValuesQuery(PgValuesQuery node, TContext ctx)
		{
			AfterChildrenSetQuery(node, ctx);
		}

		[DelegateRequestAttribute(1, 323, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeValuesQuery(PgValuesQuery node, TContext ctx)
		{
			EnterNodeSetQuery(node, ctx);
		}

		[DelegateRequestAttribute(1, 323, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeValuesQuery(PgValuesQuery node, TContext ctx)
		{
			ExitNodeSetQuery(node, ctx);
		}

		[DelegateRequestAttribute(1, 324, VisitorRequest.Visit)]
		protected virtual void VisitVariadicParameterMode(PgVariadicParameterMode node, TContext ctx)
		{
			// The cast to SqlBaseParameterMode sends the node to the base parameter-mode handler
			// of the same name. Without the cast, the call would bind to this
			// PgVariadicParameterMode overload again.
			VisitBaseParameterMode((SqlBaseParameterMode)(node), ctx);
		}

		[DelegateRequestAttribute(1, 324, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVariadicParameterMode(PgVariadicParameterMode node, TContext ctx)
		{
			BeforeChildrenBaseParameterMode((SqlBaseParameterMode)(node), ctx);
		}

		[DelegateRequestAttribute(1, 324, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVariadicParameterMode(PgVariadicParameterMode node, TContext ctx)
		{
			AfterChildrenBaseParameterMode((SqlBaseParameterMode)(node), ctx);
		}

		[DelegateRequestAttribute(1, 324, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVariadicParameterMode(PgVariadicParameterMode node, TContext ctx)
		{
			EnterNodeBaseParameterMode((SqlBaseParameterMode)(node), ctx);
		}

		[DelegateRequestAttribute(1, 324, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVariadicParameterMode(PgVariadicParameterMode node, TContext ctx)
		{
			ExitNodeBaseParameterMode((SqlBaseParameterMode)(node), ctx);
		}

		[DelegateRequestAttribute(1, 325, VisitorRequest.Visit)]
		protected virtual void VisitWhenClause(PgWhenClause node, TContext ctx)
		{
			// WhenClause also falls back to Compound. SetData, SetResetExpression, UsingIndex and
			// WhenClause are the four node types in this part that share the Compound hooks by
			// default.
			VisitCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 325, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWhenClause(PgWhenClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 325, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWhenClause(PgWhenClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 325, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWhenClause(PgWhenClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 325, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWhenClause(PgWhenClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		[DelegateRequestAttribute(1, 326, VisitorRequest.Visit)]
		protected virtual void VisitBetweenPredicatePart2(PgBetweenPredicatePart2 node, TContext ctx)
		{
			// The cast picks the SqlBetweenPredicatePart2 overload of the same name. Without it,
			// the identity match on PgBetweenPredicatePart2 would select this method and recurse
			// endlessly.
			VisitBetweenPredicatePart2((SqlBetweenPredicatePart2)(node), ctx);
		}

		[DelegateRequestAttribute(1, 326, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBetweenPredicatePart2(PgBetweenPredicatePart2 node, TContext ctx)
		{
			BeforeChildrenBetweenPredicatePart2((SqlBetweenPredicatePart2)(node), ctx);
		}

		[DelegateRequestAttribute(1, 326, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBetweenPredicatePart2(PgBetweenPredicatePart2 node, TContext ctx)
		{
			AfterChildrenBetweenPredicatePart2((SqlBetweenPredicatePart2)(node), ctx);
		}

		[DelegateRequestAttribute(1, 326, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBetweenPredicatePart2(PgBetweenPredicatePart2 node, TContext ctx)
		{
			EnterNodeBetweenPredicatePart2((SqlBetweenPredicatePart2)(node), ctx);
		}

		[DelegateRequestAttribute(1, 326, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBetweenPredicatePart2(PgBetweenPredicatePart2 node, TContext ctx)
		{
			ExitNodeBetweenPredicatePart2((SqlBetweenPredicatePart2)(node), ctx);
		}

		[DelegateRequestAttribute(1, 327, VisitorRequest.Visit)]
		protected virtual void VisitLikePredicate(PgLikePredicate node, TContext ctx)
		{
			// LikePredicate forwards to the Predicate hooks with no cast, so an override of a
			// Predicate phase applies to LIKE nodes unless the matching LikePredicate method is
			// overridden.
			VisitPredicate(node, ctx);
		}

		[DelegateRequestAttribute(1, 327, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLikePredicate(PgLikePredicate node, TContext ctx)
		{
			BeforeChildrenPredicate(node, ctx);
		}

		[DelegateRequestAttribute(1, 327, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLikePredicate(PgLikePredicate node, TContext ctx)
		{
			AfterChildrenPredicate(node, ctx);
		}

		[DelegateRequestAttribute(1, 327, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLikePredicate(PgLikePredicate node, TContext ctx)
		{
			// EnterNode is forwarded like the other phases, with the node and ctx passed to
			// EnterNodePredicate unchanged.
			EnterNodePredicate(node, ctx);
		}

	}
}
