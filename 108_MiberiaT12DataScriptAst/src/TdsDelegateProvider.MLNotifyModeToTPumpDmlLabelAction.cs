/*
 * Sends visitor callbacks for several script node types on to the handlers of a broader node kind:
 * compound, statement-with-point, expression or statement. Every method is tagged with a
 * DelegateRequest attribute. The attribute holds the number 2, a number per node type (520 to
 * 525), and one of five phases: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. The
 * methods keep no state. Each one passes its node and context unchanged to the general handler of
 * the same phase, so the phase in the attribute always matches the phase it forwards to.
 * Overriding one of these methods changes that single node type and phase, and the general
 * behaviour is lost unless the override calls base.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public abstract partial class TdsDelegateProvider<TContext>: TdDelegateProvider<TContext>
	{
		/// <summary>
		/// Number 520 is tagged here only for the ExitNode phase, and that phase is treated like
		/// any compound node.
		/// </summary>
		[DelegateRequest(2, 520, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLNotifyMode(TdsMLNotifyMode node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// The five methods numbered 521 cover all five phases for start-position nodes, and each
		/// defers to the matching compound handler.
		/// </summary>
		[DelegateRequest(2, 521, VisitorRequest.Visit)]
		protected virtual void VisitStartPosition(TdsStartPosition node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 521, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStartPosition(TdsStartPosition node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 521, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStartPosition(TdsStartPosition node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 521, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStartPosition(TdsStartPosition node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 521, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStartPosition(TdsStartPosition node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Layout nodes go to the StatWithPoint handlers, not the compound ones. To change layout
		/// alone, override these methods, because editing the StatWithPoint handlers also affects
		/// every other node routed to them.
		/// </summary>
		[DelegateRequest(2, 522, VisitorRequest.Visit)]
		protected virtual void VisitLayout(TdsLayout node, TContext ctx)
		{
			this.VisitStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 522, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLayout(TdsLayout node, TContext ctx)
		{
			this.BeforeChildrenStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 522, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLayout(TdsLayout node, TContext ctx)
		{
			this.AfterChildrenStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 522, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLayout(TdsLayout node, TContext ctx)
		{
			this.EnterNodeStatWithPoint(node, ctx);
		}
		[DelegateRequest(2, 522, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLayout(TdsLayout node, TContext ctx)
		{
			this.ExitNodeStatWithPoint(node, ctx);
		}

		/// <summary>
		/// All five phases for number 523 defer to the compound handlers, as with number 521.
		/// </summary>
		[DelegateRequest(2, 523, VisitorRequest.Visit)]
		protected virtual void VisitTptOperatorTypeOption(TdsTptOperatorTypeOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		[DelegateRequest(2, 523, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptOperatorTypeOption(TdsTptOperatorTypeOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 523, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptOperatorTypeOption(TdsTptOperatorTypeOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(2, 523, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptOperatorTypeOption(TdsTptOperatorTypeOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(2, 523, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptOperatorTypeOption(TdsTptOperatorTypeOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Value-expression nodes follow the expression handlers, so any expression-wide handling
		/// also runs for them.
		/// </summary>
		[DelegateRequest(2, 524, VisitorRequest.Visit)]
		protected virtual void VisitTptValueExpression(TdsTptValueExpression node, TContext ctx)
		{
			this.VisitExpr(node, ctx);
		}
		[DelegateRequest(2, 524, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTptValueExpression(TdsTptValueExpression node, TContext ctx)
		{
			this.BeforeChildrenExpr(node, ctx);
		}
		[DelegateRequest(2, 524, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTptValueExpression(TdsTptValueExpression node, TContext ctx)
		{
			this.AfterChildrenExpr(node, ctx);
		}
		[DelegateRequest(2, 524, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTptValueExpression(TdsTptValueExpression node, TContext ctx)
		{
			this.EnterNodeExpr(node, ctx);
		}
		[DelegateRequest(2, 524, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTptValueExpression(TdsTptValueExpression node, TContext ctx)
		{
			this.ExitNodeExpr(node, ctx);
		}

		/// <summary>
		/// Label-action nodes use the plain statement handlers, not the StatWithPoint handlers used
		/// for layout, so changes to one path don't reach the other.
		/// </summary>
		[DelegateRequest(2, 525, VisitorRequest.Visit)]
		protected virtual void VisitTPumpDmlLabelAction(TdsTPumpDmlLabelAction node, TContext ctx)
		{
			this.VisitStat(node, ctx);
		}
		[DelegateRequest(2, 525, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPumpDmlLabelAction(TdsTPumpDmlLabelAction node, TContext ctx)
		{
			this.BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(2, 525, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPumpDmlLabelAction(TdsTPumpDmlLabelAction node, TContext ctx)
		{
			this.AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(2, 525, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPumpDmlLabelAction(TdsTPumpDmlLabelAction node, TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}
		[DelegateRequest(2, 525, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPumpDmlLabelAction(TdsTPumpDmlLabelAction node, TContext ctx)
		{
			this.ExitNodeStat(node, ctx);
		}
	}
}
