/*
 * Routes the traversal hooks for many SQL syntax-tree node types to the enclosing
 * SqlDelegateProvider. Each nested delegate derives from AstDelegate for one node type and keeps a
 * reference to the provider that created it. Each overridden hook passes the node and the context
 * object on unchanged to the provider method named after the hook and the node type, such as
 * VisitPrimaryKey or ExitNodeRbt. Most delegates override all five hooks: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. The delegates never call these hooks themselves, so when
 * and in what order they run is left to whatever invokes the AstDelegate overrides.
 */
namespace Miberia.AnsiSql.AST {
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext> {


		#region Parenthesized Name List Node

		private partial class ParenthesizedNameListDelegate : AstDelegate<SqlParenthesizedNameList, TContext> {
			/// <summary>
			/// Of the five hooks, this declaration overrides only ExitNode. It hands the
			/// SqlParenthesizedNameList node and ctx to ExitNodeParenthesizedNameList on the
			/// provider held in owner.
			/// </summary>
			protected override void ExitNode(SqlParenthesizedNameList node, TContext ctx) {
				owner.ExitNodeParenthesizedNameList(node, ctx);
			}

		}
		#endregion


		#region PeriodAsteriskedIdentifier

		/// <summary>
		/// Binds SqlPeriodAsteriskedIdentifier nodes to the provider. Every override passes the
		/// same node and ctx straight to the matching PeriodAsteriskedIdentifier method with no
		/// checks, so a null node or default context reaches the provider unchanged. Because the
		/// class is private and nested, only code inside SqlDelegateProvider can construct it.
		/// </summary>
		private class PeriodAsteriskedIdentifierDelegate : AstDelegate<SqlPeriodAsteriskedIdentifier, TContext> {
			/// <summary>
			/// The constructor sets this once and nothing reassigns it, so the delegate forwards to
			/// the same provider for its whole lifetime. As the enclosing generic type, the
			/// provider shares this delegate's TContext, so ctx needs no conversion.
			/// </summary>
			readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The VisitorRequest goes only to the AstDelegate base constructor; this class neither
			/// stores nor reads it.
			/// </summary>
			public PeriodAsteriskedIdentifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			/// <summary>
			/// The call passes the concrete node type, so VisitPeriodAsteriskedIdentifier receives
			/// a SqlPeriodAsteriskedIdentifier without any cast.
			/// </summary>
			protected override void Visit(SqlPeriodAsteriskedIdentifier node, TContext ctx) {
				owner.VisitPeriodAsteriskedIdentifier(node, ctx);
			}
			protected override void BeforeChildren(SqlPeriodAsteriskedIdentifier node, TContext ctx) {
				owner.BeforeChildrenPeriodAsteriskedIdentifier(node, ctx);
			}
			protected override void AfterChildren(SqlPeriodAsteriskedIdentifier node, TContext ctx) {
				owner.AfterChildrenPeriodAsteriskedIdentifier(node, ctx);
			}
			protected override void EnterNode(SqlPeriodAsteriskedIdentifier node, TContext ctx) {
				owner.EnterNodePeriodAsteriskedIdentifier(node, ctx);
			}
			protected override void ExitNode(SqlPeriodAsteriskedIdentifier node, TContext ctx) {
				owner.ExitNodePeriodAsteriskedIdentifier(node, ctx);
			}

		}
		#endregion

			


		#region PeriodSystemTime

		/// <summary>
		/// Has the same shape for SqlPeriodSystemTime nodes: five one-statement overrides, each
		/// calling the PeriodSystemTime method of owner with the matching hook prefix. The only
		/// link between a hook and its provider method is the call text, so renaming a provider
		/// method means changing the call here to match.
		/// </summary>
		private class PeriodSystemTimeDelegate : AstDelegate<SqlPeriodSystemTime, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PeriodSystemTimeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPeriodSystemTime node, TContext ctx) {
				owner.VisitPeriodSystemTime(node, ctx);
			}
			protected override void BeforeChildren(SqlPeriodSystemTime node, TContext ctx) {
				owner.BeforeChildrenPeriodSystemTime(node, ctx);
			}
			protected override void AfterChildren(SqlPeriodSystemTime node, TContext ctx) {
				owner.AfterChildrenPeriodSystemTime(node, ctx);
			}
			protected override void EnterNode(SqlPeriodSystemTime node, TContext ctx) {
				owner.EnterNodePeriodSystemTime(node, ctx);
			}
			protected override void ExitNode(SqlPeriodSystemTime node, TContext ctx) {
				owner.ExitNodePeriodSystemTime(node, ctx);
			}

		}
		#endregion


		#region PeriodIdentifier

		/// <summary>
		/// Handles SqlPeriodIdentifier nodes. It keeps no state beyond owner, so the only effect of
		/// any hook is whatever the provider's PeriodIdentifier methods do with the node and ctx.
		/// </summary>
		private class PeriodIdentifierDelegate : AstDelegate<SqlPeriodIdentifier, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PeriodIdentifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPeriodIdentifier node, TContext ctx) {
				owner.VisitPeriodIdentifier(node, ctx);
			}
			protected override void BeforeChildren(SqlPeriodIdentifier node, TContext ctx) {
				owner.BeforeChildrenPeriodIdentifier(node, ctx);
			}
			protected override void AfterChildren(SqlPeriodIdentifier node, TContext ctx) {
				owner.AfterChildrenPeriodIdentifier(node, ctx);
			}
			protected override void EnterNode(SqlPeriodIdentifier node, TContext ctx) {
				owner.EnterNodePeriodIdentifier(node, ctx);
			}
			protected override void ExitNode(SqlPeriodIdentifier node, TContext ctx) {
				owner.ExitNodePeriodIdentifier(node, ctx);
			}

		}
		#endregion


		#region AggregateExpressionAs

		/// <summary>
		/// Dispatches SqlAggregateExpressionAs nodes. The overrides neither return a value nor
		/// catch anything, so an exception thrown by VisitAggregateExpressionAs or its sibling
		/// methods propagates out of the hook to its caller.
		/// </summary>
		private class AggregateExpressionAsDelegate : AstDelegate<SqlAggregateExpressionAs, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public AggregateExpressionAsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlAggregateExpressionAs node, TContext ctx) {
				owner.VisitAggregateExpressionAs(node, ctx);
			}
			protected override void BeforeChildren(SqlAggregateExpressionAs node, TContext ctx) {
				owner.BeforeChildrenAggregateExpressionAs(node, ctx);
			}
			protected override void AfterChildren(SqlAggregateExpressionAs node, TContext ctx) {
				owner.AfterChildrenAggregateExpressionAs(node, ctx);
			}
			protected override void EnterNode(SqlAggregateExpressionAs node, TContext ctx) {
				owner.EnterNodeAggregateExpressionAs(node, ctx);
			}
			protected override void ExitNode(SqlAggregateExpressionAs node, TContext ctx) {
				owner.ExitNodeAggregateExpressionAs(node, ctx);
			}

		}
		#endregion


		#region AliasedAggregateFunction

		/// <summary>
		/// Dispatches SqlAliasedAggregateFunction nodes, with each hook calling the provider method
		/// that carries its prefix, for example BeforeChildren to
		/// BeforeChildrenAliasedAggregateFunction. All five calls share one signature, so swapping
		/// two of them would still compile but would run the provider's code at the wrong hook.
		/// </summary>
		private class AliasedAggregateFunctionDelegate : AstDelegate<SqlAliasedAggregateFunction, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public AliasedAggregateFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlAliasedAggregateFunction node, TContext ctx) {
				owner.VisitAliasedAggregateFunction(node, ctx);
			}
			protected override void BeforeChildren(SqlAliasedAggregateFunction node, TContext ctx) {
				owner.BeforeChildrenAliasedAggregateFunction(node, ctx);
			}
			protected override void AfterChildren(SqlAliasedAggregateFunction node, TContext ctx) {
				owner.AfterChildrenAliasedAggregateFunction(node, ctx);
			}
			protected override void EnterNode(SqlAliasedAggregateFunction node, TContext ctx) {
				owner.EnterNodeAliasedAggregateFunction(node, ctx);
			}
			protected override void ExitNode(SqlAliasedAggregateFunction node, TContext ctx) {
				owner.ExitNodeAliasedAggregateFunction(node, ctx);
			}

		}
		#endregion


		#region PivotForClause




		/// <summary>
		/// Dispatches SqlPivotForClause nodes. The delegate never reads ctx and passes it by value
		/// or by reference as the TContext type dictates, so any state a traversal builds must live
		/// in ctx or in the provider.
		/// </summary>
		private class PivotForClauseDelegate : AstDelegate<SqlPivotForClause, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PivotForClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotForClause node, TContext ctx) {
				owner.VisitPivotForClause(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotForClause node, TContext ctx) {
				owner.BeforeChildrenPivotForClause(node, ctx);
			}
			protected override void AfterChildren(SqlPivotForClause node, TContext ctx) {
				owner.AfterChildrenPivotForClause(node, ctx);
			}
			protected override void EnterNode(SqlPivotForClause node, TContext ctx) {
				owner.EnterNodePivotForClause(node, ctx);
			}
			protected override void ExitNode(SqlPivotForClause node, TContext ctx) {
				owner.ExitNodePivotForClause(node, ctx);
			}

		}
		#endregion


		#region PivotInClause




		/// <summary>
		/// Dispatches SqlPivotInClause nodes to the provider's PivotInClause methods, one call per
		/// overridden hook.
		/// </summary>
		private class PivotInClauseDelegate : AstDelegate<SqlPivotInClause, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// A separate class per node type is needed because each calls differently named
			/// provider methods. A single generic delegate could not choose between, say,
			/// VisitPivotInClause and VisitPivotInItem.
			/// </summary>
			public PivotInClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotInClause node, TContext ctx) {
				owner.VisitPivotInClause(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotInClause node, TContext ctx) {
				owner.BeforeChildrenPivotInClause(node, ctx);
			}
			protected override void AfterChildren(SqlPivotInClause node, TContext ctx) {
				owner.AfterChildrenPivotInClause(node, ctx);
			}
			protected override void EnterNode(SqlPivotInClause node, TContext ctx) {
				owner.EnterNodePivotInClause(node, ctx);
			}
			protected override void ExitNode(SqlPivotInClause node, TContext ctx) {
				owner.ExitNodePivotInClause(node, ctx);
			}

		}
		#endregion


		#region PivotInItem




		/// <summary>
		/// Dispatches SqlPivotInItem nodes. The node argument is already typed as SqlPivotInItem
		/// through the generic base, so the provider's PivotInItem methods get the concrete type.
		/// </summary>
		private class PivotInItemDelegate : AstDelegate<SqlPivotInItem, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PivotInItemDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotInItem node, TContext ctx) {
				owner.VisitPivotInItem(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotInItem node, TContext ctx) {
				owner.BeforeChildrenPivotInItem(node, ctx);
			}
			protected override void AfterChildren(SqlPivotInItem node, TContext ctx) {
				owner.AfterChildrenPivotInItem(node, ctx);
			}
			protected override void EnterNode(SqlPivotInItem node, TContext ctx) {
				owner.EnterNodePivotInItem(node, ctx);
			}
			protected override void ExitNode(SqlPivotInItem node, TContext ctx) {
				owner.ExitNodePivotInItem(node, ctx);
			}

		}
		#endregion


		#region PivotInItemSequence




		/// <summary>
		/// Dispatches SqlPivotInItemSequence nodes. Like its siblings, it holds only owner, so one
		/// instance can forward hooks for any number of such nodes.
		/// </summary>
		private class PivotInItemSequenceDelegate : AstDelegate<SqlPivotInItemSequence, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PivotInItemSequenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotInItemSequence node, TContext ctx) {
				owner.VisitPivotInItemSequence(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotInItemSequence node, TContext ctx) {
				owner.BeforeChildrenPivotInItemSequence(node, ctx);
			}
			protected override void AfterChildren(SqlPivotInItemSequence node, TContext ctx) {
				owner.AfterChildrenPivotInItemSequence(node, ctx);
			}
			protected override void EnterNode(SqlPivotInItemSequence node, TContext ctx) {
				owner.EnterNodePivotInItemSequence(node, ctx);
			}
			protected override void ExitNode(SqlPivotInItemSequence node, TContext ctx) {
				owner.ExitNodePivotInItemSequence(node, ctx);
			}

		}
		#endregion


		#region PivotNameColumnList




		/// <summary>
		/// Dispatches SqlPivotNameColumnList nodes to the provider's PivotNameColumnList methods,
		/// adding no logic of its own.
		/// </summary>
		private class PivotNameColumnListDelegate : AstDelegate<SqlPivotNameColumnList, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PivotNameColumnListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotNameColumnList node, TContext ctx) {
				owner.VisitPivotNameColumnList(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotNameColumnList node, TContext ctx) {
				owner.BeforeChildrenPivotNameColumnList(node, ctx);
			}
			protected override void AfterChildren(SqlPivotNameColumnList node, TContext ctx) {
				owner.AfterChildrenPivotNameColumnList(node, ctx);
			}
			protected override void EnterNode(SqlPivotNameColumnList node, TContext ctx) {
				owner.EnterNodePivotNameColumnList(node, ctx);
			}
			protected override void ExitNode(SqlPivotNameColumnList node, TContext ctx) {
				owner.ExitNodePivotNameColumnList(node, ctx);
			}

		}
		#endregion


		#region PivotOperation




		/// <summary>
		/// Dispatches SqlPivotOperation nodes. Every override is a single forwarding call, so the
		/// provider decides what each hook does for a pivot operation.
		/// </summary>
		private class PivotOperationDelegate : AstDelegate<SqlPivotOperation, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PivotOperationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotOperation node, TContext ctx) {
				owner.VisitPivotOperation(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotOperation node, TContext ctx) {
				owner.BeforeChildrenPivotOperation(node, ctx);
			}
			protected override void AfterChildren(SqlPivotOperation node, TContext ctx) {
				owner.AfterChildrenPivotOperation(node, ctx);
			}
			protected override void EnterNode(SqlPivotOperation node, TContext ctx) {
				owner.EnterNodePivotOperation(node, ctx);
			}
			protected override void ExitNode(SqlPivotOperation node, TContext ctx) {
				owner.ExitNodePivotOperation(node, ctx);
			}

		}
		#endregion


		#region PivotSingleColumn




		/// <summary>
		/// Dispatches SqlPivotSingleColumn nodes. The ctx value it receives is the one it forwards,
		/// so a provider method sees exactly the context the hook was given.
		/// </summary>
		private class PivotSingleColumnDelegate : AstDelegate<SqlPivotSingleColumn, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PivotSingleColumnDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotSingleColumn node, TContext ctx) {
				owner.VisitPivotSingleColumn(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotSingleColumn node, TContext ctx) {
				owner.BeforeChildrenPivotSingleColumn(node, ctx);
			}
			protected override void AfterChildren(SqlPivotSingleColumn node, TContext ctx) {
				owner.AfterChildrenPivotSingleColumn(node, ctx);
			}
			protected override void EnterNode(SqlPivotSingleColumn node, TContext ctx) {
				owner.EnterNodePivotSingleColumn(node, ctx);
			}
			protected override void ExitNode(SqlPivotSingleColumn node, TContext ctx) {
				owner.ExitNodePivotSingleColumn(node, ctx);
			}

		}
		#endregion


		#region PivotUnpivotTableReference




		/// <summary>
		/// Dispatches SqlPivotUnpivotTableReference nodes to the provider's
		/// PivotUnpivotTableReference methods, one per hook.
		/// </summary>
		private class PivotUnpivotTableReferenceDelegate : AstDelegate<SqlPivotUnpivotTableReference, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The constructor also requires the owning provider, so a delegate cannot exist
			/// without a target for its calls.
			/// </summary>
			public PivotUnpivotTableReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPivotUnpivotTableReference node, TContext ctx) {
				owner.VisitPivotUnpivotTableReference(node, ctx);
			}
			protected override void BeforeChildren(SqlPivotUnpivotTableReference node, TContext ctx) {
				owner.BeforeChildrenPivotUnpivotTableReference(node, ctx);
			}
			protected override void AfterChildren(SqlPivotUnpivotTableReference node, TContext ctx) {
				owner.AfterChildrenPivotUnpivotTableReference(node, ctx);
			}
			protected override void EnterNode(SqlPivotUnpivotTableReference node, TContext ctx) {
				owner.EnterNodePivotUnpivotTableReference(node, ctx);
			}
			protected override void ExitNode(SqlPivotUnpivotTableReference node, TContext ctx) {
				owner.ExitNodePivotUnpivotTableReference(node, ctx);
			}

		}
		#endregion


		#region UnpivotOperation




		/// <summary>
		/// Dispatches SqlUnpivotOperation nodes. It pairs with PivotOperationDelegate only through
		/// the provider methods each one calls, not through any shared state.
		/// </summary>
		private class UnpivotOperationDelegate : AstDelegate<SqlUnpivotOperation, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public UnpivotOperationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlUnpivotOperation node, TContext ctx) {
				owner.VisitUnpivotOperation(node, ctx);
			}
			protected override void BeforeChildren(SqlUnpivotOperation node, TContext ctx) {
				owner.BeforeChildrenUnpivotOperation(node, ctx);
			}
			protected override void AfterChildren(SqlUnpivotOperation node, TContext ctx) {
				owner.AfterChildrenUnpivotOperation(node, ctx);
			}
			protected override void EnterNode(SqlUnpivotOperation node, TContext ctx) {
				owner.EnterNodeUnpivotOperation(node, ctx);
			}
			protected override void ExitNode(SqlUnpivotOperation node, TContext ctx) {
				owner.ExitNodeUnpivotOperation(node, ctx);
			}

		}
		#endregion



		#region WithAggregateFunctionList

		/// <summary>
		/// Dispatches SqlWithAggregateFunctionList nodes. Each hook calls exactly one
		/// WithAggregateFunctionList method on owner and does nothing else.
		/// </summary>
		private class WithAggregateFunctionListDelegate : AstDelegate<SqlWithAggregateFunctionList, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public WithAggregateFunctionListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlWithAggregateFunctionList node, TContext ctx) {
				owner.VisitWithAggregateFunctionList(node, ctx);
			}
			protected override void BeforeChildren(SqlWithAggregateFunctionList node, TContext ctx) {
				owner.BeforeChildrenWithAggregateFunctionList(node, ctx);
			}
			protected override void AfterChildren(SqlWithAggregateFunctionList node, TContext ctx) {
				owner.AfterChildrenWithAggregateFunctionList(node, ctx);
			}
			protected override void EnterNode(SqlWithAggregateFunctionList node, TContext ctx) {
				owner.EnterNodeWithAggregateFunctionList(node, ctx);
			}
			protected override void ExitNode(SqlWithAggregateFunctionList node, TContext ctx) {
				owner.ExitNodeWithAggregateFunctionList(node, ctx);
			}

		}
		#endregion


		#region PreserveCommitAction

		/// <summary>
		/// Dispatches SqlPreserveCommitAction nodes to the provider's PreserveCommitAction methods.
		/// </summary>
		private class PreserveCommitActionDelegate : AstDelegate<SqlPreserveCommitAction, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is handed to the base unchanged, and owner is taken as given, with no
			/// null check.
			/// </summary>
			public PreserveCommitActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPreserveCommitAction node, TContext ctx) {
				owner.VisitPreserveCommitAction(node, ctx);
			}
			protected override void BeforeChildren(SqlPreserveCommitAction node, TContext ctx) {
				owner.BeforeChildrenPreserveCommitAction(node, ctx);
			}
			protected override void AfterChildren(SqlPreserveCommitAction node, TContext ctx) {
				owner.AfterChildrenPreserveCommitAction(node, ctx);
			}
			protected override void EnterNode(SqlPreserveCommitAction node, TContext ctx) {
				owner.EnterNodePreserveCommitAction(node, ctx);
			}
			protected override void ExitNode(SqlPreserveCommitAction node, TContext ctx) {
				owner.ExitNodePreserveCommitAction(node, ctx);
			}

		}
		#endregion


		#region PrimaryKey

		/// <summary>
		/// Dispatches SqlPrimaryKey nodes. All five hooks forward to the PrimaryKey methods of
		/// owner, in the same order as in the other delegates.
		/// </summary>
		private class PrimaryKeyDelegate : AstDelegate<SqlPrimaryKey, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PrimaryKeyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPrimaryKey node, TContext ctx) {
				owner.VisitPrimaryKey(node, ctx);
			}
			protected override void BeforeChildren(SqlPrimaryKey node, TContext ctx) {
				owner.BeforeChildrenPrimaryKey(node, ctx);
			}
			protected override void AfterChildren(SqlPrimaryKey node, TContext ctx) {
				owner.AfterChildrenPrimaryKey(node, ctx);
			}
			protected override void EnterNode(SqlPrimaryKey node, TContext ctx) {
				owner.EnterNodePrimaryKey(node, ctx);
			}
			protected override void ExitNode(SqlPrimaryKey node, TContext ctx) {
				owner.ExitNodePrimaryKey(node, ctx);
			}

		}
		#endregion


		#region Punctuator

		/// <summary>
		/// Dispatches SqlPunctuator nodes to the provider's Punctuator methods, one call for each
		/// of the five hooks.
		/// </summary>
		private class PunctuatorDelegate : AstDelegate<SqlPunctuator, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public PunctuatorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlPunctuator node, TContext ctx) {
				owner.VisitPunctuator(node, ctx);
			}
			protected override void BeforeChildren(SqlPunctuator node, TContext ctx) {
				owner.BeforeChildrenPunctuator(node, ctx);
			}
			protected override void AfterChildren(SqlPunctuator node, TContext ctx) {
				owner.AfterChildrenPunctuator(node, ctx);
			}
			protected override void EnterNode(SqlPunctuator node, TContext ctx) {
				owner.EnterNodePunctuator(node, ctx);
			}
			protected override void ExitNode(SqlPunctuator node, TContext ctx) {
				owner.ExitNodePunctuator(node, ctx);
			}

		}
		#endregion


		#region Qualified Asterisk

		/// <summary>
		/// Dispatches SqlQualifiedAsterisk nodes. Like the other delegates, it is not sealed or
		/// abstract, but being private it can be derived from only inside the provider.
		/// </summary>
		private class QualifiedAsteriskDelegate : AstDelegate<SqlQualifiedAsterisk, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public QualifiedAsteriskDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlQualifiedAsterisk node, TContext ctx) {
				owner.VisitQualifiedAsterisk(node, ctx);
			}
			protected override void BeforeChildren(SqlQualifiedAsterisk node, TContext ctx) {
				owner.BeforeChildrenQualifiedAsterisk(node, ctx);
			}
			protected override void AfterChildren(SqlQualifiedAsterisk node, TContext ctx) {
				owner.AfterChildrenQualifiedAsterisk(node, ctx);
			}
			protected override void EnterNode(SqlQualifiedAsterisk node, TContext ctx) {
				owner.EnterNodeQualifiedAsterisk(node, ctx);
			}
			protected override void ExitNode(SqlQualifiedAsterisk node, TContext ctx) {
				owner.ExitNodeQualifiedAsterisk(node, ctx);
			}

		}
		#endregion

		#region Qualified Expression

		/// <summary>
		/// Dispatches SqlQualifiedExpression nodes; each override hands the node and ctx to the
		/// QualifiedExpression method with the same hook prefix.
		/// </summary>
		private class QualifiedExpressionDelegate : AstDelegate<SqlQualifiedExpression, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public QualifiedExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlQualifiedExpression node, TContext ctx) {
				owner.VisitQualifiedExpression(node, ctx);
			}
			protected override void BeforeChildren(SqlQualifiedExpression node, TContext ctx) {
				owner.BeforeChildrenQualifiedExpression(node, ctx);
			}
			protected override void AfterChildren(SqlQualifiedExpression node, TContext ctx) {
				owner.AfterChildrenQualifiedExpression(node, ctx);
			}
			protected override void EnterNode(SqlQualifiedExpression node, TContext ctx) {
				owner.EnterNodeQualifiedExpression(node, ctx);
			}
			protected override void ExitNode(SqlQualifiedExpression node, TContext ctx) {
				owner.ExitNodeQualifiedExpression(node, ctx);
			}

		}
		#endregion


		#region Rb

		/// <summary>
		/// Dispatches SqlRb nodes to the provider methods ending in Rb, one for each of the five
		/// hooks.
		/// </summary>
		private class RbDelegate : AstDelegate<SqlRb, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public RbDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlRb node, TContext ctx) {
				owner.VisitRb(node, ctx);
			}
			protected override void BeforeChildren(SqlRb node, TContext ctx) {
				owner.BeforeChildrenRb(node, ctx);
			}
			protected override void AfterChildren(SqlRb node, TContext ctx) {
				owner.AfterChildrenRb(node, ctx);
			}
			protected override void EnterNode(SqlRb node, TContext ctx) {
				owner.EnterNodeRb(node, ctx);
			}
			protected override void ExitNode(SqlRb node, TContext ctx) {
				owner.ExitNodeRb(node, ctx);
			}

		}
		#endregion


		#region Rbt

		/// <summary>
		/// Dispatches SqlRbt nodes to the provider methods ending in Rbt. It is a separate class
		/// from RbDelegate because the base type's node parameter and the called methods differ.
		/// </summary>
		private class RbtDelegate : AstDelegate<SqlRbt, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public RbtDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlRbt node, TContext ctx) {
				owner.VisitRbt(node, ctx);
			}
			protected override void BeforeChildren(SqlRbt node, TContext ctx) {
				owner.BeforeChildrenRbt(node, ctx);
			}
			protected override void AfterChildren(SqlRbt node, TContext ctx) {
				owner.AfterChildrenRbt(node, ctx);
			}
			protected override void EnterNode(SqlRbt node, TContext ctx) {
				owner.EnterNodeRbt(node, ctx);
			}
			protected override void ExitNode(SqlRbt node, TContext ctx) {
				owner.ExitNodeRbt(node, ctx);
			}

		}
		#endregion

		#region ReadOnly

		/// <summary>
		/// Dispatches SqlReadOnly nodes to the provider's ReadOnly methods, forwarding the node and
		/// ctx unchanged.
		/// </summary>
		private class ReadOnlyDelegate : AstDelegate<SqlReadOnly, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public ReadOnlyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlReadOnly node, TContext ctx) {
				owner.VisitReadOnly(node, ctx);
			}
			protected override void BeforeChildren(SqlReadOnly node, TContext ctx) {
				owner.BeforeChildrenReadOnly(node, ctx);
			}
			protected override void AfterChildren(SqlReadOnly node, TContext ctx) {
				owner.AfterChildrenReadOnly(node, ctx);
			}
			protected override void EnterNode(SqlReadOnly node, TContext ctx) {
				owner.EnterNodeReadOnly(node, ctx);
			}
			protected override void ExitNode(SqlReadOnly node, TContext ctx) {
				owner.ExitNodeReadOnly(node, ctx);
			}

		}
		#endregion


		#region Recursive

		/// <summary>
		/// Dispatches SqlRecursive nodes. The delegate only forwards, so any recursion handling
		/// belongs to the provider's Recursive methods, not to this class.
		/// </summary>
		private class RecursiveDelegate : AstDelegate<SqlRecursive, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public RecursiveDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlRecursive node, TContext ctx) {
				owner.VisitRecursive(node, ctx);
			}
			protected override void BeforeChildren(SqlRecursive node, TContext ctx) {
				owner.BeforeChildrenRecursive(node, ctx);
			}
			protected override void AfterChildren(SqlRecursive node, TContext ctx) {
				owner.AfterChildrenRecursive(node, ctx);
			}
			protected override void EnterNode(SqlRecursive node, TContext ctx) {
				owner.EnterNodeRecursive(node, ctx);
			}
			protected override void ExitNode(SqlRecursive node, TContext ctx) {
				owner.ExitNodeRecursive(node, ctx);
			}

		}
		#endregion


		#region SqlRecursiveSearchOrder

		/// <summary>
		/// Dispatches SqlRecursiveSearchOrder nodes to the RecursiveSearchOrder methods of owner,
		/// one call per hook.
		/// </summary>
		private class RecursiveSearchOrderDelegate : AstDelegate<SqlRecursiveSearchOrder, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public RecursiveSearchOrderDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlRecursiveSearchOrder node, TContext ctx) {
				owner.VisitRecursiveSearchOrder(node, ctx);
			}
			protected override void BeforeChildren(SqlRecursiveSearchOrder node, TContext ctx) {
				owner.BeforeChildrenRecursiveSearchOrder(node, ctx);
			}
			protected override void AfterChildren(SqlRecursiveSearchOrder node, TContext ctx) {
				owner.AfterChildrenRecursiveSearchOrder(node, ctx);
			}
			protected override void EnterNode(SqlRecursiveSearchOrder node, TContext ctx) {
				owner.EnterNodeRecursiveSearchOrder(node, ctx);
			}
			protected override void ExitNode(SqlRecursiveSearchOrder node, TContext ctx) {
				owner.ExitNodeRecursiveSearchOrder(node, ctx);
			}

		}
		#endregion


		#region SearchOderName

		/// <summary>
		/// Dispatches SqlSearchOderName nodes to the provider methods spelled SearchOderName. Those
		/// names must match the provider exactly for the calls to compile.
		/// </summary>
		private class SearchOderNameDelegate : AstDelegate<SqlSearchOderName, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public SearchOderNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlSearchOderName node, TContext ctx) {
				owner.VisitSearchOderName(node, ctx);
			}
			protected override void BeforeChildren(SqlSearchOderName node, TContext ctx) {
				owner.BeforeChildrenSearchOderName(node, ctx);
			}
			protected override void AfterChildren(SqlSearchOderName node, TContext ctx) {
				owner.AfterChildrenSearchOderName(node, ctx);
			}
			protected override void EnterNode(SqlSearchOderName node, TContext ctx) {
				owner.EnterNodeSearchOderName(node, ctx);
			}
			protected override void ExitNode(SqlSearchOderName node, TContext ctx) {
				owner.ExitNodeSearchOderName(node, ctx);
			}

		}
		#endregion


		#region SqlRepeatableClause

		/// <summary>
		/// Dispatches SqlRepeatableClause nodes; each of the five overrides forwards to the
		/// RepeatableClause method with the matching prefix.
		/// </summary>
		private class RepeatableClauseDelegate : AstDelegate<SqlRepeatableClause, TContext> {
			readonly SqlDelegateProvider<TContext> owner;

			public RepeatableClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlRepeatableClause node, TContext ctx) {
				owner.VisitRepeatableClause(node, ctx);
			}
			protected override void BeforeChildren(SqlRepeatableClause node, TContext ctx) {
				owner.BeforeChildrenRepeatableClause(node, ctx);
			}
			protected override void AfterChildren(SqlRepeatableClause node, TContext ctx) {
				owner.AfterChildrenRepeatableClause(node, ctx);
			}
			protected override void EnterNode(SqlRepeatableClause node, TContext ctx) {
				owner.EnterNodeRepeatableClause(node, ctx);
			}
			protected override void ExitNode(SqlRepeatableClause node, TContext ctx) {
				owner.ExitNodeRepeatableClause(node, ctx);
			}

		}
		#endregion


		#region RestrictOption

		private partial class RestrictOptionDelegate : AstDelegate<SqlRestrictOption, TContext> {
			/// <summary>
			/// Of the five hooks, RestrictOptionDelegate overrides only Visit, BeforeChildren and
			/// AfterChildren in this declaration. Each forwards the SqlRestrictOption node and ctx
			/// to the RestrictOption method of the same prefix on the provider held here.
			/// </summary>
			readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes only to the base constructor; owner is kept for the three
			/// forwarding calls below.
			/// </summary>
			public RestrictOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(SqlRestrictOption node, TContext ctx) {
				owner.VisitRestrictOption(node, ctx);
			}
			protected override void BeforeChildren(SqlRestrictOption node, TContext ctx) {
				owner.BeforeChildrenRestrictOption(node, ctx);
			}
			protected override void AfterChildren(SqlRestrictOption node, TContext ctx) {
				owner.AfterChildrenRestrictOption(node, ctx);
			}
		}
		#endregion
	}
}
