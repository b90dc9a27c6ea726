/*
 * Routes the hooks for PostgreSQL-specific AST nodes to the more general hooks of the SQL delegate
 * provider, so each Pg node is handled like its ANSI or generic counterpart unless a subclass
 * overrides it. Every method carries a DelegateRequest attribute naming one VisitorRequest phase
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) and passes the same node and
 * context to the matching phase of one base hook. The hooks for one node type share the same
 * second attribute argument. Forwarding takes two forms: a direct call to a differently named hook
 * such as the Compound, Operator, Stat, DeleteStatement or ForUpdate ones, or a cast to the Sql
 * node type to select a same-named overload. No state is kept here; ctx is passed through
 * untouched.
 */
namespace Miberia.Pg.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The column compression node's exit hook defers to ExitNodeCompound, so an override of that
    /// generic hook also reaches this node unless this method is overridden as well.
    /// </summary>
    [DelegateRequest(1, 266, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnCompression(PgColumnCompression node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Column storage has no dedicated base hook, so all five of its phases fall through to the
    /// generic Compound hooks. Because each method is virtual, a subclass can override just one
    /// phase for this node and leave the other four on the generic path.
    /// </summary>
    [DelegateRequest(1, 267, VisitorRequest.Visit)]
    protected virtual void VisitColumnStorage(PgColumnStorage node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// Each phase forwards to the same phase of the generic hook, for example BeforeChildren to
    /// BeforeChildrenCompound, so base logic runs at the matching point for this node.
    /// </summary>
    [DelegateRequest(1, 267, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnStorage(PgColumnStorage node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 267, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnStorage(PgColumnStorage node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 267, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnStorage(PgColumnStorage node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 267, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnStorage(PgColumnStorage node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The cast to SqlCommonTableExpression is what makes this a forward rather than a self-call.
    /// Without it, overload resolution would pick this exact PgCommonTableExpression overload as
    /// the best match, and the method would call itself until the stack overflowed. With the cast,
    /// the call binds to the base overload that takes the Sql node type.
    /// </summary>
    [DelegateRequest(1, 268, VisitorRequest.Visit)]
    protected virtual void VisitCommonTableExpression(PgCommonTableExpression node, TContext ctx) => VisitCommonTableExpression((SqlCommonTableExpression)node, ctx);

    /// <summary>
    /// Like the Visit hook, this phase and the three below rely on the cast to reach the Sql
    /// overload; removing any of these casts turns that method into endless recursion.
    /// </summary>
    [DelegateRequest(1, 268, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonTableExpression(PgCommonTableExpression node, TContext ctx) => BeforeChildrenCommonTableExpression((SqlCommonTableExpression)node, ctx);

    [DelegateRequest(1, 268, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonTableExpression(PgCommonTableExpression node, TContext ctx) => AfterChildrenCommonTableExpression((SqlCommonTableExpression)node, ctx);

    [DelegateRequest(1, 268, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonTableExpression(PgCommonTableExpression node, TContext ctx) => EnterNodeCommonTableExpression((SqlCommonTableExpression)node, ctx);

    [DelegateRequest(1, 268, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonTableExpression(PgCommonTableExpression node, TContext ctx) => ExitNodeCommonTableExpression((SqlCommonTableExpression)node, ctx);

    /// <summary>
    /// The compound assignment operator is routed to the generic Operator hooks rather than the
    /// Compound ones, so any handler that overrides VisitOperator or its sibling phases also sees
    /// these Pg nodes.
    /// </summary>
    [DelegateRequest(1, 421, VisitorRequest.Visit)]
    protected virtual void VisitCompoundAssignmentOperator(PgCompoundAssignmentOperator node, TContext ctx) => VisitOperator(node, ctx);

    [DelegateRequest(1, 421, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompoundAssignmentOperator(PgCompoundAssignmentOperator node, TContext ctx) => BeforeChildrenOperator(node, ctx);

    [DelegateRequest(1, 421, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompoundAssignmentOperator(PgCompoundAssignmentOperator node, TContext ctx) => AfterChildrenOperator(node, ctx);

    [DelegateRequest(1, 421, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompoundAssignmentOperator(PgCompoundAssignmentOperator node, TContext ctx) => EnterNodeOperator(node, ctx);

    [DelegateRequest(1, 421, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompoundAssignmentOperator(PgCompoundAssignmentOperator node, TContext ctx) => ExitNodeOperator(node, ctx);

    /// <summary>
    /// The configuration parameter clause has no ANSI counterpart here and is treated as a plain
    /// compound node in every phase.
    /// </summary>
    [DelegateRequest(1, 269, VisitorRequest.Visit)]
    protected virtual void VisitConfigurationParameterClause(PgConfigurationParameterClause node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConfigurationParameterClause(PgConfigurationParameterClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConfigurationParameterClause(PgConfigurationParameterClause node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConfigurationParameterClause(PgConfigurationParameterClause node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConfigurationParameterClause(PgConfigurationParameterClause node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Conflict actions get no special handling at this level; all five phases defer to the
    /// Compound hooks, so specific behaviour must come from overriding these methods.
    /// </summary>
    [DelegateRequest(1, 270, VisitorRequest.Visit)]
    protected virtual void VisitConflictAction(PgConflictAction node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConflictAction(PgConflictAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConflictAction(PgConflictAction node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConflictAction(PgConflictAction node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConflictAction(PgConflictAction node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Conflict targets follow the same Compound routing as conflict actions; the two are
    /// independent, so overriding one node's hooks leaves the other's unchanged.
    /// </summary>
    [DelegateRequest(1, 271, VisitorRequest.Visit)]
    protected virtual void VisitConflictTarget(PgConflictTarget node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConflictTarget(PgConflictTarget node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConflictTarget(PgConflictTarget node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConflictTarget(PgConflictTarget node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConflictTarget(PgConflictTarget node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The cast to SqlCreateDatabase selects the base overload with the same name. Without it, this
    /// method would bind to itself and recurse.
    /// </summary>
    [DelegateRequest(1, 272, VisitorRequest.Visit)]
    protected virtual void VisitCreateDatabase(PgCreateDatabase node, TContext ctx) => VisitCreateDatabase((SqlCreateDatabase)node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateDatabase(PgCreateDatabase node, TContext ctx) => BeforeChildrenCreateDatabase((SqlCreateDatabase)node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateDatabase(PgCreateDatabase node, TContext ctx) => AfterChildrenCreateDatabase((SqlCreateDatabase)node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateDatabase(PgCreateDatabase node, TContext ctx) => EnterNodeCreateDatabase((SqlCreateDatabase)node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateDatabase(PgCreateDatabase node, TContext ctx) => ExitNodeCreateDatabase((SqlCreateDatabase)node, ctx);

    /// <summary>
    /// PgDelete is forwarded to the DeleteStatement hooks. Because the target method has a
    /// different name, no cast is needed, and code written against the generic delete statement
    /// also runs for the Pg node.
    /// </summary>
    [DelegateRequest(1, 273, VisitorRequest.Visit)]
    protected virtual void VisitDelete(PgDelete node, TContext ctx) => VisitDeleteStatement(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelete(PgDelete node, TContext ctx) => BeforeChildrenDeleteStatement(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelete(PgDelete node, TContext ctx) => AfterChildrenDeleteStatement(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelete(PgDelete node, TContext ctx) => EnterNodeDeleteStatement(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelete(PgDelete node, TContext ctx) => ExitNodeDeleteStatement(node, ctx);

    /// <summary>
    /// A DO statement is routed to the generic Stat hooks, the same path used for
    /// PgForQueryOrExecute below, so a Stat override affects both unless either is overridden
    /// directly.
    /// </summary>
    [DelegateRequest(1, 274, VisitorRequest.Visit)]
    protected virtual void VisitDoStatement(PgDoStatement node, TContext ctx) => VisitStat(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDoStatement(PgDoStatement node, TContext ctx) => BeforeChildrenStat(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDoStatement(PgDoStatement node, TContext ctx) => AfterChildrenStat(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDoStatement(PgDoStatement node, TContext ctx) => EnterNodeStat(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDoStatement(PgDoStatement node, TContext ctx) => ExitNodeStat(node, ctx);

    /// <summary>
    /// Same cast-to-base pattern as the other same-named forwards; the cast to SqlDropFunction
    /// keeps each of these five methods from calling itself.
    /// </summary>
    [DelegateRequest(1, 275, VisitorRequest.Visit)]
    protected virtual void VisitDropFunction(PgDropFunction node, TContext ctx) => VisitDropFunction((SqlDropFunction)node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropFunction(PgDropFunction node, TContext ctx) => BeforeChildrenDropFunction((SqlDropFunction)node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropFunction(PgDropFunction node, TContext ctx) => AfterChildrenDropFunction((SqlDropFunction)node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropFunction(PgDropFunction node, TContext ctx) => EnterNodeDropFunction((SqlDropFunction)node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropFunction(PgDropFunction node, TContext ctx) => ExitNodeDropFunction((SqlDropFunction)node, ctx);

    /// <summary>
    /// The cast to SqlDropIndex selects the base drop index overload in each phase; dropping the
    /// cast would make the call resolve back to this PgDropIndex method.
    /// </summary>
    [DelegateRequest(1, 276, VisitorRequest.Visit)]
    protected virtual void VisitDropIndex(PgDropIndex node, TContext ctx) => VisitDropIndex((SqlDropIndex)node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropIndex(PgDropIndex node, TContext ctx) => BeforeChildrenDropIndex((SqlDropIndex)node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropIndex(PgDropIndex node, TContext ctx) => AfterChildrenDropIndex((SqlDropIndex)node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropIndex(PgDropIndex node, TContext ctx) => EnterNodeDropIndex((SqlDropIndex)node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropIndex(PgDropIndex node, TContext ctx) => ExitNodeDropIndex((SqlDropIndex)node, ctx);

    /// <summary>
    /// The drop procedure hooks use the same cast-based forwarding, here to the SqlDropProcedure
    /// overloads.
    /// </summary>
    [DelegateRequest(1, 277, VisitorRequest.Visit)]
    protected virtual void VisitDropProcedure(PgDropProcedure node, TContext ctx) => VisitDropProcedure((SqlDropProcedure)node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropProcedure(PgDropProcedure node, TContext ctx) => BeforeChildrenDropProcedure((SqlDropProcedure)node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropProcedure(PgDropProcedure node, TContext ctx) => AfterChildrenDropProcedure((SqlDropProcedure)node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropProcedure(PgDropProcedure node, TContext ctx) => EnterNodeDropProcedure((SqlDropProcedure)node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropProcedure(PgDropProcedure node, TContext ctx) => ExitNodeDropProcedure((SqlDropProcedure)node, ctx);

    /// <summary>
    /// The cast to SqlExprByQuery is needed for the same reason as the other same-named forwards:
    /// the uncast call would resolve to this Pg overload and recurse.
    /// </summary>
    [DelegateRequest(1, 278, VisitorRequest.Visit)]
    protected virtual void VisitExprByQuery(PgExprByQuery node, TContext ctx) => VisitExprByQuery((SqlExprByQuery)node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprByQuery(PgExprByQuery node, TContext ctx) => BeforeChildrenExprByQuery((SqlExprByQuery)node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprByQuery(PgExprByQuery node, TContext ctx) => AfterChildrenExprByQuery((SqlExprByQuery)node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprByQuery(PgExprByQuery node, TContext ctx) => EnterNodeExprByQuery((SqlExprByQuery)node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprByQuery(PgExprByQuery node, TContext ctx) => ExitNodeExprByQuery((SqlExprByQuery)node, ctx);

    /// <summary>
    /// The Pg locking clause is mapped onto the ForUpdate hooks, so logic written for the generic
    /// FOR UPDATE node also runs for this node in every phase.
    /// </summary>
    [DelegateRequest(1, 279, VisitorRequest.Visit)]
    protected virtual void VisitForLockingClause(PgForLockingClause node, TContext ctx) => VisitForUpdate(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForLockingClause(PgForLockingClause node, TContext ctx) => BeforeChildrenForUpdate(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForLockingClause(PgForLockingClause node, TContext ctx) => AfterChildrenForUpdate(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForLockingClause(PgForLockingClause node, TContext ctx) => EnterNodeForUpdate(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForLockingClause(PgForLockingClause node, TContext ctx) => ExitNodeForUpdate(node, ctx);

    /// <summary>
    /// The FOR loop over a query or EXECUTE result is treated as a generic statement. The Visit,
    /// BeforeChildren and AfterChildren phases forward to the matching Stat hooks.
    /// </summary>
    [DelegateRequest(1, 280, VisitorRequest.Visit)]
    protected virtual void VisitForQueryOrExecute(PgForQueryOrExecute node, TContext ctx) => VisitStat(node, ctx);

    /// <summary>
    /// Before the loop's children are walked, this hook runs BeforeChildrenStat. Override it here
    /// to act on this node alone without changing the shared statement behaviour.
    /// </summary>
    [DelegateRequest(1, 280, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForQueryOrExecute(PgForQueryOrExecute node, TContext ctx) => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// The after-children phase forwards to AfterChildrenStat, mirroring the before-children hook,
    /// so per-statement bookkeeping opened by the base hook is closed for this node as well.
    /// </summary>
    [DelegateRequest(1, 280, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForQueryOrExecute(PgForQueryOrExecute node, TContext ctx) => AfterChildrenStat(node, ctx);
}
