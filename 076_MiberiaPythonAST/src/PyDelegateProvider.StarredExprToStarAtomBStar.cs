/*
 * Routes visitor callbacks for individual Python syntax-tree node kinds to handlers for broader
 * node categories, as part of the partial PyDelegateProvider<TContext> class built on
 * DelegateProviderBase<TContext>. Each protected virtual method handles one node type in one
 * VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). By default
 * it forwards the node and the shared context unchanged to the matching category handler, such as
 * Compound, DelTarget, DelTAtom, Stat, SingleTarget or StarAtom. A subclass can therefore override
 * a category handler to affect many node kinds at once, or a single specific method to affect one
 * kind in one phase.
 */
namespace Miberia.Python.AST;

using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// The DelegateRequest attribute tags each method with two numbers and a phase. Every method
    /// for one node type shares the second number, here 18 for PyStarredExpr. These three phases
    /// fall back to the Compound handlers. An override that does not call base stops the node from
    /// reaching AfterChildrenCompound, EnterNodeCompound or ExitNodeCompound in that phase.
    /// </summary>
    [DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarredExpr(PyStarredExpr node, TContext ctx) => this.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0, 18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarredExpr(PyStarredExpr node, TContext ctx) => this.EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarredExpr(PyStarredExpr node, TContext ctx) => this.ExitNodeCompound(node,ctx);
    /// <summary>
    /// Group 19 sends a deletion target written with braced slices to the DelTarget handlers, not
    /// to Compound. Compare group 29, where PyTPrimaryBracedSlices goes to Compound. Each forward
    /// compiles only because the node type converts implicitly to the general handler's parameter
    /// type, so changing a node's base type can break these one-line bodies.
    /// </summary>
    [DelegateRequest(0, 19, VisitorRequest.Visit)]
    protected virtual void VisitDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) => this.VisitDelTarget(node,ctx);
    [DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) => this.BeforeChildrenDelTarget(node,ctx);
    [DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) => this.AfterChildrenDelTarget(node,ctx);
    [DelegateRequest(0, 19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) => this.EnterNodeDelTarget(node,ctx);
    [DelegateRequest(0, 19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTPrimaryBracedSlices(PyDelTPrimaryBracedSlices node, TContext ctx) => this.ExitNodeDelTarget(node,ctx);
    /// <summary>
    /// Group 20 is the dotted-name form of a deletion target and shares the DelTarget handlers with
    /// group 19. Overriding, say, VisitDelTarget changes the Visit phase for both 19 and 20.
    /// Overriding VisitDelTPrimaryDotName alone changes only this node kind.
    /// </summary>
    [DelegateRequest(0, 20, VisitorRequest.Visit)]
    protected virtual void VisitDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) => this.VisitDelTarget(node,ctx);
    [DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) => this.BeforeChildrenDelTarget(node,ctx);
    [DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) => this.AfterChildrenDelTarget(node,ctx);
    [DelegateRequest(0, 20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) => this.EnterNodeDelTarget(node,ctx);
    [DelegateRequest(0, 20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTPrimaryDotName(PyDelTPrimaryDotName node, TContext ctx) => this.ExitNodeDelTarget(node,ctx);
    /// <summary>
    /// Group 21 forwards to the DelTAtom handlers, not DelTarget, so DelTarget overrides do not
    /// reach it through these methods. Group 24 (PyDelTName) shares the same DelTAtom handlers. For
    /// example, overriding EnterNodeDelTAtom affects both 21 and 24 on entry, while overriding
    /// EnterNodeDelTAtomTarget affects only 21.
    /// </summary>
    [DelegateRequest(0, 21, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) => this.VisitDelTAtom(node,ctx);
    [DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) => this.BeforeChildrenDelTAtom(node,ctx);
    [DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) => this.AfterChildrenDelTAtom(node,ctx);
    [DelegateRequest(0, 21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) => this.EnterNodeDelTAtom(node,ctx);
    [DelegateRequest(0, 21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTarget(PyDelTAtomTarget node, TContext ctx) => this.ExitNodeDelTAtom(node,ctx);
    /// <summary>
    /// Groups 22 and 23, the B and P variants, both fall back to the same DelTAtomTargets handlers.
    /// Code that overrides only the shared handler treats the two variants identically. To tell
    /// them apart, override the specific B or P method and call base if the shared behaviour is
    /// still wanted.
    /// </summary>
    [DelegateRequest(0, 22, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) => this.VisitDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) => this.BeforeChildrenDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) => this.AfterChildrenDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) => this.EnterNodeDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTargetsB(PyDelTAtomTargetsB node, TContext ctx) => this.ExitNodeDelTAtomTargets(node,ctx);
    /// <summary>
    /// Group 23 mirrors group 22 phase for phase. The body of each method differs only in the node
    /// type accepted, so a change made to one variant's forwarding usually needs the same change in
    /// the other to keep them consistent.
    /// </summary>
    [DelegateRequest(0, 23, VisitorRequest.Visit)]
    protected virtual void VisitDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) => this.VisitDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) => this.BeforeChildrenDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) => this.AfterChildrenDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) => this.EnterNodeDelTAtomTargets(node,ctx);
    [DelegateRequest(0, 23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTAtomTargetsP(PyDelTAtomTargetsP node, TContext ctx) => this.ExitNodeDelTAtomTargets(node,ctx);
    /// <summary>
    /// Group 24 joins group 21 under the DelTAtom handlers. Every one of its five phases forwards
    /// without inspecting the node, so any name-specific handling of deletion targets has to be
    /// added by overriding these methods.
    /// </summary>
    [DelegateRequest(0, 24, VisitorRequest.Visit)]
    protected virtual void VisitDelTName(PyDelTName node, TContext ctx) => this.VisitDelTAtom(node,ctx);
    [DelegateRequest(0, 24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTName(PyDelTName node, TContext ctx) => this.BeforeChildrenDelTAtom(node,ctx);
    [DelegateRequest(0, 24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTName(PyDelTName node, TContext ctx) => this.AfterChildrenDelTAtom(node,ctx);
    [DelegateRequest(0, 24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTName(PyDelTName node, TContext ctx) => this.EnterNodeDelTAtom(node,ctx);
    [DelegateRequest(0, 24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTName(PyDelTName node, TContext ctx) => this.ExitNodeDelTAtom(node,ctx);
    /// <summary>
    /// Group 25 forwards braced slices to the Compound handlers, the same fallback used by groups
    /// 18, 27, 28, 29 and 30. Overriding a Compound handler therefore changes that phase for every
    /// one of those node kinds together.
    /// </summary>
    [DelegateRequest(0, 25, VisitorRequest.Visit)]
    protected virtual void VisitBracedSlices(PyBracedSlices node, TContext ctx) => this.VisitCompound(node,ctx);
    [DelegateRequest(0, 25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBracedSlices(PyBracedSlices node, TContext ctx) => this.BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0, 25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBracedSlices(PyBracedSlices node, TContext ctx) => this.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0, 25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBracedSlices(PyBracedSlices node, TContext ctx) => this.EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBracedSlices(PyBracedSlices node, TContext ctx) => this.ExitNodeCompound(node,ctx);
    /// <summary>
    /// Group 26 forwards straight to the Stat handlers rather than to the DelTarget handlers used
    /// by groups 19 and 20. A subclass that wants its DelTarget logic to cover this node must
    /// override these methods explicitly.
    /// </summary>
    [DelegateRequest(0, 26, VisitorRequest.Visit)]
    protected virtual void VisitDelTargets(PyDelTargets node, TContext ctx) => this.VisitStat(node,ctx);
    [DelegateRequest(0, 26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelTargets(PyDelTargets node, TContext ctx) => this.BeforeChildrenStat(node,ctx);
    [DelegateRequest(0, 26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelTargets(PyDelTargets node, TContext ctx) => this.AfterChildrenStat(node,ctx);
    [DelegateRequest(0, 26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelTargets(PyDelTargets node, TContext ctx) => this.EnterNodeStat(node,ctx);
    [DelegateRequest(0, 26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelTargets(PyDelTargets node, TContext ctx) => this.ExitNodeStat(node,ctx);
    /// <summary>
    /// Group 27 is a plain dotted name and falls back to Compound. It is a separate node type from
    /// PyDelTPrimaryDotName (20) and PyTPrimaryDotName (30), so overriding this group leaves those
    /// two untouched.
    /// </summary>
    [DelegateRequest(0, 27, VisitorRequest.Visit)]
    protected virtual void VisitDotName(PyDotName node, TContext ctx) => this.VisitCompound(node,ctx);
    [DelegateRequest(0, 27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotName(PyDotName node, TContext ctx) => this.BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0, 27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotName(PyDotName node, TContext ctx) => this.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0, 27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotName(PyDotName node, TContext ctx) => this.EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotName(PyDotName node, TContext ctx) => this.ExitNodeCompound(node,ctx);
    /// <summary>
    /// Group 28 forwards to Compound in every phase. Because the handlers return void, a forward
    /// produces no result of its own; any effect of handling this node comes from what the Compound
    /// handler does with the node or the shared ctx.
    /// </summary>
    [DelegateRequest(0, 28, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) => this.VisitCompound(node,ctx);
    [DelegateRequest(0, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) => this.BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) => this.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) => this.EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsListSeq(PyStarTargetsListSeq node, TContext ctx) => this.ExitNodeCompound(node,ctx);
    /// <summary>
    /// Group 29 is the non-deletion counterpart of group 19, yet it falls back to Compound instead
    /// of DelTarget. Logic attached to DelTarget handlers therefore does not run for this node
    /// through these methods.
    /// </summary>
    [DelegateRequest(0, 29, VisitorRequest.Visit)]
    protected virtual void VisitTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) => this.VisitCompound(node,ctx);
    [DelegateRequest(0, 29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) => this.BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0, 29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) => this.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0, 29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) => this.EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimaryBracedSlices(PyTPrimaryBracedSlices node, TContext ctx) => this.ExitNodeCompound(node,ctx);
    /// <summary>
    /// Group 30 mirrors group 29 for the dotted form and also ends in the Compound handlers. Its
    /// methods share the number 30 and differ from one another only in phase and in the Compound
    /// handler they call.
    /// </summary>
    [DelegateRequest(0, 30, VisitorRequest.Visit)]
    protected virtual void VisitTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) => this.VisitCompound(node,ctx);
    [DelegateRequest(0, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) => this.BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) => this.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) => this.EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimaryDotName(PyTPrimaryDotName node, TContext ctx) => this.ExitNodeCompound(node,ctx);
    /// <summary>
    /// Group 31 and group 32 both fall back to the SingleSubscriptAttributeTarget handlers. For
    /// example, overriding BeforeChildrenSingleSubscriptAttributeTarget changes that phase for both
    /// the brace and the dot variants. Overriding BeforeChildrenSingleSubsAttribTargetBrace changes
    /// only group 31.
    /// </summary>
    [DelegateRequest(0, 31, VisitorRequest.Visit)]
    protected virtual void VisitSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) => this.VisitSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) => this.BeforeChildrenSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) => this.AfterChildrenSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) => this.EnterNodeSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleSubsAttribTargetBrace(PySingleSubsAttribTargetBrace node, TContext ctx) => this.ExitNodeSingleSubscriptAttributeTarget(node,ctx);
    /// <summary>
    /// Group 32 is the dot variant matching group 31. Each phase passes the node and ctx through
    /// unchanged, so the two variants stay indistinguishable to a subclass unless one of these
    /// specific methods is overridden.
    /// </summary>
    [DelegateRequest(0, 32, VisitorRequest.Visit)]
    protected virtual void VisitSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) => this.VisitSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) => this.BeforeChildrenSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) => this.AfterChildrenSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) => this.EnterNodeSingleSubscriptAttributeTarget(node,ctx);
    [DelegateRequest(0, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleSubsAttribTargetDot(PySingleSubsAttribTargetDot node, TContext ctx) => this.ExitNodeSingleSubscriptAttributeTarget(node,ctx);
    /// <summary>
    /// Groups 33, 34 and 35 all forward to the SingleTarget handlers. Overriding one SingleTarget
    /// phase changes it for all three node kinds. To treat one kind differently, override its
    /// specific method in that phase.
    /// </summary>
    [DelegateRequest(0, 33, VisitorRequest.Visit)]
    protected virtual void VisitSingleTargetName(PySingleTargetName node, TContext ctx) => this.VisitSingleTarget(node,ctx);
    [DelegateRequest(0, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTargetName(PySingleTargetName node, TContext ctx) => this.BeforeChildrenSingleTarget(node,ctx);
    [DelegateRequest(0, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTargetName(PySingleTargetName node, TContext ctx) => this.AfterChildrenSingleTarget(node,ctx);
    [DelegateRequest(0, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTargetName(PySingleTargetName node, TContext ctx) => this.EnterNodeSingleTarget(node,ctx);
    [DelegateRequest(0, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetName(PySingleTargetName node, TContext ctx) => this.ExitNodeSingleTarget(node,ctx);
    /// <summary>
    /// Group 34 shares the SingleTarget fallback with groups 33 and 35. Dropping the base call in
    /// an override here skips the SingleTarget handler for this node kind only, because the others
    /// reach it through their own methods.
    /// </summary>
    [DelegateRequest(0, 34, VisitorRequest.Visit)]
    protected virtual void VisitSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) => this.VisitSingleTarget(node,ctx);
    [DelegateRequest(0, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) => this.BeforeChildrenSingleTarget(node,ctx);
    [DelegateRequest(0, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) => this.AfterChildrenSingleTarget(node,ctx);
    [DelegateRequest(0, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) => this.EnterNodeSingleTarget(node,ctx);
    [DelegateRequest(0, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetPSingle(PySingleTargetPSingle node, TContext ctx) => this.ExitNodeSingleTarget(node,ctx);
    /// <summary>
    /// Group 35 goes to SingleTarget rather than to the SingleSubscriptAttributeTarget handlers
    /// used by groups 31 and 32. Overrides of those handlers therefore do not apply to this node
    /// through these methods.
    /// </summary>
    [DelegateRequest(0, 35, VisitorRequest.Visit)]
    protected virtual void VisitSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) => this.VisitSingleTarget(node,ctx);
    [DelegateRequest(0, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) => this.BeforeChildrenSingleTarget(node,ctx);
    [DelegateRequest(0, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) => this.AfterChildrenSingleTarget(node,ctx);
    [DelegateRequest(0, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) => this.EnterNodeSingleTarget(node,ctx);
    [DelegateRequest(0, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleTargetSingleSubscript(PySingleTargetSingleSubscript node, TContext ctx) => this.ExitNodeSingleTarget(node,ctx);
    /// <summary>
    /// Group 36 forwards to the StarAtom handlers. The Visit, BeforeChildren and AfterChildren
    /// methods here all share the number 36. Overriding a StarAtom handler affects every node kind
    /// that forwards to it, while overriding these methods affects only PyStarAtomBStar.
    /// </summary>
    [DelegateRequest(0, 36, VisitorRequest.Visit)]
    protected virtual void VisitStarAtomBStar(PyStarAtomBStar node, TContext ctx) => this.VisitStarAtom(node,ctx);
    [DelegateRequest(0, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarAtomBStar(PyStarAtomBStar node, TContext ctx) => this.BeforeChildrenStarAtom(node,ctx);
    [DelegateRequest(0, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarAtomBStar(PyStarAtomBStar node, TContext ctx) => this.AfterChildrenStarAtom(node,ctx);
}
