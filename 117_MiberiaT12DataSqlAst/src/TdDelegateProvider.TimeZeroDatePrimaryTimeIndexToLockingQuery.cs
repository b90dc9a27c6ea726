/*
 * Routes Td node kinds into the generic SQL visitor handlers inherited from SqlDelegateProvider.
 * Each method carries a DelegateRequest attribute that names a TdConstants node-kind key and a
 * VisitorRequest phase. Its body only forwards the node and the shared ctx to the handler for a
 * more general node shape: compound, predicate, like expression, limit clause, insert statement
 * start, query, locking config or locking preposition. No method here keeps state of its own;
 * anything the traversal builds up lives in ctx and the inherited handlers. Every method is
 * protected virtual, so a subclass can replace one phase of one node kind and keep the generic
 * behavior for the rest.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

#pragma warning disable
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	#region TimeZeroDatePrimaryTimeIndex Methods

	/// <summary>
	/// Handles the after-children phase for TdTimeZeroDatePrimaryTimeIndex. This region maps only
	/// three phases for this node kind: after-children, enter and exit. It declares no Visit or
	/// BeforeChildren handler.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._TimeZeroDatePrimaryTimeIndex,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTimeZeroDatePrimaryTimeIndex(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx)
	{
		// The node is passed without a cast, so the compiler chooses the AfterChildrenCompound
		// overload that fits the static type TdTimeZeroDatePrimaryTimeIndex. An override that
		// skips this call drops the compound handling for this phase.
		AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	/// Handles the enter phase for the same node kind. Like the other two handlers, it leaves all
	/// bookkeeping to EnterNodeCompound and ctx.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._TimeZeroDatePrimaryTimeIndex,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTimeZeroDatePrimaryTimeIndex(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary>
	/// Handles the exit phase. The three handlers in this region are separate virtual methods, so
	/// overriding one leaves the other two still calling the compound handlers.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._TimeZeroDatePrimaryTimeIndex,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTimeZeroDatePrimaryTimeIndex(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion TimeZeroDatePrimaryTimeIndex Methods

	#region InPredicate Methods

	/// <summary>
	/// Handles the Visit phase for TdInPredicate. All five handlers in this region call inherited
	/// methods with the same names as themselves, so each one depends on a cast to reach the
	/// inherited version.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._InPredicate,
		VisitorRequest.Visit)]
	protected virtual void VisitInPredicate(TdInPredicate node, TContext ctx)
	{
		// The cast to SqlInPredicate prevents self-recursion. Without it, overload resolution
		// would pick this TdInPredicate overload again as the exact match, and the call would
		// repeat until the stack overflows.
		VisitInPredicate((SqlInPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InPredicate,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInPredicate(TdInPredicate node, TContext ctx)
	{
		// The same cast rule as in VisitInPredicate applies here: without the cast to
		// SqlInPredicate, this method calls itself.
		BeforeChildrenInPredicate((SqlInPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InPredicate,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInPredicate(TdInPredicate node, TContext ctx)
	{
		AfterChildrenInPredicate((SqlInPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InPredicate,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInPredicate(TdInPredicate node, TContext ctx)
	{
		EnterNodeInPredicate((SqlInPredicate)node, ctx);
	}

	/// <summary>
	/// Handles the exit phase. The enter, exit and after-children handlers follow the same pattern,
	/// so an override that calls on to the SQL-level method must keep the cast to avoid binding
	/// back to itself.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._InPredicate,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInPredicate(TdInPredicate node, TContext ctx)
	{
		ExitNodeInPredicate((SqlInPredicate)node, ctx);
	}

	#endregion InPredicate Methods

	#region InRange Methods

	/// <summary>
	/// Handles the Visit phase for TdInRange. Unlike TdInPredicate above, this node kind goes to
	/// the general predicate handlers rather than the in-predicate ones, and it does so in all five
	/// phases.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._InRange,
		VisitorRequest.Visit)]
	protected virtual void VisitInRange(TdInRange node, TContext ctx)
	{
		// The explicit cast to SqlPredicate fixes the overload to the one taking that type. Here
		// the method names differ, so the cast controls which overload is chosen rather than
		// preventing recursion.
		VisitPredicate((SqlPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InRange,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInRange(TdInRange node, TContext ctx)
	{
		BeforeChildrenPredicate((SqlPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InRange,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInRange(TdInRange node, TContext ctx)
	{
		// Handles the after-children phase. Whatever AfterChildrenPredicate does for an
		// SqlPredicate is what happens for a TdInRange, unless this method is overridden.
		AfterChildrenPredicate((SqlPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InRange,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInRange(TdInRange node, TContext ctx)
	{
		EnterNodePredicate((SqlPredicate)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InRange,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInRange(TdInRange node, TContext ctx)
	{
		ExitNodePredicate((SqlPredicate)node, ctx);
	}

	#endregion InRange Methods

	#region InsStartKeyword Methods

	/// <summary>
	/// Handles the Visit phase for TdInsStartKeyword. In every phase, this node is routed to the
	/// insert-statement-start handlers, so it is treated like the start of an SQL insert statement.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._InsStartKeyword,
		VisitorRequest.Visit)]
	protected virtual void VisitInsStartKeyword(TdInsStartKeyword node, TContext ctx)
	{
		// The cast to SqlInsertStatementStart selects the base overload that takes that type.
		VisitInsertStatementStart((SqlInsertStatementStart)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InsStartKeyword,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsStartKeyword(TdInsStartKeyword node, TContext ctx)
	{
		BeforeChildrenInsertStatementStart((SqlInsertStatementStart)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InsStartKeyword,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInsStartKeyword(TdInsStartKeyword node, TContext ctx)
	{
		AfterChildrenInsertStatementStart((SqlInsertStatementStart)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InsStartKeyword,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInsStartKeyword(TdInsStartKeyword node, TContext ctx)
	{
		EnterNodeInsertStatementStart((SqlInsertStatementStart)node, ctx);
	}

	/// <summary>
	/// Handles the exit phase. The InsertStatementStart handlers called throughout this region are
	/// inherited, so changing them also changes how this keyword node is handled.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._InsStartKeyword,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInsStartKeyword(TdInsStartKeyword node, TContext ctx)
	{
		ExitNodeInsertStatementStart((SqlInsertStatementStart)node, ctx);
	}

	#endregion InsStartKeyword Methods

	#region IntoOrAutoCompress Methods

	/// <summary>
	/// Handles the Visit phase for TdIntoOrAutoCompress, which is treated as a generic compound in
	/// all five phases.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._IntoOrAutoCompress,
		VisitorRequest.Visit)]
	protected virtual void VisitIntoOrAutoCompress(TdIntoOrAutoCompress node, TContext ctx)
	{
		// This region casts to SqlCompound, while TdInXmlOption, TdLoading and TdLocking below
		// pass the node uncast. The cast pins the SqlCompound overload even if a closer overload
		// for the Td type exists.
		VisitCompound((SqlCompound)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._IntoOrAutoCompress,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIntoOrAutoCompress(TdIntoOrAutoCompress node, TContext ctx)
	{
		BeforeChildrenCompound((SqlCompound)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._IntoOrAutoCompress,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIntoOrAutoCompress(TdIntoOrAutoCompress node, TContext ctx)
	{
		AfterChildrenCompound((SqlCompound)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._IntoOrAutoCompress,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIntoOrAutoCompress(TdIntoOrAutoCompress node, TContext ctx)
	{
		EnterNodeCompound((SqlCompound)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._IntoOrAutoCompress,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIntoOrAutoCompress(TdIntoOrAutoCompress node, TContext ctx)
	{
		ExitNodeCompound((SqlCompound)node, ctx);
	}

	#endregion IntoOrAutoCompress Methods

	#region InXmlOption Methods

	/// <summary>
	/// Handles the Visit phase for TdInXmlOption, which is treated as a compound in all five phases
	/// and passed at its own static type.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._InXmlOption,
		VisitorRequest.Visit)]
	protected virtual void VisitInXmlOption(TdInXmlOption node, TContext ctx)
	{
		// There is no cast here, so the compiler picks the VisitCompound overload that best fits
		// TdInXmlOption. A more specific overload added to the base would change which method
		// runs.
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InXmlOption,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInXmlOption(TdInXmlOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InXmlOption,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInXmlOption(TdInXmlOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InXmlOption,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInXmlOption(TdInXmlOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._InXmlOption,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInXmlOption(TdInXmlOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion InXmlOption Methods

	#region LikeQuantified Methods

	/// <summary>
	/// Handles the Visit phase for TdLikeQuantified, which reuses the like-expression handlers in
	/// all five phases.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LikeQuantified,
		VisitorRequest.Visit)]
	protected virtual void VisitLikeQuantified(TdLikeQuantified node, TContext ctx)
	{
		// The cast to SqlLikeExpression selects the base like-expression overload that takes that
		// type.
		VisitLikeExpression((SqlLikeExpression)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LikeQuantified,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLikeQuantified(TdLikeQuantified node, TContext ctx)
	{
		BeforeChildrenLikeExpression((SqlLikeExpression)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LikeQuantified,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLikeQuantified(TdLikeQuantified node, TContext ctx)
	{
		AfterChildrenLikeExpression((SqlLikeExpression)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LikeQuantified,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLikeQuantified(TdLikeQuantified node, TContext ctx)
	{
		EnterNodeLikeExpression((SqlLikeExpression)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LikeQuantified,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLikeQuantified(TdLikeQuantified node, TContext ctx)
	{
		ExitNodeLikeExpression((SqlLikeExpression)node, ctx);
	}

	#endregion LikeQuantified Methods

	#region LimitOfError Methods

	/// <summary>
	/// Handles the Visit phase for TdLimitOfError, which is forwarded to the limit-clause handlers
	/// in all five phases.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LimitOfError,
		VisitorRequest.Visit)]
	protected virtual void VisitLimitOfError(TdLimitOfError node, TContext ctx)
	{
		// The cast to SqlLimitClause selects the base limit-clause overload that takes that type.
		VisitLimitClause((SqlLimitClause)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LimitOfError,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLimitOfError(TdLimitOfError node, TContext ctx)
	{
		BeforeChildrenLimitClause((SqlLimitClause)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LimitOfError,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLimitOfError(TdLimitOfError node, TContext ctx)
	{
		AfterChildrenLimitClause((SqlLimitClause)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LimitOfError,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLimitOfError(TdLimitOfError node, TContext ctx)
	{
		EnterNodeLimitClause((SqlLimitClause)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LimitOfError,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLimitOfError(TdLimitOfError node, TContext ctx)
	{
		ExitNodeLimitClause((SqlLimitClause)node, ctx);
	}

	#endregion LimitOfError Methods

	#region Loading Methods

	/// <summary>
	/// Handles the Visit phase for TdLoading. It is treated as a plain compound with no cast, in
	/// the same way as TdInXmlOption and TdLocking.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._Loading,
		VisitorRequest.Visit)]
	protected virtual void VisitLoading(TdLoading node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Loading,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLoading(TdLoading node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Loading,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLoading(TdLoading node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Loading,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLoading(TdLoading node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Loading,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLoading(TdLoading node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion Loading Methods

	#region Locking Methods

	/// <summary>
	/// Handles the Visit phase for TdLocking. The locking config and preposition kinds that follow
	/// have their own handlers, but this node itself goes to the compound handlers in every phase.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._Locking,
		VisitorRequest.Visit)]
	protected virtual void VisitLocking(TdLocking node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Locking,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLocking(TdLocking node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Locking,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLocking(TdLocking node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Locking,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLocking(TdLocking node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._Locking,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLocking(TdLocking node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	#endregion Locking Methods

	#region LockingSimpleConfig Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingSimpleConfig. This kind and the row, table, view and Db
	/// config kinds below, five kinds in all, forward every phase to the same LockingConfig
	/// handlers. A change to one of those shared handlers therefore affects all five kinds.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingSimpleConfig,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingSimpleConfig(TdLockingSimpleConfig node, TContext ctx)
	{
		// The node is passed uncast, so the LockingConfig overload is resolved from the static
		// type TdLockingSimpleConfig.
		VisitLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingSimpleConfig,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingSimpleConfig(TdLockingSimpleConfig node, TContext ctx)
	{
		BeforeChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingSimpleConfig,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingSimpleConfig(TdLockingSimpleConfig node, TContext ctx)
	{
		AfterChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingSimpleConfig,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingSimpleConfig(TdLockingSimpleConfig node, TContext ctx)
	{
		EnterNodeLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingSimpleConfig,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingSimpleConfig(TdLockingSimpleConfig node, TContext ctx)
	{
		ExitNodeLockingConfig(node, ctx);
	}

	#endregion LockingSimpleConfig Methods

	#region LockingRowConfig Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingRowConfig. Overriding this method is the way to treat
	/// the row kind differently without touching the shared LockingConfig handlers.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingRowConfig,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingRowConfig(TdLockingRowConfig node, TContext ctx)
	{
		VisitLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingRowConfig,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingRowConfig(TdLockingRowConfig node, TContext ctx)
	{
		BeforeChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingRowConfig,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingRowConfig(TdLockingRowConfig node, TContext ctx)
	{
		AfterChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingRowConfig,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingRowConfig(TdLockingRowConfig node, TContext ctx)
	{
		EnterNodeLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingRowConfig,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingRowConfig(TdLockingRowConfig node, TContext ctx)
	{
		ExitNodeLockingConfig(node, ctx);
	}

	#endregion LockingRowConfig Methods

	#region LockingTableConfig Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingTableConfig, which follows the same uncast forwarding
	/// to the LockingConfig handlers as the simple and row kinds.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingTableConfig,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingTableConfig(TdLockingTableConfig node, TContext ctx)
	{
		VisitLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingTableConfig,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingTableConfig(TdLockingTableConfig node, TContext ctx)
	{
		BeforeChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingTableConfig,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingTableConfig(TdLockingTableConfig node, TContext ctx)
	{
		AfterChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingTableConfig,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingTableConfig(TdLockingTableConfig node, TContext ctx)
	{
		EnterNodeLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingTableConfig,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingTableConfig(TdLockingTableConfig node, TContext ctx)
	{
		ExitNodeLockingConfig(node, ctx);
	}

	#endregion LockingTableConfig Methods

	#region LockingViewConfig Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingViewConfig, which is forwarded in every phase to the
	/// same LockingConfig handlers as the other config kinds.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingViewConfig,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingViewConfig(TdLockingViewConfig node, TContext ctx)
	{
		VisitLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingViewConfig,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingViewConfig(TdLockingViewConfig node, TContext ctx)
	{
		BeforeChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingViewConfig,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingViewConfig(TdLockingViewConfig node, TContext ctx)
	{
		AfterChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingViewConfig,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingViewConfig(TdLockingViewConfig node, TContext ctx)
	{
		EnterNodeLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingViewConfig,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingViewConfig(TdLockingViewConfig node, TContext ctx)
	{
		ExitNodeLockingConfig(node, ctx);
	}

	#endregion LockingViewConfig Methods

	#region LockingDbConfig Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingDbConfig, the last of the five config kinds that share
	/// the LockingConfig handlers.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingDbConfig,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingDbConfig(TdLockingDbConfig node, TContext ctx)
	{
		VisitLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingDbConfig,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingDbConfig(TdLockingDbConfig node, TContext ctx)
	{
		BeforeChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingDbConfig,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingDbConfig(TdLockingDbConfig node, TContext ctx)
	{
		AfterChildrenLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingDbConfig,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingDbConfig(TdLockingDbConfig node, TContext ctx)
	{
		EnterNodeLockingConfig(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingDbConfig,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingDbConfig(TdLockingDbConfig node, TContext ctx)
	{
		ExitNodeLockingConfig(node, ctx);
	}

	#endregion LockingDbConfig Methods

	#region LockingForPreposition Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingForPreposition. This kind and TdLockingInPreposition,
	/// the two preposition kinds here, share the LockingPreposition handlers in all five phases.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingForPreposition,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingForPreposition(TdLockingForPreposition node, TContext ctx)
	{
		VisitLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingForPreposition,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingForPreposition(TdLockingForPreposition node, TContext ctx)
	{
		BeforeChildrenLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingForPreposition,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingForPreposition(TdLockingForPreposition node, TContext ctx)
	{
		AfterChildrenLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingForPreposition,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingForPreposition(TdLockingForPreposition node, TContext ctx)
	{
		EnterNodeLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingForPreposition,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingForPreposition(TdLockingForPreposition node, TContext ctx)
	{
		ExitNodeLockingPreposition(node, ctx);
	}

	#endregion LockingForPreposition Methods

	#region LockingInPreposition Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingInPreposition. It reaches the same LockingPreposition
	/// handlers as the for-preposition kind, so those handlers receive both kinds.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingInPreposition,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingInPreposition(TdLockingInPreposition node, TContext ctx)
	{
		VisitLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingInPreposition,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingInPreposition(TdLockingInPreposition node, TContext ctx)
	{
		BeforeChildrenLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingInPreposition,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingInPreposition(TdLockingInPreposition node, TContext ctx)
	{
		AfterChildrenLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingInPreposition,
		VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLockingInPreposition(TdLockingInPreposition node, TContext ctx)
	{
		EnterNodeLockingPreposition(node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingInPreposition,
		VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLockingInPreposition(TdLockingInPreposition node, TContext ctx)
	{
		ExitNodeLockingPreposition(node, ctx);
	}

	#endregion LockingInPreposition Methods

	#region LockingQuery Methods

	/// <summary>
	/// Handles the Visit phase for TdLockingQuery. This region maps only three phases, Visit,
	/// BeforeChildren and AfterChildren, and sends each one to the general query handlers.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingQuery,
		VisitorRequest.Visit)]
	protected virtual void VisitLockingQuery(TdLockingQuery node, TContext ctx)
	{
		// The cast to SqlQuery selects the query overload that takes that type.
		VisitQuery((SqlQuery)node, ctx);
	}

	[DelegateRequest(
		1, TdConstants._LockingQuery,
		VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLockingQuery(TdLockingQuery node, TContext ctx)
	{
		BeforeChildrenQuery((SqlQuery)node, ctx);
	}

	/// <summary>
	/// Handles the after-children phase, the last handler for TdLockingQuery in this region. It
	/// uses the same SqlQuery cast as the other two.
	/// </summary>
	[DelegateRequest(
		1, TdConstants._LockingQuery,
		VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLockingQuery(TdLockingQuery node, TContext ctx)
	{
		AfterChildrenQuery((SqlQuery)node, ctx);
	}

	#endregion LockingQuery Methods
}
