/*
 * Routes visitor callbacks for the PgAlterTable*, PgDrop*, PgEnableDisableReplicaAlways,
 * PgDependsOnExtension and PgOwnerTo nodes to the hooks of a more general node kind. Each hook is
 * a protected virtual method tagged with DelegateRequestAttribute, which carries a VisitorRequest
 * stage and a number pair that all hooks of one node type share. By default each hook only passes
 * the node and the unchanged context to the same stage of an AlterTableAction,
 * AlterTableStatement, Compound or Sql clause hook. As a result, behaviour defined on those
 * general hooks also applies to these Pg nodes. A subclass can override one stage of one node type
 * without changing any other hook.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
	public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		//----------- PgAlterTableReplicaIdentity -----------
		[DelegateRequestAttribute(1, 28, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableReplicaIdentity(PgAlterTableReplicaIdentity node, TContext ctx)
		{
			// The explicit cast binds this call to the SqlAlterTableAction overload of
			// ExitNodeAlterTableAction. Exit handling for replica-identity nodes is therefore
			// whatever that general hook does, unless this method is overridden.
			ExitNodeAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		//----------- PgAlterTableSetLogged -----------
		[DelegateRequestAttribute(1, 29, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetLogged(PgAlterTableSetLogged node, TContext ctx)
		{
			// The cast selects the SqlAlterTableAction overload of VisitAlterTableAction, so a SET
			// LOGGED node is visited exactly like any other table action.
			VisitAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		/// <summary>
		/// The five SetLogged hooks share the same second attribute argument and differ only in the
		/// VisitorRequest value. The attribute is the only part of each method that names its
		/// stage, so keep the pairing intact when adding or editing hooks.
		/// </summary>
		[DelegateRequestAttribute(1, 29, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetLogged(PgAlterTableSetLogged node, TContext ctx)
		{
			// This call passes the node without a cast. The compiler binds it to the most specific
			// BeforeChildrenAlterTableAction overload that the node's type converts to.
			BeforeChildrenAlterTableAction(node, ctx);
		}
		/// <summary>
		/// AfterChildren is declared separately from ExitNode, so each of the two stages can be
		/// overridden on its own for this node type.
		/// </summary>
		[DelegateRequestAttribute(1, 29, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetLogged(PgAlterTableSetLogged node, TContext ctx)
		{
			// Overriding the general AfterChildrenAlterTableAction changes this stage for every
			// action node in this class that forwards to it. Overriding this method changes it for
			// SetLogged nodes only.
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 29, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetLogged(PgAlterTableSetLogged node, TContext ctx)
		{
			// Enter handling adds no SET LOGGED specific state to ctx. Whatever the general action
			// hook records is all that this stage produces.
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 29, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetLogged(PgAlterTableSetLogged node, TContext ctx)
		{
			// Together with the other four stages, this method completes the default mapping of
			// SetLogged onto the generic table-action hooks.
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgAlterTableSetResetStorageParameter -----------
		[DelegateRequestAttribute(1, 30, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetResetStorageParameter(PgAlterTableSetResetStorageParameter node, TContext ctx)
		{
			// Storage-parameter SET/RESET nodes get no dedicated visit logic. They are visited
			// through the shared table-action hook, so any change there reaches them too.
			VisitAlterTableAction(node, ctx);
		}
		/// <summary>
		/// This node type uses its own second attribute argument, one higher than SetLogged's. Each
		/// node type in this class takes the next value.
		/// </summary>
		[DelegateRequestAttribute(1, 30, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetResetStorageParameter(PgAlterTableSetResetStorageParameter node, TContext ctx)
		{
			// The node's children are not inspected here. Only the general hook sees them, and
			// only through the node it receives.
			BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 30, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetResetStorageParameter(PgAlterTableSetResetStorageParameter node, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 30, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetResetStorageParameter(PgAlterTableSetResetStorageParameter node, TContext ctx)
		{
			// The same ctx instance is handed on unchanged, so anything the general hook stores in
			// it stays visible to the later stages of this node.
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 30, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetResetStorageParameter(PgAlterTableSetResetStorageParameter node, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgAlterTableSetSchema -----------
		[DelegateRequestAttribute(1, 31, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetSchema(PgAlterTableSetSchema node, TContext ctx)
		{
			// A SET SCHEMA action forwards to VisitAlterTableAction like the other actions above.
			// Overriding this method is the place for schema-specific handling.
			VisitAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 31, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetSchema(PgAlterTableSetSchema node, TContext ctx)
		{
			// The default handling before children is the generic action hook. No schema-specific
			// work happens at this stage.
			BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 31, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetSchema(PgAlterTableSetSchema node, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 31, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetSchema(PgAlterTableSetSchema node, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 31, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetSchema(PgAlterTableSetSchema node, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgAlterTableSetTablespace -----------
		[DelegateRequestAttribute(1, 32, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetTablespace(PgAlterTableSetTablespace node, TContext ctx)
		{
			// SET TABLESPACE is treated as an ordinary table action here. It differs from
			// PgAlterTableTablespaceStatement further down, which is routed to the statement hooks
			// instead.
			VisitAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 32, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetTablespace(PgAlterTableSetTablespace node, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 32, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetTablespace(PgAlterTableSetTablespace node, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 32, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetTablespace(PgAlterTableSetTablespace node, TContext ctx)
		{
			// The enter stage for tablespace actions adds nothing beyond what
			// EnterNodeAlterTableAction does.
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 32, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetTablespace(PgAlterTableSetTablespace node, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgAlterTableSetWithout -----------
		[DelegateRequestAttribute(1, 33, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetWithout(PgAlterTableSetWithout node, TContext ctx)
		{
			// SET WITHOUT nodes reuse the generic action visit. They keep their own attribute
			// number so they can still be overridden separately.
			VisitAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 33, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetWithout(PgAlterTableSetWithout node, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 33, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetWithout(PgAlterTableSetWithout node, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 33, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetWithout(PgAlterTableSetWithout node, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 33, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetWithout(PgAlterTableSetWithout node, TContext ctx)
		{
			// The exit stage only forwards. Any cleanup belongs in ExitNodeAlterTableAction or in
			// an override of this method.
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgAlterTableStatement -----------
		[DelegateRequestAttribute(1, 34, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableStatement(PgAlterTableStatement node, TContext ctx)
		{
			// This method and its target share a name, so the cast to SqlAlterTableStatement is
			// required. Without it, overload resolution would pick this PgAlterTableStatement
			// method again, and the call would recurse until the stack overflows.
			VisitAlterTableStatement((SqlAlterTableStatement)node, ctx);
		}
		[DelegateRequestAttribute(1, 34, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableStatement(PgAlterTableStatement node, TContext ctx)
		{
			// The same cast is needed here, for the same reason: it keeps the call from binding
			// back to this method.
			BeforeChildrenAlterTableStatement((SqlAlterTableStatement)node, ctx);
		}
		[DelegateRequestAttribute(1, 34, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableStatement(PgAlterTableStatement node, TContext ctx)
		{
			// The cast sends the after-children stage to the Sql statement overload instead of
			// back into this method.
			AfterChildrenAlterTableStatement((SqlAlterTableStatement)node, ctx);
		}
		[DelegateRequestAttribute(1, 34, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableStatement(PgAlterTableStatement node, TContext ctx)
		{
			// The cast routes enter handling to the base Sql statement hook and keeps this Pg
			// overload from calling itself.
			EnterNodeAlterTableStatement((SqlAlterTableStatement)node, ctx);
		}
		[DelegateRequestAttribute(1, 34, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableStatement(PgAlterTableStatement node, TContext ctx)
		{
			// Exit handling also goes through the cast to the Sql statement overload; removing the
			// cast would make this method recursive.
			ExitNodeAlterTableStatement((SqlAlterTableStatement)node, ctx);
		}
		//----------- PgAlterTableTablespaceStatement -----------
		[DelegateRequestAttribute(1, 35, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableTablespaceStatement(PgAlterTableTablespaceStatement node, TContext ctx)
		{
			// No cast is used here, so the compiler binds to the most specific
			// VisitAlterTableStatement overload for this node's static type. If that is the Pg
			// overload, its cast then forwards the call on to the Sql one.
			VisitAlterTableStatement(node, ctx);
		}
		[DelegateRequestAttribute(1, 35, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableTablespaceStatement(PgAlterTableTablespaceStatement node, TContext ctx)
		{
			// The tablespace statement shares every stage with ordinary ALTER TABLE statements
			// unless this method is overridden.
			BeforeChildrenAlterTableStatement(node, ctx);
		}
		[DelegateRequestAttribute(1, 35, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableTablespaceStatement(PgAlterTableTablespaceStatement node, TContext ctx)
		{
			AfterChildrenAlterTableStatement(node, ctx);
		}
		[DelegateRequestAttribute(1, 35, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableTablespaceStatement(PgAlterTableTablespaceStatement node, TContext ctx)
		{
			EnterNodeAlterTableStatement(node, ctx);
		}
		[DelegateRequestAttribute(1, 35, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableTablespaceStatement(PgAlterTableTablespaceStatement node, TContext ctx)
		{
			ExitNodeAlterTableStatement(node, ctx);
		}
		//----------- PgAlterTableValidateConstraint -----------
		[DelegateRequestAttribute(1, 36, VisitorRequest.Visit)]
		protected virtual void VisitAlterTableValidateConstraint(PgAlterTableValidateConstraint node, TContext ctx)
		{
			// VALIDATE CONSTRAINT is visited as a plain table action. Any constraint-specific
			// logic must be added by overriding this hook.
			VisitAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 36, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableValidateConstraint(PgAlterTableValidateConstraint node, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 36, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableValidateConstraint(PgAlterTableValidateConstraint node, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 36, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableValidateConstraint(PgAlterTableValidateConstraint node, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 36, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableValidateConstraint(PgAlterTableValidateConstraint node, TContext ctx)
		{
			// Exit forwards to the general action hook, matching the other action nodes in this
			// class.
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgDependsOnExtension -----------
		[DelegateRequestAttribute(1, 37, VisitorRequest.Visit)]
		protected virtual void VisitDependsOnExtension(PgDependsOnExtension node, TContext ctx)
		{
			// PgDependsOnExtension goes to the Compound hooks rather than the table-action ones.
			// It therefore receives only the generic compound handling at every stage.
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 37, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDependsOnExtension(PgDependsOnExtension node, TContext ctx)
		{
			// The compound before-children hook runs for this node. Overriding
			// BeforeChildrenCompound also changes what happens here.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 37, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDependsOnExtension(PgDependsOnExtension node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 37, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDependsOnExtension(PgDependsOnExtension node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 37, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDependsOnExtension(PgDependsOnExtension node, TContext ctx)
		{
			// Exit is again routed to the compound hook, so all five DependsOnExtension stages
			// stay consistent with the compound stages.
			ExitNodeCompound(node, ctx);
		}
		//----------- PgDropGenerationExpressionClause -----------
		[DelegateRequestAttribute(1, 38, VisitorRequest.Visit)]
		protected virtual void VisitDropGenerationExpressionClause(PgDropGenerationExpressionClause node, TContext ctx)
		{
			// The name is the same as the Sql hook's, so the cast is what sends the call to
			// SqlDropGenerationExpressionClause. Removing it would make the method call itself
			// without end.
			VisitDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 38, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropGenerationExpressionClause(PgDropGenerationExpressionClause node, TContext ctx)
		{
			BeforeChildrenDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 38, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropGenerationExpressionClause(PgDropGenerationExpressionClause node, TContext ctx)
		{
			AfterChildrenDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 38, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropGenerationExpressionClause(PgDropGenerationExpressionClause node, TContext ctx)
		{
			EnterNodeDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 38, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropGenerationExpressionClause(PgDropGenerationExpressionClause node, TContext ctx)
		{
			ExitNodeDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx);
		}
		//----------- PgDropIdentityPropertyClause -----------
		[DelegateRequestAttribute(1, 39, VisitorRequest.Visit)]
		protected virtual void VisitDropIdentityPropertyClause(PgDropIdentityPropertyClause node, TContext ctx)
		{
			// The cast to SqlDropIdentityPropertyClause stops this same-named hook from recursing
			// and delegates the visit to the Sql version.
			VisitDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 39, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropIdentityPropertyClause(PgDropIdentityPropertyClause node, TContext ctx)
		{
			BeforeChildrenDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 39, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropIdentityPropertyClause(PgDropIdentityPropertyClause node, TContext ctx)
		{
			AfterChildrenDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 39, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropIdentityPropertyClause(PgDropIdentityPropertyClause node, TContext ctx)
		{
			EnterNodeDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx);
		}
		[DelegateRequestAttribute(1, 39, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropIdentityPropertyClause(PgDropIdentityPropertyClause node, TContext ctx)
		{
			ExitNodeDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx);
		}
		//----------- PgDropTableConstraintDefinition -----------
		[DelegateRequestAttribute(1, 40, VisitorRequest.Visit)]
		protected virtual void VisitDropTableConstraintDefinition(PgDropTableConstraintDefinition node, TContext ctx)
		{
			// The cast to SqlDropTableConstraintDefinition selects the Sql overload. Without it,
			// overload resolution would return to this method.
			VisitDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx);
		}
		[DelegateRequestAttribute(1, 40, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropTableConstraintDefinition(PgDropTableConstraintDefinition node, TContext ctx)
		{
			BeforeChildrenDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx);
		}
		[DelegateRequestAttribute(1, 40, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropTableConstraintDefinition(PgDropTableConstraintDefinition node, TContext ctx)
		{
			AfterChildrenDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx);
		}
		[DelegateRequestAttribute(1, 40, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropTableConstraintDefinition(PgDropTableConstraintDefinition node, TContext ctx)
		{
			// Like the other Drop hooks, the enter stage relies on the cast to reach the Sql
			// implementation.
			EnterNodeDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx);
		}
		[DelegateRequestAttribute(1, 40, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropTableConstraintDefinition(PgDropTableConstraintDefinition node, TContext ctx)
		{
			ExitNodeDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx);
		}
		//----------- PgEnableDisableReplicaAlways -----------
		[DelegateRequestAttribute(1, 41, VisitorRequest.Visit)]
		protected virtual void VisitEnableDisableReplicaAlways(PgEnableDisableReplicaAlways node, TContext ctx)
		{
			// PgEnableDisableReplicaAlways is handled as an ordinary table action at every stage.
			VisitAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 41, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEnableDisableReplicaAlways(PgEnableDisableReplicaAlways node, TContext ctx)
		{
			BeforeChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 41, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEnableDisableReplicaAlways(PgEnableDisableReplicaAlways node, TContext ctx)
		{
			AfterChildrenAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 41, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEnableDisableReplicaAlways(PgEnableDisableReplicaAlways node, TContext ctx)
		{
			EnterNodeAlterTableAction(node, ctx);
		}
		[DelegateRequestAttribute(1, 41, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEnableDisableReplicaAlways(PgEnableDisableReplicaAlways node, TContext ctx)
		{
			ExitNodeAlterTableAction(node, ctx);
		}
		//----------- PgOwnerTo -----------
		[DelegateRequestAttribute(1, 42, VisitorRequest.Visit)]
		protected virtual void VisitOwnerTo(PgOwnerTo node, TContext ctx)
		{
			// PgOwnerTo is visited through the generic compound hook, the same route
			// PgDependsOnExtension uses.
			VisitCompound(node, ctx);
		}
	}
}
