/*
 * Routes traversal callbacks for trigger, action-time and data-type AST nodes back to the
 * enclosing SqlDelegateProvider. Each nested class binds one Sql node type through
 * AstDelegate<TNode, TContext>. When the visitor framework calls one of its hooks (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) with a typed node and a context, the class
 * passes both unchanged to the owner method whose name joins the hook name and the node type. The
 * only state a delegate keeps here is its owner reference; the VisitorRequest goes to the base
 * class. Since ctx flows through untouched, any state shared across nodes lives in TContext or in
 * the owner.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
		// AfterActionTime
		private partial class AfterActionTimeDelegate : AstDelegate<SqlAfterActionTime, TContext>
		{
			/// <summary>
			/// Takes the provider that implements the per-node callbacks, plus the VisitorRequest,
			/// which only the base class consumes. Nothing is checked here, so a null owner only
			/// shows up as a NullReferenceException on the first hook call.
			/// </summary>
			public AfterActionTimeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				// This is the only assignment of owner in this class, and every hook below reads
				// it.
				this.owner = owner;
			}
			/// <summary>
			/// Passes the same node and ctx references on. Anything the owner stores in ctx is
			/// visible to later hooks on other nodes, while the delegate itself adds no behaviour.
			/// </summary>
			protected override void Visit(SqlAfterActionTime node, TContext ctx)
			{
				owner.VisitAfterActionTime(node, ctx);
			}
			/// <summary>
			/// This class is nested inside SqlDelegateProvider, so it may call the owner's per-node
			/// methods even when they are private or protected. That keeps those callbacks off the
			/// provider's public surface.
			/// </summary>
			protected override void BeforeChildren(SqlAfterActionTime node, TContext ctx)
			{
				owner.BeforeChildrenAfterActionTime(node, ctx);
			}
			/// <summary>
			/// Each hook must call the owner method with the matching hook name. For example,
			/// calling BeforeChildrenAfterActionTime here would still compile, because every call
			/// takes the same (node, ctx) arguments, but it would run the wrong callback.
			/// </summary>
			protected override void AfterChildren(SqlAfterActionTime node, TContext ctx)
			{
				owner.AfterChildrenAfterActionTime(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode forward separately, so any pairing between them, such as
			/// pushing onto ctx on enter and popping on exit, has to be kept by the owner methods.
			/// </summary>
			protected override void EnterNode(SqlAfterActionTime node, TContext ctx)
			{
				owner.EnterNodeAfterActionTime(node, ctx);
			}
			protected override void ExitNode(SqlAfterActionTime node, TContext ctx)
			{
				owner.ExitNodeAfterActionTime(node, ctx);
			}
		}

		// BeforeActionTime
		private class BeforeActionTimeDelegate : AstDelegate<SqlBeforeActionTime, TContext>
		{
			/// <summary>
			/// The field is readonly, so the delegate stays bound to the provider it was built
			/// with. Serving another provider means creating a new delegate.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// base(request) runs before this body, so owner is still null while the base
			/// constructor executes. Any hook reached from inside that call would fail on its owner
			/// call.
			/// </summary>
			public BeforeActionTimeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlBeforeActionTime node, TContext ctx)
			{
				// A SqlBeforeActionTime node given to Visit reaches owner.VisitBeforeActionTime as
				// the same typed instance with no cast. AstDelegate's first type argument fixes
				// the node type of every override in this class.
				owner.VisitBeforeActionTime(node, ctx);
			}
			protected override void BeforeChildren(SqlBeforeActionTime node, TContext ctx)
			{
				owner.BeforeChildrenBeforeActionTime(node, ctx);
			}
			protected override void AfterChildren(SqlBeforeActionTime node, TContext ctx)
			{
				// The call order between AfterChildren and the other hooks is set by AstDelegate,
				// not here. Owner code must not assume an order beyond what that base class
				// guarantees.
				owner.AfterChildrenBeforeActionTime(node, ctx);
			}
			protected override void EnterNode(SqlBeforeActionTime node, TContext ctx)
			{
				owner.EnterNodeBeforeActionTime(node, ctx);
			}
			protected override void ExitNode(SqlBeforeActionTime node, TContext ctx)
			{
				owner.ExitNodeBeforeActionTime(node, ctx);
			}
		}

		// InsteadOfActionTime
		private class InsteadOfActionTimeDelegate : AstDelegate<SqlInsteadOfActionTime, TContext>
		{
			/// <summary>
			/// This is the only field the class declares. One instance can therefore serve many
			/// SqlInsteadOfActionTime nodes, provided per-node data is kept in ctx rather than on
			/// the delegate.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor has the same shape as its sibling delegates: the provider is stored
			/// for forwarding, and the request is handed up unchanged.
			/// </summary>
			public InsteadOfActionTimeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlInsteadOfActionTime node, TContext ctx)
			{
				// The return type is void, so results from owner.VisitInsteadOfActionTime can only
				// travel back through ctx or through the owner's own state.
				owner.VisitInsteadOfActionTime(node, ctx);
			}
			protected override void BeforeChildren(SqlInsteadOfActionTime node, TContext ctx)
			{
				owner.BeforeChildrenInsteadOfActionTime(node, ctx);
			}
			protected override void AfterChildren(SqlInsteadOfActionTime node, TContext ctx)
			{
				owner.AfterChildrenInsteadOfActionTime(node, ctx);
			}
			protected override void EnterNode(SqlInsteadOfActionTime node, TContext ctx)
			{
				owner.EnterNodeInsteadOfActionTime(node, ctx);
			}
			protected override void ExitNode(SqlInsteadOfActionTime node, TContext ctx)
			{
				owner.ExitNodeInsteadOfActionTime(node, ctx);
			}
		}

		// BeginAtomicTriggeredStatement
		private class BeginAtomicTriggeredStatementDelegate : AstDelegate<SqlBeginAtomicTriggeredStatement, TContext>
		{
			/// <summary>
			/// The owner reference is captured once per delegate. Creating a delegate with one
			/// provider and running it against another provider's traversal still calls back into
			/// the first one.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			public BeginAtomicTriggeredStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlBeginAtomicTriggeredStatement node, TContext ctx)
			{
				// For a SqlBeginAtomicTriggeredStatement node, Visit forwards to
				// owner.VisitBeginAtomicTriggeredStatement with the same node and ctx. The
				// delegate does no filtering, so every call the framework makes reaches the owner.
				owner.VisitBeginAtomicTriggeredStatement(node, ctx);
			}
			protected override void BeforeChildren(SqlBeginAtomicTriggeredStatement node, TContext ctx)
			{
				owner.BeforeChildrenBeginAtomicTriggeredStatement(node, ctx);
			}
			protected override void AfterChildren(SqlBeginAtomicTriggeredStatement node, TContext ctx)
			{
				owner.AfterChildrenBeginAtomicTriggeredStatement(node, ctx);
			}
			protected override void EnterNode(SqlBeginAtomicTriggeredStatement node, TContext ctx)
			{
				// An exception thrown by owner.EnterNodeBeginAtomicTriggeredStatement is not
				// caught here. It propagates straight into the visitor framework.
				owner.EnterNodeBeginAtomicTriggeredStatement(node, ctx);
			}
			protected override void ExitNode(SqlBeginAtomicTriggeredStatement node, TContext ctx)
			{
				owner.ExitNodeBeginAtomicTriggeredStatement(node, ctx);
			}
		}

		// CreateTrigger
		private class CreateTriggerDelegate : AstDelegate<SqlCreateTrigger, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Adding a new node type follows this template: derive from AstDelegate&lt;SqlX,
			/// TContext&gt;, store the owner, and forward each hook to the owner method named hook
			/// plus X.
			/// </summary>
			public CreateTriggerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCreateTrigger node, TContext ctx)
			{
				// The delegate's node type is SqlCreateTrigger, so only nodes of that type, or of
				// types derived from it, can arrive here. That is why owner.VisitCreateTrigger can
				// take the typed node directly.
				owner.VisitCreateTrigger(node, ctx);
			}
			protected override void BeforeChildren(SqlCreateTrigger node, TContext ctx)
			{
				owner.BeforeChildrenCreateTrigger(node, ctx);
			}
			protected override void AfterChildren(SqlCreateTrigger node, TContext ctx)
			{
				// AfterChildren forwards only once the framework invokes it. Whether children were
				// actually visited in between is decided by the base traversal and the request.
				owner.AfterChildrenCreateTrigger(node, ctx);
			}
			protected override void EnterNode(SqlCreateTrigger node, TContext ctx)
			{
				owner.EnterNodeCreateTrigger(node, ctx);
			}
			protected override void ExitNode(SqlCreateTrigger node, TContext ctx)
			{
				owner.ExitNodeCreateTrigger(node, ctx);
			}
		}

		// CreateTriggerStart
		private class CreateTriggerStartDelegate : AstDelegate<SqlCreateTriggerStart, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// This constructor has no logic beyond storing owner, so constructing delegates has no
			/// side effects on the provider.
			/// </summary>
			public CreateTriggerStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCreateTriggerStart node, TContext ctx)
			{
				// The call is forwarded verbatim, so renaming VisitCreateTriggerStart in the
				// provider means updating this call as well.
				owner.VisitCreateTriggerStart(node, ctx);
			}
			protected override void BeforeChildren(SqlCreateTriggerStart node, TContext ctx)
			{
				owner.BeforeChildrenCreateTriggerStart(node, ctx);
			}
			protected override void AfterChildren(SqlCreateTriggerStart node, TContext ctx)
			{
				owner.AfterChildrenCreateTriggerStart(node, ctx);
			}
			protected override void EnterNode(SqlCreateTriggerStart node, TContext ctx)
			{
				owner.EnterNodeCreateTriggerStart(node, ctx);
			}
			protected override void ExitNode(SqlCreateTriggerStart node, TContext ctx)
			{
				// ExitNodeCreateTriggerStart receives the same ctx instance the matching EnterNode
				// call received, because the delegate never replaces or copies the reference.
				owner.ExitNodeCreateTriggerStart(node, ctx);
			}
		}

		// ForEachTriggeredAction
		private class ForEachTriggeredActionDelegate : AstDelegate<SqlForEachTriggeredAction, TContext>
		{
			/// <summary>
			/// This class is private and nested, so only code inside SqlDelegateProvider can create
			/// or hold these delegates.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			public ForEachTriggeredActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlForEachTriggeredAction node, TContext ctx)
			{
				// Example trace: a SqlForEachTriggeredAction node reaching Visit leads to exactly
				// one call, owner.VisitForEachTriggeredAction(node, ctx), and nothing else happens
				// in this class.
				owner.VisitForEachTriggeredAction(node, ctx);
			}
			protected override void BeforeChildren(SqlForEachTriggeredAction node, TContext ctx)
			{
				owner.BeforeChildrenForEachTriggeredAction(node, ctx);
			}
			protected override void AfterChildren(SqlForEachTriggeredAction node, TContext ctx)
			{
				owner.AfterChildrenForEachTriggeredAction(node, ctx);
			}
			protected override void EnterNode(SqlForEachTriggeredAction node, TContext ctx)
			{
				owner.EnterNodeForEachTriggeredAction(node, ctx);
			}
			protected override void ExitNode(SqlForEachTriggeredAction node, TContext ctx)
			{
				owner.ExitNodeForEachTriggeredAction(node, ctx);
			}
		}

		// OrPunctuator
		private class OrPunctuatorDelegate : AstDelegate<SqlOrPunctuator, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor for the SqlOrPunctuator hooks works like the rest: a provider and a
			/// request go in, and nothing else is initialised.
			/// </summary>
			public OrPunctuatorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlOrPunctuator node, TContext ctx)
			{
				// Punctuator nodes get the same five forwarding hooks as structural nodes, so the
				// owner can react to them at any of those points.
				owner.VisitOrPunctuator(node, ctx);
			}
			protected override void BeforeChildren(SqlOrPunctuator node, TContext ctx)
			{
				owner.BeforeChildrenOrPunctuator(node, ctx);
			}
			protected override void AfterChildren(SqlOrPunctuator node, TContext ctx)
			{
				owner.AfterChildrenOrPunctuator(node, ctx);
			}
			protected override void EnterNode(SqlOrPunctuator node, TContext ctx)
			{
				owner.EnterNodeOrPunctuator(node, ctx);
			}
			protected override void ExitNode(SqlOrPunctuator node, TContext ctx)
			{
				owner.ExitNodeOrPunctuator(node, ctx);
			}
		}

		// ProcedureTriggeredStatement
		private class ProcedureTriggeredStatementDelegate : AstDelegate<SqlProcedureTriggeredStatement, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner is stored as the concrete SqlDelegateProvider&lt;TContext&gt;. The calls
			/// below therefore dispatch to whatever overrides the derived provider supplies for
			/// these methods.
			/// </summary>
			public ProcedureTriggeredStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlProcedureTriggeredStatement node, TContext ctx)
			{
				owner.VisitProcedureTriggeredStatement(node, ctx);
			}
			protected override void BeforeChildren(SqlProcedureTriggeredStatement node, TContext ctx)
			{
				owner.BeforeChildrenProcedureTriggeredStatement(node, ctx);
			}
			/// <summary>
			/// No work is added around the owner call, so timing or logging for this node type has
			/// to go into AfterChildrenProcedureTriggeredStatement itself.
			/// </summary>
			protected override void AfterChildren(SqlProcedureTriggeredStatement node, TContext ctx)
			{
				owner.AfterChildrenProcedureTriggeredStatement(node, ctx);
			}
			protected override void EnterNode(SqlProcedureTriggeredStatement node, TContext ctx)
			{
				owner.EnterNodeProcedureTriggeredStatement(node, ctx);
			}
			protected override void ExitNode(SqlProcedureTriggeredStatement node, TContext ctx)
			{
				owner.ExitNodeProcedureTriggeredStatement(node, ctx);
			}
		}

		// TriggeredAction
		private class TriggeredActionDelegate : AstDelegate<SqlTriggeredAction, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Any provider instance can be passed as owner. The delegate's generic TContext
			/// matches the provider's own, so ctx needs no conversion.
			/// </summary>
			public TriggeredActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlTriggeredAction node, TContext ctx)
			{
				// Visit for SqlTriggeredAction nodes goes to owner.VisitTriggeredAction unchanged,
				// keeping all decisions about these nodes in the provider.
				owner.VisitTriggeredAction(node, ctx);
			}
			protected override void BeforeChildren(SqlTriggeredAction node, TContext ctx)
			{
				owner.BeforeChildrenTriggeredAction(node, ctx);
			}
			protected override void AfterChildren(SqlTriggeredAction node, TContext ctx)
			{
				owner.AfterChildrenTriggeredAction(node, ctx);
			}
			protected override void EnterNode(SqlTriggeredAction node, TContext ctx)
			{
				owner.EnterNodeTriggeredAction(node, ctx);
			}
			protected override void ExitNode(SqlTriggeredAction node, TContext ctx)
			{
				owner.ExitNodeTriggeredAction(node, ctx);
			}
		}

		// TriggeredWhen
		private class TriggeredWhenDelegate : AstDelegate<SqlTriggeredWhen, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor stores its provider reference without inspecting it, matching every
			/// other delegate here.
			/// </summary>
			public TriggeredWhenDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlTriggeredWhen node, TContext ctx)
			{
				owner.VisitTriggeredWhen(node, ctx);
			}
			protected override void BeforeChildren(SqlTriggeredWhen node, TContext ctx)
			{
				// A BeforeChildren hook that changes ctx, for instance by setting a flag, affects
				// every child visited afterwards until some later hook resets it. The delegate
				// itself never resets ctx.
				owner.BeforeChildrenTriggeredWhen(node, ctx);
			}
			protected override void AfterChildren(SqlTriggeredWhen node, TContext ctx)
			{
				owner.AfterChildrenTriggeredWhen(node, ctx);
			}
			protected override void EnterNode(SqlTriggeredWhen node, TContext ctx)
			{
				owner.EnterNodeTriggeredWhen(node, ctx);
			}
			protected override void ExitNode(SqlTriggeredWhen node, TContext ctx)
			{
				owner.ExitNodeTriggeredWhen(node, ctx);
			}
		}

		// TriggerEventsList
		private class TriggerEventsListDelegate : AstDelegate<SqlTriggerEventsList, TContext>
		{
			/// <summary>
			/// This reference is the delegate's single link to the provider. Without it, none of
			/// the five hooks can reach their callbacks.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			public TriggerEventsListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlTriggerEventsList node, TContext ctx)
			{
				// SqlTriggerEventsList nodes are forwarded like any single node. Delegates bound
				// to the element node types handle the elements separately.
				owner.VisitTriggerEventsList(node, ctx);
			}
			protected override void BeforeChildren(SqlTriggerEventsList node, TContext ctx)
			{
				owner.BeforeChildrenTriggerEventsList(node, ctx);
			}
			protected override void AfterChildren(SqlTriggerEventsList node, TContext ctx)
			{
				owner.AfterChildrenTriggerEventsList(node, ctx);
			}
			protected override void EnterNode(SqlTriggerEventsList node, TContext ctx)
			{
				owner.EnterNodeTriggerEventsList(node, ctx);
			}
			protected override void ExitNode(SqlTriggerEventsList node, TContext ctx)
			{
				owner.ExitNodeTriggerEventsList(node, ctx);
			}
		}

		// TriggerOnNameClause
		private class TriggerOnNameClauseDelegate : AstDelegate<SqlTriggerOnNameClause, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Owner and request are accepted together, so each delegate carries both its callback
			/// target and its base request from creation onward.
			/// </summary>
			public TriggerOnNameClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlTriggerOnNameClause node, TContext ctx)
			{
				owner.VisitTriggerOnNameClause(node, ctx);
			}
			protected override void BeforeChildren(SqlTriggerOnNameClause node, TContext ctx)
			{
				owner.BeforeChildrenTriggerOnNameClause(node, ctx);
			}
			protected override void AfterChildren(SqlTriggerOnNameClause node, TContext ctx)
			{
				owner.AfterChildrenTriggerOnNameClause(node, ctx);
			}
			protected override void EnterNode(SqlTriggerOnNameClause node, TContext ctx)
			{
				owner.EnterNodeTriggerOnNameClause(node, ctx);
			}
			protected override void ExitNode(SqlTriggerOnNameClause node, TContext ctx)
			{
				// Exiting a SqlTriggerOnNameClause node calls only
				// owner.ExitNodeTriggerOnNameClause. Any cleanup that must follow depends entirely
				// on that method.
				owner.ExitNodeTriggerOnNameClause(node, ctx);
			}
		}

		// TriggerReferencing
		private class TriggerReferencingDelegate : AstDelegate<SqlTriggerReferencing, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The request and owner are independent inputs, so two delegates can share a provider
			/// while receiving different requests.
			/// </summary>
			public TriggerReferencingDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlTriggerReferencing node, TContext ctx)
			{
				// The node is forwarded as SqlTriggerReferencing. The owner method can read its
				// type-specific members directly because the generic base has already narrowed the
				// type.
				owner.VisitTriggerReferencing(node, ctx);
			}
			protected override void BeforeChildren(SqlTriggerReferencing node, TContext ctx)
			{
				owner.BeforeChildrenTriggerReferencing(node, ctx);
			}
			protected override void AfterChildren(SqlTriggerReferencing node, TContext ctx)
			{
				owner.AfterChildrenTriggerReferencing(node, ctx);
			}
			protected override void EnterNode(SqlTriggerReferencing node, TContext ctx)
			{
				owner.EnterNodeTriggerReferencing(node, ctx);
			}
			protected override void ExitNode(SqlTriggerReferencing node, TContext ctx)
			{
				owner.ExitNodeTriggerReferencing(node, ctx);
			}
		}

		// RowTransitionVariable
		private class RowTransitionVariableDelegate : AstDelegate<SqlRowTransitionVariable, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Construction is as cheap as a field store, so providers can create these delegates
			/// freely.
			/// </summary>
			public RowTransitionVariableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlRowTransitionVariable node, TContext ctx)
			{
				// For a SqlRowTransitionVariable node, control passes to
				// owner.VisitRowTransitionVariable, and the delegate returns as soon as that call
				// returns.
				owner.VisitRowTransitionVariable(node, ctx);
			}
			protected override void BeforeChildren(SqlRowTransitionVariable node, TContext ctx)
			{
				owner.BeforeChildrenRowTransitionVariable(node, ctx);
			}
			protected override void AfterChildren(SqlRowTransitionVariable node, TContext ctx)
			{
				owner.AfterChildrenRowTransitionVariable(node, ctx);
			}
			protected override void EnterNode(SqlRowTransitionVariable node, TContext ctx)
			{
				owner.EnterNodeRowTransitionVariable(node, ctx);
			}
			protected override void ExitNode(SqlRowTransitionVariable node, TContext ctx)
			{
				owner.ExitNodeRowTransitionVariable(node, ctx);
			}
		}

		// TableTransition
		private class TableTransitionDelegate : AstDelegate<SqlTableTransition, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner reference is kept for the delegate's lifetime, which keeps the provider
			/// reachable for as long as the delegate is held.
			/// </summary>
			public TableTransitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlTableTransition node, TContext ctx)
			{
				owner.VisitTableTransition(node, ctx);
			}
			protected override void BeforeChildren(SqlTableTransition node, TContext ctx)
			{
				owner.BeforeChildrenTableTransition(node, ctx);
			}
			protected override void AfterChildren(SqlTableTransition node, TContext ctx)
			{
				// The traversal position at which AfterChildrenTableTransition runs is whatever
				// the base class assigns to AfterChildren. This override adds no conditions of its
				// own.
				owner.AfterChildrenTableTransition(node, ctx);
			}
			protected override void EnterNode(SqlTableTransition node, TContext ctx)
			{
				owner.EnterNodeTableTransition(node, ctx);
			}
			protected override void ExitNode(SqlTableTransition node, TContext ctx)
			{
				owner.ExitNodeTableTransition(node, ctx);
			}
		}

		// DeleteTriggerEvent
		private class DeleteTriggerEventDelegate : AstDelegate<SqlDeleteTriggerEvent, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// This delegate follows the same pattern as the Insert and Update event delegates
			/// below. Each stores the provider and forwards by matching names.
			/// </summary>
			public DeleteTriggerEventDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDeleteTriggerEvent node, TContext ctx)
			{
				// Each trigger-event node type has its own delegate and owner method, so a
				// SqlDeleteTriggerEvent node reaches only VisitDeleteTriggerEvent, never the
				// Insert or Update callbacks.
				owner.VisitDeleteTriggerEvent(node, ctx);
			}
			protected override void BeforeChildren(SqlDeleteTriggerEvent node, TContext ctx)
			{
				owner.BeforeChildrenDeleteTriggerEvent(node, ctx);
			}
			protected override void AfterChildren(SqlDeleteTriggerEvent node, TContext ctx)
			{
				owner.AfterChildrenDeleteTriggerEvent(node, ctx);
			}
			protected override void EnterNode(SqlDeleteTriggerEvent node, TContext ctx)
			{
				owner.EnterNodeDeleteTriggerEvent(node, ctx);
			}
			protected override void ExitNode(SqlDeleteTriggerEvent node, TContext ctx)
			{
				owner.ExitNodeDeleteTriggerEvent(node, ctx);
			}
		}

		// InsertTriggerEvent
		private class InsertTriggerEventDelegate : AstDelegate<SqlInsertTriggerEvent, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public InsertTriggerEventDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlInsertTriggerEvent node, TContext ctx)
			{
				// A SqlInsertTriggerEvent node is forwarded unchanged; telling it apart from the
				// other event kinds rests on the node type, not on any check here.
				owner.VisitInsertTriggerEvent(node, ctx);
			}
			protected override void BeforeChildren(SqlInsertTriggerEvent node, TContext ctx)
			{
				owner.BeforeChildrenInsertTriggerEvent(node, ctx);
			}
			protected override void AfterChildren(SqlInsertTriggerEvent node, TContext ctx)
			{
				owner.AfterChildrenInsertTriggerEvent(node, ctx);
			}
			protected override void EnterNode(SqlInsertTriggerEvent node, TContext ctx)
			{
				owner.EnterNodeInsertTriggerEvent(node, ctx);
			}
			protected override void ExitNode(SqlInsertTriggerEvent node, TContext ctx)
			{
				owner.ExitNodeInsertTriggerEvent(node, ctx);
			}
		}

		// UpdateTriggerEvent
		private class UpdateTriggerEventDelegate : AstDelegate<SqlUpdateTriggerEvent, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor stores the owner for the update-event hooks. Without this
			/// assignment, every call below would fail.
			/// </summary>
			public UpdateTriggerEventDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlUpdateTriggerEvent node, TContext ctx)
			{
				owner.VisitUpdateTriggerEvent(node, ctx);
			}
			protected override void BeforeChildren(SqlUpdateTriggerEvent node, TContext ctx)
			{
				owner.BeforeChildrenUpdateTriggerEvent(node, ctx);
			}
			protected override void AfterChildren(SqlUpdateTriggerEvent node, TContext ctx)
			{
				owner.AfterChildrenUpdateTriggerEvent(node, ctx);
			}
			protected override void EnterNode(SqlUpdateTriggerEvent node, TContext ctx)
			{
				// EnterNode for SqlUpdateTriggerEvent forwards to EnterNodeUpdateTriggerEvent. The
				// entry and exit callbacks for this type stay separate owner methods.
				owner.EnterNodeUpdateTriggerEvent(node, ctx);
			}
			protected override void ExitNode(SqlUpdateTriggerEvent node, TContext ctx)
			{
				owner.ExitNodeUpdateTriggerEvent(node, ctx);
			}
		}

		// ArrayType
		private class ArrayTypeDelegate : AstDelegate<SqlArrayType, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The pattern stays the same for data-type nodes: one provider reference, with the
			/// request passed up.
			/// </summary>
			public ArrayTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlArrayType node, TContext ctx)
			{
				// The owner decides what visiting a SqlArrayType means; this delegate only
				// guarantees the call arrives with the typed node and the current ctx.
				owner.VisitArrayType(node, ctx);
			}
			protected override void BeforeChildren(SqlArrayType node, TContext ctx)
			{
				owner.BeforeChildrenArrayType(node, ctx);
			}
			protected override void AfterChildren(SqlArrayType node, TContext ctx)
			{
				owner.AfterChildrenArrayType(node, ctx);
			}
			protected override void EnterNode(SqlArrayType node, TContext ctx)
			{
				owner.EnterNodeArrayType(node, ctx);
			}
			protected override void ExitNode(SqlArrayType node, TContext ctx)
			{
				owner.ExitNodeArrayType(node, ctx);
			}
		}

		// AtTimeZone
		private class AtTimeZoneDelegate : AstDelegate<SqlAtTimeZone, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor for the SqlAtTimeZone hooks keeps the owner and hands the request to
			/// AstDelegate.
			/// </summary>
			public AtTimeZoneDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlAtTimeZone node, TContext ctx)
			{
				// For SqlAtTimeZone, visiting and entering go to different owner methods,
				// VisitAtTimeZone and EnterNodeAtTimeZone. Work placed in one does not run when
				// only the other is called.
				owner.VisitAtTimeZone(node, ctx);
			}
			protected override void BeforeChildren(SqlAtTimeZone node, TContext ctx)
			{
				owner.BeforeChildrenAtTimeZone(node, ctx);
			}
			protected override void AfterChildren(SqlAtTimeZone node, TContext ctx)
			{
				owner.AfterChildrenAtTimeZone(node, ctx);
			}
			protected override void EnterNode(SqlAtTimeZone node, TContext ctx)
			{
				owner.EnterNodeAtTimeZone(node, ctx);
			}
			protected override void ExitNode(SqlAtTimeZone node, TContext ctx)
			{
				owner.ExitNodeAtTimeZone(node, ctx);
			}
		}

		// CharacterVaryingType
		private class CharacterVaryingTypeDelegate : AstDelegate<SqlCharacterVaryingType, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The stored owner ties SqlCharacterVaryingType callbacks to the provider that created
			/// this delegate.
			/// </summary>
			public CharacterVaryingTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCharacterVaryingType node, TContext ctx)
			{
				owner.VisitCharacterVaryingType(node, ctx);
			}
			protected override void BeforeChildren(SqlCharacterVaryingType node, TContext ctx)
			{
				// BeforeChildrenCharacterVaryingType gets the node before the framework moves on,
				// so it is the owner's point to prepare ctx for this node's children.
				owner.BeforeChildrenCharacterVaryingType(node, ctx);
			}
			protected override void AfterChildren(SqlCharacterVaryingType node, TContext ctx)
			{
				owner.AfterChildrenCharacterVaryingType(node, ctx);
			}
			protected override void EnterNode(SqlCharacterVaryingType node, TContext ctx)
			{
				owner.EnterNodeCharacterVaryingType(node, ctx);
			}
			protected override void ExitNode(SqlCharacterVaryingType node, TContext ctx)
			{
				owner.ExitNodeCharacterVaryingType(node, ctx);
			}
		}

		// DataTypeSize
		private class DataTypeSizeDelegate : AstDelegate<SqlDataTypeSize, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// This constructor is identical in shape to the others, so any change to how delegates
			/// are built has to be repeated across all of them.
			/// </summary>
			public DataTypeSizeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDataTypeSize node, TContext ctx)
			{
				// A SqlDataTypeSize node is passed through as-is; any reading of its contents
				// happens in owner.VisitDataTypeSize.
				owner.VisitDataTypeSize(node, ctx);
			}
			protected override void BeforeChildren(SqlDataTypeSize node, TContext ctx)
			{
				owner.BeforeChildrenDataTypeSize(node, ctx);
			}
			protected override void AfterChildren(SqlDataTypeSize node, TContext ctx)
			{
				owner.AfterChildrenDataTypeSize(node, ctx);
			}
			protected override void EnterNode(SqlDataTypeSize node, TContext ctx)
			{
				owner.EnterNodeDataTypeSize(node, ctx);
			}
			protected override void ExitNode(SqlDataTypeSize node, TContext ctx)
			{
				owner.ExitNodeDataTypeSize(node, ctx);
			}
		}

		// Date
		private class DateDelegate : AstDelegate<SqlDate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner reference gives SqlDate hooks their only route to provider logic.
			/// </summary>
			public DateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDate node, TContext ctx)
			{
				// For a SqlDate node, Visit makes one call, owner.VisitDate(node, ctx), with no
				// transformation of either argument.
				owner.VisitDate(node, ctx);
			}
			protected override void BeforeChildren(SqlDate node, TContext ctx)
			{
				owner.BeforeChildrenDate(node, ctx);
			}
			protected override void AfterChildren(SqlDate node, TContext ctx)
			{
				owner.AfterChildrenDate(node, ctx);
			}
			protected override void EnterNode(SqlDate node, TContext ctx)
			{
				owner.EnterNodeDate(node, ctx);
			}
			protected override void ExitNode(SqlDate node, TContext ctx)
			{
				owner.ExitNodeDate(node, ctx);
			}
		}

		// DateTimeDataType
		private class DateTimeDataTypeDelegate : AstDelegate<SqlDateTimeDataType, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// SqlDateTimeDataType is bound to its own delegate and its own owner methods, separate
			/// from the DateTimeFactor and DateTimeType delegates below.
			/// </summary>
			public DateTimeDataTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDateTimeDataType node, TContext ctx)
			{
				// The names differ only by suffix, so take care when editing:
				// VisitDateTimeDataType, VisitDateTimeFactor and VisitDateTimeType are three
				// distinct owner callbacks.
				owner.VisitDateTimeDataType(node, ctx);
			}
			protected override void BeforeChildren(SqlDateTimeDataType node, TContext ctx)
			{
				owner.BeforeChildrenDateTimeDataType(node, ctx);
			}
			protected override void AfterChildren(SqlDateTimeDataType node, TContext ctx)
			{
				owner.AfterChildrenDateTimeDataType(node, ctx);
			}
			protected override void EnterNode(SqlDateTimeDataType node, TContext ctx)
			{
				owner.EnterNodeDateTimeDataType(node, ctx);
			}
			protected override void ExitNode(SqlDateTimeDataType node, TContext ctx)
			{
				owner.ExitNodeDateTimeDataType(node, ctx);
			}
		}

		// DateTimeFactor
		private class DateTimeFactorDelegate : AstDelegate<SqlDateTimeFactor, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor keeps the provider for the SqlDateTimeFactor hooks and passes the
			/// request on.
			/// </summary>
			public DateTimeFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDateTimeFactor node, TContext ctx)
			{
				owner.VisitDateTimeFactor(node, ctx);
			}
			protected override void BeforeChildren(SqlDateTimeFactor node, TContext ctx)
			{
				owner.BeforeChildrenDateTimeFactor(node, ctx);
			}
			protected override void AfterChildren(SqlDateTimeFactor node, TContext ctx)
			{
				owner.AfterChildrenDateTimeFactor(node, ctx);
			}
			protected override void EnterNode(SqlDateTimeFactor node, TContext ctx)
			{
				// EnterNodeDateTimeFactor receives the factor node itself, not its children; the
				// children arrive through their own delegates.
				owner.EnterNodeDateTimeFactor(node, ctx);
			}
			protected override void ExitNode(SqlDateTimeFactor node, TContext ctx)
			{
				owner.ExitNodeDateTimeFactor(node, ctx);
			}
		}

		// DateTimeType
		private class DateTimeTypeDelegate : AstDelegate<SqlDateTimeType, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner reference here serves the SqlDateTimeType hooks only.
			/// </summary>
			public DateTimeTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDateTimeType node, TContext ctx)
			{
				owner.VisitDateTimeType(node, ctx);
			}
			protected override void BeforeChildren(SqlDateTimeType node, TContext ctx)
			{
				owner.BeforeChildrenDateTimeType(node, ctx);
			}
			protected override void AfterChildren(SqlDateTimeType node, TContext ctx)
			{
				owner.AfterChildrenDateTimeType(node, ctx);
			}
			protected override void EnterNode(SqlDateTimeType node, TContext ctx)
			{
				owner.EnterNodeDateTimeType(node, ctx);
			}
			protected override void ExitNode(SqlDateTimeType node, TContext ctx)
			{
				// The ExitNode callback for SqlDateTimeType is the last forwarding call in this
				// class, and it takes the same ctx as every other hook.
				owner.ExitNodeDateTimeType(node, ctx);
			}
		}

		// DoublePrecisionType
		private partial class DoublePrecisionTypeDelegate : AstDelegate<SqlDoublePrecisionType, TContext>
		{
			/// <summary>
			/// This readonly owner is the target of every forwarding call in this partial class.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor has the same contract as its siblings: it stores the provider and
			/// passes the request to AstDelegate before the body runs.
			/// </summary>
			public DoublePrecisionTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDoublePrecisionType node, TContext ctx)
			{
				// A SqlDoublePrecisionType node given to Visit reaches
				// owner.VisitDoublePrecisionType with the same node and ctx.
				owner.VisitDoublePrecisionType(node, ctx);
			}
			protected override void BeforeChildren(SqlDoublePrecisionType node, TContext ctx)
			{
				// BeforeChildrenDoublePrecisionType receives the typed node, so the owner can
				// inspect it before any children are processed.
				owner.BeforeChildrenDoublePrecisionType(node, ctx);
			}
		}
    }
}
