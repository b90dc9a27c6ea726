/*
 * Routes visitor callbacks for a range of Python syntax-tree node types to broader shared
 * handlers. Each protected virtual method here is tagged with a DelegateRequest attribute that
 * pairs one VisitorRequest stage (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode)
 * with a number shared by all hooks of one node type, 141 through 160. Each body only forwards the
 * node and the context to the same-stage hook of a more general category: StarExpr, Compound,
 * StarNamedExpr, TrailerExpr, Expr or YieldExpr. A subclass can therefore handle a whole category
 * by overriding one general hook, or a single node type by overriding its specific hook. The
 * TContext value passes through untouched, so any state kept in it is seen by both levels.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;

    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region DelegateProvider delegation methods (Do Not modify/remove)

		/// <summary>
		/// PyStarExprExpr (141) and PyStarExprStar (142) both forward to the StarExpr hooks. An
		/// override of BeforeChildrenStarExpr therefore runs for both node types. To treat only one
		/// of them differently, override its specific hook here instead.
		/// </summary>
		[DelegateRequest(0, 141, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarExprExpr(PyStarExprExpr node, TContext ctx) { BeforeChildrenStarExpr(node, ctx); }
		/// <summary>
		/// The stage is kept across the forward. AfterChildren goes to AfterChildren, EnterNode to
		/// EnterNode, and so on, never to a different stage, so an override at either level fires
		/// at the same point of the walk.
		/// </summary>
		[DelegateRequest(0, 141, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarExprExpr(PyStarExprExpr node, TContext ctx) { AfterChildrenStarExpr(node, ctx); }
		[DelegateRequest(0, 141, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarExprExpr(PyStarExprExpr node, TContext ctx) { EnterNodeStarExpr(node, ctx); }
		[DelegateRequest(0, 141, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarExprExpr(PyStarExprExpr node, TContext ctx) { ExitNodeStarExpr(node, ctx); }
		/// <summary>
		/// Overriding this Visit hook without calling base stops VisitStarExpr for PyStarExprStar
		/// nodes only. PyStarExprExpr still reaches the StarExpr hooks through its own methods.
		/// </summary>
		[DelegateRequest(0, 142, VisitorRequest.Visit)]
		protected virtual void VisitStarExprStar(PyStarExprStar node, TContext ctx) { VisitStarExpr(node, ctx); }
		[DelegateRequest(0, 142, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarExprStar(PyStarExprStar node, TContext ctx) { BeforeChildrenStarExpr(node, ctx); }
		[DelegateRequest(0, 142, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarExprStar(PyStarExprStar node, TContext ctx) { AfterChildrenStarExpr(node, ctx); }
		[DelegateRequest(0, 142, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarExprStar(PyStarExprStar node, TContext ctx) { EnterNodeStarExpr(node, ctx); }
		[DelegateRequest(0, 142, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarExprStar(PyStarExprStar node, TContext ctx) { ExitNodeStarExpr(node, ctx); }
		/// <summary>
		/// Despite its name, PyStarNamedExprs forwards to the Compound hooks, not to the
		/// StarNamedExpr hooks used by numbers 144 and 145 below. An override of VisitStarNamedExpr
		/// is therefore not reached for this node by this code.
		/// </summary>
		[DelegateRequest(0, 143, VisitorRequest.Visit)]
		protected virtual void VisitStarNamedExprs(PyStarNamedExprs node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 143, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarNamedExprs(PyStarNamedExprs node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 143, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarNamedExprs(PyStarNamedExprs node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		/// <summary>
		/// The context object is handed on as received, so whatever an EnterNodeCompound override
		/// stores in it is also visible to an EnterNodeStarNamedExprs override that calls base
		/// first.
		/// </summary>
		[DelegateRequest(0, 143, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarNamedExprs(PyStarNamedExprs node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 143, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarNamedExprs(PyStarNamedExprs node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// PyStarNameExprNamed (144) and PyStarNameExprStar (145) share the StarNamedExpr hooks.
		/// Renaming or retyping either general hook must be matched in every forwarding call here,
		/// or these overrides will no longer compile.
		/// </summary>
		[DelegateRequest(0, 144, VisitorRequest.Visit)]
		protected virtual void VisitStarNameExprNamed(PyStarNameExprNamed node, TContext ctx) { VisitStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 144, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarNameExprNamed(PyStarNameExprNamed node, TContext ctx) { BeforeChildrenStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 144, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarNameExprNamed(PyStarNameExprNamed node, TContext ctx) { AfterChildrenStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 144, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarNameExprNamed(PyStarNameExprNamed node, TContext ctx) { EnterNodeStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 144, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarNameExprNamed(PyStarNameExprNamed node, TContext ctx) { ExitNodeStarNamedExpr(node, ctx); }
		/// <summary>
		/// Same forwarding as the 144 hooks. A StarNamedExpr override sees both node types and must
		/// tell them apart itself if they need different handling.
		/// </summary>
		[DelegateRequest(0, 145, VisitorRequest.Visit)]
		protected virtual void VisitStarNameExprStar(PyStarNameExprStar node, TContext ctx) { VisitStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 145, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarNameExprStar(PyStarNameExprStar node, TContext ctx) { BeforeChildrenStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 145, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarNameExprStar(PyStarNameExprStar node, TContext ctx) { AfterChildrenStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 145, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarNameExprStar(PyStarNameExprStar node, TContext ctx) { EnterNodeStarNamedExpr(node, ctx); }
		[DelegateRequest(0, 145, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarNameExprStar(PyStarNameExprStar node, TContext ctx) { ExitNodeStarNamedExpr(node, ctx); }
		/// <summary>
		/// PyArgumentList, PyMemberAccessExpr and PySubscriptExpr (146 to 148) all forward to the
		/// TrailerExpr hooks. For example, one override of EnterNodeTrailerExpr runs on entering
		/// any of the three. An override of EnterNodeArgumentList alone affects only argument
		/// lists, and it reaches the shared hook only if it calls base.
		/// </summary>
		[DelegateRequest(0, 146, VisitorRequest.Visit)]
		protected virtual void VisitArgumentList(PyArgumentList node, TContext ctx) { VisitTrailerExpr(node, ctx); }
		[DelegateRequest(0, 146, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenArgumentList(PyArgumentList node, TContext ctx) { BeforeChildrenTrailerExpr(node, ctx); }
		[DelegateRequest(0, 146, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenArgumentList(PyArgumentList node, TContext ctx) { AfterChildrenTrailerExpr(node, ctx); }
		[DelegateRequest(0, 146, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeArgumentList(PyArgumentList node, TContext ctx) { EnterNodeTrailerExpr(node, ctx); }
		[DelegateRequest(0, 146, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeArgumentList(PyArgumentList node, TContext ctx) { ExitNodeTrailerExpr(node, ctx); }
		/// <summary>
		/// Member access nodes (147) follow the same TrailerExpr forwarding as argument lists, so
		/// any TrailerExpr override also applies to them.
		/// </summary>
		[DelegateRequest(0, 147, VisitorRequest.Visit)]
		protected virtual void VisitMemberAccessExpr(PyMemberAccessExpr node, TContext ctx) { VisitTrailerExpr(node, ctx); }
		[DelegateRequest(0, 147, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMemberAccessExpr(PyMemberAccessExpr node, TContext ctx) { BeforeChildrenTrailerExpr(node, ctx); }
		[DelegateRequest(0, 147, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMemberAccessExpr(PyMemberAccessExpr node, TContext ctx) { AfterChildrenTrailerExpr(node, ctx); }
		[DelegateRequest(0, 147, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMemberAccessExpr(PyMemberAccessExpr node, TContext ctx) { EnterNodeTrailerExpr(node, ctx); }
		[DelegateRequest(0, 147, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMemberAccessExpr(PyMemberAccessExpr node, TContext ctx) { ExitNodeTrailerExpr(node, ctx); }
		/// <summary>
		/// Subscript nodes (148) complete the set of three node types that share the TrailerExpr
		/// hooks in this range.
		/// </summary>
		[DelegateRequest(0, 148, VisitorRequest.Visit)]
		protected virtual void VisitSubscriptExpr(PySubscriptExpr node, TContext ctx) { VisitTrailerExpr(node, ctx); }
		[DelegateRequest(0, 148, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubscriptExpr(PySubscriptExpr node, TContext ctx) { BeforeChildrenTrailerExpr(node, ctx); }
		[DelegateRequest(0, 148, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubscriptExpr(PySubscriptExpr node, TContext ctx) { AfterChildrenTrailerExpr(node, ctx); }
		[DelegateRequest(0, 148, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubscriptExpr(PySubscriptExpr node, TContext ctx) { EnterNodeTrailerExpr(node, ctx); }
		[DelegateRequest(0, 148, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubscriptExpr(PySubscriptExpr node, TContext ctx) { ExitNodeTrailerExpr(node, ctx); }
		/// <summary>
		/// PyTrailerExprSeq (149) goes straight to the generic Expr hooks and skips the TrailerExpr
		/// category. An override of a TrailerExpr hook is therefore not called for it through this
		/// forwarding, while an Expr override is.
		/// </summary>
		[DelegateRequest(0, 149, VisitorRequest.Visit)]
		protected virtual void VisitTrailerExprSeq(PyTrailerExprSeq node, TContext ctx) { VisitExpr(node, ctx); }
		[DelegateRequest(0, 149, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTrailerExprSeq(PyTrailerExprSeq node, TContext ctx) { BeforeChildrenExpr(node, ctx); }
		[DelegateRequest(0, 149, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTrailerExprSeq(PyTrailerExprSeq node, TContext ctx) { AfterChildrenExpr(node, ctx); }
		[DelegateRequest(0, 149, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTrailerExprSeq(PyTrailerExprSeq node, TContext ctx) { EnterNodeExpr(node, ctx); }
		[DelegateRequest(0, 149, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTrailerExprSeq(PyTrailerExprSeq node, TContext ctx) { ExitNodeExpr(node, ctx); }
		/// <summary>
		/// Both yield forms, PyYieldExprFrom (150) and PyYieldExprStar (151), forward to the
		/// YieldExpr hooks. One YieldExpr override covers both, and a specific override separates
		/// them.
		/// </summary>
		[DelegateRequest(0, 150, VisitorRequest.Visit)]
		protected virtual void VisitYieldExprFrom(PyYieldExprFrom node, TContext ctx) { VisitYieldExpr(node, ctx); }
		[DelegateRequest(0, 150, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenYieldExprFrom(PyYieldExprFrom node, TContext ctx) { BeforeChildrenYieldExpr(node, ctx); }
		[DelegateRequest(0, 150, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenYieldExprFrom(PyYieldExprFrom node, TContext ctx) { AfterChildrenYieldExpr(node, ctx); }
		[DelegateRequest(0, 150, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeYieldExprFrom(PyYieldExprFrom node, TContext ctx) { EnterNodeYieldExpr(node, ctx); }
		[DelegateRequest(0, 150, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeYieldExprFrom(PyYieldExprFrom node, TContext ctx) { ExitNodeYieldExpr(node, ctx); }
		/// <summary>
		/// As with the 150 hooks, overriding this method without a base call withholds only this
		/// node type from VisitYieldExpr.
		/// </summary>
		[DelegateRequest(0, 151, VisitorRequest.Visit)]
		protected virtual void VisitYieldExprStar(PyYieldExprStar node, TContext ctx) { VisitYieldExpr(node, ctx); }
		[DelegateRequest(0, 151, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenYieldExprStar(PyYieldExprStar node, TContext ctx) { BeforeChildrenYieldExpr(node, ctx); }
		[DelegateRequest(0, 151, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenYieldExprStar(PyYieldExprStar node, TContext ctx) { AfterChildrenYieldExpr(node, ctx); }
		[DelegateRequest(0, 151, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeYieldExprStar(PyYieldExprStar node, TContext ctx) { EnterNodeYieldExpr(node, ctx); }
		[DelegateRequest(0, 151, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeYieldExprStar(PyYieldExprStar node, TContext ctx) { ExitNodeYieldExpr(node, ctx); }
		/// <summary>
		/// From 152 to the end, each node type shown forwards to the Compound hooks, as
		/// PyStarNamedExprs does above. Together that is nine node types here plus
		/// PyStarNamedExprs, so a Compound override in a subclass is reached for all ten by these
		/// methods.
		/// </summary>
		[DelegateRequest(0, 152, VisitorRequest.Visit)]
		protected virtual void VisitDictComp(PyDictComp node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 152, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDictComp(PyDictComp node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 152, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDictComp(PyDictComp node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 152, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDictComp(PyDictComp node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 152, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDictComp(PyDictComp node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// List comprehensions (153) share the Compound stage hooks with dictionary and set
		/// comprehensions. A comprehension-only rule must be placed on these specific hooks rather
		/// than on the Compound ones.
		/// </summary>
		[DelegateRequest(0, 153, VisitorRequest.Visit)]
		protected virtual void VisitListComp(PyListComp node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 153, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenListComp(PyListComp node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 153, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenListComp(PyListComp node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 153, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeListComp(PyListComp node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 153, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeListComp(PyListComp node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// Set comprehensions (154) use the same Compound forwarding, stage for stage.
		/// </summary>
		[DelegateRequest(0, 154, VisitorRequest.Visit)]
		protected virtual void VisitSetComp(PySetComp node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 154, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetComp(PySetComp node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 154, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetComp(PySetComp node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 154, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetComp(PySetComp node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 154, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetComp(PySetComp node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// The list (155), set (156) and tuple (157) displays forward to Compound as well. Any
		/// state a Compound override keeps in the context is shared across all of them.
		/// </summary>
		[DelegateRequest(0, 155, VisitorRequest.Visit)]
		protected virtual void VisitList(PyList node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 155, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenList(PyList node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 155, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenList(PyList node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 155, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeList(PyList node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 155, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeList(PyList node, TContext ctx) { ExitNodeCompound(node, ctx); }
		[DelegateRequest(0, 156, VisitorRequest.Visit)]
		protected virtual void VisitSet(PySet node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 156, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSet(PySet node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 156, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSet(PySet node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 156, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSet(PySet node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 156, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSet(PySet node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// PyTuple (157) and PyTupleExprSeq (158) have separate hooks but reach the same Compound
		/// handlers. They can be told apart only by overriding these specific methods.
		/// </summary>
		[DelegateRequest(0, 157, VisitorRequest.Visit)]
		protected virtual void VisitTuple(PyTuple node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 157, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTuple(PyTuple node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 157, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTuple(PyTuple node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 157, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTuple(PyTuple node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 157, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTuple(PyTuple node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// The tuple sequence forwards unchanged, so it gets exactly the Compound behaviour unless
		/// its own hook is overridden.
		/// </summary>
		[DelegateRequest(0, 158, VisitorRequest.Visit)]
		protected virtual void VisitTupleExprSeq(PyTupleExprSeq node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 158, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTupleExprSeq(PyTupleExprSeq node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 158, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTupleExprSeq(PyTupleExprSeq node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 158, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTupleExprSeq(PyTupleExprSeq node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 158, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTupleExprSeq(PyTupleExprSeq node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// PyDefParameter (159) and PyParameter (160) are parameter nodes that also fall under
		/// Compound. A Compound override therefore runs on parameters as well as on collection and
		/// comprehension nodes.
		/// </summary>
		[DelegateRequest(0, 159, VisitorRequest.Visit)]
		protected virtual void VisitDefParameter(PyDefParameter node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 159, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefParameter(PyDefParameter node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		[DelegateRequest(0, 159, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefParameter(PyDefParameter node, TContext ctx) { AfterChildrenCompound(node, ctx); }
		[DelegateRequest(0, 159, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefParameter(PyDefParameter node, TContext ctx) { EnterNodeCompound(node, ctx); }
		[DelegateRequest(0, 159, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefParameter(PyDefParameter node, TContext ctx) { ExitNodeCompound(node, ctx); }
		/// <summary>
		/// PyParameter forwards its Visit, BeforeChildren and AfterChildren stages to the matching
		/// Compound hooks, so its behaviour depends on whatever a subclass puts there.
		/// </summary>
		[DelegateRequest(0, 160, VisitorRequest.Visit)]
		protected virtual void VisitParameter(PyParameter node, TContext ctx) { VisitCompound(node, ctx); }
		[DelegateRequest(0, 160, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParameter(PyParameter node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
		/// <summary>
		/// Overriding this AfterChildren hook without calling base keeps AfterChildrenCompound from
		/// running for PyParameter nodes, while PyDefParameter still reaches it.
		/// </summary>
		[DelegateRequest(0, 160, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParameter(PyParameter node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        #endregion
    }
}
