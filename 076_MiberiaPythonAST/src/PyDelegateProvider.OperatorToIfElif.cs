/*
 * Supplies overridable per-node hooks for a generic AST visitor over a Python syntax tree, one
 * hook for each pair of node type and VisitorRequest phase. Each hook carries a DelegateRequest
 * attribute that pairs an integer id with the phase, and all hooks for one node type share the
 * same id. Every hook in this part only passes the same node and context on to the hook of the
 * same phase for a more general node kind, so a phase climbs a chain such as semicolon, then
 * punctuator, then atom. A subclass can override a general hook to handle a whole family of nodes,
 * or a specific hook to handle one node type. An override of a specific hook that does not call
 * base stops the forwarding for that node type.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Python.AST
{

    [DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Ends the exit phase of an operator node by passing it to the atom exit hook. ExitNodeOr
        /// and ExitNodeStar both forward here, so their exit phase also ends at the atom level
        /// unless a subclass overrides a hook along the way.
        /// </summary>
        [DelegateRequest(301, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(PyOperator node, TContext ctx)
        {
            // The call is virtual, so a subclass override of ExitNodeAtom runs here and not the
            // base version.
            this.ExitNodeAtom(node, ctx);
        }
        /// <summary>
        /// Or hooks all use id 302. Each one forwards to the operator hook of the same phase, so
        /// any subclass logic that treats operators in general also covers or nodes.
        /// </summary>
        [DelegateRequest(302, VisitorRequest.Visit)]
        protected virtual void VisitOr(PyOr node, TContext ctx)
        {
            this.VisitOperator(node, ctx);
        }
        [DelegateRequest(302, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOr(PyOr node, TContext ctx)
        {
            this.BeforeChildrenOperator(node, ctx);
        }
        [DelegateRequest(302, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOr(PyOr node, TContext ctx)
        {
            this.AfterChildrenOperator(node, ctx);
        }
        [DelegateRequest(302, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOr(PyOr node, TContext ctx)
        {
            this.EnterNodeOperator(node, ctx);
        }
        [DelegateRequest(302, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOr(PyOr node, TContext ctx)
        {
            // Worked trace: an or node leaving the tree goes ExitNodeOr, then ExitNodeOperator,
            // then ExitNodeAtom. That is two hops, and the context object is passed along
            // unchanged at each step.
            this.ExitNodeOperator(node, ctx);
        }
        /// <summary>
        /// Program hooks (id 170) forward to the compound hooks. Class bodies, inheritance lists,
        /// arrow expressions and else blocks do the same, so one override of a compound hook
        /// reaches all of them at once.
        /// </summary>
        [DelegateRequest(170, VisitorRequest.Visit)]
        protected virtual void VisitProgram(PyProgram node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(170, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProgram(PyProgram node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(170, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProgram(PyProgram node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(170, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProgram(PyProgram node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(170, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProgram(PyProgram node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Punctuator hooks (id 303) go straight to the atom hooks. Unlike or and star, there is no
        /// operator level between them.
        /// </summary>
        [DelegateRequest(303, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(PyPunctuator node, TContext ctx)
        {
            this.VisitAtom(node, ctx);
        }
        [DelegateRequest(303, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(PyPunctuator node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }
        [DelegateRequest(303, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(PyPunctuator node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(303, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(PyPunctuator node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }
        [DelegateRequest(303, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(PyPunctuator node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }
        /// <summary>
        /// Semicolon hooks (id 304) forward to the punctuator hooks. Worked trace: VisitSemiColon
        /// calls VisitPunctuator, which calls VisitAtom, so a semicolon reaches atom handling in
        /// two hops.
        /// </summary>
        [DelegateRequest(304, VisitorRequest.Visit)]
        protected virtual void VisitSemiColon(PySemiColon node, TContext ctx)
        {
            // A subclass that overrides VisitPunctuator changes how semicolons are visited too,
            // because this call is virtual.
            this.VisitPunctuator(node, ctx);
        }
        [DelegateRequest(304, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSemiColon(PySemiColon node, TContext ctx)
        {
            this.BeforeChildrenPunctuator(node, ctx);
        }
        [DelegateRequest(304, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSemiColon(PySemiColon node, TContext ctx)
        {
            this.AfterChildrenPunctuator(node, ctx);
        }
        [DelegateRequest(304, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSemiColon(PySemiColon node, TContext ctx)
        {
            this.EnterNodePunctuator(node, ctx);
        }
        [DelegateRequest(304, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSemiColon(PySemiColon node, TContext ctx)
        {
            this.ExitNodePunctuator(node, ctx);
        }
        /// <summary>
        /// Slice-colon hooks (id 171) and slice-expression hooks (id 172) both forward to the
        /// singular Slice hooks. The multiple and single slice hooks below use the plural Slices
        /// hooks instead.
        /// </summary>
        [DelegateRequest(171, VisitorRequest.Visit)]
        protected virtual void VisitSliceColon(PySliceColon node, TContext ctx)
        {
            this.VisitSlice(node, ctx);
        }
        [DelegateRequest(171, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceColon(PySliceColon node, TContext ctx)
        {
            this.BeforeChildrenSlice(node, ctx);
        }
        [DelegateRequest(171, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceColon(PySliceColon node, TContext ctx)
        {
            this.AfterChildrenSlice(node, ctx);
        }
        [DelegateRequest(171, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceColon(PySliceColon node, TContext ctx)
        {
            this.EnterNodeSlice(node, ctx);
        }
        [DelegateRequest(171, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceColon(PySliceColon node, TContext ctx)
        {
            // Keep this forwarding to ExitNodeSlice. Switching it to the plural hook would move
            // slice-colon nodes into the other family.
            this.ExitNodeSlice(node, ctx);
        }
        [DelegateRequest(172, VisitorRequest.Visit)]
        protected virtual void VisitSliceExpr(PySliceExpr node, TContext ctx)
        {
            this.VisitSlice(node, ctx);
        }
        [DelegateRequest(172, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceExpr(PySliceExpr node, TContext ctx)
        {
            this.BeforeChildrenSlice(node, ctx);
        }
        [DelegateRequest(172, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceExpr(PySliceExpr node, TContext ctx)
        {
            this.AfterChildrenSlice(node, ctx);
        }
        [DelegateRequest(172, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceExpr(PySliceExpr node, TContext ctx)
        {
            this.EnterNodeSlice(node, ctx);
        }
        [DelegateRequest(172, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceExpr(PySliceExpr node, TContext ctx)
        {
            this.ExitNodeSlice(node, ctx);
        }
        /// <summary>
        /// Multiple-slice hooks (id 173) and single-slice hooks (id 174) forward to the plural
        /// Slices hooks. An override of a Slices hook therefore sees both kinds, but not
        /// slice-colon or slice-expression nodes.
        /// </summary>
        [DelegateRequest(173, VisitorRequest.Visit)]
        protected virtual void VisitSliceMultiple(PySliceMultiple node, TContext ctx)
        {
            this.VisitSlices(node, ctx);
        }
        [DelegateRequest(173, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceMultiple(PySliceMultiple node, TContext ctx)
        {
            this.BeforeChildrenSlices(node, ctx);
        }
        [DelegateRequest(173, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceMultiple(PySliceMultiple node, TContext ctx)
        {
            this.AfterChildrenSlices(node, ctx);
        }
        [DelegateRequest(173, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceMultiple(PySliceMultiple node, TContext ctx)
        {
            this.EnterNodeSlices(node, ctx);
        }
        [DelegateRequest(173, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceMultiple(PySliceMultiple node, TContext ctx)
        {
            this.ExitNodeSlices(node, ctx);
        }
        [DelegateRequest(174, VisitorRequest.Visit)]
        protected virtual void VisitSliceSingle(PySliceSingle node, TContext ctx)
        {
            this.VisitSlices(node, ctx);
        }
        [DelegateRequest(174, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceSingle(PySliceSingle node, TContext ctx)
        {
            this.BeforeChildrenSlices(node, ctx);
        }
        [DelegateRequest(174, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceSingle(PySliceSingle node, TContext ctx)
        {
            this.AfterChildrenSlices(node, ctx);
        }
        [DelegateRequest(174, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceSingle(PySliceSingle node, TContext ctx)
        {
            this.EnterNodeSlices(node, ctx);
        }
        [DelegateRequest(174, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceSingle(PySliceSingle node, TContext ctx)
        {
            this.ExitNodeSlices(node, ctx);
        }
        /// <summary>
        /// Star hooks (id 305) forward to the operator hooks, the same target as the or hooks. That
        /// keeps star and or on one shared path down to the atom exit hook.
        /// </summary>
        [DelegateRequest(305, VisitorRequest.Visit)]
        protected virtual void VisitStar(PyStar node, TContext ctx)
        {
            this.VisitOperator(node, ctx);
        }
        [DelegateRequest(305, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStar(PyStar node, TContext ctx)
        {
            this.BeforeChildrenOperator(node, ctx);
        }
        [DelegateRequest(305, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStar(PyStar node, TContext ctx)
        {
            this.AfterChildrenOperator(node, ctx);
        }
        [DelegateRequest(305, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStar(PyStar node, TContext ctx)
        {
            this.EnterNodeOperator(node, ctx);
        }
        [DelegateRequest(305, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStar(PyStar node, TContext ctx)
        {
            this.ExitNodeOperator(node, ctx);
        }
        /// <summary>
        /// Annotated-stars hooks (id 175) and annotated-yield hooks (id 176) both forward to the
        /// annotated right-hand-side hooks. One override there handles both forms.
        /// </summary>
        [DelegateRequest(175, VisitorRequest.Visit)]
        protected virtual void VisitAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        {
            this.VisitAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(175, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        {
            this.BeforeChildrenAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(175, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        {
            this.AfterChildrenAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(175, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        {
            this.EnterNodeAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(175, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        {
            this.ExitNodeAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(176, VisitorRequest.Visit)]
        protected virtual void VisitAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        {
            this.VisitAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(176, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        {
            this.BeforeChildrenAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(176, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        {
            this.AfterChildrenAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(176, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        {
            this.EnterNodeAnnotatedRhs(node, ctx);
        }
        [DelegateRequest(176, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        {
            this.ExitNodeAnnotatedRhs(node, ctx);
        }
        /// <summary>
        /// Class hooks (id 177) forward to the statement hooks. The class body node (id 178) goes
        /// to the compound hooks instead, so a statement-level override sees the class declaration
        /// but not its body node.
        /// </summary>
        [DelegateRequest(177, VisitorRequest.Visit)]
        protected virtual void VisitClass(PyClass node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }
        [DelegateRequest(177, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClass(PyClass node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(177, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClass(PyClass node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(177, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClass(PyClass node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(177, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClass(PyClass node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Class-body hooks take the compound path. This is the same chain the program node uses,
        /// so compound overrides fire for both.
        /// </summary>
        [DelegateRequest(178, VisitorRequest.Visit)]
        protected virtual void VisitClassBody(PyClassBody node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(178, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassBody(PyClassBody node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(178, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassBody(PyClassBody node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(178, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassBody(PyClassBody node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(178, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassBody(PyClassBody node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Inheritance hooks (id 179) also forward to the compound hooks, so a base-class list is
        /// handled like any other compound node unless overridden here.
        /// </summary>
        [DelegateRequest(179, VisitorRequest.Visit)]
        protected virtual void VisitInheritance(PyInheritance node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(179, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInheritance(PyInheritance node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(179, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInheritance(PyInheritance node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(179, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInheritance(PyInheritance node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(179, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInheritance(PyInheritance node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Arrow-expression hooks (id 180) forward to the compound hooks as well.
        /// </summary>
        [DelegateRequest(180, VisitorRequest.Visit)]
        protected virtual void VisitArrowExpr(PyArrowExpr node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(180, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrowExpr(PyArrowExpr node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(180, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrowExpr(PyArrowExpr node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrowExpr(PyArrowExpr node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrowExpr(PyArrowExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Function-definition hooks (id 181) forward to the compound-statement hooks, not to the
        /// plain statement hooks used by class nodes. An override of a Stat hook does not see
        /// function definitions through this path.
        /// </summary>
        [DelegateRequest(181, VisitorRequest.Visit)]
        protected virtual void VisitFuncDef(PyFuncDef node, TContext ctx)
        {
            this.VisitCompoundStat(node, ctx);
        }
        [DelegateRequest(181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFuncDef(PyFuncDef node, TContext ctx)
        {
            this.BeforeChildrenCompoundStat(node, ctx);
        }
        [DelegateRequest(181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFuncDef(PyFuncDef node, TContext ctx)
        {
            this.AfterChildrenCompoundStat(node, ctx);
        }
        [DelegateRequest(181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFuncDef(PyFuncDef node, TContext ctx)
        {
            this.EnterNodeCompoundStat(node, ctx);
        }
        [DelegateRequest(181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFuncDef(PyFuncDef node, TContext ctx)
        {
            this.ExitNodeCompoundStat(node, ctx);
        }
        /// <summary>
        /// Hooks for the elif form (id 182) and the else form (id 183) of the elif statement both
        /// forward to the shared ElifStat hooks.
        /// </summary>
        [DelegateRequest(182, VisitorRequest.Visit)]
        protected virtual void VisitElifStatElif(PyElifStatElif node, TContext ctx)
        {
            this.VisitElifStat(node, ctx);
        }
        [DelegateRequest(182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElifStatElif(PyElifStatElif node, TContext ctx)
        {
            this.BeforeChildrenElifStat(node, ctx);
        }
        [DelegateRequest(182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElifStatElif(PyElifStatElif node, TContext ctx)
        {
            this.AfterChildrenElifStat(node, ctx);
        }
        [DelegateRequest(182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElifStatElif(PyElifStatElif node, TContext ctx)
        {
            this.EnterNodeElifStat(node, ctx);
        }
        [DelegateRequest(182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElifStatElif(PyElifStatElif node, TContext ctx)
        {
            this.ExitNodeElifStat(node, ctx);
        }
        [DelegateRequest(183, VisitorRequest.Visit)]
        protected virtual void VisitElifStatElse(PyElifStatElse node, TContext ctx)
        {
            this.VisitElifStat(node, ctx);
        }
        [DelegateRequest(183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElifStatElse(PyElifStatElse node, TContext ctx)
        {
            this.BeforeChildrenElifStat(node, ctx);
        }
        [DelegateRequest(183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElifStatElse(PyElifStatElse node, TContext ctx)
        {
            this.AfterChildrenElifStat(node, ctx);
        }
        [DelegateRequest(183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElifStatElse(PyElifStatElse node, TContext ctx)
        {
            this.EnterNodeElifStat(node, ctx);
        }
        [DelegateRequest(183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElifStatElse(PyElifStatElse node, TContext ctx)
        {
            this.ExitNodeElifStat(node, ctx);
        }
        /// <summary>
        /// Else-block hooks (id 184) go to the compound hooks rather than the ElifStat hooks. As a
        /// result, ElifStat overrides only see the else form of the elif statement, not this block.
        /// </summary>
        [DelegateRequest(184, VisitorRequest.Visit)]
        protected virtual void VisitElse(PyElse node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(184, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElse(PyElse node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(184, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElse(PyElse node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(184, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElse(PyElse node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(184, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElse(PyElse node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// If-elif hooks (id 185) forward to the If hooks for the Visit, BeforeChildren and
        /// AfterChildren phases. An override of an If hook also runs for if-elif nodes in these
        /// phases.
        /// </summary>
        [DelegateRequest(185, VisitorRequest.Visit)]
        protected virtual void VisitIfElif(PyIfElif node, TContext ctx)
        {
            this.VisitIf(node, ctx);
        }
        [DelegateRequest(185, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfElif(PyIfElif node, TContext ctx)
        {
            this.BeforeChildrenIf(node, ctx);
        }
        [DelegateRequest(185, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfElif(PyIfElif node, TContext ctx)
        {
            // This forwards the after-children phase of an if-elif node to the If hook of the same
            // phase, in the same way as every other hook in this class.
            this.AfterChildrenIf(node, ctx);
        }
    }
}
