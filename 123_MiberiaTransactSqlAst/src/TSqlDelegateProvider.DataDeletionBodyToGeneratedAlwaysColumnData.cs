/*
 * Supplies default per-node-type callbacks for a tree visitor over T-SQL syntax nodes. Each method
 * is tagged with a DelegateRequest attribute that pairs it with a VisitorRequest stage. No method
 * does any work itself: each passes the node and the unchanged context to the same-stage handler
 * of a broader node kind, such as compound, data deletion option, history table option, table
 * element, alter table action, or the ANSI SQL handler of the same name. Since all are protected
 * virtual, a subclass overrides only the types and stages it needs, and every other node still
 * reaches the broader handler. Nothing is stored here; whatever a traversal collects travels in
 * ctx.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Ends a data deletion body by treating it as a plain compound node, so an override of
    /// ExitNodeCompound also runs for it as long as this method is not overridden to skip that
    /// call.
    /// </summary>
    [DelegateRequest(1, 103, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataDeletionBody(TSqlDataDeletionBody node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// The five methods for TSqlDeletionRetentionPeriod share the same attribute arguments apart
    /// from the stage, and each one calls the DataDeletionOption handler of the matching stage.
    /// Keeping the stages aligned matters: pointing Visit at, say, AfterChildrenDataDeletionOption
    /// would run general logic under the wrong stage for this node type only.
    /// </summary>
    [DelegateRequest(1, 104, VisitorRequest.Visit)]
    protected virtual void VisitDeletionRetentionPeriod(TSqlDeletionRetentionPeriod node, TContext ctx) { VisitDataDeletionOption(node, ctx); }
    /// <summary>
    /// The base handler receives the node typed as a deletion retention period; it is passed as is,
    /// with no cast, so overload resolution picks the DataDeletionOption overload for it.
    /// </summary>
    [DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeletionRetentionPeriod(TSqlDeletionRetentionPeriod node, TContext ctx) { BeforeChildrenDataDeletionOption(node, ctx); }
    [DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeletionRetentionPeriod(TSqlDeletionRetentionPeriod node, TContext ctx) { AfterChildrenDataDeletionOption(node, ctx); }
    [DelegateRequest(1, 104, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeletionRetentionPeriod(TSqlDeletionRetentionPeriod node, TContext ctx) { EnterNodeDataDeletionOption(node, ctx); }
    [DelegateRequest(1, 104, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeletionRetentionPeriod(TSqlDeletionRetentionPeriod node, TContext ctx) { ExitNodeDataDeletionOption(node, ctx); }
    /// <summary>
    /// TSqlFilterColumn reaches the same DataDeletionOption handlers as the retention period above.
    /// One override of VisitDataDeletionOption therefore changes both node types, while overriding
    /// VisitFilterColumn alone changes only filter columns.
    /// </summary>
    [DelegateRequest(1, 105, VisitorRequest.Visit)]
    protected virtual void VisitFilterColumn(TSqlFilterColumn node, TContext ctx) { VisitDataDeletionOption(node, ctx); }
    [DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFilterColumn(TSqlFilterColumn node, TContext ctx) { BeforeChildrenDataDeletionOption(node, ctx); }
    [DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFilterColumn(TSqlFilterColumn node, TContext ctx) { AfterChildrenDataDeletionOption(node, ctx); }
    [DelegateRequest(1, 105, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFilterColumn(TSqlFilterColumn node, TContext ctx) { EnterNodeDataDeletionOption(node, ctx); }
    /// <summary>
    /// Filter columns end through the option-level exit handler, the same one the retention period
    /// uses, so shared exit logic belongs there rather than being copied into both.
    /// </summary>
    [DelegateRequest(1, 105, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFilterColumn(TSqlFilterColumn node, TContext ctx) { ExitNodeDataDeletionOption(node, ctx); }
    /// <summary>
    /// History retention periods go to the history table option handlers, not the data deletion
    /// option ones. The two retention period node types are therefore reached through separate
    /// general hooks, and code meant for both has to be placed in both.
    /// </summary>
    [DelegateRequest(1, 106, VisitorRequest.Visit)]
    protected virtual void VisitHistoryRetentionPeriod(TSqlHistoryRetentionPeriod node, TContext ctx) { VisitHistoryTableOption(node, ctx); }
    [DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHistoryRetentionPeriod(TSqlHistoryRetentionPeriod node, TContext ctx) { BeforeChildrenHistoryTableOption(node, ctx); }
    [DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHistoryRetentionPeriod(TSqlHistoryRetentionPeriod node, TContext ctx) { AfterChildrenHistoryTableOption(node, ctx); }
    [DelegateRequest(1, 106, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHistoryRetentionPeriod(TSqlHistoryRetentionPeriod node, TContext ctx) { EnterNodeHistoryTableOption(node, ctx); }
    [DelegateRequest(1, 106, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHistoryRetentionPeriod(TSqlHistoryRetentionPeriod node, TContext ctx) { ExitNodeHistoryTableOption(node, ctx); }
    /// <summary>
    /// The system versioning body forwards directly to the compound handlers, as the data deletion
    /// body does, with no more specific kind in between.
    /// </summary>
    [DelegateRequest(1, 107, VisitorRequest.Visit)]
    protected virtual void VisitSystemVersioningBody(TSqlSystemVersioningBody node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 107, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemVersioningBody(TSqlSystemVersioningBody node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 107, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemVersioningBody(TSqlSystemVersioningBody node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 107, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemVersioningBody(TSqlSystemVersioningBody node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 107, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemVersioningBody(TSqlSystemVersioningBody node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// These calls share a name with the method that makes them. The cast to the ANSI
    /// SqlAddTableElement is what sends each call to the base-kind overload. For example, a
    /// TSqlAddTableElement passed to VisitAddTableElement without the cast would bind to this same
    /// method again, which is the most specific match. It would then recurse with the same node
    /// until the stack overflows. Keep the cast on all five calls.
    /// </summary>
    [DelegateRequest(1, 108, VisitorRequest.Visit)]
    protected virtual void VisitAddTableElement(TSqlAddTableElement node, TContext ctx) { VisitAddTableElement((Miberia.AnsiSql.AST.SqlAddTableElement)node, ctx); }
    [DelegateRequest(1, 108, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddTableElement(TSqlAddTableElement node, TContext ctx) { BeforeChildrenAddTableElement((Miberia.AnsiSql.AST.SqlAddTableElement)node, ctx); }
    [DelegateRequest(1, 108, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddTableElement(TSqlAddTableElement node, TContext ctx) { AfterChildrenAddTableElement((Miberia.AnsiSql.AST.SqlAddTableElement)node, ctx); }
    [DelegateRequest(1, 108, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddTableElement(TSqlAddTableElement node, TContext ctx) { EnterNodeAddTableElement((Miberia.AnsiSql.AST.SqlAddTableElement)node, ctx); }
    /// <summary>
    /// ExitNode follows the same pattern: the cast chooses the ANSI overload, and the node object
    /// is the same one this method received.
    /// </summary>
    [DelegateRequest(1, 108, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddTableElement(TSqlAddTableElement node, TContext ctx) { ExitNodeAddTableElement((Miberia.AnsiSql.AST.SqlAddTableElement)node, ctx); }
    /// <summary>
    /// Casting to SqlAlterTableAction gives the argument the ANSI static type, so overload
    /// resolution can only pick the handler that takes that type. Any AlterTableAction overload
    /// taking a T-SQL type is skipped, even if it would otherwise match.
    /// </summary>
    [DelegateRequest(1, 109, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableEnableDisableTracking(TSqlAlterTableEnableDisableTracking node, TContext ctx) { VisitAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 109, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableEnableDisableTracking(TSqlAlterTableEnableDisableTracking node, TContext ctx) { BeforeChildrenAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 109, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableEnableDisableTracking(TSqlAlterTableEnableDisableTracking node, TContext ctx) { AfterChildrenAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 109, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableEnableDisableTracking(TSqlAlterTableEnableDisableTracking node, TContext ctx) { EnterNodeAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 109, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableEnableDisableTracking(TSqlAlterTableEnableDisableTracking node, TContext ctx) { ExitNodeAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    /// <summary>
    /// Check constraint actions use the same cast as the tracking actions, so an override of the
    /// ANSI alter table action handler sees both node types.
    /// </summary>
    [DelegateRequest(1, 110, VisitorRequest.Visit)]
    protected virtual void VisitCheckConstraintAction(TSqlCheckConstraintAction node, TContext ctx) { VisitAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 110, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckConstraintAction(TSqlCheckConstraintAction node, TContext ctx) { BeforeChildrenAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 110, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckConstraintAction(TSqlCheckConstraintAction node, TContext ctx) { AfterChildrenAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 110, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckConstraintAction(TSqlCheckConstraintAction node, TContext ctx) { EnterNodeAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    [DelegateRequest(1, 110, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckConstraintAction(TSqlCheckConstraintAction node, TContext ctx) { ExitNodeAlterTableAction((Miberia.AnsiSql.AST.SqlAlterTableAction)node, ctx); }
    /// <summary>
    /// The cast to SqlDefaultColumnConstraint stops each of these five calls from binding to its
    /// own method. Without it, VisitDefaultColumnConstraint(node, ctx) would call itself with the
    /// same node until the stack overflows.
    /// </summary>
    [DelegateRequest(1, 111, VisitorRequest.Visit)]
    protected virtual void VisitDefaultColumnConstraint(TSqlDefaultColumnConstraint node, TContext ctx) { VisitDefaultColumnConstraint((Miberia.AnsiSql.AST.SqlDefaultColumnConstraint)node, ctx); }
    [DelegateRequest(1, 111, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultColumnConstraint(TSqlDefaultColumnConstraint node, TContext ctx) { BeforeChildrenDefaultColumnConstraint((Miberia.AnsiSql.AST.SqlDefaultColumnConstraint)node, ctx); }
    [DelegateRequest(1, 111, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultColumnConstraint(TSqlDefaultColumnConstraint node, TContext ctx) { AfterChildrenDefaultColumnConstraint((Miberia.AnsiSql.AST.SqlDefaultColumnConstraint)node, ctx); }
    [DelegateRequest(1, 111, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultColumnConstraint(TSqlDefaultColumnConstraint node, TContext ctx) { EnterNodeDefaultColumnConstraint((Miberia.AnsiSql.AST.SqlDefaultColumnConstraint)node, ctx); }
    /// <summary>
    /// The exit stage keeps the cast as well; dropping it here alone would make only the ExitNode
    /// call recurse.
    /// </summary>
    [DelegateRequest(1, 111, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultColumnConstraint(TSqlDefaultColumnConstraint node, TContext ctx) { ExitNodeDefaultColumnConstraint((Miberia.AnsiSql.AST.SqlDefaultColumnConstraint)node, ctx); }
    /// <summary>
    /// Drop column definitions forward to the ANSI overload of the same name through a cast, for
    /// the same reason as the add and default constraint nodes above.
    /// </summary>
    [DelegateRequest(1, 112, VisitorRequest.Visit)]
    protected virtual void VisitDropColumnDefinition(TSqlDropColumnDefinition node, TContext ctx) { VisitDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }
    [DelegateRequest(1, 112, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropColumnDefinition(TSqlDropColumnDefinition node, TContext ctx) { BeforeChildrenDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }
    [DelegateRequest(1, 112, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropColumnDefinition(TSqlDropColumnDefinition node, TContext ctx) { AfterChildrenDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }
    [DelegateRequest(1, 112, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropColumnDefinition(TSqlDropColumnDefinition node, TContext ctx) { EnterNodeDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }
    [DelegateRequest(1, 112, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropColumnDefinition(TSqlDropColumnDefinition node, TContext ctx) { ExitNodeDropColumnDefinition((Miberia.AnsiSql.AST.SqlDropColumnDefinition)node, ctx); }
    /// <summary>
    /// Drop table constraint definitions follow the same cast pattern, so the ANSI handlers see
    /// every T-SQL node of this kind unless a subclass overrides these methods.
    /// </summary>
    [DelegateRequest(1, 113, VisitorRequest.Visit)]
    protected virtual void VisitDropTableConstraintDefinition(TSqlDropTableConstraintDefinition node, TContext ctx) { VisitDropTableConstraintDefinition((Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition)node, ctx); }
    [DelegateRequest(1, 113, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropTableConstraintDefinition(TSqlDropTableConstraintDefinition node, TContext ctx) { BeforeChildrenDropTableConstraintDefinition((Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition)node, ctx); }
    [DelegateRequest(1, 113, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropTableConstraintDefinition(TSqlDropTableConstraintDefinition node, TContext ctx) { AfterChildrenDropTableConstraintDefinition((Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition)node, ctx); }
    [DelegateRequest(1, 113, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropTableConstraintDefinition(TSqlDropTableConstraintDefinition node, TContext ctx) { EnterNodeDropTableConstraintDefinition((Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition)node, ctx); }
    [DelegateRequest(1, 113, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropTableConstraintDefinition(TSqlDropTableConstraintDefinition node, TContext ctx) { ExitNodeDropTableConstraintDefinition((Miberia.AnsiSql.AST.SqlDropTableConstraintDefinition)node, ctx); }
    /// <summary>
    /// Unlike the tracking and check constraint actions, these calls pass the node without a cast.
    /// The compiler therefore picks the most specific applicable AlterTableAction overload for
    /// TSqlEnableDisableFileTableNamespaceAction, and a T-SQL-specific overload would be preferred
    /// over the ANSI one. Adding a cast would change which handler runs.
    /// </summary>
    [DelegateRequest(1, 114, VisitorRequest.Visit)]
    protected virtual void VisitEnableDisableFileTableNamespaceAction(TSqlEnableDisableFileTableNamespaceAction node, TContext ctx) { VisitAlterTableAction(node, ctx); }
    [DelegateRequest(1, 114, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEnableDisableFileTableNamespaceAction(TSqlEnableDisableFileTableNamespaceAction node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
    [DelegateRequest(1, 114, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEnableDisableFileTableNamespaceAction(TSqlEnableDisableFileTableNamespaceAction node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }
    [DelegateRequest(1, 114, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEnableDisableFileTableNamespaceAction(TSqlEnableDisableFileTableNamespaceAction node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }
    [DelegateRequest(1, 114, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEnableDisableFileTableNamespaceAction(TSqlEnableDisableFileTableNamespaceAction node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }
    /// <summary>
    /// Trigger enable and disable actions pass the node uncast in the same way, so they reach the
    /// same handler that the file table namespace action reaches.
    /// </summary>
    [DelegateRequest(1, 115, VisitorRequest.Visit)]
    protected virtual void VisitEnableDisableTrigger(TSqlEnableDisableTrigger node, TContext ctx) { VisitAlterTableAction(node, ctx); }
    [DelegateRequest(1, 115, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEnableDisableTrigger(TSqlEnableDisableTrigger node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
    [DelegateRequest(1, 115, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEnableDisableTrigger(TSqlEnableDisableTrigger node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }
    [DelegateRequest(1, 115, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEnableDisableTrigger(TSqlEnableDisableTrigger node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }
    [DelegateRequest(1, 115, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEnableDisableTrigger(TSqlEnableDisableTrigger node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }
    /// <summary>
    /// The generated-always add clause forwards to the general TableElement handlers, not to the
    /// AddTableElement handlers above. Overriding the add element methods does not change how this
    /// clause is handled.
    /// </summary>
    [DelegateRequest(1, 116, VisitorRequest.Visit)]
    protected virtual void VisitGeneratedAlwaysAddClause(TSqlGeneratedAlwaysAddClause node, TContext ctx) { VisitTableElement(node, ctx); }
    [DelegateRequest(1, 116, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeneratedAlwaysAddClause(TSqlGeneratedAlwaysAddClause node, TContext ctx) { BeforeChildrenTableElement(node, ctx); }
    [DelegateRequest(1, 116, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeneratedAlwaysAddClause(TSqlGeneratedAlwaysAddClause node, TContext ctx) { AfterChildrenTableElement(node, ctx); }
    [DelegateRequest(1, 116, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeneratedAlwaysAddClause(TSqlGeneratedAlwaysAddClause node, TContext ctx) { EnterNodeTableElement(node, ctx); }
    [DelegateRequest(1, 116, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeneratedAlwaysAddClause(TSqlGeneratedAlwaysAddClause node, TContext ctx) { ExitNodeTableElement(node, ctx); }
    /// <summary>
    /// Generated-always column constraints fall back to the compound handlers, so by default they
    /// are walked like any other compound node.
    /// </summary>
    [DelegateRequest(1, 117, VisitorRequest.Visit)]
    protected virtual void VisitGeneratedAlwaysColumnConstraints(TSqlGeneratedAlwaysColumnConstraints node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(1, 117, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeneratedAlwaysColumnConstraints(TSqlGeneratedAlwaysColumnConstraints node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(1, 117, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeneratedAlwaysColumnConstraints(TSqlGeneratedAlwaysColumnConstraints node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(1, 117, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeneratedAlwaysColumnConstraints(TSqlGeneratedAlwaysColumnConstraints node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(1, 117, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeneratedAlwaysColumnConstraints(TSqlGeneratedAlwaysColumnConstraints node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// Generated-always column data uses the compound handlers too. Overriding VisitCompound
    /// affects this node, the two versioning and deletion bodies, and the constraint node above all
    /// at once.
    /// </summary>
    [DelegateRequest(1, 118, VisitorRequest.Visit)]
    protected virtual void VisitGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node, TContext ctx) { VisitCompound(node, ctx); }
    /// <summary>
    /// Each stage forwards on its own, so overriding BeforeChildren here leaves the compound
    /// behaviour of Visit and AfterChildren for this node unchanged.
    /// </summary>
    [DelegateRequest(1, 118, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    /// <summary>
    /// The after-children stage likewise forwards only to AfterChildrenCompound with the same node
    /// and context, and it returns nothing that the visitor could use.
    /// </summary>
    [DelegateRequest(1, 118, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeneratedAlwaysColumnData(TSqlGeneratedAlwaysColumnData node, TContext ctx) { AfterChildrenCompound(node, ctx); }
}
