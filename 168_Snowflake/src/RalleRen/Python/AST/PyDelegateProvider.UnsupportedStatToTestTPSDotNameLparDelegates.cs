/*
 * Routes visitor callbacks for a group of Python AST node types back to the enclosing
 * PyDelegateProvider. Each nested delegate is an AstDelegate bound to one node type and holds the
 * provider it was built with. Each of its hooks (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode) calls the provider method named after that hook plus the node type's name without its
 * Py prefix. The node and the TContext value go through unchanged, so any state a traversal needs
 * lives in the context or the provider, not in the delegates. When each hook fires is decided by
 * AstDelegate and the visitor; nothing in this file sets that order.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST{

    public abstract partial class PyDelegateProvider<TContext>: DelegateProviderBase<TContext>
    {
        private partial class StarExprsDelegate: AstDelegate<PyStarExprs, TContext> 
        {
            /// <summary>
            /// Hands a PyStarExprs node and its context unchanged to the owner's ExitNodeStarExprs,
            /// so that provider method alone decides what leaving such a node does.
            /// </summary>
            protected override void ExitNode(PyStarExprs node, TContext ctx) 
            {
                owner.ExitNodeStarExprs(node, ctx);
            }
        }

        /// <summary>
        /// Pairs PyUnsupportedStat nodes with the provider's UnsupportedStat hooks. Because it is a
        /// private nested type, only the provider can create it, and it may call the provider's
        /// non-public hook methods.
        /// </summary>
        private class UnsupportedStatDelegate: AstDelegate<PyUnsupportedStat, TContext> 
        {
            /// <summary>
            /// Set once in the constructor and readonly after that, so the delegate stays tied to
            /// one provider for its whole life. It is not checked for null, so a null owner only
            /// fails with a NullReferenceException at the first hook call, not at construction.
            /// </summary>
            readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest goes unchanged to the AstDelegate base; the delegate itself keeps
            /// nothing but the owner.
            /// </summary>
            public UnsupportedStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The overrides take a PyUnsupportedStat rather than a general node because the base
            /// is typed on it, so the provider's hooks get the concrete type without casting.
            /// </summary>
            protected override void Visit(PyUnsupportedStat node, TContext ctx) 
            {
                // The call runs on the shared provider instance, so any provider fields it changes
                // are seen by every other delegate built with the same owner.
                owner.VisitUnsupportedStat(node, ctx);
            }
            /// <summary>
            /// ctx is passed by value. If TContext is a struct, changes the owner makes here stay
            /// inside this call; only a reference-type context carries state on to
            /// AfterChildrenUnsupportedStat.
            /// </summary>
            protected override void BeforeChildren(PyUnsupportedStat node, TContext ctx) 
            {
                owner.BeforeChildrenUnsupportedStat(node, ctx);
            }
            protected override void AfterChildren(PyUnsupportedStat node, TContext ctx) 
            {
                owner.AfterChildrenUnsupportedStat(node, ctx);
            }
            protected override void EnterNode(PyUnsupportedStat node, TContext ctx) 
            {
                // The pairing with EnterNodeUnsupportedStat is a direct compile-time call.
                // Renaming that provider method means changing this line too; nothing looks the
                // method up by name at run time.
                owner.EnterNodeUnsupportedStat(node, ctx);
            }
            protected override void ExitNode(PyUnsupportedStat node, TContext ctx) 
            {
                owner.ExitNodeUnsupportedStat(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding pattern for PyYieldStat. Every hook reaches the provider method whose
        /// name ends in YieldStat.
        /// </summary>
        private class YieldStatDelegate: AstDelegate<PyYieldStat, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Each delegate class has its own constructor of this shape. A new node type therefore
            /// needs a copy of the whole class, not just a new provider method.
            /// </summary>
            public YieldStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: when the traversal visits a PyYieldStat through this delegate, Visit calls
            /// owner.VisitYieldStat with the same node and ctx and returns nothing. Any result must
            /// be written into the node, the context or the provider.
            /// </summary>
            protected override void Visit(PyYieldStat node, TContext ctx) 
            {
                owner.VisitYieldStat(node, ctx);
            }
            protected override void BeforeChildren(PyYieldStat node, TContext ctx) 
            {
                owner.BeforeChildrenYieldStat(node, ctx);
            }
            protected override void AfterChildren(PyYieldStat node, TContext ctx) 
            {
                owner.AfterChildrenYieldStat(node, ctx);
            }
            protected override void EnterNode(PyYieldStat node, TContext ctx) 
            {
                owner.EnterNodeYieldStat(node, ctx);
            }
            /// <summary>
            /// ExitNode does no work of its own after the owner returns, so an exception thrown by
            /// ExitNodeYieldStat passes straight out of this delegate to its caller.
            /// </summary>
            protected override void ExitNode(PyYieldStat node, TContext ctx) 
            {
                owner.ExitNodeYieldStat(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyFromExpr hooks to the provider's FromExpr methods. The delegate adds no
        /// filtering, so every PyFromExpr routed here reaches the owner.
        /// </summary>
        private class FromExprDelegate: AstDelegate<PyFromExpr, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner passed in is the same instance whose FromExpr hooks will run. Delegates
            /// built for different providers never share hooks.
            /// </summary>
            public FromExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyFromExpr node, TContext ctx) 
            {
                owner.VisitFromExpr(node, ctx);
            }
            protected override void BeforeChildren(PyFromExpr node, TContext ctx) 
            {
                owner.BeforeChildrenFromExpr(node, ctx);
            }
            protected override void AfterChildren(PyFromExpr node, TContext ctx) 
            {
                owner.AfterChildrenFromExpr(node, ctx);
            }
            protected override void EnterNode(PyFromExpr node, TContext ctx) 
            {
                owner.EnterNodeFromExpr(node, ctx);
            }
            protected override void ExitNode(PyFromExpr node, TContext ctx) 
            {
                owner.ExitNodeFromExpr(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyRaise hooks. PyRaise and PyRaiseExpr are separate node types with separate
        /// delegates, so a Raise hook on the provider never receives a PyRaiseExpr, and the
        /// reverse.
        /// </summary>
        private class RaiseDelegate: AstDelegate<PyRaise, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public RaiseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyRaise node, TContext ctx) 
            {
                // Example: a PyRaise reaching Visit here becomes owner.VisitRaise(node, ctx).
                // Overriding behaviour for raise statements therefore means changing VisitRaise on
                // the provider, not this class.
                owner.VisitRaise(node, ctx);
            }
            protected override void BeforeChildren(PyRaise node, TContext ctx) 
            {
                owner.BeforeChildrenRaise(node, ctx);
            }
            protected override void AfterChildren(PyRaise node, TContext ctx) 
            {
                owner.AfterChildrenRaise(node, ctx);
            }
            protected override void EnterNode(PyRaise node, TContext ctx) 
            {
                owner.EnterNodeRaise(node, ctx);
            }
            protected override void ExitNode(PyRaise node, TContext ctx) 
            {
                owner.ExitNodeRaise(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyRaiseExpr hooks to the provider's methods ending in RaiseExpr.
        /// </summary>
        private class RaiseExprDelegate: AstDelegate<PyRaiseExpr, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public RaiseExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The same node reference goes to each of the five RaiseExpr hooks, so state the
            /// provider attaches to the node in one hook can be read in a later one.
            /// </summary>
            protected override void Visit(PyRaiseExpr node, TContext ctx) 
            {
                owner.VisitRaiseExpr(node, ctx);
            }
            protected override void BeforeChildren(PyRaiseExpr node, TContext ctx) 
            {
                owner.BeforeChildrenRaiseExpr(node, ctx);
            }
            protected override void AfterChildren(PyRaiseExpr node, TContext ctx) 
            {
                owner.AfterChildrenRaiseExpr(node, ctx);
            }
            protected override void EnterNode(PyRaiseExpr node, TContext ctx) 
            {
                owner.EnterNodeRaiseExpr(node, ctx);
            }
            protected override void ExitNode(PyRaiseExpr node, TContext ctx) 
            {
                owner.ExitNodeRaiseExpr(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyFuncCall hooks. PyTailFuncCall has its own delegate further down, so the
        /// FuncCall hooks see only PyFuncCall nodes.
        /// </summary>
        private class FuncCallDelegate: AstDelegate<PyFuncCall, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public FuncCallDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyFuncCall node, TContext ctx) 
            {
                owner.VisitFuncCall(node, ctx);
            }
            protected override void BeforeChildren(PyFuncCall node, TContext ctx) 
            {
                owner.BeforeChildrenFuncCall(node, ctx);
            }
            protected override void AfterChildren(PyFuncCall node, TContext ctx) 
            {
                owner.AfterChildrenFuncCall(node, ctx);
            }
            /// <summary>
            /// EnterNodeFuncCall gets the node before anything else this delegate forwards for it
            /// only if AstDelegate calls EnterNode first; this class imposes no order.
            /// </summary>
            protected override void EnterNode(PyFuncCall node, TContext ctx) 
            {
                owner.EnterNodeFuncCall(node, ctx);
            }
            protected override void ExitNode(PyFuncCall node, TContext ctx) 
            {
                owner.ExitNodeFuncCall(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTailArguments hooks to the provider's TailArguments methods. These are
        /// distinct from the TestArguments hooks used by TestArgumentsDelegate.
        /// </summary>
        private class TailArgumentsDelegate: AstDelegate<PyTailArguments, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TailArgumentsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTailArguments node, TContext ctx) 
            {
                owner.VisitTailArguments(node, ctx);
            }
            protected override void BeforeChildren(PyTailArguments node, TContext ctx) 
            {
                owner.BeforeChildrenTailArguments(node, ctx);
            }
            /// <summary>
            /// AfterChildrenTailArguments receives the same ctx object the earlier hooks saw when
            /// TContext is a reference type, so work gathered while children were visited can be
            /// read here.
            /// </summary>
            protected override void AfterChildren(PyTailArguments node, TContext ctx) 
            {
                owner.AfterChildrenTailArguments(node, ctx);
            }
            protected override void EnterNode(PyTailArguments node, TContext ctx) 
            {
                owner.EnterNodeTailArguments(node, ctx);
            }
            protected override void ExitNode(PyTailArguments node, TContext ctx) 
            {
                owner.ExitNodeTailArguments(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTailBSlices hooks. The provider method names keep the node's name as it
        /// stands, so the target here is, for example, VisitTailBSlices.
        /// </summary>
        private class TailBSlicesDelegate: AstDelegate<PyTailBSlices, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TailBSlicesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Only the owner's VisitTailBSlices runs. The delegate keeps no copy of the node or
            /// context after the call.
            /// </summary>
            protected override void Visit(PyTailBSlices node, TContext ctx) 
            {
                owner.VisitTailBSlices(node, ctx);
            }
            protected override void BeforeChildren(PyTailBSlices node, TContext ctx) 
            {
                owner.BeforeChildrenTailBSlices(node, ctx);
            }
            protected override void AfterChildren(PyTailBSlices node, TContext ctx) 
            {
                owner.AfterChildrenTailBSlices(node, ctx);
            }
            protected override void EnterNode(PyTailBSlices node, TContext ctx) 
            {
                owner.EnterNodeTailBSlices(node, ctx);
            }
            protected override void ExitNode(PyTailBSlices node, TContext ctx) 
            {
                owner.ExitNodeTailBSlices(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTailDotName hooks to the provider's TailDotName methods.
        /// </summary>
        private class TailDotNameDelegate: AstDelegate<PyTailDotName, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TailDotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTailDotName node, TContext ctx) 
            {
                // Because each call ends in a single owner call, a breakpoint in VisitTailDotName
                // on the provider catches every visit routed through this delegate.
                owner.VisitTailDotName(node, ctx);
            }
            protected override void BeforeChildren(PyTailDotName node, TContext ctx) 
            {
                owner.BeforeChildrenTailDotName(node, ctx);
            }
            protected override void AfterChildren(PyTailDotName node, TContext ctx) 
            {
                owner.AfterChildrenTailDotName(node, ctx);
            }
            protected override void EnterNode(PyTailDotName node, TContext ctx) 
            {
                owner.EnterNodeTailDotName(node, ctx);
            }
            protected override void ExitNode(PyTailDotName node, TContext ctx) 
            {
                owner.ExitNodeTailDotName(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTailFuncCall hooks. Kept apart from FuncCallDelegate so the two node types
        /// can be handled differently by their own provider methods.
        /// </summary>
        private class TailFuncCallDelegate: AstDelegate<PyTailFuncCall, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TailFuncCallDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTailFuncCall node, TContext ctx) 
            {
                owner.VisitTailFuncCall(node, ctx);
            }
            protected override void BeforeChildren(PyTailFuncCall node, TContext ctx) 
            {
                owner.BeforeChildrenTailFuncCall(node, ctx);
            }
            protected override void AfterChildren(PyTailFuncCall node, TContext ctx) 
            {
                owner.AfterChildrenTailFuncCall(node, ctx);
            }
            protected override void EnterNode(PyTailFuncCall node, TContext ctx) 
            {
                owner.EnterNodeTailFuncCall(node, ctx);
            }
            protected override void ExitNode(PyTailFuncCall node, TContext ctx) 
            {
                owner.ExitNodeTailFuncCall(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTailGenExp hooks to the provider's TailGenExp methods.
        /// </summary>
        private class TailGenExpDelegate: AstDelegate<PyTailGenExp, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TailGenExpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTailGenExp node, TContext ctx) 
            {
                owner.VisitTailGenExp(node, ctx);
            }
            protected override void BeforeChildren(PyTailGenExp node, TContext ctx) 
            {
                owner.BeforeChildrenTailGenExp(node, ctx);
            }
            protected override void AfterChildren(PyTailGenExp node, TContext ctx) 
            {
                owner.AfterChildrenTailGenExp(node, ctx);
            }
            protected override void EnterNode(PyTailGenExp node, TContext ctx) 
            {
                owner.EnterNodeTailGenExp(node, ctx);
            }
            /// <summary>
            /// ExitNodeTailGenExp is the only work done when the traversal leaves a PyTailGenExp by
            /// this route.
            /// </summary>
            protected override void ExitNode(PyTailGenExp node, TContext ctx) 
            {
                owner.ExitNodeTailGenExp(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestArguments hooks, so a provider can treat these nodes apart from
        /// PyTailArguments.
        /// </summary>
        private class TestArgumentsDelegate: AstDelegate<PyTestArguments, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestArgumentsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestArguments node, TContext ctx) 
            {
                owner.VisitTestArguments(node, ctx);
            }
            protected override void BeforeChildren(PyTestArguments node, TContext ctx) 
            {
                owner.BeforeChildrenTestArguments(node, ctx);
            }
            protected override void AfterChildren(PyTestArguments node, TContext ctx) 
            {
                owner.AfterChildrenTestArguments(node, ctx);
            }
            protected override void EnterNode(PyTestArguments node, TContext ctx) 
            {
                owner.EnterNodeTestArguments(node, ctx);
            }
            protected override void ExitNode(PyTestArguments node, TContext ctx) 
            {
                owner.ExitNodeTestArguments(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestDelStatNewLine hooks. The NewLine and SemiColon node types have separate
        /// delegates, so each reaches only its own set of provider methods.
        /// </summary>
        private class TestDelStatNewLineDelegate: AstDelegate<PyTestDelStatNewLine, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestDelStatNewLineDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestDelStatNewLine node, TContext ctx) 
            {
                // Example: visiting a PyTestDelStatNewLine calls VisitTestDelStatNewLine, never
                // VisitTestDelStatSemiColon, even if the provider treats both alike.
                owner.VisitTestDelStatNewLine(node, ctx);
            }
            protected override void BeforeChildren(PyTestDelStatNewLine node, TContext ctx) 
            {
                owner.BeforeChildrenTestDelStatNewLine(node, ctx);
            }
            protected override void AfterChildren(PyTestDelStatNewLine node, TContext ctx) 
            {
                owner.AfterChildrenTestDelStatNewLine(node, ctx);
            }
            protected override void EnterNode(PyTestDelStatNewLine node, TContext ctx) 
            {
                owner.EnterNodeTestDelStatNewLine(node, ctx);
            }
            protected override void ExitNode(PyTestDelStatNewLine node, TContext ctx) 
            {
                owner.ExitNodeTestDelStatNewLine(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestDelStatSemiColon hooks to the provider methods ending in
        /// TestDelStatSemiColon.
        /// </summary>
        private class TestDelStatSemiColonDelegate: AstDelegate<PyTestDelStatSemiColon, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestDelStatSemiColonDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestDelStatSemiColon node, TContext ctx) 
            {
                owner.VisitTestDelStatSemiColon(node, ctx);
            }
            protected override void BeforeChildren(PyTestDelStatSemiColon node, TContext ctx) 
            {
                owner.BeforeChildrenTestDelStatSemiColon(node, ctx);
            }
            protected override void AfterChildren(PyTestDelStatSemiColon node, TContext ctx) 
            {
                owner.AfterChildrenTestDelStatSemiColon(node, ctx);
            }
            protected override void EnterNode(PyTestDelStatSemiColon node, TContext ctx) 
            {
                owner.EnterNodeTestDelStatSemiColon(node, ctx);
            }
            protected override void ExitNode(PyTestDelStatSemiColon node, TContext ctx) 
            {
                owner.ExitNodeTestDelStatSemiColon(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestTPrimaryDot hooks. Each of the TestTPrimary node types below has its own
        /// delegate and its own set of provider methods.
        /// </summary>
        private class TestTPrimaryDotDelegate: AstDelegate<PyTestTPrimaryDot, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestTPrimaryDotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestTPrimaryDot node, TContext ctx) 
            {
                owner.VisitTestTPrimaryDot(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPrimaryDot node, TContext ctx) 
            {
                owner.BeforeChildrenTestTPrimaryDot(node, ctx);
            }
            protected override void AfterChildren(PyTestTPrimaryDot node, TContext ctx) 
            {
                owner.AfterChildrenTestTPrimaryDot(node, ctx);
            }
            protected override void EnterNode(PyTestTPrimaryDot node, TContext ctx) 
            {
                owner.EnterNodeTestTPrimaryDot(node, ctx);
            }
            protected override void ExitNode(PyTestTPrimaryDot node, TContext ctx) 
            {
                owner.ExitNodeTestTPrimaryDot(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestTPrimaryDotNameComma hooks to the provider's TestTPrimaryDotNameComma
        /// methods.
        /// </summary>
        private class TestTPrimaryDotNameCommaDelegate: AstDelegate<PyTestTPrimaryDotNameComma, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestTPrimaryDotNameCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestTPrimaryDotNameComma node, TContext ctx) 
            {
                owner.VisitTestTPrimaryDotNameComma(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPrimaryDotNameComma node, TContext ctx) 
            {
                owner.BeforeChildrenTestTPrimaryDotNameComma(node, ctx);
            }
            protected override void AfterChildren(PyTestTPrimaryDotNameComma node, TContext ctx) 
            {
                owner.AfterChildrenTestTPrimaryDotNameComma(node, ctx);
            }
            protected override void EnterNode(PyTestTPrimaryDotNameComma node, TContext ctx) 
            {
                owner.EnterNodeTestTPrimaryDotNameComma(node, ctx);
            }
            protected override void ExitNode(PyTestTPrimaryDotNameComma node, TContext ctx) 
            {
                owner.ExitNodeTestTPrimaryDotNameComma(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestTPrimarySuffixDot hooks to the provider's TestTPrimarySuffixDot methods.
        /// </summary>
        private class TestTPrimarySuffixDotDelegate: AstDelegate<PyTestTPrimarySuffixDot, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestTPrimarySuffixDotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestTPrimarySuffixDot node, TContext ctx) 
            {
                owner.VisitTestTPrimarySuffixDot(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPrimarySuffixDot node, TContext ctx) 
            {
                owner.BeforeChildrenTestTPrimarySuffixDot(node, ctx);
            }
            protected override void AfterChildren(PyTestTPrimarySuffixDot node, TContext ctx) 
            {
                owner.AfterChildrenTestTPrimarySuffixDot(node, ctx);
            }
            protected override void EnterNode(PyTestTPrimarySuffixDot node, TContext ctx) 
            {
                owner.EnterNodeTestTPrimarySuffixDot(node, ctx);
            }
            protected override void ExitNode(PyTestTPrimarySuffixDot node, TContext ctx) 
            {
                owner.ExitNodeTestTPrimarySuffixDot(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTestTPSDotNameLpar hooks to the provider methods ending in
        /// TestTPSDotNameLpar, keeping the node type's name as it stands.
        /// </summary>
        private class TestTPSDotNameLparDelegate: AstDelegate<PyTestTPSDotNameLpar, TContext> 
        {
            readonly PyDelegateProvider<TContext> owner;

            public TestTPSDotNameLparDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTestTPSDotNameLpar node, TContext ctx) 
            {
                owner.VisitTestTPSDotNameLpar(node, ctx);
            }
            protected override void BeforeChildren(PyTestTPSDotNameLpar node, TContext ctx) 
            {
                owner.BeforeChildrenTestTPSDotNameLpar(node, ctx);
            }
            protected override void AfterChildren(PyTestTPSDotNameLpar node, TContext ctx) 
            {
                owner.AfterChildrenTestTPSDotNameLpar(node, ctx);
            }
            protected override void EnterNode(PyTestTPSDotNameLpar node, TContext ctx) 
            {
                owner.EnterNodeTestTPSDotNameLpar(node, ctx);
            }
            protected override void ExitNode(PyTestTPSDotNameLpar node, TContext ctx) 
            {
                // As in every delegate here, the call passes node and ctx unchanged and returns
                // nothing, so the provider method owns all handling for this node type.
                owner.ExitNodeTestTPSDotNameLpar(node, ctx);
            }
        }
    }

}
