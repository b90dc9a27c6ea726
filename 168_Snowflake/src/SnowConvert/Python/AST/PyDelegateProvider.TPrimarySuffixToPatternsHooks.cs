/*
 * Defines overridable per-node hooks for a Python syntax tree, each tagged with a DelegateRequest
 * number and a VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode).
 * Every hook body makes one call: it passes the same node and context to the same-phase hook of a
 * more general node kind. For most node kinds that target is the shared Compound hook. PyPrimary
 * first goes through the FExpr hooks, which then reach Compound, and PyNamedExpr goes through the
 * SubjectExpr hooks. A subclass changes one node kind in one phase by overriding one method, but
 * overriding a general hook such as VisitFExpr or VisitCompound also changes every kind that
 * forwards to it. None of these hooks reads or alters ctx; they only hand it on.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Python.AST;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST;
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// PyTargetWithStarAtom hooks all carry the number 322, and the VisitorRequest value picks the
    /// phase. Like the rest, the body adds no logic of its own, so the effective behaviour is
    /// whatever AfterChildrenCompound does in this class or an override.
    /// </summary>
    [DelegateRequest(322, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(322, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
    {
        // Handing the node on as-is keeps the default in one place: a subclass that changes
        // EnterNodeCompound changes star-atom targets too, unless it also overrides this method.
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(322, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The hooks for PyTPrimarySuffix share the number 323 across its five phases, one method per
    /// VisitorRequest value.
    /// </summary>
    [DelegateRequest(323, VisitorRequest.Visit)]
    protected virtual void VisitTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
    {
        // To treat this node kind differently in the Visit phase, override this method instead of
        // VisitCompound, which every other Compound-forwarding kind in this class also reaches.
        VisitCompound(node, ctx);
    }
    [DelegateRequest(323, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(323, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(323, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(323, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyDoubleStarKvpair hooks use number 324. Its phases map one-to-one onto the Compound phases,
    /// so BeforeChildren here ends in BeforeChildrenCompound, never in another phase.
    /// </summary>
    [DelegateRequest(324, VisitorRequest.Visit)]
    protected virtual void VisitDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(324, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(324, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(324, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(324, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyPrimary (number 325) forwards to the FExpr hooks instead of straight to Compound. This
    /// compiles only because a PyPrimary can be passed as a PyFExpr, so the FExpr hooks see
    /// primaries as well as plain FExpr nodes.
    /// </summary>
    [DelegateRequest(325, VisitorRequest.Visit)]
    protected virtual void VisitPrimary(PyPrimary node, TContext ctx)
    {
        // Trace with no overrides: VisitPrimary calls VisitFExpr, which calls VisitCompound, so a
        // primary ends up where most nodes do, one call deeper. If a subclass overrides
        // VisitFExpr, primaries get that override too, unless VisitPrimary is also overridden.
        VisitFExpr(node, ctx);
    }
    [DelegateRequest(325, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrimary(PyPrimary node, TContext ctx)
    {
        BeforeChildrenFExpr(node, ctx);
    }
    [DelegateRequest(325, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrimary(PyPrimary node, TContext ctx)
    {
        AfterChildrenFExpr(node, ctx);
    }
    [DelegateRequest(325, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrimary(PyPrimary node, TContext ctx)
    {
        // EnterNode follows the same two-step route: EnterNodePrimary to EnterNodeFExpr to
        // EnterNodeCompound.
        EnterNodeFExpr(node, ctx);
    }
    [DelegateRequest(325, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrimary(PyPrimary node, TContext ctx)
    {
        ExitNodeFExpr(node, ctx);
    }
    /// <summary>
    /// PyLambdaParams hooks carry number 326 and route every phase straight to Compound.
    /// </summary>
    [DelegateRequest(326, VisitorRequest.Visit)]
    protected virtual void VisitLambdaParams(PyLambdaParams node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(326, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaParams(PyLambdaParams node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(326, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaParams(PyLambdaParams node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(326, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaParams(PyLambdaParams node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(326, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaParams(PyLambdaParams node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyLambdaStarEtc (number 327) is handled like PyLambdaParams: each phase goes straight to its
    /// Compound counterpart, with no shared step between the two lambda-related kinds.
    /// </summary>
    [DelegateRequest(327, VisitorRequest.Visit)]
    protected virtual void VisitLambdaStarEtc(PyLambdaStarEtc node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(327, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLambdaStarEtc(PyLambdaStarEtc node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(327, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLambdaStarEtc(PyLambdaStarEtc node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(327, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLambdaStarEtc(PyLambdaStarEtc node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(327, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLambdaStarEtc(PyLambdaStarEtc node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyGenExp hooks use number 328 and likewise forward each phase to Compound.
    /// </summary>
    [DelegateRequest(328, VisitorRequest.Visit)]
    protected virtual void VisitGenExp(PyGenExp node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(328, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGenExp(PyGenExp node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(328, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGenExp(PyGenExp node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(328, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGenExp(PyGenExp node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(328, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGenExp(PyGenExp node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyNamedExpr (number 329) is the second kind here that does not go straight to Compound: each
    /// phase forwards to the matching SubjectExpr hook, so a PyNamedExpr must be accepted by those
    /// hooks' parameter type.
    /// </summary>
    [DelegateRequest(329, VisitorRequest.Visit)]
    protected virtual void VisitNamedExpr(PyNamedExpr node, TContext ctx)
    {
        // Overriding VisitSubjectExpr therefore also changes how named expressions are visited;
        // override VisitNamedExpr to single them out.
        VisitSubjectExpr(node, ctx);
    }
    [DelegateRequest(329, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedExpr(PyNamedExpr node, TContext ctx)
    {
        BeforeChildrenSubjectExpr(node, ctx);
    }
    [DelegateRequest(329, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedExpr(PyNamedExpr node, TContext ctx)
    {
        AfterChildrenSubjectExpr(node, ctx);
    }
    [DelegateRequest(329, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedExpr(PyNamedExpr node, TContext ctx)
    {
        EnterNodeSubjectExpr(node, ctx);
    }
    [DelegateRequest(329, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedExpr(PyNamedExpr node, TContext ctx)
    {
        ExitNodeSubjectExpr(node, ctx);
    }
    /// <summary>
    /// PyGroup hooks take number 330 and route each phase to Compound.
    /// </summary>
    [DelegateRequest(330, VisitorRequest.Visit)]
    protected virtual void VisitGroup(PyGroup node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(330, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGroup(PyGroup node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(330, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGroup(PyGroup node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(330, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGroup(PyGroup node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(330, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGroup(PyGroup node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyAtomElem hooks use number 331, again forwarding phase by phase to Compound.
    /// </summary>
    [DelegateRequest(331, VisitorRequest.Visit)]
    protected virtual void VisitAtomElem(PyAtomElem node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(331, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomElem(PyAtomElem node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(331, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomElem(PyAtomElem node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(331, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomElem(PyAtomElem node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(331, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomElem(PyAtomElem node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyExpr (number 332) goes directly to Compound, not through the FExpr hooks, so an override
    /// of VisitFExpr does not reach PyExpr nodes.
    /// </summary>
    [DelegateRequest(332, VisitorRequest.Visit)]
    protected virtual void VisitExpr(PyExpr node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(332, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpr(PyExpr node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(332, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpr(PyExpr node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(332, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpr(PyExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(332, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpr(PyExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The FExpr hooks (number 333) are reached both for PyFExpr nodes and, through the Primary
    /// hooks, for PyPrimary nodes, so changes here affect both kinds.
    /// </summary>
    [DelegateRequest(333, VisitorRequest.Visit)]
    protected virtual void VisitFExpr(PyFExpr node, TContext ctx)
    {
        // This is the single point where both chains reach VisitCompound; a subclass override that
        // does not call the base skips the Compound step for FExpr and Primary nodes alike.
        VisitCompound(node, ctx);
    }
    [DelegateRequest(333, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFExpr(PyFExpr node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(333, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFExpr(PyFExpr node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(333, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFExpr(PyFExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(333, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFExpr(PyFExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyStarExpr hooks carry number 334 and forward each phase to Compound.
    /// </summary>
    [DelegateRequest(334, VisitorRequest.Visit)]
    protected virtual void VisitStarExpr(PyStarExpr node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(334, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarExpr(PyStarExpr node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(334, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarExpr(PyStarExpr node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(334, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarExpr(PyStarExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(334, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarExpr(PyStarExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyStarNamedExpr (number 335) forwards to Compound directly, not through the NamedExpr or
    /// SubjectExpr hooks, so overriding those does not change starred named expressions.
    /// </summary>
    [DelegateRequest(335, VisitorRequest.Visit)]
    protected virtual void VisitStarNamedExpr(PyStarNamedExpr node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(335, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarNamedExpr(PyStarNamedExpr node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(335, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarNamedExpr(PyStarNamedExpr node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(335, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarNamedExpr(PyStarNamedExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(335, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarNamedExpr(PyStarNamedExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyYieldExpr hooks use number 336, with each phase handed straight to Compound.
    /// </summary>
    [DelegateRequest(336, VisitorRequest.Visit)]
    protected virtual void VisitYieldExpr(PyYieldExpr node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(336, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenYieldExpr(PyYieldExpr node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(336, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenYieldExpr(PyYieldExpr node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(336, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeYieldExpr(PyYieldExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(336, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeYieldExpr(PyYieldExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyLitString hooks take number 337; string literal nodes get the Compound defaults unless one
    /// of these is overridden.
    /// </summary>
    [DelegateRequest(337, VisitorRequest.Visit)]
    protected virtual void VisitLitString(PyLitString node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(337, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLitString(PyLitString node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(337, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLitString(PyLitString node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(337, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLitString(PyLitString node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(337, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLitString(PyLitString node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyMaybeStarPattern hooks use number 338. Like the other pattern kinds below, it forwards to
    /// Compound and has no pattern-specific shared hook.
    /// </summary>
    [DelegateRequest(338, VisitorRequest.Visit)]
    protected virtual void VisitMaybeStarPattern(PyMaybeStarPattern node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(338, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaybeStarPattern(PyMaybeStarPattern node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(338, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaybeStarPattern(PyMaybeStarPattern node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(338, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaybeStarPattern(PyMaybeStarPattern node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(338, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaybeStarPattern(PyMaybeStarPattern node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyClosedPattern hooks carry number 339 and route each phase to Compound.
    /// </summary>
    [DelegateRequest(339, VisitorRequest.Visit)]
    protected virtual void VisitClosedPattern(PyClosedPattern node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(339, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClosedPattern(PyClosedPattern node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(339, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClosedPattern(PyClosedPattern node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(339, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClosedPattern(PyClosedPattern node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(339, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClosedPattern(PyClosedPattern node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyKeyPattern hooks use number 340, forwarding phase by phase to Compound.
    /// </summary>
    [DelegateRequest(340, VisitorRequest.Visit)]
    protected virtual void VisitKeyPattern(PyKeyPattern node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(340, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyPattern(PyKeyPattern node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(340, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyPattern(PyKeyPattern node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(340, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyPattern(PyKeyPattern node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(340, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyPattern(PyKeyPattern node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PyPatterns hooks use number 341; Visit, BeforeChildren, AfterChildren and EnterNode are
    /// defined here, each ending in its Compound counterpart.
    /// </summary>
    [DelegateRequest(341, VisitorRequest.Visit)]
    protected virtual void VisitPatterns(PyPatterns node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(341, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatterns(PyPatterns node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(341, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatterns(PyPatterns node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(341, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatterns(PyPatterns node, TContext ctx)
    {
        // EnterNode for PyPatterns lands in EnterNodeCompound, as for the other
        // Compound-forwarding kinds in this class.
        EnterNodeCompound(node, ctx);
    }
}
