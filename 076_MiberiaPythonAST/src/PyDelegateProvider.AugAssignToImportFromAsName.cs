/*
 * Gives twenty Python syntax node types default visitor hooks that do no work themselves. Each
 * hook passes its node and context straight to the hook of the same kind for a broader category:
 * Compound, Stat, Assignment or SmallStat. Every hook is protected and virtual, so a subclass can
 * override one node type's hook alone, or override a category hook and change the default for
 * every node type routed there. Each method's DelegateRequest attribute carries 0, a number shared
 * by one node type's hooks (224 to 243), and the hook's VisitorRequest kind.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// PyAugAssign goes to the Compound hooks, not to the Assignment hooks that
        /// PyAssignAugAssign uses at 230. An override of VisitAssignment therefore never sees this
        /// node type; override VisitAugAssign, or VisitCompound for the whole category, instead.
        /// </summary>
        [DelegateRequest(0, 224, VisitorRequest.Visit)]
        protected virtual void VisitAugAssign(PyAugAssign node, TContext ctx) { VisitCompound(node, ctx); }    
        /// <summary>
        /// The BeforeChildren, AfterChildren, EnterNode and ExitNode hooks follow the same rule as
        /// Visit. Each forwards the node unchanged to the Compound method of its own kind, so an
        /// override here replaces only that one kind for PyAugAssign and leaves its other four
        /// hooks on the category default.
        /// </summary>
        [DelegateRequest(0, 224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAugAssign(PyAugAssign node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAugAssign(PyAugAssign node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAugAssign(PyAugAssign node, TContext ctx) { EnterNodeCompound(node, ctx); }
        /// <summary>
        /// Overriding a hook such as ExitNodeAugAssign without calling base skips ExitNodeCompound
        /// for this node type only. Calling base keeps the category behaviour and lets the override
        /// add work before or after it.
        /// </summary>
        [DelegateRequest(0, 224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAugAssign(PyAugAssign node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyCommaExpr, number 225, is routed to Compound. A subclass that overrides VisitCompound
        /// will also see comma expressions, unless it overrides VisitCommaExpr without calling
        /// base.
        /// </summary>
        [DelegateRequest(0, 225, VisitorRequest.Visit)]
        protected virtual void VisitCommaExpr(PyCommaExpr node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommaExpr(PyCommaExpr node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommaExpr(PyCommaExpr node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommaExpr(PyCommaExpr node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommaExpr(PyCommaExpr node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyExprStat is the first of three node types here that go to the Stat category. With
        /// PyFor2 at 227 and PyWhile2 at 228, all five of its hooks share whatever the matching
        /// Stat method does by default.
        /// </summary>
        [DelegateRequest(0, 226, VisitorRequest.Visit)]
        protected virtual void VisitExprStat(PyExprStat node, TContext ctx) { VisitStat(node, ctx); }    
        [DelegateRequest(0, 226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprStat(PyExprStat node, TContext ctx) { BeforeChildrenStat(node, ctx); }
        [DelegateRequest(0, 226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprStat(PyExprStat node, TContext ctx) { AfterChildrenStat(node, ctx); }
        [DelegateRequest(0, 226, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprStat(PyExprStat node, TContext ctx) { EnterNodeStat(node, ctx); }
        [DelegateRequest(0, 226, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprStat(PyExprStat node, TContext ctx) { ExitNodeStat(node, ctx); }
        /// <summary>
        /// PyFor2, number 227, forwards every hook to the Stat methods, the same routing as
        /// PyExprStat and PyWhile2. An override of VisitStat reaches it unless VisitFor2 itself is
        /// overridden.
        /// </summary>
        [DelegateRequest(0, 227, VisitorRequest.Visit)]
        protected virtual void VisitFor2(PyFor2 node, TContext ctx) { VisitStat(node, ctx); }    
        [DelegateRequest(0, 227, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFor2(PyFor2 node, TContext ctx) { BeforeChildrenStat(node, ctx); }
        [DelegateRequest(0, 227, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFor2(PyFor2 node, TContext ctx) { AfterChildrenStat(node, ctx); }
        [DelegateRequest(0, 227, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFor2(PyFor2 node, TContext ctx) { EnterNodeStat(node, ctx); }
        [DelegateRequest(0, 227, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFor2(PyFor2 node, TContext ctx) { ExitNodeStat(node, ctx); }
        /// <summary>
        /// PyWhile2, number 228, is the last node type in this set routed to Stat. Its hooks mirror
        /// PyFor2's one for one, each passing the node to the Stat method of the same request kind.
        /// </summary>
        [DelegateRequest(0, 228, VisitorRequest.Visit)]
        protected virtual void VisitWhile2(PyWhile2 node, TContext ctx) { VisitStat(node, ctx); }    
        [DelegateRequest(0, 228, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhile2(PyWhile2 node, TContext ctx) { BeforeChildrenStat(node, ctx); }
        [DelegateRequest(0, 228, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhile2(PyWhile2 node, TContext ctx) { AfterChildrenStat(node, ctx); }
        [DelegateRequest(0, 228, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhile2(PyWhile2 node, TContext ctx) { EnterNodeStat(node, ctx); }
        [DelegateRequest(0, 228, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhile2(PyWhile2 node, TContext ctx) { ExitNodeStat(node, ctx); }
        /// <summary>
        /// PyAssignAnnotatedRhs goes to Compound even though its name mentions assignment. Only
        /// numbers 230 to 234 reach the Assignment hooks, so code that overrides VisitAssignment
        /// will not be called for this node type.
        /// </summary>
        [DelegateRequest(0, 229, VisitorRequest.Visit)]
        protected virtual void VisitAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 229, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 229, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 229, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 229, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Numbers 230 through 234 form the Assignment group: PyAssignAugAssign, PyAssignName,
        /// PyAssignSingle, PyAssignSingleSubs and PyAssignStar. All five types forward their hooks
        /// to the Assignment methods, so one override of, for example, EnterNodeAssignment covers
        /// every one of them.
        /// </summary>
        [DelegateRequest(0, 230, VisitorRequest.Visit)]
        protected virtual void VisitAssignAugAssign(PyAssignAugAssign node, TContext ctx) { VisitAssignment(node, ctx); }    
        [DelegateRequest(0, 230, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignAugAssign(PyAssignAugAssign node, TContext ctx) { BeforeChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 230, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignAugAssign(PyAssignAugAssign node, TContext ctx) { AfterChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 230, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignAugAssign(PyAssignAugAssign node, TContext ctx) { EnterNodeAssignment(node, ctx); }
        [DelegateRequest(0, 230, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignAugAssign(PyAssignAugAssign node, TContext ctx) { ExitNodeAssignment(node, ctx); }
        /// <summary>
        /// PyAssignName, number 231, forwards to the Assignment methods like the rest of the 230 to
        /// 234 group. Overriding VisitAssignName changes only this node type.
        /// </summary>
        [DelegateRequest(0, 231, VisitorRequest.Visit)]
        protected virtual void VisitAssignName(PyAssignName node, TContext ctx) { VisitAssignment(node, ctx); }    
        [DelegateRequest(0, 231, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignName(PyAssignName node, TContext ctx) { BeforeChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 231, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignName(PyAssignName node, TContext ctx) { AfterChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 231, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignName(PyAssignName node, TContext ctx) { EnterNodeAssignment(node, ctx); }
        [DelegateRequest(0, 231, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignName(PyAssignName node, TContext ctx) { ExitNodeAssignment(node, ctx); }
        /// <summary>
        /// PyAssignSingle, number 232, shares the Assignment routing. Each of its five hooks passes
        /// the node without change to the Assignment method of the same kind.
        /// </summary>
        [DelegateRequest(0, 232, VisitorRequest.Visit)]
        protected virtual void VisitAssignSingle(PyAssignSingle node, TContext ctx) { VisitAssignment(node, ctx); }    
        [DelegateRequest(0, 232, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignSingle(PyAssignSingle node, TContext ctx) { BeforeChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 232, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignSingle(PyAssignSingle node, TContext ctx) { AfterChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 232, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignSingle(PyAssignSingle node, TContext ctx) { EnterNodeAssignment(node, ctx); }
        [DelegateRequest(0, 232, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignSingle(PyAssignSingle node, TContext ctx) { ExitNodeAssignment(node, ctx); }
        /// <summary>
        /// PyAssignSingleSubs, number 233, also uses the Assignment routing, so its defaults change
        /// whenever the Assignment methods are overridden.
        /// </summary>
        [DelegateRequest(0, 233, VisitorRequest.Visit)]
        protected virtual void VisitAssignSingleSubs(PyAssignSingleSubs node, TContext ctx) { VisitAssignment(node, ctx); }    
        [DelegateRequest(0, 233, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignSingleSubs(PyAssignSingleSubs node, TContext ctx) { BeforeChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 233, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignSingleSubs(PyAssignSingleSubs node, TContext ctx) { AfterChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 233, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignSingleSubs(PyAssignSingleSubs node, TContext ctx) { EnterNodeAssignment(node, ctx); }
        [DelegateRequest(0, 233, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignSingleSubs(PyAssignSingleSubs node, TContext ctx) { ExitNodeAssignment(node, ctx); }
        /// <summary>
        /// PyAssignStar, number 234, is the last member of the Assignment group. The next number,
        /// 235, returns to Compound.
        /// </summary>
        [DelegateRequest(0, 234, VisitorRequest.Visit)]
        protected virtual void VisitAssignStar(PyAssignStar node, TContext ctx) { VisitAssignment(node, ctx); }    
        [DelegateRequest(0, 234, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignStar(PyAssignStar node, TContext ctx) { BeforeChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 234, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignStar(PyAssignStar node, TContext ctx) { AfterChildrenAssignment(node, ctx); }
        [DelegateRequest(0, 234, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignStar(PyAssignStar node, TContext ctx) { EnterNodeAssignment(node, ctx); }
        [DelegateRequest(0, 234, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignStar(PyAssignStar node, TContext ctx) { ExitNodeAssignment(node, ctx); }
        /// <summary>
        /// PyStarTargetsAssign, number 235, is routed to Compound, outside the Assignment group,
        /// despite its name. An override of the Assignment hooks does not reach it.
        /// </summary>
        [DelegateRequest(0, 235, VisitorRequest.Visit)]
        protected virtual void VisitStarTargetsAssign(PyStarTargetsAssign node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 235, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarTargetsAssign(PyStarTargetsAssign node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 235, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarTargetsAssign(PyStarTargetsAssign node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 235, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarTargetsAssign(PyStarTargetsAssign node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 235, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarTargetsAssign(PyStarTargetsAssign node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyAsName, number 236, forwards all five hooks to Compound. The same holds for
        /// PyExprAsName at 239, PyDottedAsName at 241 and PyImportFromAsName at 243, so one
        /// VisitCompound override touches all four of these name-binding node types at once.
        /// </summary>
        [DelegateRequest(0, 236, VisitorRequest.Visit)]
        protected virtual void VisitAsName(PyAsName node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 236, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsName(PyAsName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 236, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsName(PyAsName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 236, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsName(PyAsName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 236, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsName(PyAsName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyExcept is the only node type in this set routed to SmallStat. Its neighbour PyExcepts
        /// at 238 goes to Compound, so the two depend on different category defaults, and an
        /// override of one category never reaches both.
        /// </summary>
        [DelegateRequest(0, 237, VisitorRequest.Visit)]
        protected virtual void VisitExcept(PyExcept node, TContext ctx) { VisitSmallStat(node, ctx); }    
        [DelegateRequest(0, 237, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExcept(PyExcept node, TContext ctx) { BeforeChildrenSmallStat(node, ctx); }
        [DelegateRequest(0, 237, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExcept(PyExcept node, TContext ctx) { AfterChildrenSmallStat(node, ctx); }
        [DelegateRequest(0, 237, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExcept(PyExcept node, TContext ctx) { EnterNodeSmallStat(node, ctx); }
        /// <summary>
        /// Overriding ExitNodeExcept without calling base skips ExitNodeSmallStat for this node
        /// type only. Other node types that route to SmallStat keep their default.
        /// </summary>
        [DelegateRequest(0, 237, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExcept(PyExcept node, TContext ctx) { ExitNodeSmallStat(node, ctx); }
        /// <summary>
        /// PyExcepts, number 238, forwards to Compound rather than to SmallStat, unlike PyExcept.
        /// </summary>
        [DelegateRequest(0, 238, VisitorRequest.Visit)]
        protected virtual void VisitExcepts(PyExcepts node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 238, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExcepts(PyExcepts node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 238, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExcepts(PyExcepts node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 238, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExcepts(PyExcepts node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 238, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExcepts(PyExcepts node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyExprAsName, number 239, is routed to Compound. Its five hooks mirror those of PyAsName
        /// at 236.
        /// </summary>
        [DelegateRequest(0, 239, VisitorRequest.Visit)]
        protected virtual void VisitExprAsName(PyExprAsName node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 239, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprAsName(PyExprAsName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 239, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprAsName(PyExprAsName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 239, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprAsName(PyExprAsName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 239, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprAsName(PyExprAsName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyDotOrEllipsis, number 240, forwards every hook to Compound. It therefore gets the same
        /// defaults as PyDottedName at 242.
        /// </summary>
        [DelegateRequest(0, 240, VisitorRequest.Visit)]
        protected virtual void VisitDotOrEllipsis(PyDotOrEllipsis node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 240, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotOrEllipsis(PyDotOrEllipsis node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 240, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotOrEllipsis(PyDotOrEllipsis node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 240, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotOrEllipsis(PyDotOrEllipsis node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 240, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotOrEllipsis(PyDotOrEllipsis node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyDottedAsName, number 241, forwards every hook to Compound.
        /// </summary>
        [DelegateRequest(0, 241, VisitorRequest.Visit)]
        protected virtual void VisitDottedAsName(PyDottedAsName node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 241, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDottedAsName(PyDottedAsName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 241, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDottedAsName(PyDottedAsName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 241, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDottedAsName(PyDottedAsName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 241, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDottedAsName(PyDottedAsName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyDottedName, number 242, is routed to Compound. An override of VisitCompound reaches it
        /// unless VisitDottedName itself is overridden.
        /// </summary>
        [DelegateRequest(0, 242, VisitorRequest.Visit)]
        protected virtual void VisitDottedName(PyDottedName node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 242, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDottedName(PyDottedName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 242, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDottedName(PyDottedName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 242, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDottedName(PyDottedName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 242, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDottedName(PyDottedName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// PyImportFromAsName, number 243, forwards its Visit, BeforeChildren and AfterChildren
        /// hooks to the matching Compound methods.
        /// </summary>
        [DelegateRequest(0, 243, VisitorRequest.Visit)]
        protected virtual void VisitImportFromAsName(PyImportFromAsName node, TContext ctx) { VisitCompound(node, ctx); }    
        [DelegateRequest(0, 243, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImportFromAsName(PyImportFromAsName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// AfterChildrenImportFromAsName forwards to AfterChildrenCompound. It carries the same
        /// number 243 as the other hooks of PyImportFromAsName, paired with the AfterChildren
        /// request kind.
        /// </summary>
        [DelegateRequest(0, 243, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImportFromAsName(PyImportFromAsName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    }
}
