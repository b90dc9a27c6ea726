/*
 * Connects the generic visitor from Zenletia.Common.Visitor to per-node-type handlers on
 * TdDelegateProvider for log-access rules, logging frequency and options, query-capture options,
 * and the begin, end and flush statements of logging and query capture. Each nested class derives
 * from AstDelegate bound to one node type and keeps the provider that built it in a readonly owner
 * field. Each hook it overrides (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) does
 * no work of its own. It calls the owner method named by the hook followed by the node name,
 * passing node and context unchanged. State carried between hooks lives in the context or the
 * owner, since these classes hold only the owner reference. The order in which hooks fire is
 * decided by AstDelegate and the visitor, not here.
 */
using System.Collections.Immutable;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		private partial class LogAccessTypeDelegate
			: AstDelegate<TdLogAccessType, TContext>
		{
			/// <summary>
			/// Entry hook for a TdLogAccessType node. It hands the node and the untouched context
			/// to the provider's EnterNodeLogAccessType, so any per-node setup for this type is
			/// written on the provider side.
			/// </summary>
			protected override void EnterNode(TdLogAccessType node, TContext ctx)
			{
				owner.EnterNodeLogAccessType(node, ctx);
			}

			/// <summary>
			/// In this declaration only the entry and exit hooks are overridden for
			/// TdLogAccessType. No Visit, BeforeChildren or AfterChildren forwarding is declared in
			/// this class body.
			/// </summary>
			protected override void ExitNode(TdLogAccessType node, TContext ctx)
			{
				owner.ExitNodeLogAccessType(node, ctx);
			}
		}

		/// <summary>
		/// Routes all five hooks of a TdLogAccessUser node to provider methods with the same stem.
		/// For node n and context c, Visit(n, c) becomes owner.VisitLogAccessUser(n, c), and
		/// BeforeChildren, AfterChildren, EnterNode and ExitNode follow the same rule.
		/// </summary>
		private class LogAccessUserDelegate
			: AstDelegate<TdLogAccessUser, TContext>
		{
			/// <summary>
			/// The provider that receives every forwarded call. It is readonly and assigned only in
			/// the constructor, so one delegate instance reports to the same provider for its whole
			/// lifetime.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is passed to the AstDelegate constructor, which C# runs before this body
			/// assigns owner. A null owner is not rejected here; it would surface as a
			/// NullReferenceException on the first forwarded hook.
			/// </summary>
			public LogAccessUserDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The delegate never reads node or ctx. When TContext is a reference type, a null
			/// context still reaches VisitLogAccessUser unchanged, and any check for it belongs to
			/// the provider.
			/// </summary>
			protected override void Visit(TdLogAccessUser node, TContext ctx)
			{
				owner.VisitLogAccessUser(node, ctx);
			}

			protected override void BeforeChildren(TdLogAccessUser node, TContext ctx)
			{
				owner.BeforeChildrenLogAccessUser(node, ctx);
			}

			protected override void AfterChildren(TdLogAccessUser node, TContext ctx)
			{
				owner.AfterChildrenLogAccessUser(node, ctx);
			}

			protected override void EnterNode(TdLogAccessUser node, TContext ctx)
			{
				owner.EnterNodeLogAccessUser(node, ctx);
			}

			protected override void ExitNode(TdLogAccessUser node, TContext ctx)
			{
				owner.ExitNodeLogAccessUser(node, ctx);
			}
		}

		/// <summary>
		/// Same forwarding shape as the user delegate, bound to TdLogAccessView. Because the
		/// generic argument fixes the node type, the hooks need no cast or type test before calling
		/// the View-specific provider methods.
		/// </summary>
		private class LogAccessViewDelegate
			: AstDelegate<TdLogAccessView, TContext>
		{
			/// <summary>
			/// Its only field. With no other fields, one instance can serve several TdLogAccessView
			/// nodes without carrying values from one to the next.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public LogAccessViewDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLogAccessView node, TContext ctx)
			{
				owner.VisitLogAccessView(node, ctx);
			}

			protected override void BeforeChildren(TdLogAccessView node, TContext ctx)
			{
				owner.BeforeChildrenLogAccessView(node, ctx);
			}

			protected override void AfterChildren(TdLogAccessView node, TContext ctx)
			{
				owner.AfterChildrenLogAccessView(node, ctx);
			}

			protected override void EnterNode(TdLogAccessView node, TContext ctx)
			{
				owner.EnterNodeLogAccessView(node, ctx);
			}

			protected override void ExitNode(TdLogAccessView node, TContext ctx)
			{
				owner.ExitNodeLogAccessView(node, ctx);
			}
		}

		/// <summary>
		/// First of four delegates for the logging frequency variants Each, First, FirstAndLast and
		/// Last. They differ only in node type and in the provider methods they name, so a change
		/// to the forwarding pattern has to be repeated in all four.
		/// </summary>
		private class LoggingFrecuencyEachDelegate
			: AstDelegate<TdLoggingFrecuencyEach, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Takes the provider and the visitor request. The request only goes to the base
			/// constructor and is not read anywhere else in this class.
			/// </summary>
			public LoggingFrecuencyEachDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// For a TdLoggingFrecuencyEach node n and context c, this calls
			/// owner.VisitLoggingFrecuencyEach(n, c). Nothing is returned to the visitor, so any
			/// result must be recorded in c or on the provider.
			/// </summary>
			protected override void Visit(TdLoggingFrecuencyEach node, TContext ctx)
			{
				owner.VisitLoggingFrecuencyEach(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingFrecuencyEach node, TContext ctx)
			{
				owner.BeforeChildrenLoggingFrecuencyEach(node, ctx);
			}

			protected override void AfterChildren(TdLoggingFrecuencyEach node, TContext ctx)
			{
				owner.AfterChildrenLoggingFrecuencyEach(node, ctx);
			}

			protected override void EnterNode(TdLoggingFrecuencyEach node, TContext ctx)
			{
				owner.EnterNodeLoggingFrecuencyEach(node, ctx);
			}

			protected override void ExitNode(TdLoggingFrecuencyEach node, TContext ctx)
			{
				owner.ExitNodeLoggingFrecuencyEach(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdLoggingFrecuencyFirst hooks to the provider's LoggingFrecuencyFirst methods.
		/// For example, EnterNode(n, c) calls owner.EnterNodeLoggingFrecuencyFirst(n, c).
		/// </summary>
		private class LoggingFrecuencyFirstDelegate
			: AstDelegate<TdLoggingFrecuencyFirst, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingFrecuencyFirstDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLoggingFrecuencyFirst node, TContext ctx)
			{
				owner.VisitLoggingFrecuencyFirst(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingFrecuencyFirst node, TContext ctx)
			{
				owner.BeforeChildrenLoggingFrecuencyFirst(node, ctx);
			}

			protected override void AfterChildren(TdLoggingFrecuencyFirst node, TContext ctx)
			{
				owner.AfterChildrenLoggingFrecuencyFirst(node, ctx);
			}

			protected override void EnterNode(TdLoggingFrecuencyFirst node, TContext ctx)
			{
				owner.EnterNodeLoggingFrecuencyFirst(node, ctx);
			}

			protected override void ExitNode(TdLoggingFrecuencyFirst node, TContext ctx)
			{
				owner.ExitNodeLoggingFrecuencyFirst(node, ctx);
			}
		}

		/// <summary>
		/// The combined variant is its own node type, TdLoggingFrecuencyFirstAndLast, with its own
		/// five provider methods. It does not call the First and Last handlers, so logic shared
		/// with those variants has to be written again or called from these provider methods.
		/// </summary>
		private class LoggingFrecuencyFirstAndLastDelegate
			: AstDelegate<TdLoggingFrecuencyFirstAndLast, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingFrecuencyFirstAndLastDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLoggingFrecuencyFirstAndLast node, TContext ctx)
			{
				owner.VisitLoggingFrecuencyFirstAndLast(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingFrecuencyFirstAndLast node, TContext ctx)
			{
				owner.BeforeChildrenLoggingFrecuencyFirstAndLast(node, ctx);
			}

			protected override void AfterChildren(TdLoggingFrecuencyFirstAndLast node, TContext ctx)
			{
				owner.AfterChildrenLoggingFrecuencyFirstAndLast(node, ctx);
			}

			protected override void EnterNode(TdLoggingFrecuencyFirstAndLast node, TContext ctx)
			{
				owner.EnterNodeLoggingFrecuencyFirstAndLast(node, ctx);
			}

			protected override void ExitNode(TdLoggingFrecuencyFirstAndLast node, TContext ctx)
			{
				owner.ExitNodeLoggingFrecuencyFirstAndLast(node, ctx);
			}
		}

		/// <summary>
		/// Last of the frequency delegates. Its hooks follow the same naming rule as the others:
		/// the hook name followed by the node type name without its prefix, e.g. ExitNode calls
		/// ExitNodeLoggingFrecuencyLast.
		/// </summary>
		private class LoggingFrecuencyLastDelegate
			: AstDelegate<TdLoggingFrecuencyLast, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingFrecuencyLastDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLoggingFrecuencyLast node, TContext ctx)
			{
				owner.VisitLoggingFrecuencyLast(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingFrecuencyLast node, TContext ctx)
			{
				owner.BeforeChildrenLoggingFrecuencyLast(node, ctx);
			}

			protected override void AfterChildren(TdLoggingFrecuencyLast node, TContext ctx)
			{
				owner.AfterChildrenLoggingFrecuencyLast(node, ctx);
			}

			protected override void EnterNode(TdLoggingFrecuencyLast node, TContext ctx)
			{
				owner.EnterNodeLoggingFrecuencyLast(node, ctx);
			}

			protected override void ExitNode(TdLoggingFrecuencyLast node, TContext ctx)
			{
				owner.ExitNodeLoggingFrecuencyLast(node, ctx);
			}
		}

		/// <summary>
		/// Begins the run of logging option delegates: detailed stats usage, keyword, lock, objects
		/// and XML plan. Each binds one option node type to its own provider methods, so the
		/// provider can tell the options apart by which method is called rather than by inspecting
		/// the node.
		/// </summary>
		private class LoggingDetailedStatsUsageOptionDelegate
			: AstDelegate<TdLoggingDetailedStatsUsageOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingDetailedStatsUsageOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// What a detailed-stats-usage option contributes is decided by
			/// VisitLoggingDetailedStatsUsageOption on the provider. This override only passes the
			/// node along.
			/// </summary>
			protected override void Visit(TdLoggingDetailedStatsUsageOption node, TContext ctx)
			{
				owner.VisitLoggingDetailedStatsUsageOption(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingDetailedStatsUsageOption node, TContext ctx)
			{
				owner.BeforeChildrenLoggingDetailedStatsUsageOption(node, ctx);
			}

			protected override void AfterChildren(TdLoggingDetailedStatsUsageOption node, TContext ctx)
			{
				owner.AfterChildrenLoggingDetailedStatsUsageOption(node, ctx);
			}

			protected override void EnterNode(TdLoggingDetailedStatsUsageOption node, TContext ctx)
			{
				owner.EnterNodeLoggingDetailedStatsUsageOption(node, ctx);
			}

			protected override void ExitNode(TdLoggingDetailedStatsUsageOption node, TContext ctx)
			{
				owner.ExitNodeLoggingDetailedStatsUsageOption(node, ctx);
			}
		}

		/// <summary>
		/// Forwards hooks for TdLoggingKeywordOption. Its five overrides call five distinct
		/// provider methods, so entry, visit, child and exit handling for this option can each be
		/// changed on the provider without touching this class.
		/// </summary>
		private class LoggingKeywordOptionDelegate
			: AstDelegate<TdLoggingKeywordOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Same constructor contract as every delegate here: base(request) first, then the
			/// owner reference is stored for the forwarding calls.
			/// </summary>
			public LoggingKeywordOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLoggingKeywordOption node, TContext ctx)
			{
				owner.VisitLoggingKeywordOption(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingKeywordOption node, TContext ctx)
			{
				owner.BeforeChildrenLoggingKeywordOption(node, ctx);
			}

			protected override void AfterChildren(TdLoggingKeywordOption node, TContext ctx)
			{
				owner.AfterChildrenLoggingKeywordOption(node, ctx);
			}

			protected override void EnterNode(TdLoggingKeywordOption node, TContext ctx)
			{
				owner.EnterNodeLoggingKeywordOption(node, ctx);
			}

			protected override void ExitNode(TdLoggingKeywordOption node, TContext ctx)
			{
				owner.ExitNodeLoggingKeywordOption(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdLoggingLockOption. Every hook is a direct, single-call pass-through to
		/// the matching LoggingLockOption method on the provider.
		/// </summary>
		private class LoggingLockOptionDelegate
			: AstDelegate<TdLoggingLockOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingLockOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLoggingLockOption node, TContext ctx)
			{
				owner.VisitLoggingLockOption(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingLockOption node, TContext ctx)
			{
				owner.BeforeChildrenLoggingLockOption(node, ctx);
			}

			protected override void AfterChildren(TdLoggingLockOption node, TContext ctx)
			{
				owner.AfterChildrenLoggingLockOption(node, ctx);
			}

			/// <summary>
			/// Entry for a lock option node. Changing it to call another provider method would stop
			/// EnterNodeLoggingLockOption from running for this node type, since no other class
			/// here forwards that node type.
			/// </summary>
			protected override void EnterNode(TdLoggingLockOption node, TContext ctx)
			{
				owner.EnterNodeLoggingLockOption(node, ctx);
			}

			protected override void ExitNode(TdLoggingLockOption node, TContext ctx)
			{
				owner.ExitNodeLoggingLockOption(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdLoggingObjectsOption, following the same five-hook pattern. Node and
		/// context reach the provider exactly as the visitor supplied them.
		/// </summary>
		private class LoggingObjectsOptionDelegate
			: AstDelegate<TdLoggingObjectsOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingObjectsOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdLoggingObjectsOption node, TContext ctx)
			{
				owner.VisitLoggingObjectsOption(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingObjectsOption node, TContext ctx)
			{
				owner.BeforeChildrenLoggingObjectsOption(node, ctx);
			}

			protected override void AfterChildren(TdLoggingObjectsOption node, TContext ctx)
			{
				owner.AfterChildrenLoggingObjectsOption(node, ctx);
			}

			protected override void EnterNode(TdLoggingObjectsOption node, TContext ctx)
			{
				owner.EnterNodeLoggingObjectsOption(node, ctx);
			}

			protected override void ExitNode(TdLoggingObjectsOption node, TContext ctx)
			{
				owner.ExitNodeLoggingObjectsOption(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdLoggingXmlPlanOption, the last of the logging option delegates. It routes
		/// each hook to the provider method ending in LoggingXmlPlanOption.
		/// </summary>
		private class LoggingXmlPlanOptionDelegate
			: AstDelegate<TdLoggingXmlPlanOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public LoggingXmlPlanOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// For node n and context c, Visit(n, c) calls owner.VisitLoggingXmlPlanOption(n, c).
			/// </summary>
			protected override void Visit(TdLoggingXmlPlanOption node, TContext ctx)
			{
				owner.VisitLoggingXmlPlanOption(node, ctx);
			}

			protected override void BeforeChildren(TdLoggingXmlPlanOption node, TContext ctx)
			{
				owner.BeforeChildrenLoggingXmlPlanOption(node, ctx);
			}

			protected override void AfterChildren(TdLoggingXmlPlanOption node, TContext ctx)
			{
				owner.AfterChildrenLoggingXmlPlanOption(node, ctx);
			}

			protected override void EnterNode(TdLoggingXmlPlanOption node, TContext ctx)
			{
				owner.EnterNodeLoggingXmlPlanOption(node, ctx);
			}

			protected override void ExitNode(TdLoggingXmlPlanOption node, TContext ctx)
			{
				owner.ExitNodeLoggingXmlPlanOption(node, ctx);
			}
		}

		/// <summary>
		/// Forwards all five hooks for TdNoColumns to the NoColumns provider methods, in the same
		/// way as the option delegates above.
		/// </summary>
		private class NoColumnsDelegate
			: AstDelegate<TdNoColumns, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public NoColumnsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdNoColumns node, TContext ctx)
			{
				owner.VisitNoColumns(node, ctx);
			}

			protected override void BeforeChildren(TdNoColumns node, TContext ctx)
			{
				owner.BeforeChildrenNoColumns(node, ctx);
			}

			protected override void AfterChildren(TdNoColumns node, TContext ctx)
			{
				owner.AfterChildrenNoColumns(node, ctx);
			}

			protected override void EnterNode(TdNoColumns node, TContext ctx)
			{
				owner.EnterNodeNoColumns(node, ctx);
			}

			protected override void ExitNode(TdNoColumns node, TContext ctx)
			{
				owner.ExitNodeNoColumns(node, ctx);
			}
		}

		/// <summary>
		/// TdQueryCaptureDetailedStatUsageOption is a different node type from
		/// TdLoggingDetailedStatsUsageOption. The two have separate delegates and separate provider
		/// methods, so handling one does not cover the other.
		/// </summary>
		private class QueryCaptureDetailedStatUsageOptionDelegate
			: AstDelegate<TdQueryCaptureDetailedStatUsageOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the provider that will receive the QueryCaptureDetailedStatUsageOption calls.
			/// The request is not kept by this class itself.
			/// </summary>
			public QueryCaptureDetailedStatUsageOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
			{
				owner.VisitQueryCaptureDetailedStatUsageOption(node, ctx);
			}

			protected override void BeforeChildren(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
			{
				owner.BeforeChildrenQueryCaptureDetailedStatUsageOption(node, ctx);
			}

			protected override void AfterChildren(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
			{
				owner.AfterChildrenQueryCaptureDetailedStatUsageOption(node, ctx);
			}

			protected override void EnterNode(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
			{
				owner.EnterNodeQueryCaptureDetailedStatUsageOption(node, ctx);
			}

			protected override void ExitNode(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
			{
				owner.ExitNodeQueryCaptureDetailedStatUsageOption(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdQueryCaptureVerboseOption, the second query-capture option. Its hooks
		/// call the provider methods ending in QueryCaptureVerboseOption.
		/// </summary>
		private class QueryCaptureVerboseOptionDelegate
			: AstDelegate<TdQueryCaptureVerboseOption, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public QueryCaptureVerboseOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdQueryCaptureVerboseOption node, TContext ctx)
			{
				owner.VisitQueryCaptureVerboseOption(node, ctx);
			}

			protected override void BeforeChildren(TdQueryCaptureVerboseOption node, TContext ctx)
			{
				owner.BeforeChildrenQueryCaptureVerboseOption(node, ctx);
			}

			protected override void AfterChildren(TdQueryCaptureVerboseOption node, TContext ctx)
			{
				owner.AfterChildrenQueryCaptureVerboseOption(node, ctx);
			}

			protected override void EnterNode(TdQueryCaptureVerboseOption node, TContext ctx)
			{
				owner.EnterNodeQueryCaptureVerboseOption(node, ctx);
			}

			/// <summary>
			/// Exit hook for a verbose option. Like every hook in this class it returns nothing, so
			/// the provider's ExitNodeQueryCaptureVerboseOption has no way to pass a value back
			/// through this delegate.
			/// </summary>
			protected override void ExitNode(TdQueryCaptureVerboseOption node, TContext ctx)
			{
				owner.ExitNodeQueryCaptureVerboseOption(node, ctx);
			}
		}

		/// <summary>
		/// TdBegingQueryLoggingWithOptions is a node type separate from TdBeginQueryLogging further
		/// down. Each routes to its own provider methods, so a node of one type never reaches the
		/// other's handlers.
		/// </summary>
		private class BegingQueryLoggingWithOptionsDelegate
			: AstDelegate<TdBegingQueryLoggingWithOptions, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public BegingQueryLoggingWithOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdBegingQueryLoggingWithOptions node, TContext ctx)
			{
				// For node n and context c this calls owner.VisitBegingQueryLoggingWithOptions(n,
				// c), using the name exactly as the provider declares it.
				owner.VisitBegingQueryLoggingWithOptions(node, ctx);
			}

			protected override void BeforeChildren(TdBegingQueryLoggingWithOptions node, TContext ctx)
			{
				owner.BeforeChildrenBegingQueryLoggingWithOptions(node, ctx);
			}

			protected override void AfterChildren(TdBegingQueryLoggingWithOptions node, TContext ctx)
			{
				owner.AfterChildrenBegingQueryLoggingWithOptions(node, ctx);
			}

			protected override void EnterNode(TdBegingQueryLoggingWithOptions node, TContext ctx)
			{
				owner.EnterNodeBegingQueryLoggingWithOptions(node, ctx);
			}

			protected override void ExitNode(TdBegingQueryLoggingWithOptions node, TContext ctx)
			{
				owner.ExitNodeBegingQueryLoggingWithOptions(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdBeginLogging. Begin and end statements each have their own delegate; the
		/// matching end statement is TdEndLogging, handled by EndLoggingDelegate below.
		/// </summary>
		private class BeginLoggingDelegate
			: AstDelegate<TdBeginLogging, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public BeginLoggingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdBeginLogging node, TContext ctx)
			{
				owner.VisitBeginLogging(node, ctx);
			}

			protected override void BeforeChildren(TdBeginLogging node, TContext ctx)
			{
				owner.BeforeChildrenBeginLogging(node, ctx);
			}

			protected override void AfterChildren(TdBeginLogging node, TContext ctx)
			{
				owner.AfterChildrenBeginLogging(node, ctx);
			}

			protected override void EnterNode(TdBeginLogging node, TContext ctx)
			{
				owner.EnterNodeBeginLogging(node, ctx);
			}

			protected override void ExitNode(TdBeginLogging node, TContext ctx)
			{
				owner.ExitNodeBeginLogging(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdBeginQueryCapture, forwarding its hooks to the BeginQueryCapture provider
		/// methods. Its end counterpart is EndQueryCaptureDelegate.
		/// </summary>
		private class BeginQueryCaptureDelegate
			: AstDelegate<TdBeginQueryCapture, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public BeginQueryCaptureDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdBeginQueryCapture node, TContext ctx)
			{
				owner.VisitBeginQueryCapture(node, ctx);
			}

			protected override void BeforeChildren(TdBeginQueryCapture node, TContext ctx)
			{
				owner.BeforeChildrenBeginQueryCapture(node, ctx);
			}

			protected override void AfterChildren(TdBeginQueryCapture node, TContext ctx)
			{
				owner.AfterChildrenBeginQueryCapture(node, ctx);
			}

			protected override void EnterNode(TdBeginQueryCapture node, TContext ctx)
			{
				owner.EnterNodeBeginQueryCapture(node, ctx);
			}

			protected override void ExitNode(TdBeginQueryCapture node, TContext ctx)
			{
				owner.ExitNodeBeginQueryCapture(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdBeginQueryLogging, the form without the WithOptions node. Its hooks go to
		/// the BeginQueryLogging provider methods.
		/// </summary>
		private class BeginQueryLoggingDelegate
			: AstDelegate<TdBeginQueryLogging, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public BeginQueryLoggingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdBeginQueryLogging node, TContext ctx)
			{
				owner.VisitBeginQueryLogging(node, ctx);
			}

			protected override void BeforeChildren(TdBeginQueryLogging node, TContext ctx)
			{
				owner.BeforeChildrenBeginQueryLogging(node, ctx);
			}

			protected override void AfterChildren(TdBeginQueryLogging node, TContext ctx)
			{
				owner.AfterChildrenBeginQueryLogging(node, ctx);
			}

			protected override void EnterNode(TdBeginQueryLogging node, TContext ctx)
			{
				owner.EnterNodeBeginQueryLogging(node, ctx);
			}

			protected override void ExitNode(TdBeginQueryLogging node, TContext ctx)
			{
				owner.ExitNodeBeginQueryLogging(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdByUsers. For node n and context c, BeforeChildren(n, c) calls
		/// owner.BeforeChildrenByUsers(n, c), and the other four hooks call their matching ByUsers
		/// methods.
		/// </summary>
		private class ByUsersDelegate
			: AstDelegate<TdByUsers, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ByUsersDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdByUsers node, TContext ctx)
			{
				owner.VisitByUsers(node, ctx);
			}

			protected override void BeforeChildren(TdByUsers node, TContext ctx)
			{
				owner.BeforeChildrenByUsers(node, ctx);
			}

			protected override void AfterChildren(TdByUsers node, TContext ctx)
			{
				owner.AfterChildrenByUsers(node, ctx);
			}

			protected override void EnterNode(TdByUsers node, TContext ctx)
			{
				owner.EnterNodeByUsers(node, ctx);
			}

			protected override void ExitNode(TdByUsers node, TContext ctx)
			{
				owner.ExitNodeByUsers(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdEndLogging. Any state opened by the provider's BeginLogging handlers can
		/// be closed only through the context or the provider, since this delegate holds nothing
		/// between calls.
		/// </summary>
		private class EndLoggingDelegate
			: AstDelegate<TdEndLogging, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EndLoggingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEndLogging node, TContext ctx)
			{
				owner.VisitEndLogging(node, ctx);
			}

			protected override void BeforeChildren(TdEndLogging node, TContext ctx)
			{
				owner.BeforeChildrenEndLogging(node, ctx);
			}

			protected override void AfterChildren(TdEndLogging node, TContext ctx)
			{
				owner.AfterChildrenEndLogging(node, ctx);
			}

			protected override void EnterNode(TdEndLogging node, TContext ctx)
			{
				owner.EnterNodeEndLogging(node, ctx);
			}

			protected override void ExitNode(TdEndLogging node, TContext ctx)
			{
				owner.ExitNodeEndLogging(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdEndQueryCapture, routing each hook to the provider method ending in
		/// EndQueryCapture.
		/// </summary>
		private class EndQueryCaptureDelegate
			: AstDelegate<TdEndQueryCapture, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EndQueryCaptureDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEndQueryCapture node, TContext ctx)
			{
				owner.VisitEndQueryCapture(node, ctx);
			}

			protected override void BeforeChildren(TdEndQueryCapture node, TContext ctx)
			{
				owner.BeforeChildrenEndQueryCapture(node, ctx);
			}

			protected override void AfterChildren(TdEndQueryCapture node, TContext ctx)
			{
				owner.AfterChildrenEndQueryCapture(node, ctx);
			}

			protected override void EnterNode(TdEndQueryCapture node, TContext ctx)
			{
				owner.EnterNodeEndQueryCapture(node, ctx);
			}

			protected override void ExitNode(TdEndQueryCapture node, TContext ctx)
			{
				owner.ExitNodeEndQueryCapture(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdEndQueryLogging. It forwards all five hooks to the EndQueryLogging
		/// provider methods with node and context unchanged.
		/// </summary>
		private class EndQueryLoggingDelegate
			: AstDelegate<TdEndQueryLogging, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EndQueryLoggingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEndQueryLogging node, TContext ctx)
			{
				owner.VisitEndQueryLogging(node, ctx);
			}

			protected override void BeforeChildren(TdEndQueryLogging node, TContext ctx)
			{
				owner.BeforeChildrenEndQueryLogging(node, ctx);
			}

			protected override void AfterChildren(TdEndQueryLogging node, TContext ctx)
			{
				owner.AfterChildrenEndQueryLogging(node, ctx);
			}

			protected override void EnterNode(TdEndQueryLogging node, TContext ctx)
			{
				owner.EnterNodeEndQueryLogging(node, ctx);
			}

			protected override void ExitNode(TdEndQueryLogging node, TContext ctx)
			{
				owner.ExitNodeEndQueryLogging(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdFlushOptionsKeyword, kept separate from the flush statement node
		/// TdFlushQueryLogging, which has its own delegate next.
		/// </summary>
		private class FlushOptionsKeywordDelegate
			: AstDelegate<TdFlushOptionsKeyword, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public FlushOptionsKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdFlushOptionsKeyword node, TContext ctx)
			{
				owner.VisitFlushOptionsKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdFlushOptionsKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFlushOptionsKeyword(node, ctx);
			}

			protected override void AfterChildren(TdFlushOptionsKeyword node, TContext ctx)
			{
				owner.AfterChildrenFlushOptionsKeyword(node, ctx);
			}

			protected override void EnterNode(TdFlushOptionsKeyword node, TContext ctx)
			{
				owner.EnterNodeFlushOptionsKeyword(node, ctx);
			}

			protected override void ExitNode(TdFlushOptionsKeyword node, TContext ctx)
			{
				owner.ExitNodeFlushOptionsKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdFlushQueryLogging. Its hooks call the FlushQueryLogging provider methods.
		/// </summary>
		private class FlushQueryLoggingDelegate
			: AstDelegate<TdFlushQueryLogging, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public FlushQueryLoggingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdFlushQueryLogging node, TContext ctx)
			{
				owner.VisitFlushQueryLogging(node, ctx);
			}

			protected override void BeforeChildren(TdFlushQueryLogging node, TContext ctx)
			{
				owner.BeforeChildrenFlushQueryLogging(node, ctx);
			}

			protected override void AfterChildren(TdFlushQueryLogging node, TContext ctx)
			{
				owner.AfterChildrenFlushQueryLogging(node, ctx);
			}

			protected override void EnterNode(TdFlushQueryLogging node, TContext ctx)
			{
				owner.EnterNodeFlushQueryLogging(node, ctx);
			}

			protected override void ExitNode(TdFlushQueryLogging node, TContext ctx)
			{
				owner.ExitNodeFlushQueryLogging(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdForConstraint. The hooks forward to the ForConstraint provider methods
		/// and perform no checks on the node's content.
		/// </summary>
		private class ForConstraintDelegate
			: AstDelegate<TdForConstraint, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ForConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdForConstraint node, TContext ctx)
			{
				owner.VisitForConstraint(node, ctx);
			}

			protected override void BeforeChildren(TdForConstraint node, TContext ctx)
			{
				owner.BeforeChildrenForConstraint(node, ctx);
			}

			protected override void AfterChildren(TdForConstraint node, TContext ctx)
			{
				owner.AfterChildrenForConstraint(node, ctx);
			}

			protected override void EnterNode(TdForConstraint node, TContext ctx)
			{
				owner.EnterNodeForConstraint(node, ctx);
			}

			protected override void ExitNode(TdForConstraint node, TContext ctx)
			{
				owner.ExitNodeForConstraint(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdOnLogAccessObjects, routing each hook to the OnLogAccessObjects provider
		/// methods.
		/// </summary>
		private class OnLogAccessObjectsDelegate
			: AstDelegate<TdOnLogAccessObjects, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public OnLogAccessObjectsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdOnLogAccessObjects node, TContext ctx)
			{
				owner.VisitOnLogAccessObjects(node, ctx);
			}

			protected override void BeforeChildren(TdOnLogAccessObjects node, TContext ctx)
			{
				owner.BeforeChildrenOnLogAccessObjects(node, ctx);
			}

			protected override void AfterChildren(TdOnLogAccessObjects node, TContext ctx)
			{
				owner.AfterChildrenOnLogAccessObjects(node, ctx);
			}

			protected override void EnterNode(TdOnLogAccessObjects node, TContext ctx)
			{
				owner.EnterNodeOnLogAccessObjects(node, ctx);
			}

			/// <summary>
			/// Exit hook for TdOnLogAccessObjects. As with every exit hook here, any exception
			/// thrown by the provider method propagates straight to the visitor, because nothing
			/// here catches it.
			/// </summary>
			protected override void ExitNode(TdOnLogAccessObjects node, TContext ctx)
			{
				owner.ExitNodeOnLogAccessObjects(node, ctx);
			}
		}

		private partial class QueryCaptureAsWorkloadDelegate
			: AstDelegate<TdQueryCaptureAsWorkload, TContext>
		{
			/// <summary>
			/// Provider reference for TdQueryCaptureAsWorkload nodes. It is set once in the
			/// constructor and used by the Visit override below.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Follows the same pattern as the other delegates: the request goes to AstDelegate and
			/// the provider is stored for forwarding.
			/// </summary>
			public QueryCaptureAsWorkloadDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The only hook overridden in this declaration. For node n and context c it calls
			/// owner.VisitQueryCaptureAsWorkload(n, c); BeforeChildren, AfterChildren, EnterNode
			/// and ExitNode are not forwarded in this class body.
			/// </summary>
			protected override void Visit(TdQueryCaptureAsWorkload node, TContext ctx)
			{
				owner.VisitQueryCaptureAsWorkload(node, ctx);
			}
		}
	}
}
