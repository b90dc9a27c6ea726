using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetSessionDateform node visitation.
		/// </summary>
		[DelegateRequest(1, 369, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSessionDateform(TdSetSessionDateform node, TContext ctx)
		{
			// The session-setting node goes to the statement-level handler, so logic written once
			// in BeforeChildrenStat covers this node too. An override that skips this call stops
			// that logic for this node only.
			BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetSessionDateform node visitation.
		/// </summary>
		[DelegateRequest(1, 369, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSessionDateform(TdSetSessionDateform node, TContext ctx)
		{
			// Pairs with BeforeChildrenSetSessionDateform. If only one of the two is overridden
			// without calling base, the statement handler sees the before step and not the after
			// step, or the other way round.
			AfterChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetSessionDateform node visitation.
		/// </summary>
		[DelegateRequest(1, 369, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSessionDateform(TdSetSessionDateform node, TContext ctx)
		{
			// The enter step goes to EnterNodeStat. Keep it paired with the exit step below so the
			// statement handler gets both ends of the node.
			EnterNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetSessionDateform node visitation.
		/// </summary>
		[DelegateRequest(1, 369, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSessionDateform(TdSetSessionDateform node, TContext ctx)
		{
			// The exit step goes to ExitNodeStat, matching the enter step above.
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetSessionDebugFunction node visitation.
		/// </summary>
		[DelegateRequest(1, 370, VisitorRequest.Visit)]
		protected virtual void VisitSetSessionDebugFunction(TdSetSessionDebugFunction node, TContext ctx)
		{
			// Every visiting step of a session-setting node goes to the handler of the same step
			// on the statement kind, so each step reaches the statement handler for that step.
			VisitStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetSessionDebugFunction node visitation.
		/// </summary>
		[DelegateRequest(1, 370, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSessionDebugFunction(TdSetSessionDebugFunction node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetSessionDebugFunction node visitation.
		/// </summary>
		[DelegateRequest(1, 370, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSessionDebugFunction(TdSetSessionDebugFunction node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetSessionDebugFunction node visitation.
		/// </summary>
		[DelegateRequest(1, 370, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSessionDebugFunction(TdSetSessionDebugFunction node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetSessionDebugFunction node visitation.
		/// </summary>
		[DelegateRequest(1, 370, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSessionDebugFunction(TdSetSessionDebugFunction node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetSessionDotNotation node visitation.
		/// </summary>
		[DelegateRequest(1, 371, VisitorRequest.Visit)]
		protected virtual void VisitSetSessionDotNotation(TdSetSessionDotNotation node, TContext ctx)
		{
			// Same statement-level routing as the other session settings. The number in the
			// attribute ties these five methods to this node kind.
			VisitStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetSessionDotNotation node visitation.
		/// </summary>
		[DelegateRequest(1, 371, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSessionDotNotation(TdSetSessionDotNotation node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetSessionDotNotation node visitation.
		/// </summary>
		[DelegateRequest(1, 371, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSessionDotNotation(TdSetSessionDotNotation node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetSessionDotNotation node visitation.
		/// </summary>
		[DelegateRequest(1, 371, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSessionDotNotation(TdSetSessionDotNotation node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetSessionDotNotation node visitation.
		/// </summary>
		[DelegateRequest(1, 371, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSessionDotNotation(TdSetSessionDotNotation node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetSessionForIsolatedLoading node visitation.
		/// </summary>
		[DelegateRequest(1, 372, VisitorRequest.Visit)]
		protected virtual void VisitSetSessionForIsolatedLoading(TdSetSessionForIsolatedLoading node, TContext ctx)
		{
			// Statement-level routing, as for the other session settings.
			VisitStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetSessionForIsolatedLoading node visitation.
		/// </summary>
		[DelegateRequest(1, 372, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSessionForIsolatedLoading(TdSetSessionForIsolatedLoading node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetSessionForIsolatedLoading node visitation.
		/// </summary>
		[DelegateRequest(1, 372, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSessionForIsolatedLoading(TdSetSessionForIsolatedLoading node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetSessionForIsolatedLoading node visitation.
		/// </summary>
		[DelegateRequest(1, 372, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSessionForIsolatedLoading(TdSetSessionForIsolatedLoading node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetSessionForIsolatedLoading node visitation.
		/// </summary>
		[DelegateRequest(1, 372, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSessionForIsolatedLoading(TdSetSessionForIsolatedLoading node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetSessionFunctionTrace node visitation.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.Visit)]
		protected virtual void VisitSetSessionFunctionTrace(TdSetSessionFunctionTrace node, TContext ctx)
		{
			// Statement-level routing, as for the other session settings.
			VisitStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetSessionFunctionTrace node visitation.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetSessionFunctionTrace(TdSetSessionFunctionTrace node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetSessionFunctionTrace node visitation.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetSessionFunctionTrace(TdSetSessionFunctionTrace node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetSessionFunctionTrace node visitation.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetSessionFunctionTrace(TdSetSessionFunctionTrace node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetSessionFunctionTrace node visitation.
		/// </summary>
		[DelegateRequest(1, 373, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetSessionFunctionTrace(TdSetSessionFunctionTrace node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetTimeZone node visitation.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.Visit)]
		protected virtual void VisitSetTimeZone(TdSetTimeZone node, TContext ctx)
		{
			// The SET TIME ZONE statement itself is handled as a statement. Its value child goes
			// through the SetTimeZoneValue handlers instead.
			VisitStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetTimeZone node visitation.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetTimeZone(TdSetTimeZone node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetTimeZone node visitation.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetTimeZone(TdSetTimeZone node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetTimeZone node visitation.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetTimeZone(TdSetTimeZone node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetTimeZone node visitation.
		/// </summary>
		[DelegateRequest(1, 374, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetTimeZone(TdSetTimeZone node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetTimeZoneExpr node visitation.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.Visit)]
		protected virtual void VisitSetTimeZoneExpr(TdSetTimeZoneExpr node, TContext ctx)
		{
			// TdSetTimeZoneExpr goes to the SetTimeZoneValue handler, not to VisitStat as
			// TdSetTimeZone does. A time-zone value and the SET TIME ZONE statement holding it are
			// therefore handled at different levels.
			VisitSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetTimeZoneExpr node visitation.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetTimeZoneExpr(TdSetTimeZoneExpr node, TContext ctx)
		{
			// The before step of the expression form goes to the matching step on the value kind,
			// never to a different step.
			BeforeChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetTimeZoneExpr node visitation.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetTimeZoneExpr(TdSetTimeZoneExpr node, TContext ctx)
		{
			// The after step goes to the matching after step on the value kind.
			AfterChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetTimeZoneExpr node visitation.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetTimeZoneExpr(TdSetTimeZoneExpr node, TContext ctx)
		{
			// The enter step goes to EnterNodeSetTimeZoneValue, paired with the exit step below.
			EnterNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetTimeZoneExpr node visitation.
		/// </summary>
		[DelegateRequest(1, 375, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetTimeZoneExpr(TdSetTimeZoneExpr node, TContext ctx)
		{
			// The exit step goes to ExitNodeSetTimeZoneValue, matching the enter step above.
			ExitNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetTimeZoneLocal node visitation.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.Visit)]
		protected virtual void VisitSetTimeZoneLocal(TdSetTimeZoneLocal node, TContext ctx)
		{
			// The LOCAL form of the time-zone value shares the SetTimeZoneValue handler with the
			// expression, string and user forms.
			VisitSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetTimeZoneLocal node visitation.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetTimeZoneLocal(TdSetTimeZoneLocal node, TContext ctx)
		{
			BeforeChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetTimeZoneLocal node visitation.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetTimeZoneLocal(TdSetTimeZoneLocal node, TContext ctx)
		{
			AfterChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetTimeZoneLocal node visitation.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetTimeZoneLocal(TdSetTimeZoneLocal node, TContext ctx)
		{
			EnterNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetTimeZoneLocal node visitation.
		/// </summary>
		[DelegateRequest(1, 376, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetTimeZoneLocal(TdSetTimeZoneLocal node, TContext ctx)
		{
			ExitNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetTimeZoneString node visitation.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.Visit)]
		protected virtual void VisitSetTimeZoneString(TdSetTimeZoneString node, TContext ctx)
		{
			// The string form of the time-zone value shares the SetTimeZoneValue handler with the
			// other forms.
			VisitSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetTimeZoneString node visitation.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetTimeZoneString(TdSetTimeZoneString node, TContext ctx)
		{
			BeforeChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetTimeZoneString node visitation.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetTimeZoneString(TdSetTimeZoneString node, TContext ctx)
		{
			AfterChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetTimeZoneString node visitation.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetTimeZoneString(TdSetTimeZoneString node, TContext ctx)
		{
			EnterNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetTimeZoneString node visitation.
		/// </summary>
		[DelegateRequest(1, 377, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetTimeZoneString(TdSetTimeZoneString node, TContext ctx)
		{
			ExitNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSetTimeZoneUser node visitation.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.Visit)]
		protected virtual void VisitSetTimeZoneUser(TdSetTimeZoneUser node, TContext ctx)
		{
			// The user form of the time-zone value shares the SetTimeZoneValue handler with the
			// other forms.
			VisitSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSetTimeZoneUser node visitation.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetTimeZoneUser(TdSetTimeZoneUser node, TContext ctx)
		{
			BeforeChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSetTimeZoneUser node visitation.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetTimeZoneUser(TdSetTimeZoneUser node, TContext ctx)
		{
			AfterChildrenSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSetTimeZoneUser node visitation.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetTimeZoneUser(TdSetTimeZoneUser node, TContext ctx)
		{
			EnterNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSetTimeZoneUser node visitation.
		/// </summary>
		[DelegateRequest(1, 378, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetTimeZoneUser(TdSetTimeZoneUser node, TContext ctx)
		{
			ExitNodeSetTimeZoneValue(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdSSKeyword node visitation.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.Visit)]
		protected virtual void VisitSSKeyword(TdSSKeyword node, TContext ctx)
		{
			// TdSSKeyword goes to the SetSessionAbstract handler rather than straight to the
			// statement handler. It reaches the statement handlers only if that handler passes the
			// node on in turn.
			VisitSetSessionAbstract(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdSSKeyword node visitation.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSSKeyword(TdSSKeyword node, TContext ctx)
		{
			// The before step goes to the SetSessionAbstract handler, as the visit step does.
			BeforeChildrenSetSessionAbstract(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdSSKeyword node visitation.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSSKeyword(TdSSKeyword node, TContext ctx)
		{
			// The after step goes to the SetSessionAbstract handler, paired with the before step.
			AfterChildrenSetSessionAbstract(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdSSKeyword node visitation.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSSKeyword(TdSSKeyword node, TContext ctx)
		{
			// The enter step goes to the SetSessionAbstract handler.
			EnterNodeSetSessionAbstract(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdSSKeyword node visitation.
		/// </summary>
		[DelegateRequest(1, 379, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSSKeyword(TdSSKeyword node, TContext ctx)
		{
			// The exit step goes to the SetSessionAbstract handler, matching the enter step.
			ExitNodeSetSessionAbstract(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdColumnNamesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.Visit)]
		protected virtual void VisitColumnNamesSequence(TdColumnNamesSequence node, TContext ctx)
		{
			// A column-name list is handled as a generic compound node. Code written for every
			// compound also sees these lists unless this method is overridden without a call to
			// base.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdColumnNamesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColumnNamesSequence(TdColumnNamesSequence node, TContext ctx)
		{
			// The before step goes to the compound handler, like the visit step.
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdColumnNamesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnNamesSequence(TdColumnNamesSequence node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdColumnNamesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnNamesSequence(TdColumnNamesSequence node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdColumnNamesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 380, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnNamesSequence(TdColumnNamesSequence node, TContext ctx)
		{
			// The exit step goes to the compound handler, matching the enter step.
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdExpressionSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.Visit)]
		protected virtual void VisitExpressionSequence(TdExpressionSequence node, TContext ctx)
		{
			// An expression list follows the same compound path as a column-name list. Override
			// this method to treat expression lists apart from column lists.
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdExpressionSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExpressionSequence(TdExpressionSequence node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdExpressionSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExpressionSequence(TdExpressionSequence node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdExpressionSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExpressionSequence(TdExpressionSequence node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdExpressionSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 381, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExpressionSequence(TdExpressionSequence node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdInsertColumnsSelect node visitation.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.Visit)]
		protected virtual void VisitInsertColumnsSelect(TdInsertColumnsSelect node, TContext ctx)
		{
			// TdInsertColumnsSelect goes to the InsertIntoValues handler, not to a select handler,
			// so any override of VisitInsertIntoValues also runs for this node. Overriding this
			// method without calling base cuts that shared handling off for this kind only.
			VisitInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdInsertColumnsSelect node visitation.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertColumnsSelect(TdInsertColumnsSelect node, TContext ctx)
		{
			// The before step reaches the InsertIntoValues handler, like the visit step.
			BeforeChildrenInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdInsertColumnsSelect node visitation.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertColumnsSelect(TdInsertColumnsSelect node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdInsertColumnsSelect node visitation.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertColumnsSelect(TdInsertColumnsSelect node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdInsertColumnsSelect node visitation.
		/// </summary>
		[DelegateRequest(1, 382, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertColumnsSelect(TdInsertColumnsSelect node, TContext ctx)
		{
			// The exit step reaches the InsertIntoValues handler, matching the enter step.
			ExitNodeInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdInsertColumnsValuesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.Visit)]
		protected virtual void VisitInsertColumnsValuesSequence(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			// TdInsertColumnsValuesSequence shares the InsertIntoValues handler with
			// TdInsertColumnsSelect. A change made in VisitInsertIntoValues reaches both insert
			// forms at once.
			VisitInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdInsertColumnsValuesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertColumnsValuesSequence(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			BeforeChildrenInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdInsertColumnsValuesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertColumnsValuesSequence(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			AfterChildrenInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnEnterNode for TdInsertColumnsValuesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertColumnsValuesSequence(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			EnterNodeInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnExitNode for TdInsertColumnsValuesSequence node visitation.
		/// </summary>
		[DelegateRequest(1, 383, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertColumnsValuesSequence(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			ExitNodeInsertIntoValues(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnVisit for TdInsertionTargetConnector node visitation.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.Visit)]
		protected virtual void VisitInsertionTargetConnector(TdInsertionTargetConnector node, TContext ctx)
		{
			// An insertion target connector is handled as a plain insertion target. A subclass
			// that only overrides VisitInsertionTarget still sees this node through this call.
			VisitInsertionTarget(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnBeforeChildren for TdInsertionTargetConnector node visitation.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertionTargetConnector(TdInsertionTargetConnector node, TContext ctx)
		{
			// The before step reaches the InsertionTarget handler.
			BeforeChildrenInsertionTarget(node, ctx);
		}

		/// <summary>
		/// Executes callbacks OnAfterChildren for TdInsertionTargetConnector node visitation.
		/// </summary>
		[DelegateRequest(1, 384, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertionTargetConnector(TdInsertionTargetConnector node, TContext ctx)
		{
			// The after step reaches the InsertionTarget handler, paired with the before step.
			AfterChildrenInsertionTarget(node, ctx);
		}
	}

}
