/*
 * Routes tree-walk callbacks for SQL syntax-tree nodes back to the enclosing SqlDelegateProvider.
 * The node kinds covered here include restrict options, result offsets, returns clauses, rollback,
 * routine bodies and invocations, savepoints, schema clauses, search clauses and conditions,
 * semicolons and a sequence generator data type option. Each nested delegate closes AstDelegate
 * over one node type, and most of them keep a readonly reference to the provider that created
 * them. Each hook a delegate overrides becomes one call on that provider. The provider method's
 * name is the hook name followed by the node type without its Sql prefix. The delegates keep no
 * traversal state of their own, and when and in what order the hooks fire is decided by the
 * AstDelegate base and the visitor.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class RestrictOptionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRestrictOption, TContext>
        {
            /// <summary>
            /// Forwards the enter hook for a SqlRestrictOption node to the provider's
            /// EnterNodeRestrictOption, passing the node and the traversal context through
            /// unchanged. The delegate adds no logic, so any behaviour for this node kind belongs
            /// in the provider method.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRestrictOption node, TContext ctx)
            {
                owner.EnterNodeRestrictOption(node, ctx);
            }

            /// <summary>
            /// Exit counterpart of the hook above, routed to ExitNodeRestrictOption. Only EnterNode
            /// and ExitNode are overridden in this class body, so Visit and the child hooks for
            /// SqlRestrictOption are left to whatever the AstDelegate base does.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRestrictOption node, TContext ctx)
            {
                owner.ExitNodeRestrictOption(node, ctx);
            }
        }

        /// <summary>
        /// Closes AstDelegate over SqlResultOffsetClause and overrides five hooks (Visit,
        /// BeforeChildren, AfterChildren, EnterNode, ExitNode), each forwarded to a provider method
        /// ending in ResultOffsetClause. The class is private and nested, so only code inside
        /// SqlDelegateProvider can create it.
        /// </summary>
        private class ResultOffsetClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlResultOffsetClause, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded call. Because the field is readonly and set
            /// only in the constructor, one delegate instance cannot switch providers in the middle
            /// of a walk.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the AstDelegate base constructor and is not kept here.
            /// The owner is stored without a null check, so a null owner would only surface as a
            /// NullReferenceException the first time a hook fires.
            /// </summary>
            public ResultOffsetClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each of the five overrides maps one-to-one onto an owner method. The hooks return
            /// void, so anything a provider method works out has to be written into ctx or onto the
            /// provider to be seen by later hooks.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlResultOffsetClause node, TContext ctx)
            {
                owner.VisitResultOffsetClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlResultOffsetClause node, TContext ctx)
            {
                owner.BeforeChildrenResultOffsetClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlResultOffsetClause node, TContext ctx)
            {
                owner.AfterChildrenResultOffsetClause(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlResultOffsetClause node, TContext ctx)
            {
                owner.EnterNodeResultOffsetClause(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlResultOffsetClause node, TContext ctx)
            {
                owner.ExitNodeResultOffsetClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for SqlReturnBehaviorClause nodes. As a worked case, when the base calls
        /// EnterNode with such a node, control goes to owner.EnterNodeReturnBehaviorClause with the
        /// same node and ctx, and comes back to the base when that method returns.
        /// </summary>
        private class ReturnBehaviorClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlReturnBehaviorClause, TContext>
        {
            /// <summary>
            /// Because this class is nested in the generic SqlDelegateProvider&lt;TContext&gt;, the
            /// owner's TContext is the same type the hook parameters use, so ctx is passed on
            /// without any conversion.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            public ReturnBehaviorClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node parameter is already typed as SqlReturnBehaviorClause because the base is
            /// closed over that type, so no cast is needed before the forward.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlReturnBehaviorClause node, TContext ctx)
            {
                owner.VisitReturnBehaviorClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlReturnBehaviorClause node, TContext ctx)
            {
                owner.BeforeChildrenReturnBehaviorClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlReturnBehaviorClause node, TContext ctx)
            {
                owner.AfterChildrenReturnBehaviorClause(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlReturnBehaviorClause node, TContext ctx)
            {
                owner.EnterNodeReturnBehaviorClause(node, ctx);
            }

            /// <summary>
            /// An exception thrown by ExitNodeReturnBehaviorClause is not caught here and
            /// propagates to whatever invoked the hook.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlReturnBehaviorClause node, TContext ctx)
            {
                owner.ExitNodeReturnBehaviorClause(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlReturningContent nodes. The delegate never touches the node's
        /// children itself; moving through them between BeforeChildren and AfterChildren is the job
        /// of the base and the visitor.
        /// </summary>
        private class ReturningContentDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlReturningContent, TContext>
        {
            /// <summary>
            /// Set once in the constructor and only read afterwards, by the five forwarding
            /// overrides below.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            public ReturningContentDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// ctx is passed by value. When TContext is a value type, the provider gets a copy, so
            /// changes it makes to its parameter do not flow back through this call.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlReturningContent node, TContext ctx)
            {
                owner.VisitReturningContent(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlReturningContent node, TContext ctx)
            {
                owner.BeforeChildrenReturningContent(node, ctx);
            }

            /// <summary>
            /// Mirror of BeforeChildren for the same node, routed to AfterChildrenReturningContent.
            /// Any pairing of state between the two calls must live on the provider or in ctx,
            /// since this class holds none.
            /// </summary>
            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlReturningContent node, TContext ctx)
            {
                owner.AfterChildrenReturningContent(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlReturningContent node, TContext ctx)
            {
                owner.EnterNodeReturningContent(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlReturningContent node, TContext ctx)
            {
                owner.ExitNodeReturningContent(node, ctx);
            }
        }

        /// <summary>
        /// Handles SqlReturnsClause nodes by delegation only. For example, SqlReturnsClause loses
        /// its Sql prefix to become the suffix ReturnsClause, which gives VisitReturnsClause,
        /// BeforeChildrenReturnsClause, AfterChildrenReturnsClause, EnterNodeReturnsClause and
        /// ExitNodeReturnsClause.
        /// </summary>
        private class ReturnsClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlReturnsClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Both arguments come from the provider that creates the delegate: owner is kept for
            /// forwarding, and request feeds the base constructor.
            /// </summary>
            public ReturnsClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitReturnsClause with no work before or after it, so the provider method
            /// alone decides what visiting this node means.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlReturnsClause node, TContext ctx)
            {
                owner.VisitReturnsClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlReturnsClause node, TContext ctx)
            {
                owner.BeforeChildrenReturnsClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlReturnsClause node, TContext ctx)
            {
                owner.AfterChildrenReturnsClause(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlReturnsClause node, TContext ctx)
            {
                owner.EnterNodeReturnsClause(node, ctx);
            }

            /// <summary>
            /// Completes the forwarding set for SqlReturnsClause with ExitNodeReturnsClause.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlReturnsClause node, TContext ctx)
            {
                owner.ExitNodeReturnsClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlReturnsDataType nodes. The link to each provider method is a direct,
        /// compile-time call, so renaming a provider method such as BeforeChildrenReturnsDataType
        /// means changing the matching call here as well.
        /// </summary>
        private class ReturnsDataTypeDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlReturnsDataType, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ReturnsDataTypeDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitReturnsDataType with the node and context untouched.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlReturnsDataType node, TContext ctx)
            {
                owner.VisitReturnsDataType(node, ctx);
            }

            /// <summary>
            /// Runs the provider's BeforeChildrenReturnsDataType. When this is called relative to
            /// the child nodes is decided by the base, not by this override.
            /// </summary>
            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlReturnsDataType node, TContext ctx)
            {
                owner.BeforeChildrenReturnsDataType(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlReturnsDataType node, TContext ctx)
            {
                owner.AfterChildrenReturnsDataType(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlReturnsDataType node, TContext ctx)
            {
                owner.EnterNodeReturnsDataType(node, ctx);
            }

            /// <summary>
            /// Last of the forwarded hooks for SqlReturnsDataType.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlReturnsDataType node, TContext ctx)
            {
                owner.ExitNodeReturnsDataType(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlReturnsNull nodes. The class follows the same five-hook forwarding
        /// shape as its neighbours, differing only in the node type and the provider method suffix
        /// ReturnsNull.
        /// </summary>
        private class ReturnsNullDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlReturnsNull, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor does nothing beyond storing the owner and passing request to the
            /// base, so creating a delegate has no side effects on the provider.
            /// </summary>
            public ReturnsNullDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the node to VisitReturnsNull. The delegate does not check the node for null;
            /// it passes on whatever the base supplies.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlReturnsNull node, TContext ctx)
            {
                owner.VisitReturnsNull(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlReturnsNull node, TContext ctx)
            {
                owner.BeforeChildrenReturnsNull(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlReturnsNull node, TContext ctx)
            {
                owner.AfterChildrenReturnsNull(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlReturnsNull node, TContext ctx)
            {
                owner.EnterNodeReturnsNull(node, ctx);
            }

            /// <summary>
            /// Routed to ExitNodeReturnsNull, the final hook this delegate overrides.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlReturnsNull node, TContext ctx)
            {
                owner.ExitNodeReturnsNull(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlRollback nodes, forwarding to provider methods with the suffix Rollback.
        /// </summary>
        private class RollbackDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRollback, TContext>
        {
            /// <summary>
            /// The one field this delegate holds. Since it is the only state, two calls on the same
            /// delegate differ only in the node and ctx they receive.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            public RollbackDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a rollback node goes to VisitRollback. Nothing here depends on the
            /// rollback's contents.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlRollback node, TContext ctx)
            {
                owner.VisitRollback(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRollback node, TContext ctx)
            {
                owner.BeforeChildrenRollback(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRollback node, TContext ctx)
            {
                owner.AfterChildrenRollback(node, ctx);
            }

            /// <summary>
            /// Enter hook for SqlRollback, passed on to EnterNodeRollback as is.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRollback node, TContext ctx)
            {
                owner.EnterNodeRollback(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRollback node, TContext ctx)
            {
                owner.ExitNodeRollback(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlRoutineBodyDefinition nodes to provider methods ending in
        /// RoutineBodyDefinition.
        /// </summary>
        private class RoutineBodyDefinitionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRoutineBodyDefinition, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request parameter is typed as Zenletia.Common.Visitor.VisitorRequest and is
            /// consumed only by the base constructor.
            /// </summary>
            public RoutineBodyDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Miberia.AnsiSql.AST.SqlRoutineBodyDefinition node, TContext ctx)
            {
                owner.VisitRoutineBodyDefinition(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren below bracket the same node, so a provider that
            /// pushes onto ctx in BeforeChildrenRoutineBodyDefinition can pop in
            /// AfterChildrenRoutineBodyDefinition, provided the base calls both.
            /// </summary>
            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRoutineBodyDefinition node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyDefinition(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRoutineBodyDefinition node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyDefinition(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRoutineBodyDefinition node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyDefinition(node, ctx);
            }

            /// <summary>
            /// Exit hook, forwarded to ExitNodeRoutineBodyDefinition.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRoutineBodyDefinition node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlRoutineBodyDollarQuote nodes. Like its neighbours, it overrides hooks
        /// rather than adding new members, so the base decides which of them run.
        /// </summary>
        private class RoutineBodyDollarQuoteDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner for the forwarding calls below.
            /// </summary>
            public RoutineBodyDollarQuoteDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded to VisitRoutineBodyDollarQuote. Any reading of the node's content
            /// happens in the provider, not here.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote node, TContext ctx)
            {
                owner.VisitRoutineBodyDollarQuote(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyDollarQuote(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyDollarQuote(node, ctx);
            }

            /// <summary>
            /// Enter hook, routed to EnterNodeRoutineBodyDollarQuote.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyDollarQuote(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyDollarQuote(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlRoutineBodyLiteral nodes to the provider methods suffixed
        /// RoutineBodyLiteral.
        /// </summary>
        private class RoutineBodyLiteralDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRoutineBodyLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public RoutineBodyLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// No filtering is done before forwarding. Every SqlRoutineBodyLiteral the base passes
            /// to Visit reaches VisitRoutineBodyLiteral.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlRoutineBodyLiteral node, TContext ctx)
            {
                owner.VisitRoutineBodyLiteral(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRoutineBodyLiteral node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyLiteral(node, ctx);
            }

            /// <summary>
            /// After-children hook, forwarded to AfterChildrenRoutineBodyLiteral.
            /// </summary>
            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRoutineBodyLiteral node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyLiteral(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRoutineBodyLiteral node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyLiteral(node, ctx);
            }

            /// <summary>
            /// Exit hook, forwarded to ExitNodeRoutineBodyLiteral.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRoutineBodyLiteral node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlRoutineBodyStartAs nodes. It routes the five hooks to provider methods
        /// with the suffix RoutineBodyStartAs.
        /// </summary>
        private class RoutineBodyStartAsDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRoutineBodyStartAs, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Owner and request are the only inputs; the delegate reads nothing else from its
            /// surroundings.
            /// </summary>
            public RoutineBodyStartAsDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitRoutineBodyStartAs. Because the call is the whole body, a provider
            /// method that does nothing makes this hook do nothing.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlRoutineBodyStartAs node, TContext ctx)
            {
                owner.VisitRoutineBodyStartAs(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRoutineBodyStartAs node, TContext ctx)
            {
                owner.BeforeChildrenRoutineBodyStartAs(node, ctx);
            }

            /// <summary>
            /// Passes the node on to AfterChildrenRoutineBodyStartAs.
            /// </summary>
            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRoutineBodyStartAs node, TContext ctx)
            {
                owner.AfterChildrenRoutineBodyStartAs(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRoutineBodyStartAs node, TContext ctx)
            {
                owner.EnterNodeRoutineBodyStartAs(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRoutineBodyStartAs node, TContext ctx)
            {
                owner.ExitNodeRoutineBodyStartAs(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlRoutineInvocation nodes to provider methods ending in
        /// RoutineInvocation.
        /// </summary>
        private class RoutineInvocationDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRoutineInvocation, TContext>
        {
            /// <summary>
            /// Typed as the open-generic provider, so the forwarded calls use the same TContext as
            /// the delegate.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            public RoutineInvocationDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a routine invocation goes to VisitRoutineInvocation. Handling of arguments
            /// or the invoked name happens there, not here.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlRoutineInvocation node, TContext ctx)
            {
                owner.VisitRoutineInvocation(node, ctx);
            }

            /// <summary>
            /// Before-children hook for the invocation, passed to BeforeChildrenRoutineInvocation.
            /// </summary>
            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRoutineInvocation node, TContext ctx)
            {
                owner.BeforeChildrenRoutineInvocation(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRoutineInvocation node, TContext ctx)
            {
                owner.AfterChildrenRoutineInvocation(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRoutineInvocation node, TContext ctx)
            {
                owner.EnterNodeRoutineInvocation(node, ctx);
            }

            /// <summary>
            /// Exit hook, passed to ExitNodeRoutineInvocation.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRoutineInvocation node, TContext ctx)
            {
                owner.ExitNodeRoutineInvocation(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlRoutineSpec nodes, using the suffix RoutineSpec for every provider call.
        /// </summary>
        private class RoutineSpecDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlRoutineSpec, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public RoutineSpecDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the routine spec node to VisitRoutineSpec.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlRoutineSpec node, TContext ctx)
            {
                owner.VisitRoutineSpec(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlRoutineSpec node, TContext ctx)
            {
                owner.BeforeChildrenRoutineSpec(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlRoutineSpec node, TContext ctx)
            {
                owner.AfterChildrenRoutineSpec(node, ctx);
            }

            /// <summary>
            /// Enter hook, routed to EnterNodeRoutineSpec with the context unchanged.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlRoutineSpec node, TContext ctx)
            {
                owner.EnterNodeRoutineSpec(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlRoutineSpec node, TContext ctx)
            {
                owner.ExitNodeRoutineSpec(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSavepointClause nodes. This is the first of the savepoint
        /// delegates here; the clause, level indication and statement delegates each get their own
        /// provider methods rather than sharing one.
        /// </summary>
        private class SavepointClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSavepointClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SavepointClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a savepoint clause goes to VisitSavepointClause.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSavepointClause node, TContext ctx)
            {
                owner.VisitSavepointClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSavepointClause node, TContext ctx)
            {
                owner.BeforeChildrenSavepointClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSavepointClause node, TContext ctx)
            {
                owner.AfterChildrenSavepointClause(node, ctx);
            }

            /// <summary>
            /// Enter hook, passed to EnterNodeSavepointClause.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSavepointClause node, TContext ctx)
            {
                owner.EnterNodeSavepointClause(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSavepointClause node, TContext ctx)
            {
                owner.ExitNodeSavepointClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlSavepointLevelIndication nodes, forwarding to provider methods with the
        /// suffix SavepointLevelIndication.
        /// </summary>
        private class SavepointLevelIndicationDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSavepointLevelIndication, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for later calls; the request is given to the base.
            /// </summary>
            public SavepointLevelIndicationDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Miberia.AnsiSql.AST.SqlSavepointLevelIndication node, TContext ctx)
            {
                owner.VisitSavepointLevelIndication(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSavepointLevelIndication node, TContext ctx)
            {
                // Forwards to BeforeChildrenSavepointLevelIndication; the delegate makes no
                // decision about whether the children are walked.
                owner.BeforeChildrenSavepointLevelIndication(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSavepointLevelIndication node, TContext ctx)
            {
                owner.AfterChildrenSavepointLevelIndication(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSavepointLevelIndication node, TContext ctx)
            {
                owner.EnterNodeSavepointLevelIndication(node, ctx);
            }

            /// <summary>
            /// Exit hook, routed to ExitNodeSavepointLevelIndication.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSavepointLevelIndication node, TContext ctx)
            {
                owner.ExitNodeSavepointLevelIndication(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSavepointStatement nodes to provider methods ending in
        /// SavepointStatement.
        /// </summary>
        private class SavepointStatementDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSavepointStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SavepointStatementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a savepoint statement is handed straight to VisitSavepointStatement.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSavepointStatement node, TContext ctx)
            {
                owner.VisitSavepointStatement(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSavepointStatement node, TContext ctx)
            {
                owner.BeforeChildrenSavepointStatement(node, ctx);
            }

            /// <summary>
            /// After-children hook, passed to AfterChildrenSavepointStatement.
            /// </summary>
            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSavepointStatement node, TContext ctx)
            {
                owner.AfterChildrenSavepointStatement(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSavepointStatement node, TContext ctx)
            {
                owner.EnterNodeSavepointStatement(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSavepointStatement node, TContext ctx)
            {
                owner.ExitNodeSavepointStatement(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlSchemaCharacterPath nodes. Note that SchemaPathCharacterDelegate further
        /// down handles a different node type, SqlSchemaPathCharacter, with its own set of provider
        /// methods.
        /// </summary>
        private class SchemaCharacterPathDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSchemaCharacterPath, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SchemaCharacterPathDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitSchemaCharacterPath, not to VisitSchemaPathCharacter, because the
            /// two suffixes follow their own node types exactly.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSchemaCharacterPath node, TContext ctx)
            {
                owner.VisitSchemaCharacterPath(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSchemaCharacterPath node, TContext ctx)
            {
                owner.BeforeChildrenSchemaCharacterPath(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSchemaCharacterPath node, TContext ctx)
            {
                owner.AfterChildrenSchemaCharacterPath(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSchemaCharacterPath node, TContext ctx)
            {
                owner.EnterNodeSchemaCharacterPath(node, ctx);
            }

            /// <summary>
            /// Exit hook, routed to ExitNodeSchemaCharacterPath.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSchemaCharacterPath node, TContext ctx)
            {
                owner.ExitNodeSchemaCharacterPath(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSchemaCharacterSetSpecification nodes to provider methods ending
        /// in SchemaCharacterSetSpecification.
        /// </summary>
        private class SchemaCharacterSetSpecificationDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SchemaCharacterSetSpecificationDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitSchemaCharacterSetSpecification with node and context unchanged.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification node, TContext ctx)
            {
                owner.VisitSchemaCharacterSetSpecification(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification node, TContext ctx)
            {
                owner.BeforeChildrenSchemaCharacterSetSpecification(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification node, TContext ctx)
            {
                owner.AfterChildrenSchemaCharacterSetSpecification(node, ctx);
            }

            /// <summary>
            /// Enter hook for the character set specification, forwarded to
            /// EnterNodeSchemaCharacterSetSpecification.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification node, TContext ctx)
            {
                owner.EnterNodeSchemaCharacterSetSpecification(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification node, TContext ctx)
            {
                owner.ExitNodeSchemaCharacterSetSpecification(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlSchemaNameAuthorizationClause nodes. It is kept apart from
        /// SchemaNameClauseDelegate, so the two node types reach different provider methods even if
        /// they look alike.
        /// </summary>
        private class SchemaNameAuthorizationClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SchemaNameAuthorizationClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitSchemaNameAuthorizationClause.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause node, TContext ctx)
            {
                owner.VisitSchemaNameAuthorizationClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause node, TContext ctx)
            {
                owner.BeforeChildrenSchemaNameAuthorizationClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause node, TContext ctx)
            {
                owner.AfterChildrenSchemaNameAuthorizationClause(node, ctx);
            }

            /// <summary>
            /// Enter hook, passed to EnterNodeSchemaNameAuthorizationClause.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause node, TContext ctx)
            {
                owner.EnterNodeSchemaNameAuthorizationClause(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSchemaNameAuthorizationClause node, TContext ctx)
            {
                owner.ExitNodeSchemaNameAuthorizationClause(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSchemaNameClause nodes to the provider methods suffixed
        /// SchemaNameClause.
        /// </summary>
        private class SchemaNameClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSchemaNameClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SchemaNameClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a schema name clause goes to VisitSchemaNameClause.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSchemaNameClause node, TContext ctx)
            {
                owner.VisitSchemaNameClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSchemaNameClause node, TContext ctx)
            {
                owner.BeforeChildrenSchemaNameClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSchemaNameClause node, TContext ctx)
            {
                owner.AfterChildrenSchemaNameClause(node, ctx);
            }

            /// <summary>
            /// Enter hook, routed to EnterNodeSchemaNameClause.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSchemaNameClause node, TContext ctx)
            {
                owner.EnterNodeSchemaNameClause(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSchemaNameClause node, TContext ctx)
            {
                owner.ExitNodeSchemaNameClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlSchemaPathCharacter nodes, routing to provider methods ending in
        /// SchemaPathCharacter.
        /// </summary>
        private class SchemaPathCharacterDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSchemaPathCharacter, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SchemaPathCharacterDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node to VisitSchemaPathCharacter.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSchemaPathCharacter node, TContext ctx)
            {
                owner.VisitSchemaPathCharacter(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSchemaPathCharacter node, TContext ctx)
            {
                owner.BeforeChildrenSchemaPathCharacter(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSchemaPathCharacter node, TContext ctx)
            {
                owner.AfterChildrenSchemaPathCharacter(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSchemaPathCharacter node, TContext ctx)
            {
                owner.EnterNodeSchemaPathCharacter(node, ctx);
            }

            /// <summary>
            /// Exit hook, forwarded to ExitNodeSchemaPathCharacter.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSchemaPathCharacter node, TContext ctx)
            {
                owner.ExitNodeSchemaPathCharacter(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSchemaPathSpecification nodes to provider methods with the suffix
        /// SchemaPathSpecification.
        /// </summary>
        private class SchemaPathSpecificationDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSchemaPathSpecification, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SchemaPathSpecificationDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitSchemaPathSpecification.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSchemaPathSpecification node, TContext ctx)
            {
                owner.VisitSchemaPathSpecification(node, ctx);
            }

            /// <summary>
            /// Before-children hook, passed to BeforeChildrenSchemaPathSpecification.
            /// </summary>
            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSchemaPathSpecification node, TContext ctx)
            {
                owner.BeforeChildrenSchemaPathSpecification(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSchemaPathSpecification node, TContext ctx)
            {
                owner.AfterChildrenSchemaPathSpecification(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSchemaPathSpecification node, TContext ctx)
            {
                owner.EnterNodeSchemaPathSpecification(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSchemaPathSpecification node, TContext ctx)
            {
                owner.ExitNodeSchemaPathSpecification(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlScopeOptionKeyword nodes, forwarding the five hooks to provider methods
        /// ending in ScopeOptionKeyword.
        /// </summary>
        private class ScopeOptionKeywordDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlScopeOptionKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ScopeOptionKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitScopeOptionKeyword, leaving any reading of the keyword to the
            /// provider.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlScopeOptionKeyword node, TContext ctx)
            {
                owner.VisitScopeOptionKeyword(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlScopeOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenScopeOptionKeyword(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlScopeOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenScopeOptionKeyword(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlScopeOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeScopeOptionKeyword(node, ctx);
            }

            /// <summary>
            /// Exit hook, routed to ExitNodeScopeOptionKeyword.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlScopeOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeScopeOptionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSearchClause nodes. This delegate is separate from
        /// SearchConditionDelegate, which handles SqlSearchCondition with its own provider methods.
        /// </summary>
        private class SearchClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSearchClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SearchClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a search clause goes to VisitSearchClause.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSearchClause node, TContext ctx)
            {
                owner.VisitSearchClause(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSearchClause node, TContext ctx)
            {
                owner.BeforeChildrenSearchClause(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSearchClause node, TContext ctx)
            {
                owner.AfterChildrenSearchClause(node, ctx);
            }

            /// <summary>
            /// Enter hook, passed to EnterNodeSearchClause.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSearchClause node, TContext ctx)
            {
                owner.EnterNodeSearchClause(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSearchClause node, TContext ctx)
            {
                owner.ExitNodeSearchClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for SqlSearchCondition nodes, forwarding to provider methods with the suffix
        /// SearchCondition.
        /// </summary>
        private class SearchConditionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSearchCondition, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SearchConditionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the condition node to VisitSearchCondition; nothing here evaluates the
            /// condition.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSearchCondition node, TContext ctx)
            {
                owner.VisitSearchCondition(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSearchCondition node, TContext ctx)
            {
                owner.BeforeChildrenSearchCondition(node, ctx);
            }

            /// <summary>
            /// After-children hook, forwarded to AfterChildrenSearchCondition.
            /// </summary>
            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSearchCondition node, TContext ctx)
            {
                owner.AfterChildrenSearchCondition(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSearchCondition node, TContext ctx)
            {
                owner.EnterNodeSearchCondition(node, ctx);
            }

            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSearchCondition node, TContext ctx)
            {
                owner.ExitNodeSearchCondition(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlSemiColon nodes. Even this small node kind gets all five hooks
        /// forwarded, so a provider can react to it like any other node.
        /// </summary>
        private class SemiColonDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSemiColon, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SemiColonDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked case: when the base visits a SqlSemiColon, this override calls
            /// owner.VisitSemiColon with that node and ctx, then returns.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSemiColon node, TContext ctx)
            {
                owner.VisitSemiColon(node, ctx);
            }

            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSemiColon node, TContext ctx)
            {
                owner.BeforeChildrenSemiColon(node, ctx);
            }

            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSemiColon node, TContext ctx)
            {
                owner.AfterChildrenSemiColon(node, ctx);
            }

            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSemiColon node, TContext ctx)
            {
                owner.EnterNodeSemiColon(node, ctx);
            }

            /// <summary>
            /// Exit hook, routed to ExitNodeSemiColon.
            /// </summary>
            protected override void ExitNode(Miberia.AnsiSql.AST.SqlSemiColon node, TContext ctx)
            {
                owner.ExitNodeSemiColon(node, ctx);
            }
        }

        private partial class SequenceGeneratorDataTypeOptionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlSequenceGeneratorDataTypeOption, TContext>
        {
            /// <summary>
            /// Provider that receives the forwarded calls for SqlSequenceGeneratorDataTypeOption
            /// nodes; readonly once the constructor has set it.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the AstDelegate base, as the other
            /// delegates here do.
            /// </summary>
            public SequenceGeneratorDataTypeOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded to VisitSequenceGeneratorDataTypeOption with node and context
            /// unchanged.
            /// </summary>
            protected override void Visit(Miberia.AnsiSql.AST.SqlSequenceGeneratorDataTypeOption node, TContext ctx)
            {
                owner.VisitSequenceGeneratorDataTypeOption(node, ctx);
            }

            /// <summary>
            /// Before-children hook, forwarded to BeforeChildrenSequenceGeneratorDataTypeOption.
            /// </summary>
            protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlSequenceGeneratorDataTypeOption node, TContext ctx)
            {
                owner.BeforeChildrenSequenceGeneratorDataTypeOption(node, ctx);
            }

            /// <summary>
            /// After-children hook, forwarded to AfterChildrenSequenceGeneratorDataTypeOption.
            /// </summary>
            protected override void AfterChildren(Miberia.AnsiSql.AST.SqlSequenceGeneratorDataTypeOption node, TContext ctx)
            {
                owner.AfterChildrenSequenceGeneratorDataTypeOption(node, ctx);
            }

            /// <summary>
            /// Enter hook, forwarded to EnterNodeSequenceGeneratorDataTypeOption. This class body
            /// overrides four hooks and has no ExitNode override, so the exit behaviour for this
            /// node kind is left to the base.
            /// </summary>
            protected override void EnterNode(Miberia.AnsiSql.AST.SqlSequenceGeneratorDataTypeOption node, TContext ctx)
            {
                owner.EnterNodeSequenceGeneratorDataTypeOption(node, ctx);
            }
        }
    }
}
