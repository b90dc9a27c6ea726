/*
 * Gives every listed Python syntax-tree node type a set of overridable hooks, one per visitor
 * phase named by VisitorRequest: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * Each hook is protected virtual, and its default body only passes the node and context on to the
 * handler for the same phase of a broader category: Compound, DelTarget, DelTAtom,
 * DelTAtomTargets, SingleSubscriptAttributeTarget or SingleTarget. A subclass can therefore
 * override one category handler to change many node kinds at once, or override a single hook to
 * change one node kind in one phase. The DelegateRequestAttribute on each hook gives the same
 * second number to all hooks of one node type, and the third argument names the phase.
 */
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Visitor.VisitorRequest;

namespace Snowflake.SnowConvert.Python.AST
{
  public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
  {

    /// <summary>
    /// PyKwargsStarSeq hooks share index 18 and send each phase to the matching Compound handler,
    /// so they behave like any other compound node unless a subclass overrides them.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKwargsStarSeq(PyKwargsStarSeq node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    /// <summary>
    /// An override of this hook replaces the call to EnterNodeCompound for PyKwargsStarSeq, so it
    /// must call base or EnterNodeCompound itself if the shared enter behaviour is still wanted.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKwargsStarSeq(PyKwargsStarSeq node, TContext ctx) { EnterNodeCompound(node, ctx); }

    /// <summary>
    /// Forwarding ExitNode to ExitNodeCompound keeps PyKwargsStarSeq in step with the other
    /// compound nodes, whose exit behaviour is defined in one place.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKwargsStarSeq(PyKwargsStarSeq node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyStarredExpr hooks share index 19 and forward to the Compound handlers, so a starred
    /// expression gets the generic compound handling in every phase by default.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.Visit)]
    protected virtual void VisitStarredExpr(PyStarredExpr node, TContext ctx) { VisitCompound(node, ctx); }

    /// <summary>
    /// The argument order stays the same in every forwarder: the node first, then the caller's
    /// TContext, passed through unchanged so that shared state reaches the category handler.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarredExpr(PyStarredExpr node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarredExpr(PyStarredExpr node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarredExpr(PyStarredExpr node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarredExpr(PyStarredExpr node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyDelTPrimaryBracedSlices hooks share index 20 and forward to the DelTarget handlers rather
    /// than to Compound, so they are handled as delete targets by default.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 20, VisitorRequest.Visit)]
    protected virtual void VisitDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) { VisitDelTarget(node, ctx); }

    /// <summary>
    /// For example, an override of BeforeChildrenDelTarget also runs here and for
    /// PyDelTPrimaryDotName, because both node types forward this phase to it.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) { BeforeChildrenDelTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) { AfterChildrenDelTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) { EnterNodeDelTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) { ExitNodeDelTarget(node, ctx); }

    /// <summary>
    /// PyDelTPrimaryDotName hooks share index 21 and, like the braced-slices variant at index 20,
    /// forward to the DelTarget handlers, so the two node types behave the same until one is
    /// overridden.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 21, VisitorRequest.Visit)]
    protected virtual void VisitDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) { VisitDelTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) { BeforeChildrenDelTarget(node, ctx); }

    /// <summary>
    /// Overriding only this hook separates dotted-name delete targets from braced-slice ones in the
    /// AfterChildren phase, while every other phase still goes through DelTarget.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) { AfterChildrenDelTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) { EnterNodeDelTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) { ExitNodeDelTarget(node, ctx); }

    /// <summary>
    /// PyDelTAtomTarget hooks share index 22 and forward to the DelTAtom handlers, the same
    /// category that PyDelTName uses at index 25.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 22, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) { VisitDelTAtom(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) { BeforeChildrenDelTAtom(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) { AfterChildrenDelTAtom(node, ctx); }

    /// <summary>
    /// A subclass that wants different enter logic for DelTAtomTarget alone should override this
    /// method and not EnterNodeDelTAtom, which PyDelTName also reaches.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) { EnterNodeDelTAtom(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) { ExitNodeDelTAtom(node, ctx); }

    /// <summary>
    /// PyDelTAtomTargetsB hooks share index 23 and forward to the DelTAtomTargets handlers, which
    /// PyDelTAtomTargetsP at index 24 reaches as well.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 23, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) { VisitDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) { BeforeChildrenDelTAtomTargets(node, ctx); }

    /// <summary>
    /// AfterChildren follows the same pattern as the other phases: one line that forwards the node
    /// to AfterChildrenDelTAtomTargets with the context unchanged.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) { AfterChildrenDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) { EnterNodeDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) { ExitNodeDelTAtomTargets(node, ctx); }

    /// <summary>
    /// PyDelTAtomTargetsP hooks share index 24 and forward to the same DelTAtomTargets handlers as
    /// the B variant, so the two types differ only if a subclass overrides one side.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 24, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) { VisitDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) { BeforeChildrenDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) { AfterChildrenDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) { EnterNodeDelTAtomTargets(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) { ExitNodeDelTAtomTargets(node, ctx); }

    /// <summary>
    /// PyDelTName hooks share index 25 and forward to the DelTAtom handlers, so a plain name used
    /// as a delete target shares its default behaviour with PyDelTAtomTarget.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 25, VisitorRequest.Visit)]
    protected virtual void VisitDelTName(PyDelTName node, TContext ctx) { VisitDelTAtom(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTName(PyDelTName node, TContext ctx) { BeforeChildrenDelTAtom(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTName(PyDelTName node, TContext ctx) { AfterChildrenDelTAtom(node, ctx); }

    /// <summary>
    /// For example, an override of EnterNodeDelTAtom runs for both PyDelTName and PyDelTAtomTarget
    /// through their EnterNode forwarders.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTName(PyDelTName node, TContext ctx) { EnterNodeDelTAtom(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTName(PyDelTName node, TContext ctx) { ExitNodeDelTAtom(node, ctx); }

    /// <summary>
    /// PyBracedSlices hooks share index 26 and forward to the Compound handlers, so the bracketed
    /// slice node gets no category-specific behaviour here.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 26, VisitorRequest.Visit)]
    protected virtual void VisitBracedSlices(PyBracedSlices node, TContext ctx) { VisitCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBracedSlices(PyBracedSlices node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBracedSlices(PyBracedSlices node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBracedSlices(PyBracedSlices node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBracedSlices(PyBracedSlices node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyDelTargets hooks share index 27 and forward to Compound, not to DelTarget, so changes to
    /// the DelTarget handlers do not reach this node.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 27, VisitorRequest.Visit)]
    protected virtual void VisitDelTargets(PyDelTargets node, TContext ctx) { VisitCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTargets(PyDelTargets node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTargets(PyDelTargets node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTargets(PyDelTargets node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTargets(PyDelTargets node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyDotName hooks share index 28 and forward to the Compound handlers in every phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 28, VisitorRequest.Visit)]
    protected virtual void VisitDotName(PyDotName node, TContext ctx) { VisitCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotName(PyDotName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotName(PyDotName node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotName(PyDotName node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotName(PyDotName node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyStarTargetsListSeq hooks share index 29 and forward to the Compound handlers, so the
    /// star-target list sequence is treated as a generic compound node.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 29, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) { VisitCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyTPrimaryBracedSlices hooks share index 30 and forward to Compound, unlike
    /// PyDelTPrimaryBracedSlices, which uses the DelTarget handlers; the two must be changed
    /// separately.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 30, VisitorRequest.Visit)]
    protected virtual void VisitTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) { VisitCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PyTPrimaryDotName hooks share index 31 and forward to Compound, while the similarly named
    /// PyDelTPrimaryDotName at index 21 goes to DelTarget.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 31, VisitorRequest.Visit)]
    protected virtual void VisitTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) { VisitCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// PySingleSubsAttribTargetBrace hooks share index 32 and forward to the
    /// SingleSubscriptAttributeTarget handlers, which the Dot variant at index 33 also uses.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 32, VisitorRequest.Visit)]
    protected virtual void VisitSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) { VisitSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) { BeforeChildrenSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) { AfterChildrenSingleSubscriptAttributeTarget(node, ctx); }

    /// <summary>
    /// Overriding EnterNodeSingleSubscriptAttributeTarget affects both the Brace and Dot variants
    /// through their forwarders, while overriding this method affects only the Brace variant.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) { EnterNodeSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) { ExitNodeSingleSubscriptAttributeTarget(node, ctx); }

    /// <summary>
    /// PySingleSubsAttribTargetDot hooks share index 33 and forward to the same
    /// SingleSubscriptAttributeTarget handlers as the Brace variant.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 33, VisitorRequest.Visit)]
    protected virtual void VisitSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) { VisitSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) { BeforeChildrenSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) { AfterChildrenSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) { EnterNodeSingleSubscriptAttributeTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) { ExitNodeSingleSubscriptAttributeTarget(node, ctx); }

    /// <summary>
    /// PySingleTargetName hooks share index 34 and forward to the SingleTarget handlers, the
    /// category shared with indices 35 and 36.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 34, VisitorRequest.Visit)]
    protected virtual void VisitSingleTargetName(PySingleTargetName node, TContext ctx) { VisitSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTargetName(PySingleTargetName node, TContext ctx) { BeforeChildrenSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTargetName(PySingleTargetName node, TContext ctx) { AfterChildrenSingleTarget(node, ctx); }

    /// <summary>
    /// For example, an override of EnterNodeSingleTarget runs for PySingleTargetName,
    /// PySingleTargetPSingle and PySingleTargetSingleSubscript through their EnterNode forwarders.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTargetName(PySingleTargetName node, TContext ctx) { EnterNodeSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetName(PySingleTargetName node, TContext ctx) { ExitNodeSingleTarget(node, ctx); }

    /// <summary>
    /// PySingleTargetPSingle hooks share index 35 and forward to the SingleTarget handlers, so by
    /// default they behave like the name form at index 34.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 35, VisitorRequest.Visit)]
    protected virtual void VisitSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) { VisitSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) { BeforeChildrenSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) { AfterChildrenSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) { EnterNodeSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) { ExitNodeSingleTarget(node, ctx); }

    /// <summary>
    /// PySingleTargetSingleSubscript hooks share index 36 and forward to the SingleTarget handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 36, VisitorRequest.Visit)]
    protected virtual void VisitSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) { VisitSingleTarget(node, ctx); }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) { BeforeChildrenSingleTarget(node, ctx); }

    /// <summary>
    /// AfterChildren for PySingleTargetSingleSubscript sends the node to AfterChildrenSingleTarget
    /// with the context unchanged, the same as the other two single-target kinds.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) { AfterChildrenSingleTarget(node, ctx); }    
  }
}
