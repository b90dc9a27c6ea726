/*
 * Maps each visitor phase for nineteen node types onto a shared hook for that node's category, so
 * a subclass can handle one node type or a whole category. Every node type gets five virtual
 * hooks, one for each VisitorRequest value: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each hook carries a DelegateRequest attribute with two numbers and that phase. A hook
 * only passes the same node and TContext on to the same-phase hook of its category: Keyword, Stat,
 * StatWithPoint, Compound, Unit or FLNotifyMode. No fields are declared here, so the context
 * object is the only thing the layers share.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
	{
		/// <summary>
		/// TdsFLMsgKeyword hooks all carry (2, 486) and go to the Keyword hooks. If a subclass
		/// overrides VisitKeyword, that override also runs when a TdsFLMsgKeyword is visited,
		/// unless VisitFLMsgKeyword is itself overridden. An override that does not call base or
		/// VisitKeyword cuts the category handler out for this type.
		/// </summary>
		[DelegateRequest(2, 486, VisitorRequest.Visit)]
		protected virtual void VisitFLMsgKeyword(TdsFLMsgKeyword node, TContext ctx) { VisitKeyword(node, ctx); }

		/// <summary>
		/// Each hook calls the category hook of the same phase. No hook in this class turns one
		/// phase into another, so BeforeChildren here always reaches BeforeChildrenKeyword.
		/// </summary>
		[DelegateRequest(2, 486, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLMsgKeyword(TdsFLMsgKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); }

		[DelegateRequest(2, 486, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLMsgKeyword(TdsFLMsgKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); }

		[DelegateRequest(2, 486, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLMsgKeyword(TdsFLMsgKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); }

		[DelegateRequest(2, 486, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLMsgKeyword(TdsFLMsgKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); }

		/// <summary>
		/// TdsFLNotify uses (2, 207) and forwards to the Stat hooks. For example, an ExitNode
		/// request for a TdsFLNotify runs ExitNodeFLNotify, which calls ExitNodeStat(node, ctx)
		/// with the same arguments. Both layers therefore see one context object, and anything the
		/// Stat hook writes to ctx is visible to later hooks.
		/// </summary>
		[DelegateRequest(2, 207, VisitorRequest.Visit)]
		protected virtual void VisitFLNotify(TdsFLNotify node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 207, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLNotify(TdsFLNotify node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 207, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLNotify(TdsFLNotify node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 207, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLNotify(TdsFLNotify node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 207, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLNotify(TdsFLNotify node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLNotifyHighOrMedium uses (2, 208) and forwards to the FLNotifyMode hooks, not to
		/// Stat. TdsFLNotifyLow does the same, so overriding an FLNotifyMode hook changes both
		/// types at once. To treat them differently, override the type-specific hooks here.
		/// </summary>
		[DelegateRequest(2, 208, VisitorRequest.Visit)]
		protected virtual void VisitFLNotifyHighOrMedium(TdsFLNotifyHighOrMedium node, TContext ctx) { VisitFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 208, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLNotifyHighOrMedium(TdsFLNotifyHighOrMedium node, TContext ctx) { BeforeChildrenFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 208, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLNotifyHighOrMedium(TdsFLNotifyHighOrMedium node, TContext ctx) { AfterChildrenFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 208, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLNotifyHighOrMedium(TdsFLNotifyHighOrMedium node, TContext ctx) { EnterNodeFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 208, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLNotifyHighOrMedium(TdsFLNotifyHighOrMedium node, TContext ctx) { ExitNodeFLNotifyMode(node, ctx); }

		/// <summary>
		/// TdsFLNotifyLow routes exactly like the HighOrMedium hooks above. Only the node type and
		/// the second attribute number, 209, differ.
		/// </summary>
		[DelegateRequest(2, 209, VisitorRequest.Visit)]
		protected virtual void VisitFLNotifyLow(TdsFLNotifyLow node, TContext ctx) { VisitFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 209, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLNotifyLow(TdsFLNotifyLow node, TContext ctx) { BeforeChildrenFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 209, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLNotifyLow(TdsFLNotifyLow node, TContext ctx) { AfterChildrenFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 209, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLNotifyLow(TdsFLNotifyLow node, TContext ctx) { EnterNodeFLNotifyMode(node, ctx); }

		[DelegateRequest(2, 209, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLNotifyLow(TdsFLNotifyLow node, TContext ctx) { ExitNodeFLNotifyMode(node, ctx); }

		/// <summary>
		/// TdsFloadUnit uses (2, 210) and is the only type in this class sent to the Unit hooks. A
		/// Unit override therefore reaches no other node defined here.
		/// </summary>
		[DelegateRequest(2, 210, VisitorRequest.Visit)]
		protected virtual void VisitFloadUnit(TdsFloadUnit node, TContext ctx) { VisitUnit(node, ctx); }

		[DelegateRequest(2, 210, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFloadUnit(TdsFloadUnit node, TContext ctx) { BeforeChildrenUnit(node, ctx); }

		[DelegateRequest(2, 210, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFloadUnit(TdsFloadUnit node, TContext ctx) { AfterChildrenUnit(node, ctx); }

		[DelegateRequest(2, 210, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFloadUnit(TdsFloadUnit node, TContext ctx) { EnterNodeUnit(node, ctx); }

		[DelegateRequest(2, 210, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFloadUnit(TdsFloadUnit node, TContext ctx) { ExitNodeUnit(node, ctx); }

		/// <summary>
		/// TdsFLOs uses (2, 211) and forwards to the Stat hooks. Each hook calls its category hook
		/// directly rather than a base implementation, so an override that omits that call leaves
		/// the Stat handler unrun for TdsFLOs only.
		/// </summary>
		[DelegateRequest(2, 211, VisitorRequest.Visit)]
		protected virtual void VisitFLOs(TdsFLOs node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 211, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLOs(TdsFLOs node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 211, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLOs(TdsFLOs node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 211, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLOs(TdsFLOs node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 211, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLOs(TdsFLOs node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLQueue uses (2, 212) and goes to the Compound hooks. Four types here share those
		/// hooks: FLQueue, FLRecordThruEndNumber, FLSessionsMin and FLText. Changing a Compound
		/// hook affects all four.
		/// </summary>
		[DelegateRequest(2, 212, VisitorRequest.Visit)]
		protected virtual void VisitFLQueue(TdsFLQueue node, TContext ctx) { VisitCompound(node, ctx); }

		/// <summary>
		/// The BeforeChildren and AfterChildren hooks bracket the children of a TdsFLQueue. Both
		/// delegate unchanged, so any per-type work around the children belongs in an override of
		/// these two.
		/// </summary>
		[DelegateRequest(2, 212, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLQueue(TdsFLQueue node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

		[DelegateRequest(2, 212, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLQueue(TdsFLQueue node, TContext ctx) { AfterChildrenCompound(node, ctx); }

		[DelegateRequest(2, 212, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLQueue(TdsFLQueue node, TContext ctx) { EnterNodeCompound(node, ctx); }

		[DelegateRequest(2, 212, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLQueue(TdsFLQueue node, TContext ctx) { ExitNodeCompound(node, ctx); }

		/// <summary>
		/// TdsFLRecordStatement uses (2, 213) and forwards to the Stat hooks, like the other eight
		/// Stat-routed types in this class.
		/// </summary>
		[DelegateRequest(2, 213, VisitorRequest.Visit)]
		protected virtual void VisitFLRecordStatement(TdsFLRecordStatement node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 213, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLRecordStatement(TdsFLRecordStatement node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 213, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLRecordStatement(TdsFLRecordStatement node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 213, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLRecordStatement(TdsFLRecordStatement node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 213, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLRecordStatement(TdsFLRecordStatement node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLRecordThruEndNumber uses (2, 214) and forwards to the Compound hooks. It does not
		/// go to Stat, even though the neighbouring FLRecordStatement does.
		/// </summary>
		[DelegateRequest(2, 214, VisitorRequest.Visit)]
		protected virtual void VisitFLRecordThruEndNumber(TdsFLRecordThruEndNumber node, TContext ctx) { VisitCompound(node, ctx); }

		[DelegateRequest(2, 214, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLRecordThruEndNumber(TdsFLRecordThruEndNumber node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

		[DelegateRequest(2, 214, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLRecordThruEndNumber(TdsFLRecordThruEndNumber node, TContext ctx) { AfterChildrenCompound(node, ctx); }

		[DelegateRequest(2, 214, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLRecordThruEndNumber(TdsFLRecordThruEndNumber node, TContext ctx) { EnterNodeCompound(node, ctx); }

		[DelegateRequest(2, 214, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLRecordThruEndNumber(TdsFLRecordThruEndNumber node, TContext ctx) { ExitNodeCompound(node, ctx); }

		/// <summary>
		/// TdsFLRun uses (2, 215) and is the only type here that forwards to the StatWithPoint
		/// hooks instead of the Stat hooks. A handler written only against the Stat hooks is not
		/// reached through this route for TdsFLRun.
		/// </summary>
		[DelegateRequest(2, 215, VisitorRequest.Visit)]
		protected virtual void VisitFLRun(TdsFLRun node, TContext ctx) { VisitStatWithPoint(node, ctx); }

		[DelegateRequest(2, 215, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLRun(TdsFLRun node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }

		[DelegateRequest(2, 215, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLRun(TdsFLRun node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }

		[DelegateRequest(2, 215, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLRun(TdsFLRun node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }

		[DelegateRequest(2, 215, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLRun(TdsFLRun node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }

		/// <summary>
		/// TdsFLSessions uses (2, 216) and forwards to the Stat hooks. Its sibling
		/// TdsFLSessionsMin, below, goes to Compound instead.
		/// </summary>
		[DelegateRequest(2, 216, VisitorRequest.Visit)]
		protected virtual void VisitFLSessions(TdsFLSessions node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 216, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLSessions(TdsFLSessions node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 216, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLSessions(TdsFLSessions node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 216, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLSessions(TdsFLSessions node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 216, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLSessions(TdsFLSessions node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLSessionsMin uses (2, 217) and forwards to the Compound hooks. Overriding only the
		/// FLSessions hooks above leaves this type's behaviour unchanged.
		/// </summary>
		[DelegateRequest(2, 217, VisitorRequest.Visit)]
		protected virtual void VisitFLSessionsMin(TdsFLSessionsMin node, TContext ctx) { VisitCompound(node, ctx); }

		[DelegateRequest(2, 217, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLSessionsMin(TdsFLSessionsMin node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

		[DelegateRequest(2, 217, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLSessionsMin(TdsFLSessionsMin node, TContext ctx) { AfterChildrenCompound(node, ctx); }

		[DelegateRequest(2, 217, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLSessionsMin(TdsFLSessionsMin node, TContext ctx) { EnterNodeCompound(node, ctx); }

		[DelegateRequest(2, 217, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLSessionsMin(TdsFLSessionsMin node, TContext ctx) { ExitNodeCompound(node, ctx); }

		/// <summary>
		/// TdsFLSetSessionCharset uses (2, 218) and forwards every phase to the Stat hooks with the
		/// node and context unchanged.
		/// </summary>
		[DelegateRequest(2, 218, VisitorRequest.Visit)]
		protected virtual void VisitFLSetSessionCharset(TdsFLSetSessionCharset node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 218, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLSetSessionCharset(TdsFLSetSessionCharset node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 218, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLSetSessionCharset(TdsFLSetSessionCharset node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 218, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLSetSessionCharset(TdsFLSetSessionCharset node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 218, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLSetSessionCharset(TdsFLSetSessionCharset node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLShowStatement uses (2, 219) and forwards to the Stat hooks.
		/// </summary>
		[DelegateRequest(2, 219, VisitorRequest.Visit)]
		protected virtual void VisitFLShowStatement(TdsFLShowStatement node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 219, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLShowStatement(TdsFLShowStatement node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 219, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLShowStatement(TdsFLShowStatement node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 219, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLShowStatement(TdsFLShowStatement node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 219, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLShowStatement(TdsFLShowStatement node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLShowVersionKeywords uses (2, 487) and forwards to the Keyword hooks, as
		/// TdsFLMsgKeyword does. These two keyword types use 486 and 487, while the other types in
		/// this class use 207 through 223.
		/// </summary>
		[DelegateRequest(2, 487, VisitorRequest.Visit)]
		protected virtual void VisitFLShowVersionKeywords(TdsFLShowVersionKeywords node, TContext ctx) { VisitKeyword(node, ctx); }

		[DelegateRequest(2, 487, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLShowVersionKeywords(TdsFLShowVersionKeywords node, TContext ctx) { BeforeChildrenKeyword(node, ctx); }

		[DelegateRequest(2, 487, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLShowVersionKeywords(TdsFLShowVersionKeywords node, TContext ctx) { AfterChildrenKeyword(node, ctx); }

		[DelegateRequest(2, 487, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLShowVersionKeywords(TdsFLShowVersionKeywords node, TContext ctx) { EnterNodeKeyword(node, ctx); }

		[DelegateRequest(2, 487, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLShowVersionKeywords(TdsFLShowVersionKeywords node, TContext ctx) { ExitNodeKeyword(node, ctx); }

		/// <summary>
		/// TdsFLShowVersionStatement uses (2, 220) and forwards to the Stat hooks. The keyword type
		/// above routes to Keyword instead, so the two need separate overrides.
		/// </summary>
		[DelegateRequest(2, 220, VisitorRequest.Visit)]
		protected virtual void VisitFLShowVersionStatement(TdsFLShowVersionStatement node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 220, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLShowVersionStatement(TdsFLShowVersionStatement node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 220, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLShowVersionStatement(TdsFLShowVersionStatement node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 220, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLShowVersionStatement(TdsFLShowVersionStatement node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 220, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLShowVersionStatement(TdsFLShowVersionStatement node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLSleep uses (2, 221) and forwards to the Stat hooks.
		/// </summary>
		[DelegateRequest(2, 221, VisitorRequest.Visit)]
		protected virtual void VisitFLSleep(TdsFLSleep node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 221, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLSleep(TdsFLSleep node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 221, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLSleep(TdsFLSleep node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 221, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLSleep(TdsFLSleep node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 221, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLSleep(TdsFLSleep node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLTenacity uses (2, 222) and forwards to the Stat hooks. Every phase delegates with
		/// no work of its own, so it behaves exactly like any other Stat node until it is
		/// overridden.
		/// </summary>
		[DelegateRequest(2, 222, VisitorRequest.Visit)]
		protected virtual void VisitFLTenacity(TdsFLTenacity node, TContext ctx) { VisitStat(node, ctx); }

		[DelegateRequest(2, 222, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLTenacity(TdsFLTenacity node, TContext ctx) { BeforeChildrenStat(node, ctx); }

		[DelegateRequest(2, 222, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLTenacity(TdsFLTenacity node, TContext ctx) { AfterChildrenStat(node, ctx); }

		[DelegateRequest(2, 222, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLTenacity(TdsFLTenacity node, TContext ctx) { EnterNodeStat(node, ctx); }

		[DelegateRequest(2, 222, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLTenacity(TdsFLTenacity node, TContext ctx) { ExitNodeStat(node, ctx); }

		/// <summary>
		/// TdsFLText uses (2, 223), the highest number in the 207 to 223 run, and forwards to the
		/// Compound hooks. An override of any Compound hook also applies here.
		/// </summary>
		[DelegateRequest(2, 223, VisitorRequest.Visit)]
		protected virtual void VisitFLText(TdsFLText node, TContext ctx) { VisitCompound(node, ctx); }

		[DelegateRequest(2, 223, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFLText(TdsFLText node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

		[DelegateRequest(2, 223, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFLText(TdsFLText node, TContext ctx) { AfterChildrenCompound(node, ctx); }

		[DelegateRequest(2, 223, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFLText(TdsFLText node, TContext ctx) { EnterNodeCompound(node, ctx); }

		/// <summary>
		/// ExitNode is forwarded last in each group only by placement in the source. The call order
		/// of the five phases is set by whatever invokes these hooks, not by this class.
		/// </summary>
		[DelegateRequest(2, 223, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFLText(TdsFLText node, TContext ctx) { ExitNodeCompound(node, ctx); }
	}
}
