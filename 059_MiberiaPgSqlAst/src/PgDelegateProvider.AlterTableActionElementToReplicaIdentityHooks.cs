/*
 * Declares overridable per-node-kind hooks for a group of PostgreSQL ALTER TABLE actions, one
 * virtual method per traversal phase (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode).
 * Each hook is tagged with a DelegateRequest attribute carrying two numbers and the phase. Each
 * hook passes its node and context unchanged to the hook of the same phase for a broader category:
 * the general ALTER TABLE action hooks, the ANSI attach-partition hooks, the
 * EnableDisableReplicaAlways hooks or the Compound hooks. A subclass can override a broad hook to
 * affect every kind that forwards to it, or override one specific hook to intercept a single node
 * kind.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Base class representing a visitor/rewriter for PL/pgSQL AST.
    /// </summary>
    public abstract partial class PgDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        #region AlterTableAccessMethod

        /// <summary>
        /// Hooks of one node kind share the same first two attribute arguments and differ only in
        /// the VisitorRequest value. A hook added to a region should copy the numbers of its
        /// siblings and change only the phase.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAccessMethod(PgAlterTableAccessMethod node, TContext ctx)
        {
            // The call is a virtual dispatch. A subclass that overrides
            // BeforeChildrenAlterTableAction therefore also receives access-method nodes, unless
            // it overrides this method without calling base.
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        /// <summary>
        /// Follows the same pattern as the BeforeChildren hook above, with the phase kept identical
        /// on both sides of the forward.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAccessMethod(PgAlterTableAccessMethod node, TContext ctx)
        {
            // The context is forwarded as received. The general hook sees the same ctx argument
            // the traversal passed in.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        /// <summary>
        /// EnterNode for access-method nodes reuses the general action hook of the same phase, not
        /// any other phase.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAccessMethod(PgAlterTableAccessMethod node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAccessMethod(PgAlterTableAccessMethod node, TContext ctx)
        {
            // Overriding ExitNodeAlterTableAction changes what happens here as well, because this
            // body only delegates.
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableActionElement

        /// <summary>
        /// Element nodes are treated as plain ALTER TABLE actions in all five phases, including
        /// Visit.
        /// </summary>
        [DelegateRequest(1, 15, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableActionElement(PgAlterTableActionElement node, TContext ctx)
        {
            // Overriding only this method takes element nodes out of the general
            // VisitAlterTableAction handling while leaving the other four phases on the shared
            // path.
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableActionElement(PgAlterTableActionElement node, TContext ctx)
        {
            // Nothing is done before or after the forward. Any element-specific work belongs in an
            // override of this method.
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableActionElement(PgAlterTableActionElement node, TContext ctx)
        {
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableActionElement(PgAlterTableActionElement node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableActionElement(PgAlterTableActionElement node, TContext ctx)
        {
            // This is the last phase in this region and follows the same single-call delegation as
            // the others.
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableAttachPartition

        /// <summary>
        /// Attach-partition nodes forward to the hooks for the ANSI type
        /// SqlAlterTableAttachPartition rather than to the general action hooks. The PostgreSQL
        /// node reuses the dialect-neutral handling.
        /// </summary>
        [DelegateRequest(1, 16, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAttachPartition(PgAlterTableAttachPartition node, TContext ctx)
        {
            // The cast selects the SqlAlterTableAttachPartition overload. Without it, overload
            // resolution would pick this same method for a PgAlterTableAttachPartition argument,
            // and the call would recurse until the stack overflowed.
            this.VisitAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
        }

        [DelegateRequest(1, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAttachPartition(PgAlterTableAttachPartition node, TContext ctx)
        {
            // This needs the same cast as the Visit hook. Removing it from any of the five phases
            // turns that phase into unbounded self-recursion.
            this.BeforeChildrenAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
        }

        [DelegateRequest(1, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAttachPartition(PgAlterTableAttachPartition node, TContext ctx)
        {
            // The cast changes only which overload is called. The same node instance and ctx reach
            // the ANSI hook.
            this.AfterChildrenAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
        }

        [DelegateRequest(1, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAttachPartition(PgAlterTableAttachPartition node, TContext ctx)
        {
            // EnterNode reaches the ANSI attach-partition EnterNode overload through the explicit
            // cast, as in the other phases.
            this.EnterNodeAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
        }

        [DelegateRequest(1, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAttachPartition(PgAlterTableAttachPartition node, TContext ctx)
        {
            // Keep this cast if the method is edited. The uncast call has the same name and would
            // bind to this method.
            this.ExitNodeAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
        }

        #endregion

        #region AlterTableClusterOnIndex

        /// <summary>
        /// Cluster-on-index nodes have no special handling here. Every phase forwards to the
        /// general ALTER TABLE action hooks.
        /// </summary>
        [DelegateRequest(1, 17, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableClusterOnIndex(PgAlterTableClusterOnIndex node, TContext ctx)
        {
            // Overriding VisitAlterTableAction in a subclass also covers this node kind, unless
            // this hook is overridden too.
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableClusterOnIndex(PgAlterTableClusterOnIndex node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableClusterOnIndex(PgAlterTableClusterOnIndex node, TContext ctx)
        {
            // AfterChildren forwards to the same phase of the general action hooks.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableClusterOnIndex(PgAlterTableClusterOnIndex node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableClusterOnIndex(PgAlterTableClusterOnIndex node, TContext ctx)
        {
            // The only work is the forward to the general ExitNode hook.
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableDetachPartition

        /// <summary>
        /// Detach nodes reuse the attach-partition hooks. Because there is no cast, C# binds to
        /// whichever VisitAlterTableAttachPartition overload best matches
        /// PgAlterTableDetachPartition.
        /// </summary>
        [DelegateRequest(1, 18, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDetachPartition(PgAlterTableDetachPartition node, TContext ctx)
        {
            // The selected attach-partition overload handles this node. Overriding that overload
            // therefore changes behavior for both attach and detach nodes.
            this.VisitAlterTableAttachPartition(node, ctx);
        }

        [DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDetachPartition(PgAlterTableDetachPartition node, TContext ctx)
        {
            // Overload selection happens at compile time from the node's static type. Changing the
            // class hierarchy of PgAlterTableDetachPartition can change which attach hook this
            // line reaches.
            this.BeforeChildrenAlterTableAttachPartition(node, ctx);
        }

        [DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDetachPartition(PgAlterTableDetachPartition node, TContext ctx)
        {
            this.AfterChildrenAlterTableAttachPartition(node, ctx);
        }

        [DelegateRequest(1, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDetachPartition(PgAlterTableDetachPartition node, TContext ctx)
        {
            // EnterNode follows the same routing as Visit, so detach nodes enter through
            // attach-partition logic.
            this.EnterNodeAlterTableAttachPartition(node, ctx);
        }

        [DelegateRequest(1, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDetachPartition(PgAlterTableDetachPartition node, TContext ctx)
        {
            // To handle detach differently from attach, override this method and the other detach
            // hooks rather than the attach ones.
            this.ExitNodeAlterTableAttachPartition(node, ctx);
        }

        #endregion

        #region AlterTableEnableDisableRowLevel

        /// <summary>
        /// Row-level enable/disable nodes go through the general ALTER TABLE action hooks in every
        /// phase.
        /// </summary>
        [DelegateRequest(1, 19, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableEnableDisableRowLevel(PgAlterTableEnableDisableRowLevel node, TContext ctx)
        {
            // Overriding this method without calling base removes these nodes from the shared
            // action handling for this phase only.
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableEnableDisableRowLevel(PgAlterTableEnableDisableRowLevel node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableEnableDisableRowLevel(PgAlterTableEnableDisableRowLevel node, TContext ctx)
        {
            // This forwards to the matching phase of the general hooks.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableEnableDisableRowLevel(PgAlterTableEnableDisableRowLevel node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableEnableDisableRowLevel(PgAlterTableEnableDisableRowLevel node, TContext ctx)
        {
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableEnableDisableRule

        /// <summary>
        /// Rule enable/disable nodes forward to the EnableDisableReplicaAlways hooks, not to
        /// AlterTableAction. An override there affects both rule and trigger nodes.
        /// </summary>
        [DelegateRequest(1, 20, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableEnableDisableRule(PgAlterTableEnableDisableRule node, TContext ctx)
        {
            // Visit goes through the shared enable/disable category, so rule-specific Visit logic
            // must be placed in an override of this method.
            this.VisitEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableEnableDisableRule(PgAlterTableEnableDisableRule node, TContext ctx)
        {
            this.BeforeChildrenEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableEnableDisableRule(PgAlterTableEnableDisableRule node, TContext ctx)
        {
            // AfterChildren uses the same shared target as the other rule phases.
            this.AfterChildrenEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableEnableDisableRule(PgAlterTableEnableDisableRule node, TContext ctx)
        {
            this.EnterNodeEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableEnableDisableRule(PgAlterTableEnableDisableRule node, TContext ctx)
        {
            // The region ends with the same single forward in ExitNode.
            this.ExitNodeEnableDisableReplicaAlways(node, ctx);
        }

        #endregion

        #region AlterTableEnableDisableTrigger

        /// <summary>
        /// Trigger enable/disable nodes share their target with the rule region above. The two
        /// kinds behave identically unless one of them is overridden.
        /// </summary>
        [DelegateRequest(1, 21, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableEnableDisableTrigger(PgAlterTableEnableDisableTrigger node, TContext ctx)
        {
            // Overriding VisitEnableDisableReplicaAlways alters this call and the rule Visit hook
            // at once.
            this.VisitEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableEnableDisableTrigger(PgAlterTableEnableDisableTrigger node, TContext ctx)
        {
            this.BeforeChildrenEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableEnableDisableTrigger(PgAlterTableEnableDisableTrigger node, TContext ctx)
        {
            // This forwards to the shared enable/disable AfterChildren hook, like the rule region.
            this.AfterChildrenEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableEnableDisableTrigger(PgAlterTableEnableDisableTrigger node, TContext ctx)
        {
            this.EnterNodeEnableDisableReplicaAlways(node, ctx);
        }

        [DelegateRequest(1, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableEnableDisableTrigger(PgAlterTableEnableDisableTrigger node, TContext ctx)
        {
            // The last trigger phase delegates the same way as the other four.
            this.ExitNodeEnableDisableReplicaAlways(node, ctx);
        }

        #endregion

        #region AlterTableEnableDisableTriggerValue

        /// <summary>
        /// Trigger-value nodes forward to the Compound hooks. They do not go through the
        /// AlterTableAction or EnableDisableReplicaAlways hooks in this file.
        /// </summary>
        [DelegateRequest(1, 22, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableEnableDisableTriggerValue(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
        {
            // A subclass that handles ALTER TABLE actions through VisitAlterTableAction will not
            // see this node kind from here. It needs its own override.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableEnableDisableTriggerValue(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableEnableDisableTriggerValue(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
        {
            // AfterChildren forwards to the Compound hook of the same phase.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableEnableDisableTriggerValue(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableEnableDisableTriggerValue(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
        {
            // Any overrides of the Compound hooks apply here, together with every other node kind
            // that forwards to them.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion

        #region AlterTableForceRowLevel

        /// <summary>
        /// Force-row-level nodes follow the general ALTER TABLE action route in all phases.
        /// </summary>
        [DelegateRequest(1, 23, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableForceRowLevel(PgAlterTableForceRowLevel node, TContext ctx)
        {
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableForceRowLevel(PgAlterTableForceRowLevel node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableForceRowLevel(PgAlterTableForceRowLevel node, TContext ctx)
        {
            // There is no node-specific logic. AfterChildren simply delegates.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableForceRowLevel(PgAlterTableForceRowLevel node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableForceRowLevel(PgAlterTableForceRowLevel node, TContext ctx)
        {
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableInheritTable

        /// <summary>
        /// Inherit-table nodes are handled only through the general action hooks.
        /// </summary>
        [DelegateRequest(1, 24, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableInheritTable(PgAlterTableInheritTable node, TContext ctx)
        {
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableInheritTable(PgAlterTableInheritTable node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableInheritTable(PgAlterTableInheritTable node, TContext ctx)
        {
            // AfterChildren delegates to the general action hook.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableInheritTable(PgAlterTableInheritTable node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableInheritTable(PgAlterTableInheritTable node, TContext ctx)
        {
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableNotOf

        /// <summary>
        /// NOT OF nodes use the same general action route as OF type-name nodes in the next region.
        /// </summary>
        [DelegateRequest(1, 25, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableNotOf(PgAlterTableNotOf node, TContext ctx)
        {
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableNotOf(PgAlterTableNotOf node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableNotOf(PgAlterTableNotOf node, TContext ctx)
        {
            // This is a single forward to AfterChildrenAlterTableAction.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableNotOf(PgAlterTableNotOf node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableNotOf(PgAlterTableNotOf node, TContext ctx)
        {
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableOfTypeName

        /// <summary>
        /// OF type-name nodes are routed through the general action hooks for every phase.
        /// </summary>
        [DelegateRequest(1, 26, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableOfTypeName(PgAlterTableOfTypeName node, TContext ctx)
        {
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableOfTypeName(PgAlterTableOfTypeName node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableOfTypeName(PgAlterTableOfTypeName node, TContext ctx)
        {
            // AfterChildren forwards to the same phase of the general hooks.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableOfTypeName(PgAlterTableOfTypeName node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableOfTypeName(PgAlterTableOfTypeName node, TContext ctx)
        {
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableOwnerTo

        /// <summary>
        /// Owner-change nodes reuse the general action hooks, so any owner-specific behavior needs
        /// an override here.
        /// </summary>
        [DelegateRequest(1, 27, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableOwnerTo(PgAlterTableOwnerTo node, TContext ctx)
        {
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableOwnerTo(PgAlterTableOwnerTo node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableOwnerTo(PgAlterTableOwnerTo node, TContext ctx)
        {
            // AfterChildren forwards to AfterChildrenAlterTableAction.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableOwnerTo(PgAlterTableOwnerTo node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableOwnerTo(PgAlterTableOwnerTo node, TContext ctx)
        {
            this.ExitNodeAlterTableAction(node, ctx);
        }

        #endregion

        #region AlterTableReplicaIdentity

        /// <summary>
        /// Replica-identity nodes forward to the general ALTER TABLE action hooks in the phases
        /// declared below.
        /// </summary>
        [DelegateRequest(1, 28, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableReplicaIdentity(PgAlterTableReplicaIdentity node, TContext ctx)
        {
            // Overriding VisitAlterTableAction reaches this node kind as well through this
            // forward.
            this.VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableReplicaIdentity(PgAlterTableReplicaIdentity node, TContext ctx)
        {
            this.BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableReplicaIdentity(PgAlterTableReplicaIdentity node, TContext ctx)
        {
            // AfterChildren delegates to the general action hook.
            this.AfterChildrenAlterTableAction(node, ctx);
        }

        /// <summary>
        /// EnterNode follows the same delegation, with the node and ctx passed on unchanged.
        /// </summary>
        [DelegateRequest(1, 28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableReplicaIdentity(PgAlterTableReplicaIdentity node, TContext ctx)
        {
            this.EnterNodeAlterTableAction(node, ctx);
        }

        #endregion
    }
}
