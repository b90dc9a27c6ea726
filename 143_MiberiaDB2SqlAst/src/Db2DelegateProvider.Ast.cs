/*
 * Routes visitor callbacks for a set of DB2 syntax-tree node types to the handlers of the broader
 * ANSI SQL node families they belong to, so a DB2 node gets its family's behaviour unless a
 * subclass overrides the DB2-specific method. Every method carries a DelegateRequestAttribute
 * pairing a numeric code with one visitor request kind, and its body only calls the same-kind
 * handler of the family. Most go to the Compound handlers; index exploitation goes to
 * DataFilterOptions, null call to NullClauseRoutine, and the isolation, optimize and read-only
 * clauses to SelectBodyClause. Nothing is stored here: the TContext argument is passed on as
 * received.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The attribute pairs code 364, used by both dispatch clause handlers in this file, with
        /// the EnterNode request kind; the leading byte 1 is the same on every attribute in this
        /// file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 364, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDispatchClause(Db2DispatchClause node, TContext ctx)
        {
            // The explicit cast gives the argument the static type SqlCompound, so the call goes
            // to the Compound enter step and a dispatch clause is entered exactly as a generic
            // compound node would be.
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// ExitNode partner of the method above under the same code 364; with both forwarding to
        /// the Compound family, a dispatch clause is entered and left by matching generic steps.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 364, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDispatchClause(Db2DispatchClause node, TContext ctx)
        {
            // An override that drops this call would skip the generic compound exit for dispatch
            // clauses only, while the enter step above still runs.
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Code 365 groups the exploitation rule handlers; this Visit request hands the node to the
        /// Compound visit with the context untouched.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 365, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExploitationRule(Db2ExploitationRule node, TContext ctx)
        {
            // Leaving this body empty in a subclass override stops the generic compound visit for
            // exploitation rules alone; the other node types keep forwarding.
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren forward to their Compound namesakes one for one rather
        /// than being folded into Visit, so a subclass can hook either step for this node type
        /// separately.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 365, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExploitationRule(Db2ExploitationRule node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// None of these handlers returns a value; whatever the Compound step produces must land in
        /// the context object, which is the only thing carried between calls.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 365, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExploitationRule(Db2ExploitationRule node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Enter and exit for exploitation rules stay paired with the Compound enter and exit,
        /// matching the pattern used for the dispatch clause under code 364.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 365, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExploitationRule(Db2ExploitationRule node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 365, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExploitationRule(Db2ExploitationRule node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// The expression-as node, code 366, also takes the Compound route; the cast only changes
        /// the static type of the reference, and the same node object is what the generic handler
        /// receives.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 366, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExpressionAs(Db2ExpressionAs node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Forwarding keeps the before-children work for an expression-as node identical to that of
        /// any SqlCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 366, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpressionAs(Db2ExpressionAs node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Counterpart of the method above; overriding only one of the two leaves the other on the
        /// generic Compound behaviour.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 366, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpressionAs(Db2ExpressionAs node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 366, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpressionAs(Db2ExpressionAs node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Exit step for code 366, closing what EnterNodeExpressionAs opened through the Compound
        /// family.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 366, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpressionAs(Db2ExpressionAs node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }
        /// <summary>
        /// The external action node, code 367, is handled like the compound nodes before it: each
        /// request kind listed for it calls the Compound method of the same kind.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 367, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExternalAction(Db2ExternalAction node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Subclasses that need external-action-specific work before children can override this
        /// method and still call the base to keep the Compound behaviour.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 367, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalAction(Db2ExternalAction node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 367, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalAction(Db2ExternalAction node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Enter step for code 367; the ctx passed here is the same object the matching exit call
        /// will later receive through ExitNodeCompound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 367, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalAction(Db2ExternalAction node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 367, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalAction(Db2ExternalAction node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }
        /// <summary>
        /// Unlike its neighbours, the index exploitation node, code 368, goes to the
        /// DataFilterOptions handlers and is passed without a cast, so the compiler selects the
        /// overload from the node's own type Db2IndexExploitation.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 368, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIndexExploitation(Db2IndexExploitation node, TContext ctx)
        {
            // Passing the node uncast requires Db2IndexExploitation to convert implicitly to the
            // parameter type of the DataFilterOptions handler that is chosen.
            VisitDataFilterOptions(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 368, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexExploitation(Db2IndexExploitation node, TContext ctx)
        {
            // Before-children work for index exploitation is whatever the DataFilterOptions family
            // does; nothing Compound-specific runs here.
            BeforeChildrenDataFilterOptions(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 368, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexExploitation(Db2IndexExploitation node, TContext ctx)
        {
            AfterChildrenDataFilterOptions(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 368, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexExploitation(Db2IndexExploitation node, TContext ctx)
        {
            // Enter and exit for code 368 both stay in the DataFilterOptions family, so overriding
            // a Compound handler has no effect on index exploitation nodes through these methods.
            EnterNodeDataFilterOptions(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 368, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexExploitation(Db2IndexExploitation node, TContext ctx)
        {
            ExitNodeDataFilterOptions(node, ctx);
        }

        /// <summary>
        /// Code 369 covers the inherit isolation node, which is treated as a plain SqlCompound for
        /// every request kind shown for it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 369, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInheritIsolation(Db2InheritIsolation node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Forwarding here rather than doing nothing keeps inherit isolation nodes visible to any
        /// before-children logic written for compound nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 369, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInheritIsolation(Db2InheritIsolation node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 369, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInheritIsolation(Db2InheritIsolation node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Enter step for code 369; paired with the exit method two handlers below.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 369, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInheritIsolation(Db2InheritIsolation node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 369, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInheritIsolation(Db2InheritIsolation node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Code 370, inherit special, follows the same Compound routing as inherit isolation under
        /// code 369.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 370, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInheritSpecial(Db2InheritSpecial node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 370, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInheritSpecial(Db2InheritSpecial node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// After-children forwarding; together with the before-children method above it brackets
        /// the child traversal with the Compound hooks.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 370, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInheritSpecial(Db2InheritSpecial node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 370, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInheritSpecial(Db2InheritSpecial node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Exit step for code 370, ending the pair opened by EnterNodeInheritSpecial.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 370, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInheritSpecial(Db2InheritSpecial node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }
        /// <summary>
        /// The null call node, code 371, is cast to SqlNullClauseRoutine rather than SqlCompound,
        /// so it takes the null-clause routine path; a Compound override in a subclass does not
        /// reach this node through these methods.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 371, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNullCall(Db2NullCall node, TContext ctx)
        {
            VisitNullClauseRoutine((SqlNullClauseRoutine)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 371, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullCall(Db2NullCall node, TContext ctx)
        {
            // The same cast is repeated in every handler of code 371 so all request kinds for a
            // null call land in one family consistently.
            BeforeChildrenNullClauseRoutine((SqlNullClauseRoutine)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 371, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullCall(Db2NullCall node, TContext ctx)
        {
            AfterChildrenNullClauseRoutine((SqlNullClauseRoutine)node, ctx);
        }

        /// <summary>
        /// Enter step for null calls, matched by the NullClauseRoutine exit forwarded below.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 371, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullCall(Db2NullCall node, TContext ctx)
        {
            EnterNodeNullClauseRoutine((SqlNullClauseRoutine)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 371, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullCall(Db2NullCall node, TContext ctx)
        {
            ExitNodeNullClauseRoutine((SqlNullClauseRoutine)node, ctx);
        }
        /// <summary>
        /// Code 372, the parallel clause, returns to the Compound routing used by most node types
        /// in this file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 372, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitParallelClause(Db2ParallelClause node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 372, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParallelClause(Db2ParallelClause node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// After-children forwarding for parallel clauses; the context is handed through unchanged
        /// by this method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 372, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParallelClause(Db2ParallelClause node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 372, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParallelClause(Db2ParallelClause node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 372, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParallelClause(Db2ParallelClause node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Code 373, the parameter CCSID node, is also treated as a generic SqlCompound for all
        /// listed request kinds.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 373, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitParameterCcsid(Db2ParameterCcsid node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 373, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParameterCcsid(Db2ParameterCcsid node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// A subclass overriding this method takes over the after-children step for this node only;
        /// calling the base keeps the Compound work as well.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 373, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParameterCcsid(Db2ParameterCcsid node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 373, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameterCcsid(Db2ParameterCcsid node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 373, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameterCcsid(Db2ParameterCcsid node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Code 374, predicate specification, uses the Compound handlers; its five methods mirror
        /// the request kinds used for the other compound-routed nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 374, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPredicateSpecification(Db2PredicateSpecification node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 374, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPredicateSpecification(Db2PredicateSpecification node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 374, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPredicateSpecification(Db2PredicateSpecification node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Enter step for code 374, paired with ExitNodePredicateSpecification just below.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 374, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePredicateSpecification(Db2PredicateSpecification node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 374, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePredicateSpecification(Db2PredicateSpecification node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Code 375, the secured clause, is the last node in this file routed to the Compound
        /// family.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 375, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSecuredClause(Db2SecuredClause node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 375, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSecuredClause(Db2SecuredClause node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// After-children forwarding for secured clauses, keeping them aligned with generic
        /// compound handling.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 375, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSecuredClause(Db2SecuredClause node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 375, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSecuredClause(Db2SecuredClause node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 375, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSecuredClause(Db2SecuredClause node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }
        /// <summary>
        /// From code 376 on, the clauses here (isolation, optimize, read-only) are cast to
        /// SqlSelectBodyClause, so they are processed as select-body clauses and not as compound
        /// nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 376, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIsolationClause(Db2IsolationClause node, TContext ctx)
        {
            VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 376, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationClause(Db2IsolationClause node, TContext ctx)
        {
            // Before-children for an isolation clause runs the select-body clause step; overriding
            // it here changes only isolation clauses.
            BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 376, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationClause(Db2IsolationClause node, TContext ctx)
        {
            AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 376, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationClause(Db2IsolationClause node, TContext ctx)
        {
            EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// Exit step for code 376, ending the select-body enter started by
        /// EnterNodeIsolationClause.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 376, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationClause(Db2IsolationClause node, TContext ctx)
        {
            ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// Code 377, the optimize clause, shares the SelectBodyClause route with the isolation
        /// clause above.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 377, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOptimizeClause(Db2OptimizeClause node, TContext ctx)
        {
            VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 377, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimizeClause(Db2OptimizeClause node, TContext ctx)
        {
            BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// After-children forwarding for optimize clauses, passing the same context object straight
        /// through.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 377, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimizeClause(Db2OptimizeClause node, TContext ctx)
        {
            AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 377, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimizeClause(Db2OptimizeClause node, TContext ctx)
        {
            EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 377, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimizeClause(Db2OptimizeClause node, TContext ctx)
        {
            ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// Code 378, the read-only clause, is the final node type here and also goes to the
        /// SelectBodyClause handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 378, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitReadOnlyClause(Db2ReadOnlyClause node, TContext ctx)
        {
            VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 378, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReadOnlyClause(Db2ReadOnlyClause node, TContext ctx)
        {
            BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// After-children step for read-only clauses, forwarded like those of the other select-body
        /// clauses.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 378, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReadOnlyClause(Db2ReadOnlyClause node, TContext ctx)
        {
            AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }

        /// <summary>
        /// Enter step for the read-only clause; entering it behaves as entering any
        /// SqlSelectBodyClause.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 378, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReadOnlyClause(Db2ReadOnlyClause node, TContext ctx)
        {
            EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
    }
}
