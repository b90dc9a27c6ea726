/*
 * Connects T-SQL syntax tree node types to per-node callbacks on the owning provider. For a node
 * type such as TSqlContainsPredicate there is a nested delegate class. It is built with the
 * provider and a VisitorRequest, and it overrides the traversal hooks of AstDelegate. Each
 * override hands the same node and context to an owner method named after the hook and the node
 * kind. The delegates keep no state of their own beyond the owner reference, so any state lives in
 * the provider or in the TContext value passed through. The AstDelegate base class and the request
 * decide when the hooks fire. Nullable checking is off for the file, so node, ctx and owner are
 * never flagged as possibly null.
 */
#nullable disable

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
	public abstract partial class TSqlDelegateProvider<TContext>: SqlDelegateProvider<TContext>
	{
		private partial class ResultSetsNoneDelegate: AstDelegate<TSqlResultSetsNone, TContext>
		{
			/// <summary>
			/// The owner is the object that does the real work for this node kind. The request is
			/// handed to the AstDelegate base unchanged, so any per-request traversal settings are
			/// kept there and not here.
			/// </summary>
			public ResultSetsNoneDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				// Nothing checks owner for null here. A null owner is accepted at construction and
				// only fails, with a NullReferenceException, when the first hook is forwarded.
				this.owner = owner;
			}

			/// <summary>
			/// The node parameter is declared as TSqlResultSetsNone, so the owner method receives
			/// the concrete type and needs no cast.
			/// </summary>
			protected override void Visit(TSqlResultSetsNone node, TContext ctx) 
			{
				owner.VisitResultSetsNone(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlResultSetsNone node, TContext ctx) 
			{
				owner.BeforeChildrenResultSetsNone(node, ctx);
			}
			
			protected override void AfterChildren(TSqlResultSetsNone node, TContext ctx) 
			{
				owner.AfterChildrenResultSetsNone(node, ctx);
			}
			
			/// <summary>
			/// EnterNode and ExitNode are forwarded exactly like the other hooks, with no
			/// try/catch. An exception thrown by the owner's method leaves this hook unchanged and
			/// reaches whatever code called it.
			/// </summary>
			protected override void EnterNode(TSqlResultSetsNone node, TContext ctx) 
			{
				owner.EnterNodeResultSetsNone(node, ctx);
			}
			
			protected override void ExitNode(TSqlResultSetsNone node, TContext ctx) 
			{
				owner.ExitNodeResultSetsNone(node, ctx);
			}
		}
		/// <summary>
		/// Same pattern for TSqlResultSetsUndefined. The class name without the Delegate suffix,
		/// prefixed by a hook name, gives each owner method it calls, for example EnterNode plus
		/// ResultSetsUndefined.
		/// </summary>
		private class ResultSetsUndefinedDelegate: AstDelegate<TSqlResultSetsUndefined, TContext>
		{
			/// <summary>
			/// Readonly, so the owner is fixed for the lifetime of the delegate. Changing which
			/// provider handles this node kind means building a new delegate.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;
			public ResultSetsUndefinedDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards node and ctx as given. If the owner changes ctx, the change is visible to
			/// later hooks because they all receive the same context value from the caller.
			/// </summary>
			protected override void Visit(TSqlResultSetsUndefined node, TContext ctx) 
			{
				owner.VisitResultSetsUndefined(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlResultSetsUndefined node, TContext ctx) 
			{
				owner.BeforeChildrenResultSetsUndefined(node, ctx);
			}
			
			protected override void AfterChildren(TSqlResultSetsUndefined node, TContext ctx) 
			{
				owner.AfterChildrenResultSetsUndefined(node, ctx);
			}
			
			protected override void EnterNode(TSqlResultSetsUndefined node, TContext ctx) 
			{
				owner.EnterNodeResultSetsUndefined(node, ctx);
			}
			
			protected override void ExitNode(TSqlResultSetsUndefined node, TContext ctx) 
			{
				owner.ExitNodeResultSetsUndefined(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlWithExecuteClause. Renaming any of the five owner methods it
		/// calls, such as VisitWithExecuteClause, breaks compilation here until this class is
		/// updated too.
		/// </summary>
		private class WithExecuteClauseDelegate: AstDelegate<TSqlWithExecuteClause, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor only stores references and does no validation or registration.
			/// Whether the request applies to this node kind is left to the base class.
			/// </summary>
			public WithExecuteClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWithExecuteClause node, TContext ctx) 
			{
				owner.VisitWithExecuteClause(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlWithExecuteClause node, TContext ctx) 
			{
				owner.BeforeChildrenWithExecuteClause(node, ctx);
			}
			
			protected override void AfterChildren(TSqlWithExecuteClause node, TContext ctx) 
			{
				owner.AfterChildrenWithExecuteClause(node, ctx);
			}
			
			protected override void EnterNode(TSqlWithExecuteClause node, TContext ctx) 
			{
				owner.EnterNodeWithExecuteClause(node, ctx);
			}
			
			protected override void ExitNode(TSqlWithExecuteClause node, TContext ctx) 
			{
				owner.ExitNodeWithExecuteClause(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlAtNameExpr to the provider's AtNameExpr methods.
		/// </summary>
		private class AtNameExprDelegate: AstDelegate<TSqlAtNameExpr, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public AtNameExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Worked trace: for an at-name node n visited with context c, this calls
			/// owner.VisitAtNameExpr(n, c) and does nothing else with n or c.
			/// </summary>
			protected override void Visit(TSqlAtNameExpr node, TContext ctx) 
			{
				owner.VisitAtNameExpr(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlAtNameExpr node, TContext ctx) 
			{
				owner.BeforeChildrenAtNameExpr(node, ctx);
			}
			
			protected override void AfterChildren(TSqlAtNameExpr node, TContext ctx) 
			{
				owner.AfterChildrenAtNameExpr(node, ctx);
			}
			
			protected override void EnterNode(TSqlAtNameExpr node, TContext ctx) 
			{
				owner.EnterNodeAtNameExpr(node, ctx);
			}
			
			protected override void ExitNode(TSqlAtNameExpr node, TContext ctx) 
			{
				owner.ExitNodeAtNameExpr(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlContainsAllColumns. Because this class is nested in the
		/// provider, it can call the owner's methods even if they are private or protected.
		/// </summary>
		private class ContainsAllColumnsDelegate: AstDelegate<TSqlContainsAllColumns, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner type is TSqlDelegateProvider&lt;TContext&gt;, so the delegate shares its
			/// TContext with the provider. A delegate built for one context type cannot be attached
			/// to a provider of another.
			/// </summary>
			public ContainsAllColumnsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlContainsAllColumns node, TContext ctx) 
			{
				owner.VisitContainsAllColumns(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlContainsAllColumns node, TContext ctx) 
			{
				owner.BeforeChildrenContainsAllColumns(node, ctx);
			}
			
			protected override void AfterChildren(TSqlContainsAllColumns node, TContext ctx) 
			{
				owner.AfterChildrenContainsAllColumns(node, ctx);
			}
			
			protected override void EnterNode(TSqlContainsAllColumns node, TContext ctx) 
			{
				owner.EnterNodeContainsAllColumns(node, ctx);
			}
			
			protected override void ExitNode(TSqlContainsAllColumns node, TContext ctx) 
			{
				owner.ExitNodeContainsAllColumns(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlContainsColumn to the provider's ContainsColumn methods, one
		/// call per hook and in the same argument order.
		/// </summary>
		private class ContainsColumnDelegate: AstDelegate<TSqlContainsColumn, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ContainsColumnDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlContainsColumn node, TContext ctx) 
			{
				owner.VisitContainsColumn(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlContainsColumn node, TContext ctx) 
			{
				owner.BeforeChildrenContainsColumn(node, ctx);
			}
			
			protected override void AfterChildren(TSqlContainsColumn node, TContext ctx) 
			{
				owner.AfterChildrenContainsColumn(node, ctx);
			}
			
			protected override void EnterNode(TSqlContainsColumn node, TContext ctx) 
			{
				owner.EnterNodeContainsColumn(node, ctx);
			}
			
			protected override void ExitNode(TSqlContainsColumn node, TContext ctx) 
			{
				owner.ExitNodeContainsColumn(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlContainsColumnList to the matching ContainsColumnList methods
		/// on the owner.
		/// </summary>
		private class ContainsColumnListDelegate: AstDelegate<TSqlContainsColumnList, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ContainsColumnListDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The list node itself is passed, not its items. How the items are reached, if at all,
			/// depends on the traversal driven by the base class.
			/// </summary>
			protected override void Visit(TSqlContainsColumnList node, TContext ctx) 
			{
				owner.VisitContainsColumnList(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlContainsColumnList node, TContext ctx) 
			{
				owner.BeforeChildrenContainsColumnList(node, ctx);
			}
			
			protected override void AfterChildren(TSqlContainsColumnList node, TContext ctx) 
			{
				owner.AfterChildrenContainsColumnList(node, ctx);
			}
			
			protected override void EnterNode(TSqlContainsColumnList node, TContext ctx) 
			{
				owner.EnterNodeContainsColumnList(node, ctx);
			}
			
			protected override void ExitNode(TSqlContainsColumnList node, TContext ctx) 
			{
				owner.ExitNodeContainsColumnList(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlContainsLanguage to the ContainsLanguage methods of the owner.
		/// </summary>
		private class ContainsLanguageDelegate: AstDelegate<TSqlContainsLanguage, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ContainsLanguageDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlContainsLanguage node, TContext ctx) 
			{
				owner.VisitContainsLanguage(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlContainsLanguage node, TContext ctx) 
			{
				owner.BeforeChildrenContainsLanguage(node, ctx);
			}
			
			protected override void AfterChildren(TSqlContainsLanguage node, TContext ctx) 
			{
				owner.AfterChildrenContainsLanguage(node, ctx);
			}
			
			protected override void EnterNode(TSqlContainsLanguage node, TContext ctx) 
			{
				owner.EnterNodeContainsLanguage(node, ctx);
			}
			
			protected override void ExitNode(TSqlContainsLanguage node, TContext ctx) 
			{
				owner.ExitNodeContainsLanguage(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlContainsPredicate. Its five overrides map one-to-one onto
		/// VisitContainsPredicate, BeforeChildrenContainsPredicate, AfterChildrenContainsPredicate,
		/// EnterNodeContainsPredicate and ExitNodeContainsPredicate.
		/// </summary>
		private class ContainsPredicateDelegate: AstDelegate<TSqlContainsPredicate, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ContainsPredicateDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// For a predicate node p and context c this becomes owner.VisitContainsPredicate(p,
			/// c). No return value flows back, because every hook here is void.
			/// </summary>
			protected override void Visit(TSqlContainsPredicate node, TContext ctx) 
			{
				owner.VisitContainsPredicate(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlContainsPredicate node, TContext ctx) 
			{
				owner.BeforeChildrenContainsPredicate(node, ctx);
			}
			
			protected override void AfterChildren(TSqlContainsPredicate node, TContext ctx) 
			{
				owner.AfterChildrenContainsPredicate(node, ctx);
			}
			
			protected override void EnterNode(TSqlContainsPredicate node, TContext ctx) 
			{
				owner.EnterNodeContainsPredicate(node, ctx);
			}
			
			protected override void ExitNode(TSqlContainsPredicate node, TContext ctx) 
			{
				owner.ExitNodeContainsPredicate(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlContainsProperty to the owner's ContainsProperty methods.
		/// </summary>
		private class ContainsPropertyDelegate: AstDelegate<TSqlContainsProperty, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ContainsPropertyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlContainsProperty node, TContext ctx) 
			{
				owner.VisitContainsProperty(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlContainsProperty node, TContext ctx) 
			{
				owner.BeforeChildrenContainsProperty(node, ctx);
			}
			
			protected override void AfterChildren(TSqlContainsProperty node, TContext ctx) 
			{
				owner.AfterChildrenContainsProperty(node, ctx);
			}
			
			protected override void EnterNode(TSqlContainsProperty node, TContext ctx) 
			{
				owner.EnterNodeContainsProperty(node, ctx);
			}
			
			protected override void ExitNode(TSqlContainsProperty node, TContext ctx) 
			{
				owner.ExitNodeContainsProperty(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlDotSingleNameExpr. It is a separate class from
		/// SingleNameExprDelegate further down, and each calls its own set of owner methods.
		/// </summary>
		private class DotSingleNameExprDelegate: AstDelegate<TSqlDotSingleNameExpr, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public DotSingleNameExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlDotSingleNameExpr node, TContext ctx) 
			{
				owner.VisitDotSingleNameExpr(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlDotSingleNameExpr node, TContext ctx) 
			{
				owner.BeforeChildrenDotSingleNameExpr(node, ctx);
			}
			
			protected override void AfterChildren(TSqlDotSingleNameExpr node, TContext ctx) 
			{
				owner.AfterChildrenDotSingleNameExpr(node, ctx);
			}
			
			protected override void EnterNode(TSqlDotSingleNameExpr node, TContext ctx) 
			{
				owner.EnterNodeDotSingleNameExpr(node, ctx);
			}
			
			protected override void ExitNode(TSqlDotSingleNameExpr node, TContext ctx) 
			{
				owner.ExitNodeDotSingleNameExpr(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlExprAlias to the owner's ExprAlias methods, with node and
		/// context passed through untouched.
		/// </summary>
		private class ExprAliasDelegate: AstDelegate<TSqlExprAlias, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ExprAliasDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlExprAlias node, TContext ctx) 
			{
				owner.VisitExprAlias(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlExprAlias node, TContext ctx) 
			{
				owner.BeforeChildrenExprAlias(node, ctx);
			}
			
			protected override void AfterChildren(TSqlExprAlias node, TContext ctx) 
			{
				owner.AfterChildrenExprAlias(node, ctx);
			}
			
			protected override void EnterNode(TSqlExprAlias node, TContext ctx) 
			{
				owner.EnterNodeExprAlias(node, ctx);
			}
			
			protected override void ExitNode(TSqlExprAlias node, TContext ctx) 
			{
				owner.ExitNodeExprAlias(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlQualifiedNameExpr to the QualifiedNameExpr methods of the
		/// owner.
		/// </summary>
		private class QualifiedNameExprDelegate: AstDelegate<TSqlQualifiedNameExpr, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public QualifiedNameExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlQualifiedNameExpr node, TContext ctx) 
			{
				owner.VisitQualifiedNameExpr(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlQualifiedNameExpr node, TContext ctx) 
			{
				owner.BeforeChildrenQualifiedNameExpr(node, ctx);
			}
			
			protected override void AfterChildren(TSqlQualifiedNameExpr node, TContext ctx) 
			{
				owner.AfterChildrenQualifiedNameExpr(node, ctx);
			}
			
			protected override void EnterNode(TSqlQualifiedNameExpr node, TContext ctx) 
			{
				owner.EnterNodeQualifiedNameExpr(node, ctx);
			}
			
			protected override void ExitNode(TSqlQualifiedNameExpr node, TContext ctx) 
			{
				owner.ExitNodeQualifiedNameExpr(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlSingleNameExpr. Owner code handling plain single names goes
		/// through the SingleNameExpr methods, not the DotSingleNameExpr ones.
		/// </summary>
		private class SingleNameExprDelegate: AstDelegate<TSqlSingleNameExpr, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SingleNameExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlSingleNameExpr node, TContext ctx) 
			{
				owner.VisitSingleNameExpr(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlSingleNameExpr node, TContext ctx) 
			{
				owner.BeforeChildrenSingleNameExpr(node, ctx);
			}
			
			protected override void AfterChildren(TSqlSingleNameExpr node, TContext ctx) 
			{
				owner.AfterChildrenSingleNameExpr(node, ctx);
			}
			
			protected override void EnterNode(TSqlSingleNameExpr node, TContext ctx) 
			{
				owner.EnterNodeSingleNameExpr(node, ctx);
			}
			
			protected override void ExitNode(TSqlSingleNameExpr node, TContext ctx) 
			{
				owner.ExitNodeSingleNameExpr(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlDmlTableFactor. It is kept apart from
		/// DmlTableFactorSourceDelegate, which handles a different node type with its own owner
		/// methods.
		/// </summary>
		private class DmlTableFactorDelegate: AstDelegate<TSqlDmlTableFactor, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public DmlTableFactorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlDmlTableFactor node, TContext ctx) 
			{
				owner.VisitDmlTableFactor(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlDmlTableFactor node, TContext ctx) 
			{
				owner.BeforeChildrenDmlTableFactor(node, ctx);
			}
			
			protected override void AfterChildren(TSqlDmlTableFactor node, TContext ctx) 
			{
				owner.AfterChildrenDmlTableFactor(node, ctx);
			}
			
			protected override void EnterNode(TSqlDmlTableFactor node, TContext ctx) 
			{
				owner.EnterNodeDmlTableFactor(node, ctx);
			}
			
			protected override void ExitNode(TSqlDmlTableFactor node, TContext ctx) 
			{
				owner.ExitNodeDmlTableFactor(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlDmlTableFactorSource to the owner's DmlTableFactorSource
		/// methods.
		/// </summary>
		private class DmlTableFactorSourceDelegate: AstDelegate<TSqlDmlTableFactorSource, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public DmlTableFactorSourceDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlDmlTableFactorSource node, TContext ctx) 
			{
				owner.VisitDmlTableFactorSource(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlDmlTableFactorSource node, TContext ctx) 
			{
				owner.BeforeChildrenDmlTableFactorSource(node, ctx);
			}
			
			protected override void AfterChildren(TSqlDmlTableFactorSource node, TContext ctx) 
			{
				owner.AfterChildrenDmlTableFactorSource(node, ctx);
			}
			
			protected override void EnterNode(TSqlDmlTableFactorSource node, TContext ctx) 
			{
				owner.EnterNodeDmlTableFactorSource(node, ctx);
			}
			
			protected override void ExitNode(TSqlDmlTableFactorSource node, TContext ctx) 
			{
				owner.ExitNodeDmlTableFactorSource(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlTableSampleClause to the TableSampleClause methods of the
		/// owner.
		/// </summary>
		private class TableSampleClauseDelegate: AstDelegate<TSqlTableSampleClause, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public TableSampleClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlTableSampleClause node, TContext ctx) 
			{
				owner.VisitTableSampleClause(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlTableSampleClause node, TContext ctx) 
			{
				owner.BeforeChildrenTableSampleClause(node, ctx);
			}
			
			protected override void AfterChildren(TSqlTableSampleClause node, TContext ctx) 
			{
				owner.AfterChildrenTableSampleClause(node, ctx);
			}
			
			protected override void EnterNode(TSqlTableSampleClause node, TContext ctx) 
			{
				owner.EnterNodeTableSampleClause(node, ctx);
			}
			
			protected override void ExitNode(TSqlTableSampleClause node, TContext ctx) 
			{
				owner.ExitNodeTableSampleClause(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlConnectSqlPermission to the owner's ConnectSqlPermission
		/// methods.
		/// </summary>
		private class ConnectSqlPermissionDelegate: AstDelegate<TSqlConnectSqlPermission, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ConnectSqlPermissionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlConnectSqlPermission node, TContext ctx) 
			{
				owner.VisitConnectSqlPermission(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlConnectSqlPermission node, TContext ctx) 
			{
				owner.BeforeChildrenConnectSqlPermission(node, ctx);
			}
			
			protected override void AfterChildren(TSqlConnectSqlPermission node, TContext ctx) 
			{
				owner.AfterChildrenConnectSqlPermission(node, ctx);
			}
			
			protected override void EnterNode(TSqlConnectSqlPermission node, TContext ctx) 
			{
				owner.EnterNodeConnectSqlPermission(node, ctx);
			}
			
			protected override void ExitNode(TSqlConnectSqlPermission node, TContext ctx) 
			{
				owner.ExitNodeConnectSqlPermission(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlDenyStatement to the owner's DenyStatement methods.
		/// </summary>
		private class DenyStatementDelegate: AstDelegate<TSqlDenyStatement, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public DenyStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Only the statement node is handed on. Any permission nodes under it reach the owner
			/// through their own delegates in this file, such as PermissionValueDelegate, when the
			/// traversal visits them.
			/// </summary>
			protected override void Visit(TSqlDenyStatement node, TContext ctx) 
			{
				owner.VisitDenyStatement(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlDenyStatement node, TContext ctx) 
			{
				owner.BeforeChildrenDenyStatement(node, ctx);
			}
			
			protected override void AfterChildren(TSqlDenyStatement node, TContext ctx) 
			{
				owner.AfterChildrenDenyStatement(node, ctx);
			}
			
			protected override void EnterNode(TSqlDenyStatement node, TContext ctx) 
			{
				owner.EnterNodeDenyStatement(node, ctx);
			}
			
			protected override void ExitNode(TSqlDenyStatement node, TContext ctx) 
			{
				owner.ExitNodeDenyStatement(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlObjectNamePrivileges to the ObjectNamePrivileges methods of the
		/// owner.
		/// </summary>
		private class ObjectNamePrivilegesDelegate: AstDelegate<TSqlObjectNamePrivileges, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ObjectNamePrivilegesDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlObjectNamePrivileges node, TContext ctx) 
			{
				owner.VisitObjectNamePrivileges(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlObjectNamePrivileges node, TContext ctx) 
			{
				owner.BeforeChildrenObjectNamePrivileges(node, ctx);
			}
			
			protected override void AfterChildren(TSqlObjectNamePrivileges node, TContext ctx) 
			{
				owner.AfterChildrenObjectNamePrivileges(node, ctx);
			}
			
			protected override void EnterNode(TSqlObjectNamePrivileges node, TContext ctx) 
			{
				owner.EnterNodeObjectNamePrivileges(node, ctx);
			}
			
			protected override void ExitNode(TSqlObjectNamePrivileges node, TContext ctx) 
			{
				owner.ExitNodeObjectNamePrivileges(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlPermissionValue to the owner's PermissionValue methods.
		/// </summary>
		private class PermissionValueDelegate: AstDelegate<TSqlPermissionValue, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public PermissionValueDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlPermissionValue node, TContext ctx) 
			{
				owner.VisitPermissionValue(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlPermissionValue node, TContext ctx) 
			{
				owner.BeforeChildrenPermissionValue(node, ctx);
			}
			
			protected override void AfterChildren(TSqlPermissionValue node, TContext ctx) 
			{
				owner.AfterChildrenPermissionValue(node, ctx);
			}
			
			protected override void EnterNode(TSqlPermissionValue node, TContext ctx) 
			{
				owner.EnterNodePermissionValue(node, ctx);
			}
			
			protected override void ExitNode(TSqlPermissionValue node, TContext ctx) 
			{
				owner.ExitNodePermissionValue(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlSinglePermissionKeyword to the owner's SinglePermissionKeyword
		/// methods.
		/// </summary>
		private class SinglePermissionKeywordDelegate: AstDelegate<TSqlSinglePermissionKeyword, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SinglePermissionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlSinglePermissionKeyword node, TContext ctx) 
			{
				owner.VisitSinglePermissionKeyword(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlSinglePermissionKeyword node, TContext ctx) 
			{
				owner.BeforeChildrenSinglePermissionKeyword(node, ctx);
			}
			
			protected override void AfterChildren(TSqlSinglePermissionKeyword node, TContext ctx) 
			{
				owner.AfterChildrenSinglePermissionKeyword(node, ctx);
			}
			
			protected override void EnterNode(TSqlSinglePermissionKeyword node, TContext ctx) 
			{
				owner.EnterNodeSinglePermissionKeyword(node, ctx);
			}
			
			protected override void ExitNode(TSqlSinglePermissionKeyword node, TContext ctx) 
			{
				owner.ExitNodeSinglePermissionKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlTakeOwnerShipPermission. The owner methods are spelled with the
		/// same capital S, as in VisitTakeOwnerShipPermission, and must match exactly for this to
		/// compile.
		/// </summary>
		private class TakeOwnerShipPermissionDelegate: AstDelegate<TSqlTakeOwnerShipPermission, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public TakeOwnerShipPermissionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlTakeOwnerShipPermission node, TContext ctx) 
			{
				owner.VisitTakeOwnerShipPermission(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlTakeOwnerShipPermission node, TContext ctx) 
			{
				owner.BeforeChildrenTakeOwnerShipPermission(node, ctx);
			}
			
			protected override void AfterChildren(TSqlTakeOwnerShipPermission node, TContext ctx) 
			{
				owner.AfterChildrenTakeOwnerShipPermission(node, ctx);
			}
			
			protected override void EnterNode(TSqlTakeOwnerShipPermission node, TContext ctx) 
			{
				owner.EnterNodeTakeOwnerShipPermission(node, ctx);
			}
			
			protected override void ExitNode(TSqlTakeOwnerShipPermission node, TContext ctx) 
			{
				owner.ExitNodeTakeOwnerShipPermission(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlViewChangeTrackingPermission to the
		/// ViewChangeTrackingPermission methods of the owner.
		/// </summary>
		private class ViewChangeTrackingPermissionDelegate: AstDelegate<TSqlViewChangeTrackingPermission, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ViewChangeTrackingPermissionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlViewChangeTrackingPermission node, TContext ctx) 
			{
				owner.VisitViewChangeTrackingPermission(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlViewChangeTrackingPermission node, TContext ctx) 
			{
				owner.BeforeChildrenViewChangeTrackingPermission(node, ctx);
			}
			
			protected override void AfterChildren(TSqlViewChangeTrackingPermission node, TContext ctx) 
			{
				owner.AfterChildrenViewChangeTrackingPermission(node, ctx);
			}
			
			protected override void EnterNode(TSqlViewChangeTrackingPermission node, TContext ctx) 
			{
				owner.EnterNodeViewChangeTrackingPermission(node, ctx);
			}
			
			protected override void ExitNode(TSqlViewChangeTrackingPermission node, TContext ctx) 
			{
				owner.ExitNodeViewChangeTrackingPermission(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlViewDefinitionPermission to the owner's
		/// ViewDefinitionPermission methods.
		/// </summary>
		private class ViewDefinitionPermissionDelegate: AstDelegate<TSqlViewDefinitionPermission, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ViewDefinitionPermissionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlViewDefinitionPermission node, TContext ctx) 
			{
				owner.VisitViewDefinitionPermission(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlViewDefinitionPermission node, TContext ctx) 
			{
				owner.BeforeChildrenViewDefinitionPermission(node, ctx);
			}
			
			protected override void AfterChildren(TSqlViewDefinitionPermission node, TContext ctx) 
			{
				owner.AfterChildrenViewDefinitionPermission(node, ctx);
			}
			
			protected override void EnterNode(TSqlViewDefinitionPermission node, TContext ctx) 
			{
				owner.EnterNodeViewDefinitionPermission(node, ctx);
			}
			
			protected override void ExitNode(TSqlViewDefinitionPermission node, TContext ctx) 
			{
				owner.ExitNodeViewDefinitionPermission(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlForceSeekHint to the owner's ForceSeekHint methods.
		/// </summary>
		private class ForceSeekHintDelegate: AstDelegate<TSqlForceSeekHint, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ForceSeekHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlForceSeekHint node, TContext ctx) 
			{
				owner.VisitForceSeekHint(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlForceSeekHint node, TContext ctx) 
			{
				owner.BeforeChildrenForceSeekHint(node, ctx);
			}
			
			protected override void AfterChildren(TSqlForceSeekHint node, TContext ctx) 
			{
				owner.AfterChildrenForceSeekHint(node, ctx);
			}
			
			protected override void EnterNode(TSqlForceSeekHint node, TContext ctx) 
			{
				owner.EnterNodeForceSeekHint(node, ctx);
			}
			
			protected override void ExitNode(TSqlForceSeekHint node, TContext ctx) 
			{
				owner.ExitNodeForceSeekHint(node, ctx);
			}
		}
		/// <summary>
		/// Routes the hooks for TSqlIndexHint to the IndexHint methods of the owner.
		/// </summary>
		private class IndexHintDelegate: AstDelegate<TSqlIndexHint, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public IndexHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlIndexHint node, TContext ctx) 
			{
				owner.VisitIndexHint(node, ctx);
			}
			
			protected override void BeforeChildren(TSqlIndexHint node, TContext ctx) 
			{
				owner.BeforeChildrenIndexHint(node, ctx);
			}
			
			protected override void AfterChildren(TSqlIndexHint node, TContext ctx) 
			{
				owner.AfterChildrenIndexHint(node, ctx);
			}
			
			protected override void EnterNode(TSqlIndexHint node, TContext ctx) 
			{
				owner.EnterNodeIndexHint(node, ctx);
			}
			
			/// <summary>
			/// ExitNode is forwarded last in the source, but that says nothing about when it runs.
			/// The order of hook calls is set by the base class, not by the order of the overrides.
			/// </summary>
			protected override void ExitNode(TSqlIndexHint node, TContext ctx) 
			{
				owner.ExitNodeIndexHint(node, ctx);
			}
		}
		private partial class NameExprTableHintDelegate: AstDelegate<TSqlNameExprTableHint, TContext>
		{
			/// <summary>
			/// Holds the provider for the TSqlNameExprTableHint delegate. It is readonly, like the
			/// owner fields of the other delegates in this file.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Same wiring as the delegates above: the owner is kept for routing, and the request
			/// passes to the AstDelegate base unchanged. As elsewhere, the owner is not checked for
			/// null.
			/// </summary>
			public NameExprTableHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
			{
				this.owner = owner;
			}
		}
	}
}
