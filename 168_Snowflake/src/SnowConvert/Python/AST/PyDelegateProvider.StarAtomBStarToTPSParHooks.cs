/*
 * Gives each of a set of concrete Python syntax-node types its own overridable hooks, and by
 * default forwards every hook to the matching hook of a wider node category. A subclass therefore
 * sees these nodes through the general hook unless it overrides the specific one. Each method
 * carries a DelegateRequest attribute that names one VisitorRequest kind (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode) and a second number. That number is the same for every
 * hook of one node type and differs between types. Forwarding always keeps the phase and passes
 * the same node and context unchanged, and no hook holds state of its own: anything shared lives
 * in the TContext value and in the general hooks.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #region Specific Methods
    /// <summary>
    /// The EnterNode and ExitNode hooks for PySingleTargetSingleSubscript are both tagged 36 and
    /// fall through to the SingleTarget hooks, so code written once for that category also runs for
    /// this node. Overriding either hook without calling base cuts that fall-through for this node
    /// type only.
    /// </summary>
    [DelegateRequest(0, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx)
    {
        EnterNodeSingleTarget(node, ctx);
    }

    /// <summary>
    /// Kept symmetric with EnterNodeSingleTargetSingleSubscript. A subclass that overrides only one
    /// side still gets the general SingleTarget behaviour on the other side, so any pairing of
    /// enter and exit work has to be handled in both places.
    /// </summary>
    [DelegateRequest(0, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx)
    {
        ExitNodeSingleTarget(node, ctx);
    }

    /// <summary>
    /// This is the first of five hooks for PyStarAtomBStar, all tagged 37 and all forwarding to the
    /// StarAtom hook of the same phase. PyStarAtomName (38), PyStarAtomPStar (39) and
    /// PyStarAtomPTarget (40) below follow the same pattern, so four node types share one set of
    /// StarAtom handlers.
    /// </summary>
    [DelegateRequest(0, 37, VisitorRequest.Visit)]
    protected virtual void VisitStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    /// <summary>
    /// Overriding only this BeforeChildren hook changes that one phase for PyStarAtomBStar. Visit,
    /// AfterChildren, EnterNode and ExitNode still reach the StarAtom hooks, and the other three
    /// star-atom types are not affected.
    /// </summary>
    [DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    /// <summary>
    /// Only the forwarded call and the VisitorRequest value differ between the five hooks of one
    /// type, and the two must agree. Changing the attribute without the call, or the reverse, would
    /// route one phase's callback into another phase's general hook.
    /// </summary>
    [DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    /// <summary>
    /// EnterNode forwards to EnterNodeStarAtom and ExitNode below forwards to ExitNodeStarAtom.
    /// Whatever the general pair sets up and tears down in ctx stays balanced for this node only
    /// while both specific hooks keep forwarding.
    /// </summary>
    [DelegateRequest(0, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(0, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// Tag 38 groups the PyStarAtomName hooks. They reach the same StarAtom handlers as
    /// PyStarAtomBStar, so a change in VisitStarAtom affects both types unless one of them is
    /// overridden here.
    /// </summary>
    [DelegateRequest(0, 38, VisitorRequest.Visit)]
    protected virtual void VisitStarAtomName(PyStarAtomName node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    [DelegateRequest(0, 38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomName(PyStarAtomName node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(0, 38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomName(PyStarAtomName node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(0, 38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarAtomName(PyStarAtomName node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(0, 38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomName(PyStarAtomName node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// Tag 39 groups the PyStarAtomPStar hooks, which again forward phase for phase to the StarAtom
    /// handlers shared with the other star-atom node types.
    /// </summary>
    [DelegateRequest(0, 39, VisitorRequest.Visit)]
    protected virtual void VisitStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    [DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(0, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(0, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// Tag 40 groups the PyStarAtomPTarget hooks, the last of the four node types routed to the
    /// StarAtom handlers.
    /// </summary>
    [DelegateRequest(0, 40, VisitorRequest.Visit)]
    protected virtual void VisitStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    [DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(0, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(0, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// The PyStarTargetsTupleSequence hooks (tag 41) forward to the StarTargetsTupleSeq hooks. The
    /// called name differs from the node type name, so the routing is fixed by the call in each
    /// body, not by matching names.
    /// </summary>
    [DelegateRequest(0, 41, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        VisitStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        BeforeChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        AfterChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        EnterNodeStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        ExitNodeStarTargetsTupleSeq(node, ctx);
    }

    /// <summary>
    /// PyStarTargetsTupleSingle (tag 42) also forwards to the StarTargetsTupleSeq hooks, not to a
    /// hook named after itself, so the single and sequence tuple forms share one handler set. To
    /// treat them differently, override the hooks here or test the node's runtime type inside the
    /// general hook.
    /// </summary>
    [DelegateRequest(0, 42, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        VisitStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        BeforeChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        AfterChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        EnterNodeStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(0, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        ExitNodeStarTargetsTupleSeq(node, ctx);
    }

    /// <summary>
    /// PyStarTargetsSeq (tag 43) and PyStarTargetsSingle (tag 44) both forward to the StarTargets
    /// hooks. This is a separate category from StarTargetsTupleSeq above, so overriding one
    /// category leaves the other unchanged.
    /// </summary>
    [DelegateRequest(0, 43, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        VisitStarTargets(node, ctx);
    }

    [DelegateRequest(0, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        BeforeChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(0, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        AfterChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(0, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        EnterNodeStarTargets(node, ctx);
    }

    [DelegateRequest(0, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        ExitNodeStarTargets(node, ctx);
    }

    /// <summary>
    /// Tag 44 hooks for PyStarTargetsSingle, routed phase for phase to the same StarTargets
    /// handlers as PyStarTargetsSeq.
    /// </summary>
    [DelegateRequest(0, 44, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        VisitStarTargets(node, ctx);
    }

    [DelegateRequest(0, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        BeforeChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(0, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        AfterChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(0, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        EnterNodeStarTargets(node, ctx);
    }

    [DelegateRequest(0, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        ExitNodeStarTargets(node, ctx);
    }

    /// <summary>
    /// PyStarTargetStar (tag 45) forwards to the StarTarget hooks, the singular category, which is
    /// distinct from the plural StarTargets hooks used by tags 43 and 44.
    /// </summary>
    [DelegateRequest(0, 45, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        VisitStarTarget(node, ctx);
    }

    [DelegateRequest(0, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        BeforeChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(0, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        AfterChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(0, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        EnterNodeStarTarget(node, ctx);
    }

    [DelegateRequest(0, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        ExitNodeStarTarget(node, ctx);
    }

    /// <summary>
    /// PyStarTargetWithStarAtom (tag 46) forwards to StarTarget, not to the TargetWithStarAtom
    /// hooks used by tags 47 to 49. Code placed in VisitTargetWithStarAtom therefore does not run
    /// for this node unless it is overridden here.
    /// </summary>
    [DelegateRequest(0, 46, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        VisitStarTarget(node, ctx);
    }

    [DelegateRequest(0, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        BeforeChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(0, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        AfterChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(0, 46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        EnterNodeStarTarget(node, ctx);
    }

    [DelegateRequest(0, 46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        ExitNodeStarTarget(node, ctx);
    }

    /// <summary>
    /// PyTWSABrace (47), PyTWSADot (48) and PyTWSAStar (49) all forward to the TargetWithStarAtom
    /// hooks, so three node types share that handler set.
    /// </summary>
    [DelegateRequest(0, 47, VisitorRequest.Visit)]
    protected virtual void VisitTWSABrace(PyTWSABrace node, TContext ctx)
    {
        VisitTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTWSABrace(PyTWSABrace node, TContext ctx)
    {
        BeforeChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTWSABrace(PyTWSABrace node, TContext ctx)
    {
        AfterChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTWSABrace(PyTWSABrace node, TContext ctx)
    {
        EnterNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTWSABrace(PyTWSABrace node, TContext ctx)
    {
        ExitNodeTargetWithStarAtom(node, ctx);
    }

    /// <summary>
    /// Tag 48 hooks for PyTWSADot, each forwarding to the TargetWithStarAtom hook of the same
    /// phase.
    /// </summary>
    [DelegateRequest(0, 48, VisitorRequest.Visit)]
    protected virtual void VisitTWSADot(PyTWSADot node, TContext ctx)
    {
        VisitTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTWSADot(PyTWSADot node, TContext ctx)
    {
        BeforeChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTWSADot(PyTWSADot node, TContext ctx)
    {
        AfterChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTWSADot(PyTWSADot node, TContext ctx)
    {
        EnterNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTWSADot(PyTWSADot node, TContext ctx)
    {
        ExitNodeTargetWithStarAtom(node, ctx);
    }

    /// <summary>
    /// Tag 49 hooks for PyTWSAStar, the last type here that routes to TargetWithStarAtom.
    /// </summary>
    [DelegateRequest(0, 49, VisitorRequest.Visit)]
    protected virtual void VisitTWSAStar(PyTWSAStar node, TContext ctx)
    {
        VisitTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTWSAStar(PyTWSAStar node, TContext ctx)
    {
        BeforeChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 49, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTWSAStar(PyTWSAStar node, TContext ctx)
    {
        AfterChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 49, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTWSAStar(PyTWSAStar node, TContext ctx)
    {
        EnterNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(0, 49, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTWSAStar(PyTWSAStar node, TContext ctx)
    {
        ExitNodeTargetWithStarAtom(node, ctx);
    }

    /// <summary>
    /// PyTPrimary (tag 50) is the only type here that forwards to the Compound hooks. A change to
    /// the general Compound handlers reaches this node along with whatever else uses that category.
    /// </summary>
    [DelegateRequest(0, 50, VisitorRequest.Visit)]
    protected virtual void VisitTPrimary(PyTPrimary node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 50, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimary(PyTPrimary node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 50, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimary(PyTPrimary node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 50, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPrimary(PyTPrimary node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 50, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimary(PyTPrimary node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyTPSBracedSlices (51), PyTPSDotName (52), PyTPSGenExp (53) and PyTPSPar (54) all forward to
    /// the TPrimarySuffix hooks. These are separate from the Compound hooks that PyTPrimary uses.
    /// </summary>
    [DelegateRequest(0, 51, VisitorRequest.Visit)]
    protected virtual void VisitTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 51, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 51, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 51, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 51, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// Tag 52 hooks for PyTPSDotName, forwarding phase for phase to TPrimarySuffix like the other
    /// three suffix types.
    /// </summary>
    [DelegateRequest(0, 52, VisitorRequest.Visit)]
    protected virtual void VisitTPSDotName(PyTPSDotName node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 52, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSDotName(PyTPSDotName node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 52, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSDotName(PyTPSDotName node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 52, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPSDotName(PyTPSDotName node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 52, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSDotName(PyTPSDotName node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// Tag 53 hooks for PyTPSGenExp, routed to the same TPrimarySuffix handlers, so behaviour
    /// written there applies to it unchanged.
    /// </summary>
    [DelegateRequest(0, 53, VisitorRequest.Visit)]
    protected virtual void VisitTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 53, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 53, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 53, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 53, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// Tag 54 hooks for PyTPSPar, the last of the four node types sharing the TPrimarySuffix
    /// handlers.
    /// </summary>
    [DelegateRequest(0, 54, VisitorRequest.Visit)]
    protected virtual void VisitTPSPar(PyTPSPar node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 54, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSPar(PyTPSPar node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 54, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSPar(PyTPSPar node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(0, 54, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPSPar(PyTPSPar node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// As with every exit hook here, overriding this one without calling base skips
    /// ExitNodeTPrimarySuffix for PyTPSPar. The enter-side work done by EnterNodeTPrimarySuffix
    /// would then not be matched on exit.
    /// </summary>
    [DelegateRequest(0, 54, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSPar(PyTPSPar node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }
    #endregion
}
