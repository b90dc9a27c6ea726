/*
 * Connects the provider's per-node-type hook methods to the generic AstDelegate base by giving
 * each AST node type here its own small nested class. The node types cover update statements,
 * window definitions and frames, and a few related nodes. Each delegate is built with its owning
 * provider and a VisitorRequest, and keeps the provider in a readonly field. Its typed overrides
 * pass the node and context, unchanged, to the provider method named by the hook followed by the
 * node type without its Sql prefix. No delegate holds state beyond that reference, so data shared
 * between hook calls has to live in the provider or in the TContext value. The delegates are
 * private, so only code inside the provider can construct them, and the order in which hooks fire
 * is left to the base class.
 */
using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext>
	:
		Zenletia.Common.Tools.DelegateProviderBase<TContext>
	{
		#region VariantTypeDelegate
		private partial class VariantTypeDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlVariantType, TContext>
		{
			/// <summary>
			/// Only the exit hook is overridden in this declaration of the partial class. It passes
			/// the SqlVariantType node and context to ExitNodeVariantType without reading or
			/// changing either.
			/// </summary>
			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlVariantType node, TContext ctx)
			{
				owner.ExitNodeVariantType(node, ctx);
			}
		}

		#endregion
		#region WithWithoutTimeZoneDelegate
		/// <summary>
		/// Sends all five hooks for SqlWithWithoutTimeZone nodes to the provider. Every later
		/// delegate in this group repeats this shape with another node type, except the last one.
		/// Adding a node type means copying it and renaming the node type and all five target
		/// methods together, because a mismatch points a hook at another node's handler or fails to
		/// compile.
		/// </summary>
		private class WithWithoutTimeZoneDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone, TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and never reassigned, so every forwarded call from
			/// this delegate reaches the same provider instance. Nothing checks it for null, so a
			/// null owner shows up as a NullReferenceException at the first hook call rather than
			/// at construction.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes unchanged to the AstDelegate constructor, and this class neither
			/// reads nor stores it. This is the only constructor, so the delegate cannot be created
			/// without both an owner and a request.
			/// </summary>
			public WithWithoutTimeZoneDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The call is forwarded with no work before or after it. Any effect comes from
			/// VisitWithWithoutTimeZone, and an exception thrown there leaves this override
			/// uncaught.
			/// </summary>
			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone node, TContext ctx)
			{
				owner.VisitWithWithoutTimeZone(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren forward to two different provider methods, so a
			/// provider can act on one side of the node's children and leave the other side as it
			/// is.
			/// </summary>
			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone node, TContext ctx)
			{
				owner.BeforeChildrenWithWithoutTimeZone(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone node, TContext ctx)
			{
				owner.AfterChildrenWithWithoutTimeZone(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone node, TContext ctx)
			{
				owner.EnterNodeWithWithoutTimeZone(node, ctx);
			}

			/// <summary>
			/// Naming rule traced: hook ExitNode plus node type SqlWithWithoutTimeZone, with Sql
			/// removed, gives ExitNodeWithWithoutTimeZone.
			/// </summary>
			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWithWithoutTimeZone node, TContext ctx)
			{
				owner.ExitNodeWithWithoutTimeZone(node, ctx);
			}
		}

		#endregion
		#region UpdateKeywordStartDelegate
		/// <summary>
		/// Routes SqlUpdateKeywordStart nodes to the provider by the same naming rule. For example,
		/// EnterNode on this node type calls EnterNodeUpdateKeywordStart. Renaming that provider
		/// method without changing this call breaks the build instead of silently dropping the
		/// hook.
		/// </summary>
		private class UpdateKeywordStartDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The owner is the provider that builds this delegate, which makes it the only target
			/// the five overrides below ever call.
			/// </summary>
			public UpdateKeywordStartDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart node, TContext ctx)
			{
				owner.VisitUpdateKeywordStart(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart node, TContext ctx)
			{
				owner.BeforeChildrenUpdateKeywordStart(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart node, TContext ctx)
			{
				owner.AfterChildrenUpdateKeywordStart(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart node, TContext ctx)
			{
				owner.EnterNodeUpdateKeywordStart(node, ctx);
			}

			/// <summary>
			/// Like the other overrides, this returns nothing, so it cannot affect the traversal
			/// through a return value. Any effect must come from what ExitNodeUpdateKeywordStart
			/// does.
			/// </summary>
			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateKeywordStart node, TContext ctx)
			{
				owner.ExitNodeUpdateKeywordStart(node, ctx);
			}
		}

		#endregion
		#region UpdateSetClauseDelegate
		/// <summary>
		/// Forwards the hooks for SqlUpdateSetClause nodes. The base type is closed over
		/// SqlUpdateSetClause, so each override gets a node that is already typed and does no casts
		/// or type checks of its own.
		/// </summary>
		private class UpdateSetClauseDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateSetClause, TContext>
		{
			/// <summary>
			/// Readonly, so this delegate stays tied to one provider for its whole lifetime.
			/// Sending SqlUpdateSetClause hooks to a different provider requires a new delegate.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateSetClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Makes no decision of its own: the node's contents are never read here, so every
			/// SqlUpdateSetClause reaching this hook is passed on as received.
			/// </summary>
			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateSetClause node, TContext ctx)
			{
				owner.VisitUpdateSetClause(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateSetClause node, TContext ctx)
			{
				owner.BeforeChildrenUpdateSetClause(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateSetClause node, TContext ctx)
			{
				owner.AfterChildrenUpdateSetClause(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateSetClause node, TContext ctx)
			{
				owner.EnterNodeUpdateSetClause(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateSetClause node, TContext ctx)
			{
				owner.ExitNodeUpdateSetClause(node, ctx);
			}
		}

		#endregion
		#region UpdateSetExprElementDelegate
		/// <summary>
		/// Maps the five hooks for SqlUpdateSetExprElement nodes one to one onto the provider's
		/// methods with the UpdateSetExprElement suffix.
		/// </summary>
		private class UpdateSetExprElementDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateSetExprElementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit and EnterNode are separate overrides calling separate provider methods. A
			/// provider that needs the same action in both must implement it in both
			/// VisitUpdateSetExprElement and EnterNodeUpdateSetExprElement.
			/// </summary>
			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement node, TContext ctx)
			{
				owner.VisitUpdateSetExprElement(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement node, TContext ctx)
			{
				owner.BeforeChildrenUpdateSetExprElement(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement node, TContext ctx)
			{
				owner.AfterChildrenUpdateSetExprElement(node, ctx);
			}

			/// <summary>
			/// Nodes that are empty or only partly filled reach EnterNodeUpdateSetExprElement
			/// exactly as received, because nothing here inspects the node first.
			/// </summary>
			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement node, TContext ctx)
			{
				owner.EnterNodeUpdateSetExprElement(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement node, TContext ctx)
			{
				owner.ExitNodeUpdateSetExprElement(node, ctx);
			}
		}

		#endregion
		#region UpdateStatementDelegate
		/// <summary>
		/// Forwards hooks for SqlUpdateStatement nodes. The same provider receives callbacks from
		/// all the update-related delegates built with it. Information from one node type to
		/// another, such as from EnterNodeUpdateStatement to EnterNodeUpdateTarget, must therefore
		/// be carried in the provider or in the context.
		/// </summary>
		private class UpdateStatementDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateStatement, TContext>
		{
			/// <summary>
			/// Holds the provider, not a copy of any of its state, so changes the provider makes
			/// between hook calls are seen by the next call.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateStatementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateStatement node, TContext ctx)
			{
				owner.VisitUpdateStatement(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateStatement node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatement(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateStatement node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatement(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateStatement node, TContext ctx)
			{
				owner.EnterNodeUpdateStatement(node, ctx);
			}

			/// <summary>
			/// Exceptions from ExitNodeUpdateStatement are not caught here and propagate to
			/// whatever invoked the hook.
			/// </summary>
			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateStatement node, TContext ctx)
			{
				owner.ExitNodeUpdateStatement(node, ctx);
			}
		}

		#endregion
		#region UpdateTargetDelegate
		/// <summary>
		/// Forwards the hooks for SqlUpdateTarget nodes. This delegate and UpdateTargetNameDelegate
		/// below handle different node types and call different provider methods, so the provider's
		/// handling of one never runs for the other.
		/// </summary>
		private class UpdateTargetDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateTarget, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateTargetDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateTarget node, TContext ctx)
			{
				// The context object is passed through untouched, and this class neither creates
				// nor replaces it.
				owner.VisitUpdateTarget(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateTarget node, TContext ctx)
			{
				owner.BeforeChildrenUpdateTarget(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateTarget node, TContext ctx)
			{
				owner.AfterChildrenUpdateTarget(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateTarget node, TContext ctx)
			{
				owner.EnterNodeUpdateTarget(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateTarget node, TContext ctx)
			{
				owner.ExitNodeUpdateTarget(node, ctx);
			}
		}

		#endregion
		#region UpdateTargetNameDelegate
		/// <summary>
		/// Forwards the hooks for SqlUpdateTargetName nodes to the provider methods ending in
		/// UpdateTargetName.
		/// </summary>
		private class UpdateTargetNameDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateTargetName, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateTargetNameDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateTargetName node, TContext ctx)
			{
				owner.VisitUpdateTargetName(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateTargetName node, TContext ctx)
			{
				owner.BeforeChildrenUpdateTargetName(node, ctx);
			}

			/// <summary>
			/// Forwards without reading the node, so whether a name is present or empty matters
			/// only inside AfterChildrenUpdateTargetName.
			/// </summary>
			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateTargetName node, TContext ctx)
			{
				owner.AfterChildrenUpdateTargetName(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateTargetName node, TContext ctx)
			{
				owner.EnterNodeUpdateTargetName(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateTargetName node, TContext ctx)
			{
				owner.ExitNodeUpdateTargetName(node, ctx);
			}
		}

		#endregion
		#region UpdateFromOptionDelegate
		/// <summary>
		/// Forwards hooks for SqlUpdateFromOption nodes. As an ordinary class with one constructor,
		/// it needs no setup beyond that constructor before its hooks can be called.
		/// </summary>
		private class UpdateFromOptionDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateFromOption, TContext>
		{
			/// <summary>
			/// The only field the class declares; with no mutable fields, one instance can serve
			/// several nodes without anything carrying over between them.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateFromOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateFromOption node, TContext ctx)
			{
				owner.VisitUpdateFromOption(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateFromOption node, TContext ctx)
			{
				owner.BeforeChildrenUpdateFromOption(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateFromOption node, TContext ctx)
			{
				owner.AfterChildrenUpdateFromOption(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateFromOption node, TContext ctx)
			{
				owner.EnterNodeUpdateFromOption(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateFromOption node, TContext ctx)
			{
				owner.ExitNodeUpdateFromOption(node, ctx);
			}
		}

		#endregion
		#region UpdateWhereOptionDelegate
		/// <summary>
		/// Forwards hooks for SqlUpdateWhereOption nodes by the same naming rule. For example,
		/// BeforeChildren on this type calls BeforeChildrenUpdateWhereOption.
		/// </summary>
		private class UpdateWhereOptionDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlUpdateWhereOption, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public UpdateWhereOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlUpdateWhereOption node, TContext ctx)
			{
				owner.VisitUpdateWhereOption(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlUpdateWhereOption node, TContext ctx)
			{
				owner.BeforeChildrenUpdateWhereOption(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlUpdateWhereOption node, TContext ctx)
			{
				owner.AfterChildrenUpdateWhereOption(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlUpdateWhereOption node, TContext ctx)
			{
				owner.EnterNodeUpdateWhereOption(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlUpdateWhereOption node, TContext ctx)
			{
				// This is the last of the update-related delegates; the ones that follow handle
				// other node types but share the same forwarding shape.
				owner.ExitNodeUpdateWhereOption(node, ctx);
			}
		}

		#endregion
		#region ParenthesizedBooleanValueExpressionDelegate
		/// <summary>
		/// Forwards hooks for SqlParenthesizedBooleanValueExpression nodes. The target names keep
		/// the full node name minus Sql, for example VisitParenthesizedBooleanValueExpression.
		/// </summary>
		private class ParenthesizedBooleanValueExpressionDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public ParenthesizedBooleanValueExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Called with the outer parenthesized node only. Any expression it contains gets its
			/// own hook calls through whichever delegate matches that inner node's type.
			/// </summary>
			protected override void Visit(global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression node, TContext ctx)
			{
				owner.VisitParenthesizedBooleanValueExpression(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression node, TContext ctx)
			{
				owner.BeforeChildrenParenthesizedBooleanValueExpression(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression node, TContext ctx)
			{
				owner.AfterChildrenParenthesizedBooleanValueExpression(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression node, TContext ctx)
			{
				owner.EnterNodeParenthesizedBooleanValueExpression(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression node, TContext ctx)
			{
				owner.ExitNodeParenthesizedBooleanValueExpression(node, ctx);
			}
		}

		#endregion
		#region WindowCurrentRowDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowCurrentRow nodes. It is separate from
		/// WindowFrameExcludeCurrentRowDelegate further down: the node types and provider methods
		/// differ, so a provider that treats both the same must implement both sets.
		/// </summary>
		private class WindowCurrentRowDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowCurrentRow, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowCurrentRowDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowCurrentRow node, TContext ctx)
			{
				// Passes through unchanged; VisitWindowCurrentRow receives the exact node instance
				// handed to this override.
				owner.VisitWindowCurrentRow(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowCurrentRow node, TContext ctx)
			{
				owner.BeforeChildrenWindowCurrentRow(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowCurrentRow node, TContext ctx)
			{
				owner.AfterChildrenWindowCurrentRow(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowCurrentRow node, TContext ctx)
			{
				owner.EnterNodeWindowCurrentRow(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowCurrentRow node, TContext ctx)
			{
				owner.ExitNodeWindowCurrentRow(node, ctx);
			}
		}

		#endregion
		#region WindowDefinitionDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowDefinition nodes. It is distinct from
		/// WindowNameOrSpecificationDelegate at the end of this group, which has its own node type
		/// and provider methods.
		/// </summary>
		private class WindowDefinitionDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowDefinition, TContext>
		{
			/// <summary>
			/// Readonly provider reference, set once in the constructor.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowDefinition node, TContext ctx)
			{
				owner.VisitWindowDefinition(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowDefinition node, TContext ctx)
			{
				owner.BeforeChildrenWindowDefinition(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowDefinition node, TContext ctx)
			{
				owner.AfterChildrenWindowDefinition(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowDefinition node, TContext ctx)
			{
				owner.EnterNodeWindowDefinition(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowDefinition node, TContext ctx)
			{
				owner.ExitNodeWindowDefinition(node, ctx);
			}
		}

		#endregion
		#region WindowFrameBetweenDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameBetween nodes. Its bounds, if the node holds any, are
		/// not examined here; any handling of them happens in the provider methods or in the
		/// delegates for their own node types.
		/// </summary>
		private class WindowFrameBetweenDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameBetween, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameBetweenDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameBetween node, TContext ctx)
			{
				owner.VisitWindowFrameBetween(node, ctx);
			}

			/// <summary>
			/// BeforeChildrenWindowFrameBetween and AfterChildrenWindowFrameBetween are called from
			/// two separate overrides, so the delegate does not pair them itself.
			/// </summary>
			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameBetween node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameBetween(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameBetween node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameBetween(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameBetween node, TContext ctx)
			{
				owner.EnterNodeWindowFrameBetween(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameBetween node, TContext ctx)
			{
				owner.ExitNodeWindowFrameBetween(node, ctx);
			}
		}

		#endregion
		#region WindowFrameClauseDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameClause nodes to the provider methods ending in
		/// WindowFrameClause.
		/// </summary>
		private class WindowFrameClauseDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameClause, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameClause node, TContext ctx)
			{
				// Visit is forwarded directly, with no condition checked and no other provider
				// method called.
				owner.VisitWindowFrameClause(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameClause node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameClause(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameClause node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameClause(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameClause node, TContext ctx)
			{
				owner.EnterNodeWindowFrameClause(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameClause node, TContext ctx)
			{
				owner.ExitNodeWindowFrameClause(node, ctx);
			}
		}

		#endregion
		#region WindowFrameExclusionDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameExclusion nodes. The four Exclude delegates below each
		/// have their own node type and provider methods, so this delegate's methods are called for
		/// SqlWindowFrameExclusion nodes, not through those four.
		/// </summary>
		private class WindowFrameExclusionDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameExclusionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion node, TContext ctx)
			{
				// Forwards to VisitWindowFrameExclusion, whose name matches the node type after
				// removing Sql.
				owner.VisitWindowFrameExclusion(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameExclusion(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameExclusion(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion node, TContext ctx)
			{
				owner.EnterNodeWindowFrameExclusion(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExclusion node, TContext ctx)
			{
				owner.ExitNodeWindowFrameExclusion(node, ctx);
			}
		}

		#endregion
		#region WindowFrameExcludeCurrentRowDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameExcludeCurrentRow nodes. The provider methods end in
		/// WindowFrameExcludeCurrentRow, not WindowCurrentRow, so they are kept apart from the
		/// current-row delegate above.
		/// </summary>
		private class WindowFrameExcludeCurrentRowDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameExcludeCurrentRowDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow node, TContext ctx)
			{
				// Only the node and context go to the provider; the VisitorRequest given at
				// construction is not passed along.
				owner.VisitWindowFrameExcludeCurrentRow(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameExcludeCurrentRow(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameExcludeCurrentRow(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow node, TContext ctx)
			{
				owner.EnterNodeWindowFrameExcludeCurrentRow(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeCurrentRow node, TContext ctx)
			{
				owner.ExitNodeWindowFrameExcludeCurrentRow(node, ctx);
			}
		}

		#endregion
		#region WindowFrameExcludeGroupDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameExcludeGroup nodes. It sits beside the other Exclude
		/// delegates but shares no code with them beyond the base class.
		/// </summary>
		private class WindowFrameExcludeGroupDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameExcludeGroupDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup node, TContext ctx)
			{
				// Forwarded unchanged, so an exception from VisitWindowFrameExcludeGroup leaves
				// this method uncaught.
				owner.VisitWindowFrameExcludeGroup(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameExcludeGroup(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameExcludeGroup(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup node, TContext ctx)
			{
				owner.EnterNodeWindowFrameExcludeGroup(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeGroup node, TContext ctx)
			{
				owner.ExitNodeWindowFrameExcludeGroup(node, ctx);
			}
		}

		#endregion
		#region WindowFrameExcludeTiesDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameExcludeTies nodes to the methods ending in
		/// WindowFrameExcludeTies.
		/// </summary>
		private class WindowFrameExcludeTiesDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameExcludeTiesDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies node, TContext ctx)
			{
				// The node is never read here, so every SqlWindowFrameExcludeTies delivered to
				// this hook reaches the provider.
				owner.VisitWindowFrameExcludeTies(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameExcludeTies(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameExcludeTies(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies node, TContext ctx)
			{
				owner.EnterNodeWindowFrameExcludeTies(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeTies node, TContext ctx)
			{
				owner.ExitNodeWindowFrameExcludeTies(node, ctx);
			}
		}

		#endregion
		#region WindowFrameExcludeNoOthersDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameExcludeNoOthers nodes. It gets its own delegate like
		/// the other Exclude types, so the provider can tell it apart by which method is called.
		/// </summary>
		private class WindowFrameExcludeNoOthersDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameExcludeNoOthersDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers node, TContext ctx)
			{
				// Naming rule traced: Visit plus SqlWindowFrameExcludeNoOthers, with Sql removed,
				// gives VisitWindowFrameExcludeNoOthers.
				owner.VisitWindowFrameExcludeNoOthers(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameExcludeNoOthers(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameExcludeNoOthers(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers node, TContext ctx)
			{
				owner.EnterNodeWindowFrameExcludeNoOthers(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExcludeNoOthers node, TContext ctx)
			{
				owner.ExitNodeWindowFrameExcludeNoOthers(node, ctx);
			}
		}

		#endregion
		#region WindowFrameExtentDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameExtent nodes. A frame's preceding and following parts
		/// use their own delegates below, so a provider that wants to see the whole extent has to
		/// gather them in its own state or the context.
		/// </summary>
		private class WindowFrameExtentDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameExtent, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameExtentDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameExtent node, TContext ctx)
			{
				// Passes through to VisitWindowFrameExtent with the same node and context.
				owner.VisitWindowFrameExtent(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExtent node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameExtent(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameExtent node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameExtent(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExtent node, TContext ctx)
			{
				owner.EnterNodeWindowFrameExtent(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameExtent node, TContext ctx)
			{
				owner.ExitNodeWindowFrameExtent(node, ctx);
			}
		}

		#endregion
		#region WindowFrameFollowingDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFrameFollowing nodes. It mirrors
		/// WindowFramePrecedingDelegate below, with a separate node type and separate provider
		/// methods.
		/// </summary>
		private class WindowFrameFollowingDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFrameFollowingDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing node, TContext ctx)
			{
				// Forwarded without changes; any offset or bound the node carries is read, if at
				// all, by VisitWindowFrameFollowing.
				owner.VisitWindowFrameFollowing(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing node, TContext ctx)
			{
				owner.BeforeChildrenWindowFrameFollowing(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing node, TContext ctx)
			{
				owner.AfterChildrenWindowFrameFollowing(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing node, TContext ctx)
			{
				owner.EnterNodeWindowFrameFollowing(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFrameFollowing node, TContext ctx)
			{
				owner.ExitNodeWindowFrameFollowing(node, ctx);
			}
		}

		#endregion
		#region WindowFramePrecedingDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFramePreceding nodes to the methods ending in
		/// WindowFramePreceding.
		/// </summary>
		private class WindowFramePrecedingDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFramePreceding, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFramePrecedingDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFramePreceding node, TContext ctx)
			{
				owner.VisitWindowFramePreceding(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFramePreceding node, TContext ctx)
			{
				owner.BeforeChildrenWindowFramePreceding(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFramePreceding node, TContext ctx)
			{
				owner.AfterChildrenWindowFramePreceding(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFramePreceding node, TContext ctx)
			{
				owner.EnterNodeWindowFramePreceding(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFramePreceding node, TContext ctx)
			{
				// ExitNodeWindowFramePreceding is the last provider method this delegate calls.
				// After it returns, the delegate holds nothing about the node.
				owner.ExitNodeWindowFramePreceding(node, ctx);
			}
		}

		#endregion
		#region RowsUnitDelegate
		/// <summary>
		/// Forwards hooks for SqlRowsUnit nodes. Rows, groups and range units each have their own
		/// delegate, so the provider tells the unit kind by which method is called, not by
		/// inspecting a shared node.
		/// </summary>
		private class RowsUnitDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlRowsUnit, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public RowsUnitDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlRowsUnit node, TContext ctx)
			{
				// Forwarded unchanged to VisitRowsUnit.
				owner.VisitRowsUnit(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlRowsUnit node, TContext ctx)
			{
				owner.BeforeChildrenRowsUnit(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlRowsUnit node, TContext ctx)
			{
				owner.AfterChildrenRowsUnit(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlRowsUnit node, TContext ctx)
			{
				owner.EnterNodeRowsUnit(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlRowsUnit node, TContext ctx)
			{
				owner.ExitNodeRowsUnit(node, ctx);
			}
		}

		#endregion
		#region GroupsUnitDelegate
		/// <summary>
		/// Forwards hooks for SqlGroupsUnit nodes to the methods ending in GroupsUnit.
		/// </summary>
		private class GroupsUnitDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlGroupsUnit, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public GroupsUnitDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlGroupsUnit node, TContext ctx)
			{
				// Forwarded unchanged to VisitGroupsUnit; nothing here depends on the node's
				// contents.
				owner.VisitGroupsUnit(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlGroupsUnit node, TContext ctx)
			{
				owner.BeforeChildrenGroupsUnit(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlGroupsUnit node, TContext ctx)
			{
				owner.AfterChildrenGroupsUnit(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlGroupsUnit node, TContext ctx)
			{
				owner.EnterNodeGroupsUnit(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlGroupsUnit node, TContext ctx)
			{
				owner.ExitNodeGroupsUnit(node, ctx);
			}
		}

		#endregion
		#region RangeUnitDelegate
		/// <summary>
		/// Forwards hooks for SqlRangeUnit nodes to the methods ending in RangeUnit.
		/// </summary>
		private class RangeUnitDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlRangeUnit, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public RangeUnitDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlRangeUnit node, TContext ctx)
			{
				// Forwarded unchanged to VisitRangeUnit.
				owner.VisitRangeUnit(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlRangeUnit node, TContext ctx)
			{
				owner.BeforeChildrenRangeUnit(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlRangeUnit node, TContext ctx)
			{
				owner.AfterChildrenRangeUnit(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlRangeUnit node, TContext ctx)
			{
				owner.EnterNodeRangeUnit(node, ctx);
			}

			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlRangeUnit node, TContext ctx)
			{
				owner.ExitNodeRangeUnit(node, ctx);
			}
		}

		#endregion
		#region WindowFunctionExprDelegate
		/// <summary>
		/// Forwards hooks for SqlWindowFunctionExpr nodes. Any window definition or frame nodes it
		/// contains reach the provider through the delegates above for their own types, not through
		/// this one.
		/// </summary>
		private class WindowFunctionExprDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			public WindowFunctionExprDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr node, TContext ctx)
			{
				// Forwarded to VisitWindowFunctionExpr with the same node and context.
				owner.VisitWindowFunctionExpr(node, ctx);
			}

			protected override void BeforeChildren(global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr node, TContext ctx)
			{
				owner.BeforeChildrenWindowFunctionExpr(node, ctx);
			}

			protected override void AfterChildren(global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr node, TContext ctx)
			{
				owner.AfterChildrenWindowFunctionExpr(node, ctx);
			}

			protected override void EnterNode(global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr node, TContext ctx)
			{
				owner.EnterNodeWindowFunctionExpr(node, ctx);
			}

			/// <summary>
			/// Exceptions from ExitNodeWindowFunctionExpr propagate out of this override uncaught.
			/// </summary>
			protected override void ExitNode(global::Miberia.AnsiSql.AST.SqlWindowFunctionExpr node, TContext ctx)
			{
				owner.ExitNodeWindowFunctionExpr(node, ctx);
			}
		}

		#endregion
		#region WindowNameOrSpecificationDelegate
		private partial class WindowNameOrSpecificationDelegate :
			Zenletia.Common.Tools.AstDelegate<global::Miberia.AnsiSql.AST.SqlWindowNameOrSpecification, TContext>
		{
			/// <summary>
			/// This partial delegate overrides only Visit in this declaration, so the provider's
			/// other WindowNameOrSpecification hook methods are not called from here. The owner
			/// field is readonly and set once in the constructor, like in the other delegates.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes unchanged to the AstDelegate constructor; the owner is kept for the
			/// Visit override.
			/// </summary>
			public WindowNameOrSpecificationDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The only hook forwarded in this declaration: it passes the node and context to
			/// VisitWindowNameOrSpecification without reading either.
			/// </summary>
			protected override void Visit(global::Miberia.AnsiSql.AST.SqlWindowNameOrSpecification node, TContext ctx)
			{
				owner.VisitWindowNameOrSpecification(node, ctx);
			}
		}

		#endregion
	}
}
