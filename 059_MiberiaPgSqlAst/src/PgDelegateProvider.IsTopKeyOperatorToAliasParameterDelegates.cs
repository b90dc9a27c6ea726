/*
 * Routes traversal of PostgreSQL-specific AST nodes back to the enclosing PgDelegateProvider. Each
 * nested delegate is an AstDelegate typed to one node class and holds the provider that created
 * it. It forwards its five overridden hooks (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode) to the provider method named by that hook followed by the node name. The delegates
 * keep no state beyond that provider reference and pass the node and context through unchanged.
 * All behaviour therefore lives in the provider's methods and in the AstDelegate base, which
 * decides when each hook runs. Because the delegates are nested, the provider methods they call
 * may be private members of the provider.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    [DelegateProviderBase.DelegateProviderRootAttribute(1, 426)]
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class IsBelowOperatorDelegate : AstDelegate<PgIsBelowOperator, TContext>
        {
            /// <summary>
            /// The provider whose IsBelowOperator methods receive every call. It is readonly and
            /// set only by the constructor, so a delegate stays bound to one provider for its
            /// lifetime. PgDelegateProvider is abstract, so the object held here is always an
            /// instance of some concrete subclass.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// The visitor request is handed unchanged to the AstDelegate base and is not read
            /// here. A null owner is not rejected: it is stored, and the first hook to run then
            /// fails with a NullReferenceException.
            /// </summary>
            public IsBelowOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgIsBelowOperator node, TContext ctx)
            {
                // The base's generic parameter already types the node as PgIsBelowOperator, so the
                // provider method gets it without a cast, and ctx is passed on exactly as
                // received.
                owner.VisitIsBelowOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgIsBelowOperator node, TContext ctx)
            {
                // Each hook maps to the provider method that joins the hook name with the node
                // name, here BeforeChildren plus IsBelowOperator. Renaming a node type or a hook
                // means renaming the matching provider method in step.
                owner.BeforeChildrenIsBelowOperator(node,  ctx);
            }

            protected override void AfterChildren(PgIsBelowOperator node, TContext ctx)
            {
                owner.AfterChildrenIsBelowOperator(node,  ctx);
            }

            protected override void EnterNode(PgIsBelowOperator node, TContext ctx)
            {
                owner.EnterNodeIsBelowOperator(node,  ctx);
            }

            protected override void ExitNode(PgIsBelowOperator node, TContext ctx)
            {
                owner.ExitNodeIsBelowOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate bound to PgIsTopKeyOperator nodes. Because it is declared inside the generic
        /// provider, each closed PgDelegateProvider&lt;TContext&gt; gets its own version of this
        /// type, sharing the same TContext.
        /// </summary>
        private class IsTopKeyOperatorDelegate : AstDelegate<PgIsTopKeyOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public IsTopKeyOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgIsTopKeyOperator node, TContext ctx)
            {
                // If TContext is a value type, ctx is copied at each call. Changes the provider
                // makes to a struct context inside this hook therefore do not reach the caller.
                owner.VisitIsTopKeyOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgIsTopKeyOperator node, TContext ctx)
            {
                owner.BeforeChildrenIsTopKeyOperator(node,  ctx);
            }

            protected override void AfterChildren(PgIsTopKeyOperator node, TContext ctx)
            {
                owner.AfterChildrenIsTopKeyOperator(node,  ctx);
            }

            protected override void EnterNode(PgIsTopKeyOperator node, TContext ctx)
            {
                owner.EnterNodeIsTopKeyOperator(node,  ctx);
            }

            protected override void ExitNode(PgIsTopKeyOperator node, TContext ctx)
            {
                owner.ExitNodeIsTopKeyOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Adapter for PgLeftContainedOperator nodes that adds no logic of its own. What a
        /// traversal does at such a node is decided by the provider's LeftContainedOperator methods
        /// and by when the base class invokes each hook.
        /// </summary>
        private class LeftContainedOperatorDelegate : AstDelegate<PgLeftContainedOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public LeftContainedOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgLeftContainedOperator node, TContext ctx)
            {
                // Every hook returns void, so any result of handling this node has to be kept by
                // the provider, either in ctx or in its own fields.
                owner.VisitLeftContainedOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgLeftContainedOperator node, TContext ctx)
            {
                owner.BeforeChildrenLeftContainedOperator(node,  ctx);
            }

            protected override void AfterChildren(PgLeftContainedOperator node, TContext ctx)
            {
                owner.AfterChildrenLeftContainedOperator(node,  ctx);
            }

            protected override void EnterNode(PgLeftContainedOperator node, TContext ctx)
            {
                owner.EnterNodeLeftContainedOperator(node,  ctx);
            }

            protected override void ExitNode(PgLeftContainedOperator node, TContext ctx)
            {
                owner.ExitNodeLeftContainedOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Routes PgMatchInsensitiveOperator nodes to the provider. The overrides are protected, so
        /// they are reached through the AstDelegate base rather than called directly by the
        /// provider.
        /// </summary>
        private class MatchInsensitiveOperatorDelegate : AstDelegate<PgMatchInsensitiveOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public MatchInsensitiveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgMatchInsensitiveOperator node, TContext ctx)
            {
                // The call goes through the stored owner rather than through this, so the hook
                // sees and changes the state of the provider instance that created the delegate.
                owner.VisitMatchInsensitiveOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgMatchInsensitiveOperator node, TContext ctx)
            {
                owner.BeforeChildrenMatchInsensitiveOperator(node,  ctx);
            }

            protected override void AfterChildren(PgMatchInsensitiveOperator node, TContext ctx)
            {
                owner.AfterChildrenMatchInsensitiveOperator(node,  ctx);
            }

            protected override void EnterNode(PgMatchInsensitiveOperator node, TContext ctx)
            {
                owner.EnterNodeMatchInsensitiveOperator(node,  ctx);
            }

            protected override void ExitNode(PgMatchInsensitiveOperator node, TContext ctx)
            {
                owner.ExitNodeMatchInsensitiveOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Forwarder for PgMatchQueryOperator nodes, built like its siblings: one owner field, one
        /// constructor and five one-line hooks.
        /// </summary>
        private class MatchQueryOperatorDelegate : AstDelegate<PgMatchQueryOperator, TContext>
        {
            /// <summary>
            /// Delegates given the same provider share it through this reference. State the
            /// provider keeps is therefore visible to the hooks of every node type they forward.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public MatchQueryOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgMatchQueryOperator node, TContext ctx)
            {
                owner.VisitMatchQueryOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgMatchQueryOperator node, TContext ctx)
            {
                owner.BeforeChildrenMatchQueryOperator(node,  ctx);
            }

            protected override void AfterChildren(PgMatchQueryOperator node, TContext ctx)
            {
                owner.AfterChildrenMatchQueryOperator(node,  ctx);
            }

            protected override void EnterNode(PgMatchQueryOperator node, TContext ctx)
            {
                owner.EnterNodeMatchQueryOperator(node,  ctx);
            }

            protected override void ExitNode(PgMatchQueryOperator node, TContext ctx)
            {
                owner.ExitNodeMatchQueryOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Pairs PgMatchSensitiveOperator nodes with the provider's MatchSensitiveOperator methods.
        /// It differs from MatchInsensitiveOperatorDelegate only in the node type and the method
        /// names it uses, so the two must be kept in step when either node class changes.
        /// </summary>
        private class MatchSensitiveOperatorDelegate : AstDelegate<PgMatchSensitiveOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public MatchSensitiveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgMatchSensitiveOperator node, TContext ctx)
            {
                owner.VisitMatchSensitiveOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgMatchSensitiveOperator node, TContext ctx)
            {
                owner.BeforeChildrenMatchSensitiveOperator(node,  ctx);
            }

            protected override void AfterChildren(PgMatchSensitiveOperator node, TContext ctx)
            {
                // AfterChildren forwards the same node and ctx it is given. Nothing is cached
                // since BeforeChildren, so a provider that needs data gathered earlier must keep
                // it in ctx or in its own fields.
                owner.AfterChildrenMatchSensitiveOperator(node,  ctx);
            }

            protected override void EnterNode(PgMatchSensitiveOperator node, TContext ctx)
            {
                owner.EnterNodeMatchSensitiveOperator(node,  ctx);
            }

            protected override void ExitNode(PgMatchSensitiveOperator node, TContext ctx)
            {
                owner.ExitNodeMatchSensitiveOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgNotMatchInsensitiveOperator nodes. The negated form has its own node
        /// type, so it gets its own delegate and provider methods instead of sharing those of
        /// MatchInsensitiveOperatorDelegate.
        /// </summary>
        private class NotMatchInsensitiveOperatorDelegate : AstDelegate<PgNotMatchInsensitiveOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public NotMatchInsensitiveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgNotMatchInsensitiveOperator node, TContext ctx)
            {
                // Visit forwards to VisitNotMatchInsensitiveOperator. The provider cannot tell
                // from the call which delegate made it, only from the node's static type.
                owner.VisitNotMatchInsensitiveOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgNotMatchInsensitiveOperator node, TContext ctx)
            {
                owner.BeforeChildrenNotMatchInsensitiveOperator(node,  ctx);
            }

            protected override void AfterChildren(PgNotMatchInsensitiveOperator node, TContext ctx)
            {
                owner.AfterChildrenNotMatchInsensitiveOperator(node,  ctx);
            }

            protected override void EnterNode(PgNotMatchInsensitiveOperator node, TContext ctx)
            {
                owner.EnterNodeNotMatchInsensitiveOperator(node,  ctx);
            }

            protected override void ExitNode(PgNotMatchInsensitiveOperator node, TContext ctx)
            {
                owner.ExitNodeNotMatchInsensitiveOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Bound to PgNotMatchSensitiveOperator. Each override forwards to the provider method
        /// whose name is the hook name followed by NotMatchSensitiveOperator.
        /// </summary>
        private class NotMatchSensitiveOperatorDelegate : AstDelegate<PgNotMatchSensitiveOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public NotMatchSensitiveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgNotMatchSensitiveOperator node, TContext ctx)
            {
                owner.VisitNotMatchSensitiveOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgNotMatchSensitiveOperator node, TContext ctx)
            {
                owner.BeforeChildrenNotMatchSensitiveOperator(node,  ctx);
            }

            protected override void AfterChildren(PgNotMatchSensitiveOperator node, TContext ctx)
            {
                owner.AfterChildrenNotMatchSensitiveOperator(node,  ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are forwarded independently of BeforeChildren and
            /// AfterChildren. The delegate makes no link between the two pairs, and their relative
            /// order comes from the base class alone.
            /// </summary>
            protected override void EnterNode(PgNotMatchSensitiveOperator node, TContext ctx)
            {
                owner.EnterNodeNotMatchSensitiveOperator(node,  ctx);
            }

            protected override void ExitNode(PgNotMatchSensitiveOperator node, TContext ctx)
            {
                owner.ExitNodeNotMatchSensitiveOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Forwards each hook for PgObjectIntersectOperator nodes to the provider's method of the
        /// matching name, adding nothing before or after the call.
        /// </summary>
        private class ObjectIntersectOperatorDelegate : AstDelegate<PgObjectIntersectOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Only a PgDelegateProvider can be passed as owner, since the methods called are
            /// members of that type and not of SqlDelegateProvider.
            /// </summary>
            public ObjectIntersectOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgObjectIntersectOperator node, TContext ctx)
            {
                owner.VisitObjectIntersectOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgObjectIntersectOperator node, TContext ctx)
            {
                owner.BeforeChildrenObjectIntersectOperator(node,  ctx);
            }

            protected override void AfterChildren(PgObjectIntersectOperator node, TContext ctx)
            {
                owner.AfterChildrenObjectIntersectOperator(node,  ctx);
            }

            protected override void EnterNode(PgObjectIntersectOperator node, TContext ctx)
            {
                owner.EnterNodeObjectIntersectOperator(node,  ctx);
            }

            protected override void ExitNode(PgObjectIntersectOperator node, TContext ctx)
            {
                owner.ExitNodeObjectIntersectOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgPathAnyItemOperator nodes. Its hooks neither catch nor wrap anything
        /// around the forwarded call.
        /// </summary>
        private class PathAnyItemOperatorDelegate : AstDelegate<PgPathAnyItemOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public PathAnyItemOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgPathAnyItemOperator node, TContext ctx)
            {
                // An exception thrown by VisitPathAnyItemOperator leaves this hook unchanged and
                // propagates to whatever in the base class invoked Visit.
                owner.VisitPathAnyItemOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgPathAnyItemOperator node, TContext ctx)
            {
                owner.BeforeChildrenPathAnyItemOperator(node,  ctx);
            }

            protected override void AfterChildren(PgPathAnyItemOperator node, TContext ctx)
            {
                owner.AfterChildrenPathAnyItemOperator(node,  ctx);
            }

            protected override void EnterNode(PgPathAnyItemOperator node, TContext ctx)
            {
                owner.EnterNodePathAnyItemOperator(node,  ctx);
            }

            protected override void ExitNode(PgPathAnyItemOperator node, TContext ctx)
            {
                owner.ExitNodePathAnyItemOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Forwarder for PgPathCheckOperator nodes. Like the others it keeps the request only
        /// through its base and never consults it when forwarding.
        /// </summary>
        private class PathCheckOperatorDelegate : AstDelegate<PgPathCheckOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public PathCheckOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgPathCheckOperator node, TContext ctx)
            {
                owner.VisitPathCheckOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgPathCheckOperator node, TContext ctx)
            {
                owner.BeforeChildrenPathCheckOperator(node,  ctx);
            }

            protected override void AfterChildren(PgPathCheckOperator node, TContext ctx)
            {
                // AfterChildrenPathCheckOperator receives the node itself, not a copy, so changes
                // the provider makes to the node are seen by later hooks on the same node.
                owner.AfterChildrenPathCheckOperator(node,  ctx);
            }

            protected override void EnterNode(PgPathCheckOperator node, TContext ctx)
            {
                owner.EnterNodePathCheckOperator(node,  ctx);
            }

            protected override void ExitNode(PgPathCheckOperator node, TContext ctx)
            {
                owner.ExitNodePathCheckOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Counterpart of LeftContainedOperatorDelegate for PgRightContainedOperator nodes. The two
        /// share no code, so a change to the forwarding pattern has to be made in both.
        /// </summary>
        private class RightContainedOperatorDelegate : AstDelegate<PgRightContainedOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public RightContainedOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgRightContainedOperator node, TContext ctx)
            {
                // Forwards to VisitRightContainedOperator with the node and ctx unchanged.
                owner.VisitRightContainedOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgRightContainedOperator node, TContext ctx)
            {
                owner.BeforeChildrenRightContainedOperator(node,  ctx);
            }

            protected override void AfterChildren(PgRightContainedOperator node, TContext ctx)
            {
                owner.AfterChildrenRightContainedOperator(node,  ctx);
            }

            protected override void EnterNode(PgRightContainedOperator node, TContext ctx)
            {
                owner.EnterNodeRightContainedOperator(node,  ctx);
            }

            protected override void ExitNode(PgRightContainedOperator node, TContext ctx)
            {
                owner.ExitNodeRightContainedOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Routes PgStrictAboveOperator nodes. Its name and its provider method names mirror
        /// StrictBelowOperatorDelegate, and the two are otherwise identical.
        /// </summary>
        private class StrictAboveOperatorDelegate : AstDelegate<PgStrictAboveOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public StrictAboveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgStrictAboveOperator node, TContext ctx)
            {
                owner.VisitStrictAboveOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgStrictAboveOperator node, TContext ctx)
            {
                owner.BeforeChildrenStrictAboveOperator(node,  ctx);
            }

            protected override void AfterChildren(PgStrictAboveOperator node, TContext ctx)
            {
                owner.AfterChildrenStrictAboveOperator(node,  ctx);
            }

            protected override void EnterNode(PgStrictAboveOperator node, TContext ctx)
            {
                // Pass-through to EnterNodeStrictAboveOperator. Whether the hook fires once per
                // node or more often is set by the base class, not here.
                owner.EnterNodeStrictAboveOperator(node,  ctx);
            }

            protected override void ExitNode(PgStrictAboveOperator node, TContext ctx)
            {
                owner.ExitNodeStrictAboveOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgStrictBelowOperator nodes that forwards all five hooks to the provider's
        /// StrictBelowOperator methods.
        /// </summary>
        private class StrictBelowOperatorDelegate : AstDelegate<PgStrictBelowOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public StrictBelowOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Only the owner is stored; the node and ctx come in with each call, so one
                // delegate can serve many nodes and contexts in turn.
                this.owner = owner;
            }

            protected override void Visit(PgStrictBelowOperator node, TContext ctx)
            {
                owner.VisitStrictBelowOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgStrictBelowOperator node, TContext ctx)
            {
                owner.BeforeChildrenStrictBelowOperator(node,  ctx);
            }

            protected override void AfterChildren(PgStrictBelowOperator node, TContext ctx)
            {
                owner.AfterChildrenStrictBelowOperator(node,  ctx);
            }

            protected override void EnterNode(PgStrictBelowOperator node, TContext ctx)
            {
                owner.EnterNodeStrictBelowOperator(node,  ctx);
            }

            protected override void ExitNode(PgStrictBelowOperator node, TContext ctx)
            {
                owner.ExitNodeStrictBelowOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Forwards hooks for PgSubNetLeftEqualOperator nodes. Its mirror for the right-hand form
        /// is SubNetRightEqualOperatorDelegate, which follows the same pattern.
        /// </summary>
        private class SubNetLeftEqualOperatorDelegate : AstDelegate<PgSubNetLeftEqualOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public SubNetLeftEqualOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgSubNetLeftEqualOperator node, TContext ctx)
            {
                // Calls VisitSubNetLeftEqualOperator on the provider. No check is made that the
                // node is non-null before passing it on.
                owner.VisitSubNetLeftEqualOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgSubNetLeftEqualOperator node, TContext ctx)
            {
                owner.BeforeChildrenSubNetLeftEqualOperator(node,  ctx);
            }

            protected override void AfterChildren(PgSubNetLeftEqualOperator node, TContext ctx)
            {
                owner.AfterChildrenSubNetLeftEqualOperator(node,  ctx);
            }

            protected override void EnterNode(PgSubNetLeftEqualOperator node, TContext ctx)
            {
                owner.EnterNodeSubNetLeftEqualOperator(node,  ctx);
            }

            protected override void ExitNode(PgSubNetLeftEqualOperator node, TContext ctx)
            {
                owner.ExitNodeSubNetLeftEqualOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgSubNetRightEqualOperator nodes that adds nothing beyond forwarding to the
        /// provider's SubNetRightEqualOperator methods.
        /// </summary>
        private class SubNetRightEqualOperatorDelegate : AstDelegate<PgSubNetRightEqualOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public SubNetRightEqualOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgSubNetRightEqualOperator node, TContext ctx)
            {
                owner.VisitSubNetRightEqualOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgSubNetRightEqualOperator node, TContext ctx)
            {
                owner.BeforeChildrenSubNetRightEqualOperator(node,  ctx);
            }

            protected override void AfterChildren(PgSubNetRightEqualOperator node, TContext ctx)
            {
                owner.AfterChildrenSubNetRightEqualOperator(node,  ctx);
            }

            protected override void EnterNode(PgSubNetRightEqualOperator node, TContext ctx)
            {
                // EnterNode is passed straight to EnterNodeSubNetRightEqualOperator, with ctx
                // handed over as received.
                owner.EnterNodeSubNetRightEqualOperator(node,  ctx);
            }

            protected override void ExitNode(PgSubNetRightEqualOperator node, TContext ctx)
            {
                owner.ExitNodeSubNetRightEqualOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Handles PgUserDefinedOperation nodes. Because the node name ends in Operation, the
        /// provider methods it calls end in UserDefinedOperation, not in Operator as most of its
        /// siblings do.
        /// </summary>
        private class UserDefinedOperationDelegate : AstDelegate<PgUserDefinedOperation, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public UserDefinedOperationDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgUserDefinedOperation node, TContext ctx)
            {
                // Forwards to VisitUserDefinedOperation. Any distinction between different
                // user-defined operations has to be drawn by the provider from the node's own
                // data.
                owner.VisitUserDefinedOperation(node,  ctx);
            }

            protected override void BeforeChildren(PgUserDefinedOperation node, TContext ctx)
            {
                owner.BeforeChildrenUserDefinedOperation(node,  ctx);
            }

            protected override void AfterChildren(PgUserDefinedOperation node, TContext ctx)
            {
                owner.AfterChildrenUserDefinedOperation(node,  ctx);
            }

            protected override void EnterNode(PgUserDefinedOperation node, TContext ctx)
            {
                owner.EnterNodeUserDefinedOperation(node,  ctx);
            }

            protected override void ExitNode(PgUserDefinedOperation node, TContext ctx)
            {
                owner.ExitNodeUserDefinedOperation(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgAbsoluteOperator nodes that forwards each hook to the provider's
        /// AbsoluteOperator method of the same hook name.
        /// </summary>
        private class AbsoluteOperatorDelegate : AstDelegate<PgAbsoluteOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public AbsoluteOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgAbsoluteOperator node, TContext ctx)
            {
                owner.VisitAbsoluteOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgAbsoluteOperator node, TContext ctx)
            {
                owner.BeforeChildrenAbsoluteOperator(node,  ctx);
            }

            protected override void AfterChildren(PgAbsoluteOperator node, TContext ctx)
            {
                // AfterChildrenAbsoluteOperator gets the same node instance the earlier hooks
                // received for this visit.
                owner.AfterChildrenAbsoluteOperator(node,  ctx);
            }

            protected override void EnterNode(PgAbsoluteOperator node, TContext ctx)
            {
                owner.EnterNodeAbsoluteOperator(node,  ctx);
            }

            protected override void ExitNode(PgAbsoluteOperator node, TContext ctx)
            {
                owner.ExitNodeAbsoluteOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Routes PgCenterPointOperator nodes to the provider's CenterPointOperator methods and
        /// keeps no per-node data.
        /// </summary>
        private class CenterPointOperatorDelegate : AstDelegate<PgCenterPointOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public CenterPointOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCenterPointOperator node, TContext ctx)
            {
                // The provider method's return type is void, so the delegate has nothing to hand
                // back to the base class.
                owner.VisitCenterPointOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgCenterPointOperator node, TContext ctx)
            {
                owner.BeforeChildrenCenterPointOperator(node,  ctx);
            }

            protected override void AfterChildren(PgCenterPointOperator node, TContext ctx)
            {
                owner.AfterChildrenCenterPointOperator(node,  ctx);
            }

            protected override void EnterNode(PgCenterPointOperator node, TContext ctx)
            {
                owner.EnterNodeCenterPointOperator(node,  ctx);
            }

            protected override void ExitNode(PgCenterPointOperator node, TContext ctx)
            {
                owner.ExitNodeCenterPointOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Forwarder for PgCubeRootOperator nodes. It is shaped like SquareRootOperatorDelegate,
        /// and the two differ only in the node type and the method names.
        /// </summary>
        private class CubeRootOperatorDelegate : AstDelegate<PgCubeRootOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public CubeRootOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCubeRootOperator node, TContext ctx)
            {
                // Passes the node to VisitCubeRootOperator without reading any of its members.
                owner.VisitCubeRootOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgCubeRootOperator node, TContext ctx)
            {
                owner.BeforeChildrenCubeRootOperator(node,  ctx);
            }

            protected override void AfterChildren(PgCubeRootOperator node, TContext ctx)
            {
                owner.AfterChildrenCubeRootOperator(node,  ctx);
            }

            protected override void EnterNode(PgCubeRootOperator node, TContext ctx)
            {
                owner.EnterNodeCubeRootOperator(node,  ctx);
            }

            protected override void ExitNode(PgCubeRootOperator node, TContext ctx)
            {
                owner.ExitNodeCubeRootOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgIsHorizontalOperator nodes. Its sibling IsVerticalOperatorDelegate has
        /// the same layout with Vertical in place of Horizontal.
        /// </summary>
        private class IsHorizontalOperatorDelegate : AstDelegate<PgIsHorizontalOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public IsHorizontalOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgIsHorizontalOperator node, TContext ctx)
            {
                owner.VisitIsHorizontalOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgIsHorizontalOperator node, TContext ctx)
            {
                // Forwards to BeforeChildrenIsHorizontalOperator, keeping the base class's call
                // order intact because the delegate itself calls nothing else.
                owner.BeforeChildrenIsHorizontalOperator(node,  ctx);
            }

            protected override void AfterChildren(PgIsHorizontalOperator node, TContext ctx)
            {
                owner.AfterChildrenIsHorizontalOperator(node,  ctx);
            }

            protected override void EnterNode(PgIsHorizontalOperator node, TContext ctx)
            {
                owner.EnterNodeIsHorizontalOperator(node,  ctx);
            }

            protected override void ExitNode(PgIsHorizontalOperator node, TContext ctx)
            {
                owner.ExitNodeIsHorizontalOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Routes all five hooks of PgIsVerticalOperator nodes to the matching provider methods.
        /// </summary>
        private class IsVerticalOperatorDelegate : AstDelegate<PgIsVerticalOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public IsVerticalOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgIsVerticalOperator node, TContext ctx)
            {
                // Visit hands the node and ctx on to VisitIsVerticalOperator and returns as soon
                // as that call does.
                owner.VisitIsVerticalOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgIsVerticalOperator node, TContext ctx)
            {
                owner.BeforeChildrenIsVerticalOperator(node,  ctx);
            }

            protected override void AfterChildren(PgIsVerticalOperator node, TContext ctx)
            {
                owner.AfterChildrenIsVerticalOperator(node,  ctx);
            }

            protected override void EnterNode(PgIsVerticalOperator node, TContext ctx)
            {
                owner.EnterNodeIsVerticalOperator(node,  ctx);
            }

            protected override void ExitNode(PgIsVerticalOperator node, TContext ctx)
            {
                owner.ExitNodeIsVerticalOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgNegatesQueryOperator nodes. It forwards every hook and alters neither the
        /// node nor the context itself.
        /// </summary>
        private class NegatesQueryOperatorDelegate : AstDelegate<PgNegatesQueryOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public NegatesQueryOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgNegatesQueryOperator node, TContext ctx)
            {
                // Forwards to VisitNegatesQueryOperator. The result of the provider's handling can
                // live only in ctx or in the provider's own state.
                owner.VisitNegatesQueryOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgNegatesQueryOperator node, TContext ctx)
            {
                owner.BeforeChildrenNegatesQueryOperator(node,  ctx);
            }

            protected override void AfterChildren(PgNegatesQueryOperator node, TContext ctx)
            {
                owner.AfterChildrenNegatesQueryOperator(node,  ctx);
            }

            protected override void EnterNode(PgNegatesQueryOperator node, TContext ctx)
            {
                owner.EnterNodeNegatesQueryOperator(node,  ctx);
            }

            protected override void ExitNode(PgNegatesQueryOperator node, TContext ctx)
            {
                owner.ExitNodeNegatesQueryOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Forwards hooks for PgNumberOfPointsOperator nodes to the provider's
        /// NumberOfPointsOperator methods.
        /// </summary>
        private class NumberOfPointsOperatorDelegate : AstDelegate<PgNumberOfPointsOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public NumberOfPointsOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // The constructor only stores the owner, so creating a delegate has no side effect
                // on the provider.
                this.owner = owner;
            }

            protected override void Visit(PgNumberOfPointsOperator node, TContext ctx)
            {
                owner.VisitNumberOfPointsOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgNumberOfPointsOperator node, TContext ctx)
            {
                owner.BeforeChildrenNumberOfPointsOperator(node,  ctx);
            }

            protected override void AfterChildren(PgNumberOfPointsOperator node, TContext ctx)
            {
                owner.AfterChildrenNumberOfPointsOperator(node,  ctx);
            }

            protected override void EnterNode(PgNumberOfPointsOperator node, TContext ctx)
            {
                owner.EnterNodeNumberOfPointsOperator(node,  ctx);
            }

            protected override void ExitNode(PgNumberOfPointsOperator node, TContext ctx)
            {
                owner.ExitNodeNumberOfPointsOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgSquareRootOperator nodes that follows the same owner-plus-forwarding
        /// layout as CubeRootOperatorDelegate.
        /// </summary>
        private class SquareRootOperatorDelegate : AstDelegate<PgSquareRootOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public SquareRootOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgSquareRootOperator node, TContext ctx)
            {
                owner.VisitSquareRootOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgSquareRootOperator node, TContext ctx)
            {
                owner.BeforeChildrenSquareRootOperator(node,  ctx);
            }

            protected override void AfterChildren(PgSquareRootOperator node, TContext ctx)
            {
                owner.AfterChildrenSquareRootOperator(node,  ctx);
            }

            protected override void EnterNode(PgSquareRootOperator node, TContext ctx)
            {
                owner.EnterNodeSquareRootOperator(node,  ctx);
            }

            protected override void ExitNode(PgSquareRootOperator node, TContext ctx)
            {
                // ExitNode forwards to ExitNodeSquareRootOperator. Whether it runs after a failed
                // EnterNode depends on the base class, since no try/finally is used here.
                owner.ExitNodeSquareRootOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Routes PgTotalLengthOperator nodes to the provider's TotalLengthOperator methods, one
        /// call per overridden hook.
        /// </summary>
        private class TotalLengthOperatorDelegate : AstDelegate<PgTotalLengthOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public TotalLengthOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgTotalLengthOperator node, TContext ctx)
            {
                owner.VisitTotalLengthOperator(node,  ctx);
            }

            protected override void BeforeChildren(PgTotalLengthOperator node, TContext ctx)
            {
                owner.BeforeChildrenTotalLengthOperator(node,  ctx);
            }

            protected override void AfterChildren(PgTotalLengthOperator node, TContext ctx)
            {
                // Passes the node and context straight to AfterChildrenTotalLengthOperator.
                owner.AfterChildrenTotalLengthOperator(node,  ctx);
            }

            protected override void EnterNode(PgTotalLengthOperator node, TContext ctx)
            {
                owner.EnterNodeTotalLengthOperator(node,  ctx);
            }

            protected override void ExitNode(PgTotalLengthOperator node, TContext ctx)
            {
                owner.ExitNodeTotalLengthOperator(node,  ctx);
            }
        };

        /// <summary>
        /// Delegate for PgAliasParameter nodes. Although the node is not an operator, it uses the
        /// same forwarding pattern, naming provider methods with the AliasParameter suffix.
        /// </summary>
        private class AliasParameterDelegate : AstDelegate<PgAliasParameter, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public AliasParameterDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Binds the delegate to its provider. Each of the five hooks below calls into this
                // stored instance.
                this.owner = owner;
            }

            protected override void Visit(PgAliasParameter node, TContext ctx)
            {
                // Forwards to VisitAliasParameter. How the alias is read from the node is left to
                // the provider.
                owner.VisitAliasParameter(node,  ctx);
            }

            protected override void BeforeChildren(PgAliasParameter node, TContext ctx)
            {
                owner.BeforeChildrenAliasParameter(node,  ctx);
            }

            protected override void AfterChildren(PgAliasParameter node, TContext ctx)
            {
                owner.AfterChildrenAliasParameter(node,  ctx);
            }

            protected override void EnterNode(PgAliasParameter node, TContext ctx)
            {
                owner.EnterNodeAliasParameter(node,  ctx);
            }

            protected override void ExitNode(PgAliasParameter node, TContext ctx)
            {
                // ExitNodeAliasParameter is the last of the five forwards. Like the others, it
                // adds no logic before or after the provider call.
                owner.ExitNodeAliasParameter(node,  ctx);
            }
        };
    }
}
