/*
 * Connects a set of Python AST node types to the generic provider through small adapter classes,
 * one per node type, each deriving from AstDelegate for that type. An adapter keeps the provider
 * that built it in a readonly owner field and passes its constructor's VisitorRequest on to the
 * base class. When a hook runs on an adapter, the adapter calls the provider method whose name is
 * the hook name followed by the node-type suffix, passing the same node and context it received.
 * For example, BeforeChildren on a PyTuple node becomes owner.BeforeChildrenTuple(node, ctx). The
 * adapters hold no state besides owner, so the provider instance is what they all share.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Adapter for PyAtomSetComp nodes. Each of its five hooks becomes a call to the owner method
    /// named with the hook plus the suffix AtomSetComp, with node and ctx passed through untouched.
    /// Every delegate below has this same shape, so supporting another node type means writing
    /// another class like this one and giving the provider the matching hook methods, or the calls
    /// will not compile.
    /// </summary>
    private class AtomSetCompDelegate : AstDelegate<PyAtomSetComp, TContext>
    {
        /// <summary>
        /// Back-reference to the provider that created this delegate. Every hook goes through it,
        /// so the behaviour for PyAtomSetComp is written on the provider rather than here. Because
        /// the delegate is a nested type, it can call the provider's members whatever their access
        /// level.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes straight to the AstDelegate base. The owner is stored without a null
        /// check, so a null owner gets through construction and throws NullReferenceException only
        /// when the first hook forwards to it.
        /// </summary>
        public AtomSetCompDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit, like the other four hooks, only forwards the call. Which hooks fire, and in what
        /// order, is not decided in this class, so any ordering the provider relies on has to be
        /// kept in the provider's own methods.
        /// </summary>
        protected override void Visit(PyAtomSetComp node, TContext ctx)
        {
            owner.VisitAtomSetComp(node, ctx);
        }

        protected override void BeforeChildren(PyAtomSetComp node, TContext ctx)
        {
            owner.BeforeChildrenAtomSetComp(node, ctx);
        }

        protected override void AfterChildren(PyAtomSetComp node, TContext ctx)
        {
            owner.AfterChildrenAtomSetComp(node, ctx);
        }

        protected override void EnterNode(PyAtomSetComp node, TContext ctx)
        {
            owner.EnterNodeAtomSetComp(node, ctx);
        }

        protected override void ExitNode(PyAtomSetComp node, TContext ctx)
        {
            owner.ExitNodeAtomSetComp(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyAtomStrings nodes, forwarding Visit, BeforeChildren, AfterChildren, EnterNode
    /// and ExitNode to the owner's methods that end in AtomStrings. It adds no logic of its own, so
    /// the result of visiting such a node is whatever those provider methods do with the unchanged
    /// node and context.
    /// </summary>
    private class AtomStringsDelegate : AstDelegate<PyAtomStrings, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public AtomStringsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyAtomStrings node, TContext ctx)
        {
            owner.VisitAtomStrings(node, ctx);
        }

        protected override void BeforeChildren(PyAtomStrings node, TContext ctx)
        {
            owner.BeforeChildrenAtomStrings(node, ctx);
        }

        protected override void AfterChildren(PyAtomStrings node, TContext ctx)
        {
            owner.AfterChildrenAtomStrings(node, ctx);
        }

        protected override void EnterNode(PyAtomStrings node, TContext ctx)
        {
            owner.EnterNodeAtomStrings(node, ctx);
        }

        protected override void ExitNode(PyAtomStrings node, TContext ctx)
        {
            owner.ExitNodeAtomStrings(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyAtomTuple nodes. It is a different node type from PyTuple and PyTupleExprSeq
    /// further down, and each of those has its own delegate and its own set of provider methods.
    /// Behaviour for one of them therefore does not carry over to the others: each set of methods
    /// has to be changed on its own.
    /// </summary>
    private class AtomTupleDelegate : AstDelegate<PyAtomTuple, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public AtomTupleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyAtomTuple node, TContext ctx)
        {
            owner.VisitAtomTuple(node, ctx);
        }

        protected override void BeforeChildren(PyAtomTuple node, TContext ctx)
        {
            owner.BeforeChildrenAtomTuple(node, ctx);
        }

        protected override void AfterChildren(PyAtomTuple node, TContext ctx)
        {
            owner.AfterChildrenAtomTuple(node, ctx);
        }

        protected override void EnterNode(PyAtomTuple node, TContext ctx)
        {
            owner.EnterNodeAtomTuple(node, ctx);
        }

        protected override void ExitNode(PyAtomTuple node, TContext ctx)
        {
            owner.ExitNodeAtomTuple(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyBinaryExpr nodes, routing all five hooks to the owner methods ending in
    /// BinaryExpr. The node is passed on unchanged, so anything that depends on the operands or the
    /// operator is read inside those provider methods, not here.
    /// </summary>
    private class BinaryExprDelegate : AstDelegate<PyBinaryExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public BinaryExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyBinaryExpr node, TContext ctx)
        {
            owner.VisitBinaryExpr(node, ctx);
        }

        protected override void BeforeChildren(PyBinaryExpr node, TContext ctx)
        {
            owner.BeforeChildrenBinaryExpr(node, ctx);
        }

        protected override void AfterChildren(PyBinaryExpr node, TContext ctx)
        {
            owner.AfterChildrenBinaryExpr(node, ctx);
        }

        protected override void EnterNode(PyBinaryExpr node, TContext ctx)
        {
            owner.EnterNodeBinaryExpr(node, ctx);
        }

        protected override void ExitNode(PyBinaryExpr node, TContext ctx)
        {
            owner.ExitNodeBinaryExpr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyEmbededExpr nodes. The provider method suffix, EmbededExpr, is used exactly as
    /// it is spelled on the node type, and the two must keep matching for the forwarding calls to
    /// resolve.
    /// </summary>
    private class EmbededExprDelegate : AstDelegate<PyEmbededExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public EmbededExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyEmbededExpr node, TContext ctx)
        {
            owner.VisitEmbededExpr(node, ctx);
        }

        protected override void BeforeChildren(PyEmbededExpr node, TContext ctx)
        {
            owner.BeforeChildrenEmbededExpr(node, ctx);
        }

        protected override void AfterChildren(PyEmbededExpr node, TContext ctx)
        {
            owner.AfterChildrenEmbededExpr(node, ctx);
        }

        protected override void EnterNode(PyEmbededExpr node, TContext ctx)
        {
            owner.EnterNodeEmbededExpr(node, ctx);
        }

        protected override void ExitNode(PyEmbededExpr node, TContext ctx)
        {
            owner.ExitNodeEmbededExpr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyExprs nodes, sending each hook to the owner method with the Exprs suffix. Like
    /// the other adapters, it passes the same TContext value it receives, so any state the provider
    /// builds up during a walk lives in that context or on the provider.
    /// </summary>
    private class ExprsDelegate : AstDelegate<PyExprs, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public ExprsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyExprs node, TContext ctx)
        {
            owner.VisitExprs(node, ctx);
        }

        protected override void BeforeChildren(PyExprs node, TContext ctx)
        {
            owner.BeforeChildrenExprs(node, ctx);
        }

        protected override void AfterChildren(PyExprs node, TContext ctx)
        {
            owner.AfterChildrenExprs(node, ctx);
        }

        protected override void EnterNode(PyExprs node, TContext ctx)
        {
            owner.EnterNodeExprs(node, ctx);
        }

        protected override void ExitNode(PyExprs node, TContext ctx)
        {
            owner.ExitNodeExprs(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyFExprIf nodes. Its five hooks map one to one onto the owner's methods ending
    /// in FExprIf, and no hook is skipped or reordered here.
    /// </summary>
    private class FExprIfDelegate : AstDelegate<PyFExprIf, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public FExprIfDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyFExprIf node, TContext ctx)
        {
            owner.VisitFExprIf(node, ctx);
        }

        protected override void BeforeChildren(PyFExprIf node, TContext ctx)
        {
            owner.BeforeChildrenFExprIf(node, ctx);
        }

        protected override void AfterChildren(PyFExprIf node, TContext ctx)
        {
            owner.AfterChildrenFExprIf(node, ctx);
        }

        protected override void EnterNode(PyFExprIf node, TContext ctx)
        {
            owner.EnterNodeFExprIf(node, ctx);
        }

        protected override void ExitNode(PyFExprIf node, TContext ctx)
        {
            owner.ExitNodeFExprIf(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyIfFExprElse nodes, a separate type from PyFExprIf above with its own provider
    /// methods suffixed IfFExprElse. Changing how one of these two is handled does not affect the
    /// other.
    /// </summary>
    private class IfFExprElseDelegate : AstDelegate<PyIfFExprElse, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public IfFExprElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyIfFExprElse node, TContext ctx)
        {
            owner.VisitIfFExprElse(node, ctx);
        }

        protected override void BeforeChildren(PyIfFExprElse node, TContext ctx)
        {
            owner.BeforeChildrenIfFExprElse(node, ctx);
        }

        protected override void AfterChildren(PyIfFExprElse node, TContext ctx)
        {
            owner.AfterChildrenIfFExprElse(node, ctx);
        }

        protected override void EnterNode(PyIfFExprElse node, TContext ctx)
        {
            owner.EnterNodeIfFExprElse(node, ctx);
        }

        protected override void ExitNode(PyIfFExprElse node, TContext ctx)
        {
            owner.ExitNodeIfFExprElse(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyStarBitwiseOr nodes. It forwards Visit, BeforeChildren, AfterChildren,
    /// EnterNode and ExitNode to the owner methods ending in StarBitwiseOr, passing node and
    /// context through as they are.
    /// </summary>
    private class StarBitwiseOrDelegate : AstDelegate<PyStarBitwiseOr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarBitwiseOrDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarBitwiseOr node, TContext ctx)
        {
            owner.VisitStarBitwiseOr(node, ctx);
        }

        protected override void BeforeChildren(PyStarBitwiseOr node, TContext ctx)
        {
            owner.BeforeChildrenStarBitwiseOr(node, ctx);
        }

        protected override void AfterChildren(PyStarBitwiseOr node, TContext ctx)
        {
            owner.AfterChildrenStarBitwiseOr(node, ctx);
        }

        protected override void EnterNode(PyStarBitwiseOr node, TContext ctx)
        {
            owner.EnterNodeStarBitwiseOr(node, ctx);
        }

        protected override void ExitNode(PyStarBitwiseOr node, TContext ctx)
        {
            owner.ExitNodeStarBitwiseOr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyTypeHint nodes, routing each hook to the matching owner method with the
    /// TypeHint suffix. As with the rest, the delegate holds only the owner reference, so one
    /// instance can be reused for any number of PyTypeHint nodes.
    /// </summary>
    private class TypeHintDelegate : AstDelegate<PyTypeHint, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TypeHintDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyTypeHint node, TContext ctx)
        {
            owner.VisitTypeHint(node, ctx);
        }

        protected override void BeforeChildren(PyTypeHint node, TContext ctx)
        {
            owner.BeforeChildrenTypeHint(node, ctx);
        }

        protected override void AfterChildren(PyTypeHint node, TContext ctx)
        {
            owner.AfterChildrenTypeHint(node, ctx);
        }

        protected override void EnterNode(PyTypeHint node, TContext ctx)
        {
            owner.EnterNodeTypeHint(node, ctx);
        }

        protected override void ExitNode(PyTypeHint node, TContext ctx)
        {
            owner.ExitNodeTypeHint(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyUnaryExpr nodes, the single-operand counterpart of the PyBinaryExpr adapter,
    /// with its own provider methods ending in UnaryExpr. All five hooks forward directly.
    /// </summary>
    private class UnaryExprDelegate : AstDelegate<PyUnaryExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public UnaryExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyUnaryExpr node, TContext ctx)
        {
            owner.VisitUnaryExpr(node, ctx);
        }

        protected override void BeforeChildren(PyUnaryExpr node, TContext ctx)
        {
            owner.BeforeChildrenUnaryExpr(node, ctx);
        }

        protected override void AfterChildren(PyUnaryExpr node, TContext ctx)
        {
            owner.AfterChildrenUnaryExpr(node, ctx);
        }

        protected override void EnterNode(PyUnaryExpr node, TContext ctx)
        {
            owner.EnterNodeUnaryExpr(node, ctx);
        }

        protected override void ExitNode(PyUnaryExpr node, TContext ctx)
        {
            owner.ExitNodeUnaryExpr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyUnsupportedExpr nodes. These are walked through the same five hooks as every
    /// other type here, so how such a node is reported or passed over is decided entirely by the
    /// owner's methods ending in UnsupportedExpr.
    /// </summary>
    private class UnsupportedExprDelegate : AstDelegate<PyUnsupportedExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public UnsupportedExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyUnsupportedExpr node, TContext ctx)
        {
            owner.VisitUnsupportedExpr(node, ctx);
        }

        protected override void BeforeChildren(PyUnsupportedExpr node, TContext ctx)
        {
            owner.BeforeChildrenUnsupportedExpr(node, ctx);
        }

        protected override void AfterChildren(PyUnsupportedExpr node, TContext ctx)
        {
            owner.AfterChildrenUnsupportedExpr(node, ctx);
        }

        protected override void EnterNode(PyUnsupportedExpr node, TContext ctx)
        {
            owner.EnterNodeUnsupportedExpr(node, ctx);
        }

        protected override void ExitNode(PyUnsupportedExpr node, TContext ctx)
        {
            owner.ExitNodeUnsupportedExpr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyStarExprExpr nodes, forwarding to the owner methods with the StarExprExpr
    /// suffix. It sits beside PyStarExprStar below: the two are distinct types whose hooks reach
    /// different provider methods.
    /// </summary>
    private class StarExprExprDelegate : AstDelegate<PyStarExprExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarExprExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarExprExpr node, TContext ctx)
        {
            owner.VisitStarExprExpr(node, ctx);
        }

        protected override void BeforeChildren(PyStarExprExpr node, TContext ctx)
        {
            owner.BeforeChildrenStarExprExpr(node, ctx);
        }

        protected override void AfterChildren(PyStarExprExpr node, TContext ctx)
        {
            owner.AfterChildrenStarExprExpr(node, ctx);
        }

        protected override void EnterNode(PyStarExprExpr node, TContext ctx)
        {
            owner.EnterNodeStarExprExpr(node, ctx);
        }

        protected override void ExitNode(PyStarExprExpr node, TContext ctx)
        {
            owner.ExitNodeStarExprExpr(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyStarExprStar nodes. Each hook calls the owner method ending in StarExprStar
    /// with the node and context unchanged, and there is no shared handling with PyStarExprExpr.
    /// </summary>
    private class StarExprStarDelegate : AstDelegate<PyStarExprStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarExprStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarExprStar node, TContext ctx)
        {
            owner.VisitStarExprStar(node, ctx);
        }

        protected override void BeforeChildren(PyStarExprStar node, TContext ctx)
        {
            owner.BeforeChildrenStarExprStar(node, ctx);
        }

        protected override void AfterChildren(PyStarExprStar node, TContext ctx)
        {
            owner.AfterChildrenStarExprStar(node, ctx);
        }

        protected override void EnterNode(PyStarExprStar node, TContext ctx)
        {
            owner.EnterNodeStarExprStar(node, ctx);
        }

        protected override void ExitNode(PyStarExprStar node, TContext ctx)
        {
            owner.ExitNodeStarExprStar(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyStarNamedExprs nodes. Its provider methods end in StarNamedExprs, which is
    /// easy to mix up with the StarNameExprNamed and StarNameExprStar suffixes of the next two
    /// adapters. Each of the three names a different node type, so a change meant for one must be
    /// made in that type's own methods.
    /// </summary>
    private class StarNamedExprsDelegate : AstDelegate<PyStarNamedExprs, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarNamedExprsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarNamedExprs node, TContext ctx)
        {
            owner.VisitStarNamedExprs(node, ctx);
        }

        protected override void BeforeChildren(PyStarNamedExprs node, TContext ctx)
        {
            owner.BeforeChildrenStarNamedExprs(node, ctx);
        }

        protected override void AfterChildren(PyStarNamedExprs node, TContext ctx)
        {
            owner.AfterChildrenStarNamedExprs(node, ctx);
        }

        protected override void EnterNode(PyStarNamedExprs node, TContext ctx)
        {
            owner.EnterNodeStarNamedExprs(node, ctx);
        }

        protected override void ExitNode(PyStarNamedExprs node, TContext ctx)
        {
            owner.ExitNodeStarNamedExprs(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyStarNameExprNamed nodes, forwarding all five hooks to the owner methods
    /// suffixed StarNameExprNamed. Note the suffix order, Name then Expr then Named, which differs
    /// from the StarNamedExprs adapter above.
    /// </summary>
    private class StarNameExprNamedDelegate : AstDelegate<PyStarNameExprNamed, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarNameExprNamedDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarNameExprNamed node, TContext ctx)
        {
            owner.VisitStarNameExprNamed(node, ctx);
        }

        protected override void BeforeChildren(PyStarNameExprNamed node, TContext ctx)
        {
            owner.BeforeChildrenStarNameExprNamed(node, ctx);
        }

        protected override void AfterChildren(PyStarNameExprNamed node, TContext ctx)
        {
            owner.AfterChildrenStarNameExprNamed(node, ctx);
        }

        protected override void EnterNode(PyStarNameExprNamed node, TContext ctx)
        {
            owner.EnterNodeStarNameExprNamed(node, ctx);
        }

        protected override void ExitNode(PyStarNameExprNamed node, TContext ctx)
        {
            owner.ExitNodeStarNameExprNamed(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyStarNameExprStar nodes, the sibling of PyStarNameExprNamed. It routes each
    /// hook to the owner method ending in StarNameExprStar.
    /// </summary>
    private class StarNameExprStarDelegate : AstDelegate<PyStarNameExprStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarNameExprStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarNameExprStar node, TContext ctx)
        {
            owner.VisitStarNameExprStar(node, ctx);
        }

        protected override void BeforeChildren(PyStarNameExprStar node, TContext ctx)
        {
            owner.BeforeChildrenStarNameExprStar(node, ctx);
        }

        protected override void AfterChildren(PyStarNameExprStar node, TContext ctx)
        {
            owner.AfterChildrenStarNameExprStar(node, ctx);
        }

        protected override void EnterNode(PyStarNameExprStar node, TContext ctx)
        {
            owner.EnterNodeStarNameExprStar(node, ctx);
        }

        protected override void ExitNode(PyStarNameExprStar node, TContext ctx)
        {
            owner.ExitNodeStarNameExprStar(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyYieldExprFrom nodes. Visit, BeforeChildren, AfterChildren, EnterNode and
    /// ExitNode each call the owner method of the same name followed by YieldExprFrom.
    /// </summary>
    private class YieldExprFromDelegate : AstDelegate<PyYieldExprFrom, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public YieldExprFromDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyYieldExprFrom node, TContext ctx)
        {
            owner.VisitYieldExprFrom(node, ctx);
        }

        protected override void BeforeChildren(PyYieldExprFrom node, TContext ctx)
        {
            owner.BeforeChildrenYieldExprFrom(node, ctx);
        }

        protected override void AfterChildren(PyYieldExprFrom node, TContext ctx)
        {
            owner.AfterChildrenYieldExprFrom(node, ctx);
        }

        protected override void EnterNode(PyYieldExprFrom node, TContext ctx)
        {
            owner.EnterNodeYieldExprFrom(node, ctx);
        }

        protected override void ExitNode(PyYieldExprFrom node, TContext ctx)
        {
            owner.ExitNodeYieldExprFrom(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyYieldExprStar nodes, a separate type from PyYieldExprFrom with its own
    /// provider methods ending in YieldExprStar. The two do not share any forwarding.
    /// </summary>
    private class YieldExprStarDelegate : AstDelegate<PyYieldExprStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public YieldExprStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyYieldExprStar node, TContext ctx)
        {
            owner.VisitYieldExprStar(node, ctx);
        }

        protected override void BeforeChildren(PyYieldExprStar node, TContext ctx)
        {
            owner.BeforeChildrenYieldExprStar(node, ctx);
        }

        protected override void AfterChildren(PyYieldExprStar node, TContext ctx)
        {
            owner.AfterChildrenYieldExprStar(node, ctx);
        }

        protected override void EnterNode(PyYieldExprStar node, TContext ctx)
        {
            owner.EnterNodeYieldExprStar(node, ctx);
        }

        protected override void ExitNode(PyYieldExprStar node, TContext ctx)
        {
            owner.ExitNodeYieldExprStar(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyDictComp nodes, routing each hook to the owner method with the DictComp
    /// suffix. It is one of three comprehension-named adapters, along with ListComp and SetComp
    /// below, and each has its own provider methods.
    /// </summary>
    private class DictCompDelegate : AstDelegate<PyDictComp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public DictCompDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyDictComp node, TContext ctx)
        {
            owner.VisitDictComp(node, ctx);
        }

        protected override void BeforeChildren(PyDictComp node, TContext ctx)
        {
            owner.BeforeChildrenDictComp(node, ctx);
        }

        protected override void AfterChildren(PyDictComp node, TContext ctx)
        {
            owner.AfterChildrenDictComp(node, ctx);
        }

        protected override void EnterNode(PyDictComp node, TContext ctx)
        {
            owner.EnterNodeDictComp(node, ctx);
        }

        protected override void ExitNode(PyDictComp node, TContext ctx)
        {
            owner.ExitNodeDictComp(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyListComp nodes. All five hooks forward to the owner methods ending in
    /// ListComp, with node and context unchanged.
    /// </summary>
    private class ListCompDelegate : AstDelegate<PyListComp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public ListCompDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyListComp node, TContext ctx)
        {
            owner.VisitListComp(node, ctx);
        }

        protected override void BeforeChildren(PyListComp node, TContext ctx)
        {
            owner.BeforeChildrenListComp(node, ctx);
        }

        protected override void AfterChildren(PyListComp node, TContext ctx)
        {
            owner.AfterChildrenListComp(node, ctx);
        }

        protected override void EnterNode(PyListComp node, TContext ctx)
        {
            owner.EnterNodeListComp(node, ctx);
        }

        protected override void ExitNode(PyListComp node, TContext ctx)
        {
            owner.ExitNodeListComp(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PySetComp nodes. It is distinct from the PyAtomSetComp adapter at the top of the
    /// file: the two forward to different provider methods, SetComp and AtomSetComp respectively.
    /// </summary>
    private class SetCompDelegate : AstDelegate<PySetComp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SetCompDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PySetComp node, TContext ctx)
        {
            owner.VisitSetComp(node, ctx);
        }

        protected override void BeforeChildren(PySetComp node, TContext ctx)
        {
            owner.BeforeChildrenSetComp(node, ctx);
        }

        protected override void AfterChildren(PySetComp node, TContext ctx)
        {
            owner.AfterChildrenSetComp(node, ctx);
        }

        protected override void EnterNode(PySetComp node, TContext ctx)
        {
            owner.EnterNodeSetComp(node, ctx);
        }

        protected override void ExitNode(PySetComp node, TContext ctx)
        {
            owner.ExitNodeSetComp(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyList nodes, sending each hook to the owner method with the plain List suffix.
    /// It is not connected to the PyListComp adapter above.
    /// </summary>
    private class ListDelegate : AstDelegate<PyList, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public ListDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyList node, TContext ctx)
        {
            owner.VisitList(node, ctx);
        }

        protected override void BeforeChildren(PyList node, TContext ctx)
        {
            owner.BeforeChildrenList(node, ctx);
        }

        protected override void AfterChildren(PyList node, TContext ctx)
        {
            owner.AfterChildrenList(node, ctx);
        }

        protected override void EnterNode(PyList node, TContext ctx)
        {
            owner.EnterNodeList(node, ctx);
        }

        protected override void ExitNode(PyList node, TContext ctx)
        {
            owner.ExitNodeList(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyLiteralSql nodes. Each hook calls the owner method ending in LiteralSql. The
    /// delegate does not look at the node's contents, so any handling of the literal happens in
    /// those provider methods.
    /// </summary>
    private class LiteralSqlDelegate : AstDelegate<PyLiteralSql, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public LiteralSqlDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyLiteralSql node, TContext ctx)
        {
            owner.VisitLiteralSql(node, ctx);
        }

        protected override void BeforeChildren(PyLiteralSql node, TContext ctx)
        {
            owner.BeforeChildrenLiteralSql(node, ctx);
        }

        protected override void AfterChildren(PyLiteralSql node, TContext ctx)
        {
            owner.AfterChildrenLiteralSql(node, ctx);
        }

        protected override void EnterNode(PyLiteralSql node, TContext ctx)
        {
            owner.EnterNodeLiteralSql(node, ctx);
        }

        protected override void ExitNode(PyLiteralSql node, TContext ctx)
        {
            owner.ExitNodeLiteralSql(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyLitStringLiteral nodes, forwarding all five hooks to the owner methods
    /// suffixed LitStringLiteral. This is a different type from PyLiteralSql above and from
    /// PyLitStringOptBackSlash below.
    /// </summary>
    private class LitStringLiteralDelegate : AstDelegate<PyLitStringLiteral, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public LitStringLiteralDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyLitStringLiteral node, TContext ctx)
        {
            owner.VisitLitStringLiteral(node, ctx);
        }

        protected override void BeforeChildren(PyLitStringLiteral node, TContext ctx)
        {
            owner.BeforeChildrenLitStringLiteral(node, ctx);
        }

        protected override void AfterChildren(PyLitStringLiteral node, TContext ctx)
        {
            owner.AfterChildrenLitStringLiteral(node, ctx);
        }

        protected override void EnterNode(PyLitStringLiteral node, TContext ctx)
        {
            owner.EnterNodeLitStringLiteral(node, ctx);
        }

        protected override void ExitNode(PyLitStringLiteral node, TContext ctx)
        {
            owner.ExitNodeLitStringLiteral(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyLitStringOptBackSlash nodes. It routes Visit, BeforeChildren, AfterChildren,
    /// EnterNode and ExitNode to the owner methods ending in LitStringOptBackSlash, passing the
    /// same node and context.
    /// </summary>
    private class LitStringOptBackSlashDelegate : AstDelegate<PyLitStringOptBackSlash, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public LitStringOptBackSlashDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyLitStringOptBackSlash node, TContext ctx)
        {
            owner.VisitLitStringOptBackSlash(node, ctx);
        }

        protected override void BeforeChildren(PyLitStringOptBackSlash node, TContext ctx)
        {
            owner.BeforeChildrenLitStringOptBackSlash(node, ctx);
        }

        protected override void AfterChildren(PyLitStringOptBackSlash node, TContext ctx)
        {
            owner.AfterChildrenLitStringOptBackSlash(node, ctx);
        }

        protected override void EnterNode(PyLitStringOptBackSlash node, TContext ctx)
        {
            owner.EnterNodeLitStringOptBackSlash(node, ctx);
        }

        protected override void ExitNode(PyLitStringOptBackSlash node, TContext ctx)
        {
            owner.ExitNodeLitStringOptBackSlash(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PySet nodes, forwarding to the owner methods with the plain Set suffix. These
    /// are separate from the SetComp and AtomSetComp methods.
    /// </summary>
    private class SetDelegate : AstDelegate<PySet, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PySet node, TContext ctx)
        {
            owner.VisitSet(node, ctx);
        }

        protected override void BeforeChildren(PySet node, TContext ctx)
        {
            owner.BeforeChildrenSet(node, ctx);
        }

        protected override void AfterChildren(PySet node, TContext ctx)
        {
            owner.AfterChildrenSet(node, ctx);
        }

        protected override void EnterNode(PySet node, TContext ctx)
        {
            owner.EnterNodeSet(node, ctx);
        }

        protected override void ExitNode(PySet node, TContext ctx)
        {
            owner.ExitNodeSet(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyTuple nodes. Each hook becomes a call to the owner method ending in Tuple,
    /// which is not the same set of methods as AtomTuple or TupleExprSeq.
    /// </summary>
    private class TupleDelegate : AstDelegate<PyTuple, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TupleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyTuple node, TContext ctx)
        {
            owner.VisitTuple(node, ctx);
        }

        protected override void BeforeChildren(PyTuple node, TContext ctx)
        {
            owner.BeforeChildrenTuple(node, ctx);
        }

        protected override void AfterChildren(PyTuple node, TContext ctx)
        {
            owner.AfterChildrenTuple(node, ctx);
        }

        protected override void EnterNode(PyTuple node, TContext ctx)
        {
            owner.EnterNodeTuple(node, ctx);
        }

        protected override void ExitNode(PyTuple node, TContext ctx)
        {
            owner.ExitNodeTuple(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for PyTupleExprSeq nodes, the last of the five-hook adapters. It routes each hook to
    /// the owner method with the TupleExprSeq suffix and passes node and context through unchanged.
    /// </summary>
    private class TupleExprSeqDelegate : AstDelegate<PyTupleExprSeq, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TupleExprSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyTupleExprSeq node, TContext ctx)
        {
            owner.VisitTupleExprSeq(node, ctx);
        }

        protected override void BeforeChildren(PyTupleExprSeq node, TContext ctx)
        {
            owner.BeforeChildrenTupleExprSeq(node, ctx);
        }

        protected override void AfterChildren(PyTupleExprSeq node, TContext ctx)
        {
            owner.AfterChildrenTupleExprSeq(node, ctx);
        }

        protected override void EnterNode(PyTupleExprSeq node, TContext ctx)
        {
            owner.EnterNodeTupleExprSeq(node, ctx);
        }

        protected override void ExitNode(PyTupleExprSeq node, TContext ctx)
        {
            owner.ExitNodeTupleExprSeq(node, ctx);
        }
    }

    private partial class MaybePatternDelegate : AstDelegate<PyMaybePattern, TContext>
    {
        /// <summary>
        /// Provider reference for the PyMaybePattern adapter. The declaration that follows
        /// overrides four hooks, Visit, BeforeChildren, AfterChildren and EnterNode, and forwards
        /// each to the owner method ending in MaybePattern.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Same construction as the other adapters: the request goes to the AstDelegate base and
        /// the owner is stored without being checked for null.
        /// </summary>
        public MaybePatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyMaybePattern node, TContext ctx)
        {
            owner.VisitMaybePattern(node, ctx);
        }

        protected override void BeforeChildren(PyMaybePattern node, TContext ctx)
        {
            owner.BeforeChildrenMaybePattern(node, ctx);
        }

        protected override void AfterChildren(PyMaybePattern node, TContext ctx)
        {
            owner.AfterChildrenMaybePattern(node, ctx);
        }

        /// <summary>
        /// EnterNode is the last override in this declaration. Like the three hooks above it, it
        /// passes node and ctx unchanged to the owner's EnterNodeMaybePattern.
        /// </summary>
        protected override void EnterNode(PyMaybePattern node, TContext ctx)
        {
            owner.EnterNodeMaybePattern(node, ctx);
        }
    }
}
