/*
 * Forwards tree-walk callbacks for ten Sybase AST node types to the SyDelegateProvider that owns
 * them. Each nested delegate is built with the provider and a VisitorRequest and keeps the
 * provider. Each of its five hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode)
 * then calls the provider method named after that hook and node type, passing the node and context
 * on. The delegates for SyDelete, SyInto, SyStat and SyTopClause first cast the node, so those
 * nodes reach the provider handlers typed for TSqlDelete, SqlInto, TSqlStat and TSqlTopClause. The
 * delegates add no logic of their own; the handling lives in the provider's methods.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
	public abstract partial class SyDelegateProvider<TContext>
		: TSqlDelegateProvider<TContext>
	{

		private partial class MessageLogDestinationDelegate
			: AstDelegate<SyMessageLogDestination, TContext>
		{
			/// <summary>
			/// The request goes to the AstDelegate base, and the owner is kept so the overrides
			/// below can reach the provider's handlers.
			/// </summary>
			public MessageLogDestinationDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyMessageLogDestination node, TContext ctx)
			{
				// The node and context go through unchanged, so the owner sees the same instance
				// the walker visited.
				owner.VisitMessageLogDestination(node, ctx);
			}

		protected override void BeforeChildren(SyMessageLogDestination node, TContext ctx)
		{
		  owner.BeforeChildrenMessageLogDestination(node, ctx);
		}

		protected override void AfterChildren(SyMessageLogDestination node, TContext ctx)
		{
		  owner.AfterChildrenMessageLogDestination(node, ctx);
		}

		protected override void EnterNode(SyMessageLogDestination node, TContext ctx)
		{
		  owner.EnterNodeMessageLogDestination(node, ctx);
		}

		protected override void ExitNode(SyMessageLogDestination node, TContext ctx)
		{
		  owner.ExitNodeMessageLogDestination(node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyMessageStatement node to the owner's MessageStatement
		/// methods.
		/// </summary>
		private class MessageStatementDelegate
			: AstDelegate<SyMessageStatement, TContext>
		{
			/// <summary>
			/// Set once in the constructor and read by every override, so a null owner would raise
			/// a NullReferenceException on the first hook.
			/// </summary>
			private SyDelegateProvider<TContext> owner;
			public MessageStatementDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyMessageStatement node, TContext ctx)
			{
				owner.VisitMessageStatement(node, ctx);
			}

		protected override void BeforeChildren(SyMessageStatement node, TContext ctx)
		{
		  owner.BeforeChildrenMessageStatement(node, ctx);
		}

		protected override void AfterChildren(SyMessageStatement node, TContext ctx)
		{
		  owner.AfterChildrenMessageStatement(node, ctx);
		}

		protected override void EnterNode(SyMessageStatement node, TContext ctx)
		{
		  owner.EnterNodeMessageStatement(node, ctx);
		}

		protected override void ExitNode(SyMessageStatement node, TContext ctx)
		{
		  owner.ExitNodeMessageStatement(node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyCommentOnForeignKey node to the owner's
		/// CommentOnForeignKey methods.
		/// </summary>
		private class CommentOnForeignKeyDelegate
			: AstDelegate<SyCommentOnForeignKey, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public CommentOnForeignKeyDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyCommentOnForeignKey node, TContext ctx)
			{
				owner.VisitCommentOnForeignKey(node, ctx);
			}

		protected override void BeforeChildren(SyCommentOnForeignKey node, TContext ctx)
		{
		  owner.BeforeChildrenCommentOnForeignKey(node, ctx);
		}

		protected override void AfterChildren(SyCommentOnForeignKey node, TContext ctx)
		{
		  owner.AfterChildrenCommentOnForeignKey(node, ctx);
		}

		protected override void EnterNode(SyCommentOnForeignKey node, TContext ctx)
		{
		  owner.EnterNodeCommentOnForeignKey(node, ctx);
		}

		protected override void ExitNode(SyCommentOnForeignKey node, TContext ctx)
		{
		  owner.ExitNodeCommentOnForeignKey(node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyDelete node to the owner's Delete methods, viewing
		/// the node as a TSqlDelete.
		/// </summary>
		private class DeleteDelegate
			: AstDelegate<SyDelete, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public DeleteDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyDelete node, TContext ctx)
			{
				// The explicit cast picks the owner's handler that takes a TSqlDelete, so Sybase
				// DELETE nodes share that handler. If the node were not a TSqlDelete, the cast
				// would throw InvalidCastException before the owner is called.
				owner.VisitDelete((TSqlDelete)node, ctx);
			}

		protected override void BeforeChildren(SyDelete node, TContext ctx)
		{
		  // The same cast is repeated in each hook, so all five calls reach handlers typed for
		  // TSqlDelete.
		  owner.BeforeChildrenDelete((TSqlDelete)node, ctx);
		}

		protected override void AfterChildren(SyDelete node, TContext ctx)
		{
		  owner.AfterChildrenDelete((TSqlDelete)node, ctx);
		}

		protected override void EnterNode(SyDelete node, TContext ctx)
		{
		  owner.EnterNodeDelete((TSqlDelete)node, ctx);
		}

		protected override void ExitNode(SyDelete node, TContext ctx)
		{
		  owner.ExitNodeDelete((TSqlDelete)node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyFirstClause node to the owner's FirstClause methods
		/// without any cast.
		/// </summary>
		private class FirstClauseDelegate
			: AstDelegate<SyFirstClause, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public FirstClauseDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyFirstClause node, TContext ctx)
			{
				owner.VisitFirstClause(node, ctx);
			}

		protected override void BeforeChildren(SyFirstClause node, TContext ctx)
		{
		  owner.BeforeChildrenFirstClause(node, ctx);
		}

		protected override void AfterChildren(SyFirstClause node, TContext ctx)
		{
		  owner.AfterChildrenFirstClause(node, ctx);
		}

		protected override void EnterNode(SyFirstClause node, TContext ctx)
		{
		  owner.EnterNodeFirstClause(node, ctx);
		}

		protected override void ExitNode(SyFirstClause node, TContext ctx)
		{
		  owner.ExitNodeFirstClause(node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyInto node to the owner's Into methods, viewing the
		/// node as a SqlInto.
		/// </summary>
		private class IntoDelegate
			: AstDelegate<SyInto, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public IntoDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyInto node, TContext ctx)
			{
				// Casting to SqlInto picks the owner's handler typed for SqlInto, so Sybase INTO
				// nodes are handled by that method.
				owner.VisitInto((SqlInto)node, ctx);
			}

		protected override void BeforeChildren(SyInto node, TContext ctx)
		{
		  owner.BeforeChildrenInto((SqlInto)node, ctx);
		}

		protected override void AfterChildren(SyInto node, TContext ctx)
		{
		  owner.AfterChildrenInto((SqlInto)node, ctx);
		}

		protected override void EnterNode(SyInto node, TContext ctx)
		{
		  owner.EnterNodeInto((SqlInto)node, ctx);
		}

		protected override void ExitNode(SyInto node, TContext ctx)
		{
		  owner.ExitNodeInto((SqlInto)node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SySetTemporaryOptionStatement node to the owner's
		/// SetTemporaryOptionStatement methods.
		/// </summary>
		private class SetTemporaryOptionStatementDelegate
			: AstDelegate<SySetTemporaryOptionStatement, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public SetTemporaryOptionStatementDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SySetTemporaryOptionStatement node, TContext ctx)
			{
				owner.VisitSetTemporaryOptionStatement(node, ctx);
			}

		protected override void BeforeChildren(SySetTemporaryOptionStatement node, TContext ctx)
		{
		  owner.BeforeChildrenSetTemporaryOptionStatement(node, ctx);
		}

		protected override void AfterChildren(SySetTemporaryOptionStatement node, TContext ctx)
		{
		  owner.AfterChildrenSetTemporaryOptionStatement(node, ctx);
		}

		protected override void EnterNode(SySetTemporaryOptionStatement node, TContext ctx)
		{
		  owner.EnterNodeSetTemporaryOptionStatement(node, ctx);
		}

		protected override void ExitNode(SySetTemporaryOptionStatement node, TContext ctx)
		{
		  owner.ExitNodeSetTemporaryOptionStatement(node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyStartAt node to the owner's StartAt methods.
		/// </summary>
		private class StartAtDelegate
			: AstDelegate<SyStartAt, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public StartAtDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyStartAt node, TContext ctx)
			{
				owner.VisitStartAt(node, ctx);
			}

		protected override void BeforeChildren(SyStartAt node, TContext ctx)
		{
		  owner.BeforeChildrenStartAt(node, ctx);
		}

		protected override void AfterChildren(SyStartAt node, TContext ctx)
		{
		  owner.AfterChildrenStartAt(node, ctx);
		}

		protected override void EnterNode(SyStartAt node, TContext ctx)
		{
		  owner.EnterNodeStartAt(node, ctx);
		}

		protected override void ExitNode(SyStartAt node, TContext ctx)
		{
		  owner.ExitNodeStartAt(node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyStat node to the owner's Stat methods, viewing the
		/// node as a TSqlStat.
		/// </summary>
		private class StatDelegate
			: AstDelegate<SyStat, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public StatDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyStat node, TContext ctx)
			{
				// The cast to TSqlStat picks the owner's Stat handler typed for TSqlStat; a node
				// that is not one throws InvalidCastException here.
				owner.VisitStat((TSqlStat)node, ctx);
			}

		protected override void BeforeChildren(SyStat node, TContext ctx)
		{
		  owner.BeforeChildrenStat((TSqlStat)node, ctx);
		}

		protected override void AfterChildren(SyStat node, TContext ctx)
		{
		  owner.AfterChildrenStat((TSqlStat)node, ctx);
		}

		protected override void EnterNode(SyStat node, TContext ctx)
		{
		  owner.EnterNodeStat((TSqlStat)node, ctx);
		}

		protected override void ExitNode(SyStat node, TContext ctx)
		{
		  owner.ExitNodeStat((TSqlStat)node, ctx);
		}
		}

		/// <summary>
		/// Sends every traversal hook for a SyTopClause node to the owner's TopClause methods,
		/// viewing the node as a TSqlTopClause.
		/// </summary>
		private class TopClauseDelegate
			: AstDelegate<SyTopClause, TContext>
		{
			private SyDelegateProvider<TContext> owner;
			public TopClauseDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SyTopClause node, TContext ctx)
			{
				// Casting to TSqlTopClause picks the owner's handler typed for TSqlTopClause, so
				// the Sybase TOP clause reuses that handler in all five hooks.
				owner.VisitTopClause((TSqlTopClause)node, ctx);
			}

		protected override void BeforeChildren(SyTopClause node, TContext ctx)
		{
		  owner.BeforeChildrenTopClause((TSqlTopClause)node, ctx);
		}

		protected override void AfterChildren(SyTopClause node, TContext ctx)
		{
		  owner.AfterChildrenTopClause((TSqlTopClause)node, ctx);
		}

		protected override void EnterNode(SyTopClause node, TContext ctx)
		{
		  owner.EnterNodeTopClause((TSqlTopClause)node, ctx);
		}

		protected override void ExitNode(SyTopClause node, TContext ctx)
		{
		  owner.ExitNodeTopClause((TSqlTopClause)node, ctx);
		}
		}

	}

}
