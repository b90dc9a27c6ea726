/*
 * Connects the generic tree-walk hooks of AstDelegate to named callback methods on the enclosing
 * TdDelegateProvider<TContext>, with one private nested delegate class per Td node type, such as
 * TdSetQueryBand, TdSetTimeZone or TdInsertColumnsSelect. Each delegate keeps a reference to its
 * owner provider. When the base class invokes one of the delegate's overrides, the delegate passes
 * the same node and context straight to the owner method whose name joins the hook name and the
 * node type; for example, Visit on a TdSetTimeZone becomes owner.VisitSetTimeZone. The delegates
 * store nothing but the owner, so any state built up during a walk lives in the owner or in the
 * TContext value that every hook receives unchanged. Most delegates override five hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. The ForTransactionSetQueryBand delegate
 * forwards EnterNode and ExitNode, and the InsertColumnsValuesSequence delegate forwards Visit.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext>
		: SqlDelegateProvider<TContext>
	{
		private partial class ForTransactionSetQueryBandDelegate : AstDelegate<TdForTransactionSetQueryBand, TContext>
		{
			/// <summary>
			/// Runs no code of its own before or after the forward, so all entry behaviour for
			/// TdForTransactionSetQueryBand nodes is whatever the owner's
			/// EnterNodeForTransactionSetQueryBand does with this node and ctx.
			/// </summary>
			protected override void EnterNode(TdForTransactionSetQueryBand
				node, TContext ctx)
			{
				owner.EnterNodeForTransactionSetQueryBand(node, ctx);
			}

			/// <summary>
			/// Mirrors EnterNode above. The exit hook for this node type goes to
			/// ExitNodeForTransactionSetQueryBand with the node and context unchanged.
			/// </summary>
			protected override void ExitNode(TdForTransactionSetQueryBand node,
				TContext ctx)
			{
				owner.ExitNodeForTransactionSetQueryBand(node, ctx);
			}
		}

		/// <summary>
		/// Routes each of the five hooks for TdFunctionTraceOptionEnabled nodes to the owner method
		/// with the matching prefix. For example, an AfterChildren call lands in
		/// AfterChildrenFunctionTraceOptionEnabled with the same node and ctx.
		/// </summary>
		private class FunctionTraceOptionEnabledDelegate : AstDelegate<TdFunctionTraceOptionEnabled, TContext>
		{
			/// <summary>
			/// This is the provider that receives every forwarded call. It is readonly and set once
			/// by the constructor, so it stays fixed for the delegate's lifetime, and it must be
			/// non-null because every hook dereferences it.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// The request argument goes untouched to the AstDelegate base constructor, and this
			/// class never reads it. Only owner is kept locally.
			/// </summary>
			public FunctionTraceOptionEnabledDelegate(TdDelegateProvider<TContext>
				owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node arrives already typed as TdFunctionTraceOptionEnabled through the base
			/// class's generic parameter, so it is passed on with no cast or check.
			/// </summary>
			protected override void Visit(TdFunctionTraceOptionEnabled node,
				TContext ctx)
			{
				owner.VisitFunctionTraceOptionEnabled(node, ctx);
			}

			protected override void
				BeforeChildren(TdFunctionTraceOptionEnabled node, TContext ctx)
			{
				owner.BeforeChildrenFunctionTraceOptionEnabled(node, ctx);
			}

			protected override void
				AfterChildren(TdFunctionTraceOptionEnabled node, TContext ctx)
			{
				owner.AfterChildrenFunctionTraceOptionEnabled(node, ctx);
			}

			protected override void EnterNode(TdFunctionTraceOptionEnabled node,
				TContext ctx)
			{
				owner.EnterNodeFunctionTraceOptionEnabled(node, ctx);
			}

			protected override void ExitNode(TdFunctionTraceOptionEnabled node,
				TContext ctx)
			{
				owner.ExitNodeFunctionTraceOptionEnabled(node, ctx);
			}
		}

		/// <summary>
		/// Same forwarding pattern as the enabled-option delegate, but for TdFunctionTraceOptionOff
		/// nodes. Each hook calls the owner method named after the hook plus
		/// FunctionTraceOptionOff.
		/// </summary>
		private class FunctionTraceOptionOffDelegate : AstDelegate<TdFunctionTraceOptionOff, TContext>
		{
			/// <summary>
			/// This is the owner provider whose FunctionTraceOptionOff callbacks receive all five
			/// hooks. A null value would make the first hook call throw NullReferenceException.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the owner and gives request to the base class, which is the only place it is
			/// used.
			/// </summary>
			public FunctionTraceOptionOffDelegate(TdDelegateProvider<TContext>
				owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdFunctionTraceOptionOff node, TContext
				ctx)
			{
				owner.VisitFunctionTraceOptionOff(node, ctx);
			}

			/// <summary>
			/// Anything the owner does in BeforeChildrenFunctionTraceOptionOff depends only on the
			/// node and ctx passed here, because the delegate adds no state of its own.
			/// </summary>
			protected override void BeforeChildren(TdFunctionTraceOptionOff node,
				TContext ctx)
			{
				owner.BeforeChildrenFunctionTraceOptionOff(node, ctx);
			}

			protected override void AfterChildren(TdFunctionTraceOptionOff node,
				TContext ctx)
			{
				owner.AfterChildrenFunctionTraceOptionOff(node, ctx);
			}

			protected override void EnterNode(TdFunctionTraceOptionOff node, TContext
				ctx)
			{
				owner.EnterNodeFunctionTraceOptionOff(node, ctx);
			}

			protected override void ExitNode(TdFunctionTraceOptionOff node, TContext
				ctx)
			{
				owner.ExitNodeFunctionTraceOptionOff(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdIsolationLevelReadUncommitedAcronym nodes to the owner methods
		/// that carry that exact node name, including its spelling. Renaming the node type means
		/// renaming all five owner methods to match.
		/// </summary>
		private class IsolationLevelReadUncommitedAcronymDelegate : AstDelegate<TdIsolationLevelReadUncommitedAcronym, TContext>
		{
			/// <summary>
			/// This is the provider that implements the IsolationLevelReadUncommitedAcronym
			/// callbacks. Being readonly, it cannot be swapped after construction.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public IsolationLevelReadUncommitedAcronymDelegate(TdDelegateProvider
				<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit goes to VisitIsolationLevelReadUncommitedAcronym. The ctx value is the same
			/// object the caller passed in, so any change the owner makes to a reference-type
			/// context is visible to later hooks.
			/// </summary>
			protected override void Visit(TdIsolationLevelReadUncommitedAcronym node,
				TContext ctx)
			{
				owner.VisitIsolationLevelReadUncommitedAcronym(node, ctx);
			}

			protected override void BeforeChildren(TdIsolationLevelReadUncommitedAcronym
				node, TContext ctx)
			{
				owner.BeforeChildrenIsolationLevelReadUncommitedAcronym(node, ctx);
			}

			protected override void AfterChildren(TdIsolationLevelReadUncommitedAcronym
				node, TContext ctx)
			{
				owner.AfterChildrenIsolationLevelReadUncommitedAcronym(node, ctx);
			}

			protected override void EnterNode(TdIsolationLevelReadUncommitedAcronym
				node, TContext ctx)
			{
				owner.EnterNodeIsolationLevelReadUncommitedAcronym(node, ctx);
			}

			protected override void ExitNode(TdIsolationLevelReadUncommitedAcronym node,
				TContext ctx)
			{
				owner.ExitNodeIsolationLevelReadUncommitedAcronym(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdIsolationLevelSerializableAcronym nodes. Its structure matches
		/// the read-uncommitted delegate above, differing only in the node type and in the owner
		/// method suffix.
		/// </summary>
		private class IsolationLevelSerializableAcronymDelegate : AstDelegate<TdIsolationLevelSerializableAcronym, TContext>
		{
			/// <summary>
			/// This is the target provider for the IsolationLevelSerializableAcronym callbacks. It
			/// must be non-null, since each override calls through it directly.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public IsolationLevelSerializableAcronymDelegate(TdDelegateProvider
				<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdIsolationLevelSerializableAcronym node,
				TContext ctx)
			{
				owner.VisitIsolationLevelSerializableAcronym(node, ctx);
			}

			/// <summary>
			/// The pre-children hook is handed over as is. The owner decides what, if anything, to
			/// do before this node's children are processed.
			/// </summary>
			protected override void BeforeChildren(TdIsolationLevelSerializableAcronym
				node, TContext ctx)
			{
				owner.BeforeChildrenIsolationLevelSerializableAcronym(node, ctx);
			}

			protected override void AfterChildren(TdIsolationLevelSerializableAcronym
				node, TContext ctx)
			{
				owner.AfterChildrenIsolationLevelSerializableAcronym(node, ctx);
			}

			protected override void EnterNode(TdIsolationLevelSerializableAcronym
				node, TContext ctx)
			{
				owner.EnterNodeIsolationLevelSerializableAcronym(node, ctx);
			}

			protected override void ExitNode(TdIsolationLevelSerializableAcronym node,
				TContext ctx)
			{
				owner.ExitNodeIsolationLevelSerializableAcronym(node, ctx);
			}
		}
		/// <summary>
		/// Forwards each hook for TdRequestKeyword nodes to the owner's RequestKeyword callbacks,
		/// keeping the node and context exactly as received.
		/// </summary>
		private class RequestKeywordDelegate : AstDelegate<TdRequestKeyword, TContext>
		{
			/// <summary>
			/// This is the owner reference shared by all five RequestKeyword forwards. It is
			/// assigned once in the constructor.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public RequestKeywordDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit maps to VisitRequestKeyword. No return value comes back, so results can only
			/// travel through the owner or ctx.
			/// </summary>
			protected override void Visit(TdRequestKeyword node, TContext ctx)
			{
				owner.VisitRequestKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdRequestKeyword node, TContext
				ctx)
			{
				owner.BeforeChildrenRequestKeyword(node, ctx);
			}

			protected override void AfterChildren(TdRequestKeyword node, TContext ctx)
			{
				owner.AfterChildrenRequestKeyword(node, ctx);
			}

			protected override void EnterNode(TdRequestKeyword node, TContext ctx)
			{
				owner.EnterNodeRequestKeyword(node, ctx);
			}

			protected override void ExitNode(TdRequestKeyword node, TContext ctx)
			{
				owner.ExitNodeRequestKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the hooks for TdSessionKeyword nodes to the owner methods ending in
		/// SessionKeyword.
		/// </summary>
		private class SessionKeywordDelegate : AstDelegate<TdSessionKeyword, TContext>
		{
			/// <summary>
			/// This is the provider that receives the SessionKeyword callbacks. Every override
			/// dereferences it, so it must be set before any hook runs.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SessionKeywordDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSessionKeyword node, TContext ctx)
			{
				owner.VisitSessionKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdSessionKeyword node, TContext
				ctx)
			{
				owner.BeforeChildrenSessionKeyword(node, ctx);
			}

			protected override void AfterChildren(TdSessionKeyword node, TContext ctx)
			{
				owner.AfterChildrenSessionKeyword(node, ctx);
			}

			protected override void EnterNode(TdSessionKeyword node, TContext ctx)
			{
				owner.EnterNodeSessionKeyword(node, ctx);
			}

			protected override void ExitNode(TdSessionKeyword node, TContext ctx)
			{
				owner.ExitNodeSessionKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetQueryBand nodes. This delegate is separate from the
		/// ForTransactionSetQueryBand delegate, so each node type reaches its own set of owner
		/// methods.
		/// </summary>
		private class SetQueryBandDelegate : AstDelegate<TdSetQueryBand, TContext>
		{
			/// <summary>
			/// This is the owner whose SetQueryBand callbacks implement the real behaviour for this
			/// node type.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetQueryBandDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit becomes VisitSetQueryBand with an unchanged node and ctx.
			/// </summary>
			protected override void Visit(TdSetQueryBand node, TContext ctx)
			{
				owner.VisitSetQueryBand(node, ctx);
			}

			protected override void BeforeChildren(TdSetQueryBand node, TContext ctx)
			{
				owner.BeforeChildrenSetQueryBand(node, ctx);
			}

			protected override void AfterChildren(TdSetQueryBand node, TContext ctx)
			{
				owner.AfterChildrenSetQueryBand(node, ctx);
			}

			protected override void EnterNode(TdSetQueryBand node, TContext ctx)
			{
				owner.EnterNodeSetQueryBand(node, ctx);
			}

			protected override void ExitNode(TdSetQueryBand node, TContext ctx)
			{
				owner.ExitNodeSetQueryBand(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionAccount nodes to the SetSessionAccount callbacks on
		/// the owner.
		/// </summary>
		private class SetSessionAccountDelegate : AstDelegate<TdSetSessionAccount, TContext>
		{
			/// <summary>
			/// This is the target provider for the SetSessionAccount callbacks. It is readonly once
			/// the constructor has run.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionAccountDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionAccount node, TContext ctx)
			{
				owner.VisitSetSessionAccount(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionAccount node, TContext
				ctx)
			{
				owner.BeforeChildrenSetSessionAccount(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionAccount node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionAccount(node, ctx);
			}

			protected override void EnterNode(TdSetSessionAccount node, TContext ctx)
			{
				owner.EnterNodeSetSessionAccount(node, ctx);
			}

			protected override void ExitNode(TdSetSessionAccount node, TContext ctx)
			{
				owner.ExitNodeSetSessionAccount(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionCalendar nodes. Each override calls the owner method
		/// made from the hook name plus SetSessionCalendar.
		/// </summary>
		private class SetSessionCalendarDelegate : AstDelegate<TdSetSessionCalendar, TContext>
		{
			/// <summary>
			/// This is the owner that receives the SetSessionCalendar callbacks. It must be
			/// non-null for any hook to succeed.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionCalendarDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionCalendar node, TContext ctx)
			{
				owner.VisitSetSessionCalendar(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionCalendar node, TContext
				ctx)
			{
				owner.BeforeChildrenSetSessionCalendar(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionCalendar node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionCalendar(node, ctx);
			}

			protected override void EnterNode(TdSetSessionCalendar node, TContext ctx)
			{
				owner.EnterNodeSetSessionCalendar(node, ctx);
			}

			protected override void ExitNode(TdSetSessionCalendar node, TContext ctx)
			{
				owner.ExitNodeSetSessionCalendar(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionCollation nodes to the matching SetSessionCollation
		/// owner callbacks.
		/// </summary>
		private class SetSessionCollationDelegate : AstDelegate<TdSetSessionCollation, TContext>
		{
			/// <summary>
			/// This is the provider reference used by all five SetSessionCollation forwards.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionCollationDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionCollation node, TContext ctx)
			{
				owner.VisitSetSessionCollation(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionCollation node, TContext
				ctx)
			{
				owner.BeforeChildrenSetSessionCollation(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionCollation node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionCollation(node, ctx);
			}

			protected override void EnterNode(TdSetSessionCollation node, TContext
				ctx)
			{
				owner.EnterNodeSetSessionCollation(node, ctx);
			}

			protected override void ExitNode(TdSetSessionCollation node, TContext ctx)
			{
				owner.ExitNodeSetSessionCollation(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionConstraint nodes. The delegate carries no logic, so
		/// changing how these nodes are handled means changing the owner's SetSessionConstraint
		/// methods.
		/// </summary>
		private class SetSessionConstraintDelegate : AstDelegate<TdSetSessionConstraint, TContext>
		{
			/// <summary>
			/// This is the owner whose SetSessionConstraint callbacks run for each hook. It is set
			/// once in the constructor.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionConstraintDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionConstraint node, TContext ctx)
			{
				owner.VisitSetSessionConstraint(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionConstraint node,
				TContext ctx)
			{
				owner.BeforeChildrenSetSessionConstraint(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionConstraint node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionConstraint(node, ctx);
			}

			protected override void EnterNode(TdSetSessionConstraint node, TContext
				ctx)
			{
				owner.EnterNodeSetSessionConstraint(node, ctx);
			}

			protected override void ExitNode(TdSetSessionConstraint node, TContext ctx)
			{
				owner.ExitNodeSetSessionConstraint(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionDataBase nodes to the owner methods ending in
		/// SetSessionDataBase, with that exact casing.
		/// </summary>
		private class SetSessionDataBaseDelegate : AstDelegate<TdSetSessionDataBase, TContext>
		{
			/// <summary>
			/// This is the provider that handles the SetSessionDataBase callbacks.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionDataBaseDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionDataBase node, TContext ctx)
			{
				owner.VisitSetSessionDataBase(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionDataBase node, TContext
				ctx)
			{
				owner.BeforeChildrenSetSessionDataBase(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionDataBase node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionDataBase(node, ctx);
			}

			protected override void EnterNode(TdSetSessionDataBase node, TContext ctx)
			{
				owner.EnterNodeSetSessionDataBase(node, ctx);
			}

			protected override void ExitNode(TdSetSessionDataBase node, TContext ctx)
			{
				owner.ExitNodeSetSessionDataBase(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionDateform nodes to the owner's SetSessionDateform
		/// callbacks.
		/// </summary>
		private class SetSessionDateformDelegate : AstDelegate<TdSetSessionDateform, TContext>
		{
			/// <summary>
			/// This is the target provider for the SetSessionDateform callbacks. Every override
			/// dereferences it.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionDateformDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionDateform node, TContext ctx)
			{
				owner.VisitSetSessionDateform(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionDateform node, TContext
				ctx)
			{
				owner.BeforeChildrenSetSessionDateform(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionDateform node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionDateform(node, ctx);
			}

			protected override void EnterNode(TdSetSessionDateform node, TContext ctx)
			{
				owner.EnterNodeSetSessionDateform(node, ctx);
			}

			protected override void ExitNode(TdSetSessionDateform node, TContext ctx)
			{
				owner.ExitNodeSetSessionDateform(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionDebugFunction nodes. For example, ExitNode on such a
		/// node calls owner.ExitNodeSetSessionDebugFunction(node, ctx).
		/// </summary>
		private class SetSessionDebugFunctionDelegate : AstDelegate<TdSetSessionDebugFunction, TContext>
		{
			/// <summary>
			/// This is the owner receiving the SetSessionDebugFunction callbacks. It is readonly,
			/// so one delegate instance always serves the same provider.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionDebugFunctionDelegate(TdDelegateProvider<TContext>
				owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionDebugFunction node, TContext
				ctx)
			{
				owner.VisitSetSessionDebugFunction(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionDebugFunction node,
				TContext ctx)
			{
				owner.BeforeChildrenSetSessionDebugFunction(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionDebugFunction node,
				TContext ctx)
			{
				owner.AfterChildrenSetSessionDebugFunction(node, ctx);
			}

			protected override void EnterNode(TdSetSessionDebugFunction node,
				TContext ctx)
			{
				owner.EnterNodeSetSessionDebugFunction(node, ctx);
			}

			protected override void ExitNode(TdSetSessionDebugFunction node, TContext
				ctx)
			{
				owner.ExitNodeSetSessionDebugFunction(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionDotNotation nodes to the owner methods ending in
		/// SetSessionDotNotation.
		/// </summary>
		private class SetSessionDotNotationDelegate : AstDelegate<TdSetSessionDotNotation, TContext>
		{
			/// <summary>
			/// This is the provider that implements the SetSessionDotNotation callbacks.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionDotNotationDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionDotNotation node, TContext ctx)
			{
				owner.VisitSetSessionDotNotation(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionDotNotation node,
				TContext ctx)
			{
				owner.BeforeChildrenSetSessionDotNotation(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionDotNotation node, TContext
				ctx)
			{
				owner.AfterChildrenSetSessionDotNotation(node, ctx);
			}

			protected override void EnterNode(TdSetSessionDotNotation node, TContext
				ctx)
			{
				owner.EnterNodeSetSessionDotNotation(node, ctx);
			}

			protected override void ExitNode(TdSetSessionDotNotation node, TContext
				ctx)
			{
				owner.ExitNodeSetSessionDotNotation(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionForIsolatedLoading nodes to the owner's
		/// SetSessionForIsolatedLoading callbacks, unchanged.
		/// </summary>
		private class SetSessionForIsolatedLoadingDelegate : AstDelegate<TdSetSessionForIsolatedLoading, TContext>
		{
			/// <summary>
			/// This is the owner reference for the SetSessionForIsolatedLoading forwards. It is
			/// assigned once in the constructor.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionForIsolatedLoadingDelegate(TdDelegateProvider<TContext>
				owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionForIsolatedLoading node,
				TContext ctx)
			{
				owner.VisitSetSessionForIsolatedLoading(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionForIsolatedLoading
				node, TContext ctx)
			{
				owner.BeforeChildrenSetSessionForIsolatedLoading(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionForIsolatedLoading node,
				TContext ctx)
			{
				owner.AfterChildrenSetSessionForIsolatedLoading(node, ctx);
			}

			protected override void EnterNode(TdSetSessionForIsolatedLoading node,
				TContext ctx)
			{
				owner.EnterNodeSetSessionForIsolatedLoading(node, ctx);
			}

			protected override void ExitNode(TdSetSessionForIsolatedLoading node,
				TContext ctx)
			{
				owner.ExitNodeSetSessionForIsolatedLoading(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetSessionFunctionTrace nodes. The option nodes
		/// FunctionTraceOptionEnabled and FunctionTraceOptionOff each have their own delegate, so
		/// each node type is dispatched separately.
		/// </summary>
		private class SetSessionFunctionTraceDelegate : AstDelegate<TdSetSessionFunctionTrace, TContext>
		{
			/// <summary>
			/// This is the provider receiving the SetSessionFunctionTrace callbacks.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetSessionFunctionTraceDelegate(TdDelegateProvider<TContext>
				owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetSessionFunctionTrace node, TContext
				ctx)
			{
				owner.VisitSetSessionFunctionTrace(node, ctx);
			}

			protected override void BeforeChildren(TdSetSessionFunctionTrace node,
				TContext ctx)
			{
				owner.BeforeChildrenSetSessionFunctionTrace(node, ctx);
			}

			protected override void AfterChildren(TdSetSessionFunctionTrace node,
				TContext ctx)
			{
				owner.AfterChildrenSetSessionFunctionTrace(node, ctx);
			}

			protected override void EnterNode(TdSetSessionFunctionTrace node,
				TContext ctx)
			{
				owner.EnterNodeSetSessionFunctionTrace(node, ctx);
			}

			protected override void ExitNode(TdSetSessionFunctionTrace node, TContext
				ctx)
			{
				owner.ExitNodeSetSessionFunctionTrace(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetTimeZone nodes. The Expr, Local, String and User variants
		/// below each reach separate owner methods rather than these SetTimeZone ones.
		/// </summary>
		private class SetTimeZoneDelegate : AstDelegate<TdSetTimeZone, TContext>
		{
			/// <summary>
			/// This is the owner whose SetTimeZone callbacks run for this node type. It must be
			/// non-null.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetTimeZoneDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetTimeZone node, TContext ctx)
			{
				owner.VisitSetTimeZone(node, ctx);
			}

			protected override void BeforeChildren(TdSetTimeZone node, TContext ctx)
			{
				owner.BeforeChildrenSetTimeZone(node, ctx);
			}

			protected override void AfterChildren(TdSetTimeZone node, TContext ctx)
			{
				owner.AfterChildrenSetTimeZone(node, ctx);
			}

			protected override void EnterNode(TdSetTimeZone node, TContext ctx)
			{
				owner.EnterNodeSetTimeZone(node, ctx);
			}

			protected override void ExitNode(TdSetTimeZone node, TContext ctx)
			{
				owner.ExitNodeSetTimeZone(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetTimeZoneExpr nodes to the owner methods ending in
		/// SetTimeZoneExpr.
		/// </summary>
		private class SetTimeZoneExprDelegate : AstDelegate<TdSetTimeZoneExpr, TContext>
		{
			/// <summary>
			/// This is the provider for the SetTimeZoneExpr callbacks. It is readonly after
			/// construction.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetTimeZoneExprDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetTimeZoneExpr node, TContext ctx)
			{
				owner.VisitSetTimeZoneExpr(node, ctx);
			}

			protected override void BeforeChildren(TdSetTimeZoneExpr node, TContext
				ctx)
			{
				owner.BeforeChildrenSetTimeZoneExpr(node, ctx);
			}

			protected override void AfterChildren(TdSetTimeZoneExpr node, TContext ctx)
			{
				owner.AfterChildrenSetTimeZoneExpr(node, ctx);
			}

			protected override void EnterNode(TdSetTimeZoneExpr node, TContext ctx)
			{
				owner.EnterNodeSetTimeZoneExpr(node, ctx);
			}

			protected override void ExitNode(TdSetTimeZoneExpr node, TContext ctx)
			{
				owner.ExitNodeSetTimeZoneExpr(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetTimeZoneLocal nodes to the owner's SetTimeZoneLocal
		/// callbacks.
		/// </summary>
		private class SetTimeZoneLocalDelegate : AstDelegate<TdSetTimeZoneLocal, TContext>
		{
			/// <summary>
			/// This is the owner reference used by every SetTimeZoneLocal forward.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetTimeZoneLocalDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetTimeZoneLocal node, TContext ctx)
			{
				owner.VisitSetTimeZoneLocal(node, ctx);
			}

			protected override void BeforeChildren(TdSetTimeZoneLocal node, TContext
				ctx)
			{
				owner.BeforeChildrenSetTimeZoneLocal(node, ctx);
			}

			protected override void AfterChildren(TdSetTimeZoneLocal node, TContext
				ctx)
			{
				owner.AfterChildrenSetTimeZoneLocal(node, ctx);
			}

			protected override void EnterNode(TdSetTimeZoneLocal node, TContext ctx)
			{
				owner.EnterNodeSetTimeZoneLocal(node, ctx);
			}

			protected override void ExitNode(TdSetTimeZoneLocal node, TContext ctx)
			{
				owner.ExitNodeSetTimeZoneLocal(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetTimeZoneString nodes to the owner methods ending in
		/// SetTimeZoneString.
		/// </summary>
		private class SetTimeZoneStringDelegate : AstDelegate<TdSetTimeZoneString, TContext>
		{
			/// <summary>
			/// This is the provider implementing the SetTimeZoneString callbacks.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetTimeZoneStringDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetTimeZoneString node, TContext ctx)
			{
				owner.VisitSetTimeZoneString(node, ctx);
			}

			protected override void BeforeChildren(TdSetTimeZoneString node, TContext
				ctx)
			{
				owner.BeforeChildrenSetTimeZoneString(node, ctx);
			}

			protected override void AfterChildren(TdSetTimeZoneString node, TContext
				ctx)
			{
				owner.AfterChildrenSetTimeZoneString(node, ctx);
			}

			protected override void EnterNode(TdSetTimeZoneString node, TContext ctx)
			{
				owner.EnterNodeSetTimeZoneString(node, ctx);
			}

			protected override void ExitNode(TdSetTimeZoneString node, TContext ctx)
			{
				owner.ExitNodeSetTimeZoneString(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSetTimeZoneUser nodes to the owner's SetTimeZoneUser callbacks,
		/// with the same node and ctx.
		/// </summary>
		private class SetTimeZoneUserDelegate : AstDelegate<TdSetTimeZoneUser, TContext>
		{
			/// <summary>
			/// This is the owner receiving the SetTimeZoneUser callbacks. It is assigned once in
			/// the constructor.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SetTimeZoneUserDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetTimeZoneUser node, TContext ctx)
			{
				owner.VisitSetTimeZoneUser(node, ctx);
			}

			protected override void BeforeChildren(TdSetTimeZoneUser node, TContext
				ctx)
			{
				owner.BeforeChildrenSetTimeZoneUser(node, ctx);
			}

			protected override void AfterChildren(TdSetTimeZoneUser node, TContext
				ctx)
			{
				owner.AfterChildrenSetTimeZoneUser(node, ctx);
			}

			protected override void EnterNode(TdSetTimeZoneUser node, TContext ctx)
			{
				owner.EnterNodeSetTimeZoneUser(node, ctx);
			}

			protected override void ExitNode(TdSetTimeZoneUser node, TContext ctx)
			{
				owner.ExitNodeSetTimeZoneUser(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for TdSSKeyword nodes to the owner methods ending in SSKeyword, using
		/// the node name as it stands.
		/// </summary>
		private class SSKeywordDelegate : AstDelegate<TdSSKeyword, TContext>
		{
			/// <summary>
			/// This is the provider for the SSKeyword callbacks. Every override dereferences it.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public SSKeywordDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSSKeyword node, TContext ctx)
			{
				owner.VisitSSKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdSSKeyword node, TContext ctx)
			{
				owner.BeforeChildrenSSKeyword(node, ctx);
			}

			protected override void AfterChildren(TdSSKeyword node, TContext ctx)
			{
				owner.AfterChildrenSSKeyword(node, ctx);
			}

			protected override void EnterNode(TdSSKeyword node, TContext ctx)
			{
				owner.EnterNodeSSKeyword(node, ctx);
			}

			protected override void ExitNode(TdSSKeyword node, TContext ctx)
			{
				owner.ExitNodeSSKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the hooks for TdColumnNamesSequence nodes to the owner's ColumnNamesSequence
		/// callbacks.
		/// </summary>
		private class ColumnNamesSequenceDelegate : AstDelegate<TdColumnNamesSequence, TContext>
		{
			/// <summary>
			/// This is the owner reference used by the five ColumnNamesSequence forwards.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public ColumnNamesSequenceDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdColumnNamesSequence node, TContext ctx)
			{
				owner.VisitColumnNamesSequence(node, ctx);
			}

			protected override void BeforeChildren(TdColumnNamesSequence node, TContext
				ctx)
			{
				owner.BeforeChildrenColumnNamesSequence(node, ctx);
			}

			protected override void AfterChildren(TdColumnNamesSequence node, TContext
				ctx)
			{
				owner.AfterChildrenColumnNamesSequence(node, ctx);
			}

			protected override void EnterNode(TdColumnNamesSequence node, TContext
				ctx)
			{
				owner.EnterNodeColumnNamesSequence(node, ctx);
			}

			protected override void ExitNode(TdColumnNamesSequence node, TContext ctx)
			{
				owner.ExitNodeColumnNamesSequence(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the hooks for TdExpressionSequence nodes to the owner methods ending in
		/// ExpressionSequence.
		/// </summary>
		private class ExpressionSequenceDelegate : AstDelegate<TdExpressionSequence, TContext>
		{
			/// <summary>
			/// This is the provider implementing the ExpressionSequence callbacks. It is readonly
			/// once set.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public ExpressionSequenceDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExpressionSequence node, TContext ctx)
			{
				owner.VisitExpressionSequence(node, ctx);
			}

			protected override void BeforeChildren(TdExpressionSequence node, TContext
				ctx)
			{
				owner.BeforeChildrenExpressionSequence(node, ctx);
			}

			protected override void AfterChildren(TdExpressionSequence node, TContext
				ctx)
			{
				owner.AfterChildrenExpressionSequence(node, ctx);
			}

			protected override void EnterNode(TdExpressionSequence node, TContext ctx)
			{
				owner.EnterNodeExpressionSequence(node, ctx);
			}

			protected override void ExitNode(TdExpressionSequence node, TContext ctx)
			{
				owner.ExitNodeExpressionSequence(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the hooks for TdInsertColumnsSelect nodes to the owner's InsertColumnsSelect
		/// callbacks, with no filtering or reordering.
		/// </summary>
		private class InsertColumnsSelectDelegate : AstDelegate<TdInsertColumnsSelect, TContext>
		{
			/// <summary>
			/// This is the owner whose InsertColumnsSelect callbacks handle this node type.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public InsertColumnsSelectDelegate(TdDelegateProvider<TContext> owner,
				VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdInsertColumnsSelect node, TContext ctx)
			{
				owner.VisitInsertColumnsSelect(node, ctx);
			}

			protected override void BeforeChildren(TdInsertColumnsSelect node, TContext
				ctx)
			{
				owner.BeforeChildrenInsertColumnsSelect(node, ctx);
			}

			protected override void AfterChildren(TdInsertColumnsSelect node, TContext
				ctx)
			{
				owner.AfterChildrenInsertColumnsSelect(node, ctx);
			}

			protected override void EnterNode(TdInsertColumnsSelect node, TContext ctx)
			{
				owner.EnterNodeInsertColumnsSelect(node, ctx);
			}

			protected override void ExitNode(TdInsertColumnsSelect node, TContext ctx)
			{
				owner.ExitNodeInsertColumnsSelect(node, ctx);
			}
		}
		private partial class InsertColumnsValuesSequenceDelegate : AstDelegate<TdInsertColumnsValuesSequence, TContext>
		{
			/// <summary>
			/// This is the owner provider for TdInsertColumnsValuesSequence nodes. It is set once
			/// by the constructor below and used by the Visit forward.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public InsertColumnsValuesSequenceDelegate(TdDelegateProvider<TContext>
				owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit on a TdInsertColumnsValuesSequence node calls
			/// owner.VisitInsertColumnsValuesSequence with the same node and context.
			/// </summary>
			protected override void Visit(TdInsertColumnsValuesSequence node,
				TContext ctx)
			{
				owner.VisitInsertColumnsValuesSequence(node, ctx);
			}
		}
	}
}
