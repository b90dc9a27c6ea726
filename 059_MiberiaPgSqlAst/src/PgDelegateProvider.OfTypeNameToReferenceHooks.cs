/*
 * Maps each Postgres-specific AST node type to the visitor hooks that the shared SQL delegate
 * provider already defines for a more general node category, such as compound nodes, table
 * contents sources, table scopes, constraints, view specifications and open statements. Each
 * method carries a DelegateRequest attribute naming one VisitorRequest kind, and it does nothing
 * but forward the node and the context to the matching hook of that category. A subclass can
 * therefore override one node type's hook for one request kind and leave every other node routed
 * as before. The hooks keep no state of their own; any state lives in the TContext passed through
 * every call.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Base Postgres delegate provider.
/// </summary>
/// <typeparam name="TContext">Delegate generation context type.</typeparam>
public abstract partial class PgDelegateProvider<TContext>
	: SqlDelegateProvider<TContext>
{

	/// <summary>
	/// PgNullsClause hooks forward to the Compound category, so a nulls clause behaves like any
	/// compound node unless a subclass overrides one of these methods. All three share the second
	/// attribute argument 166, and each later node type in this class gets its own consecutive
	/// value that all of its hooks share.
	/// </summary>
	[DelegateRequest(1, 166, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNullsClause(PgNullsClause node, TContext ctx)
	{
		// The node goes through without a cast because the Compound hook's parameter already
		// accepts a PgNullsClause, and the overload cannot resolve back to this method because the
		// names differ.
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 166, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNullsClause(PgNullsClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 166, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNullsClause(PgNullsClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// PgOfTypeName is routed to the TableContentsSource hooks, not Compound. Any behaviour a
	/// subclass gives to table contents sources therefore reaches this node as well.
	/// </summary>
	[DelegateRequest(1, 167, VisitorRequest.Visit)]
	protected virtual void VisitOfTypeName(PgOfTypeName node, TContext ctx)
	{
		VisitTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 167, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOfTypeName(PgOfTypeName node, TContext ctx)
	{
		BeforeChildrenTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 167, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOfTypeName(PgOfTypeName node, TContext ctx)
	{
		AfterChildrenTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 167, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOfTypeName(PgOfTypeName node, TContext ctx)
	{
		EnterNodeTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 167, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOfTypeName(PgOfTypeName node, TContext ctx)
	{
		ExitNodeTableContentsSource(node, ctx);
	}

	/// <summary>
	/// PgPartitionOf shares the TableContentsSource routing with PgOfTypeName. Overriding a
	/// TableContentsSource hook changes both node types, while overriding a PartitionOf hook
	/// changes only this one.
	/// </summary>
	[DelegateRequest(1, 168, VisitorRequest.Visit)]
	protected virtual void VisitPartitionOf(PgPartitionOf node, TContext ctx)
	{
		VisitTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 168, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPartitionOf(PgPartitionOf node, TContext ctx)
	{
		BeforeChildrenTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 168, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPartitionOf(PgPartitionOf node, TContext ctx)
	{
		AfterChildrenTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 168, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePartitionOf(PgPartitionOf node, TContext ctx)
	{
		EnterNodeTableContentsSource(node, ctx);
	}

	[DelegateRequest(1, 168, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePartitionOf(PgPartitionOf node, TContext ctx)
	{
		ExitNodeTableContentsSource(node, ctx);
	}

	/// <summary>
	/// PgUnloggedTableScope is handled through the TableScope hooks, so for every request kind it
	/// gets whatever the shared provider or a subclass does for table scopes.
	/// </summary>
	[DelegateRequest(1, 169, VisitorRequest.Visit)]
	protected virtual void VisitUnloggedTableScope(PgUnloggedTableScope node, TContext ctx)
	{
		VisitTableScope(node, ctx);
	}

	[DelegateRequest(1, 169, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUnloggedTableScope(PgUnloggedTableScope node, TContext ctx)
	{
		BeforeChildrenTableScope(node, ctx);
	}

	[DelegateRequest(1, 169, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUnloggedTableScope(PgUnloggedTableScope node, TContext ctx)
	{
		AfterChildrenTableScope(node, ctx);
	}

	[DelegateRequest(1, 169, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUnloggedTableScope(PgUnloggedTableScope node, TContext ctx)
	{
		EnterNodeTableScope(node, ctx);
	}

	[DelegateRequest(1, 169, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUnloggedTableScope(PgUnloggedTableScope node, TContext ctx)
	{
		ExitNodeTableScope(node, ctx);
	}

	/// <summary>
	/// PgWithOptions falls back to the Compound hooks, the same default used by the other Postgres
	/// nodes in this class that have no more specific category.
	/// </summary>
	[DelegateRequest(1, 170, VisitorRequest.Visit)]
	protected virtual void VisitWithOptions(PgWithOptions node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 170, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithOptions(PgWithOptions node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 170, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithOptions(PgWithOptions node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 170, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithOptions(PgWithOptions node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 170, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithOptions(PgWithOptions node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// PgCheckTableConstraint forwards to the CheckConstraintDefinition hooks. Code that already
	/// handles check constraints sees these Postgres table-level checks without extra wiring.
	/// </summary>
	[DelegateRequest(1, 171, VisitorRequest.Visit)]
	protected virtual void VisitCheckTableConstraint(PgCheckTableConstraint node, TContext ctx)
	{
		VisitCheckConstraintDefinition(node, ctx);
	}

	[DelegateRequest(1, 171, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCheckTableConstraint(PgCheckTableConstraint node, TContext ctx)
	{
		BeforeChildrenCheckConstraintDefinition(node, ctx);
	}

	[DelegateRequest(1, 171, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCheckTableConstraint(PgCheckTableConstraint node, TContext ctx)
	{
		AfterChildrenCheckConstraintDefinition(node, ctx);
	}

	[DelegateRequest(1, 171, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCheckTableConstraint(PgCheckTableConstraint node, TContext ctx)
	{
		EnterNodeCheckConstraintDefinition(node, ctx);
	}

	[DelegateRequest(1, 171, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCheckTableConstraint(PgCheckTableConstraint node, TContext ctx)
	{
		ExitNodeCheckConstraintDefinition(node, ctx);
	}

	/// <summary>
	/// PgExcludeBody uses the Compound hooks. The exclude constraint that owns it (173 below) goes
	/// to the TableConstraint hooks instead, so the two get separate handling.
	/// </summary>
	[DelegateRequest(1, 172, VisitorRequest.Visit)]
	protected virtual void VisitExcludeBody(PgExcludeBody node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 172, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExcludeBody(PgExcludeBody node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 172, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExcludeBody(PgExcludeBody node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 172, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExcludeBody(PgExcludeBody node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 172, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExcludeBody(PgExcludeBody node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// PgExcludeConstraintDefinition is routed to the general TableConstraint hooks, not to
	/// CheckConstraintDefinition or UniqueConstraintDefinition.
	/// </summary>
	[DelegateRequest(1, 173, VisitorRequest.Visit)]
	protected virtual void VisitExcludeConstraintDefinition(PgExcludeConstraintDefinition node, TContext ctx)
	{
		VisitTableConstraint(node, ctx);
	}

	[DelegateRequest(1, 173, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExcludeConstraintDefinition(PgExcludeConstraintDefinition node, TContext ctx)
	{
		BeforeChildrenTableConstraint(node, ctx);
	}

	[DelegateRequest(1, 173, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExcludeConstraintDefinition(PgExcludeConstraintDefinition node, TContext ctx)
	{
		AfterChildrenTableConstraint(node, ctx);
	}

	[DelegateRequest(1, 173, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExcludeConstraintDefinition(PgExcludeConstraintDefinition node, TContext ctx)
	{
		EnterNodeTableConstraint(node, ctx);
	}

	[DelegateRequest(1, 173, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExcludeConstraintDefinition(PgExcludeConstraintDefinition node, TContext ctx)
	{
		ExitNodeTableConstraint(node, ctx);
	}

	/// <summary>
	/// These hooks have the same names as the shared provider's hooks for
	/// SqlUniqueConstraintDefinition and differ only in parameter type. Each call therefore needs
	/// an explicit cast to reach the base overload.
	/// </summary>
	[DelegateRequest(1, 174, VisitorRequest.Visit)]
	protected virtual void VisitUniqueConstraintDefinition(PgUniqueConstraintDefinition node, TContext ctx)
	{
		// Without the cast, overload resolution picks this method, because
		// PgUniqueConstraintDefinition is the more specific parameter type. The method would then
		// call itself until the stack overflows. The cast selects the
		// SqlUniqueConstraintDefinition overload.
		VisitUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
	}

	[DelegateRequest(1, 174, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUniqueConstraintDefinition(PgUniqueConstraintDefinition node, TContext ctx)
	{
		// Each of the five unique-constraint hooks needs the same cast. Removing it from any one
		// of them turns that request kind into unbounded recursion.
		BeforeChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
	}

	[DelegateRequest(1, 174, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUniqueConstraintDefinition(PgUniqueConstraintDefinition node, TContext ctx)
	{
		AfterChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
	}

	[DelegateRequest(1, 174, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUniqueConstraintDefinition(PgUniqueConstraintDefinition node, TContext ctx)
	{
		EnterNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
	}

	[DelegateRequest(1, 174, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUniqueConstraintDefinition(PgUniqueConstraintDefinition node, TContext ctx)
	{
		ExitNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
	}

	/// <summary>
	/// PgUsingIndexMethod has no dedicated category here and forwards to the Compound hooks.
	/// </summary>
	[DelegateRequest(1, 175, VisitorRequest.Visit)]
	protected virtual void VisitUsingIndexMethod(PgUsingIndexMethod node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 175, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUsingIndexMethod(PgUsingIndexMethod node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 175, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUsingIndexMethod(PgUsingIndexMethod node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 175, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUsingIndexMethod(PgUsingIndexMethod node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 175, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUsingIndexMethod(PgUsingIndexMethod node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// PgCreateUser is also treated as a plain compound node. Any statement-specific behaviour has
	/// to come from overriding these five methods.
	/// </summary>
	[DelegateRequest(1, 176, VisitorRequest.Visit)]
	protected virtual void VisitCreateUser(PgCreateUser node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 176, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateUser(PgCreateUser node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 176, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateUser(PgCreateUser node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 176, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateUser(PgCreateUser node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 176, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateUser(PgCreateUser node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// PgWithViewParameters forwards to the ViewSpecification hooks, so it is processed wherever a
	/// view specification would be.
	/// </summary>
	[DelegateRequest(1, 177, VisitorRequest.Visit)]
	protected virtual void VisitWithViewParameters(PgWithViewParameters node, TContext ctx)
	{
		VisitViewSpecification(node, ctx);
	}

	[DelegateRequest(1, 177, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithViewParameters(PgWithViewParameters node, TContext ctx)
	{
		BeforeChildrenViewSpecification(node, ctx);
	}

	[DelegateRequest(1, 177, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithViewParameters(PgWithViewParameters node, TContext ctx)
	{
		AfterChildrenViewSpecification(node, ctx);
	}

	[DelegateRequest(1, 177, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithViewParameters(PgWithViewParameters node, TContext ctx)
	{
		EnterNodeViewSpecification(node, ctx);
	}

	[DelegateRequest(1, 177, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithViewParameters(PgWithViewParameters node, TContext ctx)
	{
		ExitNodeViewSpecification(node, ctx);
	}

	/// <summary>
	/// PgCursorDeclare follows the same-name pattern as the unique constraint above. Its hooks
	/// share names with the SqlCursorDeclare overloads, so every call casts to the base node type.
	/// </summary>
	[DelegateRequest(1, 178, VisitorRequest.Visit)]
	protected virtual void VisitCursorDeclare(PgCursorDeclare node, TContext ctx)
	{
		// The cast to SqlCursorDeclare is what makes this call reach the shared overload. Without
		// it the call resolves to this method again and recurses.
		VisitCursorDeclare((SqlCursorDeclare)node, ctx);
	}

	[DelegateRequest(1, 178, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorDeclare(PgCursorDeclare node, TContext ctx)
	{
		BeforeChildrenCursorDeclare((SqlCursorDeclare)node, ctx);
	}

	[DelegateRequest(1, 178, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorDeclare(PgCursorDeclare node, TContext ctx)
	{
		AfterChildrenCursorDeclare((SqlCursorDeclare)node, ctx);
	}

	[DelegateRequest(1, 178, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorDeclare(PgCursorDeclare node, TContext ctx)
	{
		EnterNodeCursorDeclare((SqlCursorDeclare)node, ctx);
	}

	[DelegateRequest(1, 178, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorDeclare(PgCursorDeclare node, TContext ctx)
	{
		ExitNodeCursorDeclare((SqlCursorDeclare)node, ctx);
	}

	/// <summary>
	/// PgCursorOpen is routed to the OpenStatement hooks, not to any cursor-specific category.
	/// </summary>
	[DelegateRequest(1, 179, VisitorRequest.Visit)]
	protected virtual void VisitCursorOpen(PgCursorOpen node, TContext ctx)
	{
		VisitOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 179, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorOpen(PgCursorOpen node, TContext ctx)
	{
		BeforeChildrenOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 179, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorOpen(PgCursorOpen node, TContext ctx)
	{
		AfterChildrenOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 179, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorOpen(PgCursorOpen node, TContext ctx)
	{
		EnterNodeOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 179, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorOpen(PgCursorOpen node, TContext ctx)
	{
		ExitNodeOpenStatement(node, ctx);
	}

	/// <summary>
	/// PgCursorOpenBound shares the OpenStatement routing with PgCursorOpen, so both open forms get
	/// identical default handling. A subclass can tell them apart only by overriding these
	/// node-specific hooks.
	/// </summary>
	[DelegateRequest(1, 180, VisitorRequest.Visit)]
	protected virtual void VisitCursorOpenBound(PgCursorOpenBound node, TContext ctx)
	{
		VisitOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 180, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorOpenBound(PgCursorOpenBound node, TContext ctx)
	{
		BeforeChildrenOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 180, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorOpenBound(PgCursorOpenBound node, TContext ctx)
	{
		AfterChildrenOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 180, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorOpenBound(PgCursorOpenBound node, TContext ctx)
	{
		EnterNodeOpenStatement(node, ctx);
	}

	[DelegateRequest(1, 180, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorOpenBound(PgCursorOpenBound node, TContext ctx)
	{
		ExitNodeOpenStatement(node, ctx);
	}

	/// <summary>
	/// PgCursorOpenBoundValue is not an open statement in this mapping. It forwards to the Compound
	/// hooks, unlike PgCursorOpenBound at 180.
	/// </summary>
	[DelegateRequest(1, 181, VisitorRequest.Visit)]
	protected virtual void VisitCursorOpenBoundValue(PgCursorOpenBoundValue node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(1, 181, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorOpenBoundValue(PgCursorOpenBoundValue node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 181, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorOpenBoundValue(PgCursorOpenBoundValue node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(1, 181, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorOpenBoundValue(PgCursorOpenBoundValue node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(1, 181, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorOpenBoundValue(PgCursorOpenBoundValue node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// PgReference hooks reuse the SqlReference hook names, so each forward needs the cast shown
	/// here to avoid resolving back to itself.
	/// </summary>
	[DelegateRequest(1, 182, VisitorRequest.Visit)]
	protected virtual void VisitReference(PgReference node, TContext ctx)
	{
		// Casting to SqlReference sends the call to the shared reference hook. Passing the
		// PgReference uncast would select this same method and recurse.
		VisitReference((SqlReference)node, ctx);
	}

	[DelegateRequest(1, 182, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenReference(PgReference node, TContext ctx)
	{
		// Same cast as in VisitReference. It keeps the BeforeChildren request for Postgres
		// references on the shared SqlReference handling.
		BeforeChildrenReference((SqlReference)node, ctx);
	}
}
