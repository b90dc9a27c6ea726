/*
 * Routes visitor callbacks for Spark-specific SQL syntax nodes to the handlers of broader node
 * kinds, so a traversal over a Spark tree falls back to the general SQL handling unless a subclass
 * says otherwise. Each Spark node type has a group of protected virtual hooks. Each hook carries a
 * DelegateRequest attribute holding a number shared by that group and the VisitorRequest phase it
 * answers. Every hook body is one forwarding call that passes the same node and context to the
 * same phase of a broader handler. A subclass overrides one hook to change one phase for one node
 * type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The AddTableElement group shares number 16 in its DelegateRequest attributes. Each of
        /// the group's hooks hands the Spark node to the matching phase hook for the general SQL
        /// add-table-element node.
        /// </summary>
        [DelegateRequest(16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddTableElement(SparkAddTableElement node, TContext ctx)
        {
            // The explicit cast to SqlAddTableElement makes overload resolution pick the handler
            // for the SQL base type. Without it, the call would bind to this same Spark overload
            // again and recurse until the stack overflows. The same holds for every cast call in
            // this group.
            BeforeChildrenAddTableElement((SqlAddTableElement)node, ctx);
        }
        /// <summary>
        /// The AfterChildren phase of the AddTableElement group forwards the same way as
        /// BeforeChildren. An override that skips calling base also skips the general SQL
        /// after-children handling for this node.
        /// </summary>
        [DelegateRequest(16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddTableElement(SparkAddTableElement node, TContext ctx)
        {
            // The cast here has the same purpose as in BeforeChildren: it binds the call to the
            // SqlAddTableElement overload rather than to this method, which would otherwise call
            // itself forever.
            AfterChildrenAddTableElement((SqlAddTableElement)node, ctx);
        }
        /// <summary>
        /// The EnterNode and ExitNode hooks in this group also reuse number 16 and differ from the
        /// children hooks only in the VisitorRequest value.
        /// </summary>
        [DelegateRequest(16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddTableElement(SparkAddTableElement node, TContext ctx)
        {
            // The cast keeps this from binding to itself and sends the call to the
            // SqlAddTableElement overload of EnterNode.
            EnterNodeAddTableElement((SqlAddTableElement)node, ctx);
        }
        [DelegateRequest(16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddTableElement(SparkAddTableElement node, TContext ctx)
        {
            // The cast steers the call to the SqlAddTableElement overload of ExitNode instead of
            // back into this Spark overload.
            ExitNodeAddTableElement((SqlAddTableElement)node, ctx);
        }
        /// <summary>
        /// The DropColumnDefinition group is tagged 17 and includes a Visit hook as well as the
        /// four phase hooks. All five forward to the SqlDropColumnDefinition overloads of the same
        /// phase.
        /// </summary>
        [DelegateRequest(17, VisitorRequest.Visit)]
        protected virtual void VisitDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx)
        {
            // The cast to SqlDropColumnDefinition is needed for the same reason as in the
            // add-table-element hooks. Without it, overload resolution would select this exact
            // method, because its Spark parameter type is the closer match.
            VisitDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
        }
        [DelegateRequest(17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx)
        {
            // This call casts to the SQL base type so it reaches the general before-children
            // handler, not this Spark-typed overload.
            BeforeChildrenDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
        }
        [DelegateRequest(17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx)
        {
            // The call casts to SqlDropColumnDefinition to reach the general after-children
            // handler.
            AfterChildrenDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
        }
        [DelegateRequest(17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx)
        {
            // The call casts to SqlDropColumnDefinition to reach the general enter-node handler.
            EnterNodeDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
        }
        [DelegateRequest(17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx)
        {
            // The call casts to SqlDropColumnDefinition to reach the general exit-node handler.
            ExitNodeDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
        }
        /// <summary>
        /// From number 18 onward, the forwarding targets have different names from the hooks, such
        /// as AlterTableAction, OwnerTo, AlterColumnAction and Compound. No cast is needed there,
        /// because a call to a different method name cannot resolve back to the calling hook.
        /// </summary>
        [DelegateRequest(18, VisitorRequest.Visit)]
        protected virtual void VisitPartitionSetLocation(SparkPartitionSetLocation node, TContext ctx)
        {
            // The PartitionSetLocation node is passed without a cast to the alter-table-action
            // Visit handler. That call compiles only because the node type converts implicitly to
            // that handler's parameter type.
            VisitAlterTableAction(node, ctx);
        }
        [DelegateRequest(18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionSetLocation(SparkPartitionSetLocation node, TContext ctx)
        {
            // The before-children phase of PartitionSetLocation reuses the alter-table-action
            // handler, so any shared alter-table logic runs for this node unless the hook is
            // overridden.
            BeforeChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionSetLocation(SparkPartitionSetLocation node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionSetLocation(SparkPartitionSetLocation node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }
        [DelegateRequest(18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionSetLocation(SparkPartitionSetLocation node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }
        /// <summary>
        /// The RecoverPartitions group, number 18's neighbour at 19, follows the
        /// PartitionSetLocation pattern: all five phases fall back to the alter-table-action
        /// handlers.
        /// </summary>
        [DelegateRequest(19, VisitorRequest.Visit)]
        protected virtual void VisitRecoverPartitions(SparkRecoverPartitions node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }
        [DelegateRequest(19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecoverPartitions(SparkRecoverPartitions node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecoverPartitions(SparkRecoverPartitions node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecoverPartitions(SparkRecoverPartitions node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }
        [DelegateRequest(19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecoverPartitions(SparkRecoverPartitions node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }
        /// <summary>
        /// The RenamePartition group is tagged 20 and also falls back to the alter-table-action
        /// handlers in all five phases.
        /// </summary>
        [DelegateRequest(20, VisitorRequest.Visit)]
        protected virtual void VisitRenamePartition(SparkRenamePartition node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }
        [DelegateRequest(20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenamePartition(SparkRenamePartition node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenamePartition(SparkRenamePartition node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenamePartition(SparkRenamePartition node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }
        [DelegateRequest(20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenamePartition(SparkRenamePartition node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }
        /// <summary>
        /// The SetLocation group is tagged 21 and reuses the alter-table-action handlers, the same
        /// fallback as the partition-level location hooks above.
        /// </summary>
        [DelegateRequest(21, VisitorRequest.Visit)]
        protected virtual void VisitSetLocation(SparkSetLocation node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }
        [DelegateRequest(21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetLocation(SparkSetLocation node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetLocation(SparkSetLocation node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetLocation(SparkSetLocation node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }
        [DelegateRequest(21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetLocation(SparkSetLocation node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }
        /// <summary>
        /// The SetOwnerTo group, number 22, forwards to the OwnerTo handlers instead of the
        /// alter-table-action ones. A change to OwnerTo handling therefore reaches this Spark node
        /// too.
        /// </summary>
        [DelegateRequest(22, VisitorRequest.Visit)]
        protected virtual void VisitSetOwnerTo(SparkSetOwnerTo node, TContext ctx)
        {
            // The node is passed as-is, so it must convert implicitly to the OwnerTo Visit
            // handler's parameter type for this call to compile.
            VisitOwnerTo(node, ctx);
        }
        [DelegateRequest(22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetOwnerTo(SparkSetOwnerTo node, TContext ctx)
        {
            BeforeChildrenOwnerTo(node, ctx);
        }
        [DelegateRequest(22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetOwnerTo(SparkSetOwnerTo node, TContext ctx)
        {
            AfterChildrenOwnerTo(node, ctx);
        }
        [DelegateRequest(22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOwnerTo(SparkSetOwnerTo node, TContext ctx)
        {
            EnterNodeOwnerTo(node, ctx);
        }
        [DelegateRequest(22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOwnerTo(SparkSetOwnerTo node, TContext ctx)
        {
            ExitNodeOwnerTo(node, ctx);
        }
        /// <summary>
        /// The SetRowFilter group, number 23, goes back to the alter-table-action handlers for all
        /// five phases.
        /// </summary>
        [DelegateRequest(23, VisitorRequest.Visit)]
        protected virtual void VisitSetRowFilter(SparkSetRowFilter node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }
        [DelegateRequest(23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRowFilter(SparkSetRowFilter node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRowFilter(SparkSetRowFilter node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRowFilter(SparkSetRowFilter node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }
        [DelegateRequest(23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRowFilter(SparkSetRowFilter node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }
        /// <summary>
        /// The SetSerde group is tagged 24 and falls back to the alter-table-action handlers.
        /// </summary>
        [DelegateRequest(24, VisitorRequest.Visit)]
        protected virtual void VisitSetSerde(SparkSetSerde node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }
        [DelegateRequest(24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetSerde(SparkSetSerde node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetSerde(SparkSetSerde node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }
        [DelegateRequest(24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetSerde(SparkSetSerde node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }
        [DelegateRequest(24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetSerde(SparkSetSerde node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }
        /// <summary>
        /// The SetUnsetTags group, number 25, is the only group here that forwards to the
        /// alter-column-action handlers. Overriding those handlers affects this node as well.
        /// </summary>
        [DelegateRequest(25, VisitorRequest.Visit)]
        protected virtual void VisitSetUnsetTags(SparkSetUnsetTags node, TContext ctx)
        {
            // The node is passed without a cast, which relies on an implicit conversion to the
            // alter-column-action Visit handler's parameter type.
            VisitAlterColumnAction(node, ctx);
        }
        [DelegateRequest(25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetUnsetTags(SparkSetUnsetTags node, TContext ctx)
        {
            BeforeChildrenAlterColumnAction(node, ctx);
        }
        [DelegateRequest(25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetUnsetTags(SparkSetUnsetTags node, TContext ctx)
        {
            AfterChildrenAlterColumnAction(node, ctx);
        }
        [DelegateRequest(25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetUnsetTags(SparkSetUnsetTags node, TContext ctx)
        {
            EnterNodeAlterColumnAction(node, ctx);
        }
        [DelegateRequest(25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetUnsetTags(SparkSetUnsetTags node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }
        /// <summary>
        /// From number 26 on, each group forwards to the Compound handlers, the broadest fallback
        /// in this file. These nodes get only the handling that Compound gives, unless a subclass
        /// overrides their hooks.
        /// </summary>
        [DelegateRequest(26, VisitorRequest.Visit)]
        protected virtual void VisitWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx)
        {
            // The serde-properties node is passed to VisitCompound unchanged. This call compiles
            // only because the node converts implicitly to that handler's parameter type.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The AlterViewOwnerTo group, number 27, falls back to the Compound handlers, not to the
        /// OwnerTo handlers that SetOwnerTo uses. Code added to OwnerTo handling therefore does not
        /// run for this node.
        /// </summary>
        [DelegateRequest(27, VisitorRequest.Visit)]
        protected virtual void VisitAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The AnalyzeTable group is tagged 28 and sends all five phases to the Compound handlers.
        /// </summary>
        [DelegateRequest(28, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeTable(SparkAnalyzeTable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeTable(SparkAnalyzeTable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeTable(SparkAnalyzeTable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeTable(SparkAnalyzeTable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(28, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeTable(SparkAnalyzeTable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The ComputeStatistics group, number 29, also uses the Compound handlers for every phase.
        /// </summary>
        [DelegateRequest(29, VisitorRequest.Visit)]
        protected virtual void VisitComputeStatistics(SparkComputeStatistics node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeStatistics(SparkComputeStatistics node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeStatistics(SparkComputeStatistics node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeStatistics(SparkComputeStatistics node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeStatistics(SparkComputeStatistics node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The ComputeStatisticsOptions group is tagged 30 and forwards to the Compound handlers,
        /// like ComputeStatistics.
        /// </summary>
        [DelegateRequest(30, VisitorRequest.Visit)]
        protected virtual void VisitComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(30, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(30, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(30, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(30, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeStatisticsOptions(SparkComputeStatisticsOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The ForClause group, number 31, falls back to the Compound handlers in each phase.
        /// </summary>
        [DelegateRequest(31, VisitorRequest.Visit)]
        protected virtual void VisitForClause(SparkForClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(31, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForClause(SparkForClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(31, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForClause(SparkForClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(31, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForClause(SparkForClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(31, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForClause(SparkForClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The PartitionClause group uses number 32. Its Visit and BeforeChildren hooks here
        /// forward to the Compound handlers like the groups above.
        /// </summary>
        [DelegateRequest(32, VisitorRequest.Visit)]
        protected virtual void VisitPartitionClause(SparkPartitionClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(32, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionClause(SparkPartitionClause node, TContext ctx)
        {
            // The before-children phase of PartitionClause runs the Compound before-children
            // handling. An override here that skips base drops that handling for partition clauses
            // only.
            BeforeChildrenCompound(node, ctx);
        }
    }
}
