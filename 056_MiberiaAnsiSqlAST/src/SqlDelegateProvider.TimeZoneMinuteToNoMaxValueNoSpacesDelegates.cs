/*
 * Routes traversal hooks for a group of SQL syntax-tree node types back to the enclosing
 * SqlDelegateProvider. Each nested class derives from AstDelegate for exactly one node type and
 * calls into the provider it belongs to through an owner reference. Where a constructor is
 * declared, it stores that owner and passes the VisitorRequest to the base. The overrides forward
 * the typed node and the caller's context, unchanged, to the owner method named after the hook and
 * the node type. The delegates hold no state beyond owner, so anything a traversal carries between
 * hooks travels in TContext or lives on the provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> :
	DelegateProviderBase<TContext>
{
	#region Delegate Classes
	private partial class TimeZoneMinuteDelegate : AstDelegate<SqlTimeZoneMinute, TContext>
	{
		/// <summary>
		/// The generic base fixes the node type for this delegate, so the owner receives a
		/// SqlTimeZoneMinute directly with no cast or type test.
		/// </summary>
		protected override void Visit(SqlTimeZoneMinute node, TContext ctx)
			=> owner.VisitTimeZoneMinute(node, ctx);

		/// <summary>
		/// The context object is passed through untouched. A value the owner computes here reaches
		/// later hooks only if it is stored in ctx or on the provider, because the delegate itself
		/// keeps nothing.
		/// </summary>
		protected override void BeforeChildren(SqlTimeZoneMinute node, TContext ctx)
			=> owner.BeforeChildrenTimeZoneMinute(node, ctx);

		/// <summary>
		/// The hook returns void, so any result of handling the node's children has to come back
		/// through ctx or the owner.
		/// </summary>
		protected override void AfterChildren(SqlTimeZoneMinute node, TContext ctx)
			=> owner.AfterChildrenTimeZoneMinute(node, ctx);

		/// <summary>
		/// This class has no try/catch, so an exception thrown by the owner's EnterNode handler
		/// propagates straight out of this forward.
		/// </summary>
		protected override void EnterNode(SqlTimeZoneMinute node, TContext ctx)
			=> owner.EnterNodeTimeZoneMinute(node, ctx);

		/// <summary>
		/// Forwards the last of the five hooks for this node type. The node type named in the base
		/// class, in these overrides and in the owner method names must all agree, or the forward
		/// will not compile.
		/// </summary>
		protected override void ExitNode(SqlTimeZoneMinute node, TContext ctx)
			=> owner.ExitNodeTimeZoneMinute(node, ctx);
	}
	/// <summary>
	/// Because this class is private and nested, it can call the owner's per-hook methods even when
	/// they are not public. Only the provider can create it.
	/// </summary>
	private class TrueFalseKeywordDelegate : AstDelegate<SqlTrueFalseKeyword, TContext>
	{
		/// <summary>
		/// The field is readonly and set only in the constructor, so the delegate stays bound for
		/// its whole life to the provider instance that built it.
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// The request goes straight to the AstDelegate base constructor and is not kept here. The
		/// owner is not checked for null, so a null owner would first fail with a
		/// NullReferenceException when a hook forwards to it.
		/// </summary>
		public TrueFalseKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			// Every forwarding override below reads this field. Assigning it is the constructor's
			// only work besides the base call.
			this.owner = owner;
		}

		/// <summary>
		/// Keyword nodes get the same full set of five hooks as structural nodes, even when the
		/// owner's handler for a hook does nothing.
		/// </summary>
		protected override void Visit(SqlTrueFalseKeyword node, TContext ctx)
			=> owner.VisitTrueFalseKeyword(node, ctx);

		protected override void BeforeChildren(SqlTrueFalseKeyword node, TContext ctx)
			=> owner.BeforeChildrenTrueFalseKeyword(node, ctx);

		protected override void AfterChildren(SqlTrueFalseKeyword node, TContext ctx)
			=> owner.AfterChildrenTrueFalseKeyword(node, ctx);

		protected override void EnterNode(SqlTrueFalseKeyword node, TContext ctx)
			=> owner.EnterNodeTrueFalseKeyword(node, ctx);

		protected override void ExitNode(SqlTrueFalseKeyword node, TContext ctx)
			=> owner.ExitNodeTrueFalseKeyword(node, ctx);
	}
	/// <summary>
	/// Routes the SqlTypeOrDomainKeyword hooks to the owner's TypeOrDomainKeyword methods. This
	/// class follows the same pattern as the one above, with a stored owner, a base call with the
	/// request, and five one-line forwards.
	/// </summary>
	private class TypeOrDomainKeywordDelegate : AstDelegate<SqlTypeOrDomainKeyword, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public TypeOrDomainKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The node object reaches the owner as received. The delegate makes no copy and does no
		/// check, so the owner sees the same instance the traversal holds.
		/// </summary>
		protected override void Visit(SqlTypeOrDomainKeyword node, TContext ctx)
			=> owner.VisitTypeOrDomainKeyword(node, ctx);

		protected override void BeforeChildren(SqlTypeOrDomainKeyword node, TContext ctx)
			=> owner.BeforeChildrenTypeOrDomainKeyword(node, ctx);

		protected override void AfterChildren(SqlTypeOrDomainKeyword node, TContext ctx)
			=> owner.AfterChildrenTypeOrDomainKeyword(node, ctx);

		protected override void EnterNode(SqlTypeOrDomainKeyword node, TContext ctx)
			=> owner.EnterNodeTypeOrDomainKeyword(node, ctx);

		protected override void ExitNode(SqlTypeOrDomainKeyword node, TContext ctx)
			=> owner.ExitNodeTypeOrDomainKeyword(node, ctx);
	}
	/// <summary>
	/// Handles SqlUpdateDeleteKeyword nodes only. Another keyword node type reaching the provider
	/// is dispatched through its own delegate class, not this one.
	/// </summary>
	private class UpdateDeleteKeywordDelegate : AstDelegate<SqlUpdateDeleteKeyword, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UpdateDeleteKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlUpdateDeleteKeyword node, TContext ctx)
			=> owner.VisitUpdateDeleteKeyword(node, ctx);

		protected override void BeforeChildren(SqlUpdateDeleteKeyword node, TContext ctx)
			=> owner.BeforeChildrenUpdateDeleteKeyword(node, ctx);

		protected override void AfterChildren(SqlUpdateDeleteKeyword node, TContext ctx)
			=> owner.AfterChildrenUpdateDeleteKeyword(node, ctx);

		protected override void EnterNode(SqlUpdateDeleteKeyword node, TContext ctx)
			=> owner.EnterNodeUpdateDeleteKeyword(node, ctx);

		protected override void ExitNode(SqlUpdateDeleteKeyword node, TContext ctx)
			=> owner.ExitNodeUpdateDeleteKeyword(node, ctx);
	}
	/// <summary>
	/// Forwards SqlUserSystemKeyword hooks. To add behavior for this node, change the owner's
	/// UserSystemKeyword methods, since this class adds no logic of its own.
	/// </summary>
	private class UserSystemKeywordDelegate : AstDelegate<SqlUserSystemKeyword, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UserSystemKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlUserSystemKeyword node, TContext ctx)
			=> owner.VisitUserSystemKeyword(node, ctx);

		protected override void BeforeChildren(SqlUserSystemKeyword node, TContext ctx)
			=> owner.BeforeChildrenUserSystemKeyword(node, ctx);

		protected override void AfterChildren(SqlUserSystemKeyword node, TContext ctx)
			=> owner.AfterChildrenUserSystemKeyword(node, ctx);

		protected override void EnterNode(SqlUserSystemKeyword node, TContext ctx)
			=> owner.EnterNodeUserSystemKeyword(node, ctx);

		protected override void ExitNode(SqlUserSystemKeyword node, TContext ctx)
			=> owner.ExitNodeUserSystemKeyword(node, ctx);
	}
	/// <summary>
	/// Routes SqlWorkTransactionKeyword nodes. This is the last keyword delegate in this group
	/// before the comment-related node types.
	/// </summary>
	private class WorkTransactionKeywordDelegate : AstDelegate<SqlWorkTransactionKeyword, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public WorkTransactionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlWorkTransactionKeyword node, TContext ctx)
			=> owner.VisitWorkTransactionKeyword(node, ctx);

		protected override void BeforeChildren(SqlWorkTransactionKeyword node, TContext ctx)
			=> owner.BeforeChildrenWorkTransactionKeyword(node, ctx);

		protected override void AfterChildren(SqlWorkTransactionKeyword node, TContext ctx)
			=> owner.AfterChildrenWorkTransactionKeyword(node, ctx);

		protected override void EnterNode(SqlWorkTransactionKeyword node, TContext ctx)
			=> owner.EnterNodeWorkTransactionKeyword(node, ctx);

		protected override void ExitNode(SqlWorkTransactionKeyword node, TContext ctx)
			=> owner.ExitNodeWorkTransactionKeyword(node, ctx);
	}
	/// <summary>
	/// Forwards hooks for SqlAsIsComment nodes, which have a delegate and owner methods separate
	/// from the other comment node types below.
	/// </summary>
	private class AsIsCommentDelegate : AstDelegate<SqlAsIsComment, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public AsIsCommentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlAsIsComment node, TContext ctx)
			=> owner.VisitAsIsComment(node, ctx);

		protected override void BeforeChildren(SqlAsIsComment node, TContext ctx)
			=> owner.BeforeChildrenAsIsComment(node, ctx);

		protected override void AfterChildren(SqlAsIsComment node, TContext ctx)
			=> owner.AfterChildrenAsIsComment(node, ctx);

		protected override void EnterNode(SqlAsIsComment node, TContext ctx)
			=> owner.EnterNodeAsIsComment(node, ctx);

		protected override void ExitNode(SqlAsIsComment node, TContext ctx)
			=> owner.ExitNodeAsIsComment(node, ctx);
	}
	/// <summary>
	/// Carries SqlCommentClause hooks to the owner's CommentClause methods. Handling a comment
	/// clause here does not cover the CommentOn node types, because each has its own delegate.
	/// </summary>
	private class CommentClauseDelegate : AstDelegate<SqlCommentClause, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CommentClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCommentClause node, TContext ctx)
			=> owner.VisitCommentClause(node, ctx);

		protected override void BeforeChildren(SqlCommentClause node, TContext ctx)
			=> owner.BeforeChildrenCommentClause(node, ctx);

		protected override void AfterChildren(SqlCommentClause node, TContext ctx)
			=> owner.AfterChildrenCommentClause(node, ctx);

		protected override void EnterNode(SqlCommentClause node, TContext ctx)
			=> owner.EnterNodeCommentClause(node, ctx);

		protected override void ExitNode(SqlCommentClause node, TContext ctx)
			=> owner.ExitNodeCommentClause(node, ctx);
	}
	/// <summary>
	/// Dispatches the general SqlCommentOn node. The materialized-view and routine-argument-type
	/// variants below are distinct node types, so a handler written for CommentOn does not fire for
	/// them unless the owner's methods arrange that.
	/// </summary>
	private class CommentOnDelegate : AstDelegate<SqlCommentOn, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CommentOnDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCommentOn node, TContext ctx)
			=> owner.VisitCommentOn(node, ctx);

		protected override void BeforeChildren(SqlCommentOn node, TContext ctx)
			=> owner.BeforeChildrenCommentOn(node, ctx);

		protected override void AfterChildren(SqlCommentOn node, TContext ctx)
			=> owner.AfterChildrenCommentOn(node, ctx);

		protected override void EnterNode(SqlCommentOn node, TContext ctx)
			=> owner.EnterNodeCommentOn(node, ctx);

		protected override void ExitNode(SqlCommentOn node, TContext ctx)
			=> owner.ExitNodeCommentOn(node, ctx);
	}
	/// <summary>
	/// Routes SqlCommentOnMaterializedView hooks to their own owner methods, kept apart from the
	/// plain CommentOn handlers.
	/// </summary>
	private class CommentOnMaterializedViewDelegate : AstDelegate<SqlCommentOnMaterializedView, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CommentOnMaterializedViewDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCommentOnMaterializedView node, TContext ctx)
			=> owner.VisitCommentOnMaterializedView(node, ctx);

		protected override void BeforeChildren(SqlCommentOnMaterializedView node, TContext ctx)
			=> owner.BeforeChildrenCommentOnMaterializedView(node, ctx);

		protected override void AfterChildren(SqlCommentOnMaterializedView node, TContext ctx)
			=> owner.AfterChildrenCommentOnMaterializedView(node, ctx);

		protected override void EnterNode(SqlCommentOnMaterializedView node, TContext ctx)
			=> owner.EnterNodeCommentOnMaterializedView(node, ctx);

		protected override void ExitNode(SqlCommentOnMaterializedView node, TContext ctx)
			=> owner.ExitNodeCommentOnMaterializedView(node, ctx);
	}
	/// <summary>
	/// Forwards SqlCommentOnRoutineArgType hooks. This is the third of the CommentOn-family
	/// delegates, each wired to a separate set of five owner methods.
	/// </summary>
	private class CommentOnRoutineArgTypeDelegate : AstDelegate<SqlCommentOnRoutineArgType, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CommentOnRoutineArgTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCommentOnRoutineArgType node, TContext ctx)
			=> owner.VisitCommentOnRoutineArgType(node, ctx);

		protected override void BeforeChildren(SqlCommentOnRoutineArgType node, TContext ctx)
			=> owner.BeforeChildrenCommentOnRoutineArgType(node, ctx);

		protected override void AfterChildren(SqlCommentOnRoutineArgType node, TContext ctx)
			=> owner.AfterChildrenCommentOnRoutineArgType(node, ctx);

		protected override void EnterNode(SqlCommentOnRoutineArgType node, TContext ctx)
			=> owner.EnterNodeCommentOnRoutineArgType(node, ctx);

		protected override void ExitNode(SqlCommentOnRoutineArgType node, TContext ctx)
			=> owner.ExitNodeCommentOnRoutineArgType(node, ctx);
	}
	/// <summary>
	/// Routes SqlAndNoChain nodes. Like every delegate here, it holds only the owner reference and
	/// forwards the node and ctx unchanged.
	/// </summary>
	private class AndNoChainDelegate : AstDelegate<SqlAndNoChain, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public AndNoChainDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlAndNoChain node, TContext ctx)
			=> owner.VisitAndNoChain(node, ctx);

		protected override void BeforeChildren(SqlAndNoChain node, TContext ctx)
			=> owner.BeforeChildrenAndNoChain(node, ctx);

		protected override void AfterChildren(SqlAndNoChain node, TContext ctx)
			=> owner.AfterChildrenAndNoChain(node, ctx);

		protected override void EnterNode(SqlAndNoChain node, TContext ctx)
			=> owner.EnterNodeAndNoChain(node, ctx);

		protected override void ExitNode(SqlAndNoChain node, TContext ctx)
			=> owner.ExitNodeAndNoChain(node, ctx);
	}
	/// <summary>
	/// Forwards hooks for SqlCommit nodes to the owner's Commit methods, so commit handling is
	/// customized in the provider rather than in this class.
	/// </summary>
	private class CommitDelegate : AstDelegate<SqlCommit, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CommitDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCommit node, TContext ctx)
			=> owner.VisitCommit(node, ctx);

		protected override void BeforeChildren(SqlCommit node, TContext ctx)
			=> owner.BeforeChildrenCommit(node, ctx);

		protected override void AfterChildren(SqlCommit node, TContext ctx)
			=> owner.AfterChildrenCommit(node, ctx);

		protected override void EnterNode(SqlCommit node, TContext ctx)
			=> owner.EnterNodeCommit(node, ctx);

		protected override void ExitNode(SqlCommit node, TContext ctx)
			=> owner.ExitNodeCommit(node, ctx);
	}
	/// <summary>
	/// Carries SqlCall nodes to the owner's Call methods. Because the hook returns void, whatever
	/// the owner builds for the call must be recorded in ctx or on the provider.
	/// </summary>
	private class CallDelegate : AstDelegate<SqlCall, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CallDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCall node, TContext ctx)
			=> owner.VisitCall(node, ctx);

		protected override void BeforeChildren(SqlCall node, TContext ctx)
			=> owner.BeforeChildrenCall(node, ctx);

		protected override void AfterChildren(SqlCall node, TContext ctx)
			=> owner.AfterChildrenCall(node, ctx);

		protected override void EnterNode(SqlCall node, TContext ctx)
			=> owner.EnterNodeCall(node, ctx);

		protected override void ExitNode(SqlCall node, TContext ctx)
			=> owner.ExitNodeCall(node, ctx);
	}
	/// <summary>
	/// Dispatches SqlReturnStatement hooks. This delegate has no knowledge of the enclosing
	/// routine, and any such knowledge must already be in ctx when these hooks run.
	/// </summary>
	private class ReturnStatementDelegate : AstDelegate<SqlReturnStatement, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public ReturnStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlReturnStatement node, TContext ctx)
			=> owner.VisitReturnStatement(node, ctx);

		protected override void BeforeChildren(SqlReturnStatement node, TContext ctx)
			=> owner.BeforeChildrenReturnStatement(node, ctx);

		protected override void AfterChildren(SqlReturnStatement node, TContext ctx)
			=> owner.AfterChildrenReturnStatement(node, ctx);

		protected override void EnterNode(SqlReturnStatement node, TContext ctx)
			=> owner.EnterNodeReturnStatement(node, ctx);

		protected override void ExitNode(SqlReturnStatement node, TContext ctx)
			=> owner.ExitNodeReturnStatement(node, ctx);
	}
	/// <summary>
	/// Forwards SqlAscOrDescIndexColumnItem hooks. This is the first of the index-related
	/// delegates, each bound to a different node type.
	/// </summary>
	private class AscOrDescIndexColumnItemDelegate : AstDelegate<SqlAscOrDescIndexColumnItem, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public AscOrDescIndexColumnItemDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlAscOrDescIndexColumnItem node, TContext ctx)
			=> owner.VisitAscOrDescIndexColumnItem(node, ctx);

		protected override void BeforeChildren(SqlAscOrDescIndexColumnItem node, TContext ctx)
			=> owner.BeforeChildrenAscOrDescIndexColumnItem(node, ctx);

		protected override void AfterChildren(SqlAscOrDescIndexColumnItem node, TContext ctx)
			=> owner.AfterChildrenAscOrDescIndexColumnItem(node, ctx);

		protected override void EnterNode(SqlAscOrDescIndexColumnItem node, TContext ctx)
			=> owner.EnterNodeAscOrDescIndexColumnItem(node, ctx);

		protected override void ExitNode(SqlAscOrDescIndexColumnItem node, TContext ctx)
			=> owner.ExitNodeAscOrDescIndexColumnItem(node, ctx);
	}
	/// <summary>
	/// Routes SqlCreateIndex nodes. Its index elements and options arrive at the owner through
	/// their own delegates, not through this one.
	/// </summary>
	private class CreateIndexDelegate : AstDelegate<SqlCreateIndex, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CreateIndexDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCreateIndex node, TContext ctx)
			=> owner.VisitCreateIndex(node, ctx);

		protected override void BeforeChildren(SqlCreateIndex node, TContext ctx)
			=> owner.BeforeChildrenCreateIndex(node, ctx);

		protected override void AfterChildren(SqlCreateIndex node, TContext ctx)
			=> owner.AfterChildrenCreateIndex(node, ctx);

		protected override void EnterNode(SqlCreateIndex node, TContext ctx)
			=> owner.EnterNodeCreateIndex(node, ctx);

		protected override void ExitNode(SqlCreateIndex node, TContext ctx)
			=> owner.ExitNodeCreateIndex(node, ctx);
	}
	/// <summary>
	/// Handles SqlIndexElement hooks independently of the CreateIndex and TableIndexDefinition
	/// delegates, so element-level handling belongs in the owner's IndexElement methods.
	/// </summary>
	private class IndexElementDelegate : AstDelegate<SqlIndexElement, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public IndexElementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlIndexElement node, TContext ctx)
			=> owner.VisitIndexElement(node, ctx);

		protected override void BeforeChildren(SqlIndexElement node, TContext ctx)
			=> owner.BeforeChildrenIndexElement(node, ctx);

		protected override void AfterChildren(SqlIndexElement node, TContext ctx)
			=> owner.AfterChildrenIndexElement(node, ctx);

		protected override void EnterNode(SqlIndexElement node, TContext ctx)
			=> owner.EnterNodeIndexElement(node, ctx);

		protected override void ExitNode(SqlIndexElement node, TContext ctx)
			=> owner.ExitNodeIndexElement(node, ctx);
	}
	/// <summary>
	/// Forwards SqlIndexOption nodes to the owner's IndexOption methods.
	/// </summary>
	private class IndexOptionDelegate : AstDelegate<SqlIndexOption, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public IndexOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlIndexOption node, TContext ctx)
			=> owner.VisitIndexOption(node, ctx);

		protected override void BeforeChildren(SqlIndexOption node, TContext ctx)
			=> owner.BeforeChildrenIndexOption(node, ctx);

		protected override void AfterChildren(SqlIndexOption node, TContext ctx)
			=> owner.AfterChildrenIndexOption(node, ctx);

		protected override void EnterNode(SqlIndexOption node, TContext ctx)
			=> owner.EnterNodeIndexOption(node, ctx);

		protected override void ExitNode(SqlIndexOption node, TContext ctx)
			=> owner.ExitNodeIndexOption(node, ctx);
	}
	/// <summary>
	/// Routes SqlTableIndexDefinition hooks, which are kept separate from the CreateIndex node type
	/// above.
	/// </summary>
	private class TableIndexDefinitionDelegate : AstDelegate<SqlTableIndexDefinition, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public TableIndexDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlTableIndexDefinition node, TContext ctx)
			=> owner.VisitTableIndexDefinition(node, ctx);

		protected override void BeforeChildren(SqlTableIndexDefinition node, TContext ctx)
			=> owner.BeforeChildrenTableIndexDefinition(node, ctx);

		protected override void AfterChildren(SqlTableIndexDefinition node, TContext ctx)
			=> owner.AfterChildrenTableIndexDefinition(node, ctx);

		protected override void EnterNode(SqlTableIndexDefinition node, TContext ctx)
			=> owner.EnterNodeTableIndexDefinition(node, ctx);

		protected override void ExitNode(SqlTableIndexDefinition node, TContext ctx)
			=> owner.ExitNodeTableIndexDefinition(node, ctx);
	}
	/// <summary>
	/// Forwards SqlCache hooks. SqlNoCache and SqlNoCacheNoSpaces are different node types with
	/// their own delegates further down.
	/// </summary>
	private class CacheDelegate : AstDelegate<SqlCache, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CacheDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCache node, TContext ctx)
			=> owner.VisitCache(node, ctx);

		protected override void BeforeChildren(SqlCache node, TContext ctx)
			=> owner.BeforeChildrenCache(node, ctx);

		protected override void AfterChildren(SqlCache node, TContext ctx)
			=> owner.AfterChildrenCache(node, ctx);

		protected override void EnterNode(SqlCache node, TContext ctx)
			=> owner.EnterNodeCache(node, ctx);

		protected override void ExitNode(SqlCache node, TContext ctx)
			=> owner.ExitNodeCache(node, ctx);
	}
	/// <summary>
	/// Dispatches SqlCycle nodes. The no-cycle form is handled by NoCycleNoSpacesDelegate, not
	/// here.
	/// </summary>
	private class CycleDelegate : AstDelegate<SqlCycle, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public CycleDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlCycle node, TContext ctx)
			=> owner.VisitCycle(node, ctx);

		protected override void BeforeChildren(SqlCycle node, TContext ctx)
			=> owner.BeforeChildrenCycle(node, ctx);

		protected override void AfterChildren(SqlCycle node, TContext ctx)
			=> owner.AfterChildrenCycle(node, ctx);

		protected override void EnterNode(SqlCycle node, TContext ctx)
			=> owner.EnterNodeCycle(node, ctx);

		protected override void ExitNode(SqlCycle node, TContext ctx)
			=> owner.ExitNodeCycle(node, ctx);
	}
	/// <summary>
	/// Routes SqlMaxValueSequence hooks to the owner's MaxValueSequence methods, separately from
	/// the NoMaxValue variants at the end.
	/// </summary>
	private class MaxValueSequenceDelegate : AstDelegate<SqlMaxValueSequence, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public MaxValueSequenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlMaxValueSequence node, TContext ctx)
			=> owner.VisitMaxValueSequence(node, ctx);

		protected override void BeforeChildren(SqlMaxValueSequence node, TContext ctx)
			=> owner.BeforeChildrenMaxValueSequence(node, ctx);

		protected override void AfterChildren(SqlMaxValueSequence node, TContext ctx)
			=> owner.AfterChildrenMaxValueSequence(node, ctx);

		protected override void EnterNode(SqlMaxValueSequence node, TContext ctx)
			=> owner.EnterNodeMaxValueSequence(node, ctx);

		protected override void ExitNode(SqlMaxValueSequence node, TContext ctx)
			=> owner.ExitNodeMaxValueSequence(node, ctx);
	}
	/// <summary>
	/// Forwards SqlMinValueSequence hooks. This class is the mirror of the max-value delegate
	/// above, wired to the MinValueSequence owner methods.
	/// </summary>
	private class MinValueSequenceDelegate : AstDelegate<SqlMinValueSequence, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public MinValueSequenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlMinValueSequence node, TContext ctx)
			=> owner.VisitMinValueSequence(node, ctx);

		protected override void BeforeChildren(SqlMinValueSequence node, TContext ctx)
			=> owner.BeforeChildrenMinValueSequence(node, ctx);

		protected override void AfterChildren(SqlMinValueSequence node, TContext ctx)
			=> owner.AfterChildrenMinValueSequence(node, ctx);

		protected override void EnterNode(SqlMinValueSequence node, TContext ctx)
			=> owner.EnterNodeMinValueSequence(node, ctx);

		protected override void ExitNode(SqlMinValueSequence node, TContext ctx)
			=> owner.ExitNodeMinValueSequence(node, ctx);
	}
	/// <summary>
	/// Handles SqlNoCache nodes. A handler on these owner methods does not run for
	/// SqlNoCacheNoSpaces, which has the next delegate.
	/// </summary>
	private class NoCacheDelegate : AstDelegate<SqlNoCache, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public NoCacheDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlNoCache node, TContext ctx)
			=> owner.VisitNoCache(node, ctx);

		protected override void BeforeChildren(SqlNoCache node, TContext ctx)
			=> owner.BeforeChildrenNoCache(node, ctx);

		protected override void AfterChildren(SqlNoCache node, TContext ctx)
			=> owner.AfterChildrenNoCache(node, ctx);

		protected override void EnterNode(SqlNoCache node, TContext ctx)
			=> owner.EnterNodeNoCache(node, ctx);

		protected override void ExitNode(SqlNoCache node, TContext ctx)
			=> owner.ExitNodeNoCache(node, ctx);
	}
	/// <summary>
	/// Routes SqlNoCacheNoSpaces, a node type distinct from SqlNoCache, to its own NoCacheNoSpaces
	/// owner methods.
	/// </summary>
	private class NoCacheNoSpacesDelegate : AstDelegate<SqlNoCacheNoSpaces, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public NoCacheNoSpacesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlNoCacheNoSpaces node, TContext ctx)
			=> owner.VisitNoCacheNoSpaces(node, ctx);

		protected override void BeforeChildren(SqlNoCacheNoSpaces node, TContext ctx)
			=> owner.BeforeChildrenNoCacheNoSpaces(node, ctx);

		protected override void AfterChildren(SqlNoCacheNoSpaces node, TContext ctx)
			=> owner.AfterChildrenNoCacheNoSpaces(node, ctx);

		protected override void EnterNode(SqlNoCacheNoSpaces node, TContext ctx)
			=> owner.EnterNodeNoCacheNoSpaces(node, ctx);

		protected override void ExitNode(SqlNoCacheNoSpaces node, TContext ctx)
			=> owner.ExitNodeNoCacheNoSpaces(node, ctx);
	}
	/// <summary>
	/// Forwards SqlNoCycleNoSpaces hooks to the matching owner methods.
	/// </summary>
	private class NoCycleNoSpacesDelegate : AstDelegate<SqlNoCycleNoSpaces, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public NoCycleNoSpacesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlNoCycleNoSpaces node, TContext ctx)
			=> owner.VisitNoCycleNoSpaces(node, ctx);

		protected override void BeforeChildren(SqlNoCycleNoSpaces node, TContext ctx)
			=> owner.BeforeChildrenNoCycleNoSpaces(node, ctx);

		protected override void AfterChildren(SqlNoCycleNoSpaces node, TContext ctx)
			=> owner.AfterChildrenNoCycleNoSpaces(node, ctx);

		protected override void EnterNode(SqlNoCycleNoSpaces node, TContext ctx)
			=> owner.EnterNodeNoCycleNoSpaces(node, ctx);

		protected override void ExitNode(SqlNoCycleNoSpaces node, TContext ctx)
			=> owner.ExitNodeNoCycleNoSpaces(node, ctx);
	}
	/// <summary>
	/// Dispatches SqlNoMaxValue nodes. SqlNoMaxValueNoSpaces is a separate node type handled by the
	/// partial class that follows.
	/// </summary>
	private class NoMaxValueDelegate : AstDelegate<SqlNoMaxValue, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public NoMaxValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SqlNoMaxValue node, TContext ctx)
			=> owner.VisitNoMaxValue(node, ctx);

		protected override void BeforeChildren(SqlNoMaxValue node, TContext ctx)
			=> owner.BeforeChildrenNoMaxValue(node, ctx);

		protected override void AfterChildren(SqlNoMaxValue node, TContext ctx)
			=> owner.AfterChildrenNoMaxValue(node, ctx);

		protected override void EnterNode(SqlNoMaxValue node, TContext ctx)
			=> owner.EnterNodeNoMaxValue(node, ctx);

		protected override void ExitNode(SqlNoMaxValue node, TContext ctx)
			=> owner.ExitNodeNoMaxValue(node, ctx);
	}
	private partial class NoMaxValueNoSpacesDelegate : AstDelegate<SqlNoMaxValueNoSpaces, TContext>
	{
		/// <summary>
		/// This field holds the provider that this delegate forwards to, bound once in the
		/// constructor below like the field in every other delegate here.
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// The constructor binds owner and passes the request to the AstDelegate base, in the same
		/// shape as the constructors above. The owner is not checked for null here either.
		/// </summary>
		public NoMaxValueNoSpacesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
	}
	#endregion
}
