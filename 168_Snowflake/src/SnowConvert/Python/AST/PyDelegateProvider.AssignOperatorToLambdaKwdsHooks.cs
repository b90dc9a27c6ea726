/*
 * Routes per-phase visitor callbacks for a set of Python syntax node types to the hook of a
 * broader node category, so a subclass can handle many node kinds in one place. Each node type
 * gets five virtual hooks, one per VisitorRequest phase, and every hook calls the same-phase hook
 * of its category. Operators go to the Operator hooks, the punctuator to the Punctuator hooks, and
 * literals to the Atom hooks. Primaries go to the Primary hooks, the lambda definition to the Expr
 * hooks, the two double-star pair kinds to the DoubleStarKvpair hooks, and the dictionary, pair
 * list, pair and lambda keyword nodes to the Compound hooks. Overriding a specific hook replaces
 * its forwarding, so the category hook runs for that node only if the override calls base, while
 * overriding a category hook changes every node type here that keeps the default.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Python.AST;
namespace Snowflake.SnowConvert.Python.AST;
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Assignment operators are one of seven operator kinds here (assign, binary, compare, factor,
    /// sum, term, unary) that all fall back to the Operator hooks, so a subclass that overrides
    /// only VisitOperator also sees assignment operators through this method.
    /// </summary>
    [DelegateRequest(0, 278, VisitorRequest.Visit)]
    protected virtual void VisitAssignOperator(PyAssignOperator node, TContext ctx)
    {
        // The node and context are passed on unchanged, so whatever the Operator hook records in
        // ctx is shared with the caller of this hook.
        VisitOperator(node, ctx);
    }
    /// <summary>
    /// Each phase forwards to the matching phase of the category, not to Visit, so a handler
    /// written for one phase of the category never fires in another phase.
    /// </summary>
    [DelegateRequest(0, 278, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignOperator(PyAssignOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 278, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignOperator(PyAssignOperator node, TContext ctx)
    {
        // An override of AfterChildrenAssignOperator that omits base.AfterChildrenAssignOperator
        // stops AfterChildrenOperator from running for assignment operators only; the other six
        // operator kinds still reach it.
        AfterChildrenOperator(node, ctx);
    }
    /// <summary>
    /// The five attributes on one node type share the same second number (278 here) and differ only
    /// in the VisitorRequest value, which tells which phase the method serves.
    /// </summary>
    [DelegateRequest(0, 278, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignOperator(PyAssignOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 278, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignOperator(PyAssignOperator node, TContext ctx)
    {
        // ExitNode goes to ExitNodeOperator in the same way, keeping all five phases of this node
        // type on one category.
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Binary operators use the same five-way mapping onto the Operator hooks as assignment
    /// operators, under their own number 279; to treat binary operators apart from the other
    /// operator kinds, override these specific hooks instead of the shared ones.
    /// </summary>
    [DelegateRequest(0, 279, VisitorRequest.Visit)]
    protected virtual void VisitBinaryOperator(PyBinaryOperator node, TContext ctx)
    {
        VisitOperator(node, ctx);
    }
    [DelegateRequest(0, 279, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBinaryOperator(PyBinaryOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 279, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBinaryOperator(PyBinaryOperator node, TContext ctx)
    {
        AfterChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 279, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBinaryOperator(PyBinaryOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 279, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBinaryOperator(PyBinaryOperator node, TContext ctx)
    {
        // If a subclass overrides ExitNodeBinaryOperator without calling base, ExitNodeOperator is
        // no longer reached for binary operators, while compare, factor, sum, term, unary and
        // assignment operators still reach it.
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Compare operators take the same route to the Operator hooks as the other operator kinds,
    /// under number 280.
    /// </summary>
    [DelegateRequest(0, 280, VisitorRequest.Visit)]
    protected virtual void VisitCompareOperator(PyCompareOperator node, TContext ctx)
    {
        VisitOperator(node, ctx);
    }
    [DelegateRequest(0, 280, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompareOperator(PyCompareOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 280, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompareOperator(PyCompareOperator node, TContext ctx)
    {
        // AfterChildren here ends up in AfterChildrenOperator, the same target reached by the
        // AfterChildren hook of every other operator kind in this class.
        AfterChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 280, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompareOperator(PyCompareOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 280, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompareOperator(PyCompareOperator node, TContext ctx)
    {
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// The dot-or-ellipsis punctuator is the only node type in this class routed to the Punctuator
    /// hooks; every other type here goes to Operator, Atom, Compound, DoubleStarKvpair, Primary or
    /// Expr.
    /// </summary>
    [DelegateRequest(0, 281, VisitorRequest.Visit)]
    protected virtual void VisitDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
    {
        VisitPunctuator(node, ctx);
    }
    [DelegateRequest(0, 281, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
    {
        BeforeChildrenPunctuator(node, ctx);
    }
    [DelegateRequest(0, 281, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
    {
        // Changing this call to an Operator hook would move the punctuator into the operator
        // category and take it out of any handling a subclass has put in AfterChildrenPunctuator.
        AfterChildrenPunctuator(node, ctx);
    }
    [DelegateRequest(0, 281, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
    {
        EnterNodePunctuator(node, ctx);
    }
    [DelegateRequest(0, 281, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
    {
        ExitNodePunctuator(node, ctx);
    }
    /// <summary>
    /// Factor operators fall back to the Operator hooks, so by default they are handled exactly
    /// like the other operator kinds.
    /// </summary>
    [DelegateRequest(0, 282, VisitorRequest.Visit)]
    protected virtual void VisitFactorOperator(PyFactorOperator node, TContext ctx)
    {
        VisitOperator(node, ctx);
    }
    [DelegateRequest(0, 282, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFactorOperator(PyFactorOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 282, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFactorOperator(PyFactorOperator node, TContext ctx)
    {
        AfterChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 282, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFactorOperator(PyFactorOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 282, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFactorOperator(PyFactorOperator node, TContext ctx)
    {
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Literal nodes are routed to the Atom category rather than to a literal-specific hook, so a
    /// subclass handling atoms also receives literals unless it overrides these methods.
    /// </summary>
    [DelegateRequest(0, 283, VisitorRequest.Visit)]
    protected virtual void VisitLiteral(PyLiteral node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }
    [DelegateRequest(0, 283, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteral(PyLiteral node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }
    [DelegateRequest(0, 283, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteral(PyLiteral node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }
    [DelegateRequest(0, 283, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteral(PyLiteral node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }
    [DelegateRequest(0, 283, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteral(PyLiteral node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }
    /// <summary>
    /// String literals also call the Atom hooks directly and do not pass through the Literal hooks
    /// above, so an override of VisitLiteral is not reached through these methods; to cover both
    /// kinds, override VisitAtom or both specific hooks.
    /// </summary>
    [DelegateRequest(0, 284, VisitorRequest.Visit)]
    protected virtual void VisitLiteralString(PyLiteralString node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }
    [DelegateRequest(0, 284, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteralString(PyLiteralString node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }
    [DelegateRequest(0, 284, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteralString(PyLiteralString node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }
    [DelegateRequest(0, 284, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteralString(PyLiteralString node, TContext ctx)
    {
        // EnterNode for a string literal goes to EnterNodeAtom, the same target as
        // EnterNodeLiteral, so both literal kinds meet again at the Atom level.
        EnterNodeAtom(node, ctx);
    }
    [DelegateRequest(0, 284, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteralString(PyLiteralString node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }
    /// <summary>
    /// Sum operators use the shared Operator hooks under number 285, the same mapping as the other
    /// operator kinds.
    /// </summary>
    [DelegateRequest(0, 285, VisitorRequest.Visit)]
    protected virtual void VisitSumOperator(PySumOperator node, TContext ctx)
    {
        VisitOperator(node, ctx);
    }
    [DelegateRequest(0, 285, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSumOperator(PySumOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 285, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSumOperator(PySumOperator node, TContext ctx)
    {
        AfterChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 285, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSumOperator(PySumOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 285, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSumOperator(PySumOperator node, TContext ctx)
    {
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Term operators follow the same pattern, number 286, all five phases going to the Operator
    /// hooks.
    /// </summary>
    [DelegateRequest(0, 286, VisitorRequest.Visit)]
    protected virtual void VisitTermOperator(PyTermOperator node, TContext ctx)
    {
        VisitOperator(node, ctx);
    }
    [DelegateRequest(0, 286, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTermOperator(PyTermOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 286, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTermOperator(PyTermOperator node, TContext ctx)
    {
        AfterChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 286, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTermOperator(PyTermOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 286, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTermOperator(PyTermOperator node, TContext ctx)
    {
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Unary operators are the last of the seven operator kinds routed to the Operator hooks;
    /// number 287 is shared by their five hooks.
    /// </summary>
    [DelegateRequest(0, 287, VisitorRequest.Visit)]
    protected virtual void VisitUnaryOperator(PyUnaryOperator node, TContext ctx)
    {
        VisitOperator(node, ctx);
    }
    [DelegateRequest(0, 287, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnaryOperator(PyUnaryOperator node, TContext ctx)
    {
        BeforeChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 287, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnaryOperator(PyUnaryOperator node, TContext ctx)
    {
        AfterChildrenOperator(node, ctx);
    }
    [DelegateRequest(0, 287, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnaryOperator(PyUnaryOperator node, TContext ctx)
    {
        EnterNodeOperator(node, ctx);
    }
    [DelegateRequest(0, 287, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnaryOperator(PyUnaryOperator node, TContext ctx)
    {
        ExitNodeOperator(node, ctx);
    }
    /// <summary>
    /// Dictionary nodes fall back to the Compound hooks, as do the pair list, single pair and
    /// lambda keyword nodes further down, so overriding VisitCompound affects all four kinds at
    /// once.
    /// </summary>
    [DelegateRequest(0, 55, VisitorRequest.Visit)]
    protected virtual void VisitDict(PyDict node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 55, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDict(PyDict node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 55, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDict(PyDict node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 55, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDict(PyDict node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 55, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDict(PyDict node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// This double-star pair kind shares the DoubleStarKvpair category with PyDoubleStarKvpairPair
    /// below; overriding the DoubleStarKvpair hooks covers both kinds as long as neither specific
    /// hook is overridden without calling base.
    /// </summary>
    [DelegateRequest(0, 56, VisitorRequest.Visit)]
    protected virtual void VisitDoubleStarKvpairDoubleFExpr(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
    {
        VisitDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 56, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDoubleStarKvpairDoubleFExpr(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
    {
        BeforeChildrenDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 56, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDoubleStarKvpairDoubleFExpr(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
    {
        AfterChildrenDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 56, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDoubleStarKvpairDoubleFExpr(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
    {
        EnterNodeDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 56, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDoubleStarKvpairDoubleFExpr(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
    {
        ExitNodeDoubleStarKvpair(node, ctx);
    }
    /// <summary>
    /// The pair form of the double-star pair forwards to the same DoubleStarKvpair hooks as the
    /// kind above, so the two differ only in which specific hook a subclass can override.
    /// </summary>
    [DelegateRequest(0, 57, VisitorRequest.Visit)]
    protected virtual void VisitDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
    {
        VisitDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 57, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
    {
        BeforeChildrenDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 57, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
    {
        AfterChildrenDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 57, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
    {
        EnterNodeDoubleStarKvpair(node, ctx);
    }
    [DelegateRequest(0, 57, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
    {
        ExitNodeDoubleStarKvpair(node, ctx);
    }
    /// <summary>
    /// The pair list goes to the Compound hooks, not to the DoubleStarKvpair hooks used by the two
    /// kinds above, so an override of VisitDoubleStarKvpair is not reached through these methods
    /// for PyDoubleStarKvpairs nodes.
    /// </summary>
    [DelegateRequest(0, 58, VisitorRequest.Visit)]
    protected virtual void VisitDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 58, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 58, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 58, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 58, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// A single key-value pair is routed to Compound like the dictionary that holds it, so by
    /// default a dictionary and its pairs reach the same category hooks.
    /// </summary>
    [DelegateRequest(0, 59, VisitorRequest.Visit)]
    protected virtual void VisitKvpair(PyKvpair node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 59, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKvpair(PyKvpair node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 59, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKvpair(PyKvpair node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 59, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKvpair(PyKvpair node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 59, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKvpair(PyKvpair node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Both primary kinds here, the atom element and the function call, go to the Primary hooks;
    /// overriding VisitPrimary handles both unless one of these specific hooks is overridden.
    /// </summary>
    [DelegateRequest(0, 60, VisitorRequest.Visit)]
    protected virtual void VisitPrimaryAtomElem(PyPrimaryAtomElem node, TContext ctx)
    {
        VisitPrimary(node, ctx);
    }
    [DelegateRequest(0, 60, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrimaryAtomElem(PyPrimaryAtomElem node, TContext ctx)
    {
        BeforeChildrenPrimary(node, ctx);
    }
    [DelegateRequest(0, 60, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrimaryAtomElem(PyPrimaryAtomElem node, TContext ctx)
    {
        AfterChildrenPrimary(node, ctx);
    }
    [DelegateRequest(0, 60, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrimaryAtomElem(PyPrimaryAtomElem node, TContext ctx)
    {
        EnterNodePrimary(node, ctx);
    }
    [DelegateRequest(0, 60, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrimaryAtomElem(PyPrimaryAtomElem node, TContext ctx)
    {
        ExitNodePrimary(node, ctx);
    }
    /// <summary>
    /// Function calls share the Primary category with the atom element above under their own number
    /// 61; override these hooks to single out calls.
    /// </summary>
    [DelegateRequest(0, 61, VisitorRequest.Visit)]
    protected virtual void VisitPrimaryFuncCall(PyPrimaryFuncCall node, TContext ctx)
    {
        VisitPrimary(node, ctx);
    }
    [DelegateRequest(0, 61, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrimaryFuncCall(PyPrimaryFuncCall node, TContext ctx)
    {
        BeforeChildrenPrimary(node, ctx);
    }
    [DelegateRequest(0, 61, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrimaryFuncCall(PyPrimaryFuncCall node, TContext ctx)
    {
        AfterChildrenPrimary(node, ctx);
    }
    [DelegateRequest(0, 61, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrimaryFuncCall(PyPrimaryFuncCall node, TContext ctx)
    {
        EnterNodePrimary(node, ctx);
    }
    [DelegateRequest(0, 61, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrimaryFuncCall(PyPrimaryFuncCall node, TContext ctx)
    {
        ExitNodePrimary(node, ctx);
    }
    /// <summary>
    /// The lambda definition is the only node type in this class routed to the Expr hooks, so its
    /// default handling is whatever the Expr category does.
    /// </summary>
    [DelegateRequest(0, 62, VisitorRequest.Visit)]
    protected virtual void VisitExprLambDef(PyExprLambDef node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }
    [DelegateRequest(0, 62, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprLambDef(PyExprLambDef node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }
    [DelegateRequest(0, 62, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprLambDef(PyExprLambDef node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }
    [DelegateRequest(0, 62, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprLambDef(PyExprLambDef node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }
    [DelegateRequest(0, 62, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprLambDef(PyExprLambDef node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }
    /// <summary>
    /// Lambda keyword nodes fall back to the Compound hooks, joining the dictionary, pair list and
    /// single pair kinds above.
    /// </summary>
    [DelegateRequest(0, 63, VisitorRequest.Visit)]
    protected virtual void VisitLambdaKwds(PyLambdaKwds node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 63, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaKwds(PyLambdaKwds node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 63, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaKwds(PyLambdaKwds node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 63, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaKwds(PyLambdaKwds node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 63, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaKwds(PyLambdaKwds node, TContext ctx)
    {
        // As with every hook here, removing this call would drop the category-level ExitNode
        // handling for lambda keyword nodes while their other four phases still reach Compound.
        ExitNodeCompound(node, ctx);
    }
}
