/*
 * Connects a generic AST visitor to the provider through small adapters: each nested class is an
 * AstDelegate typed by one node class, and each of its overrides calls the provider hook whose
 * name joins the callback with that node type, such as VisitGt or ExitNodeEql. The adapters
 * declare no field other than the provider reference and add no logic of their own. They pass the
 * node and context through unchanged, so all handling lives in the provider hooks and in whatever
 * state those hooks keep in the context or the provider. Each constructor here hands its
 * VisitorRequest to the base and then stores the provider that will receive every forwarded call.
 * Nullable annotations are enabled, so the non-nullable owner and node parameters state that
 * callers pass real objects, though no adapter checks them at run time.
 */
#nullable enable

using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
    private partial class QueryCaptureAsWorkloadDelegate
        : AstDelegate<TdQueryCaptureAsWorkload, TContext> {
        /// <summary>
        /// The node arrives already typed as TdQueryCaptureAsWorkload through the base's type
        /// argument, so neither side casts. The target is bound at compile time, so renaming
        /// BeforeChildrenQueryCaptureAsWorkload on the provider breaks the build here instead of
        /// failing at run time.
        /// </summary>
        protected override void BeforeChildren(
            TdQueryCaptureAsWorkload node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryCaptureAsWorkload(node, ctx);
        }

        /// <summary>
        /// Both this override and the provider method return void, so nothing flows back to the
        /// base from the hook. A provider that needs to record a result has to write it into ctx or
        /// into its own fields.
        /// </summary>
        protected override void AfterChildren(
            TdQueryCaptureAsWorkload node,
            TContext ctx)
        {
            owner.AfterChildrenQueryCaptureAsWorkload(node, ctx);
        }

        /// <summary>
        /// If TContext is a value type, the provider receives a copy of ctx, and any change it
        /// makes is dropped when this call returns. With a reference type, the provider and every
        /// later callback share one context object.
        /// </summary>
        protected override void EnterNode(
            TdQueryCaptureAsWorkload node,
            TContext ctx)
        {
            owner.EnterNodeQueryCaptureAsWorkload(node, ctx);
        }

        /// <summary>
        /// No try or catch surrounds the forward, so an exception thrown by
        /// ExitNodeQueryCaptureAsWorkload leaves this override as is and reaches whatever code
        /// raised the callback.
        /// </summary>
        protected override void ExitNode(
            TdQueryCaptureAsWorkload node,
            TContext ctx)
        {
            owner.ExitNodeQueryCaptureAsWorkload(node, ctx);
        }
    } // end private partial class QueryCaptureAsWorkloadDelegate

    /// <summary>
    /// Adapter for TdQueryCaptureForIndezalnoTiais. The shape matches every other adapter here: it
    /// keeps one provider reference and forwards all five callbacks unchanged.
    /// </summary>
    private class QueryCaptureForIndezalnoTiaisDelegate
        : AstDelegate<TdQueryCaptureForIndezalnoTiais, TContext> {
        /// <summary>
        /// Readonly, so after the constructor assigns it the adapter stays bound to one provider
        /// for its whole life. It is the only field this adapter declares, and every callback below
        /// reads it.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// The base(request) call runs before the constructor body, so the base is initialised from
        /// the request first and owner is stored afterwards. A null owner is not rejected here and
        /// would surface as a NullReferenceException at the first forwarded callback.
        /// </summary>
        public QueryCaptureForIndezalnoTiaisDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The adapter is nested inside TdDelegateProvider&lt;TContext&gt;, so C# lets it call the
        /// provider's members whatever their access level, and the hooks it targets need not be
        /// public.
        /// </summary>
        protected override void Visit(
            TdQueryCaptureForIndezalnoTiais node,
            TContext ctx)
        {
            owner.VisitQueryCaptureForIndezalnoTiais(node, ctx);
        }

        /// <summary>
        /// The adapter treats BeforeChildren and AfterChildren alike and only picks a different
        /// target for each. Work that must happen on one side of the children belongs in the
        /// matching provider hook, not here.
        /// </summary>
        protected override void BeforeChildren(
            TdQueryCaptureForIndezalnoTiais node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryCaptureForIndezalnoTiais(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryCaptureForIndezalnoTiais node,
            TContext ctx)
        {
            owner.AfterChildrenQueryCaptureForIndezalnoTiais(node, ctx);
        }

        protected override void EnterNode(
            TdQueryCaptureForIndezalnoTiais node,
            TContext ctx)
        {
            // Trace: when the base raises EnterNode for a TdQueryCaptureForIndezalnoTiais node n
            // with context c, this line calls owner.EnterNodeQueryCaptureForIndezalnoTiais(n, c).
            // It returns when that call returns, and nothing is read or changed in between.
            owner.EnterNodeQueryCaptureForIndezalnoTiais(node, ctx);
        }

        protected override void ExitNode(
            TdQueryCaptureForIndezalnoTiais node,
            TContext ctx)
        {
            owner.ExitNodeQueryCaptureForIndezalnoTiais(node, ctx);
        }
    } // end private class QueryCaptureForIndezalnoTiaisDelegate

    /// <summary>
    /// Routes TdQueryCaptureInto callbacks to the provider's QueryCaptureInto hooks. TContext comes
    /// from the enclosing provider type, so an adapter created for one context type can only
    /// forward to a provider with that same type argument.
    /// </summary>
    private class QueryCaptureIntoDelegate
        : AstDelegate<TdQueryCaptureInto, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// The provider is passed in explicitly because a C# nested class holds no implicit
        /// reference to an enclosing instance. Whoever builds the adapter decides which provider
        /// receives its callbacks.
        /// </summary>
        public QueryCaptureIntoDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node is forwarded without a null check. With nullable annotations on, the
        /// non-nullable parameter type states that the caller supplies a real TdQueryCaptureInto,
        /// but nothing here enforces it at run time.
        /// </summary>
        protected override void Visit(
            TdQueryCaptureInto node,
            TContext ctx)
        {
            owner.VisitQueryCaptureInto(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryCaptureInto node,
            TContext ctx)
        {
            // BeforeChildrenQueryCaptureInto receives exactly the node and context given to this
            // override. The adapter neither replaces nor wraps ctx, so the provider sees whatever
            // the caller passed in.
            owner.BeforeChildrenQueryCaptureInto(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryCaptureInto node,
            TContext ctx)
        {
            owner.AfterChildrenQueryCaptureInto(node, ctx);
        }

        protected override void EnterNode(
            TdQueryCaptureInto node,
            TContext ctx)
        {
            owner.EnterNodeQueryCaptureInto(node, ctx);
        }

        protected override void ExitNode(
            TdQueryCaptureInto node,
            TContext ctx)
        {
            owner.ExitNodeQueryCaptureInto(node, ctx);
        }
    } // end private class QueryCaptureIntoDelegate

    /// <summary>
    /// Same forwarding shape for TdQueryCaptureWith. Supporting another node type follows this
    /// pattern: one adapter whose base is typed by that node, plus provider methods with the names
    /// that the overrides call directly.
    /// </summary>
    private class QueryCaptureWithDelegate
        : AstDelegate<TdQueryCaptureWith, TContext> {
        /// <summary>
        /// Two adapters built with the same provider share it. Any field that the provider's hooks
        /// touch is therefore shared across every node type routed to that provider.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        public QueryCaptureWithDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each override makes exactly one call and does nothing before or after it, so the adapter
        /// imposes no ordering of its own. The base and the traversal that drives it decide when
        /// Visit, EnterNode, BeforeChildren, AfterChildren and ExitNode fire.
        /// </summary>
        protected override void Visit(
            TdQueryCaptureWith node,
            TContext ctx)
        {
            owner.VisitQueryCaptureWith(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryCaptureWith node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryCaptureWith(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryCaptureWith node,
            TContext ctx)
        {
            owner.AfterChildrenQueryCaptureWith(node, ctx);
        }

        protected override void EnterNode(
            TdQueryCaptureWith node,
            TContext ctx)
        {
            owner.EnterNodeQueryCaptureWith(node, ctx);
        }

        protected override void ExitNode(
            TdQueryCaptureWith node,
            TContext ctx)
        {
            owner.ExitNodeQueryCaptureWith(node, ctx);
        }
    } // end private class QueryCaptureWithDelegate

    /// <summary>
    /// Keeps no per-node data, so using one instance for several TdQueryLoggingLimit nodes leaves
    /// the adapter unchanged. Per-node state has to live in ctx or in the provider.
    /// </summary>
    private class QueryLoggingLimitDelegate
        : AstDelegate<TdQueryLoggingLimit, TContext> {
        /// <summary>
        /// The provider reference is the adapter's only dependency. Each adapter declares its own
        /// copy of this field, so changing its type means editing every adapter.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        public QueryLoggingLimitDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdQueryLoggingLimit node,
            TContext ctx)
        {
            owner.VisitQueryLoggingLimit(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryLoggingLimit node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryLoggingLimit(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryLoggingLimit node,
            TContext ctx)
        {
            owner.AfterChildrenQueryLoggingLimit(node, ctx);
        }

        protected override void EnterNode(
            TdQueryLoggingLimit node,
            TContext ctx)
        {
            owner.EnterNodeQueryLoggingLimit(node, ctx);
        }

        protected override void ExitNode(
            TdQueryLoggingLimit node,
            TContext ctx)
        {
            owner.ExitNodeQueryLoggingLimit(node, ctx);
        }
    } // end private class QueryLoggingLimitDelegate

    /// <summary>
    /// Forwards TdQueryLoggingMode callbacks and adds no behavior, so an empty provider hook makes
    /// the matching callback do nothing for this node type.
    /// </summary>
    private class QueryLoggingModeDelegate
        : AstDelegate<TdQueryLoggingMode, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// No other initialisation happens here, so the adapter is ready once owner is assigned,
        /// and all of its behavior depends on that one reference.
        /// </summary>
        public QueryLoggingModeDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdQueryLoggingMode node,
            TContext ctx)
        {
            owner.VisitQueryLoggingMode(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryLoggingMode node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryLoggingMode(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryLoggingMode node,
            TContext ctx)
        {
            owner.AfterChildrenQueryLoggingMode(node, ctx);
        }

        protected override void EnterNode(
            TdQueryLoggingMode node,
            TContext ctx)
        {
            owner.EnterNodeQueryLoggingMode(node, ctx);
        }

        protected override void ExitNode(
            TdQueryLoggingMode node,
            TContext ctx)
        {
            owner.ExitNodeQueryLoggingMode(node, ctx);
        }
    } // end private class QueryLoggingModeDelegate

    /// <summary>
    /// TdQueryLoggingOnAllUser gets its own adapter: the base is typed by the exact node class, and
    /// the hooks it calls carry the OnAllUser suffix.
    /// </summary>
    private class QueryLoggingOnAllUserDelegate
        : AstDelegate<TdQueryLoggingOnAllUser, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public QueryLoggingOnAllUserDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdQueryLoggingOnAllUser node,
            TContext ctx)
        {
            owner.VisitQueryLoggingOnAllUser(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryLoggingOnAllUser node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryLoggingOnAllUser(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryLoggingOnAllUser node,
            TContext ctx)
        {
            owner.AfterChildrenQueryLoggingOnAllUser(node, ctx);
        }

        protected override void EnterNode(
            TdQueryLoggingOnAllUser node,
            TContext ctx)
        {
            owner.EnterNodeQueryLoggingOnAllUser(node, ctx);
        }

        protected override void ExitNode(
            TdQueryLoggingOnAllUser node,
            TContext ctx)
        {
            owner.ExitNodeQueryLoggingOnAllUser(node, ctx);
        }
    } // end private class QueryLoggingOnAllUserDelegate

    /// <summary>
    /// Kept apart from the TdQueryLoggingOnAllUser adapter above: this one is typed by
    /// TdQueryLoggingOnAllUserAccount and calls the hooks ending in OnAllUserAccount. Handling
    /// written for one of these node types therefore does not run for the other through these
    /// adapters.
    /// </summary>
    private class QueryLoggingOnAllUserAccountDelegate
        : AstDelegate<TdQueryLoggingOnAllUserAccount, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public QueryLoggingOnAllUserAccountDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit here goes to VisitQueryLoggingOnAllUserAccount, not to the OnAllUser hook. The
        /// suffix in each target name has to match the adapter's node type, or a node would be
        /// handled by another type's hook.
        /// </summary>
        protected override void Visit(
            TdQueryLoggingOnAllUserAccount node,
            TContext ctx)
        {
            owner.VisitQueryLoggingOnAllUserAccount(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryLoggingOnAllUserAccount node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryLoggingOnAllUserAccount(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryLoggingOnAllUserAccount node,
            TContext ctx)
        {
            owner.AfterChildrenQueryLoggingOnAllUserAccount(node, ctx);
        }

        protected override void EnterNode(
            TdQueryLoggingOnAllUserAccount node,
            TContext ctx)
        {
            owner.EnterNodeQueryLoggingOnAllUserAccount(node, ctx);
        }

        protected override void ExitNode(
            TdQueryLoggingOnAllUserAccount node,
            TContext ctx)
        {
            owner.ExitNodeQueryLoggingOnAllUserAccount(node, ctx);
        }
    } // end private class QueryLoggingOnAllUserAccountDelegate

    /// <summary>
    /// Every forward here passes the same owner and an unchanged ctx, so a provider hook cannot
    /// tell from its arguments which adapter called it. It learns the node type and the callback
    /// only from which hook was invoked.
    /// </summary>
    private class QueryLoggingOnApplNameDelegate
        : AstDelegate<TdQueryLoggingOnApplName, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public QueryLoggingOnApplNameDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The overrides are protected, so code outside the AstDelegate hierarchy cannot call them
        /// directly and reaches them only through whatever the base exposes.
        /// </summary>
        protected override void Visit(
            TdQueryLoggingOnApplName node,
            TContext ctx)
        {
            owner.VisitQueryLoggingOnApplName(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryLoggingOnApplName node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryLoggingOnApplName(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryLoggingOnApplName node,
            TContext ctx)
        {
            owner.AfterChildrenQueryLoggingOnApplName(node, ctx);
        }

        protected override void EnterNode(
            TdQueryLoggingOnApplName node,
            TContext ctx)
        {
            owner.EnterNodeQueryLoggingOnApplName(node, ctx);
        }

        protected override void ExitNode(
            TdQueryLoggingOnApplName node,
            TContext ctx)
        {
            owner.ExitNodeQueryLoggingOnApplName(node, ctx);
        }
    } // end private class QueryLoggingOnApplNameDelegate

    /// <summary>
    /// Declared private, so only code inside TdDelegateProvider&lt;TContext&gt; can name or
    /// construct this adapter; classes derived from the provider cannot.
    /// </summary>
    private class QueryLoggingOnUserOrDatabaseDelegate
        : AstDelegate<TdQueryLoggingOnUserOrDatabase, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public QueryLoggingOnUserOrDatabaseDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdQueryLoggingOnUserOrDatabase node,
            TContext ctx)
        {
            // The override keyword needs a matching virtual or abstract Visit in AstDelegate. If
            // that base signature changes, each adapter here stops compiling until its overrides
            // are updated.
            owner.VisitQueryLoggingOnUserOrDatabase(node, ctx);
        }

        protected override void BeforeChildren(
            TdQueryLoggingOnUserOrDatabase node,
            TContext ctx)
        {
            owner.BeforeChildrenQueryLoggingOnUserOrDatabase(node, ctx);
        }

        protected override void AfterChildren(
            TdQueryLoggingOnUserOrDatabase node,
            TContext ctx)
        {
            owner.AfterChildrenQueryLoggingOnUserOrDatabase(node, ctx);
        }

        protected override void EnterNode(
            TdQueryLoggingOnUserOrDatabase node,
            TContext ctx)
        {
            owner.EnterNodeQueryLoggingOnUserOrDatabase(node, ctx);
        }

        protected override void ExitNode(
            TdQueryLoggingOnUserOrDatabase node,
            TContext ctx)
        {
            owner.ExitNodeQueryLoggingOnUserOrDatabase(node, ctx);
        }
    } // end private class QueryLoggingOnUserOrDatabaseDelegate

    /// <summary>
    /// Overrides all five callbacks, so none of them falls back to the base implementation for
    /// TdReplaceQueryLogging nodes.
    /// </summary>
    private class ReplaceQueryLoggingDelegate
        : AstDelegate<TdReplaceQueryLogging, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public ReplaceQueryLoggingDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdReplaceQueryLogging node,
            TContext ctx)
        {
            owner.VisitReplaceQueryLogging(node, ctx);
        }

        protected override void BeforeChildren(
            TdReplaceQueryLogging node,
            TContext ctx)
        {
            owner.BeforeChildrenReplaceQueryLogging(node, ctx);
        }

        protected override void AfterChildren(
            TdReplaceQueryLogging node,
            TContext ctx)
        {
            owner.AfterChildrenReplaceQueryLogging(node, ctx);
        }

        protected override void EnterNode(
            TdReplaceQueryLogging node,
            TContext ctx)
        {
            owner.EnterNodeReplaceQueryLogging(node, ctx);
        }

        protected override void ExitNode(
            TdReplaceQueryLogging node,
            TContext ctx)
        {
            owner.ExitNodeReplaceQueryLogging(node, ctx);
        }
    } // end private class ReplaceQueryLoggingDelegate

    /// <summary>
    /// Adapter for TdShowQueryLogging. Its constructor, field and five forwards match the adapters
    /// around it, so any change to the forwarding pattern has to be repeated in each adapter by
    /// hand.
    /// </summary>
    private class ShowQueryLoggingDelegate
        : AstDelegate<TdShowQueryLogging, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public ShowQueryLoggingDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdShowQueryLogging node,
            TContext ctx)
        {
            // Each hook has a name unique to its node type, so no overload resolution takes part:
            // this call targets VisitShowQueryLogging and nothing else.
            owner.VisitShowQueryLogging(node, ctx);
        }

        protected override void BeforeChildren(
            TdShowQueryLogging node,
            TContext ctx)
        {
            owner.BeforeChildrenShowQueryLogging(node, ctx);
        }

        protected override void AfterChildren(
            TdShowQueryLogging node,
            TContext ctx)
        {
            owner.AfterChildrenShowQueryLogging(node, ctx);
        }

        protected override void EnterNode(
            TdShowQueryLogging node,
            TContext ctx)
        {
            owner.EnterNodeShowQueryLogging(node, ctx);
        }

        protected override void ExitNode(
            TdShowQueryLogging node,
            TContext ctx)
        {
            owner.ExitNodeShowQueryLogging(node, ctx);
        }
    } // end private class ShowQueryLoggingDelegate

    /// <summary>
    /// Sits among the query logging adapters but binds TdDropProcedureStatement. Position in the
    /// file has no effect, since only the base's type argument and the names of the called hooks
    /// tie an adapter to its node.
    /// </summary>
    private class DropProcedureStatementDelegate
        : AstDelegate<TdDropProcedureStatement, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the VisitorRequest only to pass it on to the base. The adapter keeps no reference
        /// to the request itself.
        /// </summary>
        public DropProcedureStatementDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdDropProcedureStatement node,
            TContext ctx)
        {
            owner.VisitDropProcedureStatement(node, ctx);
        }

        protected override void BeforeChildren(
            TdDropProcedureStatement node,
            TContext ctx)
        {
            owner.BeforeChildrenDropProcedureStatement(node, ctx);
        }

        protected override void AfterChildren(
            TdDropProcedureStatement node,
            TContext ctx)
        {
            owner.AfterChildrenDropProcedureStatement(node, ctx);
        }

        protected override void EnterNode(
            TdDropProcedureStatement node,
            TContext ctx)
        {
            owner.EnterNodeDropProcedureStatement(node, ctx);
        }

        protected override void ExitNode(
            TdDropProcedureStatement node,
            TContext ctx)
        {
            owner.ExitNodeDropProcedureStatement(node, ctx);
        }
    } // end private class DropProcedureStatementDelegate

    /// <summary>
    /// No override inspects the node, so forwarding is unconditional. Selecting TdBashTemplatedName
    /// nodes by their content has to happen inside the provider hooks.
    /// </summary>
    private class BashTemplatedNameDelegate
        : AstDelegate<TdBashTemplatedName, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public BashTemplatedNameDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdBashTemplatedName node,
            TContext ctx)
        {
            owner.VisitBashTemplatedName(node, ctx);
        }

        protected override void BeforeChildren(
            TdBashTemplatedName node,
            TContext ctx)
        {
            owner.BeforeChildrenBashTemplatedName(node, ctx);
        }

        protected override void AfterChildren(
            TdBashTemplatedName node,
            TContext ctx)
        {
            owner.AfterChildrenBashTemplatedName(node, ctx);
        }

        protected override void EnterNode(
            TdBashTemplatedName node,
            TContext ctx)
        {
            owner.EnterNodeBashTemplatedName(node, ctx);
        }

        protected override void ExitNode(
            TdBashTemplatedName node,
            TContext ctx)
        {
            owner.ExitNodeBashTemplatedName(node, ctx);
        }
    } // end private class BashTemplatedNameDelegate

    /// <summary>
    /// TdAllOperations, TdGrantOperation, TdOperation and TdOperationsList each have their own
    /// adapter and hooks. A hook written for one of these types is not reached through another
    /// type's adapter.
    /// </summary>
    private class AllOperationsDelegate
        : AstDelegate<TdAllOperations, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public AllOperationsDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdAllOperations node,
            TContext ctx)
        {
            // VisitAllOperations receives the node typed as TdAllOperations, so the hook can read
            // its members without a cast or type test.
            owner.VisitAllOperations(node, ctx);
        }

        protected override void BeforeChildren(
            TdAllOperations node,
            TContext ctx)
        {
            owner.BeforeChildrenAllOperations(node, ctx);
        }

        protected override void AfterChildren(
            TdAllOperations node,
            TContext ctx)
        {
            owner.AfterChildrenAllOperations(node, ctx);
        }

        protected override void EnterNode(
            TdAllOperations node,
            TContext ctx)
        {
            owner.EnterNodeAllOperations(node, ctx);
        }

        protected override void ExitNode(
            TdAllOperations node,
            TContext ctx)
        {
            owner.ExitNodeAllOperations(node, ctx);
        }
    } // end private class AllOperationsDelegate

    private class GrantOperationDelegate
        : AstDelegate<TdGrantOperation, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public GrantOperationDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdGrantOperation node,
            TContext ctx)
        {
            // Forwarded with ctx unchanged. If the provider needs to know it is inside a grant
            // operation while later nodes are handled, it has to record that in ctx or in its own
            // fields during these hooks.
            owner.VisitGrantOperation(node, ctx);
        }

        protected override void BeforeChildren(
            TdGrantOperation node,
            TContext ctx)
        {
            owner.BeforeChildrenGrantOperation(node, ctx);
        }

        protected override void AfterChildren(
            TdGrantOperation node,
            TContext ctx)
        {
            owner.AfterChildrenGrantOperation(node, ctx);
        }

        protected override void EnterNode(
            TdGrantOperation node,
            TContext ctx)
        {
            owner.EnterNodeGrantOperation(node, ctx);
        }

        protected override void ExitNode(
            TdGrantOperation node,
            TContext ctx)
        {
            owner.ExitNodeGrantOperation(node, ctx);
        }
    } // end private class GrantOperationDelegate

    private class OperationDelegate
        : AstDelegate<TdOperation, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public OperationDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdOperation node,
            TContext ctx)
        {
            // VisitOperation is reached only for nodes the base hands to this adapter as
            // TdOperation. The adapter adds no filtering of its own.
            owner.VisitOperation(node, ctx);
        }

        protected override void BeforeChildren(
            TdOperation node,
            TContext ctx)
        {
            owner.BeforeChildrenOperation(node, ctx);
        }

        protected override void AfterChildren(
            TdOperation node,
            TContext ctx)
        {
            owner.AfterChildrenOperation(node, ctx);
        }

        protected override void EnterNode(
            TdOperation node,
            TContext ctx)
        {
            owner.EnterNodeOperation(node, ctx);
        }

        protected override void ExitNode(
            TdOperation node,
            TContext ctx)
        {
            owner.ExitNodeOperation(node, ctx);
        }
    } // end private class OperationDelegate

    /// <summary>
    /// This adapter does not walk children. Nodes below a TdOperationsList reach their own adapters
    /// only when the traversal visits them and raises their callbacks.
    /// </summary>
    private class OperationsListDelegate
        : AstDelegate<TdOperationsList, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public OperationsListDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdOperationsList node,
            TContext ctx)
        {
            owner.VisitOperationsList(node, ctx);
        }

        protected override void BeforeChildren(
            TdOperationsList node,
            TContext ctx)
        {
            owner.BeforeChildrenOperationsList(node, ctx);
        }

        protected override void AfterChildren(
            TdOperationsList node,
            TContext ctx)
        {
            owner.AfterChildrenOperationsList(node, ctx);
        }

        protected override void EnterNode(
            TdOperationsList node,
            TContext ctx)
        {
            owner.EnterNodeOperationsList(node, ctx);
        }

        protected override void ExitNode(
            TdOperationsList node,
            TContext ctx)
        {
            owner.ExitNodeOperationsList(node, ctx);
        }
    } // end private class OperationsListDelegate

    /// <summary>
    /// TdEql, TdGt, TdGtEq, TdLt, TdLtEq, TdNe and TdNotEq each get a separate adapter calling
    /// separate hooks. Logic meant to apply to all of them must be placed in, or called from, each
    /// set of hooks.
    /// </summary>
    private class EqlDelegate
        : AstDelegate<TdEql, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public EqlDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdEql node,
            TContext ctx)
        {
            owner.VisitEql(node, ctx);
        }

        protected override void BeforeChildren(
            TdEql node,
            TContext ctx)
        {
            owner.BeforeChildrenEql(node, ctx);
        }

        protected override void AfterChildren(
            TdEql node,
            TContext ctx)
        {
            owner.AfterChildrenEql(node, ctx);
        }

        protected override void EnterNode(
            TdEql node,
            TContext ctx)
        {
            owner.EnterNodeEql(node, ctx);
        }

        protected override void ExitNode(
            TdEql node,
            TContext ctx)
        {
            owner.ExitNodeEql(node, ctx);
        }
    } // end private class EqlDelegate

    /// <summary>
    /// Worked path: for a TdGt node, the base's Visit, EnterNode, BeforeChildren, AfterChildren and
    /// ExitNode callbacks end in VisitGt, EnterNodeGt, BeforeChildrenGt, AfterChildrenGt and
    /// ExitNodeGt on the owner. Each receives the same node and context it was given.
    /// </summary>
    private class GtDelegate
        : AstDelegate<TdGt, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public GtDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdGt node,
            TContext ctx)
        {
            owner.VisitGt(node, ctx);
        }

        protected override void BeforeChildren(
            TdGt node,
            TContext ctx)
        {
            owner.BeforeChildrenGt(node, ctx);
        }

        protected override void AfterChildren(
            TdGt node,
            TContext ctx)
        {
            owner.AfterChildrenGt(node, ctx);
        }

        protected override void EnterNode(
            TdGt node,
            TContext ctx)
        {
            owner.EnterNodeGt(node, ctx);
        }

        protected override void ExitNode(
            TdGt node,
            TContext ctx)
        {
            owner.ExitNodeGt(node, ctx);
        }
    } // end private class GtDelegate

    /// <summary>
    /// TdGtEq is bound here rather than by the TdGt adapter, so its callbacks go to the hooks
    /// ending in GtEq.
    /// </summary>
    private class GtEqDelegate
        : AstDelegate<TdGtEq, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public GtEqDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdGtEq node,
            TContext ctx)
        {
            owner.VisitGtEq(node, ctx);
        }

        protected override void BeforeChildren(
            TdGtEq node,
            TContext ctx)
        {
            owner.BeforeChildrenGtEq(node, ctx);
        }

        protected override void AfterChildren(
            TdGtEq node,
            TContext ctx)
        {
            owner.AfterChildrenGtEq(node, ctx);
        }

        protected override void EnterNode(
            TdGtEq node,
            TContext ctx)
        {
            owner.EnterNodeGtEq(node, ctx);
        }

        protected override void ExitNode(
            TdGtEq node,
            TContext ctx)
        {
            owner.ExitNodeGtEq(node, ctx);
        }
    } // end private class GtEqDelegate

    private class LtDelegate
        : AstDelegate<TdLt, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public LtDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For TdLt the five hooks end in Lt; the path traced for TdGt applies here with that
        /// suffix.
        /// </summary>
        protected override void Visit(
            TdLt node,
            TContext ctx)
        {
            owner.VisitLt(node, ctx);
        }

        protected override void BeforeChildren(
            TdLt node,
            TContext ctx)
        {
            owner.BeforeChildrenLt(node, ctx);
        }

        protected override void AfterChildren(
            TdLt node,
            TContext ctx)
        {
            owner.AfterChildrenLt(node, ctx);
        }

        protected override void EnterNode(
            TdLt node,
            TContext ctx)
        {
            owner.EnterNodeLt(node, ctx);
        }

        protected override void ExitNode(
            TdLt node,
            TContext ctx)
        {
            owner.ExitNodeLt(node, ctx);
        }
    } // end private class LtDelegate

    /// <summary>
    /// TdLtEq is split from TdLt in the same way TdGtEq is split from TdGt, with its own five hooks
    /// ending in LtEq.
    /// </summary>
    private class LtEqDelegate
        : AstDelegate<TdLtEq, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public LtEqDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdLtEq node,
            TContext ctx)
        {
            owner.VisitLtEq(node, ctx);
        }

        protected override void BeforeChildren(
            TdLtEq node,
            TContext ctx)
        {
            owner.BeforeChildrenLtEq(node, ctx);
        }

        protected override void AfterChildren(
            TdLtEq node,
            TContext ctx)
        {
            owner.AfterChildrenLtEq(node, ctx);
        }

        protected override void EnterNode(
            TdLtEq node,
            TContext ctx)
        {
            owner.EnterNodeLtEq(node, ctx);
        }

        protected override void ExitNode(
            TdLtEq node,
            TContext ctx)
        {
            owner.ExitNodeLtEq(node, ctx);
        }
    } // end private class LtEqDelegate

    private class NeDelegate
        : AstDelegate<TdNe, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public NeDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdNe node,
            TContext ctx)
        {
            owner.VisitNe(node, ctx);
        }

        protected override void BeforeChildren(
            TdNe node,
            TContext ctx)
        {
            owner.BeforeChildrenNe(node, ctx);
        }

        protected override void AfterChildren(
            TdNe node,
            TContext ctx)
        {
            owner.AfterChildrenNe(node, ctx);
        }

        protected override void EnterNode(
            TdNe node,
            TContext ctx)
        {
            owner.EnterNodeNe(node, ctx);
        }

        protected override void ExitNode(
            TdNe node,
            TContext ctx)
        {
            owner.ExitNodeNe(node, ctx);
        }
    } // end private class NeDelegate

    /// <summary>
    /// TdNotEq is a node class apart from TdNe, with its own adapter. Code that treats them alike
    /// must appear in both the Ne hooks and the NotEq hooks.
    /// </summary>
    private class NotEqDelegate
        : AstDelegate<TdNotEq, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public NotEqDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdNotEq node,
            TContext ctx)
        {
            owner.VisitNotEq(node, ctx);
        }

        protected override void BeforeChildren(
            TdNotEq node,
            TContext ctx)
        {
            owner.BeforeChildrenNotEq(node, ctx);
        }

        protected override void AfterChildren(
            TdNotEq node,
            TContext ctx)
        {
            owner.AfterChildrenNotEq(node, ctx);
        }

        protected override void EnterNode(
            TdNotEq node,
            TContext ctx)
        {
            owner.EnterNodeNotEq(node, ctx);
        }

        protected override void ExitNode(
            TdNotEq node,
            TContext ctx)
        {
            owner.ExitNodeNotEq(node, ctx);
        }
    } // end private class NotEqDelegate

    /// <summary>
    /// Forwards TdConcatenation callbacks. As a plain pass-through, the adapter neither builds nor
    /// caches anything from the node, so the result of handling it comes only from the provider
    /// hooks and ctx.
    /// </summary>
    private class ConcatenationDelegate
        : AstDelegate<TdConcatenation, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public ConcatenationDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdConcatenation node,
            TContext ctx)
        {
            owner.VisitConcatenation(node, ctx);
        }

        protected override void BeforeChildren(
            TdConcatenation node,
            TContext ctx)
        {
            owner.BeforeChildrenConcatenation(node, ctx);
        }

        protected override void AfterChildren(
            TdConcatenation node,
            TContext ctx)
        {
            owner.AfterChildrenConcatenation(node, ctx);
        }

        protected override void EnterNode(
            TdConcatenation node,
            TContext ctx)
        {
            owner.EnterNodeConcatenation(node, ctx);
        }

        protected override void ExitNode(
            TdConcatenation node,
            TContext ctx)
        {
            owner.ExitNodeConcatenation(node, ctx);
        }
    } // end private class ConcatenationDelegate

    /// <summary>
    /// Same pass-through for TdPIntersectExpr. Nothing here depends on the node's children, and
    /// BeforeChildren and AfterChildren are forwarded whatever the node holds.
    /// </summary>
    private class PIntersectExprDelegate
        : AstDelegate<TdPIntersectExpr, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public PIntersectExprDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdPIntersectExpr node,
            TContext ctx)
        {
            owner.VisitPIntersectExpr(node, ctx);
        }

        protected override void BeforeChildren(
            TdPIntersectExpr node,
            TContext ctx)
        {
            owner.BeforeChildrenPIntersectExpr(node, ctx);
        }

        protected override void AfterChildren(
            TdPIntersectExpr node,
            TContext ctx)
        {
            owner.AfterChildrenPIntersectExpr(node, ctx);
        }

        protected override void EnterNode(
            TdPIntersectExpr node,
            TContext ctx)
        {
            owner.EnterNodePIntersectExpr(node, ctx);
        }

        protected override void ExitNode(
            TdPIntersectExpr node,
            TContext ctx)
        {
            owner.ExitNodePIntersectExpr(node, ctx);
        }
    } // end private class PIntersectExprDelegate

    /// <summary>
    /// TdOptionAbsentOnNull and TdOptionEmptyOnNull are separate node classes with separate
    /// adapters, so their hooks are independent of each other.
    /// </summary>
    private class OptionAbsentOnNullDelegate
        : AstDelegate<TdOptionAbsentOnNull, TContext> {
        private readonly TdDelegateProvider<TContext> owner;

        public OptionAbsentOnNullDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(
            TdOptionAbsentOnNull node,
            TContext ctx)
        {
            owner.VisitOptionAbsentOnNull(node, ctx);
        }

        protected override void BeforeChildren(
            TdOptionAbsentOnNull node,
            TContext ctx)
        {
            owner.BeforeChildrenOptionAbsentOnNull(node, ctx);
        }

        protected override void AfterChildren(
            TdOptionAbsentOnNull node,
            TContext ctx)
        {
            owner.AfterChildrenOptionAbsentOnNull(node, ctx);
        }

        protected override void EnterNode(
            TdOptionAbsentOnNull node,
            TContext ctx)
        {
            owner.EnterNodeOptionAbsentOnNull(node, ctx);
        }

        protected override void ExitNode(
            TdOptionAbsentOnNull node,
            TContext ctx)
        {
            owner.ExitNodeOptionAbsentOnNull(node, ctx);
        }
    } // end private class OptionAbsentOnNullDelegate

    private partial class OptionEmptyOnNullDelegate
        : AstDelegate<TdOptionEmptyOnNull, TContext> {
        /// <summary>
        /// Readonly provider reference for the TdOptionEmptyOnNull adapter. Because the type is
        /// declared partial, the compiler merges this field and the overrides below with any other
        /// declaration of the same class into one type.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider after base(request) has run; the overrides below read it and rely on
        /// it being set.
        /// </summary>
        public OptionEmptyOnNullDelegate(
            TdDelegateProvider<TContext> owner,
            VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each of the three overrides in this declaration calls its matching hook on the same
        /// owner: VisitOptionEmptyOnNull, BeforeChildrenOptionEmptyOnNull and
        /// AfterChildrenOptionEmptyOnNull.
        /// </summary>
        protected override void Visit(
            TdOptionEmptyOnNull node,
            TContext ctx)
        {
            owner.VisitOptionEmptyOnNull(node, ctx);
        }

        protected override void BeforeChildren(
            TdOptionEmptyOnNull node,
            TContext ctx)
        {
            owner.BeforeChildrenOptionEmptyOnNull(node, ctx);
        }

        protected override void AfterChildren(
            TdOptionEmptyOnNull node,
            TContext ctx)
        {
            owner.AfterChildrenOptionEmptyOnNull(node, ctx);
        }
    } // end private partial class OptionEmptyOnNullDelegate
} // end public abstract partial class TdDelegateProvider<TContext>
