/*
 * Routes visitor callbacks for specific Python syntax-node kinds to the handlers of broader node
 * kinds. A subclass therefore gets the general behaviour by default and can specialise one node
 * kind and one phase at a time. Each protected virtual method carries a DelegateRequest attribute
 * naming a VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. When
 * invoked, each method passes its node and context unchanged to the same-phase method of a broader
 * kind: Compound, Expr, AtomElem, LambdaStarEtc, NamedExpr or StarExpr. None of these methods
 * keeps state, and the TContext value is handed on exactly as received.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST;

public abstract partial class PyDelegateProvider<TContext>
{

    /// <summary>
    /// The node and context go straight to the LambdaStarEtc handler of the same phase, so by
    /// default a PyLambdaStarEtcKwds node is handled exactly like its broader kind. A subclass that
    /// overrides this method without calling base takes the node away from the LambdaStarEtc
    /// handler for this phase only; the other phases of the same node still forward.
    /// </summary>
    [DelegateRequest(0, 122, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
    {
        // This call compiles only while PyLambdaStarEtcKwds converts to the parameter type of
        // BeforeChildrenLambdaStarEtc; if that node type stops doing so, the forwarding must
        // change too.
        this.BeforeChildrenLambdaStarEtc(node, ctx);
    }


    /// <summary>
    /// The VisitorRequest value in the attribute matches both the phase in the method name and the
    /// phase of the method it forwards to. Keeping these three aligned is what lets the broader
    /// handler for a phase see this node in that phase.
    /// </summary>
    [DelegateRequest(0, 122, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
    {
        this.AfterChildrenLambdaStarEtc(node, ctx);
    }


    /// <summary>
    /// All five phase methods of one node kind share the same first two attribute arguments; for
    /// this kind they are 0 and 122.
    /// </summary>
    [DelegateRequest(0, 122, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
    {
        this.EnterNodeLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 122, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
    {
        this.ExitNodeLambdaStarEtc(node, ctx);
    }


    /// <summary>
    /// PyLambdaStarEtcStar takes the next second attribute argument, 123. Like the Kwds and
    /// StarComma variants, it forwards all five phases to the LambdaStarEtc handlers. An override
    /// of a LambdaStarEtc method therefore reaches all three variants, except where a variant's own
    /// method for that phase is overridden.
    /// </summary>
    [DelegateRequest(0, 123, VisitorRequest.Visit)]
    protected virtual void VisitLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
    {
        // Visit for this variant lands in VisitLambdaStarEtc with the node unchanged, so code
        // there receives the variant through the broader parameter type.
        this.VisitLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 123, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
    {
        this.BeforeChildrenLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 123, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
    {
        this.AfterChildrenLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 123, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
    {
        // Overriding EnterNodeLambdaStarEtc alone changes this phase for the Star, Kwds and
        // StarComma variants at once.
        this.EnterNodeLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 123, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
    {
        this.ExitNodeLambdaStarEtc(node, ctx);
    }


    /// <summary>
    /// PyLambdaStarEtcStarComma, tagged 124, is the third kind here that falls back to the
    /// LambdaStarEtc handlers, with the same per-phase mapping as the two kinds before it.
    /// </summary>
    [DelegateRequest(0, 124, VisitorRequest.Visit)]
    protected virtual void VisitLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
    {
        this.VisitLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 124, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
    {
        this.BeforeChildrenLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 124, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
    {
        this.AfterChildrenLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 124, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
    {
        this.EnterNodeLambdaStarEtc(node, ctx);
    }


    [DelegateRequest(0, 124, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
    {
        // The ExitNode phase ends at ExitNodeLambdaStarEtc; nothing else runs in this method.
        this.ExitNodeLambdaStarEtc(node, ctx);
    }


    /// <summary>
    /// PyForIfClause, tagged 125, is the first kind in this file that falls back to the Compound
    /// handlers. ForIfClauses, GenExp, Exprs and StarBitwiseOr do the same, so a subclass that
    /// handles Compound generically covers all five unless it overrides one of their specific
    /// methods.
    /// </summary>
    [DelegateRequest(0, 125, VisitorRequest.Visit)]
    protected virtual void VisitForIfClause(PyForIfClause node, TContext ctx)
    {
        // Because the call goes through this, an override of VisitCompound in a subclass runs here
        // as well.
        this.VisitCompound(node, ctx);
    }


    [DelegateRequest(0, 125, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForIfClause(PyForIfClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 125, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForIfClause(PyForIfClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 125, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForIfClause(PyForIfClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(0, 125, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForIfClause(PyForIfClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// PyForIfClauses, tagged 126, forwards each phase to the Compound handler of that phase, just
    /// as the single-clause kind above does.
    /// </summary>
    [DelegateRequest(0, 126, VisitorRequest.Visit)]
    protected virtual void VisitForIfClauses(PyForIfClauses node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }


    [DelegateRequest(0, 126, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForIfClauses(PyForIfClauses node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 126, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForIfClauses(PyForIfClauses node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 126, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForIfClauses(PyForIfClauses node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(0, 126, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForIfClauses(PyForIfClauses node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// PyGenExp, tagged 127, also falls back to Compound, so by default a generator expression gets
    /// the same phase handling as any other node kind that forwards to Compound.
    /// </summary>
    [DelegateRequest(0, 127, VisitorRequest.Visit)]
    protected virtual void VisitGenExp(PyGenExp node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }


    [DelegateRequest(0, 127, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGenExp(PyGenExp node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 127, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGenExp(PyGenExp node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 127, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGenExp(PyGenExp node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(0, 127, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGenExp(PyGenExp node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// PyNamedExprExpr, tagged 128, and PyNamedExprName, tagged 129, both forward to the NamedExpr
    /// handlers. To treat just one of them differently, override that kind's phase method instead
    /// of the NamedExpr one.
    /// </summary>
    [DelegateRequest(0, 128, VisitorRequest.Visit)]
    protected virtual void VisitNamedExprExpr(PyNamedExprExpr node, TContext ctx)
    {
        this.VisitNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 128, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedExprExpr(PyNamedExprExpr node, TContext ctx)
    {
        this.BeforeChildrenNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 128, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedExprExpr(PyNamedExprExpr node, TContext ctx)
    {
        this.AfterChildrenNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 128, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedExprExpr(PyNamedExprExpr node, TContext ctx)
    {
        this.EnterNodeNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 128, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedExprExpr(PyNamedExprExpr node, TContext ctx)
    {
        // As with the other phases, only ExitNodeNamedExpr runs for this node unless a subclass
        // overrides this method.
        this.ExitNodeNamedExpr(node, ctx);
    }


    /// <summary>
    /// PyNamedExprName forwards its five phases in the same way as PyNamedExprExpr, so the two
    /// share one set of broader handlers.
    /// </summary>
    [DelegateRequest(0, 129, VisitorRequest.Visit)]
    protected virtual void VisitNamedExprName(PyNamedExprName node, TContext ctx)
    {
        this.VisitNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 129, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedExprName(PyNamedExprName node, TContext ctx)
    {
        this.BeforeChildrenNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 129, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedExprName(PyNamedExprName node, TContext ctx)
    {
        this.AfterChildrenNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 129, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedExprName(PyNamedExprName node, TContext ctx)
    {
        this.EnterNodeNamedExpr(node, ctx);
    }


    [DelegateRequest(0, 129, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedExprName(PyNamedExprName node, TContext ctx)
    {
        this.ExitNodeNamedExpr(node, ctx);
    }


    /// <summary>
    /// PyAtomDict, tagged 130, starts a run of seven atom kinds, tagged 130 to 136: Dict, DictComp,
    /// List, ListComp, Set, SetComp and Tuple. Each of the seven forwards all five phases to the
    /// AtomElem handlers.
    /// </summary>
    [DelegateRequest(0, 130, VisitorRequest.Visit)]
    protected virtual void VisitAtomDict(PyAtomDict node, TContext ctx)
    {
        // An override of VisitAtomElem therefore applies to all seven atom kinds at once, unless a
        // specific kind's Visit method here is itself overridden.
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 130, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomDict(PyAtomDict node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 130, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomDict(PyAtomDict node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 130, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomDict(PyAtomDict node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 130, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomDict(PyAtomDict node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyAtomDictComp, tagged 131, shares the AtomElem handlers with the plain dictionary atom, so
    /// by default the two are handled alike.
    /// </summary>
    [DelegateRequest(0, 131, VisitorRequest.Visit)]
    protected virtual void VisitAtomDictComp(PyAtomDictComp node, TContext ctx)
    {
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 131, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomDictComp(PyAtomDictComp node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 131, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomDictComp(PyAtomDictComp node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 131, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomDictComp(PyAtomDictComp node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 131, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomDictComp(PyAtomDictComp node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyAtomList, tagged 132, forwards to AtomElem with the same per-phase mapping as the
    /// dictionary atoms.
    /// </summary>
    [DelegateRequest(0, 132, VisitorRequest.Visit)]
    protected virtual void VisitAtomList(PyAtomList node, TContext ctx)
    {
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomList(PyAtomList node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomList(PyAtomList node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 132, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomList(PyAtomList node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 132, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomList(PyAtomList node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyAtomListComp, tagged 133, also falls back to AtomElem.
    /// </summary>
    [DelegateRequest(0, 133, VisitorRequest.Visit)]
    protected virtual void VisitAtomListComp(PyAtomListComp node, TContext ctx)
    {
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 133, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomListComp(PyAtomListComp node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 133, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomListComp(PyAtomListComp node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 133, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomListComp(PyAtomListComp node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 133, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomListComp(PyAtomListComp node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyAtomSet, tagged 134, forwards to AtomElem in the same way.
    /// </summary>
    [DelegateRequest(0, 134, VisitorRequest.Visit)]
    protected virtual void VisitAtomSet(PyAtomSet node, TContext ctx)
    {
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 134, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomSet(PyAtomSet node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 134, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomSet(PyAtomSet node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 134, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomSet(PyAtomSet node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 134, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomSet(PyAtomSet node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyAtomSetComp, tagged 135, completes the set pair, with both set kinds reaching the same
    /// AtomElem handlers.
    /// </summary>
    [DelegateRequest(0, 135, VisitorRequest.Visit)]
    protected virtual void VisitAtomSetComp(PyAtomSetComp node, TContext ctx)
    {
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 135, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomSetComp(PyAtomSetComp node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 135, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomSetComp(PyAtomSetComp node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 135, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomSetComp(PyAtomSetComp node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 135, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomSetComp(PyAtomSetComp node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyAtomTuple, tagged 136, is the last of the atom kinds that forward to AtomElem.
    /// </summary>
    [DelegateRequest(0, 136, VisitorRequest.Visit)]
    protected virtual void VisitAtomTuple(PyAtomTuple node, TContext ctx)
    {
        this.VisitAtomElem(node, ctx);
    }


    [DelegateRequest(0, 136, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomTuple(PyAtomTuple node, TContext ctx)
    {
        this.BeforeChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 136, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomTuple(PyAtomTuple node, TContext ctx)
    {
        this.AfterChildrenAtomElem(node, ctx);
    }


    [DelegateRequest(0, 136, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomTuple(PyAtomTuple node, TContext ctx)
    {
        this.EnterNodeAtomElem(node, ctx);
    }


    [DelegateRequest(0, 136, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomTuple(PyAtomTuple node, TContext ctx)
    {
        this.ExitNodeAtomElem(node, ctx);
    }


    /// <summary>
    /// PyEmbededExpr, tagged 137, skips the intermediate kinds and forwards straight to the Expr
    /// handlers, as PyUnsupportedExpr does further down. An override of an Expr method therefore
    /// reaches both kinds.
    /// </summary>
    [DelegateRequest(0, 137, VisitorRequest.Visit)]
    protected virtual void VisitEmbededExpr(PyEmbededExpr node, TContext ctx)
    {
        // The name is used as spelled here; renaming it would also require changing the node type
        // and every caller that refers to it.
        this.VisitExpr(node, ctx);
    }


    [DelegateRequest(0, 137, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEmbededExpr(PyEmbededExpr node, TContext ctx)
    {
        this.BeforeChildrenExpr(node, ctx);
    }


    [DelegateRequest(0, 137, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEmbededExpr(PyEmbededExpr node, TContext ctx)
    {
        this.AfterChildrenExpr(node, ctx);
    }


    [DelegateRequest(0, 137, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEmbededExpr(PyEmbededExpr node, TContext ctx)
    {
        this.EnterNodeExpr(node, ctx);
    }


    [DelegateRequest(0, 137, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEmbededExpr(PyEmbededExpr node, TContext ctx)
    {
        this.ExitNodeExpr(node, ctx);
    }


    /// <summary>
    /// PyExprs, tagged 138, joins the kinds that fall back to the Compound handlers.
    /// </summary>
    [DelegateRequest(0, 138, VisitorRequest.Visit)]
    protected virtual void VisitExprs(PyExprs node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }


    [DelegateRequest(0, 138, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprs(PyExprs node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 138, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprs(PyExprs node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 138, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprs(PyExprs node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(0, 138, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprs(PyExprs node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// PyStarBitwiseOr, tagged 139, also forwards to Compound rather than to StarExpr, so overrides
    /// of StarExpr methods do not reach it.
    /// </summary>
    [DelegateRequest(0, 139, VisitorRequest.Visit)]
    protected virtual void VisitStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }


    [DelegateRequest(0, 139, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 139, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(0, 139, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(0, 139, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// PyUnsupportedExpr, tagged 140, falls back to the Expr handlers. A subclass that needs to
    /// notice such nodes must override one of these methods, because by default they pass through
    /// Expr like any other expression.
    /// </summary>
    [DelegateRequest(0, 140, VisitorRequest.Visit)]
    protected virtual void VisitUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
    {
        this.VisitExpr(node, ctx);
    }


    [DelegateRequest(0, 140, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
    {
        this.BeforeChildrenExpr(node, ctx);
    }


    [DelegateRequest(0, 140, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
    {
        this.AfterChildrenExpr(node, ctx);
    }


    [DelegateRequest(0, 140, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
    {
        this.EnterNodeExpr(node, ctx);
    }


    [DelegateRequest(0, 140, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
    {
        this.ExitNodeExpr(node, ctx);
    }


    /// <summary>
    /// PyStarExprExpr, tagged 141, forwards its Visit phase to VisitStarExpr with the node and
    /// context unchanged.
    /// </summary>
    [DelegateRequest(0, 141, VisitorRequest.Visit)]
    protected virtual void VisitStarExprExpr(PyStarExprExpr node, TContext ctx)
    {
        this.VisitStarExpr(node, ctx);
    }

}
