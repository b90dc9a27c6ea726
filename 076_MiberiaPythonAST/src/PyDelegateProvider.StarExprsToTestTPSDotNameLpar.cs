/*
 * Routes each of five visitor events (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode)
 * for a series of Python syntax node types to the handler of a broader category: small statement,
 * compound, expression or tail. A subclass that overrides only a category handler therefore also
 * receives these node types, and it can override a specific method here to treat one node type
 * apart. Every method is virtual, takes the node and a caller-supplied TContext, and passes both
 * on unchanged. The methods keep no fields and do not depend on one another, so any shared state
 * lives in the context or the category handlers. Each method carries a DelegateRequest attribute
 * naming its event kind, and all five handlers of one node type share the attribute's second
 * argument.
 */
namespace Miberia.Python.AST
{
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
    using System.Numerics;
	using System.Runtime;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using static Zenletia.Common.Tools.DelegateProviderBase;
	using Zenletia.Common.Visitor;

    

	/// <summary>
	/// PyDelegateProvider is the one responsible for dispatching
	/// the handling of each visiting event.
	/// </summary>
	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Only the exit event of PyStarExprs appears here, and it goes to the small-statement exit
        /// handler. Its second attribute argument, 262, differs from the 263 that every handler of
        /// the next node type carries. Each block of five handlers below repeats one such value,
        /// one step higher than the previous block.
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarExprs(PyStarExprs node, TContext ctx)
        {
            // An override that skips calling base.ExitNodeStarExprs drops the category-wide exit
            // logic for star-expression nodes only. Other small statements are unaffected.
            this.ExitNodeSmallStat(node, ctx);
        }

        /// <summary>
        /// PyUnsupportedStat is handled as an ordinary small statement for every event, so whatever
        /// the small-statement handlers do also happens to it. To treat it differently, override
        /// these five methods. Overriding the category methods would also change PyYieldStat,
        /// PyRaise and any other node routed there.
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.Visit)]
        protected virtual void VisitUnsupportedStat(PyUnsupportedStat node, TContext ctx)
        {
            // This call compiles only because a PyUnsupportedStat is accepted where VisitSmallStat
            // expects its node argument. The same holds for every forwarding call in this class
            // with its own category method.
            this.VisitSmallStat(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are separate requests from EnterNode and ExitNode. Each
        /// one is forwarded to the category method of the same event name and never to a different
        /// event. A new node type must keep that pairing, or one event would run another event's
        /// logic.
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnsupportedStat(PyUnsupportedStat node, TContext ctx)
        {
            this.BeforeChildrenSmallStat(node, ctx);
        }

        [DelegateRequest(0, 263, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnsupportedStat(PyUnsupportedStat node, TContext ctx)
        {
            this.AfterChildrenSmallStat(node, ctx);
        }

        [DelegateRequest(0, 263, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnsupportedStat(PyUnsupportedStat node, TContext ctx)
        {
            this.EnterNodeSmallStat(node, ctx);
        }

        /// <summary>
        /// The exit request mirrors the enter request above: both go to the small-statement
        /// category. Routing them to different categories would give one node unmatched enter and
        /// exit handling.
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnsupportedStat(PyUnsupportedStat node, TContext ctx)
        {
            this.ExitNodeSmallStat(node, ctx);
        }

        /// <summary>
        /// PyYieldStat follows the same small-statement routing as PyUnsupportedStat, event for
        /// event. An override of VisitSmallStat therefore sees yield statements through this method
        /// unless a subclass replaces VisitYieldStat without calling base.
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.Visit)]
        protected virtual void VisitYieldStat(PyYieldStat node, TContext ctx)
        {
            this.VisitSmallStat(node, ctx);
        }

        [DelegateRequest(0, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenYieldStat(PyYieldStat node, TContext ctx)
        {
            this.BeforeChildrenSmallStat(node, ctx);
        }

        [DelegateRequest(0, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenYieldStat(PyYieldStat node, TContext ctx)
        {
            this.AfterChildrenSmallStat(node, ctx);
        }

        [DelegateRequest(0, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeYieldStat(PyYieldStat node, TContext ctx)
        {
            this.EnterNodeSmallStat(node, ctx);
        }

        [DelegateRequest(0, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeYieldStat(PyYieldStat node, TContext ctx)
        {
            this.ExitNodeSmallStat(node, ctx);
        }

        /// <summary>
        /// Despite the Expr in its name, PyFromExpr goes to the compound handlers, not to the
        /// expression handlers used for PyFString further down. Changing its category means editing
        /// all five methods together, or one node's events would be split across two categories.
        /// </summary>
        [DelegateRequest(0, 265, VisitorRequest.Visit)]
        protected virtual void VisitFromExpr(PyFromExpr node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromExpr(PyFromExpr node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromExpr(PyFromExpr node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromExpr(PyFromExpr node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromExpr(PyFromExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyRaise goes to the small-statement handlers while PyRaiseExpr, just below, goes to the
        /// compound handlers. A subclass overriding only VisitSmallStat sees PyRaise nodes but not
        /// PyRaiseExpr nodes, and the reverse holds for VisitCompound.
        /// </summary>
        [DelegateRequest(0, 266, VisitorRequest.Visit)]
        protected virtual void VisitRaise(PyRaise node, TContext ctx)
        {
            this.VisitSmallStat(node, ctx);
        }

        [DelegateRequest(0, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRaise(PyRaise node, TContext ctx)
        {
            this.BeforeChildrenSmallStat(node, ctx);
        }

        [DelegateRequest(0, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRaise(PyRaise node, TContext ctx)
        {
            this.AfterChildrenSmallStat(node, ctx);
        }

        [DelegateRequest(0, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRaise(PyRaise node, TContext ctx)
        {
            this.EnterNodeSmallStat(node, ctx);
        }

        [DelegateRequest(0, 266, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRaise(PyRaise node, TContext ctx)
        {
            this.ExitNodeSmallStat(node, ctx);
        }

        /// <summary>
        /// Every event of PyRaiseExpr is forwarded to the compound category with the same node and
        /// context. This keeps it consistent with PyFromExpr and the Test nodes that follow.
        /// </summary>
        [DelegateRequest(0, 267, VisitorRequest.Visit)]
        protected virtual void VisitRaiseExpr(PyRaiseExpr node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 267, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRaiseExpr(PyRaiseExpr node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 267, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRaiseExpr(PyRaiseExpr node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 267, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRaiseExpr(PyRaiseExpr node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 267, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRaiseExpr(PyRaiseExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyFString, PyRString and PyUString each forward all five events to the general
        /// expression handlers. Overriding VisitExpr changes all three string kinds at once, while
        /// overriding one of these methods isolates a single kind.
        /// </summary>
        [DelegateRequest(0, 268, VisitorRequest.Visit)]
        protected virtual void VisitFString(PyFString node, TContext ctx)
        {
            // Calling VisitExpr rather than a string-specific method means no shared string
            // handling sits between these three nodes and the expression category.
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(0, 268, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFString(PyFString node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 268, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFString(PyFString node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 268, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFString(PyFString node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(0, 268, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFString(PyFString node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// PyRString repeats the PyFString routing exactly. The only differences are the node
        /// parameter type and the attribute's second argument, 269, which all five of its handlers
        /// share.
        /// </summary>
        [DelegateRequest(0, 269, VisitorRequest.Visit)]
        protected virtual void VisitRString(PyRString node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(0, 269, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRString(PyRString node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 269, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRString(PyRString node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 269, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRString(PyRString node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(0, 269, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRString(PyRString node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// PyUString completes the three string nodes. All of them pass through to the expression
        /// handlers, so their order in the traversal is decided by the caller, not here.
        /// </summary>
        [DelegateRequest(0, 270, VisitorRequest.Visit)]
        protected virtual void VisitUString(PyUString node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(0, 270, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUString(PyUString node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 270, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUString(PyUString node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 270, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUString(PyUString node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(0, 270, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUString(PyUString node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// The four PyTail node types (Arguments, BSlices, DotName, GenExp) each route every event
        /// to the tail category handlers. Code that must act on any tail can override VisitTail and
        /// the other tail methods once instead of twenty methods.
        /// </summary>
        [DelegateRequest(0, 271, VisitorRequest.Visit)]
        protected virtual void VisitTailArguments(PyTailArguments node, TContext ctx)
        {
            this.VisitTail(node, ctx);
        }

        [DelegateRequest(0, 271, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailArguments(PyTailArguments node, TContext ctx)
        {
            this.BeforeChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 271, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailArguments(PyTailArguments node, TContext ctx)
        {
            this.AfterChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 271, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailArguments(PyTailArguments node, TContext ctx)
        {
            this.EnterNodeTail(node, ctx);
        }

        [DelegateRequest(0, 271, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailArguments(PyTailArguments node, TContext ctx)
        {
            this.ExitNodeTail(node, ctx);
        }

        /// <summary>
        /// PyTailBSlices follows the same five-way forwarding to the tail handlers as
        /// PyTailArguments. Only its node type and the attribute's second argument, 272, differ.
        /// </summary>
        [DelegateRequest(0, 272, VisitorRequest.Visit)]
        protected virtual void VisitTailBSlices(PyTailBSlices node, TContext ctx)
        {
            this.VisitTail(node, ctx);
        }

        [DelegateRequest(0, 272, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailBSlices(PyTailBSlices node, TContext ctx)
        {
            this.BeforeChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 272, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailBSlices(PyTailBSlices node, TContext ctx)
        {
            this.AfterChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 272, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailBSlices(PyTailBSlices node, TContext ctx)
        {
            this.EnterNodeTail(node, ctx);
        }

        [DelegateRequest(0, 272, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailBSlices(PyTailBSlices node, TContext ctx)
        {
            this.ExitNodeTail(node, ctx);
        }

        /// <summary>
        /// PyTailDotName uses the tail routing as well. A subclass overriding EnterNodeTailDotName
        /// without calling base skips EnterNodeTail for dotted-name tails only.
        /// </summary>
        [DelegateRequest(0, 273, VisitorRequest.Visit)]
        protected virtual void VisitTailDotName(PyTailDotName node, TContext ctx)
        {
            this.VisitTail(node, ctx);
        }

        [DelegateRequest(0, 273, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailDotName(PyTailDotName node, TContext ctx)
        {
            this.BeforeChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 273, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailDotName(PyTailDotName node, TContext ctx)
        {
            this.AfterChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 273, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailDotName(PyTailDotName node, TContext ctx)
        {
            this.EnterNodeTail(node, ctx);
        }

        [DelegateRequest(0, 273, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailDotName(PyTailDotName node, TContext ctx)
        {
            this.ExitNodeTail(node, ctx);
        }

        /// <summary>
        /// PyTailGenExp is the last tail type here. Its five handlers, like those of the other
        /// tails, each call exactly one tail method with the unchanged node and context.
        /// </summary>
        [DelegateRequest(0, 274, VisitorRequest.Visit)]
        protected virtual void VisitTailGenExp(PyTailGenExp node, TContext ctx)
        {
            this.VisitTail(node, ctx);
        }

        [DelegateRequest(0, 274, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTailGenExp(PyTailGenExp node, TContext ctx)
        {
            this.BeforeChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 274, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTailGenExp(PyTailGenExp node, TContext ctx)
        {
            this.AfterChildrenTail(node, ctx);
        }

        [DelegateRequest(0, 274, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTailGenExp(PyTailGenExp node, TContext ctx)
        {
            this.EnterNodeTail(node, ctx);
        }

        [DelegateRequest(0, 274, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTailGenExp(PyTailGenExp node, TContext ctx)
        {
            this.ExitNodeTail(node, ctx);
        }

        /// <summary>
        /// From PyTestArguments onward, every node type shown goes to the compound handlers for all
        /// five events, so VisitCompound and its sibling methods receive each of them.
        /// </summary>
        [DelegateRequest(0, 275, VisitorRequest.Visit)]
        protected virtual void VisitTestArguments(PyTestArguments node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestArguments(PyTestArguments node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestArguments(PyTestArguments node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestArguments(PyTestArguments node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestArguments(PyTestArguments node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyTestDelStatNewLine and PyTestDelStatSemiColon are distinct node types with separate
        /// handlers, but both reach the same compound methods. A subclass can tell them apart only
        /// by overriding these specific methods or by inspecting the node in the category handler.
        /// </summary>
        [DelegateRequest(0, 276, VisitorRequest.Visit)]
        protected virtual void VisitTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The handlers for the semicolon variant mirror the newline variant above one for one,
        /// with its own attribute value of 277.
        /// </summary>
        [DelegateRequest(0, 277, VisitorRequest.Visit)]
        protected virtual void VisitTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 277, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 277, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 277, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 277, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyTestTPrimaryDot, PyTestTPrimaryDotNameComma, PyTestTPrimarySuffixDot and
        /// PyTestTPSDotNameLpar all use the compound routing. Each has its own attribute value from
        /// 278 to 281, so an override for one of them leaves the others untouched.
        /// </summary>
        [DelegateRequest(0, 278, VisitorRequest.Visit)]
        protected virtual void VisitTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.Visit)]
        protected virtual void VisitTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Because each method is protected virtual, a subclass can replace the suffix-dot handling
        /// while still reaching the compound behavior through base.VisitTestTPrimarySuffixDot.
        /// </summary>
        [DelegateRequest(0, 280, VisitorRequest.Visit)]
        protected virtual void VisitTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyTestTPSDotNameLpar closes this sequence with the same five compound forwards. A node
        /// type added after it would need its own five handlers, each paired with the matching
        /// category event.
        /// </summary>
        [DelegateRequest(0, 281, VisitorRequest.Visit)]
        protected virtual void VisitTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 281, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 281, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 281, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The final exit handler passes the node to ExitNodeCompound. As everywhere in this class,
        /// nothing runs after the forwarded call, so any override logic placed after base runs once
        /// the category handler has returned.
        /// </summary>
        [DelegateRequest(0, 281, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
	} 
}
