// Added: the hooks of the group kinds ArgExpr .. TargetWithStarAtom (PyConstants 308-322), which the hooks of
// their member kinds forward to (VisitArgExprExpr -> VisitArgExpr ...) but no slice of the first commit holds
// (PyDelegateProvider.TPrimarySuffixToPatternsHooks.cs starts in the middle of TargetWithStarAtom). Written in the form of the other slices:
// each hook forwards to the same hook of the kind's base class.
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Snowflake.SnowConvert.Python.AST;
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Kinds 308 to 322 form the group level of the hook chain. More specific kinds, such as the
    /// star-atom, tuple and TWSA kinds elsewhere in this class, forward their hooks to these group
    /// hooks. Each group hook then forwards to the same-phase Compound hook, either directly or,
    /// for DelTAtom and DelTAtomTargets, through other group hooks. Each hook is protected virtual,
    /// so an override decides whether the later steps still run by calling base or not.
    /// </summary>
    [DelegateRequest(308, VisitorRequest.Visit)]
    protected virtual void VisitArgExpr(PyArgExpr node, TContext ctx)
    {
        // This call compiles only because PyArgExpr converts to the parameter type of
        // VisitCompound. The Compound handler therefore receives the node under that wider static
        // type and must test the runtime type if it needs members specific to PyArgExpr.
        VisitCompound(node, ctx);
    }
    /// <summary>
    /// All five ArgExpr hooks carry the same kind number, 308; only the VisitorRequest value tells
    /// them apart.
    /// </summary>
    [DelegateRequest(308, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArgExpr(PyArgExpr node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(308, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArgExpr(PyArgExpr node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// EnterNode and ExitNode forward to the matching Compound pair, so any Compound code that
    /// opens something on entry and closes it on exit stays balanced for this kind.
    /// </summary>
    [DelegateRequest(308, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArgExpr(PyArgExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(308, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArgExpr(PyArgExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyArgs follows the same one-hop pattern: every phase lands in the Compound hook of the same
    /// name, with no group in between.
    /// </summary>
    [DelegateRequest(309, VisitorRequest.Visit)]
    protected virtual void VisitArgs(PyArgs node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(309, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArgs(PyArgs node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(309, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArgs(PyArgs node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(309, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArgs(PyArgs node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(309, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArgs(PyArgs node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// KwargOrDoubleStar (310), KwargOrStar (311) and Kwargs (312) each forward directly to
    /// Compound. No single override here covers all three keyword-argument forms; each group hook
    /// has to be overridden, or the runtime type tested inside the Compound hook.
    /// </summary>
    [DelegateRequest(310, VisitorRequest.Visit)]
    protected virtual void VisitKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(310, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(310, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(310, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(310, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    [DelegateRequest(311, VisitorRequest.Visit)]
    protected virtual void VisitKwargOrStar(PyKwargOrStar node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(311, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKwargOrStar(PyKwargOrStar node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(311, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKwargOrStar(PyKwargOrStar node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(311, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKwargOrStar(PyKwargOrStar node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(311, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKwargOrStar(PyKwargOrStar node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    [DelegateRequest(312, VisitorRequest.Visit)]
    protected virtual void VisitKwargs(PyKwargs node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(312, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKwargs(PyKwargs node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(312, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKwargs(PyKwargs node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(312, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKwargs(PyKwargs node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(312, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKwargs(PyKwargs node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// DelTarget is the top of a three-level chain: PyDelTAtomTargets forwards to the DelTAtom
    /// hooks, those forward to these, and these forward to Compound. Overriding a DelTarget hook
    /// therefore also catches DelTAtom and DelTAtomTargets nodes, as long as their own hooks are
    /// left alone or call base.
    /// </summary>
    [DelegateRequest(313, VisitorRequest.Visit)]
    protected virtual void VisitDelTarget(PyDelTarget node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(313, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTarget(PyDelTarget node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(313, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTarget(PyDelTarget node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(313, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTarget(PyDelTarget node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(313, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTarget(PyDelTarget node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    [DelegateRequest(314, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtom(PyDelTAtom node, TContext ctx)
    {
        // Unlike the other group hooks, this goes to VisitDelTarget rather than VisitCompound. An
        // override of VisitDelTarget runs here first, and Compound runs after it only if that
        // override calls base.
        VisitDelTarget(node, ctx);
    }
    [DelegateRequest(314, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtom(PyDelTAtom node, TContext ctx)
    {
        BeforeChildrenDelTarget(node, ctx);
    }
    [DelegateRequest(314, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtom(PyDelTAtom node, TContext ctx)
    {
        AfterChildrenDelTarget(node, ctx);
    }
    [DelegateRequest(314, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtom(PyDelTAtom node, TContext ctx)
    {
        EnterNodeDelTarget(node, ctx);
    }
    [DelegateRequest(314, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtom(PyDelTAtom node, TContext ctx)
    {
        // ExitNode takes the same path as Visit for this kind, DelTAtom then DelTarget then
        // Compound, so entry and exit handling reach matching overrides.
        ExitNodeDelTarget(node, ctx);
    }
    [DelegateRequest(315, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
    {
        // Traced for a PyDelTAtomTargets node, VisitDelTAtomTargets calls VisitDelTAtom, which
        // calls VisitDelTarget, which calls VisitCompound. One visit therefore reaches four
        // virtual hooks in that order, and overriding any of them without calling base cuts off
        // the ones after it.
        VisitDelTAtom(node, ctx);
    }
    [DelegateRequest(315, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
    {
        BeforeChildrenDelTAtom(node, ctx);
    }
    [DelegateRequest(315, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
    {
        AfterChildrenDelTAtom(node, ctx);
    }
    [DelegateRequest(315, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
    {
        EnterNodeDelTAtom(node, ctx);
    }
    [DelegateRequest(315, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
    {
        ExitNodeDelTAtom(node, ctx);
    }
    /// <summary>
    /// This kind forwards straight to Compound, not to the SingleTarget hooks at 317. Overriding a
    /// SingleTarget hook does not reach it through these calls.
    /// </summary>
    [DelegateRequest(316, VisitorRequest.Visit)]
    protected virtual void VisitSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(316, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(316, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(316, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(316, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PySingleTargetSingleSubscript forwards its EnterNode and ExitNode requests to the
    /// SingleTarget hooks. A change here also reaches that kind for those two phases.
    /// </summary>
    [DelegateRequest(317, VisitorRequest.Visit)]
    protected virtual void VisitSingleTarget(PySingleTarget node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(317, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTarget(PySingleTarget node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(317, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTarget(PySingleTarget node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(317, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTarget(PySingleTarget node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(317, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTarget(PySingleTarget node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The BStar, Name, PStar and PTarget star-atom kinds forward each phase to these hooks, which
    /// pass on to Compound. An override here sees all four before Compound does.
    /// </summary>
    [DelegateRequest(318, VisitorRequest.Visit)]
    protected virtual void VisitStarAtom(PyStarAtom node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(318, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtom(PyStarAtom node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(318, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtom(PyStarAtom node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(318, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarAtom(PyStarAtom node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(318, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarAtom(PyStarAtom node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Both PyStarTargetsTupleSequence and PyStarTargetsTupleSingle forward here. One override of
    /// this group therefore covers both tuple forms before Compound runs.
    /// </summary>
    [DelegateRequest(319, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(319, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(319, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(319, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(319, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyStarTargetsSeq and PyStarTargetsSingle forward to these StarTargets hooks. This group is
    /// kept apart from the StarTargetsTupleSeq group at 319, even though both end in Compound.
    /// </summary>
    [DelegateRequest(320, VisitorRequest.Visit)]
    protected virtual void VisitStarTargets(PyStarTargets node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(320, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargets(PyStarTargets node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(320, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargets(PyStarTargets node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(320, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargets(PyStarTargets node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(320, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargets(PyStarTargets node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyStarTargetStar and PyStarTargetWithStarAtom forward here and then on to Compound. This
    /// chain is separate from the TargetWithStarAtom group at 322, which the TWSA brace, dot and
    /// star kinds use.
    /// </summary>
    [DelegateRequest(321, VisitorRequest.Visit)]
    protected virtual void VisitStarTarget(PyStarTarget node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(321, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTarget(PyStarTarget node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(321, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTarget(PyStarTarget node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(321, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTarget(PyStarTarget node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(321, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTarget(PyStarTarget node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The TWSABrace, TWSADot and TWSAStar hooks forward to this group, which goes straight to
    /// Compound and not to the StarTarget hooks. An override of VisitStarTarget never sees those
    /// three kinds along this path.
    /// </summary>
    [DelegateRequest(322, VisitorRequest.Visit)]
    protected virtual void VisitTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
    {
        // Compound is the common end of every hook for kinds 308 to 322. A Compound override
        // therefore sees each of these kinds unless an override earlier in the chain stops it.
        VisitCompound(node, ctx);
    }
    [DelegateRequest(322, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
    {
        // Before-children goes to the Compound before-children hook. Compound logic that runs
        // ahead of the children also runs for the TWSA kinds that forward here.
        BeforeChildrenCompound(node, ctx);
    }
}
