/*
 * Maps each visitor phase of a group of Oracle syntax nodes onto the handler for a more general
 * node category, so by default those nodes are processed exactly as that category is. Every method
 * is tagged with a DelegateRequest attribute that pairs a VisitorRequest phase with a number
 * shared by the handlers of one node type, and it passes the node and the caller's context
 * straight through. Most targets are the Compound handlers; the rest go to insert statement body,
 * procedural source body, stat, expression, routine body and clause handlers. Since every handler
 * is virtual, a subclass can change one node type or, by overriding a shared target, every node
 * routed to it.
 */
using System;

using System.Collections.Immutable;
using Zenletia.Common.Visitor;
namespace Miberia.Ora.Sql.Ast
{
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Ends processing of a hierarchical navigation expression the same way as any compound
        /// node; an override that leaves out the base call also skips whatever ExitNodeCompound
        /// does for this node.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1381, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHierNavigationExpression(OraHierNavigationExpression node, TContext ctx)
        {
            // The node keeps its runtime type when passed on, so the compound handler can still
            // recognise it as a hierarchical navigation expression if it needs to.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 1382 ties the next five handlers to the member expression node; each phase
        /// forwards to the compound handler of the same phase, so a member expression behaves like
        /// any other compound node until one of these is overridden.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1382, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMemberExpression(OraMemberExpression node, TContext ctx)
        {
            // No member-expression-specific work happens before the delegation, so an override
            // that calls the base method first and then adds its own steps keeps the compound
            // behaviour intact.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Each handler maps its phase only to the same phase of the target, never to a different
        /// one; keeping BeforeChildren paired with BeforeChildrenCompound preserves the point in
        /// the traversal at which the compound logic runs.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1382, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMemberExpression(OraMemberExpression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Overriding AfterChildrenCompound in a subclass changes this step for member expressions
        /// as well, unless this method is itself overridden without calling its base.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1382, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMemberExpression(OraMemberExpression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry into a member expression is treated as entry into a compound node; code that must
        /// run for member expressions alone belongs in an override of this method, not of
        /// EnterNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1382, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMemberExpression(OraMemberExpression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit pairs with the EnterNode handler above; both go to the compound handlers, so a
        /// member expression is entered and left with the same compound logic.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1382, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMemberExpression(OraMemberExpression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Share clause references, numbered 1383, add no behaviour of their own: all five phases
        /// fall through to the compound handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1383, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitShareClauseRef(OraShareClauseRef node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1383, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShareClauseRef(OraShareClauseRef node, TContext ctx)
        {
            // Because the forwarding is one call deep, a subclass override here fully replaces the
            // compound before-children handling for share clause references unless it calls base.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After-children handling of a share clause reference reaches AfterChildrenCompound with
        /// no intermediate level, unlike call specifications, which pass through the procedural
        /// source body handlers first.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1383, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShareClauseRef(OraShareClauseRef node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1383, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShareClauseRef(OraShareClauseRef node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1383, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShareClauseRef(OraShareClauseRef node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// A MutiTableInsertValue is routed to the insert statement body handlers instead of the
        /// compound ones, so logic a subclass puts on insert statement bodies also runs for this
        /// node unless the handlers below are overridden.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1384, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMutiTableInsertValue(OraMutiTableInsertValue node, TContext ctx)
        {
            // No cast is used here, so this compiles only because OraMutiTableInsertValue converts
            // implicitly to the node type VisitInsertStatementBody accepts.
            VisitInsertStatementBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1384, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMutiTableInsertValue(OraMutiTableInsertValue node, TContext ctx)
        {
            BeforeChildrenInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// Five insert-body targets are used here in place of the compound ones; changing the base
        /// category of this node means switching all five calls together to keep the phases
        /// consistent.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1384, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMutiTableInsertValue(OraMutiTableInsertValue node, TContext ctx)
        {
            // The after-children step mirrors the before-children step above; overriding only one
            // of them leaves the other still delegating to the insert statement body handling.
            AfterChildrenInsertStatementBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1384, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMutiTableInsertValue(OraMutiTableInsertValue node, TContext ctx)
        {
            EnterNodeInsertStatementBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1384, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMutiTableInsertValue(OraMutiTableInsertValue node, TContext ctx)
        {
            ExitNodeInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// PL assignment targets, numbered 1385, are handled in every phase as plain compound
        /// nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1385, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlAssignStatementTarget(OraPlAssignStatementTarget node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1385, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlAssignStatementTarget(OraPlAssignStatementTarget node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1385, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlAssignStatementTarget(OraPlAssignStatementTarget node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1385, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlAssignStatementTarget(OraPlAssignStatementTarget node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1385, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlAssignStatementTarget(OraPlAssignStatementTarget node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Bounds clauses, numbered 1386, likewise delegate every phase to the compound handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1386, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlBoundsClause(OraPlBoundsClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// A bounds clause never reaches insert, statement or expression handling through these
        /// methods; only the compound handlers are called.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1386, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlBoundsClause(OraPlBoundsClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1386, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlBoundsClause(OraPlBoundsClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1386, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlBoundsClause(OraPlBoundsClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1386, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlBoundsClause(OraPlBoundsClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// A call specification goes to the procedural source body handlers defined later in this
        /// class, which in turn go to the routine body handlers, so each phase passes through two
        /// levels. For example, an override of VisitPlProceduralSourceBody that skips its base call
        /// means VisitPlCallSpecification never reaches VisitRoutineBody either.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1387, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCallSpecification(OraPlCallSpecification node, TContext ctx)
        {
            // The call is virtual, so an override of VisitPlProceduralSourceBody in a subclass is
            // picked up here even though VisitPlCallSpecification itself is not overridden.
            VisitPlProceduralSourceBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1387, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCallSpecification(OraPlCallSpecification node, TContext ctx)
        {
            BeforeChildrenPlProceduralSourceBody(node, ctx);
        }

        /// <summary>
        /// Placing call-specification-only logic in this method, rather than in
        /// AfterChildrenPlProceduralSourceBody, keeps it away from nodes that reach
        /// AfterChildrenPlProceduralSourceBody directly instead of through this method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1387, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCallSpecification(OraPlCallSpecification node, TContext ctx)
        {
            AfterChildrenPlProceduralSourceBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1387, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCallSpecification(OraPlCallSpecification node, TContext ctx)
        {
            EnterNodePlProceduralSourceBody(node, ctx);
        }

        /// <summary>
        /// Exit follows the same two-level route: this handler, then
        /// ExitNodePlProceduralSourceBody, then ExitNodeRoutineBody.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1387, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCallSpecification(OraPlCallSpecification node, TContext ctx)
        {
            ExitNodePlProceduralSourceBody(node, ctx);
        }

        /// <summary>
        /// Collection method calls, numbered 1388, are handled as statements in every phase, not as
        /// compound nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1388, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlCollectionMethodCall(OraPlCollectionMethodCall node, TContext ctx)
        {
            // The explicit cast makes SqlStat the argument's static type, so overload resolution
            // for VisitStat is done on SqlStat rather than on OraPlCollectionMethodCall.
            this.VisitStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1388, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlCollectionMethodCall(OraPlCollectionMethodCall node, TContext ctx)
        {
            this.BeforeChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1388, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlCollectionMethodCall(OraPlCollectionMethodCall node, TContext ctx)
        {
            this.AfterChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1388, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlCollectionMethodCall(OraPlCollectionMethodCall node, TContext ctx)
        {
            // Each of the five statement handlers repeats the same cast, so changing the target
            // type means editing all five calls together.
            this.EnterNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1388, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlCollectionMethodCall(OraPlCollectionMethodCall node, TContext ctx)
        {
            this.ExitNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }

        /// <summary>
        /// Cursor attributes, numbered 1389, are treated as expressions and delegate each phase to
        /// the Expr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1389, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlSqlCursorAttribute(OraPlSqlCursorAttribute node, TContext ctx)
        {
            // The node is passed without a cast, relying on an implicit conversion to the
            // parameter type of VisitExpr.
            VisitExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1389, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSqlCursorAttribute(OraPlSqlCursorAttribute node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Every cursor attribute phase goes to the expression category, so an override of
        /// BeforeChildrenExpr or AfterChildrenExpr also covers cursor attributes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1389, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSqlCursorAttribute(OraPlSqlCursorAttribute node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1389, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSqlCursorAttribute(OraPlSqlCursorAttribute node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1389, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSqlCursorAttribute(OraPlSqlCursorAttribute node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Procedural source bodies delegate to the routine body handlers. These five methods are
        /// also the targets of the call specification handlers above, so an override here changes
        /// both node types at once.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1390, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlProceduralSourceBody(OraPlProceduralSourceBody node, TContext ctx)
        {
            VisitRoutineBody(node, ctx);
        }

        /// <summary>
        /// Before-children handling for a procedural source body is also where the call
        /// specification's before-children step ends up, one call later.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1390, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlProceduralSourceBody(OraPlProceduralSourceBody node, TContext ctx)
        {
            BeforeChildrenRoutineBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1390, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlProceduralSourceBody(OraPlProceduralSourceBody node, TContext ctx)
        {
            AfterChildrenRoutineBody(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1390, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlProceduralSourceBody(OraPlProceduralSourceBody node, TContext ctx)
        {
            EnterNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// Exit for a procedural source body is the last step before the routine body handler takes
        /// over, both for this node and for call specifications routed through it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1390, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlProceduralSourceBody(OraPlProceduralSourceBody node, TContext ctx)
        {
            ExitNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// Property clauses, numbered 1391, are routed to the generic clause handlers rather than
        /// to the compound ones.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1391, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlPropertyClause(OraPlPropertyClause node, TContext ctx)
        {
            VisitClause(node, ctx);
        }

        /// <summary>
        /// Unlike most node types in this class, property clauses never reach the compound handlers
        /// directly from here; they reach only the clause handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1391, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPropertyClause(OraPlPropertyClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1391, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPropertyClause(OraPlPropertyClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1391, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPropertyClause(OraPlPropertyClause node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1391, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPropertyClause(OraPlPropertyClause node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// PL into clauses, numbered 1392, are handled as compound nodes in every phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1392, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlIntoClause(OraPlIntoClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1392, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlIntoClause(OraPlIntoClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1392, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlIntoClause(OraPlIntoClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1392, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlIntoClause(OraPlIntoClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1392, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlIntoClause(OraPlIntoClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PL/SQL declarations, numbered 1393, forward every phase to the compound handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1393, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlSqlDeclaration(OraPlSqlDeclaration node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Declarations add no work around the delegation, so any declaration-specific
        /// before-children logic has to be added by overriding this method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1393, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlSqlDeclaration(OraPlSqlDeclaration node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1393, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlSqlDeclaration(OraPlSqlDeclaration node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1393, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlSqlDeclaration(OraPlSqlDeclaration node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1393, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlSqlDeclaration(OraPlSqlDeclaration node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Iteration control, iteration of control value and iteration value nodes, numbered 1394
        /// to 1396, all share the same compound routing, so one override of a compound handler
        /// reaches all three.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1394, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlIterationControl(OraPlIterationControl node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1394, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlIterationControl(OraPlIterationControl node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1394, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlIterationControl(OraPlIterationControl node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1394, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlIterationControl(OraPlIterationControl node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1394, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlIterationControl(OraPlIterationControl node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Iteration-of-control-value nodes are grouped separately from plain iteration values,
        /// numbered 1395 rather than 1396, although both forward to the same compound handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1395, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlIterationOfControlValue(OraPlIterationOfControlValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1395, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlIterationOfControlValue(OraPlIterationOfControlValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1395, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlIterationOfControlValue(OraPlIterationOfControlValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1395, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlIterationOfControlValue(OraPlIterationOfControlValue node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1395, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlIterationOfControlValue(OraPlIterationOfControlValue node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Iteration values follow the same pattern as the two groups above; each phase stays
        /// paired with its compound counterpart.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1396, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlIterationValue(OraPlIterationValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1396, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlIterationValue(OraPlIterationValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1396, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlIterationValue(OraPlIterationValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1396, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlIterationValue(OraPlIterationValue node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1396, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlIterationValue(OraPlIterationValue node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Partition arguments by value, numbered 1397, are compound nodes in every phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1397, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlPartitionArgumentByValue(OraPlPartitionArgumentByValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The before-children step for a partition argument by value is the compound one; no
        /// partition-specific logic runs here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1397, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPartitionArgumentByValue(OraPlPartitionArgumentByValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1397, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPartitionArgumentByValue(OraPlPartitionArgumentByValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1397, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPartitionArgumentByValue(OraPlPartitionArgumentByValue node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1397, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPartitionArgumentByValue(OraPlPartitionArgumentByValue node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Type definitions, numbered 1398, delegate to the compound handlers like most nodes in
        /// this class.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1398, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlTypeDefinition(OraPlTypeDefinition node, TContext ctx)
        {
            // The this qualifier only names the member explicitly; the call binds exactly as the
            // unqualified calls elsewhere in the class do.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1398, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlTypeDefinition(OraPlTypeDefinition node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After children of a type definition, control goes to the compound after-children
        /// handler; an override should call base to keep that behaviour.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1398, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlTypeDefinition(OraPlTypeDefinition node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry into a type definition is the last handler in the class; like the others it adds
        /// nothing before or after the compound call, so overriding it is the way to give type
        /// definitions their own entry behaviour.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1398, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlTypeDefinition(OraPlTypeDefinition node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
    }
}
