/*
 * Gives a visitor over the Python syntax tree overridable hooks for twenty node types, each hook
 * tagged by DelegateRequestAttribute with an integer and the visitor request it answers. No hook
 * here acts on its own: each passes the node and context unchanged to the same-kind hook of a
 * broader category, such as Atom, Operator, Punctuator, Compound, Slice or ElifStat. These
 * forwards are virtual calls through this, so a subclass can handle a whole family at the category
 * level or intercept a single node type. The hooks return void, so any result an override builds
 * must live in the context or in the subclass.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Python.AST;

#pragma warning disable CS1591
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The integer 301 is shared by all five PyName hooks below and by no other node type in
        /// this file, and each use pairs it with a different VisitorRequest value. Keep the integer
        /// in step when adding or moving a hook. Visit for a PyName is answered by VisitAtom unless
        /// a subclass overrides this method. Overriding it without calling base skips VisitAtom for
        /// names only and leaves other atoms untouched.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(301, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitName(PyName node, TContext ctx)
        { this.VisitAtom(node, ctx); }

        /// <summary>
        /// BeforeChildren for a name forwards to BeforeChildrenAtom. An override that still wants
        /// the atom-level work must call base or call BeforeChildrenAtom itself.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(301, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenName(PyName node, TContext ctx)
        { this.BeforeChildrenAtom(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(301, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenName(PyName node, TContext ctx)
        { this.AfterChildrenAtom(node, ctx); }

        /// <summary>
        /// ctx is handed on as received. If TContext is a reference type, every hook in a chain
        /// sees the same object; if it is a value type, each call gets its own copy, so changes
        /// made in one hook do not reach the next.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(301, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeName(PyName node, TContext ctx)
        { this.EnterNodeAtom(node, ctx); }

        /// <summary>
        /// These methods only forward; they do not set the order in which the five request kinds
        /// fire for a node. ExitNode stays ExitNode down the chain to ExitNodeAtom.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(301, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeName(PyName node, TContext ctx)
        { this.ExitNodeAtom(node, ctx); }

        /// <summary>
        /// Operator is a middle layer: its hooks forward to the Atom hooks, while the PyOr and
        /// PyStar hooks forward to these. An override here therefore also sees Or and Star nodes,
        /// as long as their own hooks still pass the call on.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(302, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOperator(PyOperator node, TContext ctx)
        { this.VisitAtom(node, ctx); }

        /// <summary>
        /// Work placed in BeforeChildrenOperator also runs for Or and Star nodes whose
        /// BeforeChildren hooks still forward, before the call continues to BeforeChildrenAtom.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(302, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(PyOperator node, TContext ctx)
        { this.BeforeChildrenAtom(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(302, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(PyOperator node, TContext ctx)
        { this.AfterChildrenAtom(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(302, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(PyOperator node, TContext ctx)
        { this.EnterNodeAtom(node, ctx); }

        /// <summary>
        /// An Or node's ExitNode request reaches this method through ExitNodeOr and then continues
        /// to ExitNodeAtom, so this is the middle of three stops.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(302, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(PyOperator node, TContext ctx)
        { this.ExitNodeAtom(node, ctx); }

        /// <summary>
        /// Or nodes reach Atom in two steps. Traced for Visit: VisitOr(node) calls
        /// VisitOperator(node), which calls VisitAtom(node). Each step is a virtual call, so the
        /// first override met along that path decides what happens, and the path goes on only if
        /// that override calls base.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(303, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOr(PyOr node, TContext ctx)
        { this.VisitOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(303, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOr(PyOr node, TContext ctx)
        { this.BeforeChildrenOperator(node, ctx); }

        /// <summary>
        /// AfterChildren for Or goes to AfterChildrenOperator, not straight to AfterChildrenAtom.
        /// To bypass the Operator layer for Or alone, an override here would have to call
        /// AfterChildrenAtom directly.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(303, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOr(PyOr node, TContext ctx)
        { this.AfterChildrenOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(303, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOr(PyOr node, TContext ctx)
        { this.EnterNodeOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(303, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOr(PyOr node, TContext ctx)
        { this.ExitNodeOperator(node, ctx); }

        /// <summary>
        /// Pipe nodes are routed through the Punctuator hooks, not the Operator ones, so an
        /// override of VisitOperator never sees a PyPipe by way of this chain. Pipe nodes still end
        /// at the Atom hooks.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(304, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPipe(PyPipe node, TContext ctx)
        { this.VisitPunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(304, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPipe(PyPipe node, TContext ctx)
        { this.BeforeChildrenPunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(304, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPipe(PyPipe node, TContext ctx)
        { this.AfterChildrenPunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(304, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePipe(PyPipe node, TContext ctx)
        { this.EnterNodePunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(304, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePipe(PyPipe node, TContext ctx)
        { this.ExitNodePunctuator(node, ctx); }

        /// <summary>
        /// The program node is treated as a Compound: all five of its hooks forward to the matching
        /// Compound hook. PyArrowExpr uses the same target further down, so a Compound-level
        /// override fires for both.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(165, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitProgram(PyProgram node, TContext ctx)
        { this.VisitCompound(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(165, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProgram(PyProgram node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// AfterChildrenProgram forwards to AfterChildrenCompound. An override that replaces it
        /// without calling base drops the Compound-level handling for the program node, while arrow
        /// expressions keep it.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(165, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProgram(PyProgram node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(165, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProgram(PyProgram node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(165, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProgram(PyProgram node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Punctuator hooks forward to Atom and collect PyPipe and PySemiColon along the way, which
        /// gives the chain SemiColon → Punctuator → Atom: two virtual hops for each request kind.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(305, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(PyPunctuator node, TContext ctx)
        { this.VisitAtom(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(305, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(PyPunctuator node, TContext ctx)
        { this.BeforeChildrenAtom(node, ctx); }

        /// <summary>
        /// AfterChildrenAtom is the end point for every punctuator in this file: Pipe, SemiColon
        /// and the punctuator itself.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(305, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(PyPunctuator node, TContext ctx)
        { this.AfterChildrenAtom(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(305, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(PyPunctuator node, TContext ctx)
        { this.EnterNodeAtom(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(305, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(PyPunctuator node, TContext ctx)
        { this.ExitNodeAtom(node, ctx); }

        /// <summary>
        /// SemiColon hooks forward each request kind to the Punctuator hook of the same kind and
        /// never cross kinds, so BeforeChildren stays BeforeChildren all the way to
        /// BeforeChildrenAtom.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(306, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSemiColon(PySemiColon node, TContext ctx)
        { this.VisitPunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(306, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSemiColon(PySemiColon node, TContext ctx)
        { this.BeforeChildrenPunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(306, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSemiColon(PySemiColon node, TContext ctx)
        { this.AfterChildrenPunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(306, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSemiColon(PySemiColon node, TContext ctx)
        { this.EnterNodePunctuator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(306, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSemiColon(PySemiColon node, TContext ctx)
        { this.ExitNodePunctuator(node, ctx); }

        /// <summary>
        /// SliceColon, tagged 166, and SliceExpr, tagged 167, both land on the Slice hooks. A
        /// Slice-level handler cannot tell them apart by which hook ran; it has to inspect the node
        /// passed in.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(166, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSliceColon(PySliceColon node, TContext ctx)
        { this.VisitSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(166, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceColon(PySliceColon node, TContext ctx)
        { this.BeforeChildrenSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(166, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceColon(PySliceColon node, TContext ctx)
        { this.AfterChildrenSlice(node, ctx); }

        /// <summary>
        /// The tag 166 stays the same across all five SliceColon hooks; only the VisitorRequest
        /// argument changes, here to EnterNode.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(166, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceColon(PySliceColon node, TContext ctx)
        { this.EnterNodeSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(166, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceColon(PySliceColon node, TContext ctx)
        { this.ExitNodeSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(167, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSliceExpr(PySliceExpr node, TContext ctx)
        { this.VisitSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(167, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceExpr(PySliceExpr node, TContext ctx)
        { this.BeforeChildrenSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(167, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceExpr(PySliceExpr node, TContext ctx)
        { this.AfterChildrenSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(167, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceExpr(PySliceExpr node, TContext ctx)
        { this.EnterNodeSlice(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(167, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceExpr(PySliceExpr node, TContext ctx)
        { this.ExitNodeSlice(node, ctx); }

        /// <summary>
        /// PySliceExprSlice and PySliceStarred both forward to the SliceStarredExpr hooks next.
        /// That is a separate family from the Slice and Slices hooks used by the other slice nodes.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(168, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSliceExprSlice(PySliceExprSlice node, TContext ctx)
        { this.VisitSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(168, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceExprSlice(PySliceExprSlice node, TContext ctx)
        { this.BeforeChildrenSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(168, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceExprSlice(PySliceExprSlice node, TContext ctx)
        { this.AfterChildrenSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(168, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceExprSlice(PySliceExprSlice node, TContext ctx)
        { this.EnterNodeSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(168, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceExprSlice(PySliceExprSlice node, TContext ctx)
        { this.ExitNodeSliceStarredExpr(node, ctx); }

        /// <summary>
        /// SliceMultiple and SliceSingle both forward to the Slices hooks (plural), which are
        /// different from the Slice hooks above. Overriding the wrong one of the two names attaches
        /// a handler to the wrong group of nodes.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(169, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSliceMultiple(PySliceMultiple node, TContext ctx)
        { this.VisitSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(169, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceMultiple(PySliceMultiple node, TContext ctx)
        { this.BeforeChildrenSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(169, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceMultiple(PySliceMultiple node, TContext ctx)
        { this.AfterChildrenSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(169, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceMultiple(PySliceMultiple node, TContext ctx)
        { this.EnterNodeSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(169, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceMultiple(PySliceMultiple node, TContext ctx)
        { this.ExitNodeSlices(node, ctx); }

        /// <summary>
        /// A single slice shares every hook target with SliceMultiple. An override of VisitSlices
        /// therefore runs for both, unless one of the two specific Visit hooks is overridden to
        /// stop the chain.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(170, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSliceSingle(PySliceSingle node, TContext ctx)
        { this.VisitSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(170, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceSingle(PySliceSingle node, TContext ctx)
        { this.BeforeChildrenSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(170, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceSingle(PySliceSingle node, TContext ctx)
        { this.AfterChildrenSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(170, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceSingle(PySliceSingle node, TContext ctx)
        { this.EnterNodeSlices(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(170, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceSingle(PySliceSingle node, TContext ctx)
        { this.ExitNodeSlices(node, ctx); }

        /// <summary>
        /// Starred slices join PySliceExprSlice at SliceStarredExpr. Their tag, 171, is the last
        /// slice tag in the 165–177 run used in this file.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(171, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSliceStarred(PySliceStarred node, TContext ctx)
        { this.VisitSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(171, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceStarred(PySliceStarred node, TContext ctx)
        { this.BeforeChildrenSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(171, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceStarred(PySliceStarred node, TContext ctx)
        { this.AfterChildrenSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(171, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceStarred(PySliceStarred node, TContext ctx)
        { this.EnterNodeSliceStarredExpr(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(171, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceStarred(PySliceStarred node, TContext ctx)
        { this.ExitNodeSliceStarredExpr(node, ctx); }

        /// <summary>
        /// Star nodes follow the same route as Or: Star → Operator → Atom. A subclass that
        /// overrides VisitOperator to act on Or will also act on Star unless it checks the node's
        /// type.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(307, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStar(PyStar node, TContext ctx)
        { this.VisitOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(307, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStar(PyStar node, TContext ctx)
        { this.BeforeChildrenOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(307, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStar(PyStar node, TContext ctx)
        { this.AfterChildrenOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(307, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStar(PyStar node, TContext ctx)
        { this.EnterNodeOperator(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(307, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStar(PyStar node, TContext ctx)
        { this.ExitNodeOperator(node, ctx); }

        /// <summary>
        /// The Stars and Yield forms of an annotated right-hand side, tagged 172 and 173, both
        /// forward to the AnnotatedRhs hooks. Logic common to the two forms can therefore sit in
        /// one override per request kind.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(172, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        { this.VisitAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(172, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        { this.BeforeChildrenAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(172, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        { this.AfterChildrenAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(172, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        { this.EnterNodeAnnotatedRhs(node, ctx); }

        /// <summary>
        /// No hook here checks the node or returns early, so every ExitNode request for
        /// AnnotatedStars reaches ExitNodeAnnotatedRhs unless a subclass steps in.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(172, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotatedStars(PyAnnotatedStars node, TContext ctx)
        { this.ExitNodeAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(173, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        { this.VisitAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(173, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        { this.BeforeChildrenAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(173, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        { this.AfterChildrenAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(173, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        { this.EnterNodeAnnotatedRhs(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(173, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotatedYield(PyAnnotatedYield node, TContext ctx)
        { this.ExitNodeAnnotatedRhs(node, ctx); }

        /// <summary>
        /// An arrow expression shares the Compound hooks with PyProgram, so Compound-level code
        /// runs both for the whole program and for each arrow expression visited.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(174, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArrowExpr(PyArrowExpr node, TContext ctx)
        { this.VisitCompound(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(174, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrowExpr(PyArrowExpr node, TContext ctx)
        { this.BeforeChildrenCompound(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(174, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrowExpr(PyArrowExpr node, TContext ctx)
        { this.AfterChildrenCompound(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(174, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrowExpr(PyArrowExpr node, TContext ctx)
        { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// ExitNode for an arrow expression reaches ExitNodeCompound, the same end point that
        /// ExitNodeProgram uses.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(174, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrowExpr(PyArrowExpr node, TContext ctx)
        { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Function definitions forward to the CompoundStat hooks, which are a separate target from
        /// the Compound hooks used by PyProgram and PyArrowExpr.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(175, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFuncDef(PyFuncDef node, TContext ctx)
        { this.VisitCompoundStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(175, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFuncDef(PyFuncDef node, TContext ctx)
        { this.BeforeChildrenCompoundStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(175, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFuncDef(PyFuncDef node, TContext ctx)
        { this.AfterChildrenCompoundStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(175, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFuncDef(PyFuncDef node, TContext ctx)
        { this.EnterNodeCompoundStat(node, ctx); }

        /// <summary>
        /// ExitNode for a function definition reaches ExitNodeCompoundStat. An override here can
        /// act on function definitions without changing the CompoundStat hook.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(175, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFuncDef(PyFuncDef node, TContext ctx)
        { this.ExitNodeCompoundStat(node, ctx); }

        /// <summary>
        /// Elif and Else branches both forward to the ElifStat hooks, so logic that does not care
        /// about branch kind can sit in one override of each ElifStat hook.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(176, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitElifStatElif(PyElifStatElif node, TContext ctx)
        { this.VisitElifStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(176, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElifStatElif(PyElifStatElif node, TContext ctx)
        { this.BeforeChildrenElifStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(176, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElifStatElif(PyElifStatElif node, TContext ctx)
        { this.AfterChildrenElifStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(176, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElifStatElif(PyElifStatElif node, TContext ctx)
        { this.EnterNodeElifStat(node, ctx); }

        /// <summary>
        /// ExitNode for an Elif branch goes to ExitNodeElifStat, the final forward in the Elif
        /// group tagged 176.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(176, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElifStatElif(PyElifStatElif node, TContext ctx)
        { this.ExitNodeElifStat(node, ctx); }

        /// <summary>
        /// Else branches use tag 177, one above the Elif branch's 176, and route Visit to
        /// VisitElifStat just as the Elif branch does.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(177, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitElifStatElse(PyElifStatElse node, TContext ctx)
        { this.VisitElifStat(node, ctx); }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(177, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElifStatElse(PyElifStatElse node, TContext ctx)
        { this.BeforeChildrenElifStat(node, ctx); }

        /// <summary>
        /// AfterChildren for an Else branch forwards to AfterChildrenElifStat, the same hook Elif
        /// branches reach, so any post-children work there runs for both kinds of branch.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(177, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElifStatElse(PyElifStatElse node, TContext ctx)
        { this.AfterChildrenElifStat(node, ctx); }
    }
}
