/*
 * Supplies default visitor handlers for script statement, option, expression, keyword and position
 * nodes. Each one passes the node to the handler of a broader node kind inherited from the
 * SQL-level TdDelegateProvider. Every handler is protected virtual, returns nothing and passes its
 * node and caller-supplied TContext through unchanged, so a default handler has exactly the effect
 * of the broader handler it calls. Each carries a DelegateRequest attribute holding the number 2,
 * a second number shared by the handlers of one node type, and a VisitorRequest value naming its
 * phase. A handler always forwards to the broader handler of the same phase. Overriding one method
 * therefore changes behaviour for exactly one node type and phase, and keeps the broader behaviour
 * only if the override calls base or the broader handler itself.
 */
using Puma = Zenletia.Common.Tools.DelegateProviderBase;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.AST;


namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents a  standard Visitor pattern provider
	/// for Script Ast
	/// </summary>
	public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
	{
		/// <summary>
		/// Entering a TdsMLQuit node runs the generic statement entry logic. The call compiles only
		/// because TdsMLQuit converts to the node type EnterNodeStat accepts. An override that
		/// skips the base call leaves the statement-level entry work undone for this node.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 272, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLQuit(Miberia.T12Data.Script.Ast.TdsMLQuit node, TContext ctx)
		{
			// The ctx argument is handed on untouched, so any state a subclass keeps in TContext
			// is visible to the statement handler too.
			this.EnterNodeStat(node, ctx);

		}
		
		/// <summary>
		/// Shares the number 272 with the entry handler above. Forwarding to ExitNodeStat keeps the
		/// exit handling of TdsMLQuit identical to that of any plain statement until a subclass
		/// overrides it.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 272, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLQuit(Miberia.T12Data.Script.Ast.TdsMLQuit node, TContext ctx)
		{
			this.ExitNodeStat(node, ctx);

		}
		
		/// <summary>
		/// TdsMLReleaseMLoad is routed to the StatWithPoint family, not to plain Stat. All five of
		/// its handlers, linked by the number 273, pass the node to the StatWithPoint handler of
		/// the same phase.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 273, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLReleaseMLoad(Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad node, TContext ctx)
		{
			// The node is passed as is, with no cast or check, so VisitStatWithPoint receives the
			// exact TdsMLReleaseMLoad instance and may test its runtime type.
			this.VisitStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Each phase has its own method. Overriding this BeforeChildren handler leaves the Visit,
		/// AfterChildren, EnterNode and ExitNode defaults for TdsMLReleaseMLoad in place.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 273, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLReleaseMLoad(Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad node, TContext ctx)
		{
			this.BeforeChildrenStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Mirrors the BeforeChildren handler above for the AfterChildren phase. Overriding one of
		/// the pair does not change the other, so a subclass that pairs work across the two must
		/// override both.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 273, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLReleaseMLoad(Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad node, TContext ctx)
		{
			this.AfterChildrenStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLReleaseMLoad falls through to EnterNodeStatWithPoint. That broader method
		/// is also the target for TdsMLRouteMessages, TdsMLSystem, TdsMLTable and TdsMLVersion in
		/// this file.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 273, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLReleaseMLoad(Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad node, TContext ctx)
		{
			this.EnterNodeStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Exit handler for TdsMLReleaseMLoad; it completes the set of five handlers that carry the
		/// number 273.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 273, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLReleaseMLoad(Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad node, TContext ctx)
		{
			this.ExitNodeStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// TdsMLRouteMessages takes the same StatWithPoint path as TdsMLReleaseMLoad under its own
		/// number 274. A subclass can therefore treat it differently from the other point
		/// statements by overriding only these five handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 274, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLRouteMessages(Miberia.T12Data.Script.Ast.TdsMLRouteMessages node, TContext ctx)
		{
			// For a TdsMLRouteMessages node in the Visit phase, this method runs and calls
			// VisitStatWithPoint with the same node and ctx. An override of VisitStatWithPoint
			// therefore also runs for this node unless VisitMLRouteMessages is overridden without
			// calling base.
			this.VisitStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 274, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLRouteMessages(Miberia.T12Data.Script.Ast.TdsMLRouteMessages node, TContext ctx)
		{
			this.BeforeChildrenStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 274, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLRouteMessages(Miberia.T12Data.Script.Ast.TdsMLRouteMessages node, TContext ctx)
		{
			this.AfterChildrenStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLRouteMessages; it reaches the same EnterNodeStatWithPoint handler as the
		/// other point statements.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 274, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLRouteMessages(Miberia.T12Data.Script.Ast.TdsMLRouteMessages node, TContext ctx)
		{
			this.EnterNodeStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 274, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLRouteMessages(Miberia.T12Data.Script.Ast.TdsMLRouteMessages node, TContext ctx)
		{
			this.ExitNodeStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// TdsMLSessions is handled as an MLBeginOption node, not as a statement. The MLBeginOption
		/// handlers are the shared target of the TdsMLSessions, TdsMLSleep, TdsMLTableWait,
		/// TdsMLTenacity and TdsMLWorkTables handlers in this file. Overriding one of them affects
		/// all five node types unless their own handlers are overridden.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 275, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLSessions(Miberia.T12Data.Script.Ast.TdsMLSessions node, TContext ctx)
		{
			// Forwards the Visit phase to VisitMLBeginOption, which compiles only because
			// TdsMLSessions converts to that method's node type.
			this.VisitMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// Before-children work for TdsMLSessions is left entirely to the MLBeginOption default.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 275, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLSessions(Miberia.T12Data.Script.Ast.TdsMLSessions node, TContext ctx)
		{
			this.BeforeChildrenMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 275, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLSessions(Miberia.T12Data.Script.Ast.TdsMLSessions node, TContext ctx)
		{
			this.AfterChildrenMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLSessions; number 275 ties this to the other four TdsMLSessions handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 275, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLSessions(Miberia.T12Data.Script.Ast.TdsMLSessions node, TContext ctx)
		{
			this.EnterNodeMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 275, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLSessions(Miberia.T12Data.Script.Ast.TdsMLSessions node, TContext ctx)
		{
			this.ExitNodeMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// TdsMLSessionsMin is forwarded to the Compound handlers rather than to MLBeginOption.
		/// Logic placed in an MLBeginOption override therefore never runs for it through these
		/// defaults, even though TdsMLSessions does receive that logic.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 276, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLSessionsMin(Miberia.T12Data.Script.Ast.TdsMLSessionsMin node, TContext ctx)
		{
			// Visit for TdsMLSessionsMin goes to VisitCompound. That method is also reached from
			// TdsMLText, TdsMLToFile, TdsMLToFileEchoOptions and TdsMLVariableConcatenation.
			this.VisitCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 276, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLSessionsMin(Miberia.T12Data.Script.Ast.TdsMLSessionsMin node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 276, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLSessionsMin(Miberia.T12Data.Script.Ast.TdsMLSessionsMin node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLSessionsMin goes to EnterNodeCompound under number 276.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 276, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLSessionsMin(Miberia.T12Data.Script.Ast.TdsMLSessionsMin node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 276, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLSessionsMin(Miberia.T12Data.Script.Ast.TdsMLSessionsMin node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);

		}
		
		/// <summary>
		/// TdsMLSetVariableConcatenation is treated as an expression, so every phase forwards to
		/// the Expr handlers. TdsMLVariableConcatenation further down goes to Compound instead, so
		/// the two concatenation nodes take different default paths and an Expr override reaches
		/// only this one.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 277, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLSetVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLSetVariableConcatenation node, TContext ctx)
		{
			// Visit for this node goes to VisitExpr, which is the only Expr target among the node
			// types in this file.
			this.VisitExpr(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 277, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLSetVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLSetVariableConcatenation node, TContext ctx)
		{
			this.BeforeChildrenExpr(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 277, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLSetVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLSetVariableConcatenation node, TContext ctx)
		{
			this.AfterChildrenExpr(node, ctx);

		}
		
		/// <summary>
		/// Entry into TdsMLSetVariableConcatenation runs the generic expression entry logic; number
		/// 277 links it to the other four handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 277, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLSetVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLSetVariableConcatenation node, TContext ctx)
		{
			this.EnterNodeExpr(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 277, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLSetVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLSetVariableConcatenation node, TContext ctx)
		{
			this.ExitNodeExpr(node, ctx);

		}
		
		/// <summary>
		/// TdsMLSleep uses the MLBeginOption path like TdsMLSessions, under number 278. In the
		/// EnterNode phase, EnterNodeMLSleep calls EnterNodeMLBeginOption with the same node and
		/// ctx. An override of only EnterNodeMLBeginOption therefore also runs for sleep nodes.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 278, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLSleep(Miberia.T12Data.Script.Ast.TdsMLSleep node, TContext ctx)
		{
			this.VisitMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 278, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLSleep(Miberia.T12Data.Script.Ast.TdsMLSleep node, TContext ctx)
		{
			this.BeforeChildrenMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// After-children handling for TdsMLSleep is left to AfterChildrenMLBeginOption.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 278, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLSleep(Miberia.T12Data.Script.Ast.TdsMLSleep node, TContext ctx)
		{
			this.AfterChildrenMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 278, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLSleep(Miberia.T12Data.Script.Ast.TdsMLSleep node, TContext ctx)
		{
			this.EnterNodeMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 278, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLSleep(Miberia.T12Data.Script.Ast.TdsMLSleep node, TContext ctx)
		{
			this.ExitNodeMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// TdsMLSystem is another point statement; its five handlers, numbered 279, forward to the
		/// StatWithPoint family.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 279, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLSystem(Miberia.T12Data.Script.Ast.TdsMLSystem node, TContext ctx)
		{
			this.VisitStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 279, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLSystem(Miberia.T12Data.Script.Ast.TdsMLSystem node, TContext ctx)
		{
			this.BeforeChildrenStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Leaves after-children work for TdsMLSystem to AfterChildrenStatWithPoint.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 279, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLSystem(Miberia.T12Data.Script.Ast.TdsMLSystem node, TContext ctx)
		{
			this.AfterChildrenStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 279, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLSystem(Miberia.T12Data.Script.Ast.TdsMLSystem node, TContext ctx)
		{
			this.EnterNodeStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 279, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLSystem(Miberia.T12Data.Script.Ast.TdsMLSystem node, TContext ctx)
		{
			this.ExitNodeStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// TdsMLTable also forwards to the StatWithPoint handlers, under number 280. Table and
		/// table-wait nodes take different paths, because TdsMLTableWait goes to MLBeginOption
		/// below.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 280, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLTable(Miberia.T12Data.Script.Ast.TdsMLTable node, TContext ctx)
		{
			this.VisitStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 280, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLTable(Miberia.T12Data.Script.Ast.TdsMLTable node, TContext ctx)
		{
			this.BeforeChildrenStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 280, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLTable(Miberia.T12Data.Script.Ast.TdsMLTable node, TContext ctx)
		{
			this.AfterChildrenStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLTable reaches the shared point-statement entry handler.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 280, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLTable(Miberia.T12Data.Script.Ast.TdsMLTable node, TContext ctx)
		{
			this.EnterNodeStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 280, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLTable(Miberia.T12Data.Script.Ast.TdsMLTable node, TContext ctx)
		{
			this.ExitNodeStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// TdsMLTableWait, numbered 281, uses the MLBeginOption path. It does not pass through the
		/// StatWithPoint handlers, even though TdsMLTable does.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 281, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLTableWait(Miberia.T12Data.Script.Ast.TdsMLTableWait node, TContext ctx)
		{
			this.VisitMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 281, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLTableWait(Miberia.T12Data.Script.Ast.TdsMLTableWait node, TContext ctx)
		{
			this.BeforeChildrenMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 281, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLTableWait(Miberia.T12Data.Script.Ast.TdsMLTableWait node, TContext ctx)
		{
			this.AfterChildrenMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLTableWait goes to EnterNodeMLBeginOption, the same target as the other
		/// option nodes.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 281, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLTableWait(Miberia.T12Data.Script.Ast.TdsMLTableWait node, TContext ctx)
		{
			this.EnterNodeMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 281, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLTableWait(Miberia.T12Data.Script.Ast.TdsMLTableWait node, TContext ctx)
		{
			this.ExitNodeMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// TdsMLTenacity, numbered 282, is one more node sharing the MLBeginOption handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 282, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLTenacity(Miberia.T12Data.Script.Ast.TdsMLTenacity node, TContext ctx)
		{
			this.VisitMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 282, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLTenacity(Miberia.T12Data.Script.Ast.TdsMLTenacity node, TContext ctx)
		{
			this.BeforeChildrenMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// After-children work for TdsMLTenacity is whatever AfterChildrenMLBeginOption does.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 282, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLTenacity(Miberia.T12Data.Script.Ast.TdsMLTenacity node, TContext ctx)
		{
			this.AfterChildrenMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 282, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLTenacity(Miberia.T12Data.Script.Ast.TdsMLTenacity node, TContext ctx)
		{
			this.EnterNodeMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 282, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLTenacity(Miberia.T12Data.Script.Ast.TdsMLTenacity node, TContext ctx)
		{
			this.ExitNodeMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// TdsMLText, numbered 283, forwards every phase to the Compound handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 283, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLText(Miberia.T12Data.Script.Ast.TdsMLText node, TContext ctx)
		{
			this.VisitCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 283, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLText(Miberia.T12Data.Script.Ast.TdsMLText node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);

		}
		
		/// <summary>
		/// After-children handling for TdsMLText is the Compound default.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 283, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLText(Miberia.T12Data.Script.Ast.TdsMLText node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 283, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLText(Miberia.T12Data.Script.Ast.TdsMLText node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 283, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLText(Miberia.T12Data.Script.Ast.TdsMLText node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);

		}
		
		/// <summary>
		/// TdsMLToFile, numbered 284, forwards to the Compound handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 284, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLToFile(Miberia.T12Data.Script.Ast.TdsMLToFile node, TContext ctx)
		{
			this.VisitCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 284, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLToFile(Miberia.T12Data.Script.Ast.TdsMLToFile node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 284, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLToFile(Miberia.T12Data.Script.Ast.TdsMLToFile node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 284, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLToFile(Miberia.T12Data.Script.Ast.TdsMLToFile node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 284, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLToFile(Miberia.T12Data.Script.Ast.TdsMLToFile node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);

		}
		
		/// <summary>
		/// TdsMLToFileEchoOptions, numbered 285, is handled as a Compound node like TdsMLToFile.
		/// Overriding the TdsMLToFile handlers therefore does not change how its echo options are
		/// visited.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 285, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLToFileEchoOptions(Miberia.T12Data.Script.Ast.TdsMLToFileEchoOptions node, TContext ctx)
		{
			this.VisitCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 285, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLToFileEchoOptions(Miberia.T12Data.Script.Ast.TdsMLToFileEchoOptions node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 285, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLToFileEchoOptions(Miberia.T12Data.Script.Ast.TdsMLToFileEchoOptions node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLToFileEchoOptions goes straight to EnterNodeCompound.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 285, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLToFileEchoOptions(Miberia.T12Data.Script.Ast.TdsMLToFileEchoOptions node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 285, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLToFileEchoOptions(Miberia.T12Data.Script.Ast.TdsMLToFileEchoOptions node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);

		}
		
		/// <summary>
		/// TdsMLVariableConcatenation, numbered 286, goes to Compound, unlike
		/// TdsMLSetVariableConcatenation, which goes to Expr.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 286, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLVariableConcatenation node, TContext ctx)
		{
			this.VisitCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 286, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLVariableConcatenation node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 286, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLVariableConcatenation node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLVariableConcatenation uses the Compound entry default.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 286, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLVariableConcatenation node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 286, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLVariableConcatenation(Miberia.T12Data.Script.Ast.TdsMLVariableConcatenation node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);

		}
		
		/// <summary>
		/// TdsMLVariableKeyword carries 495 rather than continuing the run of consecutive numbers,
		/// and it forwards to the Keyword handlers. It is therefore the only node type in this file
		/// whose defaults reach keyword-level logic.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 495, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLVariableKeyword(Miberia.T12Data.Script.Ast.TdsMLVariableKeyword node, TContext ctx)
		{
			// Visit for TdsMLVariableKeyword reaches VisitKeyword with the node and ctx unchanged.
			this.VisitKeyword(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 495, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLVariableKeyword(Miberia.T12Data.Script.Ast.TdsMLVariableKeyword node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 495, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLVariableKeyword(Miberia.T12Data.Script.Ast.TdsMLVariableKeyword node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLVariableKeyword runs the keyword entry logic; the five handlers share 495
		/// as their second number.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 495, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLVariableKeyword(Miberia.T12Data.Script.Ast.TdsMLVariableKeyword node, TContext ctx)
		{
			this.EnterNodeKeyword(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 495, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLVariableKeyword(Miberia.T12Data.Script.Ast.TdsMLVariableKeyword node, TContext ctx)
		{
			this.ExitNodeKeyword(node, ctx);

		}
		
		/// <summary>
		/// TdsMLVersion, numbered 287, returns to the StatWithPoint path, so an override of those
		/// handlers affects it along with the other point statements.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 287, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLVersion(Miberia.T12Data.Script.Ast.TdsMLVersion node, TContext ctx)
		{
			this.VisitStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 287, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLVersion(Miberia.T12Data.Script.Ast.TdsMLVersion node, TContext ctx)
		{
			this.BeforeChildrenStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 287, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLVersion(Miberia.T12Data.Script.Ast.TdsMLVersion node, TContext ctx)
		{
			this.AfterChildrenStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLVersion falls through to EnterNodeStatWithPoint.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 287, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLVersion(Miberia.T12Data.Script.Ast.TdsMLVersion node, TContext ctx)
		{
			this.EnterNodeStatWithPoint(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 287, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLVersion(Miberia.T12Data.Script.Ast.TdsMLVersion node, TContext ctx)
		{
			this.ExitNodeStatWithPoint(node, ctx);

		}
		
		/// <summary>
		/// TdsMLWorkTables, numbered 288, is the last node type in this file that shares the
		/// MLBeginOption handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 288, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMLWorkTables(Miberia.T12Data.Script.Ast.TdsMLWorkTables node, TContext ctx)
		{
			this.VisitMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 288, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMLWorkTables(Miberia.T12Data.Script.Ast.TdsMLWorkTables node, TContext ctx)
		{
			this.BeforeChildrenMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 288, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMLWorkTables(Miberia.T12Data.Script.Ast.TdsMLWorkTables node, TContext ctx)
		{
			this.AfterChildrenMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsMLWorkTables reaches EnterNodeMLBeginOption, the same as the other option
		/// nodes.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 288, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMLWorkTables(Miberia.T12Data.Script.Ast.TdsMLWorkTables node, TContext ctx)
		{
			this.EnterNodeMLBeginOption(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 288, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMLWorkTables(Miberia.T12Data.Script.Ast.TdsMLWorkTables node, TContext ctx)
		{
			this.ExitNodeMLBeginOption(node, ctx);

		}
		
		/// <summary>
		/// TdsPosition, numbered 289, forwards each phase to the StartPosition handlers. An
		/// override of a StartPosition handler therefore applies to position nodes unless these
		/// methods are overridden too.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 289, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitPosition(Miberia.T12Data.Script.Ast.TdsPosition node, TContext ctx)
		{
			this.VisitStartPosition(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 289, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPosition(Miberia.T12Data.Script.Ast.TdsPosition node, TContext ctx)
		{
			this.BeforeChildrenStartPosition(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 289, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPosition(Miberia.T12Data.Script.Ast.TdsPosition node, TContext ctx)
		{
			this.AfterChildrenStartPosition(node, ctx);

		}
		
		/// <summary>
		/// Entry for TdsPosition uses the StartPosition entry logic unchanged.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 289, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodePosition(Miberia.T12Data.Script.Ast.TdsPosition node, TContext ctx)
		{
			this.EnterNodeStartPosition(node, ctx);

		}
		
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 289, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodePosition(Miberia.T12Data.Script.Ast.TdsPosition node, TContext ctx)
		{
			this.ExitNodeStartPosition(node, ctx);

		}
		
		/// <summary>
		/// TdsStar, numbered 290, shares the StartPosition target with TdsPosition. Overriding a
		/// StartPosition handler changes both node types unless their own handlers are overridden
		/// separately.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 290, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitStar(Miberia.T12Data.Script.Ast.TdsStar node, TContext ctx)
		{
			// Visit for TdsStar calls VisitStartPosition with the same node, which compiles only
			// because TdsStar converts to that method's node type.
			this.VisitStartPosition(node, ctx);

		}
		
		/// <summary>
		/// Before-children work for TdsStar is left to BeforeChildrenStartPosition.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 290, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStar(Miberia.T12Data.Script.Ast.TdsStar node, TContext ctx)
		{
			// The node and ctx are passed on as received, so the StartPosition handler cannot tell
			// from its arguments alone whether the call came from this method or from a direct
			// visit.
			this.BeforeChildrenStartPosition(node, ctx);

		}
	}
}
