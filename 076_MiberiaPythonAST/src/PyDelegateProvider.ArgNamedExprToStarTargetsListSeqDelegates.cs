/*
 * Connects a set of Python syntax-tree node types to one generic provider through small private
 * adapter classes nested inside it. Every adapter derives from AstDelegate for a single node type
 * and is built from the owning provider and a VisitorRequest; the request goes straight to the
 * base constructor and the provider is kept in a readonly field. Each overridden hook hands its
 * node and TContext, unchanged, to the provider method whose name joins the hook name with the
 * node name, for example EnterNodeKwarg for a PyKwarg. Forwarding reads and writes no state of its
 * own, so behaviour for a node is changed in the provider's matching method, not in these
 * adapters.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    [DelegateProviderBase.DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region ArgNamedExpr
        /// <summary>
        /// Adapter typed on PyArgNamedExpr, so its overrides take that node type and each one is a
        /// single call into the provider's ArgNamedExpr methods.
        /// </summary>
        private class ArgNamedExprDelegate : AstDelegate<PyArgNamedExpr, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded call. It is readonly and assigned only in the
            /// constructor, so one delegate instance always calls the same provider.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor consumes the request before the body stores owner. Owner is not
            /// checked: a null owner is kept as given, and the first forwarded hook then throws
            /// NullReferenceException.
            /// </summary>
            public ArgNamedExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing runs before or after the call to VisitArgNamedExpr, so the provider method
            /// alone decides what visiting this node does.
            /// </summary>
            protected override void Visit(PyArgNamedExpr node, TContext ctx)
            {
                this.owner.VisitArgNamedExpr(node, ctx);
            }

            protected override void BeforeChildren(PyArgNamedExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenArgNamedExpr(node, ctx);
            }

            protected override void AfterChildren(PyArgNamedExpr node, TContext ctx)
            {
                this.owner.AfterChildrenArgNamedExpr(node, ctx);
            }

            protected override void EnterNode(PyArgNamedExpr node, TContext ctx)
            {
                this.owner.EnterNodeArgNamedExpr(node, ctx);
            }

            protected override void ExitNode(PyArgNamedExpr node, TContext ctx)
            {
                this.owner.ExitNodeArgNamedExpr(node, ctx);
            }
        }
        #endregion

        #region ArgsExprs
        /// <summary>
        /// Adapter typed on PyArgsExprs that routes all five of its hooks to the provider methods
        /// ending in ArgsExprs. Being nested in the generic provider, it shares the provider's
        /// TContext, so a delegate created inside PyDelegateProvider&lt;Foo&gt; accepts only Foo
        /// contexts.
        /// </summary>
        private class ArgsExprsDelegate : AstDelegate<PyArgsExprs, TContext>
        {
            /// <summary>
            /// Because the class is nested in the provider, this reference can reach the provider's
            /// members whatever their declared access.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public ArgsExprsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyArgsExprs node, TContext ctx)
            {
                this.owner.VisitArgsExprs(node, ctx);
            }

            protected override void BeforeChildren(PyArgsExprs node, TContext ctx)
            {
                // BeforeChildren forwards to BeforeChildrenArgsExprs with the node and context in
                // the order they arrived.
                this.owner.BeforeChildrenArgsExprs(node, ctx);
            }

            protected override void AfterChildren(PyArgsExprs node, TContext ctx)
            {
                this.owner.AfterChildrenArgsExprs(node, ctx);
            }

            protected override void EnterNode(PyArgsExprs node, TContext ctx)
            {
                this.owner.EnterNodeArgsExprs(node, ctx);
            }

            protected override void ExitNode(PyArgsExprs node, TContext ctx)
            {
                this.owner.ExitNodeArgsExprs(node, ctx);
            }
        }
        #endregion

        #region ArgsKwargs
        /// <summary>
        /// Connects PyArgsKwargs nodes to the provider's ArgsKwargs methods. The hook names match
        /// one to one: BeforeChildren goes to BeforeChildrenArgsKwargs, AfterChildren to
        /// AfterChildrenArgsKwargs, and so on.
        /// </summary>
        private class ArgsKwargsDelegate : AstDelegate<PyArgsKwargs, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ArgsKwargsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Stored only after the base constructor has taken the request. From then on,
                // every hook on this instance forwards to this provider.
                this.owner = owner;
            }

            protected override void Visit(PyArgsKwargs node, TContext ctx)
            {
                this.owner.VisitArgsKwargs(node, ctx);
            }

            protected override void BeforeChildren(PyArgsKwargs node, TContext ctx)
            {
                this.owner.BeforeChildrenArgsKwargs(node, ctx);
            }

            /// <summary>
            /// The delegate neither inspects the node nor replaces ctx, so the provider method
            /// receives exactly the arguments this override was called with.
            /// </summary>
            protected override void AfterChildren(PyArgsKwargs node, TContext ctx)
            {
                this.owner.AfterChildrenArgsKwargs(node, ctx);
            }

            protected override void EnterNode(PyArgsKwargs node, TContext ctx)
            {
                this.owner.EnterNodeArgsKwargs(node, ctx);
            }

            protected override void ExitNode(PyArgsKwargs node, TContext ctx)
            {
                this.owner.ExitNodeArgsKwargs(node, ctx);
            }
        }
        #endregion

        #region ArgStarExpr
        /// <summary>
        /// Adapter for PyArgStarExpr. Its five overrides differ only in which ArgStarExpr method of
        /// the provider they call.
        /// </summary>
        private class ArgStarExprDelegate : AstDelegate<PyArgStarExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction needs both the owning provider and a VisitorRequest. Only the request
            /// reaches AstDelegate; the provider is kept locally.
            /// </summary>
            public ArgStarExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyArgStarExpr node, TContext ctx)
            {
                this.owner.VisitArgStarExpr(node, ctx);
            }

            protected override void BeforeChildren(PyArgStarExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenArgStarExpr(node, ctx);
            }

            protected override void AfterChildren(PyArgStarExpr node, TContext ctx)
            {
                this.owner.AfterChildrenArgStarExpr(node, ctx);
            }

            protected override void EnterNode(PyArgStarExpr node, TContext ctx)
            {
                // EnterNode is passed on to EnterNodeArgStarExpr without changes.
                this.owner.EnterNodeArgStarExpr(node, ctx);
            }

            protected override void ExitNode(PyArgStarExpr node, TContext ctx)
            {
                this.owner.ExitNodeArgStarExpr(node, ctx);
            }
        }
        #endregion

        #region Arguments
        /// <summary>
        /// Adapter for PyArguments nodes. Its body is pure forwarding, so a breakpoint or log in
        /// the provider's Arguments methods covers every call that comes through here.
        /// </summary>
        private class ArgumentsDelegate : AstDelegate<PyArguments, TContext>
        {
            /// <summary>
            /// The reference cannot be swapped after construction, so pointing these hooks at
            /// another provider means building a new ArgumentsDelegate.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public ArgumentsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyArguments node, TContext ctx)
            {
                this.owner.VisitArguments(node, ctx);
            }

            protected override void BeforeChildren(PyArguments node, TContext ctx)
            {
                this.owner.BeforeChildrenArguments(node, ctx);
            }

            protected override void AfterChildren(PyArguments node, TContext ctx)
            {
                this.owner.AfterChildrenArguments(node, ctx);
            }

            protected override void EnterNode(PyArguments node, TContext ctx)
            {
                this.owner.EnterNodeArguments(node, ctx);
            }

            protected override void ExitNode(PyArguments node, TContext ctx)
            {
                // ExitNode completes the set for PyArguments by calling ExitNodeArguments.
                this.owner.ExitNodeArguments(node, ctx);
            }
        }
        #endregion

        #region CommaKwargs
        /// <summary>
        /// Adapter typed on PyCommaKwargs. Its calls land in the provider methods with the
        /// CommaKwargs suffix.
        /// </summary>
        private class CommaKwargsDelegate : AstDelegate<PyCommaKwargs, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is fixed per instance, so two providers of the same TContext each need
            /// their own CommaKwargsDelegate.
            /// </summary>
            public CommaKwargsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyCommaKwargs node, TContext ctx)
            {
                // The override adds no condition, so each call it receives reaches
                // VisitCommaKwargs.
                this.owner.VisitCommaKwargs(node, ctx);
            }

            protected override void BeforeChildren(PyCommaKwargs node, TContext ctx)
            {
                this.owner.BeforeChildrenCommaKwargs(node, ctx);
            }

            protected override void AfterChildren(PyCommaKwargs node, TContext ctx)
            {
                this.owner.AfterChildrenCommaKwargs(node, ctx);
            }

            protected override void EnterNode(PyCommaKwargs node, TContext ctx)
            {
                this.owner.EnterNodeCommaKwargs(node, ctx);
            }

            protected override void ExitNode(PyCommaKwargs node, TContext ctx)
            {
                this.owner.ExitNodeCommaKwargs(node, ctx);
            }
        }
        #endregion

        #region DoubleStarExpr
        /// <summary>
        /// Adapter for PyDoubleStarExpr. Like every adapter here it is private to the provider, so
        /// only code inside PyDelegateProvider&lt;TContext&gt; can create it.
        /// </summary>
        private class DoubleStarExprDelegate : AstDelegate<PyDoubleStarExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner and request arrive together: the request goes to AstDelegate and owner goes to
            /// the field above.
            /// </summary>
            public DoubleStarExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDoubleStarExpr node, TContext ctx)
            {
                this.owner.VisitDoubleStarExpr(node, ctx);
            }

            protected override void BeforeChildren(PyDoubleStarExpr node, TContext ctx)
            {
                // BeforeChildren maps to BeforeChildrenDoubleStarExpr, with node and ctx forwarded
                // in the order received.
                this.owner.BeforeChildrenDoubleStarExpr(node, ctx);
            }

            protected override void AfterChildren(PyDoubleStarExpr node, TContext ctx)
            {
                this.owner.AfterChildrenDoubleStarExpr(node, ctx);
            }

            protected override void EnterNode(PyDoubleStarExpr node, TContext ctx)
            {
                this.owner.EnterNodeDoubleStarExpr(node, ctx);
            }

            protected override void ExitNode(PyDoubleStarExpr node, TContext ctx)
            {
                this.owner.ExitNodeDoubleStarExpr(node, ctx);
            }
        }
        #endregion

        #region Kwarg
        /// <summary>
        /// Adapter for PyKwarg. Its five hooks forward to VisitKwarg, BeforeChildrenKwarg,
        /// AfterChildrenKwarg, EnterNodeKwarg and ExitNodeKwarg.
        /// </summary>
        private class KwargDelegate : AstDelegate<PyKwarg, TContext>
        {
            /// <summary>
            /// The field is private to this nested class, so other adapters cannot read or change
            /// which provider it calls.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public KwargDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwarg node, TContext ctx)
            {
                this.owner.VisitKwarg(node, ctx);
            }

            protected override void BeforeChildren(PyKwarg node, TContext ctx)
            {
                this.owner.BeforeChildrenKwarg(node, ctx);
            }

            protected override void AfterChildren(PyKwarg node, TContext ctx)
            {
                this.owner.AfterChildrenKwarg(node, ctx);
            }

            protected override void EnterNode(PyKwarg node, TContext ctx)
            {
                // An exception thrown by EnterNodeKwarg is not caught here and propagates to
                // whatever called this override.
                this.owner.EnterNodeKwarg(node, ctx);
            }

            protected override void ExitNode(PyKwarg node, TContext ctx)
            {
                this.owner.ExitNodeKwarg(node, ctx);
            }
        }
        #endregion

        #region KwargOrDoubleStarDoubleStar
        /// <summary>
        /// Adapter for PyKwargOrDoubleStarDoubleStar. The adapter name and each provider method
        /// name carry the full node name, so a text search for that name finds the whole mapping.
        /// </summary>
        private class KwargOrDoubleStarDoubleStarDelegate : AstDelegate<PyKwargOrDoubleStarDoubleStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request to the base unchanged and records owner without validating it.
            /// </summary>
            public KwargOrDoubleStarDoubleStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
            {
                this.owner.VisitKwargOrDoubleStarDoubleStar(node, ctx);
            }

            protected override void BeforeChildren(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargOrDoubleStarDoubleStar(node, ctx);
            }

            protected override void AfterChildren(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
            {
                // Forwards AfterChildren to AfterChildrenKwargOrDoubleStarDoubleStar.
                this.owner.AfterChildrenKwargOrDoubleStarDoubleStar(node, ctx);
            }

            protected override void EnterNode(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
            {
                this.owner.EnterNodeKwargOrDoubleStarDoubleStar(node, ctx);
            }

            protected override void ExitNode(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
            {
                this.owner.ExitNodeKwargOrDoubleStarDoubleStar(node, ctx);
            }
        }
        #endregion

        #region KwargOrDoubleStarKwarg
        /// <summary>
        /// Adapter for PyKwargOrDoubleStarKwarg. Each provider method is bound by name at compile
        /// time, so renaming one means updating the single call in this class that refers to it.
        /// </summary>
        private class KwargOrDoubleStarKwargDelegate : AstDelegate<PyKwargOrDoubleStarKwarg, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by every override below.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public KwargOrDoubleStarKwargDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargOrDoubleStarKwarg node, TContext ctx)
            {
                this.owner.VisitKwargOrDoubleStarKwarg(node, ctx);
            }

            protected override void BeforeChildren(PyKwargOrDoubleStarKwarg node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargOrDoubleStarKwarg(node, ctx);
            }

            protected override void AfterChildren(PyKwargOrDoubleStarKwarg node, TContext ctx)
            {
                this.owner.AfterChildrenKwargOrDoubleStarKwarg(node, ctx);
            }

            protected override void EnterNode(PyKwargOrDoubleStarKwarg node, TContext ctx)
            {
                this.owner.EnterNodeKwargOrDoubleStarKwarg(node, ctx);
            }

            protected override void ExitNode(PyKwargOrDoubleStarKwarg node, TContext ctx)
            {
                // The override returns void, so nothing flows back from
                // ExitNodeKwargOrDoubleStarKwarg to the caller except an exception.
                this.owner.ExitNodeKwargOrDoubleStarKwarg(node, ctx);
            }
        }
        #endregion

        #region KwargOrStarKwarg
        /// <summary>
        /// Adapter for PyKwargOrStarKwarg. It has the same shape as the neighbouring kwarg adapters
        /// and differs only in node type and method suffix.
        /// </summary>
        private class KwargOrStarKwargDelegate : AstDelegate<PyKwargOrStarKwarg, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The base is constructed with request first, then owner is recorded; neither argument
            /// is transformed.
            /// </summary>
            public KwargOrStarKwargDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargOrStarKwarg node, TContext ctx)
            {
                this.owner.VisitKwargOrStarKwarg(node, ctx);
            }

            protected override void BeforeChildren(PyKwargOrStarKwarg node, TContext ctx)
            {
                // BeforeChildren goes to BeforeChildrenKwargOrStarKwarg.
                this.owner.BeforeChildrenKwargOrStarKwarg(node, ctx);
            }

            protected override void AfterChildren(PyKwargOrStarKwarg node, TContext ctx)
            {
                this.owner.AfterChildrenKwargOrStarKwarg(node, ctx);
            }

            protected override void EnterNode(PyKwargOrStarKwarg node, TContext ctx)
            {
                this.owner.EnterNodeKwargOrStarKwarg(node, ctx);
            }

            protected override void ExitNode(PyKwargOrStarKwarg node, TContext ctx)
            {
                this.owner.ExitNodeKwargOrStarKwarg(node, ctx);
            }
        }
        #endregion

        #region KwargOrStarStar
        /// <summary>
        /// Adapter for PyKwargOrStarStar. The suffix StarStar here, rather than
        /// DoubleStarDoubleStar, selects a different node type and a different set of provider
        /// methods.
        /// </summary>
        private class KwargOrStarStarDelegate : AstDelegate<PyKwargOrStarStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the owning provider and the request; only the request is seen by AstDelegate.
            /// </summary>
            public KwargOrStarStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargOrStarStar node, TContext ctx)
            {
                this.owner.VisitKwargOrStarStar(node, ctx);
            }

            protected override void BeforeChildren(PyKwargOrStarStar node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargOrStarStar(node, ctx);
            }

            protected override void AfterChildren(PyKwargOrStarStar node, TContext ctx)
            {
                this.owner.AfterChildrenKwargOrStarStar(node, ctx);
            }

            protected override void EnterNode(PyKwargOrStarStar node, TContext ctx)
            {
                // EnterNode is relayed to EnterNodeKwargOrStarStar.
                this.owner.EnterNodeKwargOrStarStar(node, ctx);
            }

            protected override void ExitNode(PyKwargOrStarStar node, TContext ctx)
            {
                this.owner.ExitNodeKwargOrStarStar(node, ctx);
            }
        }
        #endregion

        #region KwargsDoubleStar
        /// <summary>
        /// Adapter for PyKwargsDoubleStar. KwargsDoubleStarSeq below has its own node type and
        /// adapter, so a change to one does not carry over to the other.
        /// </summary>
        private class KwargsDoubleStarDelegate : AstDelegate<PyKwargsDoubleStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner is captured once; the delegate has no way to change it later.
            /// </summary>
            public KwargsDoubleStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargsDoubleStar node, TContext ctx)
            {
                this.owner.VisitKwargsDoubleStar(node, ctx);
            }

            protected override void BeforeChildren(PyKwargsDoubleStar node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargsDoubleStar(node, ctx);
            }

            protected override void AfterChildren(PyKwargsDoubleStar node, TContext ctx)
            {
                // AfterChildren reaches AfterChildrenKwargsDoubleStar with the same arguments.
                this.owner.AfterChildrenKwargsDoubleStar(node, ctx);
            }

            protected override void EnterNode(PyKwargsDoubleStar node, TContext ctx)
            {
                this.owner.EnterNodeKwargsDoubleStar(node, ctx);
            }

            protected override void ExitNode(PyKwargsDoubleStar node, TContext ctx)
            {
                this.owner.ExitNodeKwargsDoubleStar(node, ctx);
            }
        }
        #endregion

        #region KwargsDoubleStarSeq
        /// <summary>
        /// Adapter typed on PyKwargsDoubleStarSeq. Calls go to the provider methods ending in
        /// KwargsDoubleStarSeq.
        /// </summary>
        private class KwargsDoubleStarSeqDelegate : AstDelegate<PyKwargsDoubleStarSeq, TContext>
        {
            /// <summary>
            /// Provider targeted by the five overrides of this adapter.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public KwargsDoubleStarSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargsDoubleStarSeq node, TContext ctx)
            {
                // Visit hands the sequence node to VisitKwargsDoubleStarSeq; the adapter does not
                // walk the node's contents itself.
                this.owner.VisitKwargsDoubleStarSeq(node, ctx);
            }

            protected override void BeforeChildren(PyKwargsDoubleStarSeq node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargsDoubleStarSeq(node, ctx);
            }

            protected override void AfterChildren(PyKwargsDoubleStarSeq node, TContext ctx)
            {
                this.owner.AfterChildrenKwargsDoubleStarSeq(node, ctx);
            }

            protected override void EnterNode(PyKwargsDoubleStarSeq node, TContext ctx)
            {
                this.owner.EnterNodeKwargsDoubleStarSeq(node, ctx);
            }

            protected override void ExitNode(PyKwargsDoubleStarSeq node, TContext ctx)
            {
                this.owner.ExitNodeKwargsDoubleStarSeq(node, ctx);
            }
        }
        #endregion

        #region KwargsStar
        /// <summary>
        /// Adapter for PyKwargsStar. Its methods forward to the KwargsStar group on the provider.
        /// </summary>
        private class KwargsStarDelegate : AstDelegate<PyKwargsStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor body only stores owner, and all base setup comes from request.
            /// </summary>
            public KwargsStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargsStar node, TContext ctx)
            {
                this.owner.VisitKwargsStar(node, ctx);
            }

            protected override void BeforeChildren(PyKwargsStar node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargsStar(node, ctx);
            }

            protected override void AfterChildren(PyKwargsStar node, TContext ctx)
            {
                this.owner.AfterChildrenKwargsStar(node, ctx);
            }

            protected override void EnterNode(PyKwargsStar node, TContext ctx)
            {
                // Forwards EnterNode to EnterNodeKwargsStar; ctx is not replaced.
                this.owner.EnterNodeKwargsStar(node, ctx);
            }

            protected override void ExitNode(PyKwargsStar node, TContext ctx)
            {
                this.owner.ExitNodeKwargsStar(node, ctx);
            }
        }
        #endregion

        #region KwargsStarDoubleStar
        /// <summary>
        /// Adapter for PyKwargsStarDoubleStar. Its hooks call the provider methods carrying the
        /// KwargsStarDoubleStar suffix.
        /// </summary>
        private class KwargsStarDoubleStarDelegate : AstDelegate<PyKwargsStarDoubleStar, TContext>
        {
            /// <summary>
            /// Set in the constructor and never reassigned, because the field is readonly.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public KwargsStarDoubleStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargsStarDoubleStar node, TContext ctx)
            {
                this.owner.VisitKwargsStarDoubleStar(node, ctx);
            }

            protected override void BeforeChildren(PyKwargsStarDoubleStar node, TContext ctx)
            {
                this.owner.BeforeChildrenKwargsStarDoubleStar(node, ctx);
            }

            protected override void AfterChildren(PyKwargsStarDoubleStar node, TContext ctx)
            {
                this.owner.AfterChildrenKwargsStarDoubleStar(node, ctx);
            }

            protected override void EnterNode(PyKwargsStarDoubleStar node, TContext ctx)
            {
                this.owner.EnterNodeKwargsStarDoubleStar(node, ctx);
            }

            protected override void ExitNode(PyKwargsStarDoubleStar node, TContext ctx)
            {
                // ExitNode is relayed to ExitNodeKwargsStarDoubleStar.
                this.owner.ExitNodeKwargsStarDoubleStar(node, ctx);
            }
        }
        #endregion

        #region KwargsStarSeq
        /// <summary>
        /// Adapter for PyKwargsStarSeq, which is separate from the PyKwargsStar adapter above even
        /// though the names share a prefix.
        /// </summary>
        private class KwargsStarSeqDelegate : AstDelegate<PyKwargsStarSeq, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Request to the base, owner to the field; no other work happens at construction.
            /// </summary>
            public KwargsStarSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyKwargsStarSeq node, TContext ctx)
            {
                this.owner.VisitKwargsStarSeq(node, ctx);
            }

            protected override void BeforeChildren(PyKwargsStarSeq node, TContext ctx)
            {
                // BeforeChildrenKwargsStarSeq receives the call with the node and context as
                // given.
                this.owner.BeforeChildrenKwargsStarSeq(node, ctx);
            }

            protected override void AfterChildren(PyKwargsStarSeq node, TContext ctx)
            {
                this.owner.AfterChildrenKwargsStarSeq(node, ctx);
            }

            protected override void EnterNode(PyKwargsStarSeq node, TContext ctx)
            {
                this.owner.EnterNodeKwargsStarSeq(node, ctx);
            }

            protected override void ExitNode(PyKwargsStarSeq node, TContext ctx)
            {
                this.owner.ExitNodeKwargsStarSeq(node, ctx);
            }
        }
        #endregion

        #region StarredExpr
        /// <summary>
        /// Adapter typed on PyStarredExpr. All of its overrides call StarredExpr methods on the
        /// provider.
        /// </summary>
        private class StarredExprDelegate : AstDelegate<PyStarredExpr, TContext>
        {
            /// <summary>
            /// Provider reference, readonly and private to this adapter.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public StarredExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyStarredExpr node, TContext ctx)
            {
                this.owner.VisitStarredExpr(node, ctx);
            }

            protected override void BeforeChildren(PyStarredExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenStarredExpr(node, ctx);
            }

            protected override void AfterChildren(PyStarredExpr node, TContext ctx)
            {
                // AfterChildren is forwarded to AfterChildrenStarredExpr.
                this.owner.AfterChildrenStarredExpr(node, ctx);
            }

            protected override void EnterNode(PyStarredExpr node, TContext ctx)
            {
                this.owner.EnterNodeStarredExpr(node, ctx);
            }

            protected override void ExitNode(PyStarredExpr node, TContext ctx)
            {
                this.owner.ExitNodeStarredExpr(node, ctx);
            }
        }
        #endregion

        #region DelTPrimaryBracedSlices
        /// <summary>
        /// Adapter for PyDelTPrimaryBracedSlices. Its hooks forward to the provider methods with
        /// that exact suffix.
        /// </summary>
        private class DelTPrimaryBracedSlicesDelegate : AstDelegate<PyDelTPrimaryBracedSlices, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner is not checked for null here; a null value only fails when a hook runs.
            /// </summary>
            public DelTPrimaryBracedSlicesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTPrimaryBracedSlices node, TContext ctx)
            {
                // Visit goes to VisitDelTPrimaryBracedSlices.
                this.owner.VisitDelTPrimaryBracedSlices(node, ctx);
            }

            protected override void BeforeChildren(PyDelTPrimaryBracedSlices node, TContext ctx)
            {
                this.owner.BeforeChildrenDelTPrimaryBracedSlices(node, ctx);
            }

            protected override void AfterChildren(PyDelTPrimaryBracedSlices node, TContext ctx)
            {
                this.owner.AfterChildrenDelTPrimaryBracedSlices(node, ctx);
            }

            protected override void EnterNode(PyDelTPrimaryBracedSlices node, TContext ctx)
            {
                this.owner.EnterNodeDelTPrimaryBracedSlices(node, ctx);
            }

            protected override void ExitNode(PyDelTPrimaryBracedSlices node, TContext ctx)
            {
                this.owner.ExitNodeDelTPrimaryBracedSlices(node, ctx);
            }
        }
        #endregion

        #region DelTPrimaryDotName
        /// <summary>
        /// Adapter for PyDelTPrimaryDotName. It has the same forwarding shape as the
        /// DelTPrimaryBracedSlices adapter but a different node type.
        /// </summary>
        private class DelTPrimaryDotNameDelegate : AstDelegate<PyDelTPrimaryDotName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor stores the provider after the base has taken the request.
            /// </summary>
            public DelTPrimaryDotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTPrimaryDotName node, TContext ctx)
            {
                this.owner.VisitDelTPrimaryDotName(node, ctx);
            }

            protected override void BeforeChildren(PyDelTPrimaryDotName node, TContext ctx)
            {
                this.owner.BeforeChildrenDelTPrimaryDotName(node, ctx);
            }

            protected override void AfterChildren(PyDelTPrimaryDotName node, TContext ctx)
            {
                this.owner.AfterChildrenDelTPrimaryDotName(node, ctx);
            }

            protected override void EnterNode(PyDelTPrimaryDotName node, TContext ctx)
            {
                // EnterNode forwards to EnterNodeDelTPrimaryDotName.
                this.owner.EnterNodeDelTPrimaryDotName(node, ctx);
            }

            protected override void ExitNode(PyDelTPrimaryDotName node, TContext ctx)
            {
                this.owner.ExitNodeDelTPrimaryDotName(node, ctx);
            }
        }
        #endregion

        #region DelTAtomTarget
        /// <summary>
        /// Adapter for PyDelTAtomTarget. Its overrides call the DelTAtomTarget methods on the
        /// provider.
        /// </summary>
        private class DelTAtomTargetDelegate : AstDelegate<PyDelTAtomTarget, TContext>
        {
            /// <summary>
            /// Fixed provider for this adapter's lifetime.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public DelTAtomTargetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTAtomTarget node, TContext ctx)
            {
                this.owner.VisitDelTAtomTarget(node, ctx);
            }

            protected override void BeforeChildren(PyDelTAtomTarget node, TContext ctx)
            {
                this.owner.BeforeChildrenDelTAtomTarget(node, ctx);
            }

            protected override void AfterChildren(PyDelTAtomTarget node, TContext ctx)
            {
                this.owner.AfterChildrenDelTAtomTarget(node, ctx);
            }

            protected override void EnterNode(PyDelTAtomTarget node, TContext ctx)
            {
                this.owner.EnterNodeDelTAtomTarget(node, ctx);
            }

            protected override void ExitNode(PyDelTAtomTarget node, TContext ctx)
            {
                // ExitNode is relayed to ExitNodeDelTAtomTarget.
                this.owner.ExitNodeDelTAtomTarget(node, ctx);
            }
        }
        #endregion

        #region DelTAtomTargetsB
        /// <summary>
        /// Adapter for PyDelTAtomTargetsB. The trailing B is part of the node type's name, and the
        /// provider methods use the same suffix.
        /// </summary>
        private class DelTAtomTargetsBDelegate : AstDelegate<PyDelTAtomTargetsB, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Request goes to the base unchanged and owner is kept.
            /// </summary>
            public DelTAtomTargetsBDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTAtomTargetsB node, TContext ctx)
            {
                this.owner.VisitDelTAtomTargetsB(node, ctx);
            }

            protected override void BeforeChildren(PyDelTAtomTargetsB node, TContext ctx)
            {
                // BeforeChildren is forwarded to BeforeChildrenDelTAtomTargetsB.
                this.owner.BeforeChildrenDelTAtomTargetsB(node, ctx);
            }

            protected override void AfterChildren(PyDelTAtomTargetsB node, TContext ctx)
            {
                this.owner.AfterChildrenDelTAtomTargetsB(node, ctx);
            }

            protected override void EnterNode(PyDelTAtomTargetsB node, TContext ctx)
            {
                this.owner.EnterNodeDelTAtomTargetsB(node, ctx);
            }

            protected override void ExitNode(PyDelTAtomTargetsB node, TContext ctx)
            {
                this.owner.ExitNodeDelTAtomTargetsB(node, ctx);
            }
        }
        #endregion

        #region DelTAtomTargetsP
        /// <summary>
        /// Adapter for PyDelTAtomTargetsP. It differs from the B adapter above only by the final
        /// letter of its node type and method suffix.
        /// </summary>
        private class DelTAtomTargetsPDelegate : AstDelegate<PyDelTAtomTargetsP, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider and the request, passing the request to AstDelegate.
            /// </summary>
            public DelTAtomTargetsPDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTAtomTargetsP node, TContext ctx)
            {
                this.owner.VisitDelTAtomTargetsP(node, ctx);
            }

            protected override void BeforeChildren(PyDelTAtomTargetsP node, TContext ctx)
            {
                this.owner.BeforeChildrenDelTAtomTargetsP(node, ctx);
            }

            protected override void AfterChildren(PyDelTAtomTargetsP node, TContext ctx)
            {
                // AfterChildren reaches AfterChildrenDelTAtomTargetsP.
                this.owner.AfterChildrenDelTAtomTargetsP(node, ctx);
            }

            protected override void EnterNode(PyDelTAtomTargetsP node, TContext ctx)
            {
                this.owner.EnterNodeDelTAtomTargetsP(node, ctx);
            }

            protected override void ExitNode(PyDelTAtomTargetsP node, TContext ctx)
            {
                this.owner.ExitNodeDelTAtomTargetsP(node, ctx);
            }
        }
        #endregion

        #region DelTName
        /// <summary>
        /// Adapter typed on PyDelTName. Its hooks forward to the DelTName methods of the provider.
        /// </summary>
        private class DelTNameDelegate : AstDelegate<PyDelTName, TContext>
        {
            /// <summary>
            /// Readonly link to the provider.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public DelTNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTName node, TContext ctx)
            {
                // Visit is forwarded to VisitDelTName unchanged.
                this.owner.VisitDelTName(node, ctx);
            }

            protected override void BeforeChildren(PyDelTName node, TContext ctx)
            {
                this.owner.BeforeChildrenDelTName(node, ctx);
            }

            protected override void AfterChildren(PyDelTName node, TContext ctx)
            {
                this.owner.AfterChildrenDelTName(node, ctx);
            }

            protected override void EnterNode(PyDelTName node, TContext ctx)
            {
                this.owner.EnterNodeDelTName(node, ctx);
            }

            protected override void ExitNode(PyDelTName node, TContext ctx)
            {
                this.owner.ExitNodeDelTName(node, ctx);
            }
        }
        #endregion

        #region BracedSlices
        /// <summary>
        /// Adapter for PyBracedSlices. Its calls go to the BracedSlices methods, which are distinct
        /// from the DelTPrimaryBracedSlices ones.
        /// </summary>
        private class BracedSlicesDelegate : AstDelegate<PyBracedSlices, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider once the request has been handed to the base.
            /// </summary>
            public BracedSlicesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyBracedSlices node, TContext ctx)
            {
                this.owner.VisitBracedSlices(node, ctx);
            }

            protected override void BeforeChildren(PyBracedSlices node, TContext ctx)
            {
                this.owner.BeforeChildrenBracedSlices(node, ctx);
            }

            protected override void AfterChildren(PyBracedSlices node, TContext ctx)
            {
                this.owner.AfterChildrenBracedSlices(node, ctx);
            }

            protected override void EnterNode(PyBracedSlices node, TContext ctx)
            {
                // EnterNode goes to EnterNodeBracedSlices.
                this.owner.EnterNodeBracedSlices(node, ctx);
            }

            protected override void ExitNode(PyBracedSlices node, TContext ctx)
            {
                this.owner.ExitNodeBracedSlices(node, ctx);
            }
        }
        #endregion

        #region DelTargets
        /// <summary>
        /// Adapter for PyDelTargets. Each hook forwards to the provider method with the DelTargets
        /// suffix.
        /// </summary>
        private class DelTargetsDelegate : AstDelegate<PyDelTargets, TContext>
        {
            /// <summary>
            /// The provider this adapter calls; it is not reassignable.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public DelTargetsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelTargets node, TContext ctx)
            {
                this.owner.VisitDelTargets(node, ctx);
            }

            protected override void BeforeChildren(PyDelTargets node, TContext ctx)
            {
                this.owner.BeforeChildrenDelTargets(node, ctx);
            }

            protected override void AfterChildren(PyDelTargets node, TContext ctx)
            {
                this.owner.AfterChildrenDelTargets(node, ctx);
            }

            protected override void EnterNode(PyDelTargets node, TContext ctx)
            {
                this.owner.EnterNodeDelTargets(node, ctx);
            }

            protected override void ExitNode(PyDelTargets node, TContext ctx)
            {
                // ExitNode is relayed to ExitNodeDelTargets.
                this.owner.ExitNodeDelTargets(node, ctx);
            }
        }
        #endregion

        #region DotName
        /// <summary>
        /// Adapter for PyDotName. Its overrides call the DotName methods, which are separate from
        /// the DelTPrimaryDotName set.
        /// </summary>
        private class DotNameDelegate : AstDelegate<PyDotName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction: request to AstDelegate, owner to the field.
            /// </summary>
            public DotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDotName node, TContext ctx)
            {
                this.owner.VisitDotName(node, ctx);
            }

            protected override void BeforeChildren(PyDotName node, TContext ctx)
            {
                // BeforeChildren forwards to BeforeChildrenDotName.
                this.owner.BeforeChildrenDotName(node, ctx);
            }

            protected override void AfterChildren(PyDotName node, TContext ctx)
            {
                this.owner.AfterChildrenDotName(node, ctx);
            }

            protected override void EnterNode(PyDotName node, TContext ctx)
            {
                this.owner.EnterNodeDotName(node, ctx);
            }

            protected override void ExitNode(PyDotName node, TContext ctx)
            {
                this.owner.ExitNodeDotName(node, ctx);
            }
        }
        #endregion

        #region StarTargetsListSeq
        private partial class StarTargetsListSeqDelegate : AstDelegate<PyStarTargetsListSeq, TContext>
        {
            /// <summary>
            /// StarTargetsListSeqDelegate is declared partial and typed on PyStarTargetsListSeq.
            /// This field holds the provider that its overrides call.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// As with the other adapters, the request goes to the base constructor and owner is
            /// stored without a null check.
            /// </summary>
            public StarTargetsListSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hands the node to VisitStarTargetsListSeq.
            /// </summary>
            protected override void Visit(PyStarTargetsListSeq node, TContext ctx)
            {
                this.owner.VisitStarTargetsListSeq(node, ctx);
            }

            /// <summary>
            /// BeforeChildren reaches BeforeChildrenStarTargetsListSeq.
            /// </summary>
            protected override void BeforeChildren(PyStarTargetsListSeq node, TContext ctx)
            {
                this.owner.BeforeChildrenStarTargetsListSeq(node, ctx);
            }

            /// <summary>
            /// AfterChildren reaches AfterChildrenStarTargetsListSeq.
            /// </summary>
            protected override void AfterChildren(PyStarTargetsListSeq node, TContext ctx)
            {
                this.owner.AfterChildrenStarTargetsListSeq(node, ctx);
            }

            /// <summary>
            /// EnterNode is relayed to EnterNodeStarTargetsListSeq with the node and context
            /// unchanged.
            /// </summary>
            protected override void EnterNode(PyStarTargetsListSeq node, TContext ctx)
            {
                this.owner.EnterNodeStarTargetsListSeq(node, ctx);
            }
        }
        #endregion
    }
}
