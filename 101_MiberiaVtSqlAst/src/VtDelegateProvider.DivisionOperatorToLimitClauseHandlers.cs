/*
 * Routes visitor callbacks for a run of Vt SQL syntax-tree node types to handlers for broader node
 * categories. Each node type has up to five protected virtual methods, one per visitor request
 * kind (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each method carries a
 * DelegateRequest attribute whose second number is shared by all handlers of that node type. Each
 * method only passes its node and context on to the matching handler for a more general category:
 * binary operators, unary operators, expressions, predicates, compound nodes, select-body clauses
 * or the ANSI limit clause. A subclass can override one method to change one node type at one
 * stage while every other type keeps the category behavior.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Vt.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(1, 120)]
    public abstract partial class VtDelegateProvider<TContext>
        : SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Division operator handlers are tagged with node-type number 62. The first attribute
        /// argument is 1 on every handler here, the same value as the first argument of
        /// DelegateProviderRoot(1, 120) on the class.
        /// </summary>
        [DelegateRequest(1, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDivisionOperator(VtDivisionOperator node, TContext ctx)
        {
            // Forwarding instead of repeating logic means a change to
            // AfterChildrenBinaryOperatorBase reaches division and every other binary operator
            // routed to it. The exception is a subclass that overrides this method and does not
            // call base.
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// The EnterNode and ExitNode handlers bracket a node's processing, while BeforeChildren
        /// and AfterChildren are separate request kinds. The exact order in which the visitor
        /// raises them is set by the traversal, not by this class.
        /// </summary>
        [DelegateRequest(1, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDivisionOperator(VtDivisionOperator node, TContext ctx)
        {
            // The node is passed as is; the call binds to EnterNodeBinaryOperatorBase by implicit
            // conversion to its parameter type, so no cast is needed here.
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDivisionOperator(VtDivisionOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 63 groups the five handlers for the equal-variant operator. All five go to the
        /// binary-operator category, the same as for division.
        /// </summary>
        [DelegateRequest(1, 63, VisitorRequest.Visit)]
        protected virtual void VisitEqualVariantOperator(VtEqualVariantOperator node, TContext ctx)
        {
            // Because each method is virtual and protected, a derived provider can override just
            // this one and still call base to keep the default binary-operator visit.
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEqualVariantOperator(VtEqualVariantOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEqualVariantOperator(VtEqualVariantOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEqualVariantOperator(VtEqualVariantOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEqualVariantOperator(VtEqualVariantOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 64 groups the exclusive-or handlers. Like the other binary operators, each stage
        /// maps one to one onto the same-named BinaryOperatorBase handler.
        /// </summary>
        [DelegateRequest(1, 64, VisitorRequest.Visit)]
        protected virtual void VisitExclusiveOrOperator(VtExclusiveOrOperator node, TContext ctx)
        {
            // ctx is handed on unchanged, and TContext is constrained to a reference type. Any
            // state that a base handler stores in it is therefore seen by every later handler in
            // the same traversal.
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExclusiveOrOperator(VtExclusiveOrOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExclusiveOrOperator(VtExclusiveOrOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExclusiveOrOperator(VtExclusiveOrOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExclusiveOrOperator(VtExclusiveOrOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }
        
        /// <summary>
        /// Number 65 groups the exponentiation handlers. This is the last binary operator in this
        /// run; the groups from 66 onward (except 68) use the unary-operator handlers.
        /// </summary>
        [DelegateRequest(1, 65, VisitorRequest.Visit)]
        protected virtual void VisitExponentiationOperator(VtExponentiationOperator node, TContext ctx)
        {
            // A subclass that needs exponentiation-specific output overrides this method; the
            // default keeps it indistinguishable from the other binary operators at the Visit
            // stage.
            VisitBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExponentiationOperator(VtExponentiationOperator node, TContext ctx)
        {
            BeforeChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExponentiationOperator(VtExponentiationOperator node, TContext ctx)
        {
            AfterChildrenBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExponentiationOperator(VtExponentiationOperator node, TContext ctx)
        {
            EnterNodeBinaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExponentiationOperator(VtExponentiationOperator node, TContext ctx)
        {
            ExitNodeBinaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 66 groups the absolute-value operator. It is the first node type here routed to
        /// the unary-operator category instead of the binary one.
        /// </summary>
        [DelegateRequest(1, 66, VisitorRequest.Visit)]
        protected virtual void VisitAbsoluteOperator(VtAbsoluteOperator node, TContext ctx)
        {
            // VisitUnaryOperatorBase receives the node through its base type, so it sees only the
            // members that the unary category exposes.
            VisitUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbsoluteOperator(VtAbsoluteOperator node, TContext ctx)
        {
            BeforeChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbsoluteOperator(VtAbsoluteOperator node, TContext ctx)
        {
            AfterChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAbsoluteOperator(VtAbsoluteOperator node, TContext ctx)
        {
            EnterNodeUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAbsoluteOperator(VtAbsoluteOperator node, TContext ctx)
        {
            ExitNodeUnaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 67 groups the cube-root operator, routed to the unary-operator handlers in the
        /// same way as absolute value and square root.
        /// </summary>
        [DelegateRequest(1, 67, VisitorRequest.Visit)]
        protected virtual void VisitCubeRootOperator(VtCubeRootOperator node, TContext ctx)
        {
            // Overriding this method changes only how cube-root nodes are visited. The other unary
            // operators still reach VisitUnaryOperatorBase directly.
            VisitUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCubeRootOperator(VtCubeRootOperator node, TContext ctx)
        {
            BeforeChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCubeRootOperator(VtCubeRootOperator node, TContext ctx)
        {
            AfterChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCubeRootOperator(VtCubeRootOperator node, TContext ctx)
        {
            EnterNodeUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCubeRootOperator(VtCubeRootOperator node, TContext ctx)
        {
            ExitNodeUnaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 68 groups the postfix factorial operator. Unlike the prefix factorial at 69, it
        /// forwards to the generic expression handlers (VisitExpr and the rest), not to the
        /// unary-operator ones.
        /// </summary>
        [DelegateRequest(1, 68, VisitorRequest.Visit)]
        protected virtual void VisitFactorialOperator(VtFactorialOperator node, TContext ctx)
        {
            // Because this call goes to VisitExpr, an override of VisitUnaryOperatorBase is not
            // reached directly from postfix factorial nodes. Code that must treat both factorial
            // forms alike has to override handlers in both groups.
            VisitExpr(node, ctx);
        }
        [DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFactorialOperator(VtFactorialOperator node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFactorialOperator(VtFactorialOperator node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(1, 68, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFactorialOperator(VtFactorialOperator node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(1, 68, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFactorialOperator(VtFactorialOperator node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// Number 69 groups the prefix factorial operator, which is routed through the
        /// unary-operator category like absolute value, cube root and square root.
        /// </summary>
        [DelegateRequest(1, 69, VisitorRequest.Visit)]
        protected virtual void VisitFactorialPrefixOperator(VtFactorialPrefixOperator node, TContext ctx)
        {
            // The call passes through VisitUnaryOperatorBase, so unary-operator customizations
            // apply here, unlike the postfix form at 68.
            VisitUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFactorialPrefixOperator(VtFactorialPrefixOperator node, TContext ctx)
        {
            BeforeChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFactorialPrefixOperator(VtFactorialPrefixOperator node, TContext ctx)
        {
            AfterChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFactorialPrefixOperator(VtFactorialPrefixOperator node, TContext ctx)
        {
            EnterNodeUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFactorialPrefixOperator(VtFactorialPrefixOperator node, TContext ctx)
        {
            ExitNodeUnaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 70 groups the square-root operator, the last unary operator in this run.
        /// </summary>
        [DelegateRequest(1, 70, VisitorRequest.Visit)]
        protected virtual void VisitSquareRootOperator(VtSquareRootOperator node, TContext ctx)
        {
            VisitUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSquareRootOperator(VtSquareRootOperator node, TContext ctx)
        {
            BeforeChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSquareRootOperator(VtSquareRootOperator node, TContext ctx)
        {
            AfterChildrenUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSquareRootOperator(VtSquareRootOperator node, TContext ctx)
        {
            EnterNodeUnaryOperatorBase(node, ctx);
        }
        [DelegateRequest(1, 70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSquareRootOperator(VtSquareRootOperator node, TContext ctx)
        {
            ExitNodeUnaryOperatorBase(node, ctx);
        }
        /// <summary>
        /// Number 71 groups the LIKE predicate. Its handlers forward to the predicate category, so
        /// predicate-level overrides cover it at all five stages.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.Visit)]
        protected virtual void VisitLikePredicate(VtLikePredicate node, TContext ctx)
        {
            // A subclass that needs the LIKE pattern or escape details overrides this method and
            // reads them from the node. The default only performs the generic predicate visit.
            VisitPredicate(node, ctx);
        }
        [DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikePredicate(VtLikePredicate node, TContext ctx)
        {
            BeforeChildrenPredicate(node, ctx);
        }
        [DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikePredicate(VtLikePredicate node, TContext ctx)
        {
            AfterChildrenPredicate(node, ctx);
        }
        [DelegateRequest(1, 71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikePredicate(VtLikePredicate node, TContext ctx)
        {
            EnterNodePredicate(node, ctx);
        }
        [DelegateRequest(1, 71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikePredicate(VtLikePredicate node, TContext ctx)
        {
            ExitNodePredicate(node, ctx);
        }
        /// <summary>
        /// Number 72 groups the define-body clauses node. This and the other Define and Match
        /// structural nodes are forwarded to the compound-node handlers.
        /// </summary>
        [DelegateRequest(1, 72, VisitorRequest.Visit)]
        protected virtual void VisitDefineBodyClauses(VtDefineBodyClauses node, TContext ctx)
        {
            // VisitCompound receives the node as a compound, so the default behavior depends only
            // on its being a container of child nodes, not on what kind of clauses it holds.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineBodyClauses(VtDefineBodyClauses node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineBodyClauses(VtDefineBodyClauses node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineBodyClauses(VtDefineBodyClauses node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineBodyClauses(VtDefineBodyClauses node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 73 groups the define-event node, which is also handled as a plain compound node
        /// at every stage.
        /// </summary>
        [DelegateRequest(1, 73, VisitorRequest.Visit)]
        protected virtual void VisitDefineEvent(VtDefineEvent node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineEvent(VtDefineEvent node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineEvent(VtDefineEvent node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineEvent(VtDefineEvent node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineEvent(VtDefineEvent node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 74 groups the Vt limit clause. These handlers reuse the ANSI SqlLimitClause
        /// handlers of the same names instead of a category handler.
        /// </summary>
        [DelegateRequest(1, 74, VisitorRequest.Visit)]
        protected virtual void VisitLimitClause(VtLimitClause node, TContext ctx)
        {
            // The cast makes overload resolution pick the SqlLimitClause overload. Without it the
            // call would bind to this same VtLimitClause method, as the exact match, and recurse
            // until the stack overflows.
            VisitLimitClause((SqlLimitClause)node, ctx);
        }
        [DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLimitClause(VtLimitClause node, TContext ctx)
        {
            // The same cast rule applies at each stage: removing the cast from any of these five
            // calls turns that handler into unbounded self-recursion.
            BeforeChildrenLimitClause((SqlLimitClause)node, ctx);
        }
        [DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLimitClause(VtLimitClause node, TContext ctx)
        {
            AfterChildrenLimitClause((SqlLimitClause)node, ctx);
        }
        [DelegateRequest(1, 74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLimitClause(VtLimitClause node, TContext ctx)
        {
            // Overriding the SqlLimitClause handlers in a subclass also changes Vt limit clauses,
            // because every one of these five methods ends up in them.
            EnterNodeLimitClause((SqlLimitClause)node, ctx);
        }
        [DelegateRequest(1, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLimitClause(VtLimitClause node, TContext ctx)
        {
            ExitNodeLimitClause((SqlLimitClause)node, ctx);
        }
        /// <summary>
        /// Number 75 groups the match clause. It is treated as a select-body clause, so it shares
        /// default handling with other clauses of a select body.
        /// </summary>
        [DelegateRequest(1, 75, VisitorRequest.Visit)]
        protected virtual void VisitMatchClause(VtMatchClause node, TContext ctx)
        {
            // VisitSelectBodyClause receives the node through its select-body base type.
            VisitSelectBodyClause(node, ctx);
        }
        [DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMatchClause(VtMatchClause node, TContext ctx)
        {
            BeforeChildrenSelectBodyClause(node, ctx);
        }
        [DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMatchClause(VtMatchClause node, TContext ctx)
        {
            AfterChildrenSelectBodyClause(node, ctx);
        }
        [DelegateRequest(1, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMatchClause(VtMatchClause node, TContext ctx)
        {
            EnterNodeSelectBodyClause(node, ctx);
        }
        [DelegateRequest(1, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMatchClause(VtMatchClause node, TContext ctx)
        {
            ExitNodeSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Number 76 groups the match-clause body. Unlike the match clause itself, it is forwarded
        /// to the compound-node handlers.
        /// </summary>
        [DelegateRequest(1, 76, VisitorRequest.Visit)]
        protected virtual void VisitMatchClauseBody(VtMatchClauseBody node, TContext ctx)
        {
            // Splitting the clause (select-body category) from its body (compound category) lets a
            // subclass handle the clause as a whole separately from the container of its rules.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMatchClauseBody(VtMatchClauseBody node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMatchClauseBody(VtMatchClauseBody node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMatchClauseBody(VtMatchClauseBody node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMatchClauseBody(VtMatchClauseBody node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 77 groups a single match rule, forwarded to the compound-node handlers like the
        /// match-clause body that holds it.
        /// </summary>
        [DelegateRequest(1, 77, VisitorRequest.Visit)]
        protected virtual void VisitMatchRule(VtMatchRule node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMatchRule(VtMatchRule node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMatchRule(VtMatchRule node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMatchRule(VtMatchRule node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMatchRule(VtMatchRule node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 78 groups the pattern clause, also handled as a compound node at each stage.
        /// </summary>
        [DelegateRequest(1, 78, VisitorRequest.Visit)]
        protected virtual void VisitPatternClause(VtPatternClause node, TContext ctx)
        {
            // Any compound-level override, for example one that collects child nodes, applies to
            // pattern clauses unless this method is overridden as well.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPatternClause(VtPatternClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPatternClause(VtPatternClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePatternClause(VtPatternClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePatternClause(VtPatternClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 79 groups the time-series clause, which, like the match clause, is treated as a
        /// select-body clause.
        /// </summary>
        [DelegateRequest(1, 79, VisitorRequest.Visit)]
        protected virtual void VisitTimeSeriesClause(VtTimeSeriesClause node, TContext ctx)
        {
            VisitSelectBodyClause(node, ctx);
        }
        [DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeSeriesClause(VtTimeSeriesClause node, TContext ctx)
        {
            BeforeChildrenSelectBodyClause(node, ctx);
        }
        [DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeSeriesClause(VtTimeSeriesClause node, TContext ctx)
        {
            AfterChildrenSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// EnterNode for the time-series clause goes to EnterNodeSelectBodyClause, so select-body
        /// bookkeeping kept in ctx when a node is entered also covers this clause.
        /// </summary>
        [DelegateRequest(1, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeSeriesClause(VtTimeSeriesClause node, TContext ctx)
        {
            EnterNodeSelectBodyClause(node, ctx);
        }
    }

}
