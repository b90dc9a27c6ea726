/*
 * Gives each BQ node type here (remote functions, returns-table, routine bodies, table options,
 * materialized-view clauses, snapshot scopes, clone and copy clauses, partition clauses) default
 * visitor callbacks by routing it to the handler of a broader node kind. Every method is marked
 * with DelegateRequest naming one VisitorRequest phase, and it passes the same node and context on
 * to the same phase of the general handler, such as the compound, view-specification or
 * partition-body one. Both the specific and the general methods are virtual. A subclass can
 * therefore override one phase of one node type, or override the general handler to change every
 * node type that falls back to it. Nothing is stored here; whatever a handler records lives in the
 * TContext value, which passes through untouched.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast;

public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// By default BQRemoteFunction adds no behaviour of its own and treats its after-children phase
    /// as a plain compound node's. An override of AfterChildrenCompound therefore reaches remote
    /// functions too, unless this method is also overridden. The attribute's two numbers match the
    /// other RemoteFunction handlers below. The second one goes up by one for each following node
    /// type.
    /// </summary>
    [DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRemoteFunction(BQRemoteFunction node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Entering a remote function runs the compound entry handler, so any context set up there,
    /// such as pushing a scope, happens for remote functions as well.
    /// </summary>
    [DelegateRequest(1, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRemoteFunction(BQRemoteFunction node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Pairs with the entry handler above: if a subclass overrides only one of
    /// EnterNodeRemoteFunction and ExitNodeRemoteFunction, the other still runs the compound
    /// version. Any context state pushed on entry must then be undone to match.
    /// </summary>
    [DelegateRequest(1, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRemoteFunction(BQRemoteFunction node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQReturnsTable falls back to the returns-type handlers instead of the compound ones. The
    /// node is handed over as that broader kind, so a subclass that customises VisitReturnsType
    /// changes returns-table nodes too. For example, with no overrides, visiting a BQReturnsTable
    /// calls VisitReturnsTable, which calls VisitReturnsType with the same node and ctx.
    /// </summary>
    [DelegateRequest(1, 32, VisitorRequest.Visit)]
    protected virtual void VisitReturnsTable(BQReturnsTable node, TContext ctx)
        => VisitReturnsType(node, ctx);

    /// <summary>
    /// Every phase of BQReturnsTable forwards to the phase of the same name, never a different one,
    /// so the before-children step stays aligned with the general returns-type handler.
    /// </summary>
    [DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnsTable(BQReturnsTable node, TContext ctx)
        => BeforeChildrenReturnsType(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnsTable(BQReturnsTable node, TContext ctx)
        => AfterChildrenReturnsType(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnsTable(BQReturnsTable node, TContext ctx)
        => EnterNodeReturnsType(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnsTable(BQReturnsTable node, TContext ctx)
        => ExitNodeReturnsType(node, ctx);

    /// <summary>
    /// BQRoutineBodyExpr is treated as a routine-body-options node for all five phases. Code that
    /// overrides the RoutineBodyOptions handlers to inspect options should expect to receive this
    /// expression node as well.
    /// </summary>
    [DelegateRequest(1, 33, VisitorRequest.Visit)]
    protected virtual void VisitRoutineBodyExpr(BQRoutineBodyExpr node, TContext ctx)
        => VisitRoutineBodyOptions(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineBodyExpr(BQRoutineBodyExpr node, TContext ctx)
        => BeforeChildrenRoutineBodyOptions(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutineBodyExpr(BQRoutineBodyExpr node, TContext ctx)
        => AfterChildrenRoutineBodyOptions(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutineBodyExpr(BQRoutineBodyExpr node, TContext ctx)
        => EnterNodeRoutineBodyOptions(node, ctx);

    /// <summary>
    /// The exit phase closes the sequence for this node type. Like the other four phases, it shares
    /// its numbers with the routine-body handlers above.
    /// </summary>
    [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutineBodyExpr(BQRoutineBodyExpr node, TContext ctx)
        => ExitNodeRoutineBodyOptions(node, ctx);

    /// <summary>
    /// BQTableStartOption uses the generic start-option handlers, so any override of
    /// VisitStartOption and its phase variants also sees this table-specific node unless these
    /// methods are overridden.
    /// </summary>
    [DelegateRequest(1, 34, VisitorRequest.Visit)]
    protected virtual void VisitTableStartOption(BQTableStartOption node, TContext ctx)
        => VisitStartOption(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableStartOption(BQTableStartOption node, TContext ctx)
        => BeforeChildrenStartOption(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableStartOption(BQTableStartOption node, TContext ctx)
        => AfterChildrenStartOption(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableStartOption(BQTableStartOption node, TContext ctx)
        => EnterNodeStartOption(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableStartOption(BQTableStartOption node, TContext ctx)
        => ExitNodeStartOption(node, ctx);

    /// <summary>
    /// BQMaterializedViewClusterBy and BQMaterializedViewPartitionBy below both fall back to the
    /// view-specification handlers. An override of VisitViewSpecification thus changes both, while
    /// overriding this method changes only the cluster-by case.
    /// </summary>
    [DelegateRequest(1, 35, VisitorRequest.Visit)]
    protected virtual void VisitMaterializedViewClusterBy(BQMaterializedViewClusterBy node, TContext ctx)
        => VisitViewSpecification(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaterializedViewClusterBy(BQMaterializedViewClusterBy node, TContext ctx)
        => BeforeChildrenViewSpecification(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaterializedViewClusterBy(BQMaterializedViewClusterBy node, TContext ctx)
        => AfterChildrenViewSpecification(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaterializedViewClusterBy(BQMaterializedViewClusterBy node, TContext ctx)
        => EnterNodeViewSpecification(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaterializedViewClusterBy(BQMaterializedViewClusterBy node, TContext ctx)
        => ExitNodeViewSpecification(node, ctx);

    /// <summary>
    /// Routed to the same view-specification handlers as the cluster-by node above, but under its
    /// own attribute numbers, so the two node types stay separately overridable.
    /// </summary>
    [DelegateRequest(1, 36, VisitorRequest.Visit)]
    protected virtual void VisitMaterializedViewPartitionBy(BQMaterializedViewPartitionBy node, TContext ctx)
        => VisitViewSpecification(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaterializedViewPartitionBy(BQMaterializedViewPartitionBy node, TContext ctx)
        => BeforeChildrenViewSpecification(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaterializedViewPartitionBy(BQMaterializedViewPartitionBy node, TContext ctx)
        => AfterChildrenViewSpecification(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaterializedViewPartitionBy(BQMaterializedViewPartitionBy node, TContext ctx)
        => EnterNodeViewSpecification(node, ctx);

    /// <summary>
    /// Last phase for the partition-by view clause; like its siblings it returns nothing and only
    /// delegates, so any result must be left in ctx.
    /// </summary>
    [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaterializedViewPartitionBy(BQMaterializedViewPartitionBy node, TContext ctx)
        => ExitNodeViewSpecification(node, ctx);

    /// <summary>
    /// BQSnapshotTableScope is handled as an ordinary table scope. Scope-related bookkeeping done
    /// in the TableScope handlers, through ctx, therefore applies to snapshot scopes with no extra
    /// code.
    /// </summary>
    [DelegateRequest(1, 37, VisitorRequest.Visit)]
    protected virtual void VisitSnapshotTableScope(BQSnapshotTableScope node, TContext ctx)
        => VisitTableScope(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSnapshotTableScope(BQSnapshotTableScope node, TContext ctx)
        => BeforeChildrenTableScope(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSnapshotTableScope(BQSnapshotTableScope node, TContext ctx)
        => AfterChildrenTableScope(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSnapshotTableScope(BQSnapshotTableScope node, TContext ctx)
        => EnterNodeTableScope(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSnapshotTableScope(BQSnapshotTableScope node, TContext ctx)
        => ExitNodeTableScope(node, ctx);

    /// <summary>
    /// From here the clone clause, copy clause, connection and partition-column table options, date
    /// partition, partition-by and partition-date nodes all fall back to the compound handlers. One
    /// override of VisitCompound reaches all seven unless a node type's own method is overridden.
    /// </summary>
    [DelegateRequest(1, 38, VisitorRequest.Visit)]
    protected virtual void VisitTableCloneClause(BQTableCloneClause node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableCloneClause(BQTableCloneClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableCloneClause(BQTableCloneClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableCloneClause(BQTableCloneClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableCloneClause(BQTableCloneClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The copy clause has the same compound fallback as the clone clause above, but through its
    /// own methods, so the two can be customised independently.
    /// </summary>
    [DelegateRequest(1, 39, VisitorRequest.Visit)]
    protected virtual void VisitTableCopyClause(BQTableCopyClause node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableCopyClause(BQTableCopyClause node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableCopyClause(BQTableCopyClause node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableCopyClause(BQTableCopyClause node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableCopyClause(BQTableCopyClause node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQWithConnectionTableOption gets no option-specific default. It is visited like any compound
    /// node, and its children are reached through the compound before/after handlers.
    /// </summary>
    [DelegateRequest(1, 40, VisitorRequest.Visit)]
    protected virtual void VisitWithConnectionTableOption(BQWithConnectionTableOption node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithConnectionTableOption(BQWithConnectionTableOption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithConnectionTableOption(BQWithConnectionTableOption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithConnectionTableOption(BQWithConnectionTableOption node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithConnectionTableOption(BQWithConnectionTableOption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQWithPartitionColumnsTableOption also uses the compound handlers rather than the
    /// partition-body ones. Overriding VisitPartitionBody does not reach this node.
    /// </summary>
    [DelegateRequest(1, 41, VisitorRequest.Visit)]
    protected virtual void VisitWithPartitionColumnsTableOption(BQWithPartitionColumnsTableOption node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithPartitionColumnsTableOption(BQWithPartitionColumnsTableOption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithPartitionColumnsTableOption(BQWithPartitionColumnsTableOption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithPartitionColumnsTableOption(BQWithPartitionColumnsTableOption node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithPartitionColumnsTableOption(BQWithPartitionColumnsTableOption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQDatePartition is a compound node by default. A subclass that needs date-specific handling
    /// must override these methods, since no more specific general handler is used.
    /// </summary>
    [DelegateRequest(1, 42, VisitorRequest.Visit)]
    protected virtual void VisitDatePartition(BQDatePartition node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatePartition(BQDatePartition node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatePartition(BQDatePartition node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDatePartition(BQDatePartition node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDatePartition(BQDatePartition node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQPartitionBy itself goes to the compound handlers. Only the partition column and partition
    /// time nodes beneath use the partition-body handlers.
    /// </summary>
    [DelegateRequest(1, 43, VisitorRequest.Visit)]
    protected virtual void VisitPartitionBy(BQPartitionBy node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionBy(BQPartitionBy node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionBy(BQPartitionBy node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionBy(BQPartitionBy node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionBy(BQPartitionBy node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQPartitionColumn falls back to the partition-body handlers. For example, with no overrides,
    /// BeforeChildrenPartitionColumn calls BeforeChildrenPartitionBody with the same node and ctx,
    /// so column partitions share the body logic with BQPartitionTime.
    /// </summary>
    [DelegateRequest(1, 44, VisitorRequest.Visit)]
    protected virtual void VisitPartitionColumn(BQPartitionColumn node, TContext ctx)
        => VisitPartitionBody(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionColumn(BQPartitionColumn node, TContext ctx)
        => BeforeChildrenPartitionBody(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionColumn(BQPartitionColumn node, TContext ctx)
        => AfterChildrenPartitionBody(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionColumn(BQPartitionColumn node, TContext ctx)
        => EnterNodePartitionBody(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionColumn(BQPartitionColumn node, TContext ctx)
        => ExitNodePartitionBody(node, ctx);

    /// <summary>
    /// Unlike the partition column and partition time nodes, BQPartitionDate is routed to the
    /// compound handlers. A change made in VisitPartitionBody does not apply to it, and a change in
    /// VisitCompound does.
    /// </summary>
    [DelegateRequest(1, 45, VisitorRequest.Visit)]
    protected virtual void VisitPartitionDate(BQPartitionDate node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionDate(BQPartitionDate node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionDate(BQPartitionDate node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionDate(BQPartitionDate node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionDate(BQPartitionDate node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// BQPartitionTime shares the partition-body fallback with BQPartitionColumn, so both are
    /// affected by an override of the PartitionBody handlers.
    /// </summary>
    [DelegateRequest(1, 46, VisitorRequest.Visit)]
    protected virtual void VisitPartitionTime(BQPartitionTime node, TContext ctx)
        => VisitPartitionBody(node, ctx);

    [DelegateRequest(1, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionTime(BQPartitionTime node, TContext ctx)
        => BeforeChildrenPartitionBody(node, ctx);

    /// <summary>
    /// After-children handling for a partition-time node runs the general partition-body version.
    /// Overriding this method without calling the base version skips that shared step for
    /// partition-time nodes only.
    /// </summary>
    [DelegateRequest(1, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionTime(BQPartitionTime node, TContext ctx)
        => AfterChildrenPartitionBody(node, ctx);
}
