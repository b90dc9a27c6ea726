/*
 * Adapts the visitor framework's per-node callbacks to named hook methods on JSDelegateProvider,
 * with one nested delegate class per JavaScript node type, from JSNot through JSYieldStat. Each
 * delegate subclasses AstDelegate for its node type and keeps a reference to the provider that
 * owns it. Each overridden traversal hook calls the provider method whose name is the hook name
 * followed by the node name. No delegate keeps state beyond that owner reference, and none
 * inspects the node or the context. When and in what order the hooks fire is decided by
 * AstDelegate, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST
{
    public abstract partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {

        private partial class NotDelegate : AstDelegate<JSNot, TContext>
        {
            /// <summary>
            /// NotDelegate is partial, and this part overrides only these four hooks; each passes
            /// the JSNot node and context straight to the matching owner method.
            /// </summary>
            protected override void BeforeChildren(JSNot node, TContext ctx)
            {
                // Because the call forwards unchanged, any before-children work for JSNot nodes
                // belongs in the provider's BeforeChildrenNot and not in this class.
                owner.BeforeChildrenNot(node, ctx);
            }
            protected override void AfterChildren(JSNot node, TContext ctx)
            {
                // The same pass-through applies once the children have been handled.
                owner.AfterChildrenNot(node, ctx);
            }
            protected override void EnterNode(JSNot node, TContext ctx)
            {
                // Entering and exiting the node are forwarded as hooks separate from the before-
                // and after-children ones, so the provider can react at each point on its own.
                owner.EnterNodeNot(node, ctx);
            }
            protected override void ExitNode(JSNot node, TContext ctx)
            {
                owner.ExitNodeNot(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSBitNot nodes. Unlike the NotDelegate part above, this one class declares its
        /// owner field, its constructor and a Visit override together.
        /// </summary>
        private class BitNotDelegate : AstDelegate<JSBitNot, TContext>
        {
            /// <summary>
            /// Readonly and assigned only in the constructor, so the delegate stays bound to the
            /// provider that created it for its whole life.
            /// </summary>
            private readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// The visitor request goes to the AstDelegate base. The owner is stored with no null
            /// check, so a null owner would only surface as a NullReferenceException at the first
            /// forwarded callback.
            /// </summary>
            public BitNotDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node goes to VisitBitNot with nothing added before or after the call.
            /// </summary>
            protected override void Visit(JSBitNot node, TContext ctx)
            {
                owner.VisitBitNot(node, ctx);
            }
            protected override void BeforeChildren(JSBitNot node, TContext ctx)
            {
                owner.BeforeChildrenBitNot(node, ctx);
            }
            protected override void AfterChildren(JSBitNot node, TContext ctx)
            {
                owner.AfterChildrenBitNot(node, ctx);
            }
            protected override void EnterNode(JSBitNot node, TContext ctx)
            {
                owner.EnterNodeBitNot(node, ctx);
            }
            protected override void ExitNode(JSBitNot node, TContext ctx)
            {
                owner.ExitNodeBitNot(node, ctx);
            }
        }

        /// <summary>
        /// JSSpread nodes follow the same five-hook pattern, and each hook is a one-line call to
        /// the Spread-suffixed owner method.
        /// </summary>
        private class SpreadDelegate : AstDelegate<JSSpread, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Built in the same way as BitNotDelegate: the request goes to the base and the owner
            /// is kept for forwarding.
            /// </summary>
            public SpreadDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The hook names called here are bound at compile time, so renaming a provider method
            /// means changing this call as well.
            /// </summary>
            protected override void Visit(JSSpread node, TContext ctx)
            {
                owner.VisitSpread(node, ctx);
            }
            protected override void BeforeChildren(JSSpread node, TContext ctx)
            {
                owner.BeforeChildrenSpread(node, ctx);
            }
            protected override void AfterChildren(JSSpread node, TContext ctx)
            {
                owner.AfterChildrenSpread(node, ctx);
            }
            protected override void EnterNode(JSSpread node, TContext ctx)
            {
                owner.EnterNodeSpread(node, ctx);
            }
            protected override void ExitNode(JSSpread node, TContext ctx)
            {
                owner.ExitNodeSpread(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSVarDeclarationKeyword nodes to the owner's VarDeclarationKeyword hooks.
        /// </summary>
        private class VarDeclarationKeywordDelegate : AstDelegate<JSVarDeclarationKeyword, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public VarDeclarationKeywordDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit only delegates; this class never reads the keyword node itself.
            /// </summary>
            protected override void Visit(JSVarDeclarationKeyword node, TContext ctx)
            {
                owner.VisitVarDeclarationKeyword(node, ctx);
            }
            protected override void BeforeChildren(JSVarDeclarationKeyword node, TContext ctx)
            {
                owner.BeforeChildrenVarDeclarationKeyword(node, ctx);
            }
            protected override void AfterChildren(JSVarDeclarationKeyword node, TContext ctx)
            {
                owner.AfterChildrenVarDeclarationKeyword(node, ctx);
            }
            protected override void EnterNode(JSVarDeclarationKeyword node, TContext ctx)
            {
                owner.EnterNodeVarDeclarationKeyword(node, ctx);
            }
            protected override void ExitNode(JSVarDeclarationKeyword node, TContext ctx)
            {
                owner.ExitNodeVarDeclarationKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSVarDeclarator nodes to the owner's VarDeclarator hooks in the same way.
        /// </summary>
        private class VarDeclaratorDelegate : AstDelegate<JSVarDeclarator, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public VarDeclaratorDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// As in every delegate here, the context object is handed on untouched, so any state
            /// it carries is owned by the provider's hook.
            /// </summary>
            protected override void Visit(JSVarDeclarator node, TContext ctx)
            {
                owner.VisitVarDeclarator(node, ctx);
            }
            protected override void BeforeChildren(JSVarDeclarator node, TContext ctx)
            {
                owner.BeforeChildrenVarDeclarator(node, ctx);
            }
            protected override void AfterChildren(JSVarDeclarator node, TContext ctx)
            {
                owner.AfterChildrenVarDeclarator(node, ctx);
            }
            protected override void EnterNode(JSVarDeclarator node, TContext ctx)
            {
                owner.EnterNodeVarDeclarator(node, ctx);
            }
            protected override void ExitNode(JSVarDeclarator node, TContext ctx)
            {
                owner.ExitNodeVarDeclarator(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSVarInit nodes to the owner's VarInit hooks.
        /// </summary>
        private class VarInitDelegate : AstDelegate<JSVarInit, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public VarInitDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The single Visit callback maps one to one onto VisitVarInit.
            /// </summary>
            protected override void Visit(JSVarInit node, TContext ctx)
            {
                owner.VisitVarInit(node, ctx);
            }
            protected override void BeforeChildren(JSVarInit node, TContext ctx)
            {
                owner.BeforeChildrenVarInit(node, ctx);
            }
            protected override void AfterChildren(JSVarInit node, TContext ctx)
            {
                owner.AfterChildrenVarInit(node, ctx);
            }
            protected override void EnterNode(JSVarInit node, TContext ctx)
            {
                owner.EnterNodeVarInit(node, ctx);
            }
            protected override void ExitNode(JSVarInit node, TContext ctx)
            {
                owner.ExitNodeVarInit(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSVarStat nodes to the owner's VarStat hooks.
        /// </summary>
        private class VarStatDelegate : AstDelegate<JSVarStat, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public VarStatDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(JSVarStat node, TContext ctx)
            {
                owner.VisitVarStat(node, ctx);
            }
            /// <summary>
            /// The before-children and after-children calls bracket the node's children, as laid
            /// out by the base class.
            /// </summary>
            protected override void BeforeChildren(JSVarStat node, TContext ctx)
            {
                owner.BeforeChildrenVarStat(node, ctx);
            }
            protected override void AfterChildren(JSVarStat node, TContext ctx)
            {
                owner.AfterChildrenVarStat(node, ctx);
            }
            protected override void EnterNode(JSVarStat node, TContext ctx)
            {
                owner.EnterNodeVarStat(node, ctx);
            }
            protected override void ExitNode(JSVarStat node, TContext ctx)
            {
                owner.ExitNodeVarStat(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSVoidExpr nodes to the owner's VoidExpr hooks.
        /// </summary>
        private class VoidExprDelegate : AstDelegate<JSVoidExpr, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public VoidExprDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Adding a node type means copying this shape: a field, a constructor and five
            /// overrides, each calling an owner method with the matching suffix.
            /// </summary>
            protected override void Visit(JSVoidExpr node, TContext ctx)
            {
                owner.VisitVoidExpr(node, ctx);
            }
            protected override void BeforeChildren(JSVoidExpr node, TContext ctx)
            {
                owner.BeforeChildrenVoidExpr(node, ctx);
            }
            protected override void AfterChildren(JSVoidExpr node, TContext ctx)
            {
                owner.AfterChildrenVoidExpr(node, ctx);
            }
            protected override void EnterNode(JSVoidExpr node, TContext ctx)
            {
                owner.EnterNodeVoidExpr(node, ctx);
            }
            protected override void ExitNode(JSVoidExpr node, TContext ctx)
            {
                owner.ExitNodeVoidExpr(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSWhile loop nodes to the owner's While hooks.
        /// </summary>
        private class WhileDelegate : AstDelegate<JSWhile, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public WhileDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards the loop node as a whole; its child parts are reached only through
            /// the base traversal, not by this class.
            /// </summary>
            protected override void Visit(JSWhile node, TContext ctx)
            {
                owner.VisitWhile(node, ctx);
            }
            protected override void BeforeChildren(JSWhile node, TContext ctx)
            {
                owner.BeforeChildrenWhile(node, ctx);
            }
            protected override void AfterChildren(JSWhile node, TContext ctx)
            {
                owner.AfterChildrenWhile(node, ctx);
            }
            protected override void EnterNode(JSWhile node, TContext ctx)
            {
                owner.EnterNodeWhile(node, ctx);
            }
            protected override void ExitNode(JSWhile node, TContext ctx)
            {
                owner.ExitNodeWhile(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSWith nodes to the owner's With hooks.
        /// </summary>
        private class WithDelegate : AstDelegate<JSWith, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public WithDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// A pure pass-through to VisitWith, like every Visit override in these delegates.
            /// </summary>
            protected override void Visit(JSWith node, TContext ctx)
            {
                owner.VisitWith(node, ctx);
            }
            protected override void BeforeChildren(JSWith node, TContext ctx)
            {
                owner.BeforeChildrenWith(node, ctx);
            }
            protected override void AfterChildren(JSWith node, TContext ctx)
            {
                owner.AfterChildrenWith(node, ctx);
            }
            protected override void EnterNode(JSWith node, TContext ctx)
            {
                owner.EnterNodeWith(node, ctx);
            }
            protected override void ExitNode(JSWith node, TContext ctx)
            {
                owner.ExitNodeWith(node, ctx);
            }
        }

        /// <summary>
        /// Routes JSYieldStat nodes to the owner's YieldStat hooks, the last node type handled by
        /// this group of delegates.
        /// </summary>
        private class YieldStatDelegate : AstDelegate<JSYieldStat, TContext>
        {
            private readonly JSDelegateProvider<TContext> owner;
            public YieldStatDelegate(JSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node and context go to VisitYieldStat unchanged.
            /// </summary>
            protected override void Visit(JSYieldStat node, TContext ctx)
            {
                owner.VisitYieldStat(node, ctx);
            }
            protected override void BeforeChildren(JSYieldStat node, TContext ctx)
            {
                owner.BeforeChildrenYieldStat(node, ctx);
            }
            protected override void AfterChildren(JSYieldStat node, TContext ctx)
            {
                owner.AfterChildrenYieldStat(node, ctx);
            }
            protected override void EnterNode(JSYieldStat node, TContext ctx)
            {
                owner.EnterNodeYieldStat(node, ctx);
            }
            protected override void ExitNode(JSYieldStat node, TContext ctx)
            {
                // The exit hook is the final forward for this node type; whatever cleanup it needs
                // lives in ExitNodeYieldStat on the provider.
                owner.ExitNodeYieldStat(node, ctx);
            }
        }
    }
}
