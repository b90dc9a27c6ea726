/*
 * Provides default hooks for a delegate-driven tree visitor over Tds syntax nodes. Each node kind
 * gets five protected virtual methods, one per VisitorRequest (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode). Each method is tagged with a DelegateRequest attribute
 * whose first two arguments are shared by all hooks of that kind. Every hook only passes the node
 * and the caller's context to the same-request hook of a broader kind: Compound, Expr, Stat,
 * TptValueExpression or TptAttributeDeclarationType. Unless a subclass overrides a kind's own
 * hook, its behavior comes from that broader handler. These methods keep no state of their own, so
 * anything shared between hooks has to live in the TContext value.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast {
    [DelegateProviderRoot(2, 498)]
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> {
        /// <summary>
        /// TdsUnit's ExitNode hook, which passes the node to the compound exit handler. The
        /// attribute's third argument names the request this method answers, so when copying or
        /// adding hooks keep it in step with the method's name prefix.
        /// </summary>
        [DelegateRequest(2, 308, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(TdsUnit node, TContext ctx)
        {
            // The explicit cast binds the call to the handler taking TdsCompound. A unit leaving
            // the tree is therefore treated like any other compound node unless this method is
            // overridden.
            this.ExitNodeCompound(((TdsCompound)(node)), ctx);
        }
        
        /// <summary>
        /// Start of the TdsTptAdjustUnicode hooks, all tagged 2, 309. Each of the five passes the
        /// node to the compound hook of the same request. Overriding, for example,
        /// EnterNodeCompound therefore also changes what happens for this kind, unless
        /// EnterNodeTptAdjustUnicode itself is overridden.
        /// </summary>
        [DelegateRequest(2, 309, VisitorRequest.Visit)]
        protected virtual void VisitTptAdjustUnicode(TdsTptAdjustUnicode node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 309, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptAdjustUnicode(TdsTptAdjustUnicode node, TContext ctx)
        {
            // The same ctx instance is passed on unchanged, so anything the compound hook records
            // in the context is recorded for this node kind as well.
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 309, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptAdjustUnicode(TdsTptAdjustUnicode node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 309, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptAdjustUnicode(TdsTptAdjustUnicode node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 309, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptAdjustUnicode(TdsTptAdjustUnicode node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptApplyQuerySpec hooks, tagged 2, 310, are routed to the expression handlers rather
        /// than the compound ones. A subclass that overrides VisitExpr or its sibling hooks
        /// therefore also sees query-spec application nodes.
        /// </summary>
        [DelegateRequest(2, 310, VisitorRequest.Visit)]
        protected virtual void VisitTptApplyQuerySpec(TdsTptApplyQuerySpec node, TContext ctx)
        {
            // An override of this method replaces the call to VisitExpr, so the expression logic
            // only runs for this kind if the override calls the base method.
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequest(2, 310, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptApplyQuerySpec(TdsTptApplyQuerySpec node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(2, 310, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptApplyQuerySpec(TdsTptApplyQuerySpec node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(2, 310, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptApplyQuerySpec(TdsTptApplyQuerySpec node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(2, 310, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptApplyQuerySpec(TdsTptApplyQuerySpec node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// TdsTptApplyStatement hooks, tagged 2, 311, go to the statement handlers (VisitStat and
        /// the rest). They are the only hooks in this part of the class to do so. An override of a
        /// Stat hook therefore covers this kind too.
        /// </summary>
        [DelegateRequest(2, 311, VisitorRequest.Visit)]
        protected virtual void VisitTptApplyStatement(TdsTptApplyStatement node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }
        
        [DelegateRequest(2, 311, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptApplyStatement(TdsTptApplyStatement node, TContext ctx)
        {
            // Keep the request matched when changing a forward: BeforeChildren must go to
            // BeforeChildrenStat. Forwarding it to a different request's hook would make this
            // kind's events arrive in the wrong slots of the general handler.
            this.BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequest(2, 311, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptApplyStatement(TdsTptApplyStatement node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequest(2, 311, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptApplyStatement(TdsTptApplyStatement node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        
        [DelegateRequest(2, 311, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptApplyStatement(TdsTptApplyStatement node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        
        /// <summary>
        /// TdsTptApplyToOperator hooks, tagged 2, 312, forward to the TptValueExpression hooks
        /// rather than to a root family. This kind thus inherits whatever those hooks do, including
        /// any further forwarding they perform.
        /// </summary>
        [DelegateRequest(2, 312, VisitorRequest.Visit)]
        protected virtual void VisitTptApplyToOperator(TdsTptApplyToOperator node, TContext ctx)
        {
            // For a Visit on an apply-to operator, control goes first to VisitTptValueExpression.
            // Code meant to run for every value expression, including this one, belongs there.
            this.VisitTptValueExpression(node, ctx);
        }
        
        [DelegateRequest(2, 312, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptApplyToOperator(TdsTptApplyToOperator node, TContext ctx)
        {
            this.BeforeChildrenTptValueExpression(node, ctx);
        }
        
        [DelegateRequest(2, 312, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptApplyToOperator(TdsTptApplyToOperator node, TContext ctx)
        {
            this.AfterChildrenTptValueExpression(node, ctx);
        }
        
        [DelegateRequest(2, 312, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptApplyToOperator(TdsTptApplyToOperator node, TContext ctx)
        {
            this.EnterNodeTptValueExpression(node, ctx);
        }
        
        [DelegateRequest(2, 312, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptApplyToOperator(TdsTptApplyToOperator node, TContext ctx)
        {
            this.ExitNodeTptValueExpression(node, ctx);
        }
        
        /// <summary>
        /// TdsTptArraySupport hooks, tagged 2, 313, each hand the node unchanged to the compound
        /// hook of the same request.
        /// </summary>
        [DelegateRequest(2, 313, VisitorRequest.Visit)]
        protected virtual void VisitTptArraySupport(TdsTptArraySupport node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 313, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptArraySupport(TdsTptArraySupport node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 313, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptArraySupport(TdsTptArraySupport node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 313, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptArraySupport(TdsTptArraySupport node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 313, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptArraySupport(TdsTptArraySupport node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptAsDeferred hooks, tagged 2, 314, follow the compound path. A subclass that only
        /// overrides the compound hooks treats deferred nodes like any other compound.
        /// </summary>
        [DelegateRequest(2, 314, VisitorRequest.Visit)]
        protected virtual void VisitTptAsDeferred(TdsTptAsDeferred node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 314, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptAsDeferred(TdsTptAsDeferred node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 314, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptAsDeferred(TdsTptAsDeferred node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 314, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptAsDeferred(TdsTptAsDeferred node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 314, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptAsDeferred(TdsTptAsDeferred node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptAttributeAssignment hooks, tagged 2, 315, forward to the
        /// TptAttributeDeclarationType hooks below, which in turn forward to the compound ones.
        /// Example: with only VisitCompound overridden, a Visit on an assignment runs
        /// VisitTptAttributeAssignment, then VisitTptAttributeDeclarationType, then the
        /// VisitCompound override.
        /// </summary>
        [DelegateRequest(2, 315, VisitorRequest.Visit)]
        protected virtual void VisitTptAttributeAssignment(TdsTptAttributeAssignment node, TContext ctx)
        {
            // The assignment node is passed where a TdsTptAttributeDeclarationType is expected, so
            // the declaration-type hook and any override of it run for assignments too.
            this.VisitTptAttributeDeclarationType(node, ctx);
        }
        
        [DelegateRequest(2, 315, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptAttributeAssignment(TdsTptAttributeAssignment node, TContext ctx)
        {
            this.BeforeChildrenTptAttributeDeclarationType(node, ctx);
        }
        
        [DelegateRequest(2, 315, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptAttributeAssignment(TdsTptAttributeAssignment node, TContext ctx)
        {
            this.AfterChildrenTptAttributeDeclarationType(node, ctx);
        }
        
        [DelegateRequest(2, 315, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptAttributeAssignment(TdsTptAttributeAssignment node, TContext ctx)
        {
            // Entering an assignment counts as entering a declaration type. Counting or tracking
            // done in EnterNodeTptAttributeDeclarationType therefore includes assignments, unless
            // this hook is overridden to break the chain.
            this.EnterNodeTptAttributeDeclarationType(node, ctx);
        }
        
        [DelegateRequest(2, 315, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptAttributeAssignment(TdsTptAttributeAssignment node, TContext ctx)
        {
            this.ExitNodeTptAttributeDeclarationType(node, ctx);
        }
        
        /// <summary>
        /// TdsTptAttributeAssignmentList hooks, tagged 2, 316, go straight to the compound handlers
        /// and do not pass through the attribute-declaration chain used by the single assignment
        /// above.
        /// </summary>
        [DelegateRequest(2, 316, VisitorRequest.Visit)]
        protected virtual void VisitTptAttributeAssignmentList(TdsTptAttributeAssignmentList node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 316, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptAttributeAssignmentList(TdsTptAttributeAssignmentList node, TContext ctx)
        {
            // Only the list node itself takes this path. Its assignment children are reached
            // through the visitor's normal traversal and run their own hooks.
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 316, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptAttributeAssignmentList(TdsTptAttributeAssignmentList node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 316, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptAttributeAssignmentList(TdsTptAttributeAssignmentList node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 316, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptAttributeAssignmentList(TdsTptAttributeAssignmentList node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptAttributeDeclarationType hooks, tagged 2, 317, forward to the compound handlers.
        /// Because the assignment hooks feed into these, changing one of these forwards also
        /// changes how TdsTptAttributeAssignment nodes are handled.
        /// </summary>
        [DelegateRequest(2, 317, VisitorRequest.Visit)]
        protected virtual void VisitTptAttributeDeclarationType(TdsTptAttributeDeclarationType node, TContext ctx)
        {
            // This is the second step of the assignment chain. An override here that skips the
            // base call stops VisitCompound from running for both declaration types and
            // assignments.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 317, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptAttributeDeclarationType(TdsTptAttributeDeclarationType node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 317, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptAttributeDeclarationType(TdsTptAttributeDeclarationType node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 317, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptAttributeDeclarationType(TdsTptAttributeDeclarationType node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 317, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptAttributeDeclarationType(TdsTptAttributeDeclarationType node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptBracketCount hooks, tagged 2, 318, each pass the node to the compound hook of the
        /// same request.
        /// </summary>
        [DelegateRequest(2, 318, VisitorRequest.Visit)]
        protected virtual void VisitTptBracketCount(TdsTptBracketCount node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 318, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptBracketCount(TdsTptBracketCount node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 318, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptBracketCount(TdsTptBracketCount node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 318, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptBracketCount(TdsTptBracketCount node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 318, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptBracketCount(TdsTptBracketCount node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptCaseDmlExpr hooks, tagged 2, 319, join the expression family. Override these hooks
        /// only when this kind must differ from the generic Expr handling.
        /// </summary>
        [DelegateRequest(2, 319, VisitorRequest.Visit)]
        protected virtual void VisitTptCaseDmlExpr(TdsTptCaseDmlExpr node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequest(2, 319, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptCaseDmlExpr(TdsTptCaseDmlExpr node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(2, 319, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptCaseDmlExpr(TdsTptCaseDmlExpr node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(2, 319, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptCaseDmlExpr(TdsTptCaseDmlExpr node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(2, 319, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptCaseDmlExpr(TdsTptCaseDmlExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// TdsTptCaseValueExpr hooks, tagged 2, 320, forward to the expression handlers, in the
        /// same way as the DML case expression just above.
        /// </summary>
        [DelegateRequest(2, 320, VisitorRequest.Visit)]
        protected virtual void VisitTptCaseValueExpr(TdsTptCaseValueExpr node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequest(2, 320, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptCaseValueExpr(TdsTptCaseValueExpr node, TContext ctx)
        {
            // Both case-expression kinds reach the same BeforeChildrenExpr. A subclass that needs
            // to tell them apart must override these specific hooks instead of the Expr ones.
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(2, 320, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptCaseValueExpr(TdsTptCaseValueExpr node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(2, 320, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptCaseValueExpr(TdsTptCaseValueExpr node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(2, 320, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptCaseValueExpr(TdsTptCaseValueExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// TdsTptCaseWhenElse hooks, tagged 2, 321, forward to the compound handlers through an
        /// explicit cast.
        /// </summary>
        [DelegateRequest(2, 321, VisitorRequest.Visit)]
        protected virtual void VisitTptCaseWhenElse(TdsTptCaseWhenElse node, TContext ctx)
        {
            // The cast to TdsCompound makes the compiler pick the handler that takes TdsCompound.
            // The call then does not depend on any overload that could match the more specific
            // TdsTptCaseWhenElse type.
            this.VisitCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 321, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptCaseWhenElse(TdsTptCaseWhenElse node, TContext ctx)
        {
            this.BeforeChildrenCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 321, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptCaseWhenElse(TdsTptCaseWhenElse node, TContext ctx)
        {
            this.AfterChildrenCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 321, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptCaseWhenElse(TdsTptCaseWhenElse node, TContext ctx)
        {
            // The EnterNode hook of the else branch uses the same cast as the other four, so all
            // five requests end at the TdsCompound handlers.
            this.EnterNodeCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 321, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptCaseWhenElse(TdsTptCaseWhenElse node, TContext ctx)
        {
            this.ExitNodeCompound(((TdsCompound)(node)), ctx);
        }
        
        /// <summary>
        /// TdsTptCaseWhenThen hooks, tagged 2, 322, mirror the else-branch hooks. Each casts to
        /// TdsCompound and forwards to the matching compound hook.
        /// </summary>
        [DelegateRequest(2, 322, VisitorRequest.Visit)]
        protected virtual void VisitTptCaseWhenThen(TdsTptCaseWhenThen node, TContext ctx)
        {
            this.VisitCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 322, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptCaseWhenThen(TdsTptCaseWhenThen node, TContext ctx)
        {
            // The cast fixes the overload chosen for BeforeChildrenCompound. If this is ever
            // changed to pass the node uncast, the call could bind to a different overload.
            this.BeforeChildrenCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 322, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptCaseWhenThen(TdsTptCaseWhenThen node, TContext ctx)
        {
            this.AfterChildrenCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 322, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptCaseWhenThen(TdsTptCaseWhenThen node, TContext ctx)
        {
            this.EnterNodeCompound(((TdsCompound)(node)), ctx);
        }
        
        [DelegateRequest(2, 322, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptCaseWhenThen(TdsTptCaseWhenThen node, TContext ctx)
        {
            this.ExitNodeCompound(((TdsCompound)(node)), ctx);
        }
        
        /// <summary>
        /// TdsTptCastNull hooks, tagged 2, 323, forward to the expression handlers. Each casts the
        /// node to TdsExpr first, so the call binds to the overload taking TdsExpr.
        /// </summary>
        [DelegateRequest(2, 323, VisitorRequest.Visit)]
        protected virtual void VisitTptCastNull(TdsTptCastNull node, TContext ctx)
        {
            // A cast-null node is visited as a plain expression, so an override of VisitExpr sees
            // it with TdsExpr as its static type.
            this.VisitExpr(((TdsExpr)(node)), ctx);
        }
        
        [DelegateRequest(2, 323, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptCastNull(TdsTptCastNull node, TContext ctx)
        {
            this.BeforeChildrenExpr(((TdsExpr)(node)), ctx);
        }
        
        [DelegateRequest(2, 323, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptCastNull(TdsTptCastNull node, TContext ctx)
        {
            this.AfterChildrenExpr(((TdsExpr)(node)), ctx);
        }
        
        [DelegateRequest(2, 323, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptCastNull(TdsTptCastNull node, TContext ctx)
        {
            this.EnterNodeExpr(((TdsExpr)(node)), ctx);
        }
        
        [DelegateRequest(2, 323, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptCastNull(TdsTptCastNull node, TContext ctx)
        {
            // The ExitNode hook for cast-null ends in ExitNodeExpr, keeping this kind's enter and
            // exit events in the same family.
            this.ExitNodeExpr(((TdsExpr)(node)), ctx);
        }
        
        /// <summary>
        /// TdsTptColumnSpecification hooks, tagged 2, 324, forward to the compound handlers.
        /// </summary>
        [DelegateRequest(2, 324, VisitorRequest.Visit)]
        protected virtual void VisitTptColumnSpecification(TdsTptColumnSpecification node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 324, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptColumnSpecification(TdsTptColumnSpecification node, TContext ctx)
        {
            // Before the children of a column specification are walked, the compound hook runs
            // with the same context. Override this method to act on column specifications alone.
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 324, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptColumnSpecification(TdsTptColumnSpecification node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 324, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptColumnSpecification(TdsTptColumnSpecification node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 324, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptColumnSpecification(TdsTptColumnSpecification node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptColumnSpecificationSequence hooks, tagged 2, 325, go to the compound handlers. The
        /// sequence and its column-specification children therefore reach the same general hooks,
        /// at different depths of the walk.
        /// </summary>
        [DelegateRequest(2, 325, VisitorRequest.Visit)]
        protected virtual void VisitTptColumnSpecificationSequence(TdsTptColumnSpecificationSequence node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 325, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptColumnSpecificationSequence(TdsTptColumnSpecificationSequence node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 325, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptColumnSpecificationSequence(TdsTptColumnSpecificationSequence node, TContext ctx)
        {
            // AfterChildren for the sequence runs through AfterChildrenCompound, which is the same
            // handler its children's AfterChildren hooks reach.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 325, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptColumnSpecificationSequence(TdsTptColumnSpecificationSequence node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 325, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptColumnSpecificationSequence(TdsTptColumnSpecificationSequence node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// TdsTptConsumerOperatorSpec hooks, tagged 2, 326, close this part of the class and, like
        /// most kinds here, forward each request to the compound handler.
        /// </summary>
        [DelegateRequest(2, 326, VisitorRequest.Visit)]
        protected virtual void VisitTptConsumerOperatorSpec(TdsTptConsumerOperatorSpec node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(2, 326, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTptConsumerOperatorSpec(TdsTptConsumerOperatorSpec node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 326, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTptConsumerOperatorSpec(TdsTptConsumerOperatorSpec node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(2, 326, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTptConsumerOperatorSpec(TdsTptConsumerOperatorSpec node, TContext ctx)
        {
            // Entering a consumer operator spec runs EnterNodeCompound with the caller's context.
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(2, 326, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTptConsumerOperatorSpec(TdsTptConsumerOperatorSpec node, TContext ctx)
        {
            // The last forward: leaving a consumer operator spec ends in ExitNodeCompound, as
            // leaving a unit does in the first hook of this part.
            this.ExitNodeCompound(node, ctx);
        }
    }
}
