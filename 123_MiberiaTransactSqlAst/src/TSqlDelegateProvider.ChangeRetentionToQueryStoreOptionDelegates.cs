/*
 * Routes visitor callbacks for T-SQL database-option and query-store AST nodes to matching methods
 * on the enclosing provider. Each nested delegate is tied to one node type and keeps a reference
 * to the provider that built it. Each hook it overrides calls the provider method whose name is
 * the hook name followed by the node type name without its TSql prefix, passing the same node and
 * context. The delegates keep no state beyond that reference, so per-traversal data travels in the
 * context object or lives on the provider. When each hook runs, and in what order, is decided by
 * the AstDelegate base class and the VisitorRequest given to it.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        partial class ChangeRetentionDelegate : AstDelegate<TSqlChangeRetention, TContext>
        {
            /// <summary>
            /// Entering a change retention node calls EnterNodeChangeRetention on the provider. The
            /// node arrives already typed as TSqlChangeRetention, so the provider method needs no
            /// cast or type test.
            /// </summary>
            protected override void EnterNode(TSqlChangeRetention node, TContext ctx)
            {
                // The context is passed on unchanged and is not copied, so anything the provider
                // records in it here is visible to the hooks that run later for child nodes.
                owner.EnterNodeChangeRetention(node, ctx);
            }

            /// <summary>
            /// Pairs with EnterNode above: the provider's ExitNodeChangeRetention receives the same
            /// node, so work opened on entry can be closed here.
            /// </summary>
            protected override void ExitNode(TSqlChangeRetention node, TContext ctx)
            {
                owner.ExitNodeChangeRetention(node, ctx);
            }
        }

        /// <summary>
        /// Declared without an access modifier, so as a nested type it is private to the provider.
        /// Only provider code can construct it, and so only the provider decides which provider
        /// instance it is bound to.
        /// </summary>
        class ChangeTrackingDelegate : AstDelegate<TSqlChangeTracking, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and read by every hook. Because it is readonly, a
            /// delegate stays bound for its whole life to the provider that created it.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed straight to the AstDelegate base and not read here. Whatever
            /// it selects about the visit is applied by the base class, not by this type.
            /// </summary>
            public ChangeTrackingDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // No null check is made, so a delegate built with a null owner fails only when its
                // first hook runs, with a NullReferenceException from the forwarding call.
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitChangeTracking. For example, when the base calls Visit for a
            /// TSqlChangeTracking node, the provider method receives that node and the same context
            /// object.
            /// </summary>
            protected override void Visit(TSqlChangeTracking node, TContext ctx)
            {
                owner.VisitChangeTracking(node, ctx);
            }

            /// <summary>
            /// Before the node's children are handled, the provider gets
            /// BeforeChildrenChangeTracking. This class adds no logic around the call, so whether
            /// it runs before any child depends only on the base class.
            /// </summary>
            protected override void BeforeChildren(TSqlChangeTracking node, TContext ctx)
            {
                owner.BeforeChildrenChangeTracking(node, ctx);
            }

            /// <summary>
            /// Counterpart of BeforeChildren; it forwards to AfterChildrenChangeTracking with the
            /// same node, so the provider can undo or finish what it started before the children.
            /// </summary>
            protected override void AfterChildren(TSqlChangeTracking node, TContext ctx)
            {
                owner.AfterChildrenChangeTracking(node, ctx);
            }

            /// <summary>
            /// Forwards to EnterNodeChangeTracking. Like every hook in this type, it returns
            /// nothing and touches no field other than owner.
            /// </summary>
            protected override void EnterNode(TSqlChangeTracking node, TContext ctx)
            {
                owner.EnterNodeChangeTracking(node, ctx);
            }

            /// <summary>
            /// Forwards to ExitNodeChangeTracking, the last of the five provider methods this
            /// delegate can reach for a TSqlChangeTracking node.
            /// </summary>
            protected override void ExitNode(TSqlChangeTracking node, TContext ctx)
            {
                owner.ExitNodeChangeTracking(node, ctx);
            }
        }

        /// <summary>
        /// Same five-hook forwarding as the change tracking delegate, but bound to
        /// TSqlChangeTrackingOnOff, so the provider gets separate callbacks for the on/off node and
        /// can treat it apart from its parent.
        /// </summary>
        class ChangeTrackingOnOffDelegate : AstDelegate<TSqlChangeTrackingOnOff, TContext>
        {
            /// <summary>
            /// As a nested class it may call the provider's private and protected members through
            /// this reference, so the provider's target methods do not have to be public.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Each constructor takes the provider explicitly rather than reaching an outer
            /// instance implicitly, because a C# nested class has no built-in link to an instance
            /// of its enclosing class.
            /// </summary>
            public ChangeTrackingOnOffDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Maps Visit to VisitChangeTrackingOnOff, keeping the node's static type, so overloads
            /// on the provider are not needed to tell node kinds apart.
            /// </summary>
            protected override void Visit(TSqlChangeTrackingOnOff node, TContext ctx)
            {
                owner.VisitChangeTrackingOnOff(node, ctx);
            }

            /// <summary>
            /// BeforeChildren maps to BeforeChildrenChangeTrackingOnOff. The delegate does not
            /// inspect the node, so a node without children still gets the call whenever the base
            /// class makes it.
            /// </summary>
            protected override void BeforeChildren(TSqlChangeTrackingOnOff node, TContext ctx)
            {
                owner.BeforeChildrenChangeTrackingOnOff(node, ctx);
            }

            /// <summary>
            /// AfterChildren maps to AfterChildrenChangeTrackingOnOff with the same node and
            /// context objects that BeforeChildren received, provided the base class passes them.
            /// </summary>
            protected override void AfterChildren(TSqlChangeTrackingOnOff node, TContext ctx)
            {
                owner.AfterChildrenChangeTrackingOnOff(node, ctx);
            }

            /// <summary>
            /// Enter and exit for this node type reach EnterNodeChangeTrackingOnOff and
            /// ExitNodeChangeTrackingOnOff, mirroring the Visit and children hooks above.
            /// </summary>
            protected override void EnterNode(TSqlChangeTrackingOnOff node, TContext ctx)
            {
                owner.EnterNodeChangeTrackingOnOff(node, ctx);
            }

            protected override void ExitNode(TSqlChangeTrackingOnOff node, TContext ctx)
            {
                owner.ExitNodeChangeTrackingOnOff(node, ctx);
            }
        }

        /// <summary>
        /// Bound to TSqlChangeTrackingOptionList. Having a delegate for the list as well as for its
        /// entries lets the provider react once per list and again for each item, if the base class
        /// visits the items.
        /// </summary>
        class ChangeTrackingOptionListDelegate : AstDelegate<TSqlChangeTrackingOptionList, TContext>
        {
            /// <summary>
            /// The only field; since the delegate holds no counters or buffers, one instance can be
            /// reused across traversals as long as the provider and context carry the state.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// TContext is the provider's type parameter; being nested in the generic provider,
            /// this class shares it, so its hooks accept exactly the context type the provider was
            /// built with.
            /// </summary>
            public ChangeTrackingOptionListDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlChangeTrackingOptionList node, TContext ctx)
            {
                // Calls VisitChangeTrackingOptionList. An exception thrown by the provider is not
                // caught here and propagates to whatever code invoked the hook.
                owner.VisitChangeTrackingOptionList(node, ctx);
            }

            protected override void BeforeChildren(TSqlChangeTrackingOptionList node, TContext ctx)
            {
                // Forwards to BeforeChildrenChangeTrackingOptionList, the provider's point to act
                // before the list's children are handled.
                owner.BeforeChildrenChangeTrackingOptionList(node, ctx);
            }

            protected override void AfterChildren(TSqlChangeTrackingOptionList node, TContext ctx)
            {
                // Forwards to AfterChildrenChangeTrackingOptionList, the provider's point to act
                // once the children are done, such as closing what was opened before them.
                owner.AfterChildrenChangeTrackingOptionList(node, ctx);
            }

            protected override void EnterNode(TSqlChangeTrackingOptionList node, TContext ctx)
            {
                // Enter and exit are forwarded separately from Visit, so the provider can choose
                // which of the three moments to act on for an option list.
                owner.EnterNodeChangeTrackingOptionList(node, ctx);
            }

            protected override void ExitNode(TSqlChangeTrackingOptionList node, TContext ctx)
            {
                owner.ExitNodeChangeTrackingOptionList(node, ctx);
            }
        }

        /// <summary>
        /// Forwards all five hooks for TSqlCleanupPolicy. As a worked case, AfterChildren on a
        /// cleanup policy node becomes a call to AfterChildrenCleanupPolicy with that node and the
        /// unchanged context.
        /// </summary>
        class CleanupPolicyDelegate : AstDelegate<TSqlCleanupPolicy, TContext>
        {
            /// <summary>
            /// Kept private to the delegate; callers cannot swap the provider after construction.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider normally passes itself here, which is how a call on the delegate ends
            /// up back on the provider's own methods.
            /// </summary>
            public CleanupPolicyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlCleanupPolicy node, TContext ctx)
            {
                // VisitCleanupPolicy receives the node typed as TSqlCleanupPolicy, so the provider
                // can read its members directly.
                owner.VisitCleanupPolicy(node, ctx);
            }

            protected override void BeforeChildren(TSqlCleanupPolicy node, TContext ctx)
            {
                // The cleanup policy children hooks come in a pair; the provider should expect the
                // matching AfterChildrenCleanupPolicy for the same node.
                owner.BeforeChildrenCleanupPolicy(node, ctx);
            }

            protected override void AfterChildren(TSqlCleanupPolicy node, TContext ctx)
            {
                owner.AfterChildrenCleanupPolicy(node, ctx);
            }

            protected override void EnterNode(TSqlCleanupPolicy node, TContext ctx)
            {
                // EnterNodeCleanupPolicy and ExitNodeCleanupPolicy bracket this node's handling
                // from the provider's point of view, under whatever rules the base class applies.
                owner.EnterNodeCleanupPolicy(node, ctx);
            }

            protected override void ExitNode(TSqlCleanupPolicy node, TContext ctx)
            {
                owner.ExitNodeCleanupPolicy(node, ctx);
            }
        }

        /// <summary>
        /// Bound to TSqlCompatibilityLevelOption; each hook calls the provider method with the
        /// CompatibilityLevelOption suffix, so renaming the node type means renaming the five
        /// provider methods in step.
        /// </summary>
        class CompatibilityLevelOptionDelegate : AstDelegate<TSqlCompatibilityLevelOption, TContext>
        {
            /// <summary>
            /// Holds the provider that receives every call; no other object is notified by this
            /// delegate.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction does no work beyond storing the provider and passing the request to the
            /// base, so it cannot fail for a non-null provider unless the base constructor does.
            /// </summary>
            public CompatibilityLevelOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlCompatibilityLevelOption node, TContext ctx)
            {
                // Visit is routed to VisitCompatibilityLevelOption with the node and context
                // unchanged.
                owner.VisitCompatibilityLevelOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlCompatibilityLevelOption node, TContext ctx)
            {
                // BeforeChildrenCompatibilityLevelOption runs before this option's children and
                // AfterChildrenCompatibilityLevelOption after them, under the order the base class
                // enforces.
                owner.BeforeChildrenCompatibilityLevelOption(node, ctx);
            }

            protected override void AfterChildren(TSqlCompatibilityLevelOption node, TContext ctx)
            {
                owner.AfterChildrenCompatibilityLevelOption(node, ctx);
            }

            protected override void EnterNode(TSqlCompatibilityLevelOption node, TContext ctx)
            {
                // Entering and leaving a compatibility level option reach
                // EnterNodeCompatibilityLevelOption and ExitNodeCompatibilityLevelOption.
                owner.EnterNodeCompatibilityLevelOption(node, ctx);
            }

            protected override void ExitNode(TSqlCompatibilityLevelOption node, TContext ctx)
            {
                owner.ExitNodeCompatibilityLevelOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlContainment nodes, following the same five-hook forwarding; it does not
        /// decide whether children are visited.
        /// </summary>
        class ContainmentDelegate : AstDelegate<TSqlContainment, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public ContainmentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitContainment; the provider is the only place where handling of a
            /// containment node can be changed.
            /// </summary>
            protected override void Visit(TSqlContainment node, TContext ctx)
            {
                owner.VisitContainment(node, ctx);
            }

            protected override void BeforeChildren(TSqlContainment node, TContext ctx)
            {
                // Before the children of a containment node, the provider's
                // BeforeChildrenContainment runs.
                owner.BeforeChildrenContainment(node, ctx);
            }

            protected override void AfterChildren(TSqlContainment node, TContext ctx)
            {
                // After the children of a containment node, the provider's
                // AfterChildrenContainment runs.
                owner.AfterChildrenContainment(node, ctx);
            }

            protected override void EnterNode(TSqlContainment node, TContext ctx)
            {
                // Entry and exit for TSqlContainment go to EnterNodeContainment and
                // ExitNodeContainment.
                owner.EnterNodeContainment(node, ctx);
            }

            protected override void ExitNode(TSqlContainment node, TContext ctx)
            {
                owner.ExitNodeContainment(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlCursorDefault; like the others, its only dependency is the provider it
        /// was constructed with.
        /// </summary>
        class CursorDefaultDelegate : AstDelegate<TSqlCursorDefault, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public CursorDefaultDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlCursorDefault node, TContext ctx)
            {
                // VisitCursorDefault is given the typed node; the delegate adds no filtering, so
                // the provider decides what a cursor default node means.
                owner.VisitCursorDefault(node, ctx);
            }

            protected override void BeforeChildren(TSqlCursorDefault node, TContext ctx)
            {
                // BeforeChildrenCursorDefault and AfterChildrenCursorDefault are called with the
                // same node, giving the provider a before/after pair around its children.
                owner.BeforeChildrenCursorDefault(node, ctx);
            }

            protected override void AfterChildren(TSqlCursorDefault node, TContext ctx)
            {
                owner.AfterChildrenCursorDefault(node, ctx);
            }

            protected override void EnterNode(TSqlCursorDefault node, TContext ctx)
            {
                // EnterNodeCursorDefault and ExitNodeCursorDefault complete the set for this node
                // type.
                owner.EnterNodeCursorDefault(node, ctx);
            }

            protected override void ExitNode(TSqlCursorDefault node, TContext ctx)
            {
                owner.ExitNodeCursorDefault(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlDefaultLanguageOption. The hook names map one to one onto provider
        /// methods, e.g. ExitNode calls ExitNodeDefaultLanguageOption.
        /// </summary>
        class DefaultLanguageOptionDelegate : AstDelegate<TSqlDefaultLanguageOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public DefaultLanguageOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlDefaultLanguageOption node, TContext ctx)
            {
                // Visit forwards to VisitDefaultLanguageOption with no checks on the node's
                // contents.
                owner.VisitDefaultLanguageOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlDefaultLanguageOption node, TContext ctx)
            {
                // Children hooks forward to BeforeChildrenDefaultLanguageOption and
                // AfterChildrenDefaultLanguageOption respectively.
                owner.BeforeChildrenDefaultLanguageOption(node, ctx);
            }

            protected override void AfterChildren(TSqlDefaultLanguageOption node, TContext ctx)
            {
                owner.AfterChildrenDefaultLanguageOption(node, ctx);
            }

            protected override void EnterNode(TSqlDefaultLanguageOption node, TContext ctx)
            {
                // Enter hook forwards to EnterNodeDefaultLanguageOption; the matching exit call
                // follows below.
                owner.EnterNodeDefaultLanguageOption(node, ctx);
            }

            protected override void ExitNode(TSqlDefaultLanguageOption node, TContext ctx)
            {
                owner.ExitNodeDefaultLanguageOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlDelayedDurability, built and used exactly like its siblings.
        /// </summary>
        class DelayedDurabilityDelegate : AstDelegate<TSqlDelayedDurability, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public DelayedDurabilityDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlDelayedDurability node, TContext ctx)
            {
                // The provider's VisitDelayedDurability sees the node as TSqlDelayedDurability.
                owner.VisitDelayedDurability(node, ctx);
            }

            protected override void BeforeChildren(TSqlDelayedDurability node, TContext ctx)
            {
                // BeforeChildrenDelayedDurability runs before the node's children and
                // AfterChildrenDelayedDurability after them.
                owner.BeforeChildrenDelayedDurability(node, ctx);
            }

            protected override void AfterChildren(TSqlDelayedDurability node, TContext ctx)
            {
                owner.AfterChildrenDelayedDurability(node, ctx);
            }

            protected override void EnterNode(TSqlDelayedDurability node, TContext ctx)
            {
                // EnterNodeDelayedDurability and ExitNodeDelayedDurability are the entry and exit
                // calls for this node.
                owner.EnterNodeDelayedDurability(node, ctx);
            }

            protected override void ExitNode(TSqlDelayedDurability node, TContext ctx)
            {
                owner.ExitNodeDelayedDurability(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlDirectoryNameOption; it carries no node-specific logic, only the
        /// routing to the provider.
        /// </summary>
        class DirectoryNameOptionDelegate : AstDelegate<TSqlDirectoryNameOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public DirectoryNameOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlDirectoryNameOption node, TContext ctx)
            {
                // VisitDirectoryNameOption receives the node and the shared context.
                owner.VisitDirectoryNameOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlDirectoryNameOption node, TContext ctx)
            {
                // The children pair for this node is BeforeChildrenDirectoryNameOption followed by
                // AfterChildrenDirectoryNameOption.
                owner.BeforeChildrenDirectoryNameOption(node, ctx);
            }

            protected override void AfterChildren(TSqlDirectoryNameOption node, TContext ctx)
            {
                owner.AfterChildrenDirectoryNameOption(node, ctx);
            }

            protected override void EnterNode(TSqlDirectoryNameOption node, TContext ctx)
            {
                // Entry and exit route to EnterNodeDirectoryNameOption and
                // ExitNodeDirectoryNameOption.
                owner.EnterNodeDirectoryNameOption(node, ctx);
            }

            protected override void ExitNode(TSqlDirectoryNameOption node, TContext ctx)
            {
                owner.ExitNodeDirectoryNameOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlFederatedService; its five hooks map to the provider methods ending in
        /// FederatedService.
        /// </summary>
        class FederatedServiceDelegate : AstDelegate<TSqlFederatedService, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public FederatedServiceDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlFederatedService node, TContext ctx)
            {
                // VisitFederatedService is the provider's main hook for this node.
                owner.VisitFederatedService(node, ctx);
            }

            protected override void BeforeChildren(TSqlFederatedService node, TContext ctx)
            {
                // BeforeChildrenFederatedService and AfterChildrenFederatedService surround the
                // handling of the node's children.
                owner.BeforeChildrenFederatedService(node, ctx);
            }

            protected override void AfterChildren(TSqlFederatedService node, TContext ctx)
            {
                owner.AfterChildrenFederatedService(node, ctx);
            }

            protected override void EnterNode(TSqlFederatedService node, TContext ctx)
            {
                // EnterNodeFederatedService and ExitNodeFederatedService receive the same node
                // instance.
                owner.EnterNodeFederatedService(node, ctx);
            }

            protected override void ExitNode(TSqlFederatedService node, TContext ctx)
            {
                owner.ExitNodeFederatedService(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlFileStreamOption, routed to the provider methods ending in
        /// FileStreamOption.
        /// </summary>
        class FileStreamOptionDelegate : AstDelegate<TSqlFileStreamOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public FileStreamOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlFileStreamOption node, TContext ctx)
            {
                // Visit maps to VisitFileStreamOption with the node already cast.
                owner.VisitFileStreamOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlFileStreamOption node, TContext ctx)
            {
                // Before and after children map to BeforeChildrenFileStreamOption and
                // AfterChildrenFileStreamOption.
                owner.BeforeChildrenFileStreamOption(node, ctx);
            }

            protected override void AfterChildren(TSqlFileStreamOption node, TContext ctx)
            {
                owner.AfterChildrenFileStreamOption(node, ctx);
            }

            protected override void EnterNode(TSqlFileStreamOption node, TContext ctx)
            {
                // Enter and exit map to EnterNodeFileStreamOption and ExitNodeFileStreamOption.
                owner.EnterNodeFileStreamOption(node, ctx);
            }

            protected override void ExitNode(TSqlFileStreamOption node, TContext ctx)
            {
                owner.ExitNodeFileStreamOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlIncrementalOnOff; it keeps on/off incremental nodes on their own
        /// provider hooks, apart from the change tracking on/off delegate.
        /// </summary>
        class IncrementalOnOffDelegate : AstDelegate<TSqlIncrementalOnOff, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public IncrementalOnOffDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlIncrementalOnOff node, TContext ctx)
            {
                // VisitIncrementalOnOff gets the node and context as received.
                owner.VisitIncrementalOnOff(node, ctx);
            }

            protected override void BeforeChildren(TSqlIncrementalOnOff node, TContext ctx)
            {
                // The children hooks reach BeforeChildrenIncrementalOnOff and
                // AfterChildrenIncrementalOnOff.
                owner.BeforeChildrenIncrementalOnOff(node, ctx);
            }

            protected override void AfterChildren(TSqlIncrementalOnOff node, TContext ctx)
            {
                owner.AfterChildrenIncrementalOnOff(node, ctx);
            }

            protected override void EnterNode(TSqlIncrementalOnOff node, TContext ctx)
            {
                // EnterNodeIncrementalOnOff and ExitNodeIncrementalOnOff close out the mapping for
                // this node type.
                owner.EnterNodeIncrementalOnOff(node, ctx);
            }

            protected override void ExitNode(TSqlIncrementalOnOff node, TContext ctx)
            {
                owner.ExitNodeIncrementalOnOff(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlKeywordEqualNumber; the delegate does not read the node, so none of its
        /// values are parsed or checked here.
        /// </summary>
        class KeywordEqualNumberDelegate : AstDelegate<TSqlKeywordEqualNumber, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public KeywordEqualNumberDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlKeywordEqualNumber node, TContext ctx)
            {
                // VisitKeywordEqualNumber is where the provider can read the node's contents.
                owner.VisitKeywordEqualNumber(node, ctx);
            }

            protected override void BeforeChildren(TSqlKeywordEqualNumber node, TContext ctx)
            {
                // Before and after children forward to BeforeChildrenKeywordEqualNumber and
                // AfterChildrenKeywordEqualNumber.
                owner.BeforeChildrenKeywordEqualNumber(node, ctx);
            }

            protected override void AfterChildren(TSqlKeywordEqualNumber node, TContext ctx)
            {
                owner.AfterChildrenKeywordEqualNumber(node, ctx);
            }

            protected override void EnterNode(TSqlKeywordEqualNumber node, TContext ctx)
            {
                // Enter and exit forward to EnterNodeKeywordEqualNumber and
                // ExitNodeKeywordEqualNumber.
                owner.EnterNodeKeywordEqualNumber(node, ctx);
            }

            protected override void ExitNode(TSqlKeywordEqualNumber node, TContext ctx)
            {
                owner.ExitNodeKeywordEqualNumber(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlModeCopyOnly with the same constructor contract: provider first, then
        /// the request for the base.
        /// </summary>
        class ModeCopyOnlyDelegate : AstDelegate<TSqlModeCopyOnly, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public ModeCopyOnlyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlModeCopyOnly node, TContext ctx)
            {
                // VisitModeCopyOnly receives the typed node.
                owner.VisitModeCopyOnly(node, ctx);
            }

            protected override void BeforeChildren(TSqlModeCopyOnly node, TContext ctx)
            {
                // BeforeChildrenModeCopyOnly and AfterChildrenModeCopyOnly bracket the children of
                // this node.
                owner.BeforeChildrenModeCopyOnly(node, ctx);
            }

            protected override void AfterChildren(TSqlModeCopyOnly node, TContext ctx)
            {
                owner.AfterChildrenModeCopyOnly(node, ctx);
            }

            protected override void EnterNode(TSqlModeCopyOnly node, TContext ctx)
            {
                // EnterNodeModeCopyOnly and ExitNodeModeCopyOnly bracket the node itself.
                owner.EnterNodeModeCopyOnly(node, ctx);
            }

            protected override void ExitNode(TSqlModeCopyOnly node, TContext ctx)
            {
                owner.ExitNodeModeCopyOnly(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlNonTransactedAccess, mapping each hook to the provider method ending in
        /// NonTransactedAccess.
        /// </summary>
        class NonTransactedAccessDelegate : AstDelegate<TSqlNonTransactedAccess, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public NonTransactedAccessDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlNonTransactedAccess node, TContext ctx)
            {
                // VisitNonTransactedAccess is called with the unchanged context.
                owner.VisitNonTransactedAccess(node, ctx);
            }

            protected override void BeforeChildren(TSqlNonTransactedAccess node, TContext ctx)
            {
                // Children hooks go to BeforeChildrenNonTransactedAccess and
                // AfterChildrenNonTransactedAccess.
                owner.BeforeChildrenNonTransactedAccess(node, ctx);
            }

            protected override void AfterChildren(TSqlNonTransactedAccess node, TContext ctx)
            {
                owner.AfterChildrenNonTransactedAccess(node, ctx);
            }

            protected override void EnterNode(TSqlNonTransactedAccess node, TContext ctx)
            {
                // Node entry and exit go to EnterNodeNonTransactedAccess and
                // ExitNodeNonTransactedAccess.
                owner.EnterNodeNonTransactedAccess(node, ctx);
            }

            protected override void ExitNode(TSqlNonTransactedAccess node, TContext ctx)
            {
                owner.ExitNodeNonTransactedAccess(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlParameterizationOption, following the same forwarding rules.
        /// </summary>
        class ParameterizationOptionDelegate : AstDelegate<TSqlParameterizationOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public ParameterizationOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlParameterizationOption node, TContext ctx)
            {
                // VisitParameterizationOption receives the node typed as
                // TSqlParameterizationOption.
                owner.VisitParameterizationOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlParameterizationOption node, TContext ctx)
            {
                // BeforeChildrenParameterizationOption and AfterChildrenParameterizationOption
                // handle the before and after children moments.
                owner.BeforeChildrenParameterizationOption(node, ctx);
            }

            protected override void AfterChildren(TSqlParameterizationOption node, TContext ctx)
            {
                owner.AfterChildrenParameterizationOption(node, ctx);
            }

            protected override void EnterNode(TSqlParameterizationOption node, TContext ctx)
            {
                // EnterNodeParameterizationOption and ExitNodeParameterizationOption handle entry
                // and exit.
                owner.EnterNodeParameterizationOption(node, ctx);
            }

            protected override void ExitNode(TSqlParameterizationOption node, TContext ctx)
            {
                owner.ExitNodeParameterizationOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlPersistentVersion, mapped to the provider methods ending in
        /// PersistentVersion.
        /// </summary>
        class PersistentVersionDelegate : AstDelegate<TSqlPersistentVersion, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public PersistentVersionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlPersistentVersion node, TContext ctx)
            {
                // VisitPersistentVersion gets the node and context.
                owner.VisitPersistentVersion(node, ctx);
            }

            protected override void BeforeChildren(TSqlPersistentVersion node, TContext ctx)
            {
                // Before and after children go to BeforeChildrenPersistentVersion and
                // AfterChildrenPersistentVersion.
                owner.BeforeChildrenPersistentVersion(node, ctx);
            }

            protected override void AfterChildren(TSqlPersistentVersion node, TContext ctx)
            {
                owner.AfterChildrenPersistentVersion(node, ctx);
            }

            protected override void EnterNode(TSqlPersistentVersion node, TContext ctx)
            {
                // Entry and exit go to EnterNodePersistentVersion and ExitNodePersistentVersion.
                owner.EnterNodePersistentVersion(node, ctx);
            }

            protected override void ExitNode(TSqlPersistentVersion node, TContext ctx)
            {
                owner.ExitNodePersistentVersion(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryCapturePolicy. The separate option list delegate below lets the
        /// provider handle a policy and its option list at different hooks.
        /// </summary>
        class QueryCapturePolicyDelegate : AstDelegate<TSqlQueryCapturePolicy, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryCapturePolicyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryCapturePolicy node, TContext ctx)
            {
                // VisitQueryCapturePolicy receives the policy node.
                owner.VisitQueryCapturePolicy(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryCapturePolicy node, TContext ctx)
            {
                // The children hooks for a capture policy are BeforeChildrenQueryCapturePolicy and
                // AfterChildrenQueryCapturePolicy.
                owner.BeforeChildrenQueryCapturePolicy(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryCapturePolicy node, TContext ctx)
            {
                owner.AfterChildrenQueryCapturePolicy(node, ctx);
            }

            protected override void EnterNode(TSqlQueryCapturePolicy node, TContext ctx)
            {
                // EnterNodeQueryCapturePolicy and ExitNodeQueryCapturePolicy bracket the policy
                // node.
                owner.EnterNodeQueryCapturePolicy(node, ctx);
            }

            protected override void ExitNode(TSqlQueryCapturePolicy node, TContext ctx)
            {
                owner.ExitNodeQueryCapturePolicy(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryCapturePolicyOptionList, routed to the provider methods ending in
        /// QueryCapturePolicyOptionList.
        /// </summary>
        class QueryCapturePolicyOptionListDelegate : AstDelegate<TSqlQueryCapturePolicyOptionList, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryCapturePolicyOptionListDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryCapturePolicyOptionList node, TContext ctx)
            {
                // VisitQueryCapturePolicyOptionList receives the list node as a whole.
                owner.VisitQueryCapturePolicyOptionList(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryCapturePolicyOptionList node, TContext ctx)
            {
                // BeforeChildrenQueryCapturePolicyOptionList runs before the list's entries and
                // AfterChildrenQueryCapturePolicyOptionList after them.
                owner.BeforeChildrenQueryCapturePolicyOptionList(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryCapturePolicyOptionList node, TContext ctx)
            {
                owner.AfterChildrenQueryCapturePolicyOptionList(node, ctx);
            }

            protected override void EnterNode(TSqlQueryCapturePolicyOptionList node, TContext ctx)
            {
                // Entry and exit go to EnterNodeQueryCapturePolicyOptionList and
                // ExitNodeQueryCapturePolicyOptionList.
                owner.EnterNodeQueryCapturePolicyOptionList(node, ctx);
            }

            protected override void ExitNode(TSqlQueryCapturePolicyOptionList node, TContext ctx)
            {
                owner.ExitNodeQueryCapturePolicyOptionList(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryStoreClear, one of several query store node delegates that each
        /// keep their own provider hooks.
        /// </summary>
        class QueryStoreClearDelegate : AstDelegate<TSqlQueryStoreClear, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryStoreClearDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreClear node, TContext ctx)
            {
                // VisitQueryStoreClear receives the typed node.
                owner.VisitQueryStoreClear(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreClear node, TContext ctx)
            {
                // BeforeChildrenQueryStoreClear and AfterChildrenQueryStoreClear bracket its
                // children.
                owner.BeforeChildrenQueryStoreClear(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreClear node, TContext ctx)
            {
                owner.AfterChildrenQueryStoreClear(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreClear node, TContext ctx)
            {
                // EnterNodeQueryStoreClear and ExitNodeQueryStoreClear bracket the node.
                owner.EnterNodeQueryStoreClear(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreClear node, TContext ctx)
            {
                owner.ExitNodeQueryStoreClear(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryStoreKeywordEqual, mapped to the provider methods ending in
        /// QueryStoreKeywordEqual.
        /// </summary>
        class QueryStoreKeywordEqualDelegate : AstDelegate<TSqlQueryStoreKeywordEqual, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryStoreKeywordEqualDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreKeywordEqual node, TContext ctx)
            {
                // VisitQueryStoreKeywordEqual gets the node with no processing done here.
                owner.VisitQueryStoreKeywordEqual(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreKeywordEqual node, TContext ctx)
            {
                // Children hooks go to BeforeChildrenQueryStoreKeywordEqual and
                // AfterChildrenQueryStoreKeywordEqual.
                owner.BeforeChildrenQueryStoreKeywordEqual(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreKeywordEqual node, TContext ctx)
            {
                owner.AfterChildrenQueryStoreKeywordEqual(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreKeywordEqual node, TContext ctx)
            {
                // Enter and exit go to EnterNodeQueryStoreKeywordEqual and
                // ExitNodeQueryStoreKeywordEqual.
                owner.EnterNodeQueryStoreKeywordEqual(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreKeywordEqual node, TContext ctx)
            {
                owner.ExitNodeQueryStoreKeywordEqual(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryStoreList, giving the provider list-level hooks separate from
        /// those of the query store nodes.
        /// </summary>
        class QueryStoreListDelegate : AstDelegate<TSqlQueryStoreList, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryStoreListDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreList node, TContext ctx)
            {
                // VisitQueryStoreList receives the list node.
                owner.VisitQueryStoreList(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreList node, TContext ctx)
            {
                // BeforeChildrenQueryStoreList and AfterChildrenQueryStoreList surround the list's
                // entries.
                owner.BeforeChildrenQueryStoreList(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreList node, TContext ctx)
            {
                owner.AfterChildrenQueryStoreList(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreList node, TContext ctx)
            {
                // EnterNodeQueryStoreList and ExitNodeQueryStoreList bracket the list node.
                owner.EnterNodeQueryStoreList(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreList node, TContext ctx)
            {
                owner.ExitNodeQueryStoreList(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryStoreNumber, routed to the provider methods ending in
        /// QueryStoreNumber.
        /// </summary>
        class QueryStoreNumberDelegate : AstDelegate<TSqlQueryStoreNumber, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryStoreNumberDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreNumber node, TContext ctx)
            {
                // VisitQueryStoreNumber is where the provider can read the node; nothing is
                // checked here.
                owner.VisitQueryStoreNumber(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreNumber node, TContext ctx)
            {
                // Before and after children go to BeforeChildrenQueryStoreNumber and
                // AfterChildrenQueryStoreNumber.
                owner.BeforeChildrenQueryStoreNumber(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreNumber node, TContext ctx)
            {
                owner.AfterChildrenQueryStoreNumber(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreNumber node, TContext ctx)
            {
                // Entry and exit go to EnterNodeQueryStoreNumber and ExitNodeQueryStoreNumber.
                owner.EnterNodeQueryStoreNumber(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreNumber node, TContext ctx)
            {
                owner.ExitNodeQueryStoreNumber(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryStoreOff; kept apart from the on delegate below so each node type
        /// has its own provider hooks.
        /// </summary>
        class QueryStoreOffDelegate : AstDelegate<TSqlQueryStoreOff, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryStoreOffDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreOff node, TContext ctx)
            {
                // VisitQueryStoreOff receives the typed node.
                owner.VisitQueryStoreOff(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreOff node, TContext ctx)
            {
                // BeforeChildrenQueryStoreOff and AfterChildrenQueryStoreOff bracket its children.
                owner.BeforeChildrenQueryStoreOff(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreOff node, TContext ctx)
            {
                owner.AfterChildrenQueryStoreOff(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreOff node, TContext ctx)
            {
                // EnterNodeQueryStoreOff and ExitNodeQueryStoreOff bracket the node.
                owner.EnterNodeQueryStoreOff(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreOff node, TContext ctx)
            {
                owner.ExitNodeQueryStoreOff(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlQueryStoreOn, the counterpart of the off delegate, mapped to the
        /// methods ending in QueryStoreOn.
        /// </summary>
        class QueryStoreOnDelegate : AstDelegate<TSqlQueryStoreOn, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;

            public QueryStoreOnDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreOn node, TContext ctx)
            {
                // VisitQueryStoreOn receives the typed node.
                owner.VisitQueryStoreOn(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreOn node, TContext ctx)
            {
                // BeforeChildrenQueryStoreOn and AfterChildrenQueryStoreOn bracket its children.
                owner.BeforeChildrenQueryStoreOn(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreOn node, TContext ctx)
            {
                owner.AfterChildrenQueryStoreOn(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreOn node, TContext ctx)
            {
                // EnterNodeQueryStoreOn and ExitNodeQueryStoreOn bracket the node.
                owner.EnterNodeQueryStoreOn(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreOn node, TContext ctx)
            {
                owner.ExitNodeQueryStoreOn(node, ctx);
            }
        }

        partial class QueryStoreOptionDelegate : AstDelegate<TSqlQueryStoreOption, TContext>
        {
            /// <summary>
            /// Provider reference for the query store option delegate, read by its Visit and
            /// BeforeChildren overrides below.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction contract as the other delegates: provider stored, request passed
            /// to the base.
            /// </summary>
            public QueryStoreOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlQueryStoreOption node, TContext ctx)
            {
                // Visit on a TSqlQueryStoreOption node calls VisitQueryStoreOption with the same
                // node and context.
                owner.VisitQueryStoreOption(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreOption node, TContext ctx)
            {
                // Forwards to BeforeChildrenQueryStoreOption before the option's children are
                // handled.
                owner.BeforeChildrenQueryStoreOption(node, ctx);
            }
        }

    }
}
