/*
 * Routes traversal callbacks for Vt-specific SQL AST node types back into the enclosing
 * VtDelegateProvider. Each private nested class binds one node type to the AstDelegate base and
 * overrides five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook
 * forwards the node and context unchanged to the provider method named after that hook and node
 * type. The delegates keep no state of their own except the owner reference and what the base
 * keeps from the VisitorRequest, so all per-node behaviour lives in the provider's methods.
 * Whatever invokes the hooks decides their order, because the delegates never call one another.
 * The Stat delegate alone converts its node to SqlStat before forwarding.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

public abstract partial class VtDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Binds VtViewInheritedPrivileges nodes to the provider's ViewInheritedPrivileges methods. As
    /// a private class nested in the generic provider, it shares the provider's TContext, and only
    /// provider code can create it.
    /// </summary>
    private class ViewInheritedPrivilegesDelegate : AstDelegate<VtViewInheritedPrivileges, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public ViewInheritedPrivilegesDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // The owner is stored without a null check. A null provider therefore surfaces only
            // later, as a NullReferenceException on the first hook call, not at construction.
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtViewInheritedPrivileges node, TContext ctx)
        {
            // Passes node and ctx through exactly as received. The hook returns nothing, so
            // anything the provider produces must be left in ctx or on the node.
            this.owner.VisitViewInheritedPrivileges(node, ctx);
        }

        /// <summary>
        /// Like every hook below, this one only forwards. To change how this node is handled,
        /// change the provider's BeforeChildrenViewInheritedPrivileges, not this class.
        /// </summary>
        protected override void BeforeChildren(VtViewInheritedPrivileges node, TContext ctx)
        {
            this.owner.BeforeChildrenViewInheritedPrivileges(node, ctx);
        }

        /// <summary>
        /// Forwards to the provider's AfterChildren method. Pairing it with BeforeChildren around
        /// the node's children is the job of whatever invokes these hooks, not of this delegate.
        /// </summary>
        protected override void AfterChildren(VtViewInheritedPrivileges node, TContext ctx)
        {
            this.owner.AfterChildrenViewInheritedPrivileges(node, ctx);
        }

        /// <summary>
        /// This delegate does no matching between EnterNode and ExitNode. Any state a provider
        /// opens in ctx on enter has to be closed by its own exit method.
        /// </summary>
        protected override void EnterNode(VtViewInheritedPrivileges node, TContext ctx)
        {
            this.owner.EnterNodeViewInheritedPrivileges(node, ctx);
        }

        /// <summary>
        /// Reaches a different provider method from EnterNode, so the two handlers share
        /// information only through ctx, the node or provider fields.
        /// </summary>
        protected override void ExitNode(VtViewInheritedPrivileges node, TContext ctx)
        {
            this.owner.ExitNodeViewInheritedPrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Forwards each hook for VtAccessrankClause nodes to the owner's AccessrankClause methods,
    /// hook name first and node-type suffix second.
    /// </summary>
    private class AccessrankClauseDelegate : AstDelegate<VtAccessrankClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public AccessrankClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtAccessrankClause node, TContext ctx)
        {
            // A delegate of this shape for a new node type needs all five owner methods with
            // matching names, because each call here must resolve at compile time.
            this.owner.VisitAccessrankClause(node, ctx);
        }

        protected override void BeforeChildren(VtAccessrankClause node, TContext ctx)
        {
            this.owner.BeforeChildrenAccessrankClause(node, ctx);
        }

        protected override void AfterChildren(VtAccessrankClause node, TContext ctx)
        {
            this.owner.AfterChildrenAccessrankClause(node, ctx);
        }

        protected override void EnterNode(VtAccessrankClause node, TContext ctx)
        {
            this.owner.EnterNodeAccessrankClause(node, ctx);
        }

        protected override void ExitNode(VtAccessrankClause node, TContext ctx)
        {
            this.owner.ExitNodeAccessrankClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtAllProjections hooks to the owner's AllProjections methods. The delegate reads no
    /// member of the node, so the node's contents matter only to the provider.
    /// </summary>
    private class AllProjectionsDelegate : AstDelegate<VtAllProjections, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public AllProjectionsDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtAllProjections node, TContext ctx)
        {
            this.owner.VisitAllProjections(node, ctx);
        }

        /// <summary>
        /// No override here calls its base method, so any default the AstDelegate base may define
        /// for a hook is replaced by the single owner call.
        /// </summary>
        protected override void BeforeChildren(VtAllProjections node, TContext ctx)
        {
            this.owner.BeforeChildrenAllProjections(node, ctx);
        }

        protected override void AfterChildren(VtAllProjections node, TContext ctx)
        {
            this.owner.AfterChildrenAllProjections(node, ctx);
        }

        protected override void EnterNode(VtAllProjections node, TContext ctx)
        {
            this.owner.EnterNodeAllProjections(node, ctx);
        }

        protected override void ExitNode(VtAllProjections node, TContext ctx)
        {
            this.owner.ExitNodeAllProjections(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtEnabledDisabledConstraintOption hooks to the owner's
    /// EnabledDisabledConstraintOption methods, one call per hook and nothing else.
    /// </summary>
    private class EnabledDisabledConstraintOptionDelegate : AstDelegate<VtEnabledDisabledConstraintOption, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public EnabledDisabledConstraintOptionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtEnabledDisabledConstraintOption node, TContext ctx)
        {
            // Exceptions thrown by the owner method propagate straight out, since no hook here
            // catches or wraps them.
            this.owner.VisitEnabledDisabledConstraintOption(node, ctx);
        }

        protected override void BeforeChildren(VtEnabledDisabledConstraintOption node, TContext ctx)
        {
            this.owner.BeforeChildrenEnabledDisabledConstraintOption(node, ctx);
        }

        protected override void AfterChildren(VtEnabledDisabledConstraintOption node, TContext ctx)
        {
            this.owner.AfterChildrenEnabledDisabledConstraintOption(node, ctx);
        }

        protected override void EnterNode(VtEnabledDisabledConstraintOption node, TContext ctx)
        {
            this.owner.EnterNodeEnabledDisabledConstraintOption(node, ctx);
        }

        protected override void ExitNode(VtEnabledDisabledConstraintOption node, TContext ctx)
        {
            this.owner.ExitNodeEnabledDisabledConstraintOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtEncodedByClause hooks to the owner's EncodedByClause methods.
    /// </summary>
    private class EncodedByClauseDelegate : AstDelegate<VtEncodedByClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public EncodedByClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // The field is readonly, so a delegate stays bound to the provider that built it.
            // Every delegate built by one provider works against that same provider's state.
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtEncodedByClause node, TContext ctx)
        {
            // The hooks return void, so any result of handling this clause must be written into
            // ctx or the node by the owner method.
            this.owner.VisitEncodedByClause(node, ctx);
        }

        protected override void BeforeChildren(VtEncodedByClause node, TContext ctx)
        {
            this.owner.BeforeChildrenEncodedByClause(node, ctx);
        }

        protected override void AfterChildren(VtEncodedByClause node, TContext ctx)
        {
            this.owner.AfterChildrenEncodedByClause(node, ctx);
        }

        protected override void EnterNode(VtEncodedByClause node, TContext ctx)
        {
            this.owner.EnterNodeEncodedByClause(node, ctx);
        }

        protected override void ExitNode(VtEncodedByClause node, TContext ctx)
        {
            this.owner.ExitNodeEncodedByClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtEncodingClause hooks to the owner's EncodingClause methods. It is separate from
    /// the EncodedByClause delegate above, and each reaches only its own five owner methods.
    /// </summary>
    private class EncodingClauseDelegate : AstDelegate<VtEncodingClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public EncodingClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtEncodingClause node, TContext ctx)
        {
            // The node is passed at its concrete type VtEncodingClause, so the owner method can
            // reach its members without a cast.
            this.owner.VisitEncodingClause(node, ctx);
        }

        protected override void BeforeChildren(VtEncodingClause node, TContext ctx)
        {
            this.owner.BeforeChildrenEncodingClause(node, ctx);
        }

        protected override void AfterChildren(VtEncodingClause node, TContext ctx)
        {
            this.owner.AfterChildrenEncodingClause(node, ctx);
        }

        protected override void EnterNode(VtEncodingClause node, TContext ctx)
        {
            this.owner.EnterNodeEncodingClause(node, ctx);
        }

        protected override void ExitNode(VtEncodingClause node, TContext ctx)
        {
            this.owner.ExitNodeEncodingClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtEpoch hooks to the owner's Epoch methods.
    /// </summary>
    private class EpochDelegate : AstDelegate<VtEpoch, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public EpochDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtEpoch node, TContext ctx)
        {
            // All five hooks here behave alike: one call with the same two arguments, and nothing
            // before or after it.
            this.owner.VisitEpoch(node, ctx);
        }

        protected override void BeforeChildren(VtEpoch node, TContext ctx)
        {
            this.owner.BeforeChildrenEpoch(node, ctx);
        }

        protected override void AfterChildren(VtEpoch node, TContext ctx)
        {
            this.owner.AfterChildrenEpoch(node, ctx);
        }

        protected override void EnterNode(VtEpoch node, TContext ctx)
        {
            this.owner.EnterNodeEpoch(node, ctx);
        }

        protected override void ExitNode(VtEpoch node, TContext ctx)
        {
            this.owner.ExitNodeEpoch(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtEpochQuery hooks to the owner's EpochQuery methods. These are separate from the
    /// Epoch and EpochTime delegates, which call differently named owner methods.
    /// </summary>
    private class EpochQueryDelegate : AstDelegate<VtEpochQuery, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public EpochQueryDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtEpochQuery node, TContext ctx)
        {
            // The delegate adds no filtering, so every call that reaches this hook reaches
            // VisitEpochQuery.
            this.owner.VisitEpochQuery(node, ctx);
        }

        protected override void BeforeChildren(VtEpochQuery node, TContext ctx)
        {
            this.owner.BeforeChildrenEpochQuery(node, ctx);
        }

        protected override void AfterChildren(VtEpochQuery node, TContext ctx)
        {
            this.owner.AfterChildrenEpochQuery(node, ctx);
        }

        protected override void EnterNode(VtEpochQuery node, TContext ctx)
        {
            this.owner.EnterNodeEpochQuery(node, ctx);
        }

        protected override void ExitNode(VtEpochQuery node, TContext ctx)
        {
            this.owner.ExitNodeEpochQuery(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtEpochTime hooks to the owner's EpochTime methods.
    /// </summary>
    private class EpochTimeDelegate : AstDelegate<VtEpochTime, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public EpochTimeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtEpochTime node, TContext ctx)
        {
            // ctx is forwarded as the delegate received it. When TContext is a reference type,
            // changes the owner makes are seen by later hooks; a value-type TContext reaches the
            // owner as a copy, and changes to it are lost on return.
            this.owner.VisitEpochTime(node, ctx);
        }

        protected override void BeforeChildren(VtEpochTime node, TContext ctx)
        {
            this.owner.BeforeChildrenEpochTime(node, ctx);
        }

        protected override void AfterChildren(VtEpochTime node, TContext ctx)
        {
            this.owner.AfterChildrenEpochTime(node, ctx);
        }

        protected override void EnterNode(VtEpochTime node, TContext ctx)
        {
            this.owner.EnterNodeEpochTime(node, ctx);
        }

        protected override void ExitNode(VtEpochTime node, TContext ctx)
        {
            this.owner.ExitNodeEpochTime(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtGroupByClause hooks to the owner's GroupByClause methods.
    /// </summary>
    private class GroupByClauseDelegate : AstDelegate<VtGroupByClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public GroupByClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtGroupByClause node, TContext ctx)
        {
            this.owner.VisitGroupByClause(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are separate owner calls. Work that must wrap this
        /// clause's children therefore has to be split between the two owner methods.
        /// </summary>
        protected override void BeforeChildren(VtGroupByClause node, TContext ctx)
        {
            this.owner.BeforeChildrenGroupByClause(node, ctx);
        }

        protected override void AfterChildren(VtGroupByClause node, TContext ctx)
        {
            this.owner.AfterChildrenGroupByClause(node, ctx);
        }

        protected override void EnterNode(VtGroupByClause node, TContext ctx)
        {
            this.owner.EnterNodeGroupByClause(node, ctx);
        }

        protected override void ExitNode(VtGroupByClause node, TContext ctx)
        {
            this.owner.ExitNodeGroupByClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtGroupedClause hooks to the owner's GroupedClause methods.
    /// </summary>
    private class GroupedClauseDelegate : AstDelegate<VtGroupedClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public GroupedClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtGroupedClause node, TContext ctx)
        {
            // Makes a single owner call. If that owner method does nothing, this node type has no
            // effect through this delegate.
            this.owner.VisitGroupedClause(node, ctx);
        }

        protected override void BeforeChildren(VtGroupedClause node, TContext ctx)
        {
            this.owner.BeforeChildrenGroupedClause(node, ctx);
        }

        protected override void AfterChildren(VtGroupedClause node, TContext ctx)
        {
            this.owner.AfterChildrenGroupedClause(node, ctx);
        }

        protected override void EnterNode(VtGroupedClause node, TContext ctx)
        {
            this.owner.EnterNodeGroupedClause(node, ctx);
        }

        protected override void ExitNode(VtGroupedClause node, TContext ctx)
        {
            this.owner.ExitNodeGroupedClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtHashSegmentationClause hooks to the owner's HashSegmentationClause methods. The
    /// UnsegmentedClause and SegmentationSpec delegates reach their own owner methods.
    /// </summary>
    private class HashSegmentationClauseDelegate : AstDelegate<VtHashSegmentationClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public HashSegmentationClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtHashSegmentationClause node, TContext ctx)
        {
            // The node arrives typed as VtHashSegmentationClause and is handed on unchanged; no
            // check or conversion happens here.
            this.owner.VisitHashSegmentationClause(node, ctx);
        }

        protected override void BeforeChildren(VtHashSegmentationClause node, TContext ctx)
        {
            this.owner.BeforeChildrenHashSegmentationClause(node, ctx);
        }

        protected override void AfterChildren(VtHashSegmentationClause node, TContext ctx)
        {
            this.owner.AfterChildrenHashSegmentationClause(node, ctx);
        }

        protected override void EnterNode(VtHashSegmentationClause node, TContext ctx)
        {
            this.owner.EnterNodeHashSegmentationClause(node, ctx);
        }

        protected override void ExitNode(VtHashSegmentationClause node, TContext ctx)
        {
            this.owner.ExitNodeHashSegmentationClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtInheritedPrivileges hooks to the owner's InheritedPrivileges methods. It is
    /// separate from the ViewInheritedPrivileges delegate at the top, whose owner methods carry the
    /// longer suffix.
    /// </summary>
    private class InheritedPrivilegesDelegate : AstDelegate<VtInheritedPrivileges, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public InheritedPrivilegesDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtInheritedPrivileges node, TContext ctx)
        {
            // Renaming an owner method means changing the matching call in exactly one delegate,
            // since each owner method is called from a single hook here.
            this.owner.VisitInheritedPrivileges(node, ctx);
        }

        protected override void BeforeChildren(VtInheritedPrivileges node, TContext ctx)
        {
            this.owner.BeforeChildrenInheritedPrivileges(node, ctx);
        }

        protected override void AfterChildren(VtInheritedPrivileges node, TContext ctx)
        {
            this.owner.AfterChildrenInheritedPrivileges(node, ctx);
        }

        protected override void EnterNode(VtInheritedPrivileges node, TContext ctx)
        {
            this.owner.EnterNodeInheritedPrivileges(node, ctx);
        }

        protected override void ExitNode(VtInheritedPrivileges node, TContext ctx)
        {
            this.owner.ExitNodeInheritedPrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtIntoClause hooks to the owner's IntoClause methods.
    /// </summary>
    private class IntoClauseDelegate : AstDelegate<VtIntoClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public IntoClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtIntoClause node, TContext ctx)
        {
            // node and ctx go to the owner in the same order as the hook's own parameters, with no
            // wrapping.
            this.owner.VisitIntoClause(node, ctx);
        }

        protected override void BeforeChildren(VtIntoClause node, TContext ctx)
        {
            this.owner.BeforeChildrenIntoClause(node, ctx);
        }

        protected override void AfterChildren(VtIntoClause node, TContext ctx)
        {
            this.owner.AfterChildrenIntoClause(node, ctx);
        }

        protected override void EnterNode(VtIntoClause node, TContext ctx)
        {
            this.owner.EnterNodeIntoClause(node, ctx);
        }

        protected override void ExitNode(VtIntoClause node, TContext ctx)
        {
            this.owner.ExitNodeIntoClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtLimitAll hooks to the owner's LimitAll methods.
    /// </summary>
    private class LimitAllDelegate : AstDelegate<VtLimitAll, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public LimitAllDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtLimitAll node, TContext ctx)
        {
            // The delegate inspects no property of the node, so it treats every VtLimitAll
            // instance the same way.
            this.owner.VisitLimitAll(node, ctx);
        }

        protected override void BeforeChildren(VtLimitAll node, TContext ctx)
        {
            this.owner.BeforeChildrenLimitAll(node, ctx);
        }

        protected override void AfterChildren(VtLimitAll node, TContext ctx)
        {
            this.owner.AfterChildrenLimitAll(node, ctx);
        }

        protected override void EnterNode(VtLimitAll node, TContext ctx)
        {
            this.owner.EnterNodeLimitAll(node, ctx);
        }

        protected override void ExitNode(VtLimitAll node, TContext ctx)
        {
            this.owner.ExitNodeLimitAll(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtOnCommitScope hooks to the owner's OnCommitScope methods.
    /// </summary>
    private class OnCommitScopeDelegate : AstDelegate<VtOnCommitScope, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public OnCommitScopeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtOnCommitScope node, TContext ctx)
        {
            // Anything the owner method stores in ctx here is visible to the later OnCommitScope
            // hooks only if ctx is a shared reference.
            this.owner.VisitOnCommitScope(node, ctx);
        }

        protected override void BeforeChildren(VtOnCommitScope node, TContext ctx)
        {
            this.owner.BeforeChildrenOnCommitScope(node, ctx);
        }

        protected override void AfterChildren(VtOnCommitScope node, TContext ctx)
        {
            this.owner.AfterChildrenOnCommitScope(node, ctx);
        }

        protected override void EnterNode(VtOnCommitScope node, TContext ctx)
        {
            this.owner.EnterNodeOnCommitScope(node, ctx);
        }

        protected override void ExitNode(VtOnCommitScope node, TContext ctx)
        {
            this.owner.ExitNodeOnCommitScope(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtProjectionClause hooks to the owner's ProjectionClause methods. The name differs
    /// from ProjectionsList below, and each delegate calls only methods with its own suffix.
    /// </summary>
    private class ProjectionClauseDelegate : AstDelegate<VtProjectionClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public ProjectionClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtProjectionClause node, TContext ctx)
        {
            // Single forwarding call, with no handling of the clause's children inside this hook.
            this.owner.VisitProjectionClause(node, ctx);
        }

        protected override void BeforeChildren(VtProjectionClause node, TContext ctx)
        {
            this.owner.BeforeChildrenProjectionClause(node, ctx);
        }

        protected override void AfterChildren(VtProjectionClause node, TContext ctx)
        {
            this.owner.AfterChildrenProjectionClause(node, ctx);
        }

        protected override void EnterNode(VtProjectionClause node, TContext ctx)
        {
            this.owner.EnterNodeProjectionClause(node, ctx);
        }

        protected override void ExitNode(VtProjectionClause node, TContext ctx)
        {
            this.owner.ExitNodeProjectionClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtProjectionsList hooks to the owner's ProjectionsList methods.
    /// </summary>
    private class ProjectionsListDelegate : AstDelegate<VtProjectionsList, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public ProjectionsListDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtProjectionsList node, TContext ctx)
        {
            // Hands the list node over whole; visiting its elements is left to the traversal and
            // the owner method.
            this.owner.VisitProjectionsList(node, ctx);
        }

        protected override void BeforeChildren(VtProjectionsList node, TContext ctx)
        {
            this.owner.BeforeChildrenProjectionsList(node, ctx);
        }

        protected override void AfterChildren(VtProjectionsList node, TContext ctx)
        {
            this.owner.AfterChildrenProjectionsList(node, ctx);
        }

        protected override void EnterNode(VtProjectionsList node, TContext ctx)
        {
            this.owner.EnterNodeProjectionsList(node, ctx);
        }

        protected override void ExitNode(VtProjectionsList node, TContext ctx)
        {
            this.owner.ExitNodeProjectionsList(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtRoutineBodyCompoundStat hooks to the owner's RoutineBodyCompoundStat methods.
    /// Unlike the Stat delegate below, it passes the node at its own type with no cast.
    /// </summary>
    private class RoutineBodyCompoundStatDelegate : AstDelegate<VtRoutineBodyCompoundStat, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public RoutineBodyCompoundStatDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtRoutineBodyCompoundStat node, TContext ctx)
        {
            // The owner method receives the full VtRoutineBodyCompoundStat, not a base statement
            // type.
            this.owner.VisitRoutineBodyCompoundStat(node, ctx);
        }

        protected override void BeforeChildren(VtRoutineBodyCompoundStat node, TContext ctx)
        {
            this.owner.BeforeChildrenRoutineBodyCompoundStat(node, ctx);
        }

        protected override void AfterChildren(VtRoutineBodyCompoundStat node, TContext ctx)
        {
            this.owner.AfterChildrenRoutineBodyCompoundStat(node, ctx);
        }

        protected override void EnterNode(VtRoutineBodyCompoundStat node, TContext ctx)
        {
            this.owner.EnterNodeRoutineBodyCompoundStat(node, ctx);
        }

        protected override void ExitNode(VtRoutineBodyCompoundStat node, TContext ctx)
        {
            this.owner.ExitNodeRoutineBodyCompoundStat(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtSegmentationSpec hooks to the owner's SegmentationSpec methods.
    /// </summary>
    private class SegmentationSpecDelegate : AstDelegate<VtSegmentationSpec, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public SegmentationSpecDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtSegmentationSpec node, TContext ctx)
        {
            // The delegate does not check which kind of segmentation the node holds; any such
            // distinction is made by the owner.
            this.owner.VisitSegmentationSpec(node, ctx);
        }

        protected override void BeforeChildren(VtSegmentationSpec node, TContext ctx)
        {
            this.owner.BeforeChildrenSegmentationSpec(node, ctx);
        }

        protected override void AfterChildren(VtSegmentationSpec node, TContext ctx)
        {
            this.owner.AfterChildrenSegmentationSpec(node, ctx);
        }

        protected override void EnterNode(VtSegmentationSpec node, TContext ctx)
        {
            this.owner.EnterNodeSegmentationSpec(node, ctx);
        }

        protected override void ExitNode(VtSegmentationSpec node, TContext ctx)
        {
            this.owner.ExitNodeSegmentationSpec(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtSpecificLanguage hooks to the owner's SpecificLanguage methods.
    /// </summary>
    private class SpecificLanguageDelegate : AstDelegate<VtSpecificLanguage, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public SpecificLanguageDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtSpecificLanguage node, TContext ctx)
        {
            // The call is made straight through the owner field on every hook, so the delegate
            // always reaches the provider it was constructed with.
            this.owner.VisitSpecificLanguage(node, ctx);
        }

        protected override void BeforeChildren(VtSpecificLanguage node, TContext ctx)
        {
            this.owner.BeforeChildrenSpecificLanguage(node, ctx);
        }

        protected override void AfterChildren(VtSpecificLanguage node, TContext ctx)
        {
            this.owner.AfterChildrenSpecificLanguage(node, ctx);
        }

        protected override void EnterNode(VtSpecificLanguage node, TContext ctx)
        {
            this.owner.EnterNodeSpecificLanguage(node, ctx);
        }

        protected override void ExitNode(VtSpecificLanguage node, TContext ctx)
        {
            this.owner.ExitNodeSpecificLanguage(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtStat hooks, but unlike every other delegate here it casts the node to SqlStat
    /// first. The calls therefore land on owner Stat methods whose parameter takes SqlStat rather
    /// than VtStat.
    /// </summary>
    private class StatDelegate : AstDelegate<VtStat, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public StatDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtStat node, TContext ctx)
        {
            // The owner receives the node typed as SqlStat, so owner code sees only SqlStat
            // members unless it casts back to VtStat.
            this.owner.VisitStat((SqlStat)node, ctx);
        }

        protected override void BeforeChildren(VtStat node, TContext ctx)
        {
            // All five Stat hooks apply the same cast, so the owner's five Stat methods see the
            // node at the same static type throughout its traversal.
            this.owner.BeforeChildrenStat((SqlStat)node, ctx);
        }

        protected override void AfterChildren(VtStat node, TContext ctx)
        {
            this.owner.AfterChildrenStat((SqlStat)node, ctx);
        }

        protected override void EnterNode(VtStat node, TContext ctx)
        {
            this.owner.EnterNodeStat((SqlStat)node, ctx);
        }

        protected override void ExitNode(VtStat node, TContext ctx)
        {
            this.owner.ExitNodeStat((SqlStat)node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtUnsegmentedClause hooks to the owner's UnsegmentedClause methods.
    /// </summary>
    private class UnsegmentedClauseDelegate : AstDelegate<VtUnsegmentedClause, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public UnsegmentedClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtUnsegmentedClause node, TContext ctx)
        {
            // A single call per hook, matching the pattern of every delegate here apart from the
            // Stat cast.
            this.owner.VisitUnsegmentedClause(node, ctx);
        }

        protected override void BeforeChildren(VtUnsegmentedClause node, TContext ctx)
        {
            this.owner.BeforeChildrenUnsegmentedClause(node, ctx);
        }

        protected override void AfterChildren(VtUnsegmentedClause node, TContext ctx)
        {
            this.owner.AfterChildrenUnsegmentedClause(node, ctx);
        }

        protected override void EnterNode(VtUnsegmentedClause node, TContext ctx)
        {
            this.owner.EnterNodeUnsegmentedClause(node, ctx);
        }

        protected override void ExitNode(VtUnsegmentedClause node, TContext ctx)
        {
            this.owner.ExitNodeUnsegmentedClause(node, ctx);
        }
    }

    /// <summary>
    /// Forwards VtValueArgument hooks to the owner's ValueArgument methods.
    /// </summary>
    private class ValueArgumentDelegate : AstDelegate<VtValueArgument, TContext>
    {
        // The owner object as the corresponding delegate provider
        private readonly VtDelegateProvider<TContext> owner;

        // Constructor
        public ValueArgumentDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        // Applies the specific algorithm for this case
        protected override void Visit(VtValueArgument node, TContext ctx)
        {
            // The owner gets the VtValueArgument at its concrete type, so it can read the
            // argument's members directly.
            this.owner.VisitValueArgument(node, ctx);
        }

        protected override void BeforeChildren(VtValueArgument node, TContext ctx)
        {
            this.owner.BeforeChildrenValueArgument(node, ctx);
        }

        protected override void AfterChildren(VtValueArgument node, TContext ctx)
        {
            this.owner.AfterChildrenValueArgument(node, ctx);
        }

        /// <summary>
        /// Entry into this node is forwarded separately from Visit, leaving the owner to decide
        /// which of the two does the real work.
        /// </summary>
        protected override void EnterNode(VtValueArgument node, TContext ctx)
        {
            this.owner.EnterNodeValueArgument(node, ctx);
        }

        protected override void ExitNode(VtValueArgument node, TContext ctx)
        {
            this.owner.ExitNodeValueArgument(node, ctx);
        }
    }
}
