/*
 * Routes visitor callbacks for a set of Python syntax-tree node kinds to broader, shared hooks in
 * the same generic provider. Each node kind gets up to five virtual methods, one for each
 * VisitorRequest stage: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each method
 * carries a DelegateRequest attribute whose second number is shared by all stages of that node
 * kind. Every body only passes the node and the context to the same stage of a more general
 * category: Compound, ImportFromTargets, ImportFrom, Import or SmallStat. A subclass can handle a
 * whole category by overriding one general hook, or single out one kind by overriding its own
 * method. The ctx value of type TContext is handed on unchanged, so any state a pass needs is kept
 * there.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext>
{
    /// <summary>
    /// ExitNode hook for PyExprAsName, tagged 234, handing off to ExitNodeCompound. An override of
    /// ExitNodeCompound therefore also runs for this node, unless this method is itself overridden
    /// and does not call the base.
    /// </summary>
    [DelegateRequest(0, 234, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprAsName(PyExprAsName node, TContext ctx)
    {
        // The same ctx object goes down the chain, so whatever the Compound hook records in it
        // stays visible to every later hook that receives this context.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Visit hook for PyDotOrEllipsis. All five methods tagged 235 forward to the Compound hook of
    /// the matching stage. Keep that stage-to-stage pairing when editing one of them, or this node
    /// will be treated as a compound at some stages and not at others.
    /// </summary>
    [DelegateRequest(0, 235, VisitorRequest.Visit)]
    protected virtual void VisitDotOrEllipsis(PyDotOrEllipsis node, TContext ctx)
    {
        // This call compiles only because VisitCompound's parameter type accepts a
        // PyDotOrEllipsis. If the node's type hierarchy changes, this forwarding line must change
        // with it.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Stages pair by name. BeforeChildren here calls BeforeChildrenCompound and never the hook of
    /// another stage.
    /// </summary>
    [DelegateRequest(0, 235, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotOrEllipsis(PyDotOrEllipsis node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// AfterChildren hook for PyDotOrEllipsis; it mirrors the BeforeChildren hook above through the
    /// Compound category.
    /// </summary>
    [DelegateRequest(0, 235, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotOrEllipsis(PyDotOrEllipsis node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// EnterNode hook for PyDotOrEllipsis. It forwards to EnterNodeCompound, which may be
    /// overridden to act before this node's content is handled.
    /// </summary>
    [DelegateRequest(0, 235, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotOrEllipsis(PyDotOrEllipsis node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// ExitNode hook for PyDotOrEllipsis; it reaches ExitNodeCompound, the same general hook that
    /// PyExprAsName uses.
    /// </summary>
    [DelegateRequest(0, 235, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotOrEllipsis(PyDotOrEllipsis node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 236 handle PyDottedAsName and route every stage to the Compound category, just
    /// like the 235 group.
    /// </summary>
    [DelegateRequest(0, 236, VisitorRequest.Visit)]
    protected virtual void VisitDottedAsName(PyDottedAsName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyDottedAsName, forwarded unchanged.
    /// </summary>
    [DelegateRequest(0, 236, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDottedAsName(PyDottedAsName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 236, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDottedAsName(PyDottedAsName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 236, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDottedAsName(PyDottedAsName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 236, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDottedAsName(PyDottedAsName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 237 handle PyDottedName. Like the two groups before them, they fall back on the
    /// Compound hooks, so a generic compound override covers dotted names too.
    /// </summary>
    [DelegateRequest(0, 237, VisitorRequest.Visit)]
    protected virtual void VisitDottedName(PyDottedName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyDottedName, delegated to the compound hook.
    /// </summary>
    [DelegateRequest(0, 237, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDottedName(PyDottedName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 237, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDottedName(PyDottedName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 237, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDottedName(PyDottedName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 237, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDottedName(PyDottedName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 238 handle PyImportFromAsName. Although this is an import-related kind, it
    /// routes to Compound and not to the ImportFrom or ImportFromTargets categories used further
    /// down.
    /// </summary>
    [DelegateRequest(0, 238, VisitorRequest.Visit)]
    protected virtual void VisitImportFromAsName(PyImportFromAsName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportFromAsName.
    /// </summary>
    [DelegateRequest(0, 238, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromAsName(PyImportFromAsName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 238, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromAsName(PyImportFromAsName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 238, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromAsName(PyImportFromAsName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 238, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromAsName(PyImportFromAsName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 239 handle PyImportFromAsNames. This is the last import-related kind in this
    /// group that goes to Compound; from 240 on, import kinds use narrower categories.
    /// </summary>
    [DelegateRequest(0, 239, VisitorRequest.Visit)]
    protected virtual void VisitImportFromAsNames(PyImportFromAsNames node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 239, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromAsNames(PyImportFromAsNames node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 239, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromAsNames(PyImportFromAsNames node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 239, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromAsNames(PyImportFromAsNames node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 239, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromAsNames(PyImportFromAsNames node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 240 handle PyImportFromAsNameSeq and forward to the ImportFromTargets category.
    /// One override of VisitImportFromTargets then covers this kind and the kinds tagged 241 and
    /// 242.
    /// </summary>
    [DelegateRequest(0, 240, VisitorRequest.Visit)]
    protected virtual void VisitImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx)
    {
        // The targets hook's parameter type must accept PyImportFromAsNameSeq for this forwarding
        // call to compile.
        VisitImportFromTargets(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportFromAsNameSeq, sent to BeforeChildrenImportFromTargets.
    /// </summary>
    [DelegateRequest(0, 240, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx)
    {
        BeforeChildrenImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 240, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx)
    {
        AfterChildrenImportFromTargets(node, ctx);
    }

    /// <summary>
    /// EnterNode stage for PyImportFromAsNameSeq, sent to the targets category.
    /// </summary>
    [DelegateRequest(0, 240, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx)
    {
        EnterNodeImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 240, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromAsNameSeq(PyImportFromAsNameSeq node, TContext ctx)
    {
        ExitNodeImportFromTargets(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 241 handle PyImportFromAsNamesPSeq with the same routing to ImportFromTargets
    /// as the 240 group, so both kinds look alike to a handler that only overrides the category
    /// hooks.
    /// </summary>
    [DelegateRequest(0, 241, VisitorRequest.Visit)]
    protected virtual void VisitImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx)
    {
        VisitImportFromTargets(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportFromAsNamesPSeq.
    /// </summary>
    [DelegateRequest(0, 241, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx)
    {
        BeforeChildrenImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 241, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx)
    {
        AfterChildrenImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 241, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx)
    {
        EnterNodeImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 241, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromAsNamesPSeq(PyImportFromAsNamesPSeq node, TContext ctx)
    {
        ExitNodeImportFromTargets(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 242 handle PyImportFromAsStar and also go to ImportFromTargets. A category
    /// handler that needs to tell a star target from a name list must inspect the node it receives.
    /// </summary>
    [DelegateRequest(0, 242, VisitorRequest.Visit)]
    protected virtual void VisitImportFromAsStar(PyImportFromAsStar node, TContext ctx)
    {
        VisitImportFromTargets(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportFromAsStar.
    /// </summary>
    [DelegateRequest(0, 242, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromAsStar(PyImportFromAsStar node, TContext ctx)
    {
        BeforeChildrenImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 242, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromAsStar(PyImportFromAsStar node, TContext ctx)
    {
        AfterChildrenImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 242, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromAsStar(PyImportFromAsStar node, TContext ctx)
    {
        EnterNodeImportFromTargets(node, ctx);
    }

    [DelegateRequest(0, 242, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromAsStar(PyImportFromAsStar node, TContext ctx)
    {
        ExitNodeImportFromTargets(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 243 handle PyImportFromDot and forward to the ImportFrom category, which is one
    /// level above the targets category used by 240 to 242.
    /// </summary>
    [DelegateRequest(0, 243, VisitorRequest.Visit)]
    protected virtual void VisitImportFromDot(PyImportFromDot node, TContext ctx)
    {
        // For example, visiting a PyImportFromDot runs VisitImportFromDot, which runs
        // VisitImportFrom with the same node and ctx.
        VisitImportFrom(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportFromDot.
    /// </summary>
    [DelegateRequest(0, 243, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromDot(PyImportFromDot node, TContext ctx)
    {
        BeforeChildrenImportFrom(node, ctx);
    }

    [DelegateRequest(0, 243, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromDot(PyImportFromDot node, TContext ctx)
    {
        AfterChildrenImportFrom(node, ctx);
    }

    [DelegateRequest(0, 243, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromDot(PyImportFromDot node, TContext ctx)
    {
        EnterNodeImportFrom(node, ctx);
    }

    [DelegateRequest(0, 243, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromDot(PyImportFromDot node, TContext ctx)
    {
        ExitNodeImportFrom(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 244 handle PyImportFromDotName and share the ImportFrom category with 243, so
    /// both forms reach one set of from-import hooks.
    /// </summary>
    [DelegateRequest(0, 244, VisitorRequest.Visit)]
    protected virtual void VisitImportFromDotName(PyImportFromDotName node, TContext ctx)
    {
        VisitImportFrom(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportFromDotName.
    /// </summary>
    [DelegateRequest(0, 244, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromDotName(PyImportFromDotName node, TContext ctx)
    {
        BeforeChildrenImportFrom(node, ctx);
    }

    [DelegateRequest(0, 244, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromDotName(PyImportFromDotName node, TContext ctx)
    {
        AfterChildrenImportFrom(node, ctx);
    }

    [DelegateRequest(0, 244, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromDotName(PyImportFromDotName node, TContext ctx)
    {
        EnterNodeImportFrom(node, ctx);
    }

    [DelegateRequest(0, 244, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromDotName(PyImportFromDotName node, TContext ctx)
    {
        ExitNodeImportFrom(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 245 handle PyImportName and are the only ones here that forward to the Import
    /// category.
    /// </summary>
    [DelegateRequest(0, 245, VisitorRequest.Visit)]
    protected virtual void VisitImportName(PyImportName node, TContext ctx)
    {
        // Overriding VisitImport instead of this method applies to every node routed to it, not
        // only to PyImportName.
        VisitImport(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyImportName, sent to BeforeChildrenImport.
    /// </summary>
    [DelegateRequest(0, 245, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportName(PyImportName node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(0, 245, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportName(PyImportName node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(0, 245, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportName(PyImportName node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }

    [DelegateRequest(0, 245, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportName(PyImportName node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 246 handle PyAssertStat. The seven statement kinds tagged 246 to 252 all
    /// forward to the SmallStat category, so one override there reaches assert, break, comment,
    /// continue, del, empty and global statements.
    /// </summary>
    [DelegateRequest(0, 246, VisitorRequest.Visit)]
    protected virtual void VisitAssertStat(PyAssertStat node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyAssertStat.
    /// </summary>
    [DelegateRequest(0, 246, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssertStat(PyAssertStat node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 246, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssertStat(PyAssertStat node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 246, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssertStat(PyAssertStat node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 246, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssertStat(PyAssertStat node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 247 handle PyBreak. For example, an ExitNode request for a break node runs
    /// ExitNodeBreak, which then runs ExitNodeSmallStat.
    /// </summary>
    [DelegateRequest(0, 247, VisitorRequest.Visit)]
    protected virtual void VisitBreak(PyBreak node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyBreak.
    /// </summary>
    [DelegateRequest(0, 247, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBreak(PyBreak node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 247, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBreak(PyBreak node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 247, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBreak(PyBreak node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 247, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBreak(PyBreak node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 248 handle PyCommentStat. Comment statements are routed like executable small
    /// statements, so a SmallStat override also sees them unless this group is overridden.
    /// </summary>
    [DelegateRequest(0, 248, VisitorRequest.Visit)]
    protected virtual void VisitCommentStat(PyCommentStat node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyCommentStat.
    /// </summary>
    [DelegateRequest(0, 248, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommentStat(PyCommentStat node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 248, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommentStat(PyCommentStat node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 248, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommentStat(PyCommentStat node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 248, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommentStat(PyCommentStat node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 249 handle PyContinue with the same SmallStat routing as PyBreak.
    /// </summary>
    [DelegateRequest(0, 249, VisitorRequest.Visit)]
    protected virtual void VisitContinue(PyContinue node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyContinue.
    /// </summary>
    [DelegateRequest(0, 249, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContinue(PyContinue node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 249, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContinue(PyContinue node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 249, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContinue(PyContinue node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 249, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContinue(PyContinue node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 250 handle PyDelStat and forward each stage to SmallStat.
    /// </summary>
    [DelegateRequest(0, 250, VisitorRequest.Visit)]
    protected virtual void VisitDelStat(PyDelStat node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyDelStat.
    /// </summary>
    [DelegateRequest(0, 250, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelStat(PyDelStat node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 250, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelStat(PyDelStat node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 250, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelStat(PyDelStat node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 250, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelStat(PyDelStat node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 251 handle PyEmptyStat. They still pass through every stage hook of SmallStat,
    /// so handlers there must cope with a statement node of this kind too.
    /// </summary>
    [DelegateRequest(0, 251, VisitorRequest.Visit)]
    protected virtual void VisitEmptyStat(PyEmptyStat node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyEmptyStat.
    /// </summary>
    [DelegateRequest(0, 251, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEmptyStat(PyEmptyStat node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 251, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEmptyStat(PyEmptyStat node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 251, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEmptyStat(PyEmptyStat node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 251, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEmptyStat(PyEmptyStat node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 252 handle PyGlobalStat as a small statement. The names it lists are separate
    /// nodes tagged 253 and are routed differently.
    /// </summary>
    [DelegateRequest(0, 252, VisitorRequest.Visit)]
    protected virtual void VisitGlobalStat(PyGlobalStat node, TContext ctx)
    {
        VisitSmallStat(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyGlobalStat.
    /// </summary>
    [DelegateRequest(0, 252, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGlobalStat(PyGlobalStat node, TContext ctx)
    {
        BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 252, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGlobalStat(PyGlobalStat node, TContext ctx)
    {
        AfterChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 252, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGlobalStat(PyGlobalStat node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    [DelegateRequest(0, 252, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGlobalStat(PyGlobalStat node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// Hooks tagged 253 handle PyGlobalStatName and route to Compound, not SmallStat. A SmallStat
    /// handler therefore sees the global statement but not each of its names.
    /// </summary>
    [DelegateRequest(0, 253, VisitorRequest.Visit)]
    protected virtual void VisitGlobalStatName(PyGlobalStatName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// BeforeChildren stage for PyGlobalStatName.
    /// </summary>
    [DelegateRequest(0, 253, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGlobalStatName(PyGlobalStatName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 253, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGlobalStatName(PyGlobalStatName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 253, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGlobalStatName(PyGlobalStatName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// ExitNode stage for PyGlobalStatName, sent to ExitNodeCompound like the other compound-routed
    /// kinds here.
    /// </summary>
    [DelegateRequest(0, 253, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGlobalStatName(PyGlobalStatName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
