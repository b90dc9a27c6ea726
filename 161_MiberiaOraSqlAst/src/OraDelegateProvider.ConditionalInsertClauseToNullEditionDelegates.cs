/*
 * Sends visitor callbacks for Ora SQL AST nodes back to the enclosing OraDelegateProvider. Each
 * private nested class here derives from AstDelegate for a single node type and keeps a readonly
 * reference to the provider that created it. Every hook it overrides passes the node and context
 * to the provider method of matching name. The delegates hold no state beyond that owner reference
 * and the VisitorRequest given to the base class, so all behaviour and shared traversal state live
 * in the provider and in the TContext value. Four delegates cast their node to an ANSI-level Sql
 * type before forwarding.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraDelegateProvider<TContext>
	{
		#region private delegate classes

		/// <summary>
		/// Adapts OraConditionalInsertClause nodes to the provider. AstDelegate is closed over that
		/// node type, so each override receives the node already typed and calls the owner without
		/// a cast.
		/// </summary>
		private class ConditionalInsertClauseDelegate : AstDelegate<OraConditionalInsertClause, TContext>
		{
			/// <summary>
			/// The provider that built this delegate. It is readonly, so the delegate stays bound
			/// to one provider for its life. Every hook dereferences it, so a null owner would make
			/// each hook throw NullReferenceException.
			/// </summary>
			readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is handed straight to the base constructor. Nothing in this class reads
			/// it, so whatever it controls is handled by AstDelegate.
			/// </summary>
			public ConditionalInsertClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node and ctx are forwarded unchanged, and any effect comes only from the owner
			/// method. To change what happens for this node type, edit the provider, not this
			/// adapter.
			/// </summary>
			protected override void Visit(OraConditionalInsertClause node, TContext ctx)
			{
				owner.VisitConditionalInsertClause(node, ctx);
			}

			/// <summary>
			/// The base class decides when this hook runs. The override adds no work before or
			/// after the owner call, so the owner sees the node exactly as the base supplied it.
			/// </summary>
			protected override void BeforeChildren(OraConditionalInsertClause node, TContext ctx)
			{
				owner.BeforeChildrenConditionalInsertClause(node, ctx);
			}

			protected override void AfterChildren(OraConditionalInsertClause node, TContext ctx)
			{
				owner.AfterChildrenConditionalInsertClause(node, ctx);
			}

			/// <summary>
			/// Enter and exit are forwarded separately from the before- and after-children hooks,
			/// so the provider can keep distinct handlers for each phase on the same ctx.
			/// </summary>
			protected override void EnterNode(OraConditionalInsertClause node, TContext ctx)
			{
				owner.EnterNodeConditionalInsertClause(node, ctx);
			}

			protected override void ExitNode(OraConditionalInsertClause node, TContext ctx)
			{
				owner.ExitNodeConditionalInsertClause(node, ctx);
			}
		}

		/// <summary>
		/// Uses the same forwarding pattern for OraConditionalInsertElse. The owner methods end in
		/// ConditionalInsertElse, and renaming one of them breaks only the matching override here.
		/// </summary>
		private class ConditionalInsertElseDelegate : AstDelegate<OraConditionalInsertElse, TContext>
		{
			/// <summary>
			/// Set once by the constructor and then only read, so all five hooks of one instance
			/// reach the same provider.
			/// </summary>
			readonly OraDelegateProvider<TContext> owner;

			public ConditionalInsertElseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The ctx object is the only channel between hooks. Whatever the owner stores in it
			/// during this call is what the later hooks for this node receive.
			/// </summary>
			protected override void Visit(OraConditionalInsertElse node, TContext ctx)
			{
				owner.VisitConditionalInsertElse(node, ctx);
			}

			protected override void BeforeChildren(OraConditionalInsertElse node, TContext ctx)
			{
				owner.BeforeChildrenConditionalInsertElse(node, ctx);
			}

			protected override void AfterChildren(OraConditionalInsertElse node, TContext ctx)
			{
				owner.AfterChildrenConditionalInsertElse(node, ctx);
			}

			protected override void EnterNode(OraConditionalInsertElse node, TContext ctx)
			{
				owner.EnterNodeConditionalInsertElse(node, ctx);
			}

			protected override void ExitNode(OraConditionalInsertElse node, TContext ctx)
			{
				owner.ExitNodeConditionalInsertElse(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraConditionalInsertItem. The generic base argument fixes the node type, so
		/// the base class only hands this delegate nodes of that type.
		/// </summary>
		private class ConditionalInsertItemDelegate : AstDelegate<OraConditionalInsertItem, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The owner and request both come from the caller. This delegate does not create a
			/// provider of its own, so a provider builds each delegate with itself as owner.
			/// </summary>
			public ConditionalInsertItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraConditionalInsertItem node, TContext ctx)
			{
				owner.VisitConditionalInsertItem(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren form a pair around the child nodes. Work the owner
			/// starts in the first and finishes in the second must keep that pairing.
			/// </summary>
			protected override void BeforeChildren(OraConditionalInsertItem node, TContext ctx)
			{
				owner.BeforeChildrenConditionalInsertItem(node, ctx);
			}

			protected override void AfterChildren(OraConditionalInsertItem node, TContext ctx)
			{
				owner.AfterChildrenConditionalInsertItem(node, ctx);
			}

			protected override void EnterNode(OraConditionalInsertItem node, TContext ctx)
			{
				owner.EnterNodeConditionalInsertItem(node, ctx);
			}

			protected override void ExitNode(OraConditionalInsertItem node, TContext ctx)
			{
				owner.ExitNodeConditionalInsertItem(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraInsertColumnList. It passes nodes as OraInsertColumnList without
		/// conversion, so the owner's InsertColumnList handlers receive the Ora-level type.
		/// </summary>
		private class InsertColumnListDelegate : AstDelegate<OraInsertColumnList, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public InsertColumnListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// A plain pass-through with no return value. Any result of visiting the column list
			/// must be recorded by the owner, for example in ctx.
			/// </summary>
			protected override void Visit(OraInsertColumnList node, TContext ctx)
			{
				owner.VisitInsertColumnList(node, ctx);
			}

			protected override void BeforeChildren(OraInsertColumnList node, TContext ctx)
			{
				owner.BeforeChildrenInsertColumnList(node, ctx);
			}

			protected override void AfterChildren(OraInsertColumnList node, TContext ctx)
			{
				owner.AfterChildrenInsertColumnList(node, ctx);
			}

			protected override void EnterNode(OraInsertColumnList node, TContext ctx)
			{
				owner.EnterNodeInsertColumnList(node, ctx);
			}

			protected override void ExitNode(OraInsertColumnList node, TContext ctx)
			{
				owner.ExitNodeInsertColumnList(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraInsertIntoBody. Unlike most delegates here, it converts the node to
		/// SqlInsertIntoBody before every forwarding call.
		/// </summary>
		private class InsertIntoBodyDelegate : AstDelegate<OraInsertIntoBody, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public InsertIntoBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraInsertIntoBody node, TContext ctx)
			{
				// Overload resolution uses the argument's static type. The cast therefore picks
				// the owner method whose parameter accepts SqlInsertIntoBody, and the same cast in
				// all five hooks keeps every phase on that same family of handlers.
				owner.VisitInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}

			protected override void BeforeChildren(OraInsertIntoBody node, TContext ctx)
			{
				// Removing this cast would change which owner method the call binds to, or stop it
				// compiling. The cast must stay in step with the casts in the sibling hooks.
				owner.BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}

			protected override void AfterChildren(OraInsertIntoBody node, TContext ctx)
			{
				owner.AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}

			protected override void EnterNode(OraInsertIntoBody node, TContext ctx)
			{
				owner.EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}

			/// <summary>
			/// The exit phase also goes through the SqlInsertIntoBody view. Handlers that pair
			/// enter with exit therefore see one consistent static type.
			/// </summary>
			protected override void ExitNode(OraInsertIntoBody node, TContext ctx)
			{
				owner.ExitNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraInsertionTargetTableExpression. The node is forwarded as its own type,
		/// with no ANSI-level cast.
		/// </summary>
		private class InsertionTargetTableExpressionDelegate : AstDelegate<OraInsertionTargetTableExpression, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public InsertionTargetTableExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitInsertionTargetTableExpression with the original arguments and does
			/// nothing else.
			/// </summary>
			protected override void Visit(OraInsertionTargetTableExpression node, TContext ctx)
			{
				owner.VisitInsertionTargetTableExpression(node, ctx);
			}

			protected override void BeforeChildren(OraInsertionTargetTableExpression node, TContext ctx)
			{
				owner.BeforeChildrenInsertionTargetTableExpression(node, ctx);
			}

			protected override void AfterChildren(OraInsertionTargetTableExpression node, TContext ctx)
			{
				owner.AfterChildrenInsertionTargetTableExpression(node, ctx);
			}

			protected override void EnterNode(OraInsertionTargetTableExpression node, TContext ctx)
			{
				owner.EnterNodeInsertionTargetTableExpression(node, ctx);
			}

			protected override void ExitNode(OraInsertionTargetTableExpression node, TContext ctx)
			{
				owner.ExitNodeInsertionTargetTableExpression(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraInsertValuesConstructor. Like InsertIntoBodyDelegate, it converts to an
		/// ANSI-level type, here SqlInsertValuesConstructor.
		/// </summary>
		private class InsertValuesConstructorDelegate : AstDelegate<OraInsertValuesConstructor, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public InsertValuesConstructorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraInsertValuesConstructor node, TContext ctx)
			{
				// The cast makes the call bind to the owner method taking
				// SqlInsertValuesConstructor. All five hooks cast the same way, so the provider's
				// handlers for that type cover this Ora node in every phase.
				owner.VisitInsertValuesConstructor((SqlInsertValuesConstructor)node, ctx);
			}

			protected override void BeforeChildren(OraInsertValuesConstructor node, TContext ctx)
			{
				owner.BeforeChildrenInsertValuesConstructor((SqlInsertValuesConstructor)node, ctx);
			}

			protected override void AfterChildren(OraInsertValuesConstructor node, TContext ctx)
			{
				owner.AfterChildrenInsertValuesConstructor((SqlInsertValuesConstructor)node, ctx);
			}

			protected override void EnterNode(OraInsertValuesConstructor node, TContext ctx)
			{
				owner.EnterNodeInsertValuesConstructor((SqlInsertValuesConstructor)node, ctx);
			}

			/// <summary>
			/// If the cast were dropped from one hook only, that phase could bind to a different
			/// owner method than the other four.
			/// </summary>
			protected override void ExitNode(OraInsertValuesConstructor node, TContext ctx)
			{
				owner.ExitNodeInsertValuesConstructor((SqlInsertValuesConstructor)node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraMultiTableInsertAll. It forwards the node uncast to the
		/// MultiTableInsertAll family of owner methods.
		/// </summary>
		private class MultiTableInsertAllDelegate : AstDelegate<OraMultiTableInsertAll, TContext>
		{
			/// <summary>
			/// Holds the owning provider. Like every delegate in this region, it stores nothing
			/// else, so one instance can forward many nodes in turn.
			/// </summary>
			readonly OraDelegateProvider<TContext> owner;

			public MultiTableInsertAllDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraMultiTableInsertAll node, TContext ctx)
			{
				owner.VisitMultiTableInsertAll(node, ctx);
			}

			protected override void BeforeChildren(OraMultiTableInsertAll node, TContext ctx)
			{
				owner.BeforeChildrenMultiTableInsertAll(node, ctx);
			}

			protected override void AfterChildren(OraMultiTableInsertAll node, TContext ctx)
			{
				owner.AfterChildrenMultiTableInsertAll(node, ctx);
			}

			protected override void EnterNode(OraMultiTableInsertAll node, TContext ctx)
			{
				owner.EnterNodeMultiTableInsertAll(node, ctx);
			}

			protected override void ExitNode(OraMultiTableInsertAll node, TContext ctx)
			{
				owner.ExitNodeMultiTableInsertAll(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraIsEmptyPredicate. Each of its five hooks maps one to one onto an owner
		/// method with the IsEmptyPredicate suffix.
		/// </summary>
		private class IsEmptyPredicateDelegate : AstDelegate<OraIsEmptyPredicate, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public IsEmptyPredicateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Any processing of the predicate happens in the owner. This override only redirects
			/// the call.
			/// </summary>
			protected override void Visit(OraIsEmptyPredicate node, TContext ctx)
			{
				owner.VisitIsEmptyPredicate(node, ctx);
			}

			protected override void BeforeChildren(OraIsEmptyPredicate node, TContext ctx)
			{
				owner.BeforeChildrenIsEmptyPredicate(node, ctx);
			}

			protected override void AfterChildren(OraIsEmptyPredicate node, TContext ctx)
			{
				owner.AfterChildrenIsEmptyPredicate(node, ctx);
			}

			protected override void EnterNode(OraIsEmptyPredicate node, TContext ctx)
			{
				owner.EnterNodeIsEmptyPredicate(node, ctx);
			}

			protected override void ExitNode(OraIsEmptyPredicate node, TContext ctx)
			{
				owner.ExitNodeIsEmptyPredicate(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraIsOfType. It forwards uncast, so the owner's IsOfType handlers receive
		/// the Ora-level node.
		/// </summary>
		private class IsOfTypeDelegate : AstDelegate<OraIsOfType, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public IsOfTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraIsOfType node, TContext ctx)
			{
				owner.VisitIsOfType(node, ctx);
			}

			protected override void BeforeChildren(OraIsOfType node, TContext ctx)
			{
				owner.BeforeChildrenIsOfType(node, ctx);
			}

			/// <summary>
			/// Runs whenever the base class invokes AfterChildren. What has already happened to the
			/// child nodes at that point is governed by AstDelegate, not by this class.
			/// </summary>
			protected override void AfterChildren(OraIsOfType node, TContext ctx)
			{
				owner.AfterChildrenIsOfType(node, ctx);
			}

			protected override void EnterNode(OraIsOfType node, TContext ctx)
			{
				owner.EnterNodeIsOfType(node, ctx);
			}

			protected override void ExitNode(OraIsOfType node, TContext ctx)
			{
				owner.ExitNodeIsOfType(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLabeledStat. It uses the same owner-bound forwarding as the other
		/// delegates, with LabeledStat method names.
		/// </summary>
		private class LabeledStatDelegate : AstDelegate<OraLabeledStat, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LabeledStatDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node is passed through unchanged. The owner method must handle the labeled
			/// statement without further typing help from here.
			/// </summary>
			protected override void Visit(OraLabeledStat node, TContext ctx)
			{
				owner.VisitLabeledStat(node, ctx);
			}

			protected override void BeforeChildren(OraLabeledStat node, TContext ctx)
			{
				owner.BeforeChildrenLabeledStat(node, ctx);
			}

			protected override void AfterChildren(OraLabeledStat node, TContext ctx)
			{
				owner.AfterChildrenLabeledStat(node, ctx);
			}

			protected override void EnterNode(OraLabeledStat node, TContext ctx)
			{
				owner.EnterNodeLabeledStat(node, ctx);
			}

			protected override void ExitNode(OraLabeledStat node, TContext ctx)
			{
				owner.ExitNodeLabeledStat(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLibraryClause. It routes each hook to the LibraryClause handlers of the
		/// owner.
		/// </summary>
		private class LibraryClauseDelegate : AstDelegate<OraLibraryClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LibraryClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLibraryClause node, TContext ctx)
			{
				owner.VisitLibraryClause(node, ctx);
			}

			protected override void BeforeChildren(OraLibraryClause node, TContext ctx)
			{
				owner.BeforeChildrenLibraryClause(node, ctx);
			}

			protected override void AfterChildren(OraLibraryClause node, TContext ctx)
			{
				owner.AfterChildrenLibraryClause(node, ctx);
			}

			protected override void EnterNode(OraLibraryClause node, TContext ctx)
			{
				owner.EnterNodeLibraryClause(node, ctx);
			}

			protected override void ExitNode(OraLibraryClause node, TContext ctx)
			{
				owner.ExitNodeLibraryClause(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLockExclusiveClause. It calls the owner methods named LockExclusiveClause
		/// with the uncast node.
		/// </summary>
		private class LockExclusiveClauseDelegate : AstDelegate<OraLockExclusiveClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LockExclusiveClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLockExclusiveClause node, TContext ctx)
			{
				owner.VisitLockExclusiveClause(node, ctx);
			}

			protected override void BeforeChildren(OraLockExclusiveClause node, TContext ctx)
			{
				owner.BeforeChildrenLockExclusiveClause(node, ctx);
			}

			protected override void AfterChildren(OraLockExclusiveClause node, TContext ctx)
			{
				owner.AfterChildrenLockExclusiveClause(node, ctx);
			}

			/// <summary>
			/// Entry is forwarded like the other hooks. Any setup the owner does here lasts in ctx
			/// until the matching ExitNode call.
			/// </summary>
			protected override void EnterNode(OraLockExclusiveClause node, TContext ctx)
			{
				owner.EnterNodeLockExclusiveClause(node, ctx);
			}

			protected override void ExitNode(OraLockExclusiveClause node, TContext ctx)
			{
				owner.ExitNodeLockExclusiveClause(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLockRowClause. It keeps only the owner reference and forwards all five
		/// hooks.
		/// </summary>
		private class LockRowClauseDelegate : AstDelegate<OraLockRowClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LockRowClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLockRowClause node, TContext ctx)
			{
				owner.VisitLockRowClause(node, ctx);
			}

			protected override void BeforeChildren(OraLockRowClause node, TContext ctx)
			{
				owner.BeforeChildrenLockRowClause(node, ctx);
			}

			protected override void AfterChildren(OraLockRowClause node, TContext ctx)
			{
				owner.AfterChildrenLockRowClause(node, ctx);
			}

			protected override void EnterNode(OraLockRowClause node, TContext ctx)
			{
				owner.EnterNodeLockRowClause(node, ctx);
			}

			protected override void ExitNode(OraLockRowClause node, TContext ctx)
			{
				owner.ExitNodeLockRowClause(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLockShareClause. Its structure matches the other lock-clause delegates,
		/// differing only in node type and method suffix.
		/// </summary>
		private class LockShareClauseDelegate : AstDelegate<OraLockShareClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LockShareClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLockShareClause node, TContext ctx)
			{
				owner.VisitLockShareClause(node, ctx);
			}

			protected override void BeforeChildren(OraLockShareClause node, TContext ctx)
			{
				owner.BeforeChildrenLockShareClause(node, ctx);
			}

			protected override void AfterChildren(OraLockShareClause node, TContext ctx)
			{
				owner.AfterChildrenLockShareClause(node, ctx);
			}

			protected override void EnterNode(OraLockShareClause node, TContext ctx)
			{
				owner.EnterNodeLockShareClause(node, ctx);
			}

			protected override void ExitNode(OraLockShareClause node, TContext ctx)
			{
				owner.ExitNodeLockShareClause(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLockTable. It hands the node to the owner's LockTable methods in every
		/// phase.
		/// </summary>
		private class LockTableDelegate : AstDelegate<OraLockTable, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LockTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// A direct call to VisitLockTable. Any exception from the owner propagates out of this
			/// hook, because nothing here catches it.
			/// </summary>
			protected override void Visit(OraLockTable node, TContext ctx)
			{
				owner.VisitLockTable(node, ctx);
			}

			protected override void BeforeChildren(OraLockTable node, TContext ctx)
			{
				owner.BeforeChildrenLockTable(node, ctx);
			}

			protected override void AfterChildren(OraLockTable node, TContext ctx)
			{
				owner.AfterChildrenLockTable(node, ctx);
			}

			protected override void EnterNode(OraLockTable node, TContext ctx)
			{
				owner.EnterNodeLockTable(node, ctx);
			}

			protected override void ExitNode(OraLockTable node, TContext ctx)
			{
				owner.ExitNodeLockTable(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLockTableInMode. It is separate from LockTableDelegate because the base
		/// class is closed over a different node type.
		/// </summary>
		private class LockTableInModeDelegate : AstDelegate<OraLockTableInMode, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LockTableInModeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLockTableInMode node, TContext ctx)
			{
				owner.VisitLockTableInMode(node, ctx);
			}

			protected override void BeforeChildren(OraLockTableInMode node, TContext ctx)
			{
				owner.BeforeChildrenLockTableInMode(node, ctx);
			}

			protected override void AfterChildren(OraLockTableInMode node, TContext ctx)
			{
				owner.AfterChildrenLockTableInMode(node, ctx);
			}

			protected override void EnterNode(OraLockTableInMode node, TContext ctx)
			{
				owner.EnterNodeLockTableInMode(node, ctx);
			}

			protected override void ExitNode(OraLockTableInMode node, TContext ctx)
			{
				owner.ExitNodeLockTableInMode(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraLockTableName. It passes the node uncast to the LockTableName handlers.
		/// </summary>
		private class LockTableNameDelegate : AstDelegate<OraLockTableName, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LockTableNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLockTableName node, TContext ctx)
			{
				owner.VisitLockTableName(node, ctx);
			}

			protected override void BeforeChildren(OraLockTableName node, TContext ctx)
			{
				owner.BeforeChildrenLockTableName(node, ctx);
			}

			protected override void AfterChildren(OraLockTableName node, TContext ctx)
			{
				owner.AfterChildrenLockTableName(node, ctx);
			}

			protected override void EnterNode(OraLockTableName node, TContext ctx)
			{
				owner.EnterNodeLockTableName(node, ctx);
			}

			protected override void ExitNode(OraLockTableName node, TContext ctx)
			{
				owner.ExitNodeLockTableName(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraMergeStatement. It converts to SqlMergeStatement so the merge statement
		/// reaches the owner's ANSI-level handlers.
		/// </summary>
		private class MergeStatementDelegate : AstDelegate<OraMergeStatement, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public MergeStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraMergeStatement node, TContext ctx)
			{
				// The cast picks the owner method whose parameter accepts SqlMergeStatement. All
				// five hooks repeat it, so each phase goes through that same family of methods.
				owner.VisitMergeStatement((SqlMergeStatement)node, ctx);
			}

			protected override void BeforeChildren(OraMergeStatement node, TContext ctx)
			{
				owner.BeforeChildrenMergeStatement((SqlMergeStatement)node, ctx);
			}

			protected override void AfterChildren(OraMergeStatement node, TContext ctx)
			{
				owner.AfterChildrenMergeStatement((SqlMergeStatement)node, ctx);
			}

			protected override void EnterNode(OraMergeStatement node, TContext ctx)
			{
				owner.EnterNodeMergeStatement((SqlMergeStatement)node, ctx);
			}

			/// <summary>
			/// Exit is forwarded through the same SqlMergeStatement view as entry, so paired
			/// handlers see one static type.
			/// </summary>
			protected override void ExitNode(OraMergeStatement node, TContext ctx)
			{
				owner.ExitNodeMergeStatement((SqlMergeStatement)node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraMergeUpdateSpecification. Like the merge statement delegate, it forwards
		/// through an ANSI-level type, here SqlMergeUpdateSpecification.
		/// </summary>
		private class MergeUpdateSpecificationDelegate : AstDelegate<OraMergeUpdateSpecification, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public MergeUpdateSpecificationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraMergeUpdateSpecification node, TContext ctx)
			{
				// The cast fixes the static type to SqlMergeUpdateSpecification, so overload
				// resolution on the owner selects the handler for that type.
				owner.VisitMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			}

			protected override void BeforeChildren(OraMergeUpdateSpecification node, TContext ctx)
			{
				owner.BeforeChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			}

			protected override void AfterChildren(OraMergeUpdateSpecification node, TContext ctx)
			{
				owner.AfterChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			}

			protected override void EnterNode(OraMergeUpdateSpecification node, TContext ctx)
			{
				owner.EnterNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			}

			protected override void ExitNode(OraMergeUpdateSpecification node, TContext ctx)
			{
				owner.ExitNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraNameClause. It forwards each hook to the NameClause methods with the
		/// original node.
		/// </summary>
		private class NameClauseDelegate : AstDelegate<OraNameClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public NameClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraNameClause node, TContext ctx)
			{
				owner.VisitNameClause(node, ctx);
			}

			protected override void BeforeChildren(OraNameClause node, TContext ctx)
			{
				owner.BeforeChildrenNameClause(node, ctx);
			}

			protected override void AfterChildren(OraNameClause node, TContext ctx)
			{
				owner.AfterChildrenNameClause(node, ctx);
			}

			protected override void EnterNode(OraNameClause node, TContext ctx)
			{
				owner.EnterNodeNameClause(node, ctx);
			}

			protected override void ExitNode(OraNameClause node, TContext ctx)
			{
				owner.ExitNodeNameClause(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraNamedEdition. It calls the NamedEdition handlers, and all per-node
		/// behaviour stays in the provider.
		/// </summary>
		private class NamedEditionDelegate : AstDelegate<OraNamedEdition, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public NamedEditionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraNamedEdition node, TContext ctx)
			{
				owner.VisitNamedEdition(node, ctx);
			}

			protected override void BeforeChildren(OraNamedEdition node, TContext ctx)
			{
				owner.BeforeChildrenNamedEdition(node, ctx);
			}

			protected override void AfterChildren(OraNamedEdition node, TContext ctx)
			{
				owner.AfterChildrenNamedEdition(node, ctx);
			}

			protected override void EnterNode(OraNamedEdition node, TContext ctx)
			{
				owner.EnterNodeNamedEdition(node, ctx);
			}

			protected override void ExitNode(OraNamedEdition node, TContext ctx)
			{
				owner.ExitNodeNamedEdition(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraNameReturnType. It forwards uncast to the NameReturnType methods of the
		/// owner.
		/// </summary>
		private class NameReturnTypeDelegate : AstDelegate<OraNameReturnType, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public NameReturnTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraNameReturnType node, TContext ctx)
			{
				owner.VisitNameReturnType(node, ctx);
			}

			protected override void BeforeChildren(OraNameReturnType node, TContext ctx)
			{
				owner.BeforeChildrenNameReturnType(node, ctx);
			}

			protected override void AfterChildren(OraNameReturnType node, TContext ctx)
			{
				owner.AfterChildrenNameReturnType(node, ctx);
			}

			protected override void EnterNode(OraNameReturnType node, TContext ctx)
			{
				owner.EnterNodeNameReturnType(node, ctx);
			}

			protected override void ExitNode(OraNameReturnType node, TContext ctx)
			{
				owner.ExitNodeNameReturnType(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraNoForce. It is a thin forwarder whose only field is the owning provider.
		/// </summary>
		private class NoForceDelegate : AstDelegate<OraNoForce, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public NoForceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraNoForce node, TContext ctx)
			{
				owner.VisitNoForce(node, ctx);
			}

			protected override void BeforeChildren(OraNoForce node, TContext ctx)
			{
				owner.BeforeChildrenNoForce(node, ctx);
			}

			protected override void AfterChildren(OraNoForce node, TContext ctx)
			{
				owner.AfterChildrenNoForce(node, ctx);
			}

			protected override void EnterNode(OraNoForce node, TContext ctx)
			{
				owner.EnterNodeNoForce(node, ctx);
			}

			protected override void ExitNode(OraNoForce node, TContext ctx)
			{
				owner.ExitNodeNoForce(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for OraNowaitOrWaitOrSkipLocked. It routes all five hooks to the owner methods
		/// with the matching suffix.
		/// </summary>
		private class NowaitOrWaitOrSkipLockedDelegate : AstDelegate<OraNowaitOrWaitOrSkipLocked, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public NowaitOrWaitOrSkipLockedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node reaches the owner as OraNowaitOrWaitOrSkipLocked. Any branching on its
			/// content must happen in the owner method.
			/// </summary>
			protected override void Visit(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
			{
				owner.VisitNowaitOrWaitOrSkipLocked(node, ctx);
			}

			protected override void BeforeChildren(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
			{
				owner.BeforeChildrenNowaitOrWaitOrSkipLocked(node, ctx);
			}

			protected override void AfterChildren(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
			{
				owner.AfterChildrenNowaitOrWaitOrSkipLocked(node, ctx);
			}

			protected override void EnterNode(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
			{
				owner.EnterNodeNowaitOrWaitOrSkipLocked(node, ctx);
			}

			protected override void ExitNode(OraNowaitOrWaitOrSkipLocked node, TContext ctx)
			{
				owner.ExitNodeNowaitOrWaitOrSkipLocked(node, ctx);
			}
		}

		private partial class NullEditionDelegate : AstDelegate<OraNullEdition, TContext>
		{
			/// <summary>
			/// The provider for OraNullEdition nodes. Like the other delegates, it is set once in
			/// the constructor and read by each hook below.
			/// </summary>
			readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the base constructor unchanged. This constructor only records
			/// the owner.
			/// </summary>
			public NullEditionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitNullEdition with the node and ctx as received.
			/// </summary>
			protected override void Visit(OraNullEdition node, TContext ctx)
			{
				owner.VisitNullEdition(node, ctx);
			}

			protected override void BeforeChildren(OraNullEdition node, TContext ctx)
			{
				owner.BeforeChildrenNullEdition(node, ctx);
			}

			protected override void AfterChildren(OraNullEdition node, TContext ctx)
			{
				owner.AfterChildrenNullEdition(node, ctx);
			}

			/// <summary>
			/// Entry for OraNullEdition goes to EnterNodeNullEdition, so setup for this node type
			/// lives in the provider.
			/// </summary>
			protected override void EnterNode(OraNullEdition node, TContext ctx)
			{
				owner.EnterNodeNullEdition(node, ctx);
			}
		}

		#endregion
	}
}
