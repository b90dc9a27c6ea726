/*
 * Supplies one hook per SQL syntax tree node type for a stretch of types, from recursive options
 * through savepoint clauses, on a provider generic over a caller-chosen context. Every method is a
 * protected virtual hook tagged with a DelegateRequest attribute carrying a numeric id and a
 * VisitorRequest kind. Each body passes the same node and context on to the hook of the same kind
 * for a broader category, such as Compound, StartOption, RoutineBody or
 * TransactionControlLanguage. This builds a fallback chain: a subclass that overrides only a broad
 * hook handles every type here that forwards to it, while overriding a specific hook takes that
 * type out of the chain unless it calls base. Ids 700 to 718 are used here, one per node type and
 * shared by all of that type's request kinds. No state is kept in these methods, so anything
 * gathered during a walk lives in the TContext value handed to every call.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

[DelegateProviderRoot(0, 992)]
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	/// <summary>
	/// SqlRecursive hooks use id 700 and route to the StartOption family rather than Compound, so
	/// handling written for start options also applies to recursive nodes unless one of these five
	/// is overridden.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(700, VisitorRequest.Visit)]
	protected virtual void VisitRecursive(SqlRecursive node, TContext ctx)
	{
		// Forwarding keeps the phase unchanged: Visit reaches VisitStartOption, never
		// BeforeChildren or another phase, and the other four hooks below follow the same rule.
		this.VisitStartOption(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(700, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRecursive(SqlRecursive node, TContext ctx)
	{
		this.BeforeChildrenStartOption(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(700, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRecursive(SqlRecursive node, TContext ctx)
	{
		this.AfterChildrenStartOption(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(700, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRecursive(SqlRecursive node, TContext ctx)
	{
		this.EnterNodeStartOption(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(700, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRecursive(SqlRecursive node, TContext ctx)
	{
		this.ExitNodeStartOption(node, ctx);
	}
	/// <summary>
	/// Id 701, SqlRecursiveSearchOrder, falls back on the Compound hooks and adds nothing before or
	/// after the call, so an override of VisitCompound fully decides how this node is visited.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(701, VisitorRequest.Visit)]
	protected virtual void VisitRecursiveSearchOrder(SqlRecursiveSearchOrder node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(701, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRecursiveSearchOrder(SqlRecursiveSearchOrder node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(701, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRecursiveSearchOrder(SqlRecursiveSearchOrder node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(701, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRecursiveSearchOrder(SqlRecursiveSearchOrder node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(701, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRecursiveSearchOrder(SqlRecursiveSearchOrder node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 702 covers SqlSearchOderName with the same Compound fallback; a subclass must override
	/// these members under the exact names declared here to replace them.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(702, VisitorRequest.Visit)]
	protected virtual void VisitSearchOderName(SqlSearchOderName node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(702, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSearchOderName(SqlSearchOderName node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(702, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSearchOderName(SqlSearchOderName node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(702, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSearchOderName(SqlSearchOderName node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(702, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSearchOderName(SqlSearchOderName node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 703, SqlRepeatableClause, also defers every phase to Compound, so it shares any behaviour
	/// placed on the Compound hooks with the other Compound types in this class.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(703, VisitorRequest.Visit)]
	protected virtual void VisitRepeatableClause(SqlRepeatableClause node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(703, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRepeatableClause(SqlRepeatableClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(703, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRepeatableClause(SqlRepeatableClause node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(703, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRepeatableClause(SqlRepeatableClause node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(703, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRepeatableClause(SqlRepeatableClause node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 704, SqlRestrictOption, follows the Compound route for all five request kinds.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(704, VisitorRequest.Visit)]
	protected virtual void VisitRestrictOption(SqlRestrictOption node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(704, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRestrictOption(SqlRestrictOption node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(704, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRestrictOption(SqlRestrictOption node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(704, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRestrictOption(SqlRestrictOption node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(704, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRestrictOption(SqlRestrictOption node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 705, SqlResultOffsetClause, is the only type here routed to the SelectBodyClause hooks,
	/// so handling shared by select-body clauses reaches it, while a Compound override does not
	/// unless that family forwards there.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(705, VisitorRequest.Visit)]
	protected virtual void VisitResultOffsetClause(SqlResultOffsetClause node, TContext ctx)
	{
		this.VisitSelectBodyClause(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(705, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenResultOffsetClause(SqlResultOffsetClause node, TContext ctx)
	{
		this.BeforeChildrenSelectBodyClause(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(705, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenResultOffsetClause(SqlResultOffsetClause node, TContext ctx)
	{
		this.AfterChildrenSelectBodyClause(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(705, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeResultOffsetClause(SqlResultOffsetClause node, TContext ctx)
	{
		this.EnterNodeSelectBodyClause(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(705, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeResultOffsetClause(SqlResultOffsetClause node, TContext ctx)
	{
		this.ExitNodeSelectBodyClause(node, ctx);
	}
	/// <summary>
	/// Id 706, SqlReturnBehaviorClause, goes to Compound rather than to any return-specific hook.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(706, VisitorRequest.Visit)]
	protected virtual void VisitReturnBehaviorClause(SqlReturnBehaviorClause node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(706, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReturnBehaviorClause(SqlReturnBehaviorClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(706, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReturnBehaviorClause(SqlReturnBehaviorClause node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(706, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReturnBehaviorClause(SqlReturnBehaviorClause node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(706, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReturnBehaviorClause(SqlReturnBehaviorClause node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 707, SqlReturningContent, defers to the Returning hooks, so an override there covers this
	/// node in every phase.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(707, VisitorRequest.Visit)]
	protected virtual void VisitReturningContent(SqlReturningContent node, TContext ctx)
	{
		// The node is passed unchanged, so VisitReturning sees the same instance and the same
		// context object the caller supplied.
		this.VisitReturning(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(707, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReturningContent(SqlReturningContent node, TContext ctx)
	{
		this.BeforeChildrenReturning(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(707, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReturningContent(SqlReturningContent node, TContext ctx)
	{
		this.AfterChildrenReturning(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(707, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReturningContent(SqlReturningContent node, TContext ctx)
	{
		this.EnterNodeReturning(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(707, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReturningContent(SqlReturningContent node, TContext ctx)
	{
		this.ExitNodeReturning(node, ctx);
	}
	/// <summary>
	/// Id 708, SqlReturnsClause, goes to Compound, while SqlReturnsDataType at 709 goes to
	/// ReturnsType; handling all return forms therefore needs both hook families, or the specific
	/// hooks.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(708, VisitorRequest.Visit)]
	protected virtual void VisitReturnsClause(SqlReturnsClause node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(708, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReturnsClause(SqlReturnsClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(708, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReturnsClause(SqlReturnsClause node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(708, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReturnsClause(SqlReturnsClause node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(708, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReturnsClause(SqlReturnsClause node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 709 routes SqlReturnsDataType through the ReturnsType hooks for every phase.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(709, VisitorRequest.Visit)]
	protected virtual void VisitReturnsDataType(SqlReturnsDataType node, TContext ctx)
	{
		this.VisitReturnsType(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(709, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReturnsDataType(SqlReturnsDataType node, TContext ctx)
	{
		this.BeforeChildrenReturnsType(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(709, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReturnsDataType(SqlReturnsDataType node, TContext ctx)
	{
		this.AfterChildrenReturnsType(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(709, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReturnsDataType(SqlReturnsDataType node, TContext ctx)
	{
		this.EnterNodeReturnsType(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(709, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReturnsDataType(SqlReturnsDataType node, TContext ctx)
	{
		this.ExitNodeReturnsType(node, ctx);
	}
	/// <summary>
	/// Id 710, SqlReturnsNull, uses Compound and not ReturnsType, so a ReturnsType override alone
	/// does not see this node.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(710, VisitorRequest.Visit)]
	protected virtual void VisitReturnsNull(SqlReturnsNull node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(710, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReturnsNull(SqlReturnsNull node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(710, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenReturnsNull(SqlReturnsNull node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(710, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeReturnsNull(SqlReturnsNull node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(710, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeReturnsNull(SqlReturnsNull node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 711 places SqlRollback under the TransactionControlLanguage hooks, letting one override
	/// there act on rollback statements.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(711, VisitorRequest.Visit)]
	protected virtual void VisitRollback(SqlRollback node, TContext ctx)
	{
		// Overriding VisitRollback without calling base stops VisitTransactionControlLanguage from
		// running for rollback nodes; other types routed to that hook are not affected.
		this.VisitTransactionControlLanguage(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(711, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRollback(SqlRollback node, TContext ctx)
	{
		this.BeforeChildrenTransactionControlLanguage(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(711, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRollback(SqlRollback node, TContext ctx)
	{
		this.AfterChildrenTransactionControlLanguage(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(711, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRollback(SqlRollback node, TContext ctx)
	{
		this.EnterNodeTransactionControlLanguage(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(711, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRollback(SqlRollback node, TContext ctx)
	{
		this.ExitNodeTransactionControlLanguage(node, ctx);
	}
	/// <summary>
	/// Id 712, SqlRoutineBodyDefinition, forwards to the RoutineBody hooks, the same target as
	/// SqlRoutineSpec at 717, so an override such as EnterNodeRoutineBody changes both types at
	/// once.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(712, VisitorRequest.Visit)]
	protected virtual void VisitRoutineBodyDefinition(SqlRoutineBodyDefinition node, TContext ctx)
	{
		this.VisitRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(712, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutineBodyDefinition(SqlRoutineBodyDefinition node, TContext ctx)
	{
		this.BeforeChildrenRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(712, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutineBodyDefinition(SqlRoutineBodyDefinition node, TContext ctx)
	{
		this.AfterChildrenRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(712, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutineBodyDefinition(SqlRoutineBodyDefinition node, TContext ctx)
	{
		this.EnterNodeRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(712, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutineBodyDefinition(SqlRoutineBodyDefinition node, TContext ctx)
	{
		this.ExitNodeRoutineBody(node, ctx);
	}
	/// <summary>
	/// Ids 713 and 714, SqlRoutineBodyDollarQuote and SqlRoutineBodyLiteral, both reach the
	/// RoutineBodyOptions hooks; overriding AfterChildrenRoutineBodyOptions, for example, acts on
	/// both types unless one of them is overridden directly.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(713, VisitorRequest.Visit)]
	protected virtual void VisitRoutineBodyDollarQuote(SqlRoutineBodyDollarQuote node, TContext ctx)
	{
		this.VisitRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(713, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutineBodyDollarQuote(SqlRoutineBodyDollarQuote node, TContext ctx)
	{
		this.BeforeChildrenRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(713, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutineBodyDollarQuote(SqlRoutineBodyDollarQuote node, TContext ctx)
	{
		this.AfterChildrenRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(713, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutineBodyDollarQuote(SqlRoutineBodyDollarQuote node, TContext ctx)
	{
		this.EnterNodeRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(713, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutineBodyDollarQuote(SqlRoutineBodyDollarQuote node, TContext ctx)
	{
		this.ExitNodeRoutineBodyOptions(node, ctx);
	}
	/// <summary>
	/// Id 714, SqlRoutineBodyLiteral, shares the RoutineBodyOptions fallback with the dollar-quote
	/// form above.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(714, VisitorRequest.Visit)]
	protected virtual void VisitRoutineBodyLiteral(SqlRoutineBodyLiteral node, TContext ctx)
	{
		this.VisitRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(714, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutineBodyLiteral(SqlRoutineBodyLiteral node, TContext ctx)
	{
		this.BeforeChildrenRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(714, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutineBodyLiteral(SqlRoutineBodyLiteral node, TContext ctx)
	{
		this.AfterChildrenRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(714, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutineBodyLiteral(SqlRoutineBodyLiteral node, TContext ctx)
	{
		this.EnterNodeRoutineBodyOptions(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(714, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutineBodyLiteral(SqlRoutineBodyLiteral node, TContext ctx)
	{
		this.ExitNodeRoutineBodyOptions(node, ctx);
	}
	/// <summary>
	/// Id 715, SqlRoutineBodyStartAs, defers to the RoutineBodyStart hooks, a separate family from
	/// RoutineBody and RoutineBodyOptions.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(715, VisitorRequest.Visit)]
	protected virtual void VisitRoutineBodyStartAs(SqlRoutineBodyStartAs node, TContext ctx)
	{
		this.VisitRoutineBodyStart(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(715, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutineBodyStartAs(SqlRoutineBodyStartAs node, TContext ctx)
	{
		this.BeforeChildrenRoutineBodyStart(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(715, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutineBodyStartAs(SqlRoutineBodyStartAs node, TContext ctx)
	{
		this.AfterChildrenRoutineBodyStart(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(715, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutineBodyStartAs(SqlRoutineBodyStartAs node, TContext ctx)
	{
		this.EnterNodeRoutineBodyStart(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(715, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutineBodyStartAs(SqlRoutineBodyStartAs node, TContext ctx)
	{
		this.ExitNodeRoutineBodyStart(node, ctx);
	}
	/// <summary>
	/// Id 716, SqlRoutineInvocation, uses the Compound route for all five phases.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(716, VisitorRequest.Visit)]
	protected virtual void VisitRoutineInvocation(SqlRoutineInvocation node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(716, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutineInvocation(SqlRoutineInvocation node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(716, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutineInvocation(SqlRoutineInvocation node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(716, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutineInvocation(SqlRoutineInvocation node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(716, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutineInvocation(SqlRoutineInvocation node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Id 717, SqlRoutineSpec, goes to RoutineBody, the same target as id 712.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(717, VisitorRequest.Visit)]
	protected virtual void VisitRoutineSpec(SqlRoutineSpec node, TContext ctx)
	{
		// Because this hook and VisitRoutineBodyDefinition both end at VisitRoutineBody, code
		// there must handle either node type it may receive.
		this.VisitRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(717, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutineSpec(SqlRoutineSpec node, TContext ctx)
	{
		this.BeforeChildrenRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(717, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutineSpec(SqlRoutineSpec node, TContext ctx)
	{
		this.AfterChildrenRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(717, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutineSpec(SqlRoutineSpec node, TContext ctx)
	{
		this.EnterNodeRoutineBody(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(717, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutineSpec(SqlRoutineSpec node, TContext ctx)
	{
		this.ExitNodeRoutineBody(node, ctx);
	}
	/// <summary>
	/// Id 718, SqlSavepointClause, falls back on Compound for the request kinds declared in this
	/// class.
	/// </summary>
	[DelegateProviderBase.DelegateRequest(718, VisitorRequest.Visit)]
	protected virtual void VisitSavepointClause(SqlSavepointClause node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(718, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSavepointClause(SqlSavepointClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateProviderBase.DelegateRequest(718, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSavepointClause(SqlSavepointClause node, TContext ctx)
	{
		// A subclass overriding this hook without calling base stops AfterChildrenCompound from
		// running for savepoint clauses, while it still runs for the other Compound-routed types
		// here, such as SqlRoutineInvocation.
		this.AfterChildrenCompound(node, ctx);
	}
}
