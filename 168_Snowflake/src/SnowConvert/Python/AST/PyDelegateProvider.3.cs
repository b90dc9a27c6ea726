using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #region Specific Methods
    /// <summary>
    /// Each node kind gets five hooks, one per VisitorRequest value: VisitorRedirect,
    /// BeforeChildren, AfterChildren, Visit and ExitNode. Every hook here only forwards to the
    /// same-phase hook of the node's family, so overriding a family hook covers all of its kinds at
    /// once, while overriding one of these covers just that kind.
    /// </summary>
    [DelegateRequest(typeof(PySingleTargetSingleSubscript), VisitorRequest.Visit)]
    protected virtual void EnterNodeSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx)
    {
        // A single-subscript target forwards only its Visit and ExitNode phases to the
        // single-target family. Its redirect and child-phase hooks are not declared in this block,
        // so whatever handles those phases for it is not set here.
        EnterNodeSingleTarget(node, ctx);
    }

    [DelegateRequest(typeof(PySingleTargetSingleSubscript), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx)
    {
        ExitNodeSingleTarget(node, ctx);
    }

    /// <summary>
    /// The redirect phase is forwarded like the others, so a family-level VisitStarAtom override
    /// also sees star atoms of this kind.
    /// </summary>
    [DelegateRequest(typeof(PyStarAtomBStar), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        // The argument passes up as the family type, so a family handler that needs
        // PyStarAtomBStar members has to test the runtime type itself.
        VisitStarAtom(node, ctx);
    }

    /// <summary>
    /// Before-children and after-children must both forward to the family. If only one is
    /// overridden per kind, family code that pairs them, for example to push and pop state on ctx,
    /// would see an unbalanced sequence.
    /// </summary>
    [DelegateRequest(typeof(PyStarAtomBStar), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomBStar), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    /// <summary>
    /// The Visit request maps to an EnterNode hook. Its partner is the ExitNode hook below, and the
    /// two are kept forwarding to matching family hooks for the same reason.
    /// </summary>
    [DelegateRequest(typeof(PyStarAtomBStar), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomBStar), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomBStar(PyStarAtomBStar node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// A name star atom shares the star-atom family hooks with the braced, parenthesised-star and
    /// parenthesised-target kinds, so a change to a family hook reaches all four.
    /// </summary>
    [DelegateRequest(typeof(PyStarAtomName), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarAtomName(PyStarAtomName node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomName), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomName(PyStarAtomName node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomName), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomName(PyStarAtomName node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomName), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarAtomName(PyStarAtomName node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomName), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomName(PyStarAtomName node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// This kind forwards all five phases to the star-atom family, the same as the other star-atom
    /// kinds.
    /// </summary>
    [DelegateRequest(typeof(PyStarAtomPStar), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPStar), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPStar), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPStar), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPStar), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomPStar(PyStarAtomPStar node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// This kind forwards all five phases to the star-atom family as well, even though its name
    /// mentions a target.
    /// </summary>
    [DelegateRequest(typeof(PyStarAtomPTarget), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        VisitStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPTarget), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        BeforeChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPTarget), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        AfterChildrenStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPTarget), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        EnterNodeStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyStarAtomPTarget), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtomPTarget(PyStarAtomPTarget node, TContext ctx)
    {
        ExitNodeStarAtom(node, ctx);
    }

    /// <summary>
    /// Note the name mismatch: the sequence kind forwards to the family hooks spelled with "Seq",
    /// not "Sequence". Renaming either side needs care, since these forwarders are the only link
    /// between them.
    /// </summary>
    [DelegateRequest(typeof(PyStarTargetsTupleSequence), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        // Passes the node up typed as the tuple-sequence family, the same family used by the
        // single-element tuple kind below.
        VisitStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSequence), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        BeforeChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSequence), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        AfterChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSequence), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        EnterNodeStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSequence), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsTupleSequence(PyStarTargetsTupleSequence node, TContext ctx)
    {
        ExitNodeStarTargetsTupleSeq(node, ctx);
    }

    /// <summary>
    /// A single-element tuple shares the tuple-sequence family hooks. A family handler therefore
    /// cannot assume the node holds more than one element.
    /// </summary>
    [DelegateRequest(typeof(PyStarTargetsTupleSingle), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        // Passes the node up typed as the tuple-sequence family, so the handler receives it under
        // the family type.
        VisitStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSingle), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        BeforeChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSingle), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        AfterChildrenStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSingle), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        EnterNodeStarTargetsTupleSeq(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsTupleSingle), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsTupleSingle(PyStarTargetsTupleSingle node, TContext ctx)
    {
        ExitNodeStarTargetsTupleSeq(node, ctx);
    }

    /// <summary>
    /// Star-target sequences and single star targets both end in the star-targets family hooks,
    /// separate from the tuple family above.
    /// </summary>
    [DelegateRequest(typeof(PyStarTargetsSeq), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        VisitStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSeq), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        BeforeChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSeq), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        AfterChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSeq), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        EnterNodeStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSeq), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsSeq(PyStarTargetsSeq node, TContext ctx)
    {
        ExitNodeStarTargets(node, ctx);
    }

    /// <summary>
    /// A single star target reaches the same star-targets family hooks as the sequence form.
    /// </summary>
    [DelegateRequest(typeof(PyStarTargetsSingle), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        VisitStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSingle), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        BeforeChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSingle), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        AfterChildrenStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSingle), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        EnterNodeStarTargets(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetsSingle), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsSingle(PyStarTargetsSingle node, TContext ctx)
    {
        ExitNodeStarTargets(node, ctx);
    }

    /// <summary>
    /// The starred target and the target-with-star-atom forms both forward to the star-target
    /// family hooks.
    /// </summary>
    [DelegateRequest(typeof(PyStarTargetStar), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        VisitStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetStar), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        BeforeChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetStar), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        AfterChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetStar), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        EnterNodeStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetStar), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetStar(PyStarTargetStar node, TContext ctx)
    {
        ExitNodeStarTarget(node, ctx);
    }

    /// <summary>
    /// This kind is itself routed into the star-target family. Its own variants below, brace, dot
    /// and star, route to the target-with-star-atom hooks instead, so the two families stay
    /// separate hops.
    /// </summary>
    [DelegateRequest(typeof(PyStarTargetWithStarAtom), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        VisitStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetWithStarAtom), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        BeforeChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetWithStarAtom), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        AfterChildrenStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetWithStarAtom), VisitorRequest.Visit)]
    protected virtual void EnterNodeStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        EnterNodeStarTarget(node, ctx);
    }

    [DelegateRequest(typeof(PyStarTargetWithStarAtom), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetWithStarAtom(PyStarTargetWithStarAtom node, TContext ctx)
    {
        ExitNodeStarTarget(node, ctx);
    }

    /// <summary>
    /// The brace, dot and star variants all forward to the target-with-star-atom family. Overriding
    /// VisitTargetWithStarAtom therefore does not by itself reach the star-target family hooks.
    /// </summary>
    [DelegateRequest(typeof(PyTWSABrace), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTWSABrace(PyTWSABrace node, TContext ctx)
    {
        VisitTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSABrace), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTWSABrace(PyTWSABrace node, TContext ctx)
    {
        BeforeChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSABrace), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTWSABrace(PyTWSABrace node, TContext ctx)
    {
        AfterChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSABrace), VisitorRequest.Visit)]
    protected virtual void EnterNodeTWSABrace(PyTWSABrace node, TContext ctx)
    {
        EnterNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSABrace), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTWSABrace(PyTWSABrace node, TContext ctx)
    {
        ExitNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSADot), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTWSADot(PyTWSADot node, TContext ctx)
    {
        VisitTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSADot), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTWSADot(PyTWSADot node, TContext ctx)
    {
        BeforeChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSADot), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTWSADot(PyTWSADot node, TContext ctx)
    {
        AfterChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSADot), VisitorRequest.Visit)]
    protected virtual void EnterNodeTWSADot(PyTWSADot node, TContext ctx)
    {
        EnterNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSADot), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTWSADot(PyTWSADot node, TContext ctx)
    {
        ExitNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSAStar), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTWSAStar(PyTWSAStar node, TContext ctx)
    {
        VisitTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSAStar), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTWSAStar(PyTWSAStar node, TContext ctx)
    {
        BeforeChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSAStar), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTWSAStar(PyTWSAStar node, TContext ctx)
    {
        AfterChildrenTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSAStar), VisitorRequest.Visit)]
    protected virtual void EnterNodeTWSAStar(PyTWSAStar node, TContext ctx)
    {
        EnterNodeTargetWithStarAtom(node, ctx);
    }

    [DelegateRequest(typeof(PyTWSAStar), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTWSAStar(PyTWSAStar node, TContext ctx)
    {
        ExitNodeTargetWithStarAtom(node, ctx);
    }

    /// <summary>
    /// The target-primary node skips a dedicated family and goes straight to the compound hooks.
    /// Every compound handler is therefore also run for PyTPrimary nodes unless this forwarder is
    /// overridden.
    /// </summary>
    [DelegateRequest(typeof(PyTPrimary), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTPrimary(PyTPrimary node, TContext ctx)
    {
        // Overriding this hook without calling it lets a subclass keep target primaries out of
        // general compound handling.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// The child-phase hooks forward to the compound handlers as well, so compound before and after
    /// logic wraps the children of target primaries too.
    /// </summary>
    [DelegateRequest(typeof(PyTPrimary), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimary(PyTPrimary node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(typeof(PyTPrimary), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimary(PyTPrimary node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(typeof(PyTPrimary), VisitorRequest.Visit)]
    protected virtual void EnterNodeTPrimary(PyTPrimary node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(typeof(PyTPrimary), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimary(PyTPrimary node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The four suffix kinds, braced slices, dot name, generator expression and parenthesised, all
    /// forward to the TPrimarySuffix family hooks.
    /// </summary>
    [DelegateRequest(typeof(PyTPSBracedSlices), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        // This only forwards; the suffix family handler gets the node typed as its family type.
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSBracedSlices), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSBracedSlices), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSBracedSlices), VisitorRequest.Visit)]
    protected virtual void EnterNodeTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSBracedSlices), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSBracedSlices(PyTPSBracedSlices node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// A dot-name suffix reaches the same suffix family hooks as the other three suffix kinds.
    /// </summary>
    [DelegateRequest(typeof(PyTPSDotName), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTPSDotName(PyTPSDotName node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSDotName), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSDotName(PyTPSDotName node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSDotName), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSDotName(PyTPSDotName node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSDotName), VisitorRequest.Visit)]
    protected virtual void EnterNodeTPSDotName(PyTPSDotName node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSDotName), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSDotName(PyTPSDotName node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// A generator-expression suffix is treated as a suffix kind here; its forwarding shows nothing
    /// specific to generator expressions.
    /// </summary>
    [DelegateRequest(typeof(PyTPSGenExp), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSGenExp), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSGenExp), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSGenExp), VisitorRequest.Visit)]
    protected virtual void EnterNodeTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSGenExp), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSGenExp(PyTPSGenExp node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }

    /// <summary>
    /// A parenthesised suffix forwards all five phases to the suffix family, like the other three
    /// suffix kinds.
    /// </summary>
    [DelegateRequest(typeof(PyTPSPar), VisitorRequest.VisitorRedirect)]
    protected virtual void VisitTPSPar(PyTPSPar node, TContext ctx)
    {
        VisitTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSPar), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPSPar(PyTPSPar node, TContext ctx)
    {
        BeforeChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSPar), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPSPar(PyTPSPar node, TContext ctx)
    {
        AfterChildrenTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSPar), VisitorRequest.Visit)]
    protected virtual void EnterNodeTPSPar(PyTPSPar node, TContext ctx)
    {
        EnterNodeTPrimarySuffix(node, ctx);
    }

    [DelegateRequest(typeof(PyTPSPar), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPSPar(PyTPSPar node, TContext ctx)
    {
        ExitNodeTPrimarySuffix(node, ctx);
    }
    #endregion
}
