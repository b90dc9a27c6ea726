// ScalaVisitor.cs

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    [DelegateProviderRoot]
    public abstract partial class SclDelegateProvider<TContext>
        : DelegateProviderBase<TContext>
    {
        private partial class EnumeratorClauseBraceDelegate
            : AstDelegate<SclEnumeratorClauseBrace, TContext>
        {
            /// <summary>
            /// Hands the brace form of the enumerator clause to the owning provider's
            /// EnterNodeEnumeratorClauseBrace with the same node and context, so any entry
            /// behaviour for this node type is written on the provider, not in this delegate.
            /// </summary>
            protected override void EnterNode(SclEnumeratorClauseBrace node, TContext ctx)
            {
                owner.EnterNodeEnumeratorClauseBrace(node, ctx);
            }

            /// <summary>
            /// Mirrors the entry hook: the exit call goes to the owner's
            /// ExitNodeEnumeratorClauseBrace with the node and context unchanged, so anything the
            /// provider stored on entry, in ctx or in its own fields, is still reachable here.
            /// </summary>
            protected override void ExitNode(SclEnumeratorClauseBrace node, TContext ctx)
            {
                owner.ExitNodeEnumeratorClauseBrace(node, ctx);
            }
        }

        /// <summary>
        /// Routes each traversal hook for SclEnumeratorClausePar nodes to the same-named method on
        /// the owning provider. The delegate holds no state but the owner reference, so all
        /// behaviour and any per-traversal data live in the provider or in ctx.
        /// </summary>
        private class EnumeratorClauseParDelegate
            : AstDelegate<SclEnumeratorClausePar, TContext>
        {
            /// <summary>
            /// Set once by the constructor and readonly after that, so every hook of one delegate
            /// instance reaches the same provider. Nothing checks it for null, so a null owner
            /// would make the first hook call throw NullReferenceException.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that carries the hook methods, plus the visitor request. The
            /// request goes only to the AstDelegate base; the provider is kept for forwarding.
            /// </summary>
            public EnumeratorClauseParDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each override is a one-line relay whose target name is the hook name plus the
            /// node-type suffix, here Visit plus EnumeratorClausePar. Renaming a provider method
            /// therefore means renaming the call here as well.
            /// </summary>
            protected override void Visit(SclEnumeratorClausePar node, TContext ctx)
            {
                owner.VisitEnumeratorClausePar(node, ctx);
            }

            /// <summary>
            /// The node and ctx are passed through untouched; the delegate neither reads nor
            /// replaces them, so whatever the provider does to ctx is what the next hook sees.
            /// </summary>
            protected override void BeforeChildren(SclEnumeratorClausePar node, TContext ctx)
            {
                owner.BeforeChildrenEnumeratorClausePar(node, ctx);
            }

            protected override void AfterChildren(SclEnumeratorClausePar node, TContext ctx)
            {
                owner.AfterChildrenEnumeratorClausePar(node, ctx);
            }

            protected override void EnterNode(SclEnumeratorClausePar node, TContext ctx)
            {
                owner.EnterNodeEnumeratorClausePar(node, ctx);
            }

            protected override void ExitNode(SclEnumeratorClausePar node, TContext ctx)
            {
                owner.ExitNodeEnumeratorClausePar(node, ctx);
            }
        }

        /// <summary>
        /// Binds the relay pattern to SclForExpr1. The base's type argument fixes the node type,
        /// and each of the five overrides calls the owner method named by the hook followed by
        /// ForExpr1.
        /// </summary>
        private class ForExpr1Delegate : AstDelegate<SclForExpr1, TContext>
        {
            /// <summary>
            /// Reference to the enclosing provider. Because this is a nested class, it may call any
            /// member of SclDelegateProvider&lt;TContext&gt;, whatever that member's access level.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Same shape as every other delegate constructor in this provider: the owner is stored
            /// and the request is handed to the base.
            /// </summary>
            public ForExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclForExpr1 node, TContext ctx)
            {
                owner.VisitForExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclForExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenForExpr1(node, ctx);
            }

            protected override void AfterChildren(SclForExpr1 node, TContext ctx)
            {
                owner.AfterChildrenForExpr1(node, ctx);
            }

            /// <summary>
            /// Entry and exit are forwarded separately from BeforeChildren and AfterChildren, so
            /// the provider has distinct points at which to act on a for-expression node besides
            /// Visit. Nothing in this class fixes which of them fire or in what order.
            /// </summary>
            protected override void EnterNode(SclForExpr1 node, TContext ctx)
            {
                owner.EnterNodeForExpr1(node, ctx);
            }

            protected override void ExitNode(SclForExpr1 node, TContext ctx)
            {
                owner.ExitNodeForExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays the five hooks of SclElseClause nodes to the provider methods suffixed
        /// ElseClause; the delegate adds no logic, so a change in else-clause handling belongs on
        /// the provider.
        /// </summary>
        private class ElseClauseDelegate : AstDelegate<SclElseClause, TContext>
        {
            /// <summary>
            /// Same readonly owner rule as the other delegates: assigned only in the constructor,
            /// and never replaced during a traversal.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public ElseClauseDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Example of the name mapping: a Visit on an else-clause node n becomes
            /// owner.VisitElseClause(n, ctx), and no return value comes back, because every hook
            /// here is void.
            /// </summary>
            protected override void Visit(SclElseClause node, TContext ctx)
            {
                owner.VisitElseClause(node, ctx);
            }

            protected override void BeforeChildren(SclElseClause node, TContext ctx)
            {
                owner.BeforeChildrenElseClause(node, ctx);
            }

            protected override void AfterChildren(SclElseClause node, TContext ctx)
            {
                owner.AfterChildrenElseClause(node, ctx);
            }

            protected override void EnterNode(SclElseClause node, TContext ctx)
            {
                owner.EnterNodeElseClause(node, ctx);
            }

            protected override void ExitNode(SclElseClause node, TContext ctx)
            {
                owner.ExitNodeElseClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SclIfExpr1 nodes. Like its siblings, it keeps the provider it was built
        /// with and forwards each hook with the identical node and context.
        /// </summary>
        private class IfExpr1Delegate : AstDelegate<SclIfExpr1, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider argument must be the instance whose IfExpr1 hook methods should run,
            /// since every override dereferences it.
            /// </summary>
            public IfExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclIfExpr1 node, TContext ctx)
            {
                owner.VisitIfExpr1(node, ctx);
            }

            /// <summary>
            /// BeforeChildren on an if-expression node n calls owner.BeforeChildrenIfExpr1(n, ctx);
            /// the matching AfterChildren call below uses the AfterChildren prefix in the same way.
            /// </summary>
            protected override void BeforeChildren(SclIfExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenIfExpr1(node, ctx);
            }

            protected override void AfterChildren(SclIfExpr1 node, TContext ctx)
            {
                owner.AfterChildrenIfExpr1(node, ctx);
            }

            protected override void EnterNode(SclIfExpr1 node, TContext ctx)
            {
                owner.EnterNodeIfExpr1(node, ctx);
            }

            protected override void ExitNode(SclIfExpr1 node, TContext ctx)
            {
                owner.ExitNodeIfExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclExpr1PostfixAscription nodes; the Expr1PostfixAscription suffix is
        /// appended to each hook name to pick the provider method.
        /// </summary>
        private class Expr1PostfixAscriptionDelegate
            : AstDelegate<SclExpr1PostfixAscription, TContext>
        {
            /// <summary>
            /// Holds the provider used by every override below; this field is the delegate's only
            /// state.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public Expr1PostfixAscriptionDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit without a guard or a fallback: any exception thrown by the provider
            /// method propagates to whoever invoked this hook.
            /// </summary>
            protected override void Visit(SclExpr1PostfixAscription node, TContext ctx)
            {
                owner.VisitExpr1PostfixAscription(node, ctx);
            }

            protected override void BeforeChildren(SclExpr1PostfixAscription node, TContext ctx)
            {
                owner.BeforeChildrenExpr1PostfixAscription(node, ctx);
            }

            protected override void AfterChildren(SclExpr1PostfixAscription node, TContext ctx)
            {
                owner.AfterChildrenExpr1PostfixAscription(node, ctx);
            }

            protected override void EnterNode(SclExpr1PostfixAscription node, TContext ctx)
            {
                owner.EnterNodeExpr1PostfixAscription(node, ctx);
            }

            protected override void ExitNode(SclExpr1PostfixAscription node, TContext ctx)
            {
                owner.ExitNodeExpr1PostfixAscription(node, ctx);
            }
        }

        /// <summary>
        /// Same relay for SclExpr1PostfixExpr nodes. Changing the signature of any of the five
        /// matching provider methods breaks this class at compile time, which keeps the two sides
        /// in step.
        /// </summary>
        private class Expr1PostfixExprDelegate : AstDelegate<SclExpr1PostfixExpr, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is consumed only by the AstDelegate base constructor and is not kept by
            /// this class.
            /// </summary>
            public Expr1PostfixExprDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclExpr1PostfixExpr node, TContext ctx)
            {
                owner.VisitExpr1PostfixExpr(node, ctx);
            }

            /// <summary>
            /// The context instance is shared with the provider by reference passing, so TContext
            /// values that are reference types can be mutated by the provider between hooks.
            /// </summary>
            protected override void BeforeChildren(SclExpr1PostfixExpr node, TContext ctx)
            {
                owner.BeforeChildrenExpr1PostfixExpr(node, ctx);
            }

            protected override void AfterChildren(SclExpr1PostfixExpr node, TContext ctx)
            {
                owner.AfterChildrenExpr1PostfixExpr(node, ctx);
            }

            protected override void EnterNode(SclExpr1PostfixExpr node, TContext ctx)
            {
                owner.EnterNodeExpr1PostfixExpr(node, ctx);
            }

            protected override void ExitNode(SclExpr1PostfixExpr node, TContext ctx)
            {
                owner.ExitNodeExpr1PostfixExpr(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclExpr1PostfixMatch nodes to the provider methods ending in
        /// Expr1PostfixMatch, following the same five-way forwarding as the other delegates.
        /// </summary>
        private class Expr1PostfixMatchDelegate : AstDelegate<SclExpr1PostfixMatch, TContext>
        {
            /// <summary>
            /// Readonly owner reference; one instance of this delegate always talks to one
            /// provider.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public Expr1PostfixMatchDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclExpr1PostfixMatch node, TContext ctx)
            {
                owner.VisitExpr1PostfixMatch(node, ctx);
            }

            protected override void BeforeChildren(SclExpr1PostfixMatch node, TContext ctx)
            {
                owner.BeforeChildrenExpr1PostfixMatch(node, ctx);
            }

            protected override void AfterChildren(SclExpr1PostfixMatch node, TContext ctx)
            {
                owner.AfterChildrenExpr1PostfixMatch(node, ctx);
            }

            /// <summary>
            /// Entry and exit each make exactly one call, so the provider sees one EnterNode and
            /// one ExitNode call per invocation of these hooks.
            /// </summary>
            protected override void EnterNode(SclExpr1PostfixMatch node, TContext ctx)
            {
                owner.EnterNodeExpr1PostfixMatch(node, ctx);
            }

            protected override void ExitNode(SclExpr1PostfixMatch node, TContext ctx)
            {
                owner.ExitNodeExpr1PostfixMatch(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclArgAssignExpr1 nodes; the delegate does not inspect the node, so
        /// every node of this type reaches the provider, whatever it holds.
        /// </summary>
        private class ArgAssignExpr1Delegate : AstDelegate<SclArgAssignExpr1, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to the base, in that order only because
            /// base-constructor arguments are evaluated before the body runs.
            /// </summary>
            public ArgAssignExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on node n calls owner.VisitArgAssignExpr1(n, ctx) and returns as soon as that
            /// call does.
            /// </summary>
            protected override void Visit(SclArgAssignExpr1 node, TContext ctx)
            {
                owner.VisitArgAssignExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclArgAssignExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenArgAssignExpr1(node, ctx);
            }

            protected override void AfterChildren(SclArgAssignExpr1 node, TContext ctx)
            {
                owner.AfterChildrenArgAssignExpr1(node, ctx);
            }

            protected override void EnterNode(SclArgAssignExpr1 node, TContext ctx)
            {
                owner.EnterNodeArgAssignExpr1(node, ctx);
            }

            protected override void ExitNode(SclArgAssignExpr1 node, TContext ctx)
            {
                owner.ExitNodeArgAssignExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclDoExpr1 nodes to the provider methods with the DoExpr1 suffix.
        /// </summary>
        private class DoExpr1Delegate : AstDelegate<SclDoExpr1, TContext>
        {
            /// <summary>
            /// The only field; without it the overrides would have no provider to call.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public DoExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclDoExpr1 node, TContext ctx)
            {
                owner.VisitDoExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclDoExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenDoExpr1(node, ctx);
            }

            /// <summary>
            /// AfterChildren is forwarded as-is; any post-processing of a do-expression after its
            /// children lives in AfterChildrenDoExpr1 on the provider.
            /// </summary>
            protected override void AfterChildren(SclDoExpr1 node, TContext ctx)
            {
                owner.AfterChildrenDoExpr1(node, ctx);
            }

            protected override void EnterNode(SclDoExpr1 node, TContext ctx)
            {
                owner.EnterNodeDoExpr1(node, ctx);
            }

            protected override void ExitNode(SclDoExpr1 node, TContext ctx)
            {
                owner.ExitNodeDoExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclIdAssignExpr1 nodes; as with the other delegates, the node type
        /// named in the base's type argument is the only type these overrides accept.
        /// </summary>
        private class IdAssignExpr1Delegate : AstDelegate<SclIdAssignExpr1, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Expects the owning provider and the request; neither is validated here.
            /// </summary>
            public IdAssignExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclIdAssignExpr1 node, TContext ctx)
            {
                owner.VisitIdAssignExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclIdAssignExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenIdAssignExpr1(node, ctx);
            }

            protected override void AfterChildren(SclIdAssignExpr1 node, TContext ctx)
            {
                owner.AfterChildrenIdAssignExpr1(node, ctx);
            }

            /// <summary>
            /// EnterNode on node n calls owner.EnterNodeIdAssignExpr1(n, ctx); the exit hook below
            /// pairs with it through the ExitNode prefix.
            /// </summary>
            protected override void EnterNode(SclIdAssignExpr1 node, TContext ctx)
            {
                owner.EnterNodeIdAssignExpr1(node, ctx);
            }

            protected override void ExitNode(SclIdAssignExpr1 node, TContext ctx)
            {
                owner.ExitNodeIdAssignExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclReturnExpr1 nodes. The delegate only forwards calls, so any
        /// return-specific handling is written on the provider.
        /// </summary>
        private class ReturnExpr1Delegate : AstDelegate<SclReturnExpr1, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by all five overrides.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public ReturnExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A single forwarding call; the delegate adds no behaviour before or after it.
            /// </summary>
            protected override void Visit(SclReturnExpr1 node, TContext ctx)
            {
                owner.VisitReturnExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclReturnExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenReturnExpr1(node, ctx);
            }

            protected override void AfterChildren(SclReturnExpr1 node, TContext ctx)
            {
                owner.AfterChildrenReturnExpr1(node, ctx);
            }

            protected override void EnterNode(SclReturnExpr1 node, TContext ctx)
            {
                owner.EnterNodeReturnExpr1(node, ctx);
            }

            protected override void ExitNode(SclReturnExpr1 node, TContext ctx)
            {
                owner.ExitNodeReturnExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclThrowExpr1 nodes to the provider's ThrowExpr1-suffixed methods.
        /// </summary>
        private class ThrowExpr1Delegate : AstDelegate<SclThrowExpr1, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction contract as the sibling delegates: the owner is kept, and the
            /// request goes to the base.
            /// </summary>
            public ThrowExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclThrowExpr1 node, TContext ctx)
            {
                owner.VisitThrowExpr1(node, ctx);
            }

            /// <summary>
            /// BeforeChildren on a throw-expression node n calls owner.BeforeChildrenThrowExpr1(n,
            /// ctx) and nothing else.
            /// </summary>
            protected override void BeforeChildren(SclThrowExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenThrowExpr1(node, ctx);
            }

            protected override void AfterChildren(SclThrowExpr1 node, TContext ctx)
            {
                owner.AfterChildrenThrowExpr1(node, ctx);
            }

            protected override void EnterNode(SclThrowExpr1 node, TContext ctx)
            {
                owner.EnterNodeThrowExpr1(node, ctx);
            }

            protected override void ExitNode(SclThrowExpr1 node, TContext ctx)
            {
                owner.ExitNodeThrowExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclWhileExpr1 nodes, with the WhileExpr1 suffix appended to each hook
        /// name.
        /// </summary>
        private class WhileExpr1Delegate : AstDelegate<SclWhileExpr1, TContext>
        {
            /// <summary>
            /// Assigned once; the readonly modifier stops any later code in this class from
            /// pointing it at another provider.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public WhileExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclWhileExpr1 node, TContext ctx)
            {
                owner.VisitWhileExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclWhileExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenWhileExpr1(node, ctx);
            }

            protected override void AfterChildren(SclWhileExpr1 node, TContext ctx)
            {
                owner.AfterChildrenWhileExpr1(node, ctx);
            }

            /// <summary>
            /// Entry and exit are forwarded independently, so the provider can do matching setup in
            /// EnterNodeWhileExpr1 and teardown in ExitNodeWhileExpr1.
            /// </summary>
            protected override void EnterNode(SclWhileExpr1 node, TContext ctx)
            {
                owner.EnterNodeWhileExpr1(node, ctx);
            }

            protected override void ExitNode(SclWhileExpr1 node, TContext ctx)
            {
                owner.ExitNodeWhileExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclCatchClause nodes to the provider methods ending in CatchClause.
        /// </summary>
        private class CatchClauseDelegate : AstDelegate<SclCatchClause, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner passed here decides which implementation of the CatchClause hooks runs,
            /// since SclDelegateProvider is abstract and concrete providers supply the behaviour.
            /// </summary>
            public CatchClauseDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on a catch-clause node n calls owner.VisitCatchClause(n, ctx).
            /// </summary>
            protected override void Visit(SclCatchClause node, TContext ctx)
            {
                owner.VisitCatchClause(node, ctx);
            }

            protected override void BeforeChildren(SclCatchClause node, TContext ctx)
            {
                owner.BeforeChildrenCatchClause(node, ctx);
            }

            protected override void AfterChildren(SclCatchClause node, TContext ctx)
            {
                owner.AfterChildrenCatchClause(node, ctx);
            }

            protected override void EnterNode(SclCatchClause node, TContext ctx)
            {
                owner.EnterNodeCatchClause(node, ctx);
            }

            protected override void ExitNode(SclCatchClause node, TContext ctx)
            {
                owner.ExitNodeCatchClause(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclFinallyClause nodes; together with the catch, try and try-clause
        /// delegates nearby, it gives each part of a try construct its own set of provider hooks.
        /// </summary>
        private class FinallyClauseDelegate : AstDelegate<SclFinallyClause, TContext>
        {
            /// <summary>
            /// Provider reference; the delegate keeps nothing else.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public FinallyClauseDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclFinallyClause node, TContext ctx)
            {
                owner.VisitFinallyClause(node, ctx);
            }

            protected override void BeforeChildren(SclFinallyClause node, TContext ctx)
            {
                owner.BeforeChildrenFinallyClause(node, ctx);
            }

            /// <summary>
            /// The after-children hook is a plain pass-through to AfterChildrenFinallyClause.
            /// </summary>
            protected override void AfterChildren(SclFinallyClause node, TContext ctx)
            {
                owner.AfterChildrenFinallyClause(node, ctx);
            }

            protected override void EnterNode(SclFinallyClause node, TContext ctx)
            {
                owner.EnterNodeFinallyClause(node, ctx);
            }

            protected override void ExitNode(SclFinallyClause node, TContext ctx)
            {
                owner.ExitNodeFinallyClause(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclTryExpr1 nodes to the TryExpr1-suffixed provider methods.
        /// </summary>
        private class TryExpr1Delegate : AstDelegate<SclTryExpr1, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and hands the request to AstDelegate.
            /// </summary>
            public TryExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclTryExpr1 node, TContext ctx)
            {
                owner.VisitTryExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclTryExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenTryExpr1(node, ctx);
            }

            protected override void AfterChildren(SclTryExpr1 node, TContext ctx)
            {
                owner.AfterChildrenTryExpr1(node, ctx);
            }

            /// <summary>
            /// EnterNode on node n calls owner.EnterNodeTryExpr1(n, ctx); the provider can use this
            /// and ExitNodeTryExpr1 to bracket the try expression's parts.
            /// </summary>
            protected override void EnterNode(SclTryExpr1 node, TContext ctx)
            {
                owner.EnterNodeTryExpr1(node, ctx);
            }

            protected override void ExitNode(SclTryExpr1 node, TContext ctx)
            {
                owner.ExitNodeTryExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclTryClauseBlock nodes; this is a separate delegate from the
        /// TryClauseExpr one below, so the two node types can be handled differently on the
        /// provider.
        /// </summary>
        private class TryClauseBlockDelegate : AstDelegate<SclTryClauseBlock, TContext>
        {
            /// <summary>
            /// Readonly owner, fixed at construction.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public TryClauseBlockDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on node n calls owner.VisitTryClauseBlock(n, ctx).
            /// </summary>
            protected override void Visit(SclTryClauseBlock node, TContext ctx)
            {
                owner.VisitTryClauseBlock(node, ctx);
            }

            protected override void BeforeChildren(SclTryClauseBlock node, TContext ctx)
            {
                owner.BeforeChildrenTryClauseBlock(node, ctx);
            }

            protected override void AfterChildren(SclTryClauseBlock node, TContext ctx)
            {
                owner.AfterChildrenTryClauseBlock(node, ctx);
            }

            protected override void EnterNode(SclTryClauseBlock node, TContext ctx)
            {
                owner.EnterNodeTryClauseBlock(node, ctx);
            }

            protected override void ExitNode(SclTryClauseBlock node, TContext ctx)
            {
                owner.ExitNodeTryClauseBlock(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclTryClauseExpr nodes with the TryClauseExpr suffix.
        /// </summary>
        private class TryClauseExprDelegate : AstDelegate<SclTryClauseExpr, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Same constructor contract as TryClauseBlockDelegate: the provider is kept and the
            /// request goes to the base.
            /// </summary>
            public TryClauseExprDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclTryClauseExpr node, TContext ctx)
            {
                owner.VisitTryClauseExpr(node, ctx);
            }

            /// <summary>
            /// BeforeChildren on node n calls owner.BeforeChildrenTryClauseExpr(n, ctx), leaving
            /// both arguments unchanged.
            /// </summary>
            protected override void BeforeChildren(SclTryClauseExpr node, TContext ctx)
            {
                owner.BeforeChildrenTryClauseExpr(node, ctx);
            }

            protected override void AfterChildren(SclTryClauseExpr node, TContext ctx)
            {
                owner.AfterChildrenTryClauseExpr(node, ctx);
            }

            protected override void EnterNode(SclTryClauseExpr node, TContext ctx)
            {
                owner.EnterNodeTryClauseExpr(node, ctx);
            }

            protected override void ExitNode(SclTryClauseExpr node, TContext ctx)
            {
                owner.ExitNodeTryClauseExpr(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclExprLambdaBindings nodes to the provider's
        /// ExprLambdaBindings-suffixed methods.
        /// </summary>
        private class ExprLambdaBindingsDelegate : AstDelegate<SclExprLambdaBindings, TContext>
        {
            /// <summary>
            /// Only state of the delegate; all five overrides dereference it.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public ExprLambdaBindingsDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards the bindings-lambda node directly, with no filtering by the node's
            /// contents.
            /// </summary>
            protected override void Visit(SclExprLambdaBindings node, TContext ctx)
            {
                owner.VisitExprLambdaBindings(node, ctx);
            }

            protected override void BeforeChildren(SclExprLambdaBindings node, TContext ctx)
            {
                owner.BeforeChildrenExprLambdaBindings(node, ctx);
            }

            protected override void AfterChildren(SclExprLambdaBindings node, TContext ctx)
            {
                owner.AfterChildrenExprLambdaBindings(node, ctx);
            }

            protected override void EnterNode(SclExprLambdaBindings node, TContext ctx)
            {
                owner.EnterNodeExprLambdaBindings(node, ctx);
            }

            protected override void ExitNode(SclExprLambdaBindings node, TContext ctx)
            {
                owner.ExitNodeExprLambdaBindings(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclExprLambdaId nodes; this is one of three lambda delegates, alongside
        /// Bindings and Underscore, and each of them maps to its own provider methods.
        /// </summary>
        private class ExprLambdaIdDelegate : AstDelegate<SclExprLambdaId, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner given here must implement the ExprLambdaId hooks that the overrides call.
            /// </summary>
            public ExprLambdaIdDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclExprLambdaId node, TContext ctx)
            {
                owner.VisitExprLambdaId(node, ctx);
            }

            protected override void BeforeChildren(SclExprLambdaId node, TContext ctx)
            {
                owner.BeforeChildrenExprLambdaId(node, ctx);
            }

            protected override void AfterChildren(SclExprLambdaId node, TContext ctx)
            {
                owner.AfterChildrenExprLambdaId(node, ctx);
            }

            /// <summary>
            /// EnterNode on node n calls owner.EnterNodeExprLambdaId(n, ctx).
            /// </summary>
            protected override void EnterNode(SclExprLambdaId node, TContext ctx)
            {
                owner.EnterNodeExprLambdaId(node, ctx);
            }

            protected override void ExitNode(SclExprLambdaId node, TContext ctx)
            {
                owner.ExitNodeExprLambdaId(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclExprLambdaUnderscore nodes to the provider methods with the
        /// ExprLambdaUnderscore suffix.
        /// </summary>
        private class ExprLambdaUnderscoreDelegate
            : AstDelegate<SclExprLambdaUnderscore, TContext>
        {
            /// <summary>
            /// Readonly provider reference, shared by every hook of this instance.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public ExprLambdaUnderscoreDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclExprLambdaUnderscore node, TContext ctx)
            {
                owner.VisitExprLambdaUnderscore(node, ctx);
            }

            protected override void BeforeChildren(SclExprLambdaUnderscore node, TContext ctx)
            {
                owner.BeforeChildrenExprLambdaUnderscore(node, ctx);
            }

            /// <summary>
            /// AfterChildren is passed straight to AfterChildrenExprLambdaUnderscore with no extra
            /// work.
            /// </summary>
            protected override void AfterChildren(SclExprLambdaUnderscore node, TContext ctx)
            {
                owner.AfterChildrenExprLambdaUnderscore(node, ctx);
            }

            protected override void EnterNode(SclExprLambdaUnderscore node, TContext ctx)
            {
                owner.EnterNodeExprLambdaUnderscore(node, ctx);
            }

            protected override void ExitNode(SclExprLambdaUnderscore node, TContext ctx)
            {
                owner.ExitNodeExprLambdaUnderscore(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclExprExpr1 nodes; the ExprExpr1 suffix selects the provider methods.
        /// </summary>
        private class ExprExpr1Delegate : AstDelegate<SclExprExpr1, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner and passes the request to the base, as every delegate here does.
            /// </summary>
            public ExprExpr1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclExprExpr1 node, TContext ctx)
            {
                owner.VisitExprExpr1(node, ctx);
            }

            protected override void BeforeChildren(SclExprExpr1 node, TContext ctx)
            {
                owner.BeforeChildrenExprExpr1(node, ctx);
            }

            protected override void AfterChildren(SclExprExpr1 node, TContext ctx)
            {
                owner.AfterChildrenExprExpr1(node, ctx);
            }

            /// <summary>
            /// EnterNode on node n calls owner.EnterNodeExprExpr1(n, ctx); ExitNode below mirrors
            /// it.
            /// </summary>
            protected override void EnterNode(SclExprExpr1 node, TContext ctx)
            {
                owner.EnterNodeExprExpr1(node, ctx);
            }

            protected override void ExitNode(SclExprExpr1 node, TContext ctx)
            {
                owner.ExitNodeExprExpr1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclGeneratorGuard nodes to the GeneratorGuard-suffixed provider
        /// methods.
        /// </summary>
        private class GeneratorGuardDelegate : AstDelegate<SclGeneratorGuard, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider supplied here receives every guard-node hook from this instance.
            /// </summary>
            public GeneratorGuardDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on node n calls owner.VisitGeneratorGuard(n, ctx).
            /// </summary>
            protected override void Visit(SclGeneratorGuard node, TContext ctx)
            {
                owner.VisitGeneratorGuard(node, ctx);
            }

            protected override void BeforeChildren(SclGeneratorGuard node, TContext ctx)
            {
                owner.BeforeChildrenGeneratorGuard(node, ctx);
            }

            protected override void AfterChildren(SclGeneratorGuard node, TContext ctx)
            {
                owner.AfterChildrenGeneratorGuard(node, ctx);
            }

            protected override void EnterNode(SclGeneratorGuard node, TContext ctx)
            {
                owner.EnterNodeGeneratorGuard(node, ctx);
            }

            protected override void ExitNode(SclGeneratorGuard node, TContext ctx)
            {
                owner.ExitNodeGeneratorGuard(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclGeneratorPattern1 nodes, with GeneratorPattern1 appended to each
        /// hook name.
        /// </summary>
        private class GeneratorPattern1Delegate : AstDelegate<SclGeneratorPattern1, TContext>
        {
            /// <summary>
            /// Set once in the constructor; the readonly field guarantees it is never swapped.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public GeneratorPattern1Delegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclGeneratorPattern1 node, TContext ctx)
            {
                owner.VisitGeneratorPattern1(node, ctx);
            }

            /// <summary>
            /// BeforeChildren is forwarded unchanged to BeforeChildrenGeneratorPattern1.
            /// </summary>
            protected override void BeforeChildren(SclGeneratorPattern1 node, TContext ctx)
            {
                owner.BeforeChildrenGeneratorPattern1(node, ctx);
            }

            protected override void AfterChildren(SclGeneratorPattern1 node, TContext ctx)
            {
                owner.AfterChildrenGeneratorPattern1(node, ctx);
            }

            protected override void EnterNode(SclGeneratorPattern1 node, TContext ctx)
            {
                owner.EnterNodeGeneratorPattern1(node, ctx);
            }

            protected override void ExitNode(SclGeneratorPattern1 node, TContext ctx)
            {
                owner.ExitNodeGeneratorPattern1(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclBitNot nodes; this delegate and the Negative, Not and Positive
        /// delegates below follow the same pattern, one per prefix node type.
        /// </summary>
        private class BitNotDelegate : AstDelegate<SclBitNot, TContext>
        {
            /// <summary>
            /// Provider reference used by each BitNot hook.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public BitNotDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on a bit-not node n calls owner.VisitBitNot(n, ctx).
            /// </summary>
            protected override void Visit(SclBitNot node, TContext ctx)
            {
                owner.VisitBitNot(node, ctx);
            }

            protected override void BeforeChildren(SclBitNot node, TContext ctx)
            {
                owner.BeforeChildrenBitNot(node, ctx);
            }

            protected override void AfterChildren(SclBitNot node, TContext ctx)
            {
                owner.AfterChildrenBitNot(node, ctx);
            }

            protected override void EnterNode(SclBitNot node, TContext ctx)
            {
                owner.EnterNodeBitNot(node, ctx);
            }

            protected override void ExitNode(SclBitNot node, TContext ctx)
            {
                owner.ExitNodeBitNot(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclNegative nodes to the provider methods ending in Negative.
        /// </summary>
        private class NegativeDelegate : AstDelegate<SclNegative, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request is handled only by the base.
            /// </summary>
            public NegativeDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclNegative node, TContext ctx)
            {
                owner.VisitNegative(node, ctx);
            }

            protected override void BeforeChildren(SclNegative node, TContext ctx)
            {
                owner.BeforeChildrenNegative(node, ctx);
            }

            /// <summary>
            /// AfterChildren calls AfterChildrenNegative with the same node and ctx.
            /// </summary>
            protected override void AfterChildren(SclNegative node, TContext ctx)
            {
                owner.AfterChildrenNegative(node, ctx);
            }

            protected override void EnterNode(SclNegative node, TContext ctx)
            {
                owner.EnterNodeNegative(node, ctx);
            }

            protected override void ExitNode(SclNegative node, TContext ctx)
            {
                owner.ExitNodeNegative(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclNot nodes; its constructor takes the same two arguments as the
        /// others, written on one line.
        /// </summary>
        private class NotDelegate : AstDelegate<SclNot, TContext>
        {
            /// <summary>
            /// Readonly owner, the sole state of the delegate.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            public NotDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclNot node, TContext ctx)
            {
                owner.VisitNot(node, ctx);
            }

            protected override void BeforeChildren(SclNot node, TContext ctx)
            {
                owner.BeforeChildrenNot(node, ctx);
            }

            protected override void AfterChildren(SclNot node, TContext ctx)
            {
                owner.AfterChildrenNot(node, ctx);
            }

            /// <summary>
            /// EnterNode on node n calls owner.EnterNodeNot(n, ctx).
            /// </summary>
            protected override void EnterNode(SclNot node, TContext ctx)
            {
                owner.EnterNodeNot(node, ctx);
            }

            protected override void ExitNode(SclNot node, TContext ctx)
            {
                owner.ExitNodeNot(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SclPositive nodes to the Positive-suffixed provider methods.
        /// </summary>
        private class PositiveDelegate : AstDelegate<SclPositive, TContext>
        {
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider given here must be non-null for any hook below to succeed.
            /// </summary>
            public PositiveDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SclPositive node, TContext ctx)
            {
                owner.VisitPositive(node, ctx);
            }

            protected override void BeforeChildren(SclPositive node, TContext ctx)
            {
                owner.BeforeChildrenPositive(node, ctx);
            }

            /// <summary>
            /// AfterChildren goes straight to AfterChildrenPositive.
            /// </summary>
            protected override void AfterChildren(SclPositive node, TContext ctx)
            {
                owner.AfterChildrenPositive(node, ctx);
            }

            protected override void EnterNode(SclPositive node, TContext ctx)
            {
                owner.EnterNodePositive(node, ctx);
            }

            protected override void ExitNode(SclPositive node, TContext ctx)
            {
                owner.ExitNodePositive(node, ctx);
            }
        }

        private partial class PrefixSimpleExprDelegate : AstDelegate<SclPrefixSimpleExpr, TContext>
        {
            /// <summary>
            /// Provider reference for the prefix simple-expression delegate; it is assigned only in
            /// the constructor below.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner and passes the request to the AstDelegate base, as the other
            /// delegates do.
            /// </summary>
            public PrefixSimpleExprDelegate(
                SclDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on node n calls owner.VisitPrefixSimpleExpr(n, ctx); this is the only hook
            /// that this class overrides.
            /// </summary>
            protected override void Visit(SclPrefixSimpleExpr node, TContext ctx)
            {
                owner.VisitPrefixSimpleExpr(node, ctx);
            }
        }
    }
}
