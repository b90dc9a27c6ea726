/*
 * Routes each Spark syntax node, in each visitor phase, to a broader handler inherited from the Hv
 * delegate provider, so a subclass sees these nodes through that handler unless it overrides the
 * specific method. Every method carries a DelegateRequest attribute whose VisitorRequest value
 * names the phase it serves, and methods that share the same second attribute argument serve the
 * same node type. Each body passes the node and the context on unchanged, typed as the broader
 * node, so the provider keeps no state of its own and no call order among its methods matters
 * here. The node groups are sent to alter-table, drop, owner, alter-column or compound handlers,
 * and drop-column nodes need an explicit cast to reach their ANSI SQL overload.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Spark.Sql.Ast
{
    public abstract partial class SparkDelegateProvider<TContext> : Miberia.Hv.Sql.Ast.HvDelegateProvider<TContext>
    {
        /// <summary>
        /// Drop-row-filter nodes take the drop-action path in each phase below, not the alter-table
        /// path used by the set-row-filter group, so the two row-filter nodes reach different
        /// inherited handlers.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropRowFilter(SparkDropRowFilter node, TContext ctx) { BeforeChildrenDropAction(node, ctx); }

        [DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropRowFilter(SparkDropRowFilter node, TContext ctx) { AfterChildrenDropAction(node, ctx); }

        /// <summary>
        /// Each phase of a group forwards to the matching phase of the same broader handler, so a
        /// subclass that overrides only some phases of a group mixes specific and general handling
        /// for that node.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropRowFilter(SparkDropRowFilter node, TContext ctx) { EnterNodeDropAction(node, ctx); }

        [DelegateRequest(2, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropRowFilter(SparkDropRowFilter node, TContext ctx) { ExitNodeDropAction(node, ctx); }

        /// <summary>
        /// Partition-add nodes are treated as generic alter-table actions; the node converts
        /// implicitly to the handler's parameter type, so overriding this method changes how
        /// partition additions are visited and leaves every other alter-table node alone.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.Visit)]
        protected virtual void VisitAddPartition(SparkAddPartition node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddPartition(SparkAddPartition node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddPartition(SparkAddPartition node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddPartition(SparkAddPartition node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddPartition(SparkAddPartition node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// The cast is what stops this method from calling itself: without it, C# overload
        /// resolution prefers the SparkDropColumnDefinition overload declared in this more derived
        /// class and would pick this same method again. Once the argument is typed as
        /// SqlDropColumnDefinition, that overload no longer applies, because a base-typed value
        /// does not convert implicitly to the derived type, so the inherited ANSI SQL overload is
        /// chosen instead.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.Visit)]
        protected virtual void VisitDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx) { VisitDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }

        /// <summary>
        /// Every phase of the drop-column group uses the same cast for the same reason, and taking
        /// it out of any one of them turns that method into a call to itself.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx) { BeforeChildrenDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }

        [DelegateRequest(2, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx) { AfterChildrenDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }

        [DelegateRequest(2, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx) { EnterNodeDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }

        [DelegateRequest(2, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropColumnDefinition(SparkDropColumnDefinition node, TContext ctx) { ExitNodeDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }

        /// <summary>
        /// Setting a partition's location is routed to the alter-table handlers, just as setting a
        /// table's location is in the group further down, so both location nodes meet in the same
        /// inherited code.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.Visit)]
        protected virtual void VisitPartitionSetLocation(SparkPartitionSetLocation node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionSetLocation(SparkPartitionSetLocation node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionSetLocation(SparkPartitionSetLocation node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionSetLocation(SparkPartitionSetLocation node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionSetLocation(SparkPartitionSetLocation node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Partition-recovery nodes carry nothing that gets special treatment here; all five phases
        /// go straight to the alter-table handlers.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.Visit)]
        protected virtual void VisitRecoverPartitions(SparkRecoverPartitions node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecoverPartitions(SparkRecoverPartitions node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecoverPartitions(SparkRecoverPartitions node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecoverPartitions(SparkRecoverPartitions node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecoverPartitions(SparkRecoverPartitions node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Partition-rename nodes follow the alter-table route as well; a subclass that needs the
        /// old and new partition apart from other actions has to override these methods.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.Visit)]
        protected virtual void VisitRenamePartition(SparkRenamePartition node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenamePartition(SparkRenamePartition node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenamePartition(SparkRenamePartition node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenamePartition(SparkRenamePartition node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenamePartition(SparkRenamePartition node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Table-location nodes are handled as alter-table actions in every phase of this group.
        /// </summary>
        [DelegateRequest(2, 20, VisitorRequest.Visit)]
        protected virtual void VisitSetLocation(SparkSetLocation node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetLocation(SparkSetLocation node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetLocation(SparkSetLocation node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetLocation(SparkSetLocation node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetLocation(SparkSetLocation node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Set-owner nodes go to the owner handlers rather than the alter-table ones, so overriding
        /// the alter-table handlers in a subclass does not reach owner changes made through this
        /// node.
        /// </summary>
        [DelegateRequest(2, 21, VisitorRequest.Visit)]
        protected virtual void VisitSetOwnerTo(SparkSetOwnerTo node, TContext ctx) { VisitOwnerTo(node, ctx); }

        [DelegateRequest(2, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetOwnerTo(SparkSetOwnerTo node, TContext ctx) { BeforeChildrenOwnerTo(node, ctx); }

        [DelegateRequest(2, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetOwnerTo(SparkSetOwnerTo node, TContext ctx) { AfterChildrenOwnerTo(node, ctx); }

        [DelegateRequest(2, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOwnerTo(SparkSetOwnerTo node, TContext ctx) { EnterNodeOwnerTo(node, ctx); }

        [DelegateRequest(2, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOwnerTo(SparkSetOwnerTo node, TContext ctx) { ExitNodeOwnerTo(node, ctx); }

        /// <summary>
        /// Set-row-filter nodes are treated as alter-table actions, while drop-row-filter nodes
        /// above go to the drop-action handlers.
        /// </summary>
        [DelegateRequest(2, 22, VisitorRequest.Visit)]
        protected virtual void VisitSetRowFilter(SparkSetRowFilter node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRowFilter(SparkSetRowFilter node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRowFilter(SparkSetRowFilter node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRowFilter(SparkSetRowFilter node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRowFilter(SparkSetRowFilter node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Set-serde nodes are alter-table actions, yet the with-serde-properties node below goes
        /// to the compound handlers, so the two serde nodes do not share a handler.
        /// </summary>
        [DelegateRequest(2, 23, VisitorRequest.Visit)]
        protected virtual void VisitSetSerde(SparkSetSerde node, TContext ctx) { VisitAlterTableAction(node, ctx); }

        [DelegateRequest(2, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetSerde(SparkSetSerde node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetSerde(SparkSetSerde node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

        [DelegateRequest(2, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetSerde(SparkSetSerde node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }

        [DelegateRequest(2, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetSerde(SparkSetSerde node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Tag set and unset nodes are the only group here routed to the alter-column handlers, so
        /// they reach column-level code and not the table-level alter-table path.
        /// </summary>
        [DelegateRequest(2, 24, VisitorRequest.Visit)]
        protected virtual void VisitSetUnsetTags(SparkSetUnsetTags node, TContext ctx) { VisitAlterColumnAction(node, ctx); }

        [DelegateRequest(2, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetUnsetTags(SparkSetUnsetTags node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }

        [DelegateRequest(2, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetUnsetTags(SparkSetUnsetTags node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }

        [DelegateRequest(2, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetUnsetTags(SparkSetUnsetTags node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }

        [DelegateRequest(2, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetUnsetTags(SparkSetUnsetTags node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// With-serde-properties nodes fall back to the compound handlers, the most general route
        /// used in this provider.
        /// </summary>
        [DelegateRequest(2, 25, VisitorRequest.Visit)]
        protected virtual void VisitWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx) { VisitCompound(node, ctx); }

        [DelegateRequest(2, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(2, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(2, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx) { EnterNodeCompound(node, ctx); }

        [DelegateRequest(2, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithSerdeProperties(SparkWithSerdeProperties node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// The view owner-change node goes to the compound handlers and not to the owner handlers
        /// used by the set-owner group, so overriding the owner handlers does not affect it.
        /// </summary>
        [DelegateRequest(2, 26, VisitorRequest.Visit)]
        protected virtual void VisitAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx) { VisitCompound(node, ctx); }

        [DelegateRequest(2, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(2, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(2, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx) { EnterNodeCompound(node, ctx); }

        [DelegateRequest(2, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterViewOwnerTo(SparkAlterViewOwnerTo node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Analyze-table nodes are handled as compound nodes in each phase of this group.
        /// </summary>
        [DelegateRequest(2, 27, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeTable(SparkAnalyzeTable node, TContext ctx) { VisitCompound(node, ctx); }

        [DelegateRequest(2, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeTable(SparkAnalyzeTable node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(2, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeTable(SparkAnalyzeTable node, TContext ctx) { AfterChildrenCompound(node, ctx); }

        [DelegateRequest(2, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeTable(SparkAnalyzeTable node, TContext ctx) { EnterNodeCompound(node, ctx); }

        [DelegateRequest(2, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeTable(SparkAnalyzeTable node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Compute-statistics nodes are forwarded to the compound handler as well, alongside
        /// analyze-table nodes.
        /// </summary>
        [DelegateRequest(2, 28, VisitorRequest.Visit)]
        protected virtual void VisitComputeStatistics(SparkComputeStatistics node, TContext ctx) { VisitCompound(node, ctx); }
    }
}
