/*
 * Routes traversal callbacks for a group of Python syntax node types back into one provider. Each
 * nested delegate is tied to a single node class through the type argument of AstDelegate.
 * Whenever the base fires one of its hooks on such a node, the delegate calls the provider method
 * whose name joins that hook with the node kind. The delegates hold no state beyond the owning
 * provider, which each declared constructor stores once, passing the VisitorRequest on to the
 * base. The node and the context reach the provider unchanged, so real behaviour lives in the
 * provider methods and in the AstDelegate base.
 */
#nullable enable

namespace Snowflake.SnowConvert.Python.AST;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

[ExcludeFromCodeCoverage]
[DelegateProviderBase.DelegateProviderRoot(0, 308)]
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    private partial class AssignOperatorDelegate : AstDelegate<PyAssignOperator, TContext>
    {
        /// <summary>
        /// Handles PyAssignOperator nodes by forwarding the after-children hook to
        /// AfterChildrenAssignOperator on the owner, with the same node and context it received.
        /// </summary>
        protected override void AfterChildren(PyAssignOperator node, TContext ctx)
        {
            this.owner.AfterChildrenAssignOperator(node, ctx);
        }
        /// <summary>
        /// The enter hook goes to EnterNodeAssignOperator, so any work on entering an assignment
        /// operator belongs in the provider rather than in this delegate.
        /// </summary>
        protected override void EnterNode(PyAssignOperator node, TContext ctx)
        {
            this.owner.EnterNodeAssignOperator(node, ctx);
        }
        /// <summary>
        /// The exit hook is forwarded like the others; node and ctx are not inspected or altered on
        /// the way.
        /// </summary>
        protected override void ExitNode(PyAssignOperator node, TContext ctx)
        {
            this.owner.ExitNodeAssignOperator(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyBinaryOperator nodes. It overrides Visit, BeforeChildren, AfterChildren,
    /// EnterNode and ExitNode, and each one calls the provider method named after that hook plus
    /// BinaryOperator. It adds no logic of its own, so changing how binary operators are handled
    /// means changing the provider's methods, not this class.
    /// </summary>
    private class BinaryOperatorDelegate : AstDelegate<PyBinaryOperator, TContext>
    {

        /// <summary>
        /// Target of every forwarded call. It is readonly and assigned only in the constructor, so
        /// all hooks of one instance report to the same provider for the delegate's whole life.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes straight to AstDelegate's constructor, and the owner is kept for the
        /// hooks. A null owner is accepted here and would only fail later, with a
        /// NullReferenceException on the first hook that calls through it.
        /// </summary>
        public BinaryOperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Because the base is AstDelegate&lt;PyBinaryOperator, TContext&gt;, the node already
        /// arrives typed, so VisitBinaryOperator gets it without a cast.
        /// </summary>
        protected override void Visit(PyBinaryOperator node, TContext ctx)
        {
            this.owner.VisitBinaryOperator(node, ctx);
        }
        protected override void BeforeChildren(PyBinaryOperator node, TContext ctx)
        {
            this.owner.BeforeChildrenBinaryOperator(node, ctx);
        }
        /// <summary>
        /// Each hook maps to its own provider method. Swapping two method names here would silently
        /// send a node's callbacks to the wrong handler, since all of them share the same
        /// signature.
        /// </summary>
        protected override void AfterChildren(PyBinaryOperator node, TContext ctx)
        {
            this.owner.AfterChildrenBinaryOperator(node, ctx);
        }
        protected override void EnterNode(PyBinaryOperator node, TContext ctx)
        {
            this.owner.EnterNodeBinaryOperator(node, ctx);
        }
        protected override void ExitNode(PyBinaryOperator node, TContext ctx)
        {
            this.owner.ExitNodeBinaryOperator(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding pattern for PyCompareOperator nodes: each of the five hooks passes node and
    /// ctx to the provider's method whose name ends in CompareOperator.
    /// </summary>
    private class CompareOperatorDelegate : AstDelegate<PyCompareOperator, TContext>
    {

        /// <summary>
        /// Provider reference that the five hooks call. It is set once and never reassigned.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the owner after the base has taken the request. The delegate is only useful once
        /// both are in place, because the hooks rely on the owner.
        /// </summary>
        public CompareOperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For example, when the base visits a PyCompareOperator node n with context c, this calls
        /// owner.VisitCompareOperator(n, c), and nothing else happens in the delegate.
        /// </summary>
        protected override void Visit(PyCompareOperator node, TContext ctx)
        {
            this.owner.VisitCompareOperator(node, ctx);
        }
        protected override void BeforeChildren(PyCompareOperator node, TContext ctx)
        {
            this.owner.BeforeChildrenCompareOperator(node, ctx);
        }
        protected override void AfterChildren(PyCompareOperator node, TContext ctx)
        {
            this.owner.AfterChildrenCompareOperator(node, ctx);
        }
        protected override void EnterNode(PyCompareOperator node, TContext ctx)
        {
            this.owner.EnterNodeCompareOperator(node, ctx);
        }
        protected override void ExitNode(PyCompareOperator node, TContext ctx)
        {
            this.owner.ExitNodeCompareOperator(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for PyDotOrEllipsisPunctuator nodes to the matching owner methods.
    /// Like its siblings it keeps no per-node state, so one instance can handle any number of these
    /// nodes in turn.
    /// </summary>
    private class DotOrEllipsisPunctuatorDelegate : AstDelegate<PyDotOrEllipsisPunctuator, TContext>
    {
        /// <summary>
        /// Provider that receives the PyDotOrEllipsisPunctuator callbacks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Keeps the caller's provider and hands the request to the base, in the same shape as
        /// every other delegate constructor declared here.
        /// </summary>
        public DotOrEllipsisPunctuatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit forwards to VisitDotOrEllipsisPunctuator. Any return value or side effect comes
        /// only from that provider method.
        /// </summary>
        protected override void Visit(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            this.owner.VisitDotOrEllipsisPunctuator(node, ctx);
        }
        protected override void BeforeChildren(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            this.owner.BeforeChildrenDotOrEllipsisPunctuator(node, ctx);
        }
        protected override void AfterChildren(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            this.owner.AfterChildrenDotOrEllipsisPunctuator(node, ctx);
        }
        protected override void EnterNode(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            this.owner.EnterNodeDotOrEllipsisPunctuator(node, ctx);
        }
        protected override void ExitNode(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            this.owner.ExitNodeDotOrEllipsisPunctuator(node, ctx);
        }
    }

    /// <summary>
    /// Binds PyFactorOperator nodes to the provider's FactorOperator methods: Visit,
    /// BeforeChildren, AfterChildren, EnterNode and ExitNode each make exactly one call.
    /// </summary>
    private class FactorOperatorDelegate : AstDelegate<PyFactorOperator, TContext>
    {
        /// <summary>
        /// Owner captured at construction, used by each override below.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request to AstDelegate and records the owner. No other setup happens, so a
        /// delegate is ready as soon as it is built.
        /// </summary>
        public FactorOperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node parameter is already a PyFactorOperator, so the provider's VisitFactorOperator
        /// receives the precise type.
        /// </summary>
        protected override void Visit(PyFactorOperator node, TContext ctx)
        {
            this.owner.VisitFactorOperator(node, ctx);
        }
        protected override void BeforeChildren(PyFactorOperator node, TContext ctx)
        {
            this.owner.BeforeChildrenFactorOperator(node, ctx);
        }
        protected override void AfterChildren(PyFactorOperator node, TContext ctx)
        {
            this.owner.AfterChildrenFactorOperator(node, ctx);
        }
        protected override void EnterNode(PyFactorOperator node, TContext ctx)
        {
            this.owner.EnterNodeFactorOperator(node, ctx);
        }
        protected override void ExitNode(PyFactorOperator node, TContext ctx)
        {
            this.owner.ExitNodeFactorOperator(node, ctx);
        }
    }

    /// <summary>
    /// Forwarder for PyLiteral nodes. PyLiteralString has a delegate of its own below, so literal
    /// strings reach the provider through LiteralString methods whenever that delegate handles
    /// them.
    /// </summary>
    private class LiteralDelegate : AstDelegate<PyLiteral, TContext>
    {
        /// <summary>
        /// Provider that receives the Literal hooks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Wires the delegate to its provider and passes the request on, so the base is configured
        /// from the same request the provider was given.
        /// </summary>
        public LiteralDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLiteral with the unchanged node and context.
        /// </summary>
        protected override void Visit(PyLiteral node, TContext ctx)
        {
            this.owner.VisitLiteral(node, ctx);
        }
        protected override void BeforeChildren(PyLiteral node, TContext ctx)
        {
            this.owner.BeforeChildrenLiteral(node, ctx);
        }
        protected override void AfterChildren(PyLiteral node, TContext ctx)
        {
            this.owner.AfterChildrenLiteral(node, ctx);
        }
        protected override void EnterNode(PyLiteral node, TContext ctx)
        {
            this.owner.EnterNodeLiteral(node, ctx);
        }
        protected override void ExitNode(PyLiteral node, TContext ctx)
        {
            this.owner.ExitNodeLiteral(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for PyLiteralString nodes to the provider's LiteralString methods,
    /// keeping them apart from the plain Literal handlers.
    /// </summary>
    private class LiteralStringDelegate : AstDelegate<PyLiteralString, TContext>
    {

        /// <summary>
        /// Owner used by every hook of this delegate.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// The base receives the request, and the owner is kept for callbacks.
        /// </summary>
        public LiteralStringDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit on a literal string forwards to VisitLiteralString, so any processing of the
        /// string node happens there.
        /// </summary>
        protected override void Visit(PyLiteralString node, TContext ctx)
        {
            this.owner.VisitLiteralString(node, ctx);
        }
        protected override void BeforeChildren(PyLiteralString node, TContext ctx)
        {
            this.owner.BeforeChildrenLiteralString(node, ctx);
        }
        protected override void AfterChildren(PyLiteralString node, TContext ctx)
        {
            this.owner.AfterChildrenLiteralString(node, ctx);
        }
        protected override void EnterNode(PyLiteralString node, TContext ctx)
        {
            this.owner.EnterNodeLiteralString(node, ctx);
        }
        protected override void ExitNode(PyLiteralString node, TContext ctx)
        {
            this.owner.ExitNodeLiteralString(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for PySumOperator nodes that passes each hook through to the provider method with
    /// the SumOperator suffix.
    /// </summary>
    private class SumOperatorDelegate : AstDelegate<PySumOperator, TContext>
    {
        /// <summary>
        /// Provider reference, set once in the constructor.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores the owner and forwards the request to AstDelegate.
        /// </summary>
        public SumOperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For example, a PySumOperator node n visited with context c results in the single call
        /// owner.VisitSumOperator(n, c).
        /// </summary>
        protected override void Visit(PySumOperator node, TContext ctx)
        {
            this.owner.VisitSumOperator(node, ctx);
        }
        protected override void BeforeChildren(PySumOperator node, TContext ctx)
        {
            this.owner.BeforeChildrenSumOperator(node, ctx);
        }
        protected override void AfterChildren(PySumOperator node, TContext ctx)
        {
            this.owner.AfterChildrenSumOperator(node, ctx);
        }
        protected override void EnterNode(PySumOperator node, TContext ctx)
        {
            this.owner.EnterNodeSumOperator(node, ctx);
        }
        protected override void ExitNode(PySumOperator node, TContext ctx)
        {
            this.owner.ExitNodeSumOperator(node, ctx);
        }
    }

    /// <summary>
    /// Handles PyTermOperator nodes the same way: one provider call per hook, named after the hook
    /// and TermOperator.
    /// </summary>
    private class TermOperatorDelegate : AstDelegate<PyTermOperator, TContext>
    {
        /// <summary>
        /// Provider that the TermOperator hooks call.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request to the base and keeps the owner.
        /// </summary>
        public TermOperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitTermOperator receives the node already typed as PyTermOperator.
        /// </summary>
        protected override void Visit(PyTermOperator node, TContext ctx)
        {
            this.owner.VisitTermOperator(node, ctx);
        }
        protected override void BeforeChildren(PyTermOperator node, TContext ctx)
        {
            this.owner.BeforeChildrenTermOperator(node, ctx);
        }
        protected override void AfterChildren(PyTermOperator node, TContext ctx)
        {
            this.owner.AfterChildrenTermOperator(node, ctx);
        }
        protected override void EnterNode(PyTermOperator node, TContext ctx)
        {
            this.owner.EnterNodeTermOperator(node, ctx);
        }
        protected override void ExitNode(PyTermOperator node, TContext ctx)
        {
            this.owner.ExitNodeTermOperator(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for PyUnaryOperator nodes to the owner. It is the last operator-node
    /// delegate before the PyDict and PyKvpair family.
    /// </summary>
    private class UnaryOperatorDelegate : AstDelegate<PyUnaryOperator, TContext>
    {

        /// <summary>
        /// Owner captured once, so every hook reaches the same provider instance.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Sets up the base from the request and records the provider.
        /// </summary>
        public UnaryOperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The visit of a PyUnaryOperator goes directly to VisitUnaryOperator.
        /// </summary>
        protected override void Visit(PyUnaryOperator node, TContext ctx)
        {
            this.owner.VisitUnaryOperator(node, ctx);
        }
        protected override void BeforeChildren(PyUnaryOperator node, TContext ctx)
        {
            this.owner.BeforeChildrenUnaryOperator(node, ctx);
        }
        protected override void AfterChildren(PyUnaryOperator node, TContext ctx)
        {
            this.owner.AfterChildrenUnaryOperator(node, ctx);
        }
        protected override void EnterNode(PyUnaryOperator node, TContext ctx)
        {
            this.owner.EnterNodeUnaryOperator(node, ctx);
        }
        protected override void ExitNode(PyUnaryOperator node, TContext ctx)
        {
            this.owner.ExitNodeUnaryOperator(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for PyDict nodes. Its hooks call the provider's Dict methods, while PyKvpair and the
    /// PyDoubleStarKvpair types have their own delegates below.
    /// </summary>
    private class DictDelegate : AstDelegate<PyDict, TContext>
    {
        /// <summary>
        /// Provider that receives the Dict callbacks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands the request to the base and keeps the owner, in the same shape as the other
        /// constructors.
        /// </summary>
        public DictDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitDict gets the node and context exactly as the base supplied them.
        /// </summary>
        protected override void Visit(PyDict node, TContext ctx)
        {
            this.owner.VisitDict(node, ctx);
        }
        protected override void BeforeChildren(PyDict node, TContext ctx)
        {
            this.owner.BeforeChildrenDict(node, ctx);
        }
        protected override void AfterChildren(PyDict node, TContext ctx)
        {
            this.owner.AfterChildrenDict(node, ctx);
        }
        protected override void EnterNode(PyDict node, TContext ctx)
        {
            this.owner.EnterNodeDict(node, ctx);
        }
        protected override void ExitNode(PyDict node, TContext ctx)
        {
            this.owner.ExitNodeDict(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the hooks for PyDoubleStarKvpairDoubleFExpr nodes to the provider methods that
    /// carry that exact suffix. The long type name is repeated verbatim in every method name, so
    /// renaming the node type means updating all five calls.
    /// </summary>
    private class DoubleStarKvpairDoubleFExprDelegate : AstDelegate<PyDoubleStarKvpairDoubleFExpr, TContext>
    {

        /// <summary>
        /// Owner reference used by the five hooks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider after the base constructor has taken the request.
        /// </summary>
        public DoubleStarKvpairDoubleFExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit with node and context unchanged.
        /// </summary>
        protected override void Visit(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
        {
            this.owner.VisitDoubleStarKvpairDoubleFExpr(node, ctx);
        }
        protected override void BeforeChildren(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
        {
            this.owner.BeforeChildrenDoubleStarKvpairDoubleFExpr(node, ctx);
        }
        protected override void AfterChildren(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
        {
            this.owner.AfterChildrenDoubleStarKvpairDoubleFExpr(node, ctx);
        }
        protected override void EnterNode(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
        {
            this.owner.EnterNodeDoubleStarKvpairDoubleFExpr(node, ctx);
        }
        protected override void ExitNode(PyDoubleStarKvpairDoubleFExpr node, TContext ctx)
        {
            this.owner.ExitNodeDoubleStarKvpairDoubleFExpr(node, ctx);
        }
    }

    /// <summary>
    /// Forwarder for PyDoubleStarKvpairPair nodes. Each hook calls the provider method with the
    /// DoubleStarKvpairPair suffix.
    /// </summary>
    private class DoubleStarKvpairPairDelegate : AstDelegate<PyDoubleStarKvpairPair, TContext>
    {
        /// <summary>
        /// Provider that the DoubleStarKvpairPair hooks call.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Sets up the base from the request and keeps the owner.
        /// </summary>
        public DoubleStarKvpairPairDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The visit lands in VisitDoubleStarKvpairPair, and the delegate does nothing else.
        /// </summary>
        protected override void Visit(PyDoubleStarKvpairPair node, TContext ctx)
        {
            this.owner.VisitDoubleStarKvpairPair(node, ctx);
        }
        protected override void BeforeChildren(PyDoubleStarKvpairPair node, TContext ctx)
        {
            this.owner.BeforeChildrenDoubleStarKvpairPair(node, ctx);
        }
        protected override void AfterChildren(PyDoubleStarKvpairPair node, TContext ctx)
        {
            this.owner.AfterChildrenDoubleStarKvpairPair(node, ctx);
        }
        protected override void EnterNode(PyDoubleStarKvpairPair node, TContext ctx)
        {
            this.owner.EnterNodeDoubleStarKvpairPair(node, ctx);
        }
        protected override void ExitNode(PyDoubleStarKvpairPair node, TContext ctx)
        {
            this.owner.ExitNodeDoubleStarKvpairPair(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyDoubleStarKvpairs nodes, kept distinct from the single-pair delegate above, so
    /// the provider receives separate calls for the PyDoubleStarKvpairs node and for each child
    /// node it contains.
    /// </summary>
    private class DoubleStarKvpairsDelegate : AstDelegate<PyDoubleStarKvpairs, TContext>
    {

        /// <summary>
        /// Owner set once, used by every hook of this delegate.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Records the provider and passes the request on to AstDelegate.
        /// </summary>
        public DoubleStarKvpairsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDoubleStarKvpairs with the same node and ctx.
        /// </summary>
        protected override void Visit(PyDoubleStarKvpairs node, TContext ctx)
        {
            this.owner.VisitDoubleStarKvpairs(node, ctx);
        }
        protected override void BeforeChildren(PyDoubleStarKvpairs node, TContext ctx)
        {
            this.owner.BeforeChildrenDoubleStarKvpairs(node, ctx);
        }
        protected override void AfterChildren(PyDoubleStarKvpairs node, TContext ctx)
        {
            this.owner.AfterChildrenDoubleStarKvpairs(node, ctx);
        }
        protected override void EnterNode(PyDoubleStarKvpairs node, TContext ctx)
        {
            this.owner.EnterNodeDoubleStarKvpairs(node, ctx);
        }
        protected override void ExitNode(PyDoubleStarKvpairs node, TContext ctx)
        {
            this.owner.ExitNodeDoubleStarKvpairs(node, ctx);
        }
    }

    /// <summary>
    /// Handles PyKvpair nodes by forwarding each of the five hooks to the provider's Kvpair
    /// methods.
    /// </summary>
    private class KvpairDelegate : AstDelegate<PyKvpair, TContext>
    {
        /// <summary>
        /// Provider that receives the Kvpair callbacks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands the request to the base and keeps the owner for the hooks.
        /// </summary>
        public KvpairDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitKvpair receives the node already typed as PyKvpair.
        /// </summary>
        protected override void Visit(PyKvpair node, TContext ctx)
        {
            this.owner.VisitKvpair(node, ctx);
        }
        protected override void BeforeChildren(PyKvpair node, TContext ctx)
        {
            this.owner.BeforeChildrenKvpair(node, ctx);
        }
        protected override void AfterChildren(PyKvpair node, TContext ctx)
        {
            this.owner.AfterChildrenKvpair(node, ctx);
        }
        protected override void EnterNode(PyKvpair node, TContext ctx)
        {
            this.owner.EnterNodeKvpair(node, ctx);
        }
        protected override void ExitNode(PyKvpair node, TContext ctx)
        {
            this.owner.ExitNodeKvpair(node, ctx);
        }
    }
    /// <summary>
    /// Forwards the hooks for PyPrimaryAtomElem nodes to the provider methods ending in
    /// PrimaryAtomElem.
    /// </summary>
    private class PrimaryAtomElemDelegate : AstDelegate<PyPrimaryAtomElem, TContext>
    {

        /// <summary>
        /// Owner reference, readonly once set.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Configures the base from the request and records the provider.
        /// </summary>
        public PrimaryAtomElemDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The visit goes straight to VisitPrimaryAtomElem with node and ctx unchanged.
        /// </summary>
        protected override void Visit(PyPrimaryAtomElem node, TContext ctx)
        {
            this.owner.VisitPrimaryAtomElem(node, ctx);
        }
        protected override void BeforeChildren(PyPrimaryAtomElem node, TContext ctx)
        {
            this.owner.BeforeChildrenPrimaryAtomElem(node, ctx);
        }
        protected override void AfterChildren(PyPrimaryAtomElem node, TContext ctx)
        {
            this.owner.AfterChildrenPrimaryAtomElem(node, ctx);
        }
        protected override void EnterNode(PyPrimaryAtomElem node, TContext ctx)
        {
            this.owner.EnterNodePrimaryAtomElem(node, ctx);
        }
        protected override void ExitNode(PyPrimaryAtomElem node, TContext ctx)
        {
            this.owner.ExitNodePrimaryAtomElem(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyPrimaryFuncCall nodes. Each hook triggers one provider call with the
    /// PrimaryFuncCall suffix, so call-site handling lives entirely in those provider methods.
    /// </summary>
    private class PrimaryFuncCallDelegate : AstDelegate<PyPrimaryFuncCall, TContext>
    {

        /// <summary>
        /// Provider that the PrimaryFuncCall hooks report to.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the owner after the base has been given the request.
        /// </summary>
        public PrimaryFuncCallDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For example, a PyPrimaryFuncCall node n visited with context c becomes
        /// owner.VisitPrimaryFuncCall(n, c).
        /// </summary>
        protected override void Visit(PyPrimaryFuncCall node, TContext ctx)
        {
            this.owner.VisitPrimaryFuncCall(node, ctx);
        }
        protected override void BeforeChildren(PyPrimaryFuncCall node, TContext ctx)
        {
            this.owner.BeforeChildrenPrimaryFuncCall(node, ctx);
        }
        protected override void AfterChildren(PyPrimaryFuncCall node, TContext ctx)
        {
            this.owner.AfterChildrenPrimaryFuncCall(node, ctx);
        }
        protected override void EnterNode(PyPrimaryFuncCall node, TContext ctx)
        {
            this.owner.EnterNodePrimaryFuncCall(node, ctx);
        }
        protected override void ExitNode(PyPrimaryFuncCall node, TContext ctx)
        {
            this.owner.ExitNodePrimaryFuncCall(node, ctx);
        }
    }

    /// <summary>
    /// Forwards the five hooks for PyExprLambDef nodes. The lambda-related delegates that follow
    /// cover the node types whose names begin with PyLambda.
    /// </summary>
    private class ExprLambDefDelegate : AstDelegate<PyExprLambDef, TContext>
    {

        /// <summary>
        /// Owner captured for the ExprLambDef hooks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Passes the request to AstDelegate and keeps the provider.
        /// </summary>
        public ExprLambDefDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitExprLambDef. Nothing is added or skipped on the way.
        /// </summary>
        protected override void Visit(PyExprLambDef node, TContext ctx)
        {
            this.owner.VisitExprLambDef(node, ctx);
        }
        protected override void BeforeChildren(PyExprLambDef node, TContext ctx)
        {
            this.owner.BeforeChildrenExprLambDef(node, ctx);
        }
        protected override void AfterChildren(PyExprLambDef node, TContext ctx)
        {
            this.owner.AfterChildrenExprLambDef(node, ctx);
        }
        protected override void EnterNode(PyExprLambDef node, TContext ctx)
        {
            this.owner.EnterNodeExprLambDef(node, ctx);
        }
        protected override void ExitNode(PyExprLambDef node, TContext ctx)
        {
            this.owner.ExitNodeExprLambDef(node, ctx);
        }
    }

    /// <summary>
    /// Handles PyLambdaKwds nodes by routing each hook to the provider's LambdaKwds method of the
    /// same hook name.
    /// </summary>
    private class LambdaKwdsDelegate : AstDelegate<PyLambdaKwds, TContext>
    {
        /// <summary>
        /// Provider that receives the LambdaKwds callbacks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Sets up the base and records the owner.
        /// </summary>
        public LambdaKwdsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitLambdaKwds receives the typed node and the unchanged context.
        /// </summary>
        protected override void Visit(PyLambdaKwds node, TContext ctx)
        {
            this.owner.VisitLambdaKwds(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaKwds node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaKwds(node, ctx);
        }
        protected override void AfterChildren(PyLambdaKwds node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaKwds(node, ctx);
        }
        protected override void EnterNode(PyLambdaKwds node, TContext ctx)
        {
            this.owner.EnterNodeLambdaKwds(node, ctx);
        }
        protected override void ExitNode(PyLambdaKwds node, TContext ctx)
        {
            this.owner.ExitNodeLambdaKwds(node, ctx);
        }
    }

    /// <summary>
    /// Forwarder for PyLambdaParam nodes. Several more specific PyLambdaParam types follow, each
    /// with its own delegate and its own provider methods.
    /// </summary>
    private class LambdaParamDelegate : AstDelegate<PyLambdaParam, TContext>
    {
        /// <summary>
        /// Owner used by each LambdaParam hook.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands the request to the base and keeps the provider.
        /// </summary>
        public LambdaParamDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The visit is forwarded to VisitLambdaParam and to no other handler.
        /// </summary>
        protected override void Visit(PyLambdaParam node, TContext ctx)
        {
            this.owner.VisitLambdaParam(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParam node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParam(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParam node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParam(node, ctx);
        }
        protected override void EnterNode(PyLambdaParam node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParam(node, ctx);
        }
        protected override void ExitNode(PyLambdaParam node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParam(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyLambdaParamMaybeDefault nodes. Its calls go to the MaybeDefault provider
    /// methods, which are separate from the WithDefault and NoDefault handlers further down.
    /// </summary>
    private class LambdaParamMaybeDefaultDelegate : AstDelegate<PyLambdaParamMaybeDefault, TContext>
    {

        /// <summary>
        /// Provider reference, assigned once.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Records the owner after passing the request to AstDelegate.
        /// </summary>
        public LambdaParamMaybeDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLambdaParamMaybeDefault with node and ctx untouched.
        /// </summary>
        protected override void Visit(PyLambdaParamMaybeDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamMaybeDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamMaybeDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamMaybeDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamMaybeDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamMaybeDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamMaybeDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamMaybeDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamMaybeDefault node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamMaybeDefault(node, ctx);
        }
    }

    /// <summary>
    /// Routes the hooks for PyLambdaParamNoDefault nodes, a single parameter, to the provider. The
    /// plural PyLambdaParamsNoDefault type has its own delegate next.
    /// </summary>
    private class LambdaParamNoDefaultDelegate : AstDelegate<PyLambdaParamNoDefault, TContext>
    {
        /// <summary>
        /// Owner that receives the LambdaParamNoDefault calls.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request on and keeps the provider.
        /// </summary>
        public LambdaParamNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitLambdaParamNoDefault gets the node already typed, so no cast is needed.
        /// </summary>
        protected override void Visit(PyLambdaParamNoDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamNoDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamNoDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamNoDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamNoDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamNoDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamNoDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamNoDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamNoDefault node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamNoDefault(node, ctx);
        }
    }

    /// <summary>
    /// Forwarder for PyLambdaParamsNoDefault nodes. Singular and plural parameter types map to
    /// differently named provider methods, so a handler written for one is not reached by the
    /// other.
    /// </summary>
    private class LambdaParamsNoDefaultDelegate : AstDelegate<PyLambdaParamsNoDefault, TContext>
    {
        /// <summary>
        /// Provider used by every hook below.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Configures the base from the request and stores the owner.
        /// </summary>
        public LambdaParamsNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit to VisitLambdaParamsNoDefault.
        /// </summary>
        protected override void Visit(PyLambdaParamsNoDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamsNoDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamsNoDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamsNoDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamsNoDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamsNoDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamsNoDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamsNoDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamsNoDefault node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamsNoDefault(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyLambdaParamsSlashNoDefault nodes. Each hook makes one call to the provider
    /// method with the LambdaParamsSlashNoDefault suffix.
    /// </summary>
    private class LambdaParamsSlashNoDefaultDelegate : AstDelegate<PyLambdaParamsSlashNoDefault, TContext>
    {
        /// <summary>
        /// Owner reference, fixed after construction.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands the request to AstDelegate and records the provider.
        /// </summary>
        public LambdaParamsSlashNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The visit is forwarded with the same node and context.
        /// </summary>
        protected override void Visit(PyLambdaParamsSlashNoDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamsSlashNoDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamsSlashNoDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamsSlashNoDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamsSlashNoDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamsSlashNoDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamsSlashNoDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamsSlashNoDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamsSlashNoDefault node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamsSlashNoDefault(node, ctx);
        }
    }

    /// <summary>
    /// Forwards hooks for PyLambdaParamsSlashWithDefault nodes. It mirrors the SlashNoDefault
    /// delegate above but targets the provider methods ending in SlashWithDefault.
    /// </summary>
    private class LambdaParamsSlashWithDefaultDelegate : AstDelegate<PyLambdaParamsSlashWithDefault, TContext>
    {
        /// <summary>
        /// Provider that receives these callbacks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores the owner once the base has the request.
        /// </summary>
        public LambdaParamsSlashWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitLambdaParamsSlashWithDefault receives the typed node.
        /// </summary>
        protected override void Visit(PyLambdaParamsSlashWithDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamsSlashWithDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamsSlashWithDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamsSlashWithDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamsSlashWithDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamsSlashWithDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamsSlashWithDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamsSlashWithDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamsSlashWithDefault node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamsSlashWithDefault(node, ctx);
        }
    }

    /// <summary>
    /// Handles PyLambdaParamsStarEtc nodes by passing each of the five hooks to the provider's
    /// LambdaParamsStarEtc methods.
    /// </summary>
    private class LambdaParamsStarEtcDelegate : AstDelegate<PyLambdaParamsStarEtc, TContext>
    {
        /// <summary>
        /// Owner used by the StarEtc hooks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request to the base and keeps the provider.
        /// </summary>
        public LambdaParamsStarEtcDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLambdaParamsStarEtc unchanged.
        /// </summary>
        protected override void Visit(PyLambdaParamsStarEtc node, TContext ctx)
        {
            this.owner.VisitLambdaParamsStarEtc(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamsStarEtc node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamsStarEtc(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamsStarEtc node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamsStarEtc(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamsStarEtc node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamsStarEtc(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamsStarEtc node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamsStarEtc(node, ctx);
        }
    }

    /// <summary>
    /// Forwarder for PyLambdaParamsWithDefault nodes, the plural counterpart of the
    /// PyLambdaParamWithDefault delegate that closes the class.
    /// </summary>
    private class LambdaParamsWithDefaultDelegate : AstDelegate<PyLambdaParamsWithDefault, TContext>
    {
        /// <summary>
        /// Provider reference for these hooks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Sets up the base from the request and records the owner.
        /// </summary>
        public LambdaParamsWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The visit goes to VisitLambdaParamsWithDefault.
        /// </summary>
        protected override void Visit(PyLambdaParamsWithDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamsWithDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamsWithDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamsWithDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamsWithDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamsWithDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamsWithDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamsWithDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamsWithDefault node, TContext ctx)
        {
            this.owner.ExitNodeLambdaParamsWithDefault(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyLambdaParamWithDefault nodes, the last delegate in the provider. Like every
    /// delegate above, it holds only the owner and forwards each hook with node and ctx as
    /// received.
    /// </summary>
    private class LambdaParamWithDefaultDelegate : AstDelegate<PyLambdaParamWithDefault, TContext>
    {
        /// <summary>
        /// Owner that receives the LambdaParamWithDefault calls.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores the provider and passes the request to AstDelegate, completing the same two-step
        /// setup used throughout.
        /// </summary>
        public LambdaParamWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLambdaParamWithDefault. As with the other hooks, any outcome depends
        /// only on that provider method.
        /// </summary>
        protected override void Visit(PyLambdaParamWithDefault node, TContext ctx)
        {
            this.owner.VisitLambdaParamWithDefault(node, ctx);
        }
        protected override void BeforeChildren(PyLambdaParamWithDefault node, TContext ctx)
        {
            this.owner.BeforeChildrenLambdaParamWithDefault(node, ctx);
        }
        protected override void AfterChildren(PyLambdaParamWithDefault node, TContext ctx)
        {
            this.owner.AfterChildrenLambdaParamWithDefault(node, ctx);
        }
        protected override void EnterNode(PyLambdaParamWithDefault node, TContext ctx)
        {
            this.owner.EnterNodeLambdaParamWithDefault(node, ctx);
        }
        protected override void ExitNode(PyLambdaParamWithDefault node, TContext ctx)
        {
            // Exit forwards to ExitNodeLambdaParamWithDefault, the last of the five calls this
            // delegate can make for a node.
            this.owner.ExitNodeLambdaParamWithDefault(node, ctx);
        }
    }
}
