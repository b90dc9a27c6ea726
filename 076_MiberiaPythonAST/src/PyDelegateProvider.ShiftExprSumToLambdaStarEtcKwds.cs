/*
 * Supplies default handlers for a run of Python syntax-tree node kinds: shift-expression sums,
 * comparison pieces, conjunctions and disjunctions, inversions, primaries and lambda parameter
 * forms. Each handler carries a DelegateRequestAttribute that pairs a node-kind number with a
 * VisitorRequest phase. Each handler does exactly one thing: it passes the same node and context
 * to the same-phase handler of a broader category (ShiftExpr, Compound, Expr, Inversion or
 * LambdaStarEtc). A subclass can therefore customise at two levels: override a broad handler to
 * affect every kind that forwards to it, or override a specific handler to intercept one kind. No
 * state is kept here, and the TContext argument is handed on untouched.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using DelegateRequestAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

namespace Miberia.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// The ShiftExprSum handlers share kind number 103 and forward to the ShiftExpr handlers rather
    /// than to Compound, so logic written for ShiftExpr also runs for sum nodes. Overriding this
    /// method without calling base keeps ShiftExpr's BeforeChildren logic from running for sums.
    /// </summary>
    [DelegateRequestAttribute(0, 103, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShiftExprSum(PyShiftExprSum node, TContext ctx)
    { this.BeforeChildrenShiftExpr(node, ctx); }

    /// <summary>
    /// Passing node straight through compiles only because PyShiftExprSum is accepted by
    /// AfterChildrenShiftExpr's parameter type. Changing the node's base type would break this
    /// forwarding at compile time, not at run time.
    /// </summary>
    [DelegateRequestAttribute(0, 103, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShiftExprSum(PyShiftExprSum node, TContext ctx)
    { this.AfterChildrenShiftExpr(node, ctx); }

    /// <summary>
    /// EnterNode and ExitNode are tagged as phases separate from BeforeChildren and AfterChildren.
    /// Each of the four forwards only to its own ShiftExpr counterpart, so overriding one phase
    /// leaves the other three on the default route.
    /// </summary>
    [DelegateRequestAttribute(0, 103, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShiftExprSum(PyShiftExprSum node, TContext ctx)
    { this.EnterNodeShiftExpr(node, ctx); }

    /// <summary>
    /// Because the ExitNode pair mirrors EnterNode, any setup a subclass adds in an EnterNode
    /// override usually needs a matching override here, since the default route will not undo it.
    /// </summary>
    [DelegateRequestAttribute(0, 103, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShiftExprSum(PyShiftExprSum node, TContext ctx)
    { this.ExitNodeShiftExpr(node, ctx); }


    /// <summary>
    /// Kind 104 opens a run of node kinds whose five phase handlers all fall back to the Compound
    /// handlers. Unless a subclass overrides them individually, a CompareOp node is handled like
    /// any other kind routed to Compound.
    /// </summary>
    [DelegateRequestAttribute(0, 104, VisitorRequest.Visit)]
    protected virtual void VisitCompareOp(PyCompareOp node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    /// <summary>
    /// For example, a subclass that overrides only BeforeChildrenCompound has that override run for
    /// a CompareOp node as well, because this method forwards to it. Overriding this method too
    /// lets CompareOp be handled apart, and calling base from inside that override restores the
    /// shared behaviour.
    /// </summary>
    [DelegateRequestAttribute(0, 104, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompareOp(PyCompareOp node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 104, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompareOp(PyCompareOp node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 104, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompareOp(PyCompareOp node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 104, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompareOp(PyCompareOp node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// The 105 handlers mirror the 104 ones phase for phase, with the same Compound targets. The
    /// two kinds differ here only in the number in the attribute and the parameter type.
    /// </summary>
    [DelegateRequestAttribute(0, 105, VisitorRequest.Visit)]
    protected virtual void VisitCompareOpBitwiseOrPair(PyCompareOpBitwiseOrPair node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 105, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompareOpBitwiseOrPair(PyCompareOpBitwiseOrPair node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 105, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompareOpBitwiseOrPair(PyCompareOpBitwiseOrPair node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 105, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompareOpBitwiseOrPair(PyCompareOpBitwiseOrPair node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 105, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompareOpBitwiseOrPair(PyCompareOpBitwiseOrPair node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Comparison nodes (106) also land on Compound. Inside an overridden Compound handler, a
    /// Comparison cannot be told from a CompareOp by the parameter alone. Either override the
    /// specific handler here or test the node's runtime type there.
    /// </summary>
    [DelegateRequestAttribute(0, 106, VisitorRequest.Visit)]
    protected virtual void VisitComparison(PyComparison node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 106, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComparison(PyComparison node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 106, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComparison(PyComparison node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 106, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComparison(PyComparison node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 106, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComparison(PyComparison node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Conjunction (107) and Disjunction (108) use the same Compound fallback but have independent
    /// handlers, so overriding one leaves the other unchanged. Each phase must also be overridden
    /// separately, for example both EnterNode and ExitNode when setup is paired with teardown.
    /// </summary>
    [DelegateRequestAttribute(0, 107, VisitorRequest.Visit)]
    protected virtual void VisitConjunction(PyConjunction node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 107, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConjunction(PyConjunction node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 107, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConjunction(PyConjunction node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 107, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConjunction(PyConjunction node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 107, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConjunction(PyConjunction node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Within every group, all phases carry the same kind number, and each group's number is one
    /// above the previous one: 108 here follows 107.
    /// </summary>
    [DelegateRequestAttribute(0, 108, VisitorRequest.Visit)]
    protected virtual void VisitDisjunction(PyDisjunction node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 108, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDisjunction(PyDisjunction node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 108, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDisjunction(PyDisjunction node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 108, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDisjunction(PyDisjunction node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 108, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDisjunction(PyDisjunction node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Unlike the plain Disjunction above, kind 109 falls back to the Expr handlers. An
    /// ExprDisjunction node therefore reaches Expr overrides directly and does not pass through any
    /// of the Compound-forwarding methods in this class.
    /// </summary>
    [DelegateRequestAttribute(0, 109, VisitorRequest.Visit)]
    protected virtual void VisitExprDisjunction(PyExprDisjunction node, TContext ctx)
    { this.VisitExpr(node, ctx); }

    [DelegateRequestAttribute(0, 109, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprDisjunction(PyExprDisjunction node, TContext ctx)
    { this.BeforeChildrenExpr(node, ctx); }

    [DelegateRequestAttribute(0, 109, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprDisjunction(PyExprDisjunction node, TContext ctx)
    { this.AfterChildrenExpr(node, ctx); }

    [DelegateRequestAttribute(0, 109, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprDisjunction(PyExprDisjunction node, TContext ctx)
    { this.EnterNodeExpr(node, ctx); }

    [DelegateRequestAttribute(0, 109, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprDisjunction(PyExprDisjunction node, TContext ctx)
    { this.ExitNodeExpr(node, ctx); }


    /// <summary>
    /// IfDisjunction (110) goes back to the Compound fallback, even though its name shares the
    /// Disjunction suffix with 109. The forwarding target is set by each method body, not by the
    /// node's name.
    /// </summary>
    [DelegateRequestAttribute(0, 110, VisitorRequest.Visit)]
    protected virtual void VisitIfDisjunction(PyIfDisjunction node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 110, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIfDisjunction(PyIfDisjunction node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 110, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIfDisjunction(PyIfDisjunction node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 110, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIfDisjunction(PyIfDisjunction node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 110, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIfDisjunction(PyIfDisjunction node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Kinds 111 and 112 both route to the Inversion handlers. Behaviour common to the two kinds
    /// can live in a single override of each Inversion phase, while per-kind differences go in
    /// these specific methods.
    /// </summary>
    [DelegateRequestAttribute(0, 111, VisitorRequest.Visit)]
    protected virtual void VisitInversionComparison(PyInversionComparison node, TContext ctx)
    { this.VisitInversion(node, ctx); }

    [DelegateRequestAttribute(0, 111, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInversionComparison(PyInversionComparison node, TContext ctx)
    { this.BeforeChildrenInversion(node, ctx); }

    [DelegateRequestAttribute(0, 111, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInversionComparison(PyInversionComparison node, TContext ctx)
    { this.AfterChildrenInversion(node, ctx); }

    [DelegateRequestAttribute(0, 111, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInversionComparison(PyInversionComparison node, TContext ctx)
    { this.EnterNodeInversion(node, ctx); }

    [DelegateRequestAttribute(0, 111, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInversionComparison(PyInversionComparison node, TContext ctx)
    { this.ExitNodeInversion(node, ctx); }


    /// <summary>
    /// As with 111, the body only forwards. Overriding EnterNodeInversionNot without calling base
    /// skips EnterNodeInversion for this kind only; InversionComparison nodes still reach it.
    /// </summary>
    [DelegateRequestAttribute(0, 112, VisitorRequest.Visit)]
    protected virtual void VisitInversionNot(PyInversionNot node, TContext ctx)
    { this.VisitInversion(node, ctx); }

    [DelegateRequestAttribute(0, 112, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInversionNot(PyInversionNot node, TContext ctx)
    { this.BeforeChildrenInversion(node, ctx); }

    [DelegateRequestAttribute(0, 112, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInversionNot(PyInversionNot node, TContext ctx)
    { this.AfterChildrenInversion(node, ctx); }

    [DelegateRequestAttribute(0, 112, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInversionNot(PyInversionNot node, TContext ctx)
    { this.EnterNodeInversion(node, ctx); }

    [DelegateRequestAttribute(0, 112, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInversionNot(PyInversionNot node, TContext ctx)
    { this.ExitNodeInversion(node, ctx); }

    /// <summary>
    /// Primary (113) forwards to Compound like 104 to 108, so an override of a Compound phase also
    /// sees every PyPrimary node unless one of these five methods is overridden.
    /// </summary>
    [DelegateRequestAttribute(0, 113, VisitorRequest.Visit)]
    protected virtual void VisitPrimary(PyPrimary node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 113, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrimary(PyPrimary node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 113, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrimary(PyPrimary node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 113, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrimary(PyPrimary node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 113, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrimary(PyPrimary node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Kinds 114 to 121 are lambda-related node types, and all of them forward to Compound phase
    /// for phase. A Compound override sees each of them unless its specific handler here is
    /// overridden.
    /// </summary>
    [DelegateRequestAttribute(0, 114, VisitorRequest.Visit)]
    protected virtual void VisitLambdaKwds(PyLambdaKwds node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 114, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaKwds(PyLambdaKwds node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 114, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaKwds(PyLambdaKwds node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 114, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaKwds(PyLambdaKwds node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 114, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaKwds(PyLambdaKwds node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// A single parameter kind (115) is kept separate from the default-bearing variants 116, 117
    /// and 119. A subclass can treat them differently even though all four reach the same Compound
    /// handlers by default.
    /// </summary>
    [DelegateRequestAttribute(0, 115, VisitorRequest.Visit)]
    protected virtual void VisitLambdaParam(PyLambdaParam node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 115, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaParam(PyLambdaParam node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 115, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaParam(PyLambdaParam node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 115, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaParam(PyLambdaParam node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 115, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaParam(PyLambdaParam node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Kinds 116 and 117 carry identical bodies apart from their types. Collapsing them into one
    /// handler is not possible without changing the attribute numbers, because each node type is
    /// tagged with its own number.
    /// </summary>
    [DelegateRequestAttribute(0, 116, VisitorRequest.Visit)]
    protected virtual void VisitLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 116, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 116, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 116, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 116, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    [DelegateRequestAttribute(0, 117, VisitorRequest.Visit)]
    protected virtual void VisitLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 117, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 117, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 117, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 117, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Despite its name, kind 118 forwards to Compound, not to the LambdaStarEtc handlers used by
    /// 122. A LambdaStarEtc override therefore does not see PyLambdaParamsStarEtc nodes through
    /// these methods.
    /// </summary>
    [DelegateRequestAttribute(0, 118, VisitorRequest.Visit)]
    protected virtual void VisitLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 118, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 118, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 118, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 118, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Kind 119 follows the same five-phase Compound pattern. Overriding
    /// VisitLambdaParamWithDefault alone changes only the Visit phase for this kind; the
    /// Before/After and Enter/Exit phases still go to Compound.
    /// </summary>
    [DelegateRequestAttribute(0, 119, VisitorRequest.Visit)]
    protected virtual void VisitLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 119, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 119, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 119, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 119, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// The slash variants 120 and 121 also forward to Compound. The no-default and with-default
    /// forms stay separately hookable, and by default they behave identically.
    /// </summary>
    [DelegateRequestAttribute(0, 120, VisitorRequest.Visit)]
    protected virtual void VisitLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 120, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 120, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 120, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 120, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// As with 120, all five phases of kind 121 take the Compound route. An override that needs
    /// both the node and its children handled must cover the matching pair of phases.
    /// </summary>
    [DelegateRequestAttribute(0, 121, VisitorRequest.Visit)]
    protected virtual void VisitLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequestAttribute(0, 121, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 121, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequestAttribute(0, 121, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequestAttribute(0, 121, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }


    /// <summary>
    /// Kind 122 forwards its Visit phase to VisitLambdaStarEtc instead of to a Compound handler,
    /// which requires PyLambdaStarEtcKwds to be accepted by that method's parameter. It is the only
    /// handler in this class whose target is a LambdaStarEtc method.
    /// </summary>
    [DelegateRequestAttribute(0, 122, VisitorRequest.Visit)]
    protected virtual void VisitLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
    { this.VisitLambdaStarEtc(node, ctx); }
}
