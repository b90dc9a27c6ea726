/*
 * Connects the visitor framework's per-node callbacks for window-related SQL AST nodes to methods
 * on the enclosing provider. The node types covered are window specifications, window
 * name-or-specification nodes, partition clauses, partition column references and window clauses.
 * Each nested delegate derives from AstDelegate for one node type and overrides its hooks with a
 * single call that passes the node and the caller's context through unchanged. The only state a
 * delegate holds is the provider it forwards to, so all behaviour and shared state live in the
 * provider's methods. The delegates add no logic or filtering, and hooks run in whatever order the
 * AstDelegate base calls them.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using SqlWindowNameOrSpecification = Miberia.AnsiSql.AST.SqlWindowNameOrSpecification;

namespace Miberia.AnsiSql.AST
{
  public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>

  {
    #region WindowSpecification Delegate
    /// <summary>
    /// Routes the five hooks for SqlWindowSpecification nodes to the provider's matching
    /// WindowSpecification methods.
    /// </summary>
    private class WindowSpecificationDelegate:AstDelegate<Miberia.AnsiSql.AST.SqlWindowSpecification , TContext>
			{
				/// <summary>
				/// Every hook in this class calls through this reference, and because it is
				/// readonly the delegate stays bound to the provider it was created with.
				/// </summary>
				private readonly SqlDelegateProvider<TContext> owner;

				/// <summary>
				/// The request is handed only to the base constructor; nothing in this class reads
				/// it.
				/// </summary>
				public WindowSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
				{
					this.owner = owner;
				}
        /// <summary>
        /// Visit forwards with no work of its own, so the provider's VisitWindowSpecification alone
        /// decides what visiting such a node does.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlWindowSpecification node, TContext ctx)
				{
					owner.VisitWindowSpecification(node, ctx);

				}
				/// <summary>
				/// Each hook maps to its own provider method, so a provider subclass can override
				/// one hook without changing how the others behave.
				/// </summary>
				protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlWindowSpecification node, TContext ctx)
				{
					owner.BeforeChildrenWindowSpecification(node, ctx);
				}
				protected override void AfterChildren(Miberia.AnsiSql.AST.SqlWindowSpecification node, TContext ctx)
				{
					owner.AfterChildrenWindowSpecification(node, ctx);
				}
				protected override void EnterNode(Miberia.AnsiSql.AST.SqlWindowSpecification node, TContext ctx)
				{
					owner.EnterNodeWindowSpecification(node, ctx);
				}
				protected override void ExitNode(Miberia.AnsiSql.AST.SqlWindowSpecification node, TContext ctx)
				{
					owner.ExitNodeWindowSpecification(node, ctx);
				}
			}
    #endregion
    #region WindowNameOrSpecification Delegate
    private partial class WindowNameOrSpecificationDelegate : AstDelegate<SqlWindowNameOrSpecification, TContext>
    {
      /// <summary>
      /// Forwards the BeforeChildren, AfterChildren, EnterNode and ExitNode hooks for
      /// SqlWindowNameOrSpecification nodes to the provider, using the same one-call pattern as the
      /// other delegates.
      /// </summary>
      protected override void BeforeChildren(SqlWindowNameOrSpecification node, TContext ctx)
      {
        owner.BeforeChildrenWindowNameOrSpecification(node, ctx);
      }

      protected override void AfterChildren(SqlWindowNameOrSpecification node, TContext ctx)
      {
        owner.AfterChildrenWindowNameOrSpecification(node, ctx);
      }

      protected override void EnterNode(SqlWindowNameOrSpecification node, TContext ctx)
      {
        owner.EnterNodeWindowNameOrSpecification(node, ctx);
      }

      protected override void ExitNode(SqlWindowNameOrSpecification node, TContext ctx)
      {
        owner.ExitNodeWindowNameOrSpecification(node, ctx);
      }
    }
    #endregion

    #region WindowPartitionClause Delegate
  /// <summary>
  /// Applies the same forwarding pattern to SqlWindowPartitionClause nodes, calling the provider's
  /// WindowPartitionClause methods.
  /// </summary>
  private class WindowPartitionClauseDelegate : AstDelegate<SqlWindowPartitionClause, TContext>
    {
      private readonly SqlDelegateProvider<TContext> owner;

      /// <summary>
      /// The provider passed here receives every hook this delegate handles, so a delegate created
      /// with a different provider sends its calls there instead.
      /// </summary>
      public WindowPartitionClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      protected override void Visit(SqlWindowPartitionClause node, TContext ctx)
      {
        owner.VisitWindowPartitionClause(node, ctx);
        
      }
      protected override void BeforeChildren(SqlWindowPartitionClause node, TContext ctx)
      {
        owner.BeforeChildrenWindowPartitionClause(node, ctx);
      }
      protected override void AfterChildren(SqlWindowPartitionClause node, TContext ctx)
      {
        owner.AfterChildrenWindowPartitionClause(node, ctx);
      }
      protected override void EnterNode(SqlWindowPartitionClause node, TContext ctx)
      {
        owner.EnterNodeWindowPartitionClause(node, ctx);
      }
      protected override void ExitNode(SqlWindowPartitionClause node, TContext ctx)
      {
        owner.ExitNodeWindowPartitionClause(node, ctx);
      }
    }
    /// <summary>
    /// Forwards all five hooks for SqlWindowPartitionColumnReference nodes to the provider's
    /// WindowPartitionColumnReference methods.
    /// </summary>
    private class WindowPartitionColumnReferenceDelegate : AstDelegate<SqlWindowPartitionColumnReference, TContext>
    {
      private readonly SqlDelegateProvider<TContext> owner;

      public WindowPartitionColumnReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      /// <summary>
      /// The node and context arrive exactly as the base passes them; any use of the context
      /// happens in the provider method.
      /// </summary>
      protected override void Visit(SqlWindowPartitionColumnReference node, TContext ctx)
      {
        owner.VisitWindowPartitionColumnReference(node, ctx);

      }
      protected override void BeforeChildren(SqlWindowPartitionColumnReference node, TContext ctx)
      {
        owner.BeforeChildrenWindowPartitionColumnReference(node, ctx);
      }
      protected override void AfterChildren(SqlWindowPartitionColumnReference node, TContext ctx)
      {
        owner.AfterChildrenWindowPartitionColumnReference(node, ctx);
      }
      protected override void EnterNode(SqlWindowPartitionColumnReference node, TContext ctx)
      {
        owner.EnterNodeWindowPartitionColumnReference(node, ctx);
      }
      protected override void ExitNode(SqlWindowPartitionColumnReference node, TContext ctx)
      {
        owner.ExitNodeWindowPartitionColumnReference(node, ctx);
      }
    }

    #endregion
    #region WindowClause Delegate
    /// <summary>
    /// Forwards all five hooks for SqlWindowClause nodes to the provider's WindowClause methods.
    /// </summary>
    private class WindowClauseDelegate : AstDelegate<SqlWindowClause, TContext>
    {
      private readonly SqlDelegateProvider<TContext> owner;

      public WindowClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
      {
        this.owner = owner;
      }
      /// <summary>
      /// As in the other delegates, Visit is a plain forward, so replacing VisitWindowClause on the
      /// provider changes visiting for every SqlWindowClause this delegate receives.
      /// </summary>
      protected override void Visit(SqlWindowClause node, TContext ctx)
      {
        owner.VisitWindowClause(node, ctx);

      }
      protected override void BeforeChildren(SqlWindowClause node, TContext ctx)
      {
        owner.BeforeChildrenWindowClause(node, ctx);
      }
      protected override void AfterChildren(SqlWindowClause node, TContext ctx)
      {
        owner.AfterChildrenWindowClause(node, ctx);
      }
      protected override void EnterNode(SqlWindowClause node, TContext ctx)
      {
        owner.EnterNodeWindowClause(node, ctx);
      }
      protected override void ExitNode(SqlWindowClause node, TContext ctx)
      {
        owner.ExitNodeWindowClause(node, ctx);
      }
    }
    #endregion
  }
}
