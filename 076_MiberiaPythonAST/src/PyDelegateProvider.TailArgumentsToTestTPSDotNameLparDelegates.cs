/*
 * Routes tree-walk callbacks for eleven Python syntax-node kinds to the enclosing provider. Each
 * nested class derives from AstDelegate for one node type and overrides lifecycle hooks. Every
 * override passes the node and context, unchanged, to a provider method whose name joins the hook
 * name with the node kind. The delegates keep nothing beyond a reference to the provider, so any
 * bookkeeping lives in the provider or in the context object. When each hook fires, and in what
 * order, is decided by the AstDelegate base class, not by these classes.
 */
namespace Miberia.Python.AST
{
    using System;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region AST Delegate Classes

        private partial class TailArgumentsDelegate : AstDelegate<PyTailArguments, TContext>
        {
            /// <summary>
            /// Enter and exit are the only hooks this declaration overrides for tail-argument
            /// nodes. Each one hands the node and context straight to the provider's TailArguments
            /// methods.
            /// </summary>
            protected override void EnterNode(PyTailArguments node, TContext ctx)
            {
                this.owner.EnterNodeTailArguments(node, ctx);
            }

            /// <summary>
            /// Paired with EnterNode so the provider receives both ends of a tail-argument node
            /// through matching method names.
            /// </summary>
            protected override void ExitNode(PyTailArguments node, TContext ctx)
            {
                this.owner.ExitNodeTailArguments(node, ctx);
            }
        }

        /// <summary>
        /// Binds the generic AstDelegate hooks for PyTailBSlices to the provider's TailBSlices
        /// methods. It shows the full five-hook shape that every later class repeats, changing only
        /// the node type and the method suffix.
        /// </summary>
        private class TailBSlicesDelegate : AstDelegate<PyTailBSlices, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded call. It is readonly and assigned only in the
            /// constructor, so a delegate reports to the same provider for its whole life. Because
            /// this class is nested, it can reach the provider's members even when they are not
            /// public.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and passes the request untouched to the base constructor. No
            /// null check is made on owner, so a null provider only surfaces as a
            /// NullReferenceException when the first hook runs.
            /// </summary>
            public TailBSlicesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The generic base already supplies a typed PyTailBSlices, so no cast or type test is
            /// needed before forwarding.
            /// </summary>
            protected override void Visit(PyTailBSlices node, TContext ctx)
            {
                this.owner.VisitTailBSlices(node, ctx);
            }
            /// <summary>
            /// Each hook maps to exactly one provider method. Renaming a provider method therefore
            /// means changing only the matching line in each delegate.
            /// </summary>
            protected override void BeforeChildren(PyTailBSlices node, TContext ctx)
            {
                this.owner.BeforeChildrenTailBSlices(node, ctx);
            }

            protected override void AfterChildren(PyTailBSlices node, TContext ctx)
            {
                this.owner.AfterChildrenTailBSlices(node, ctx);
            }

            protected override void EnterNode(PyTailBSlices node, TContext ctx)
            {
                this.owner.EnterNodeTailBSlices(node, ctx);
            }

            protected override void ExitNode(PyTailBSlices node, TContext ctx)
            {
                this.owner.ExitNodeTailBSlices(node, ctx);
            }
        }

        /// <summary>
        /// Applies the TailBSlices pattern to PyTailDotName nodes. The generic argument fixes the
        /// node parameter type of all five overrides, so a provider method must accept
        /// PyTailDotName for these calls to compile.
        /// </summary>
        private class TailDotNameDelegate : AstDelegate<PyTailDotName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Many delegates can be built over one provider, since the constructor only keeps a
            /// reference and does not take ownership or copy anything.
            /// </summary>
            public TailDotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTailDotName node, TContext ctx)
            {
                this.owner.VisitTailDotName(node, ctx);
            }
            protected override void BeforeChildren(PyTailDotName node, TContext ctx)
            {
                this.owner.BeforeChildrenTailDotName(node, ctx);
            }

            protected override void AfterChildren(PyTailDotName node, TContext ctx)
            {
                this.owner.AfterChildrenTailDotName(node, ctx);
            }

            protected override void EnterNode(PyTailDotName node, TContext ctx)
            {
                this.owner.EnterNodeTailDotName(node, ctx);
            }

            protected override void ExitNode(PyTailDotName node, TContext ctx)
            {
                this.owner.ExitNodeTailDotName(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the five hooks for PyTailGenExp nodes. To add a new node kind, write a class
        /// like this one and add Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode
        /// methods with the matching suffix to the provider. Without those methods, the calls in
        /// the new class will not compile.
        /// </summary>
        private class TailGenExpDelegate : AstDelegate<PyTailGenExp, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TailGenExpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTailGenExp node, TContext ctx)
            {
                this.owner.VisitTailGenExp(node, ctx);
            }
            protected override void BeforeChildren(PyTailGenExp node, TContext ctx)
            {
                this.owner.BeforeChildrenTailGenExp(node, ctx);
            }

            protected override void AfterChildren(PyTailGenExp node, TContext ctx)
            {
                this.owner.AfterChildrenTailGenExp(node, ctx);
            }

            protected override void EnterNode(PyTailGenExp node, TContext ctx)
            {
                this.owner.EnterNodeTailGenExp(node, ctx);
            }

            protected override void ExitNode(PyTailGenExp node, TContext ctx)
            {
                this.owner.ExitNodeTailGenExp(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the five hooks for PyTestArguments. The delegate stores nothing between calls,
        /// so the context is the only way to carry results from one hook to the next.
        /// </summary>
        private class TestArgumentsDelegate : AstDelegate<PyTestArguments, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TestArgumentsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// TContext is unconstrained and passed by value. If a caller uses a struct for it,
            /// each hook receives a copy, and changes the provider makes to that copy are lost
            /// after the call returns.
            /// </summary>
            protected override void Visit(PyTestArguments node, TContext ctx)
            {
                this.owner.VisitTestArguments(node, ctx);
            }
            protected override void BeforeChildren(PyTestArguments node, TContext ctx)
            {
                this.owner.BeforeChildrenTestArguments(node, ctx);
            }

            protected override void AfterChildren(PyTestArguments node, TContext ctx)
            {
                this.owner.AfterChildrenTestArguments(node, ctx);
            }

            protected override void EnterNode(PyTestArguments node, TContext ctx)
            {
                this.owner.EnterNodeTestArguments(node, ctx);
            }

            protected override void ExitNode(PyTestArguments node, TContext ctx)
            {
                this.owner.ExitNodeTestArguments(node, ctx);
            }
        }

        /// <summary>
        /// PyTestDelStatNewLine and PyTestDelStatSemiColon get separate delegates that forward in
        /// the same way. Their provider methods stay distinct, so handling of the two node types
        /// can differ.
        /// </summary>
        private class TestDelStatNewLineDelegate : AstDelegate<PyTestDelStatNewLine, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Same constructor contract as the other delegates: keep the provider, forward the
            /// request to the base.
            /// </summary>
            public TestDelStatNewLineDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTestDelStatNewLine node, TContext ctx)
            {
                this.owner.VisitTestDelStatNewLine(node, ctx);
            }
            protected override void BeforeChildren(PyTestDelStatNewLine node, TContext ctx)
            {
                this.owner.BeforeChildrenTestDelStatNewLine(node, ctx);
            }

            protected override void AfterChildren(PyTestDelStatNewLine node, TContext ctx)
            {
                this.owner.AfterChildrenTestDelStatNewLine(node, ctx);
            }

            protected override void EnterNode(PyTestDelStatNewLine node, TContext ctx)
            {
                this.owner.EnterNodeTestDelStatNewLine(node, ctx);
            }

            protected override void ExitNode(PyTestDelStatNewLine node, TContext ctx)
            {
                this.owner.ExitNodeTestDelStatNewLine(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding counterpart for PyTestDelStatSemiColon. Only the node type and the provider
        /// method names differ from the newline delegate above.
        /// </summary>
        private class TestDelStatSemiColonDelegate : AstDelegate<PyTestDelStatSemiColon, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TestDelStatSemiColonDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTestDelStatSemiColon node, TContext ctx)
            {
                this.owner.VisitTestDelStatSemiColon(node, ctx);
            }
            protected override void BeforeChildren(PyTestDelStatSemiColon node, TContext ctx)
            {
                this.owner.BeforeChildrenTestDelStatSemiColon(node, ctx);
            }

            protected override void AfterChildren(PyTestDelStatSemiColon node, TContext ctx)
            {
                this.owner.AfterChildrenTestDelStatSemiColon(node, ctx);
            }

            protected override void EnterNode(PyTestDelStatSemiColon node, TContext ctx)
            {
                this.owner.EnterNodeTestDelStatSemiColon(node, ctx);
            }

            protected override void ExitNode(PyTestDelStatSemiColon node, TContext ctx)
            {
                this.owner.ExitNodeTestDelStatSemiColon(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyTestTPrimaryDot. The two delegates after it handle different node
        /// types and call different provider methods, so no two classes here share a handler.
        /// </summary>
        private class TestTPrimaryDotDelegate : AstDelegate<PyTestTPrimaryDot, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TestTPrimaryDotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTestTPrimaryDot node, TContext ctx)
            {
                this.owner.VisitTestTPrimaryDot(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPrimaryDot node, TContext ctx)
            {
                this.owner.BeforeChildrenTestTPrimaryDot(node, ctx);
            }

            protected override void AfterChildren(PyTestTPrimaryDot node, TContext ctx)
            {
                this.owner.AfterChildrenTestTPrimaryDot(node, ctx);
            }

            /// <summary>
            /// Like every override here, this one adds no logic of its own. Anything that must
            /// happen on entering the node belongs in the provider method.
            /// </summary>
            protected override void EnterNode(PyTestTPrimaryDot node, TContext ctx)
            {
                this.owner.EnterNodeTestTPrimaryDot(node, ctx);
            }

            protected override void ExitNode(PyTestTPrimaryDot node, TContext ctx)
            {
                this.owner.ExitNodeTestTPrimaryDot(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding delegate for PyTestTPrimaryDotNameComma, one of the three dot-related node
        /// kinds in this group.
        /// </summary>
        private class TestTPrimaryDotNameCommaDelegate : AstDelegate<PyTestTPrimaryDotNameComma, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TestTPrimaryDotNameCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTestTPrimaryDotNameComma node, TContext ctx)
            {
                this.owner.VisitTestTPrimaryDotNameComma(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPrimaryDotNameComma node, TContext ctx)
            {
                this.owner.BeforeChildrenTestTPrimaryDotNameComma(node, ctx);
            }

            protected override void AfterChildren(PyTestTPrimaryDotNameComma node, TContext ctx)
            {
                this.owner.AfterChildrenTestTPrimaryDotNameComma(node, ctx);
            }

            /// <summary>
            /// The node reference is forwarded as received. The delegate neither inspects nor
            /// replaces it, so the provider sees exactly the node the base class passed in.
            /// </summary>
            protected override void EnterNode(PyTestTPrimaryDotNameComma node, TContext ctx)
            {
                this.owner.EnterNodeTestTPrimaryDotNameComma(node, ctx);
            }

            protected override void ExitNode(PyTestTPrimaryDotNameComma node, TContext ctx)
            {
                this.owner.ExitNodeTestTPrimaryDotNameComma(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding delegate for PyTestTPrimarySuffixDot. It uses the same five overrides and the
        /// same provider-only state as its neighbours.
        /// </summary>
        private class TestTPrimarySuffixDotDelegate : AstDelegate<PyTestTPrimarySuffixDot, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TestTPrimarySuffixDotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            protected override void Visit(PyTestTPrimarySuffixDot node, TContext ctx)
            {
                this.owner.VisitTestTPrimarySuffixDot(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPrimarySuffixDot node, TContext ctx)
            {
                this.owner.BeforeChildrenTestTPrimarySuffixDot(node, ctx);
            }

            protected override void AfterChildren(PyTestTPrimarySuffixDot node, TContext ctx)
            {
                this.owner.AfterChildrenTestTPrimarySuffixDot(node, ctx);
            }

            protected override void EnterNode(PyTestTPrimarySuffixDot node, TContext ctx)
            {
                this.owner.EnterNodeTestTPrimarySuffixDot(node, ctx);
            }

            /// <summary>
            /// Exit is forwarded directly, like entry. If the provider needs paired entry and exit
            /// work for a node, it must track that pairing itself, because the delegate keeps no
            /// record of earlier calls.
            /// </summary>
            protected override void ExitNode(PyTestTPrimarySuffixDot node, TContext ctx)
            {
                this.owner.ExitNodeTestTPrimarySuffixDot(node, ctx);
            }
        }

        /// <summary>
        /// Final delegate in this group, for PyTestTPSDotNameLpar. It follows the same rules as the
        /// others: one provider, the request passed to the base, and every hook forwarded with the
        /// node and context unchanged.
        /// </summary>
        private class TestTPSDotNameLparDelegate : AstDelegate<PyTestTPSDotNameLpar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TestTPSDotNameLparDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// An exception thrown by the provider method passes straight through this override,
            /// because nothing here catches it.
            /// </summary>
            protected override void Visit(PyTestTPSDotNameLpar node, TContext ctx)
            {
                this.owner.VisitTestTPSDotNameLpar(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPSDotNameLpar node, TContext ctx)
            {
                this.owner.BeforeChildrenTestTPSDotNameLpar(node, ctx);
            }

            protected override void AfterChildren(PyTestTPSDotNameLpar node, TContext ctx)
            {
                this.owner.AfterChildrenTestTPSDotNameLpar(node, ctx);
            }

            protected override void EnterNode(PyTestTPSDotNameLpar node, TContext ctx)
            {
                this.owner.EnterNodeTestTPSDotNameLpar(node, ctx);
            }

            protected override void ExitNode(PyTestTPSDotNameLpar node, TContext ctx)
            {
                this.owner.ExitNodeTestTPSDotNameLpar(node, ctx);
            }
        }
        #endregion

    } // End of class PyDelegateProvider
} // End of namespace Miberia.Python.AST
