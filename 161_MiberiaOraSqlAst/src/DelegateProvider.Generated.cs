/*
 * Turns the generic visitor hooks into per-node-type callbacks on OraDelegateProvider<TContext>.
 * Each nested delegate class binds AstDelegate to one Ora node type. In every hook it overrides,
 * it hands the typed node and the context straight to an owner method named after the hook and the
 * node type. The owner is held in a readonly field, and most classes receive it through a
 * constructor that also takes a VisitorRequest for the base class. The delegates hold no other
 * state, so anything a traversal collects lives in the owner or in ctx. Warnings CS0108, CS0114
 * and CS0105 are silenced for the file; they cover members that hide inherited ones and repeated
 * using directives.
 */
#pragma warning disable CS0108, CS0105, CS0114
#nullable enable
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
/// <summary>
/// Auto-generated delegate provider for Ora AST nodes.
/// </summary>
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region MonitoringNoMonitoringClauseDelegate

    private partial class MonitoringNoMonitoringClauseDelegate : AstDelegate<OraMonitoringNoMonitoringClause, TContext>
    {
        #region Implementations

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraMonitoringNoMonitoringClause node, TContext ctx)
        {
            // Only AfterChildren, EnterNode and ExitNode are overridden in this declaration; no
            // Visit or BeforeChildren override appears here for OraMonitoringNoMonitoringClause. A
            // new hook for this node type should follow the same one-line forwarding pattern as
            // the other delegates. Because the node arrives already typed, the owner's callback
            // needs no cast.
            owner.AfterChildrenMonitoringNoMonitoringClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraMonitoringNoMonitoringClause node, TContext ctx)
        {
            // Passes node and ctx on unchanged. The delegate adds no checks, so handling a null
            // node or a particular context value is left to the owner's method.
            owner.EnterNodeMonitoringNoMonitoringClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraMonitoringNoMonitoringClause node, TContext ctx)
        {
            // ExitNode pairs with the EnterNode forwarding above. If the node type is renamed,
            // both owner method names must change together, or one of the two hooks stops reaching
            // the owner.
            owner.ExitNodeMonitoringNoMonitoringClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region RowNoRowDependenciesClauseDelegate

    /// <summary>
    /// Binds AstDelegate to OraRowNoRowDependenciesClause, so all five overrides below receive that
    /// concrete type. Being nested in the generic provider, the class shares its TContext, so ctx
    /// reaches the owner with exactly the type the owner's callbacks declare.
    /// </summary>
    private class RowNoRowDependenciesClauseDelegate : AstDelegate<OraRowNoRowDependenciesClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// Takes two arguments for two jobs: request goes to the AstDelegate base constructor, and
        /// owner is kept for forwarding. Under the file's nullable setting owner is a non-nullable
        /// reference, and the hooks dereference it without a check, so callers must pass a real
        /// provider.
        /// </summary>
        public RowNoRowDependenciesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // This is the only assignment of the field. Since the field is readonly, a delegate
            // instance cannot be pointed at a different provider after it is built.
            this.owner = owner;
        }

        /// <summary>
        /// The field is typed as the closed OraDelegateProvider&lt;TContext&gt;, so the calls below
        /// bind to this provider's members. As a nested class, the delegate may reach the owner's
        /// private and protected members as well as public ones.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraRowNoRowDependenciesClause node.
        /// </summary>
        protected override void Visit(OraRowNoRowDependenciesClause node, TContext ctx)
        {
            // Returns nothing, so any outcome of handling this node has to be recorded in ctx or
            // in the owner's own state.
            owner.VisitRowNoRowDependenciesClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraRowNoRowDependenciesClause node, TContext ctx)
        {
            // BeforeChildren and AfterChildren forward to separately named owner methods, so code
            // that must run on both sides of the children belongs in two owner overrides, not one.
            owner.BeforeChildrenRowNoRowDependenciesClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraRowNoRowDependenciesClause node, TContext ctx)
        {
            owner.AfterChildrenRowNoRowDependenciesClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraRowNoRowDependenciesClause node, TContext ctx)
        {
            owner.EnterNodeRowNoRowDependenciesClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraRowNoRowDependenciesClause node, TContext ctx)
        {
            owner.ExitNodeRowNoRowDependenciesClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region SizeClauseDelegate

    /// <summary>
    /// Routes OraSizeClause nodes to the owner's SizeClause callbacks. Because the base is generic
    /// over the node type, each override already holds an OraSizeClause, and the owner's methods
    /// can rely on that type.
    /// </summary>
    private class SizeClauseDelegate : AstDelegate<OraSizeClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// The constructor has the same shape as the other delegates: the VisitorRequest goes to
        /// the base constructor first, then the owner is stored for later hook calls.
        /// </summary>
        public SizeClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This is the delegate's only field. Per-traversal data is not kept here; it travels in
        /// ctx or stays in the owner.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraSizeClause node.
        /// </summary>
        protected override void Visit(OraSizeClause node, TContext ctx)
        {
            // Forwards node and ctx as given. The delegate performs no filtering, so every call
            // that reaches this override reaches VisitSizeClause.
            owner.VisitSizeClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraSizeClause node, TContext ctx)
        {
            owner.BeforeChildrenSizeClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraSizeClause node, TContext ctx)
        {
            owner.AfterChildrenSizeClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraSizeClause node, TContext ctx)
        {
            owner.EnterNodeSizeClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraSizeClause node, TContext ctx)
        {
            owner.ExitNodeSizeClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region UsingIndexClauseDelegate

    /// <summary>
    /// Handles OraUsingIndexClause. A separate delegate exists for OraUsingIndexName further down;
    /// the two forward to differently named owner methods (…UsingIndexClause and …UsingIndexName),
    /// so logic meant for one must not be placed in the other's callbacks.
    /// </summary>
    private class UsingIndexClauseDelegate : AstDelegate<OraUsingIndexClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// Stores the provider that will receive all five UsingIndexClause hooks of this instance;
        /// the request is consumed by the base constructor.
        /// </summary>
        public UsingIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Set once in the constructor and read by every override below.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraUsingIndexClause node.
        /// </summary>
        protected override void Visit(OraUsingIndexClause node, TContext ctx)
        {
            // Only the hook name changes between the five overrides; node and ctx are passed
            // through identically in each.
            owner.VisitUsingIndexClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraUsingIndexClause node, TContext ctx)
        {
            owner.BeforeChildrenUsingIndexClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraUsingIndexClause node, TContext ctx)
        {
            owner.AfterChildrenUsingIndexClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraUsingIndexClause node, TContext ctx)
        {
            owner.EnterNodeUsingIndexClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraUsingIndexClause node, TContext ctx)
        {
            owner.ExitNodeUsingIndexClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region UsingIndexNameDelegate

    /// <summary>
    /// Handles OraUsingIndexName nodes, kept apart from OraUsingIndexClause so that each reaches
    /// its own set of owner callbacks.
    /// </summary>
    private class UsingIndexNameDelegate : AstDelegate<OraUsingIndexName, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same wiring as the other delegates: the base gets the request, and the field keeps the
        /// owner.
        /// </summary>
        public UsingIndexNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly owner reference; no other instance state exists, so one delegate carries
        /// nothing from one node to the next.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraUsingIndexName node.
        /// </summary>
        protected override void Visit(OraUsingIndexName node, TContext ctx)
        {
            owner.VisitUsingIndexName(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraUsingIndexName node, TContext ctx)
        {
            // Forwards to BeforeChildrenUsingIndexName, which is a different method from
            // BeforeChildrenUsingIndexClause even though the names share a prefix.
            owner.BeforeChildrenUsingIndexName(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraUsingIndexName node, TContext ctx)
        {
            owner.AfterChildrenUsingIndexName(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraUsingIndexName node, TContext ctx)
        {
            owner.EnterNodeUsingIndexName(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraUsingIndexName node, TContext ctx)
        {
            owner.ExitNodeUsingIndexName(node, ctx);
        }
        #endregion
    }

    #endregion

    #region NoParallelDelegate

    /// <summary>
    /// Handles OraNoParallel, which has its own delegate apart from OraParallel. An owner that
    /// treats both alike must override the NoParallel and Parallel callbacks separately.
    /// </summary>
    private class NoParallelDelegate : AstDelegate<OraNoParallel, TContext>
    {
        #region Constructor

        /// <summary>
        /// Receives the provider and request. The owner is stored unchecked, so a null owner would
        /// only surface at the first hook call.
        /// </summary>
        public NoParallelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Holds the provider whose NoParallel callbacks receive each hook of this instance.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraNoParallel node.
        /// </summary>
        protected override void Visit(OraNoParallel node, TContext ctx)
        {
            // Calls VisitNoParallel, not VisitParallel. The two node types never share a callback
            // in this file.
            owner.VisitNoParallel(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraNoParallel node, TContext ctx)
        {
            owner.BeforeChildrenNoParallel(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraNoParallel node, TContext ctx)
        {
            owner.AfterChildrenNoParallel(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraNoParallel node, TContext ctx)
        {
            owner.EnterNodeNoParallel(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraNoParallel node, TContext ctx)
        {
            owner.ExitNodeNoParallel(node, ctx);
        }
        #endregion
    }

    #endregion

    #region ParallelDelegate

    /// <summary>
    /// Handles OraParallel. Options attached to it are separate node types, OraParallelOptions and
    /// OraParallelOptionItem, each with its own delegate below.
    /// </summary>
    private class ParallelDelegate : AstDelegate<OraParallel, TContext>
    {
        #region Constructor

        /// <summary>
        /// Passes the request to the base and keeps the owner, so this instance forwards
        /// OraParallel hooks to one fixed provider.
        /// </summary>
        public ParallelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Referenced by all five overrides; replacing the provider needs a new delegate instance
        /// because the field is readonly.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraParallel node.
        /// </summary>
        protected override void Visit(OraParallel node, TContext ctx)
        {
            // Forwards the OraParallel node as-is; the delegate does not look into its options.
            owner.VisitParallel(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraParallel node, TContext ctx)
        {
            owner.BeforeChildrenParallel(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraParallel node, TContext ctx)
        {
            owner.AfterChildrenParallel(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraParallel node, TContext ctx)
        {
            owner.EnterNodeParallel(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraParallel node, TContext ctx)
        {
            owner.ExitNodeParallel(node, ctx);
        }
        #endregion
    }

    #endregion

    #region ParallelOptionItemDelegate

    /// <summary>
    /// Handles the single-item node OraParallelOptionItem. The plural OraParallelOptions has its
    /// own delegate, so the owner receives separate callbacks for a container and for its items.
    /// </summary>
    private class ParallelOptionItemDelegate : AstDelegate<OraParallelOptionItem, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same constructor pattern: the base takes the request, and owner is kept for forwarding.
        /// </summary>
        public ParallelOptionItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner whose ParallelOptionItem callbacks this delegate calls.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraParallelOptionItem node.
        /// </summary>
        protected override void Visit(OraParallelOptionItem node, TContext ctx)
        {
            // Calls VisitParallelOptionItem with the item node; the owner sees each item through
            // this hook separately from the list-level VisitParallelOptions.
            owner.VisitParallelOptionItem(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraParallelOptionItem node, TContext ctx)
        {
            owner.BeforeChildrenParallelOptionItem(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraParallelOptionItem node, TContext ctx)
        {
            owner.AfterChildrenParallelOptionItem(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraParallelOptionItem node, TContext ctx)
        {
            owner.EnterNodeParallelOptionItem(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraParallelOptionItem node, TContext ctx)
        {
            owner.ExitNodeParallelOptionItem(node, ctx);
        }
        #endregion
    }

    #endregion

    #region ParallelOptionsDelegate

    /// <summary>
    /// Handles OraParallelOptions, the plural form; its callbacks end in ParallelOptions, not
    /// ParallelOptionItem.
    /// </summary>
    private class ParallelOptionsDelegate : AstDelegate<OraParallelOptions, TContext>
    {
        #region Constructor

        /// <summary>
        /// Keeps the owner for forwarding after handing the request to AstDelegate.
        /// </summary>
        public ParallelOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly provider reference shared by the five forwarding overrides.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraParallelOptions node.
        /// </summary>
        protected override void Visit(OraParallelOptions node, TContext ctx)
        {
            owner.VisitParallelOptions(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraParallelOptions node, TContext ctx)
        {
            // BeforeChildrenParallelOptions and AfterChildrenParallelOptions give the owner one
            // hook on each side of this node's children.
            owner.BeforeChildrenParallelOptions(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraParallelOptions node, TContext ctx)
        {
            owner.AfterChildrenParallelOptions(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraParallelOptions node, TContext ctx)
        {
            owner.EnterNodeParallelOptions(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraParallelOptions node, TContext ctx)
        {
            owner.ExitNodeParallelOptions(node, ctx);
        }
        #endregion
    }

    #endregion

    #region OnDeleteDelegate

    /// <summary>
    /// Handles OraOnDelete nodes. OraReferencesClause and OraSetNull have their own delegates
    /// below, so each of these node types reaches distinct owner callbacks.
    /// </summary>
    private class OnDeleteDelegate : AstDelegate<OraOnDelete, TContext>
    {
        #region Constructor

        /// <summary>
        /// Stores owner after the base has taken request; the argument order is owner first, then
        /// request, as in every constructor here.
        /// </summary>
        public OnDeleteDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The sole state of the delegate, set once at construction.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraOnDelete node.
        /// </summary>
        protected override void Visit(OraOnDelete node, TContext ctx)
        {
            // Forwards without changing ctx, so a context value set by an owner callback on an
            // enclosing node is what VisitOnDelete receives.
            owner.VisitOnDelete(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraOnDelete node, TContext ctx)
        {
            owner.BeforeChildrenOnDelete(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraOnDelete node, TContext ctx)
        {
            owner.AfterChildrenOnDelete(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraOnDelete node, TContext ctx)
        {
            owner.EnterNodeOnDelete(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraOnDelete node, TContext ctx)
        {
            owner.ExitNodeOnDelete(node, ctx);
        }
        #endregion
    }

    #endregion

    #region ReferencesClauseDelegate

    /// <summary>
    /// Handles OraReferencesClause and forwards its hooks to the owner's ReferencesClause methods.
    /// </summary>
    private class ReferencesClauseDelegate : AstDelegate<OraReferencesClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// Takes the owning provider and the VisitorRequest; only the owner is kept in this class.
        /// </summary>
        public ReferencesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly, so the owner is fixed for the lifetime of the delegate.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraReferencesClause node.
        /// </summary>
        protected override void Visit(OraReferencesClause node, TContext ctx)
        {
            owner.VisitReferencesClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraReferencesClause node, TContext ctx)
        {
            owner.BeforeChildrenReferencesClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraReferencesClause node, TContext ctx)
        {
            // AfterChildren follows the BeforeChildren forwarding above; the owner can use the
            // pair to bracket work around this node's children.
            owner.AfterChildrenReferencesClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraReferencesClause node, TContext ctx)
        {
            owner.EnterNodeReferencesClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraReferencesClause node, TContext ctx)
        {
            owner.ExitNodeReferencesClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region SetNullDelegate

    /// <summary>
    /// Handles OraSetNull nodes, kept separate from OraOnDelete so each has its own owner
    /// callbacks.
    /// </summary>
    private class SetNullDelegate : AstDelegate<OraSetNull, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same two-step setup: the base constructor consumes request, then owner is assigned.
        /// </summary>
        public SetNullDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Provider reference used by every override of this class.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraSetNull node.
        /// </summary>
        protected override void Visit(OraSetNull node, TContext ctx)
        {
            // Passes the OraSetNull node on as it is, so the owner receives the concrete type
            // without a cast.
            owner.VisitSetNull(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraSetNull node, TContext ctx)
        {
            owner.BeforeChildrenSetNull(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraSetNull node, TContext ctx)
        {
            owner.AfterChildrenSetNull(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraSetNull node, TContext ctx)
        {
            owner.EnterNodeSetNull(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraSetNull node, TContext ctx)
        {
            owner.ExitNodeSetNull(node, ctx);
        }
        #endregion
    }

    #endregion

    #region PhysicalAttributeWithTypeDelegate

    /// <summary>
    /// Handles OraPhysicalAttributeWithType and forwards to the owner's PhysicalAttributeWithType
    /// callbacks.
    /// </summary>
    private class PhysicalAttributeWithTypeDelegate : AstDelegate<OraPhysicalAttributeWithType, TContext>
    {
        #region Constructor

        /// <summary>
        /// Receives the owner and request like the other delegates; there is no other setup.
        /// </summary>
        public PhysicalAttributeWithTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The provider this delegate forwards to, assigned once above.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraPhysicalAttributeWithType node.
        /// </summary>
        protected override void Visit(OraPhysicalAttributeWithType node, TContext ctx)
        {
            owner.VisitPhysicalAttributeWithType(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraPhysicalAttributeWithType node, TContext ctx)
        {
            owner.BeforeChildrenPhysicalAttributeWithType(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraPhysicalAttributeWithType node, TContext ctx)
        {
            owner.AfterChildrenPhysicalAttributeWithType(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraPhysicalAttributeWithType node, TContext ctx)
        {
            // EnterNode and ExitNode forward to a matching pair of owner methods, so changing
            // either name on the owner side means updating this delegate too.
            owner.EnterNodePhysicalAttributeWithType(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraPhysicalAttributeWithType node, TContext ctx)
        {
            owner.ExitNodePhysicalAttributeWithType(node, ctx);
        }
        #endregion
    }

    #endregion

    #region SegmentAttributesClauseDelegate

    /// <summary>
    /// Handles OraSegmentAttributesClause. The smaller clauses such as OraTablespaceClause and
    /// OraStorageClause have their own delegates, so the owner is called separately for each node
    /// type it meets.
    /// </summary>
    private class SegmentAttributesClauseDelegate : AstDelegate<OraSegmentAttributesClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// The request goes to the base; owner is stored so the five hooks can reach the
        /// SegmentAttributesClause methods.
        /// </summary>
        public SegmentAttributesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly owner; the delegate carries nothing else between calls.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraSegmentAttributesClause node.
        /// </summary>
        protected override void Visit(OraSegmentAttributesClause node, TContext ctx)
        {
            // Visit is forwarded one-to-one; whether and when it runs relative to the other hooks
            // is decided outside this class.
            owner.VisitSegmentAttributesClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraSegmentAttributesClause node, TContext ctx)
        {
            owner.BeforeChildrenSegmentAttributesClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraSegmentAttributesClause node, TContext ctx)
        {
            owner.AfterChildrenSegmentAttributesClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraSegmentAttributesClause node, TContext ctx)
        {
            owner.EnterNodeSegmentAttributesClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraSegmentAttributesClause node, TContext ctx)
        {
            owner.ExitNodeSegmentAttributesClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region TablespaceClauseDelegate

    /// <summary>
    /// Handles OraTablespaceClause nodes and forwards them to the owner's TablespaceClause
    /// callbacks.
    /// </summary>
    private class TablespaceClauseDelegate : AstDelegate<OraTablespaceClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same constructor pattern: the base takes the request, and the owner is kept for
        /// forwarding.
        /// </summary>
        public TablespaceClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Set once in the constructor and read by each override.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraTablespaceClause node.
        /// </summary>
        protected override void Visit(OraTablespaceClause node, TContext ctx)
        {
            // Node and context are forwarded unchanged; the delegate performs no validation of the
            // clause.
            owner.VisitTablespaceClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraTablespaceClause node, TContext ctx)
        {
            owner.BeforeChildrenTablespaceClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraTablespaceClause node, TContext ctx)
        {
            owner.AfterChildrenTablespaceClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraTablespaceClause node, TContext ctx)
        {
            owner.EnterNodeTablespaceClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraTablespaceClause node, TContext ctx)
        {
            owner.ExitNodeTablespaceClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region BufferPoolDelegate

    /// <summary>
    /// Handles OraBufferPool nodes, separate from the flash-cache delegates that follow, so each of
    /// these node types reaches its own owner callbacks.
    /// </summary>
    private class BufferPoolDelegate : AstDelegate<OraBufferPool, TContext>
    {
        #region Constructor

        /// <summary>
        /// Keeps owner for forwarding after the base constructor has taken request.
        /// </summary>
        public BufferPoolDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Provider reference; the only field of the class.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraBufferPool node.
        /// </summary>
        protected override void Visit(OraBufferPool node, TContext ctx)
        {
            // Forwards to VisitBufferPool with the typed node.
            owner.VisitBufferPool(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraBufferPool node, TContext ctx)
        {
            owner.BeforeChildrenBufferPool(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraBufferPool node, TContext ctx)
        {
            owner.AfterChildrenBufferPool(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraBufferPool node, TContext ctx)
        {
            owner.EnterNodeBufferPool(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraBufferPool node, TContext ctx)
        {
            owner.ExitNodeBufferPool(node, ctx);
        }
        #endregion
    }

    #endregion

    #region CellFlashCacheDelegate

    /// <summary>
    /// Handles OraCellFlashCache. OraFlashCache has its own delegate below, and the owner callbacks
    /// differ by the Cell prefix, so the two must not be mixed up when overriding.
    /// </summary>
    private class CellFlashCacheDelegate : AstDelegate<OraCellFlashCache, TContext>
    {
        #region Constructor

        /// <summary>
        /// Stores owner; request goes to the base constructor.
        /// </summary>
        public CellFlashCacheDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly owner shared by all five hooks.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraCellFlashCache node.
        /// </summary>
        protected override void Visit(OraCellFlashCache node, TContext ctx)
        {
            // Calls VisitCellFlashCache, not VisitFlashCache.
            owner.VisitCellFlashCache(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraCellFlashCache node, TContext ctx)
        {
            owner.BeforeChildrenCellFlashCache(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraCellFlashCache node, TContext ctx)
        {
            owner.AfterChildrenCellFlashCache(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraCellFlashCache node, TContext ctx)
        {
            owner.EnterNodeCellFlashCache(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraCellFlashCache node, TContext ctx)
        {
            owner.ExitNodeCellFlashCache(node, ctx);
        }
        #endregion
    }

    #endregion

    #region EncryptDelegate

    /// <summary>
    /// Handles OraEncrypt nodes and forwards their hooks to the owner's Encrypt callbacks.
    /// </summary>
    private class EncryptDelegate : AstDelegate<OraEncrypt, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same setup as the other delegates: the base gets request, and the field gets owner.
        /// </summary>
        public EncryptDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner whose Encrypt methods receive this delegate's calls.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraEncrypt node.
        /// </summary>
        protected override void Visit(OraEncrypt node, TContext ctx)
        {
            // Forwards the node without reading it; any inspection of its contents belongs in the
            // owner's VisitEncrypt.
            owner.VisitEncrypt(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraEncrypt node, TContext ctx)
        {
            owner.BeforeChildrenEncrypt(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraEncrypt node, TContext ctx)
        {
            owner.AfterChildrenEncrypt(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraEncrypt node, TContext ctx)
        {
            owner.EnterNodeEncrypt(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraEncrypt node, TContext ctx)
        {
            owner.ExitNodeEncrypt(node, ctx);
        }
        #endregion
    }

    #endregion

    #region FlashCacheDelegate

    /// <summary>
    /// Handles OraFlashCache, the node without the Cell prefix; it forwards to the FlashCache
    /// callbacks.
    /// </summary>
    private class FlashCacheDelegate : AstDelegate<OraFlashCache, TContext>
    {
        #region Constructor

        /// <summary>
        /// Keeps the provider for the five forwarding overrides; the request goes to AstDelegate.
        /// </summary>
        public FlashCacheDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Assigned once, never reassigned.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraFlashCache node.
        /// </summary>
        protected override void Visit(OraFlashCache node, TContext ctx)
        {
            // Calls VisitFlashCache, which is distinct from VisitCellFlashCache above.
            owner.VisitFlashCache(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraFlashCache node, TContext ctx)
        {
            owner.BeforeChildrenFlashCache(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraFlashCache node, TContext ctx)
        {
            owner.AfterChildrenFlashCache(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraFlashCache node, TContext ctx)
        {
            owner.EnterNodeFlashCache(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraFlashCache node, TContext ctx)
        {
            owner.ExitNodeFlashCache(node, ctx);
        }
        #endregion
    }

    #endregion

    #region FreeListDelegate

    /// <summary>
    /// Handles the singular OraFreeList. OraFreeLists below has its own delegate, and the owner
    /// method names differ only by a trailing s, so it is easy to wire the wrong one.
    /// </summary>
    private class FreeListDelegate : AstDelegate<OraFreeList, TContext>
    {
        #region Constructor

        /// <summary>
        /// The owner is stored and the request passed on, as in every full delegate here.
        /// </summary>
        public FreeListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The provider whose FreeList callbacks are called.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraFreeList node.
        /// </summary>
        protected override void Visit(OraFreeList node, TContext ctx)
        {
            // Forwards to VisitFreeList; an override intended for the plural node belongs in
            // VisitFreeLists.
            owner.VisitFreeList(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraFreeList node, TContext ctx)
        {
            owner.BeforeChildrenFreeList(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraFreeList node, TContext ctx)
        {
            owner.AfterChildrenFreeList(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraFreeList node, TContext ctx)
        {
            owner.EnterNodeFreeList(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraFreeList node, TContext ctx)
        {
            owner.ExitNodeFreeList(node, ctx);
        }
        #endregion
    }

    #endregion

    #region FreeListsDelegate

    /// <summary>
    /// Handles the plural OraFreeLists and forwards to the owner's FreeLists callbacks.
    /// </summary>
    private class FreeListsDelegate : AstDelegate<OraFreeLists, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same constructor shape; owner is kept and request is passed to the base.
        /// </summary>
        public FreeListsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly provider reference for this delegate's hooks.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraFreeLists node.
        /// </summary>
        protected override void Visit(OraFreeLists node, TContext ctx)
        {
            // Calls VisitFreeLists with the OraFreeLists node.
            owner.VisitFreeLists(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraFreeLists node, TContext ctx)
        {
            owner.BeforeChildrenFreeLists(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraFreeLists node, TContext ctx)
        {
            owner.AfterChildrenFreeLists(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraFreeLists node, TContext ctx)
        {
            owner.EnterNodeFreeLists(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraFreeLists node, TContext ctx)
        {
            owner.ExitNodeFreeLists(node, ctx);
        }
        #endregion
    }

    #endregion

    #region InitialDelegate

    /// <summary>
    /// Handles OraInitial, one of several storage-parameter nodes (OraNext, OraMinextents,
    /// OraMaxextents, OraPctIncrease, OraOptimal) that each get their own delegate and owner
    /// callbacks.
    /// </summary>
    private class InitialDelegate : AstDelegate<OraInitial, TContext>
    {
        #region Constructor

        /// <summary>
        /// Stores the owner after the base constructor has taken request.
        /// </summary>
        public InitialDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner used by every override below.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraInitial node.
        /// </summary>
        protected override void Visit(OraInitial node, TContext ctx)
        {
            // Forwards the typed node; the delegate does not combine it with sibling storage
            // nodes, so any cross-node logic must live in the owner or ctx.
            owner.VisitInitial(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraInitial node, TContext ctx)
        {
            owner.BeforeChildrenInitial(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraInitial node, TContext ctx)
        {
            owner.AfterChildrenInitial(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraInitial node, TContext ctx)
        {
            owner.EnterNodeInitial(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraInitial node, TContext ctx)
        {
            owner.ExitNodeInitial(node, ctx);
        }
        #endregion
    }

    #endregion

    #region MaxextentsDelegate

    /// <summary>
    /// Handles OraMaxextents and forwards to the Maxextents callbacks; its counterpart
    /// OraMinextents has a separate delegate.
    /// </summary>
    private class MaxextentsDelegate : AstDelegate<OraMaxextents, TContext>
    {
        #region Constructor

        /// <summary>
        /// The request goes to the base, and the owner is kept for forwarding.
        /// </summary>
        public MaxextentsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly owner reference, set once.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraMaxextents node.
        /// </summary>
        protected override void Visit(OraMaxextents node, TContext ctx)
        {
            // Calls VisitMaxextents, not VisitMinextents; the two names differ in a single letter
            // pair.
            owner.VisitMaxextents(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraMaxextents node, TContext ctx)
        {
            owner.BeforeChildrenMaxextents(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraMaxextents node, TContext ctx)
        {
            owner.AfterChildrenMaxextents(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraMaxextents node, TContext ctx)
        {
            owner.EnterNodeMaxextents(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraMaxextents node, TContext ctx)
        {
            owner.ExitNodeMaxextents(node, ctx);
        }
        #endregion
    }

    #endregion

    #region MinextentsDelegate

    /// <summary>
    /// Handles OraMinextents nodes and forwards them to the owner's Minextents callbacks.
    /// </summary>
    private class MinextentsDelegate : AstDelegate<OraMinextents, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same wiring: the base receives request, and the field holds owner.
        /// </summary>
        public MinextentsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The provider reached from each hook of this delegate.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraMinextents node.
        /// </summary>
        protected override void Visit(OraMinextents node, TContext ctx)
        {
            // Forwards to VisitMinextents with node and ctx unchanged.
            owner.VisitMinextents(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraMinextents node, TContext ctx)
        {
            owner.BeforeChildrenMinextents(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraMinextents node, TContext ctx)
        {
            owner.AfterChildrenMinextents(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraMinextents node, TContext ctx)
        {
            owner.EnterNodeMinextents(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraMinextents node, TContext ctx)
        {
            owner.ExitNodeMinextents(node, ctx);
        }
        #endregion
    }

    #endregion

    #region NextDelegate

    /// <summary>
    /// Handles OraNext nodes. The short type name still maps to distinct owner methods such as
    /// VisitNext and EnterNodeNext.
    /// </summary>
    private class NextDelegate : AstDelegate<OraNext, TContext>
    {
        #region Constructor

        /// <summary>
        /// Keeps the owner; the request is consumed by the base.
        /// </summary>
        public NextDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The only field, assigned once in the constructor.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraNext node.
        /// </summary>
        protected override void Visit(OraNext node, TContext ctx)
        {
            // Passes the node on to VisitNext.
            owner.VisitNext(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraNext node, TContext ctx)
        {
            owner.BeforeChildrenNext(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraNext node, TContext ctx)
        {
            owner.AfterChildrenNext(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraNext node, TContext ctx)
        {
            owner.EnterNodeNext(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraNext node, TContext ctx)
        {
            owner.ExitNodeNext(node, ctx);
        }
        #endregion
    }

    #endregion

    #region OptimalDelegate

    /// <summary>
    /// Handles OraOptimal and forwards to the owner's Optimal callbacks.
    /// </summary>
    private class OptimalDelegate : AstDelegate<OraOptimal, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same constructor pattern as the surrounding delegates.
        /// </summary>
        public OptimalDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly owner reference shared by the overrides.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraOptimal node.
        /// </summary>
        protected override void Visit(OraOptimal node, TContext ctx)
        {
            // Forwards to VisitOptimal without touching ctx.
            owner.VisitOptimal(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraOptimal node, TContext ctx)
        {
            owner.BeforeChildrenOptimal(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraOptimal node, TContext ctx)
        {
            owner.AfterChildrenOptimal(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraOptimal node, TContext ctx)
        {
            owner.EnterNodeOptimal(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraOptimal node, TContext ctx)
        {
            owner.ExitNodeOptimal(node, ctx);
        }
        #endregion
    }

    #endregion

    #region PctIncreaseDelegate

    /// <summary>
    /// Handles OraPctIncrease nodes and forwards them to the PctIncrease callbacks.
    /// </summary>
    private class PctIncreaseDelegate : AstDelegate<OraPctIncrease, TContext>
    {
        #region Constructor

        /// <summary>
        /// The owner is stored after the request has gone to the base.
        /// </summary>
        public PctIncreaseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Provider that receives this delegate's calls.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraPctIncrease node.
        /// </summary>
        protected override void Visit(OraPctIncrease node, TContext ctx)
        {
            // Calls VisitPctIncrease with the typed node.
            owner.VisitPctIncrease(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraPctIncrease node, TContext ctx)
        {
            owner.BeforeChildrenPctIncrease(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraPctIncrease node, TContext ctx)
        {
            owner.AfterChildrenPctIncrease(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraPctIncrease node, TContext ctx)
        {
            owner.EnterNodePctIncrease(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraPctIncrease node, TContext ctx)
        {
            owner.ExitNodePctIncrease(node, ctx);
        }
        #endregion
    }

    #endregion

    #region StorageClauseDelegate

    /// <summary>
    /// Handles OraStorageClause. The individual storage parameters and OraStorageMaxSize have their
    /// own delegates, so the owner sees the clause and each of those nodes through separate
    /// callbacks.
    /// </summary>
    private class StorageClauseDelegate : AstDelegate<OraStorageClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// Stores owner; the request goes to AstDelegate.
        /// </summary>
        public StorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraStorageClause node.
        /// </summary>
        protected override void Visit(OraStorageClause node, TContext ctx)
        {
            owner.VisitStorageClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraStorageClause node, TContext ctx)
        {
            // BeforeChildrenStorageClause and AfterChildrenStorageClause let the owner open and
            // close state in ctx around the clause's children, such as the parameter nodes handled
            // by the delegates above.
            owner.BeforeChildrenStorageClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraStorageClause node, TContext ctx)
        {
            owner.AfterChildrenStorageClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraStorageClause node, TContext ctx)
        {
            owner.EnterNodeStorageClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraStorageClause node, TContext ctx)
        {
            owner.ExitNodeStorageClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region StorageMaxSizeDelegate

    /// <summary>
    /// Handles OraStorageMaxSize nodes, separate from OraStorageClause, and forwards to the
    /// StorageMaxSize callbacks.
    /// </summary>
    private class StorageMaxSizeDelegate : AstDelegate<OraStorageMaxSize, TContext>
    {
        #region Constructor

        /// <summary>
        /// Same constructor shape: the base takes the request, and the owner is kept.
        /// </summary>
        public StorageMaxSizeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Assigned once and read by each hook.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraStorageMaxSize node.
        /// </summary>
        protected override void Visit(OraStorageMaxSize node, TContext ctx)
        {
            // Forwards to VisitStorageMaxSize with node and ctx as given.
            owner.VisitStorageMaxSize(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraStorageMaxSize node, TContext ctx)
        {
            owner.BeforeChildrenStorageMaxSize(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraStorageMaxSize node, TContext ctx)
        {
            owner.AfterChildrenStorageMaxSize(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraStorageMaxSize node, TContext ctx)
        {
            owner.EnterNodeStorageMaxSize(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraStorageMaxSize node, TContext ctx)
        {
            owner.ExitNodeStorageMaxSize(node, ctx);
        }
        #endregion
    }

    #endregion

    #region JsonStorageClauseDelegate

    /// <summary>
    /// Handles OraJsonStorageClause. It has its own delegate and callbacks, apart from
    /// OraStorageClause, so owner logic for plain storage clauses does not run for this node
    /// through these hooks.
    /// </summary>
    private class JsonStorageClauseDelegate : AstDelegate<OraJsonStorageClause, TContext>
    {
        #region Constructor

        /// <summary>
        /// Keeps the owner; request is passed to the base constructor.
        /// </summary>
        public JsonStorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Readonly provider reference for the JsonStorageClause hooks.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion

        #region Implementations

        /// <summary>
        /// Visit the OraJsonStorageClause node.
        /// </summary>
        protected override void Visit(OraJsonStorageClause node, TContext ctx)
        {
            // Calls VisitJsonStorageClause, not VisitStorageClause.
            owner.VisitJsonStorageClause(node, ctx);
        }

        /// <summary>
        /// Performs actions before visiting children.
        /// </summary>
        protected override void BeforeChildren(OraJsonStorageClause node, TContext ctx)
        {
            owner.BeforeChildrenJsonStorageClause(node, ctx);
        }

        /// <summary>
        /// Performs actions after visiting children.
        /// </summary>
        protected override void AfterChildren(OraJsonStorageClause node, TContext ctx)
        {
            owner.AfterChildrenJsonStorageClause(node, ctx);
        }

        /// <summary>
        /// Enters the node.
        /// </summary>
        protected override void EnterNode(OraJsonStorageClause node, TContext ctx)
        {
            owner.EnterNodeJsonStorageClause(node, ctx);
        }

        /// <summary>
        /// Exits the node.
        /// </summary>
        protected override void ExitNode(OraJsonStorageClause node, TContext ctx)
        {
            owner.ExitNodeJsonStorageClause(node, ctx);
        }
        #endregion
    }

    #endregion

    #region ObjectTypeColPropertiesDelegate

    private partial class ObjectTypeColPropertiesDelegate : AstDelegate<OraObjectTypeColProperties, TContext>
    {
        #region Constructor

        /// <summary>
        /// In this declaration the class has only this readonly owner field and overrides no hooks,
        /// so nothing here forwards OraObjectTypeColProperties nodes to the provider.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        #endregion
    }

    #endregion
}
}
#nullable restore
