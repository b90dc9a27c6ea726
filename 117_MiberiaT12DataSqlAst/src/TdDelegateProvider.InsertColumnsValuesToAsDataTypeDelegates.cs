/*
 * Binds AST node types to per-node hook methods on the enclosing TdDelegateProvider. Each nested
 * class is an AstDelegate specialized to one node type, and it keeps a readonly reference to the
 * provider that created it. Each override calls the owner method named by the hook followed by the
 * node name, passing node and ctx along unchanged. Of the classes with overrides here, all but the
 * first override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, while the first
 * overrides only the last four. Traversal state therefore lives in ctx or in the owner, never in
 * the delegates. When and in what order the hooks fire is decided by the AstDelegate base and the
 * VisitorRequest it receives.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	private partial class InsertColumnsValuesSequenceDelegate : AstDelegate<TdInsertColumnsValuesSequence, TContext>
	{
		/// <summary>
		/// Passes the sequence node and ctx to the owner unchanged, so the behavior for
		/// TdInsertColumnsValuesSequence is whatever the owner's InsertColumnsValuesSequence
		/// methods do, not anything in this class.
		/// </summary>
		protected override void BeforeChildren(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			owner.BeforeChildrenInsertColumnsValuesSequence(node, ctx);
		}

		protected override void AfterChildren(TdInsertColumnsValuesSequence node, TContext ctx)
		{
			owner.AfterChildrenInsertColumnsValuesSequence(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode map to owner methods separate from BeforeChildren and
		/// AfterChildren, so the owner can act at each of these points on its own.
		/// </summary>
		protected override void EnterNode(TdInsertColumnsValuesSequence node, TContext ctx)
		{ owner.EnterNodeInsertColumnsValuesSequence(node, ctx); }

		protected override void ExitNode(TdInsertColumnsValuesSequence node, TContext ctx)
		{ owner.ExitNodeInsertColumnsValuesSequence(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdInsertionTargetConnector nodes. The request goes straight to the AstDelegate
	/// base constructor, and the owner is kept only so every hook can be forwarded to the
	/// provider's InsertionTargetConnector methods.
	/// </summary>
	private class InsertionTargetConnectorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdInsertionTargetConnector, TContext>(request)
	{
		/// <summary>
		/// Copying the primary-constructor parameter into a readonly field makes the method bodies
		/// below bind to this field, because a type member of the same name takes precedence over
		/// the parameter there. As a result, the owner reference cannot be reassigned after
		/// construction.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Forwards with no checks of its own, so a null node or ctx reaches the owner method as
		/// is.
		/// </summary>
		protected override void Visit(TdInsertionTargetConnector node, TContext ctx)
		{
			owner.VisitInsertionTargetConnector(node, ctx);
		}

		protected override void BeforeChildren(TdInsertionTargetConnector node, TContext ctx)
		{
			owner.BeforeChildrenInsertionTargetConnector(node, ctx);
		}

		protected override void AfterChildren(TdInsertionTargetConnector node, TContext ctx)
		{
			owner.AfterChildrenInsertionTargetConnector(node, ctx);
		}

		protected override void EnterNode(TdInsertionTargetConnector node, TContext ctx)
		{ owner.EnterNodeInsertionTargetConnector(node, ctx); }

		protected override void ExitNode(TdInsertionTargetConnector node, TContext ctx)
		{ owner.ExitNodeInsertionTargetConnector(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdInsertStatementWithIsolatedLoading. Each of its five hooks maps one-to-one to
	/// an owner method named by the hook plus InsertStatementWithIsolatedLoading, the naming rule
	/// every delegate in this class follows.
	/// </summary>
	private class InsertStatementWithIsolatedLoadingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdInsertStatementWithIsolatedLoading, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The typed node is handed on without a cast, because the AstDelegate generic argument
		/// already fixes the parameter type.
		/// </summary>
		protected override void Visit(TdInsertStatementWithIsolatedLoading node, TContext ctx)
		{
			owner.VisitInsertStatementWithIsolatedLoading(node, ctx);
		}

		protected override void BeforeChildren(TdInsertStatementWithIsolatedLoading node, TContext ctx)
		{
			owner.BeforeChildrenInsertStatementWithIsolatedLoading(node, ctx);
		}

		protected override void AfterChildren(TdInsertStatementWithIsolatedLoading node, TContext ctx)
		{
			owner.AfterChildrenInsertStatementWithIsolatedLoading(node, ctx);
		}

		protected override void EnterNode(TdInsertStatementWithIsolatedLoading node, TContext ctx)
		{ owner.EnterNodeInsertStatementWithIsolatedLoading(node, ctx); }

		protected override void ExitNode(TdInsertStatementWithIsolatedLoading node, TContext ctx)
		{ owner.ExitNodeInsertStatementWithIsolatedLoading(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdInsertValuesSequence. It holds no per-visit data, so everything a hook needs
	/// must arrive through node or ctx or already be on the owner.
	/// </summary>
	private class InsertValuesSequenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdInsertValuesSequence, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdInsertValuesSequence node, TContext ctx)
		{
			owner.VisitInsertValuesSequence(node, ctx);
		}

		protected override void BeforeChildren(TdInsertValuesSequence node, TContext ctx)
		{
			owner.BeforeChildrenInsertValuesSequence(node, ctx);
		}

		protected override void AfterChildren(TdInsertValuesSequence node, TContext ctx)
		{
			owner.AfterChildrenInsertValuesSequence(node, ctx);
		}

		protected override void EnterNode(TdInsertValuesSequence node, TContext ctx)
		{ owner.EnterNodeInsertValuesSequence(node, ctx); }

		protected override void ExitNode(TdInsertValuesSequence node, TContext ctx)
		{ owner.ExitNodeInsertValuesSequence(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdStat nodes. Because the class is private to the provider, only provider code
	/// can construct it and pair it with a VisitorRequest.
	/// </summary>
	private class StatDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdStat, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdStat node, TContext ctx)
		{
			owner.VisitStat(node, ctx);
		}

		protected override void BeforeChildren(TdStat node, TContext ctx)
		{
			owner.BeforeChildrenStat(node, ctx);
		}

		/// <summary>
		/// AfterChildren is a distinct owner call from ExitNode. Merging them would remove the
		/// owner's ability to tell the two points apart.
		/// </summary>
		protected override void AfterChildren(TdStat node, TContext ctx)
		{
			owner.AfterChildrenStat(node, ctx);
		}

		protected override void EnterNode(TdStat node, TContext ctx)
		{ owner.EnterNodeStat(node, ctx); }

		protected override void ExitNode(TdStat node, TContext ctx)
		{ owner.ExitNodeStat(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdUpdateElseInsertOption. Renaming any of the five owner methods it calls
	/// breaks compilation here, which keeps hook names and owner method names in step.
	/// </summary>
	private class UpdateElseInsertOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdUpdateElseInsertOption, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdUpdateElseInsertOption node, TContext ctx)
		{
			owner.VisitUpdateElseInsertOption(node, ctx);
		}

		protected override void BeforeChildren(TdUpdateElseInsertOption node, TContext ctx)
		{
			owner.BeforeChildrenUpdateElseInsertOption(node, ctx);
		}

		protected override void AfterChildren(TdUpdateElseInsertOption node, TContext ctx)
		{
			owner.AfterChildrenUpdateElseInsertOption(node, ctx);
		}

		protected override void EnterNode(TdUpdateElseInsertOption node, TContext ctx)
		{ owner.EnterNodeUpdateElseInsertOption(node, ctx); }

		protected override void ExitNode(TdUpdateElseInsertOption node, TContext ctx)
		{ owner.ExitNodeUpdateElseInsertOption(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdUpdateStatement. Same forwarding shape: one owner call per hook, with the
	/// same node and ctx objects given to each.
	/// </summary>
	private class UpdateStatementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdUpdateStatement, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Visit is forwarded separately from the four surrounding hooks, so owner logic for the
		/// statement itself can stay apart from setup or cleanup around its children.
		/// </summary>
		protected override void Visit(TdUpdateStatement node, TContext ctx)
		{
			owner.VisitUpdateStatement(node, ctx);
		}

		protected override void BeforeChildren(TdUpdateStatement node, TContext ctx)
		{
			owner.BeforeChildrenUpdateStatement(node, ctx);
		}

		protected override void AfterChildren(TdUpdateStatement node, TContext ctx)
		{
			owner.AfterChildrenUpdateStatement(node, ctx);
		}

		protected override void EnterNode(TdUpdateStatement node, TContext ctx)
		{ owner.EnterNodeUpdateStatement(node, ctx); }

		protected override void ExitNode(TdUpdateStatement node, TContext ctx)
		{ owner.ExitNodeUpdateStatement(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdUpdateWhereOrAllOption. It adds no filtering or branching, so every
	/// invocation the base makes reaches the owner.
	/// </summary>
	private class UpdateWhereOrAllOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdUpdateWhereOrAllOption, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdUpdateWhereOrAllOption node, TContext ctx)
		{
			owner.VisitUpdateWhereOrAllOption(node, ctx);
		}

		protected override void BeforeChildren(TdUpdateWhereOrAllOption node, TContext ctx)
		{
			owner.BeforeChildrenUpdateWhereOrAllOption(node, ctx);
		}

		protected override void AfterChildren(TdUpdateWhereOrAllOption node, TContext ctx)
		{
			owner.AfterChildrenUpdateWhereOrAllOption(node, ctx);
		}

		protected override void EnterNode(TdUpdateWhereOrAllOption node, TContext ctx)
		{ owner.EnterNodeUpdateWhereOrAllOption(node, ctx); }

		protected override void ExitNode(TdUpdateWhereOrAllOption node, TContext ctx)
		{ owner.ExitNodeUpdateWhereOrAllOption(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdUpdKeywordStart. Its owner methods carry the UpdKeywordStart suffix, matching
	/// the node type's name after the Td prefix.
	/// </summary>
	private class UpdKeywordStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdUpdKeywordStart, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdUpdKeywordStart node, TContext ctx)
		{
			owner.VisitUpdKeywordStart(node, ctx);
		}

		protected override void BeforeChildren(TdUpdKeywordStart node, TContext ctx)
		{
			owner.BeforeChildrenUpdKeywordStart(node, ctx);
		}

		protected override void AfterChildren(TdUpdKeywordStart node, TContext ctx)
		{
			owner.AfterChildrenUpdKeywordStart(node, ctx);
		}

		protected override void EnterNode(TdUpdKeywordStart node, TContext ctx)
		{ owner.EnterNodeUpdKeywordStart(node, ctx); }

		protected override void ExitNode(TdUpdKeywordStart node, TContext ctx)
		{ owner.ExitNodeUpdKeywordStart(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdBatchReferencesSpecification. The owner reference is fixed at construction,
	/// so hooks always reach the provider instance that created this delegate.
	/// </summary>
	private class BatchReferencesSpecificationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdBatchReferencesSpecification, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdBatchReferencesSpecification node, TContext ctx)
		{
			owner.VisitBatchReferencesSpecification(node, ctx);
		}

		protected override void BeforeChildren(TdBatchReferencesSpecification node, TContext ctx)
		{
			owner.BeforeChildrenBatchReferencesSpecification(node, ctx);
		}

		protected override void AfterChildren(TdBatchReferencesSpecification node, TContext ctx)
		{
			owner.AfterChildrenBatchReferencesSpecification(node, ctx);
		}

		protected override void EnterNode(TdBatchReferencesSpecification node, TContext ctx)
		{ owner.EnterNodeBatchReferencesSpecification(node, ctx); }

		protected override void ExitNode(TdBatchReferencesSpecification node, TContext ctx)
		{ owner.ExitNodeBatchReferencesSpecification(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdJsonKeysTableOperator. The TContext value is passed through with its type
	/// intact, so the owner methods work with the same context type the provider was built with.
	/// </summary>
	private class JsonKeysTableOperatorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdJsonKeysTableOperator, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdJsonKeysTableOperator node, TContext ctx)
		{
			owner.VisitJsonKeysTableOperator(node, ctx);
		}

		protected override void BeforeChildren(TdJsonKeysTableOperator node, TContext ctx)
		{
			owner.BeforeChildrenJsonKeysTableOperator(node, ctx);
		}

		protected override void AfterChildren(TdJsonKeysTableOperator node, TContext ctx)
		{
			owner.AfterChildrenJsonKeysTableOperator(node, ctx);
		}

		protected override void EnterNode(TdJsonKeysTableOperator node, TContext ctx)
		{ owner.EnterNodeJsonKeysTableOperator(node, ctx); }

		protected override void ExitNode(TdJsonKeysTableOperator node, TContext ctx)
		{ owner.ExitNodeJsonKeysTableOperator(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdJsonKeysUsingClause. No return values are involved, so any result a hook
	/// produces has to be written into ctx or onto the owner.
	/// </summary>
	private class JsonKeysUsingClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdJsonKeysUsingClause, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdJsonKeysUsingClause node, TContext ctx)
		{
			owner.VisitJsonKeysUsingClause(node, ctx);
		}

		protected override void BeforeChildren(TdJsonKeysUsingClause node, TContext ctx)
		{
			owner.BeforeChildrenJsonKeysUsingClause(node, ctx);
		}

		protected override void AfterChildren(TdJsonKeysUsingClause node, TContext ctx)
		{
			owner.AfterChildrenJsonKeysUsingClause(node, ctx);
		}

		protected override void EnterNode(TdJsonKeysUsingClause node, TContext ctx)
		{ owner.EnterNodeJsonKeysUsingClause(node, ctx); }

		protected override void ExitNode(TdJsonKeysUsingClause node, TContext ctx)
		{ owner.ExitNodeJsonKeysUsingClause(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdNameValuePair. Each hook is a single call, so an exception thrown by the
	/// owner propagates out of the hook unchanged.
	/// </summary>
	private class NameValuePairDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdNameValuePair, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdNameValuePair node, TContext ctx)
		{
			owner.VisitNameValuePair(node, ctx);
		}

		protected override void BeforeChildren(TdNameValuePair node, TContext ctx)
		{
			owner.BeforeChildrenNameValuePair(node, ctx);
		}

		protected override void AfterChildren(TdNameValuePair node, TContext ctx)
		{
			owner.AfterChildrenNameValuePair(node, ctx);
		}

		protected override void EnterNode(TdNameValuePair node, TContext ctx)
		{ owner.EnterNodeNameValuePair(node, ctx); }

		protected override void ExitNode(TdNameValuePair node, TContext ctx)
		{ owner.ExitNodeNameValuePair(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdJsonPublishTableOperator, forwarding to the owner's JsonPublishTableOperator
	/// methods under the same hook-plus-suffix rule.
	/// </summary>
	private class JsonPublishTableOperatorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdJsonPublishTableOperator, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdJsonPublishTableOperator node, TContext ctx)
		{
			owner.VisitJsonPublishTableOperator(node, ctx);
		}

		protected override void BeforeChildren(TdJsonPublishTableOperator node, TContext ctx)
		{
			owner.BeforeChildrenJsonPublishTableOperator(node, ctx);
		}

		protected override void AfterChildren(TdJsonPublishTableOperator node, TContext ctx)
		{
			owner.AfterChildrenJsonPublishTableOperator(node, ctx);
		}

		protected override void EnterNode(TdJsonPublishTableOperator node, TContext ctx)
		{ owner.EnterNodeJsonPublishTableOperator(node, ctx); }

		protected override void ExitNode(TdJsonPublishTableOperator node, TContext ctx)
		{ owner.ExitNodeJsonPublishTableOperator(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAbort nodes. Its five overrides give the owner one entry point per hook for
	/// this node type.
	/// </summary>
	private class AbortDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAbort, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAbort node, TContext ctx)
		{
			owner.VisitAbort(node, ctx);
		}

		protected override void BeforeChildren(TdAbort node, TContext ctx)
		{
			owner.BeforeChildrenAbort(node, ctx);
		}

		protected override void AfterChildren(TdAbort node, TContext ctx)
		{
			owner.AfterChildrenAbort(node, ctx);
		}

		protected override void EnterNode(TdAbort node, TContext ctx)
		{ owner.EnterNodeAbort(node, ctx); }

		protected override void ExitNode(TdAbort node, TContext ctx)
		{ owner.ExitNodeAbort(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAddConstant. The VisitorRequest is consumed only by the base constructor, and
	/// this class keeps no copy of it.
	/// </summary>
	private class AddConstantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAddConstant, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAddConstant node, TContext ctx)
		{
			owner.VisitAddConstant(node, ctx);
		}

		protected override void BeforeChildren(TdAddConstant node, TContext ctx)
		{
			owner.BeforeChildrenAddConstant(node, ctx);
		}

		protected override void AfterChildren(TdAddConstant node, TContext ctx)
		{
			owner.AfterChildrenAddConstant(node, ctx);
		}

		protected override void EnterNode(TdAddConstant node, TContext ctx)
		{ owner.EnterNodeAddConstant(node, ctx); }

		protected override void ExitNode(TdAddConstant node, TContext ctx)
		{ owner.ExitNodeAddConstant(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAllBut. Changing the behavior for this node type means changing the owner's
	/// AllBut methods, since this class only relays.
	/// </summary>
	private class AllButDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAllBut, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAllBut node, TContext ctx)
		{
			owner.VisitAllBut(node, ctx);
		}

		protected override void BeforeChildren(TdAllBut node, TContext ctx)
		{
			owner.BeforeChildrenAllBut(node, ctx);
		}

		protected override void AfterChildren(TdAllBut node, TContext ctx)
		{
			owner.AfterChildrenAllBut(node, ctx);
		}

		protected override void EnterNode(TdAllBut node, TContext ctx)
		{ owner.EnterNodeAllBut(node, ctx); }

		protected override void ExitNode(TdAllBut node, TContext ctx)
		{ owner.ExitNodeAllBut(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterHashIndex. Node and ctx are the only arguments and are passed in the
	/// same order to every owner method.
	/// </summary>
	private class AlterHashIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterHashIndex, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterHashIndex node, TContext ctx)
		{
			owner.VisitAlterHashIndex(node, ctx);
		}

		protected override void BeforeChildren(TdAlterHashIndex node, TContext ctx)
		{
			owner.BeforeChildrenAlterHashIndex(node, ctx);
		}

		protected override void AfterChildren(TdAlterHashIndex node, TContext ctx)
		{
			owner.AfterChildrenAlterHashIndex(node, ctx);
		}

		protected override void EnterNode(TdAlterHashIndex node, TContext ctx)
		{ owner.EnterNodeAlterHashIndex(node, ctx); }

		protected override void ExitNode(TdAlterHashIndex node, TContext ctx)
		{ owner.ExitNodeAlterHashIndex(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterJoinIndex, routing each hook to the owner method with the AlterJoinIndex
	/// suffix.
	/// </summary>
	private class AlterJoinIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterJoinIndex, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterJoinIndex node, TContext ctx)
		{
			owner.VisitAlterJoinIndex(node, ctx);
		}

		protected override void BeforeChildren(TdAlterJoinIndex node, TContext ctx)
		{
			owner.BeforeChildrenAlterJoinIndex(node, ctx);
		}

		protected override void AfterChildren(TdAlterJoinIndex node, TContext ctx)
		{
			owner.AfterChildrenAlterJoinIndex(node, ctx);
		}

		protected override void EnterNode(TdAlterJoinIndex node, TContext ctx)
		{ owner.EnterNodeAlterJoinIndex(node, ctx); }

		protected override void ExitNode(TdAlterJoinIndex node, TContext ctx)
		{ owner.ExitNodeAlterJoinIndex(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterTableMapColocation. The owner field is the delegate's only member
	/// besides the overrides, so two delegates built with the same owner behave identically.
	/// </summary>
	private class AlterTableMapColocationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterTableMapColocation, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterTableMapColocation node, TContext ctx)
		{
			owner.VisitAlterTableMapColocation(node, ctx);
		}

		protected override void BeforeChildren(TdAlterTableMapColocation node, TContext ctx)
		{
			owner.BeforeChildrenAlterTableMapColocation(node, ctx);
		}

		protected override void AfterChildren(TdAlterTableMapColocation node, TContext ctx)
		{
			owner.AfterChildrenAlterTableMapColocation(node, ctx);
		}

		protected override void EnterNode(TdAlterTableMapColocation node, TContext ctx)
		{ owner.EnterNodeAlterTableMapColocation(node, ctx); }

		protected override void ExitNode(TdAlterTableMapColocation node, TContext ctx)
		{ owner.ExitNodeAlterTableMapColocation(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterTableToCurrent. Its forwarding matches the other classes here exactly,
	/// apart from the node type and method suffix.
	/// </summary>
	private class AlterTableToCurrentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterTableToCurrent, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterTableToCurrent node, TContext ctx)
		{
			owner.VisitAlterTableToCurrent(node, ctx);
		}

		protected override void BeforeChildren(TdAlterTableToCurrent node, TContext ctx)
		{
			owner.BeforeChildrenAlterTableToCurrent(node, ctx);
		}

		protected override void AfterChildren(TdAlterTableToCurrent node, TContext ctx)
		{
			owner.AfterChildrenAlterTableToCurrent(node, ctx);
		}

		protected override void EnterNode(TdAlterTableToCurrent node, TContext ctx)
		{ owner.EnterNodeAlterTableToCurrent(node, ctx); }

		protected override void ExitNode(TdAlterTableToCurrent node, TContext ctx)
		{ owner.ExitNodeAlterTableToCurrent(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterTableWithDelete, relaying all five hooks to the owner's
	/// AlterTableWithDelete methods.
	/// </summary>
	private class AlterTableWithDeleteDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterTableWithDelete, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterTableWithDelete node, TContext ctx)
		{
			owner.VisitAlterTableWithDelete(node, ctx);
		}

		protected override void BeforeChildren(TdAlterTableWithDelete node, TContext ctx)
		{
			owner.BeforeChildrenAlterTableWithDelete(node, ctx);
		}

		protected override void AfterChildren(TdAlterTableWithDelete node, TContext ctx)
		{
			owner.AfterChildrenAlterTableWithDelete(node, ctx);
		}

		protected override void EnterNode(TdAlterTableWithDelete node, TContext ctx)
		{ owner.EnterNodeAlterTableWithDelete(node, ctx); }

		protected override void ExitNode(TdAlterTableWithDelete node, TContext ctx)
		{ owner.ExitNodeAlterTableWithDelete(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterTableWithInsert, whose owner methods pair with the AlterTableWithDelete
	/// ones above under the same naming rule.
	/// </summary>
	private class AlterTableWithInsertDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterTableWithInsert, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterTableWithInsert node, TContext ctx)
		{
			owner.VisitAlterTableWithInsert(node, ctx);
		}

		protected override void BeforeChildren(TdAlterTableWithInsert node, TContext ctx)
		{
			owner.BeforeChildrenAlterTableWithInsert(node, ctx);
		}

		protected override void AfterChildren(TdAlterTableWithInsert node, TContext ctx)
		{
			owner.AfterChildrenAlterTableWithInsert(node, ctx);
		}

		protected override void EnterNode(TdAlterTableWithInsert node, TContext ctx)
		{ owner.EnterNodeAlterTableWithInsert(node, ctx); }

		protected override void ExitNode(TdAlterTableWithInsert node, TContext ctx)
		{ owner.ExitNodeAlterTableWithInsert(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterZone. It is kept separate from the AlterZoneAction delegate below, so
	/// the owner gets distinct hooks for the node and for its action nodes.
	/// </summary>
	private class AlterZoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterZone, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterZone node, TContext ctx)
		{
			owner.VisitAlterZone(node, ctx);
		}

		protected override void BeforeChildren(TdAlterZone node, TContext ctx)
		{
			owner.BeforeChildrenAlterZone(node, ctx);
		}

		protected override void AfterChildren(TdAlterZone node, TContext ctx)
		{
			owner.AfterChildrenAlterZone(node, ctx);
		}

		protected override void EnterNode(TdAlterZone node, TContext ctx)
		{ owner.EnterNodeAlterZone(node, ctx); }

		protected override void ExitNode(TdAlterZone node, TContext ctx)
		{ owner.ExitNodeAlterZone(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAlterZoneAction, forwarding to the owner's AlterZoneAction methods.
	/// </summary>
	private class AlterZoneActionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAlterZoneAction, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAlterZoneAction node, TContext ctx)
		{
			owner.VisitAlterZoneAction(node, ctx);
		}

		protected override void BeforeChildren(TdAlterZoneAction node, TContext ctx)
		{
			owner.BeforeChildrenAlterZoneAction(node, ctx);
		}

		protected override void AfterChildren(TdAlterZoneAction node, TContext ctx)
		{
			owner.AfterChildrenAlterZoneAction(node, ctx);
		}

		protected override void EnterNode(TdAlterZoneAction node, TContext ctx)
		{ owner.EnterNodeAlterZoneAction(node, ctx); }

		protected override void ExitNode(TdAlterZoneAction node, TContext ctx)
		{ owner.ExitNodeAlterZoneAction(node, ctx); }
	}

	/// <summary>
	/// Delegate for TdAsClause. The same node and ctx go to every hook, so anything the owner
	/// stores in ctx during BeforeChildren is visible again in AfterChildren.
	/// </summary>
	private class AsClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAsClause, TContext>(request)
	{
		private readonly TdDelegateProvider<TContext> owner = owner;

		protected override void Visit(TdAsClause node, TContext ctx)
		{
			owner.VisitAsClause(node, ctx);
		}

		protected override void BeforeChildren(TdAsClause node, TContext ctx)
		{
			owner.BeforeChildrenAsClause(node, ctx);
		}

		protected override void AfterChildren(TdAsClause node, TContext ctx)
		{
			owner.AfterChildrenAsClause(node, ctx);
		}

		protected override void EnterNode(TdAsClause node, TContext ctx)
		{ owner.EnterNodeAsClause(node, ctx); }

		protected override void ExitNode(TdAsClause node, TContext ctx)
		{ owner.ExitNodeAsClause(node, ctx); }
	}

	private partial class AsDataTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TdAsDataType, TContext>(request)
	{
		/// <summary>
		/// Same readonly owner capture as in the other delegates, so any hook overrides for
		/// TdAsDataType resolve owner to this field rather than to the constructor parameter.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner = owner;
	}
}
