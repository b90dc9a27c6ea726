/*
 * Routes each of these SQL syntax node types to the handler of a broader node kind, so a visitor
 * built on this provider can react at whatever level of the node hierarchy it needs. Every method
 * is a virtual hook tagged with a DelegateRequest attribute naming one VisitorRequest stage
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and its body only forwards the
 * same node and context to the hook for the same stage on a broader type. The legacy comparison
 * hooks forward to their modern counterparts, and the LtEq and NotEq counterparts forward again to
 * the comparison-operation hooks, so a call can pass through two levels before it reaches a
 * general handler. Nothing is stored here: whatever a traversal builds up travels in the TContext
 * argument or lives in a derived class.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The legacy greater-or-equal node gets no behaviour of its own at this stage; the GtEq
        /// hook for the same stage does the work, so a derived class that overrides
        /// BeforeChildrenGtEq changes what happens for both node types at once.
        /// </summary>
        [DelegateRequest(0, 490, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLegacyGtEq(SqlLegacyGtEq node, TContext ctx)
        {
            // A derived class that overrides this hook without calling base cuts legacy
            // greater-or-equal nodes off from the GtEq hook and from anything that hook forwards
            // to.
            this.BeforeChildrenGtEq(node, ctx);
        }

        /// <summary>
        /// Each stage is routed on its own, so overriding only one GtEq stage leaves the other four
        /// stages of legacy nodes on their existing path.
        /// </summary>
        [DelegateRequest(0, 490, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLegacyGtEq(SqlLegacyGtEq node, TContext ctx)
        {
            // No check or conversion is done before forwarding: the node and ctx go on exactly as
            // received, and what happens on unusual input is decided by the receiving hook.
            this.AfterChildrenGtEq(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode follow the same one-step pattern as the two children stages
        /// above, each ending at the GtEq hook of the matching stage.
        /// </summary>
        [DelegateRequest(0, 490, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLegacyGtEq(SqlLegacyGtEq node, TContext ctx)
        {
            this.EnterNodeGtEq(node, ctx);
        }

        [DelegateRequest(0, 490, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLegacyGtEq(SqlLegacyGtEq node, TContext ctx)
        {
            this.ExitNodeGtEq(node, ctx);
        }

        /// <summary>
        /// Worked trace for the Visit stage of a SqlLegacyLtEq node: VisitLegacyLtEq calls
        /// VisitLtEq, which calls VisitComparisonOperation. An override at any of the three levels
        /// can intercept the call, and the most specific override that does not call base ends the
        /// chain there.
        /// </summary>
        [DelegateRequest(0, 491, VisitorRequest.Visit)]
        protected virtual void VisitLegacyLtEq(SqlLegacyLtEq node, TContext ctx)
        {
            // Because this passes a SqlLegacyLtEq into the LtEq hook, the LtEq hooks must keep
            // accepting legacy nodes; narrowing their parameter type would break this call.
            this.VisitLtEq(node, ctx);
        }
    
        /// <summary>
        /// All five hooks for one node type carry the same attribute arguments except for the
        /// VisitorRequest stage; the other hooks in this class keep the same pattern.
        /// </summary>
        [DelegateRequest(0, 491, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLegacyLtEq(SqlLegacyLtEq node, TContext ctx)
        {
            this.BeforeChildrenLtEq(node, ctx);
        }

        [DelegateRequest(0, 491, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLegacyLtEq(SqlLegacyLtEq node, TContext ctx)
        {
            this.AfterChildrenLtEq(node, ctx);
        }

        [DelegateRequest(0, 491, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLegacyLtEq(SqlLegacyLtEq node, TContext ctx)
        {
            this.EnterNodeLtEq(node, ctx);
        }

        [DelegateRequest(0, 491, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLegacyLtEq(SqlLegacyLtEq node, TContext ctx)
        {
            this.ExitNodeLtEq(node, ctx);
        }

        /// <summary>
        /// Legacy not-equal nodes take the same two-step route as legacy less-or-equal: first to
        /// the NotEq hook of the same stage, then from there to the comparison-operation hook.
        /// </summary>
        [DelegateRequest(0, 492, VisitorRequest.Visit)]
        protected virtual void VisitLegacyNotEq(SqlLegacyNotEq node, TContext ctx)
        {
            // Overriding VisitNotEq also changes what this call does, since the legacy node is
            // handled entirely by that hook.
            this.VisitNotEq(node, ctx);
        }
    
        [DelegateRequest(0, 492, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLegacyNotEq(SqlLegacyNotEq node, TContext ctx)
        {
            this.BeforeChildrenNotEq(node, ctx);
        }

        [DelegateRequest(0, 492, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLegacyNotEq(SqlLegacyNotEq node, TContext ctx)
        {
            this.AfterChildrenNotEq(node, ctx);
        }

        [DelegateRequest(0, 492, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLegacyNotEq(SqlLegacyNotEq node, TContext ctx)
        {
            this.EnterNodeNotEq(node, ctx);
        }

        [DelegateRequest(0, 492, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLegacyNotEq(SqlLegacyNotEq node, TContext ctx)
        {
            this.ExitNodeNotEq(node, ctx);
        }

        /// <summary>
        /// SqlLt has no legacy hook shown here and reaches the comparison-operation hooks in one
        /// step. Across the hooks shown, SqlLt, SqlLtEq and SqlNotEq, plus the legacy less-or-equal
        /// and not-equal nodes through their modern hooks, all end at the ComparisonOperation hooks
        /// unless a more specific override stops the call first.
        /// </summary>
        [DelegateRequest(0, 493, VisitorRequest.Visit)]
        protected virtual void VisitLt(SqlLt node, TContext ctx)
        {
            // This forwards straight to the general comparison handler rather than through the
            // SqlOperator hooks further down; the comparison hooks shown never call the Operator
            // hooks.
            this.VisitComparisonOperation(node, ctx);
        }
    
        [DelegateRequest(0, 493, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLt(SqlLt node, TContext ctx)
        {
            this.BeforeChildrenComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 493, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLt(SqlLt node, TContext ctx)
        {
            this.AfterChildrenComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 493, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLt(SqlLt node, TContext ctx)
        {
            this.EnterNodeComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 493, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLt(SqlLt node, TContext ctx)
        {
            this.ExitNodeComparisonOperation(node, ctx);
        }

        /// <summary>
        /// These LtEq hooks are both a target and a forwarder: the legacy less-or-equal hooks call
        /// them, and they in turn call the comparison-operation hooks, so changing one of their
        /// bodies affects two node types.
        /// </summary>
        [DelegateRequest(0, 494, VisitorRequest.Visit)]
        protected virtual void VisitLtEq(SqlLtEq node, TContext ctx)
        {
            this.VisitComparisonOperation(node, ctx);
        }
    
        [DelegateRequest(0, 494, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLtEq(SqlLtEq node, TContext ctx)
        {
            this.BeforeChildrenComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 494, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLtEq(SqlLtEq node, TContext ctx)
        {
            this.AfterChildrenComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 494, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLtEq(SqlLtEq node, TContext ctx)
        {
            this.EnterNodeComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 494, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLtEq(SqlLtEq node, TContext ctx)
        {
            this.ExitNodeComparisonOperation(node, ctx);
        }

        /// <summary>
        /// The legacy not-equal hooks call these NotEq hooks by name, so renaming one or changing
        /// its signature breaks those callers as well.
        /// </summary>
        [DelegateRequest(0, 495, VisitorRequest.Visit)]
        protected virtual void VisitNotEq(SqlNotEq node, TContext ctx)
        {
            this.VisitComparisonOperation(node, ctx);
        }
    
        [DelegateRequest(0, 495, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotEq(SqlNotEq node, TContext ctx)
        {
            this.BeforeChildrenComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 495, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotEq(SqlNotEq node, TContext ctx)
        {
            this.AfterChildrenComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 495, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotEq(SqlNotEq node, TContext ctx)
        {
            this.EnterNodeComparisonOperation(node, ctx);
        }

        [DelegateRequest(0, 495, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotEq(SqlNotEq node, TContext ctx)
        {
            this.ExitNodeComparisonOperation(node, ctx);
        }

        /// <summary>
        /// Quantifier alias nodes are handled as keywords: every stage forwards to the matching
        /// Keyword hook, as the AllOrDistinctAlias hooks further down also do, so an override of a
        /// Keyword hook reaches both alias kinds unless a more specific override stops it.
        /// </summary>
        [DelegateRequest(0, 968, VisitorRequest.Visit)]
        protected virtual void VisitQuantifierAlias(SqlQuantifierAlias node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
    
        [DelegateRequest(0, 968, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQuantifierAlias(SqlQuantifierAlias node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 968, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQuantifierAlias(SqlQuantifierAlias node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 968, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQuantifierAlias(SqlQuantifierAlias node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 968, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQuantifierAlias(SqlQuantifierAlias node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlOperator nodes are routed to the Atom hooks, which none of the other node types here
        /// call directly.
        /// </summary>
        [DelegateRequest(0, 969, VisitorRequest.Visit)]
        protected virtual void VisitOperator(SqlOperator node, TContext ctx)
        {
            // Overriding VisitAtom in a derived class therefore changes the Visit stage for
            // SqlOperator nodes as well, unless VisitOperator is also overridden.
            this.VisitAtom(node, ctx);
        }
    
        [DelegateRequest(0, 969, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(SqlOperator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 969, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(SqlOperator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 969, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(SqlOperator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 969, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(SqlOperator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Six node types (BitwiseNot, Exists, Negate, Not, Positive and Prior) forward every stage
        /// to the UnaryExpr hooks, so a single set of UnaryExpr overrides covers them all.
        /// </summary>
        [DelegateRequest(0, 496, VisitorRequest.Visit)]
        protected virtual void VisitBitwiseNot(SqlBitwiseNot node, TContext ctx)
        {
            this.VisitUnaryExpr(node, ctx);
        }
    
        [DelegateRequest(0, 496, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitwiseNot(SqlBitwiseNot node, TContext ctx)
        {
            this.BeforeChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 496, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitwiseNot(SqlBitwiseNot node, TContext ctx)
        {
            this.AfterChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 496, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitwiseNot(SqlBitwiseNot node, TContext ctx)
        {
            this.EnterNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 496, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitwiseNot(SqlBitwiseNot node, TContext ctx)
        {
            this.ExitNodeUnaryExpr(node, ctx);
        }

        /// <summary>
        /// SqlExists goes to the UnaryExpr hooks, while SqlExistsPredicate at the end goes to the
        /// Predicate hook; the two types reach different general handlers, so an override of one
        /// handler does not reach the other type through these hooks.
        /// </summary>
        [DelegateRequest(0, 497, VisitorRequest.Visit)]
        protected virtual void VisitExists(SqlExists node, TContext ctx)
        {
            this.VisitUnaryExpr(node, ctx);
        }
    
        [DelegateRequest(0, 497, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExists(SqlExists node, TContext ctx)
        {
            this.BeforeChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 497, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExists(SqlExists node, TContext ctx)
        {
            this.AfterChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 497, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExists(SqlExists node, TContext ctx)
        {
            this.EnterNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 497, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExists(SqlExists node, TContext ctx)
        {
            this.ExitNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 498, VisitorRequest.Visit)]
        protected virtual void VisitNegate(SqlNegate node, TContext ctx)
        {
            this.VisitUnaryExpr(node, ctx);
        }
    
        [DelegateRequest(0, 498, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNegate(SqlNegate node, TContext ctx)
        {
            this.BeforeChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 498, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNegate(SqlNegate node, TContext ctx)
        {
            this.AfterChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 498, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNegate(SqlNegate node, TContext ctx)
        {
            this.EnterNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 498, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNegate(SqlNegate node, TContext ctx)
        {
            this.ExitNodeUnaryExpr(node, ctx);
        }

        /// <summary>
        /// SqlNot is routed as a unary expression and shares no hook with SqlNotEq or its legacy
        /// form, which go through the comparison-operation hooks instead.
        /// </summary>
        [DelegateRequest(0, 499, VisitorRequest.Visit)]
        protected virtual void VisitNot(SqlNot node, TContext ctx)
        {
            this.VisitUnaryExpr(node, ctx);
        }
    
        [DelegateRequest(0, 499, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNot(SqlNot node, TContext ctx)
        {
            this.BeforeChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 499, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNot(SqlNot node, TContext ctx)
        {
            this.AfterChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 499, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNot(SqlNot node, TContext ctx)
        {
            this.EnterNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 499, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNot(SqlNot node, TContext ctx)
        {
            this.ExitNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 500, VisitorRequest.Visit)]
        protected virtual void VisitPositive(SqlPositive node, TContext ctx)
        {
            // ctx is passed on without change, so any state a UnaryExpr override keeps in the
            // context is visible to later stages in the same way for all six unary node types.
            this.VisitUnaryExpr(node, ctx);
        }
    
        [DelegateRequest(0, 500, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPositive(SqlPositive node, TContext ctx)
        {
            this.BeforeChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 500, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPositive(SqlPositive node, TContext ctx)
        {
            this.AfterChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 500, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePositive(SqlPositive node, TContext ctx)
        {
            this.EnterNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 500, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePositive(SqlPositive node, TContext ctx)
        {
            this.ExitNodeUnaryExpr(node, ctx);
        }

        /// <summary>
        /// Prior follows the same unary routing as the other five; to give it its own behaviour,
        /// override these Prior hooks rather than the shared UnaryExpr ones.
        /// </summary>
        [DelegateRequest(0, 501, VisitorRequest.Visit)]
        protected virtual void VisitPrior(SqlPrior node, TContext ctx)
        {
            this.VisitUnaryExpr(node, ctx);
        }
    
        [DelegateRequest(0, 501, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrior(SqlPrior node, TContext ctx)
        {
            this.BeforeChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 501, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrior(SqlPrior node, TContext ctx)
        {
            this.AfterChildrenUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 501, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrior(SqlPrior node, TContext ctx)
        {
            this.EnterNodeUnaryExpr(node, ctx);
        }

        [DelegateRequest(0, 501, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrior(SqlPrior node, TContext ctx)
        {
            this.ExitNodeUnaryExpr(node, ctx);
        }

        /// <summary>
        /// All-or-distinct alias nodes use the same keyword routing as quantifier aliases, stage
        /// for stage.
        /// </summary>
        [DelegateRequest(0, 970, VisitorRequest.Visit)]
        protected virtual void VisitAllOrDistinctAlias(SqlAllOrDistinctAlias node, TContext ctx)
        {
            this.VisitKeyword(node, ctx);
        }
    
        [DelegateRequest(0, 970, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllOrDistinctAlias(SqlAllOrDistinctAlias node, TContext ctx)
        {
            this.BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 970, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllOrDistinctAlias(SqlAllOrDistinctAlias node, TContext ctx)
        {
            this.AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 970, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllOrDistinctAlias(SqlAllOrDistinctAlias node, TContext ctx)
        {
            this.EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 970, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllOrDistinctAlias(SqlAllOrDistinctAlias node, TContext ctx)
        {
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// A BETWEEN predicate is handled at the Predicate level, while SqlBetweenPredicatePart2 is
        /// routed separately to the Compound hooks, so code that wants to react to both node types
        /// must override hooks on both paths.
        /// </summary>
        [DelegateRequest(0, 502, VisitorRequest.Visit)]
        protected virtual void VisitBetweenPredicate(SqlBetweenPredicate node, TContext ctx)
        {
            // This and VisitExistsPredicate both end in VisitPredicate, so an override there sees
            // both predicate kinds at the Visit stage.
            this.VisitPredicate(node, ctx);
        }
    
        [DelegateRequest(0, 502, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBetweenPredicate(SqlBetweenPredicate node, TContext ctx)
        {
            this.BeforeChildrenPredicate(node, ctx);
        }

        [DelegateRequest(0, 502, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBetweenPredicate(SqlBetweenPredicate node, TContext ctx)
        {
            this.AfterChildrenPredicate(node, ctx);
        }

        [DelegateRequest(0, 502, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBetweenPredicate(SqlBetweenPredicate node, TContext ctx)
        {
            this.EnterNodePredicate(node, ctx);
        }

        [DelegateRequest(0, 502, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBetweenPredicate(SqlBetweenPredicate node, TContext ctx)
        {
            this.ExitNodePredicate(node, ctx);
        }

        /// <summary>
        /// The second part of a BETWEEN predicate is handled as a compound node, the same as
        /// SqlEscapeSpecifier, not as a predicate.
        /// </summary>
        [DelegateRequest(0, 503, VisitorRequest.Visit)]
        protected virtual void VisitBetweenPredicatePart2(SqlBetweenPredicatePart2 node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
    
        [DelegateRequest(0, 503, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBetweenPredicatePart2(SqlBetweenPredicatePart2 node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 503, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBetweenPredicatePart2(SqlBetweenPredicatePart2 node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 503, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBetweenPredicatePart2(SqlBetweenPredicatePart2 node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 503, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBetweenPredicatePart2(SqlBetweenPredicatePart2 node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlDistinctExpression is the only node type here routed to the CalculationOperation
        /// hooks, even though its name might suggest the comparison or keyword path.
        /// </summary>
        [DelegateRequest(0, 504, VisitorRequest.Visit)]
        protected virtual void VisitDistinctExpression(SqlDistinctExpression node, TContext ctx)
        {
            this.VisitCalculationOperation(node, ctx);
        }
    
        [DelegateRequest(0, 504, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistinctExpression(SqlDistinctExpression node, TContext ctx)
        {
            this.BeforeChildrenCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 504, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistinctExpression(SqlDistinctExpression node, TContext ctx)
        {
            this.AfterChildrenCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 504, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistinctExpression(SqlDistinctExpression node, TContext ctx)
        {
            this.EnterNodeCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 504, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistinctExpression(SqlDistinctExpression node, TContext ctx)
        {
            this.ExitNodeCalculationOperation(node, ctx);
        }

        /// <summary>
        /// Escape specifier nodes share the Compound hooks with SqlBetweenPredicatePart2, so an
        /// override of a Compound hook applies to both.
        /// </summary>
        [DelegateRequest(0, 505, VisitorRequest.Visit)]
        protected virtual void VisitEscapeSpecifier(SqlEscapeSpecifier node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
    
        [DelegateRequest(0, 505, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEscapeSpecifier(SqlEscapeSpecifier node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 505, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEscapeSpecifier(SqlEscapeSpecifier node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 505, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEscapeSpecifier(SqlEscapeSpecifier node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 505, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEscapeSpecifier(SqlEscapeSpecifier node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The exists predicate forwards its Visit stage to the general predicate hook, the same
        /// target that the BETWEEN predicate's Visit stage uses.
        /// </summary>
        [DelegateRequest(0, 506, VisitorRequest.Visit)]
        protected virtual void VisitExistsPredicate(SqlExistsPredicate node, TContext ctx)
        {
            this.VisitPredicate(node, ctx);
        }
    }
}
