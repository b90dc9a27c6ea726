/*
 * Forwards visitor callbacks for ALTER-related syntax tree nodes to shared handlers for broader
 * node categories. Each protected virtual method carries a DelegateRequest attribute that pairs a
 * per-node-type number with a VisitorRequest phase. Its body passes the same node and context to
 * the same-phase handler of a more general category: drop-table elements, alter-table actions,
 * alter statements, or compound nodes. A subclass can override one node type's handler, or
 * override a category handler to reach every node type here that forwards to it, unless that node
 * type's own handler is overridden without calling base. The context is passed through untouched,
 * so any state shared between phases has to live in it.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
namespace Miberia.AnsiSql.AST;
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #region SqlDropSystemVersioningClause
    /// <summary>
    /// Every handler in this region uses request number 17 and differs only in the VisitorRequest
    /// phase. Each one forwards to the DropTableElement handler of the matching phase, so the
    /// system-versioning drop clause is treated like any other dropped table element unless one of
    /// these methods is overridden.
    /// </summary>
    [DelegateRequest(17, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropSystemVersioningClause(SqlDropSystemVersioningClause node, TContext ctx)
    {
        // Passing the node unchanged only compiles while SqlDropSystemVersioningClause can be used
        // where the drop-table-element handler's parameter is expected. If its base type changes,
        // these forwarding calls have to be retargeted.
        BeforeChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropSystemVersioningClause(SqlDropSystemVersioningClause node, TContext ctx)
    {
        AfterChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropSystemVersioningClause(SqlDropSystemVersioningClause node, TContext ctx)
    {
        // An override of this method that still wants the shared drop-element behaviour on entry
        // must call base. Otherwise EnterNodeDropTableElement is not reached for this node type at
        // all.
        EnterNodeDropTableElement(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropSystemVersioningClause(SqlDropSystemVersioningClause node, TContext ctx)
    {
        ExitNodeDropTableElement(node, ctx);
    }
    #endregion
    #region SqlDropTableConstraintDefinition
    /// <summary>
    /// Request number 18 groups the five phase handlers for dropped constraint definitions,
    /// including Visit. Each one delegates to the DropTableElement handler with the same phase
    /// name. Overriding VisitDropTableElement therefore changes constraint drops as well, unless
    /// this method is overridden separately.
    /// </summary>
    [DelegateRequest(18, VisitorRequest.Visit)]
    protected virtual void VisitDropTableConstraintDefinition(SqlDropTableConstraintDefinition node, TContext ctx)
    {
        // Visit for this node ends up in exactly one category handler. No compound or
        // alter-table-action handler is called from here, so logic placed only in those categories
        // does not run for constraint drops.
        VisitDropTableElement(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropTableConstraintDefinition(SqlDropTableConstraintDefinition node, TContext ctx)
    {
        BeforeChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropTableConstraintDefinition(SqlDropTableConstraintDefinition node, TContext ctx)
    {
        // The phase is never switched on the way through: AfterChildren here goes only to
        // AfterChildrenDropTableElement. Mixing phases in an override would break any pairing that
        // the context expects between the category's Before and After callbacks.
        AfterChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropTableConstraintDefinition(SqlDropTableConstraintDefinition node, TContext ctx)
    {
        EnterNodeDropTableElement(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropTableConstraintDefinition(SqlDropTableConstraintDefinition node, TContext ctx)
    {
        ExitNodeDropTableElement(node, ctx);
    }
    #endregion
    #region SqlDropTablePeriodDefinition
    /// <summary>
    /// Request number 19 covers dropped period definitions and follows the same pattern as numbers
    /// 17 and 18. All five phases go to the DropTableElement handlers, so these three drop node
    /// types share one category path.
    /// </summary>
    [DelegateRequest(19, VisitorRequest.Visit)]
    protected virtual void VisitDropTablePeriodDefinition(SqlDropTablePeriodDefinition node, TContext ctx)
    {
        VisitDropTableElement(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropTablePeriodDefinition(SqlDropTablePeriodDefinition node, TContext ctx)
    {
        BeforeChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropTablePeriodDefinition(SqlDropTablePeriodDefinition node, TContext ctx)
    {
        AfterChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropTablePeriodDefinition(SqlDropTablePeriodDefinition node, TContext ctx)
    {
        // Enter and exit for period drops reuse the shared drop-element hooks. Code that tracks
        // nesting in the context through those hooks counts these nodes too.
        EnterNodeDropTableElement(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropTablePeriodDefinition(SqlDropTablePeriodDefinition node, TContext ctx)
    {
        ExitNodeDropTableElement(node, ctx);
    }
    #endregion
    #region SqlAddSystemTimePeriodColumnList
    /// <summary>
    /// Request number 20 sends the system-time period column list to the Compound handlers, not to
    /// the alter-table-action ones. Overrides of the AlterTableAction category therefore do not see
    /// this node.
    /// </summary>
    [DelegateRequest(20, VisitorRequest.Visit)]
    protected virtual void VisitAddSystemTimePeriodColumnList(SqlAddSystemTimePeriodColumnList node, TContext ctx)
    {
        // VisitCompound receives the column list typed as its own parameter type. Any handling
        // specific to this node has to go in an override of this method, before or after the base
        // call.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddSystemTimePeriodColumnList(SqlAddSystemTimePeriodColumnList node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddSystemTimePeriodColumnList(SqlAddSystemTimePeriodColumnList node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddSystemTimePeriodColumnList(SqlAddSystemTimePeriodColumnList node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddSystemTimePeriodColumnList(SqlAddSystemTimePeriodColumnList node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region SqlAddSystemVersioningClause
    /// <summary>
    /// Request number 21: adding a system-versioning clause is routed through the AlterTableAction
    /// handlers in every phase. It shares that category with the other table-level add, alter,
    /// attach, detach, rename, drop and owner actions below.
    /// </summary>
    [DelegateRequest(21, VisitorRequest.Visit)]
    protected virtual void VisitAddSystemVersioningClause(SqlAddSystemVersioningClause node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddSystemVersioningClause(SqlAddSystemVersioningClause node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddSystemVersioningClause(SqlAddSystemVersioningClause node, TContext ctx)
    {
        // AfterChildrenAlterTableAction is the single place that receives this node after its
        // children. The ordering between it and the Before handler is set by the caller that
        // dispatches by phase, not by this method.
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddSystemVersioningClause(SqlAddSystemVersioningClause node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddSystemVersioningClause(SqlAddSystemVersioningClause node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAddTableElement
    /// <summary>
    /// Request number 22 uses the same AlterTableAction forwarding for added table elements. Unlike
    /// the drop-element types above, adding an element does not go through a DropTableElement-style
    /// category of its own.
    /// </summary>
    [DelegateRequest(22, VisitorRequest.Visit)]
    protected virtual void VisitAddTableElement(SqlAddTableElement node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddTableElement(SqlAddTableElement node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddTableElement(SqlAddTableElement node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddTableElement(SqlAddTableElement node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddTableElement(SqlAddTableElement node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAlterColumnDefinition
    /// <summary>
    /// Request number 23: altering a column definition is forwarded phase for phase to
    /// AlterTableAction. Column-specific handling has to be added in an override of these methods.
    /// </summary>
    [DelegateRequest(23, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnDefinition(SqlAlterColumnDefinition node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnDefinition(SqlAlterColumnDefinition node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnDefinition(SqlAlterColumnDefinition node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnDefinition(SqlAlterColumnDefinition node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnDefinition(SqlAlterColumnDefinition node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAlterRename
    /// <summary>
    /// Request number 24 routes SqlAlterRename to the Compound handlers. SqlAlterTableRename, at
    /// number 28, goes to AlterTableAction instead, so the two rename node types reach different
    /// category code.
    /// </summary>
    [DelegateRequest(24, VisitorRequest.Visit)]
    protected virtual void VisitAlterRename(SqlAlterRename node, TContext ctx)
    {
        // Because this goes to VisitCompound, changes made for table renames in the
        // AlterTableAction category have no effect on this node type.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterRename(SqlAlterRename node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterRename(SqlAlterRename node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterRename(SqlAlterRename node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterRename(SqlAlterRename node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region SqlAlterTableAttachPartition
    /// <summary>
    /// Request number 25: attaching a partition is one more AlterTableAction in all five phases.
    /// </summary>
    [DelegateRequest(25, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAttachPartition(SqlAlterTableAttachPartition node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAttachPartition(SqlAlterTableAttachPartition node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAttachPartition(SqlAlterTableAttachPartition node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAttachPartition(SqlAlterTableAttachPartition node, TContext ctx)
    {
        // An override that replaces this entry hook without calling base skips
        // EnterNodeAlterTableAction for attach-partition nodes only. Other alter-table actions
        // keep the category behaviour.
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAttachPartition(SqlAlterTableAttachPartition node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAlterTableConstraintDefinition
    /// <summary>
    /// Request number 26 forwards altered constraint definitions to AlterTableAction. Dropped
    /// constraint definitions at number 18 go to DropTableElement, so the two constraint node types
    /// are handled by separate categories.
    /// </summary>
    [DelegateRequest(26, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableConstraintDefinition(SqlAlterTableConstraintDefinition node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableConstraintDefinition(SqlAlterTableConstraintDefinition node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableConstraintDefinition(SqlAlterTableConstraintDefinition node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableConstraintDefinition(SqlAlterTableConstraintDefinition node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableConstraintDefinition(SqlAlterTableConstraintDefinition node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAlterTableDetachPartition
    /// <summary>
    /// Request number 27 mirrors the attach-partition handlers at number 25. Detaching a partition
    /// uses the same AlterTableAction targets phase for phase.
    /// </summary>
    [DelegateRequest(27, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDetachPartition(SqlAlterTableDetachPartition node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableDetachPartition(SqlAlterTableDetachPartition node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableDetachPartition(SqlAlterTableDetachPartition node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableDetachPartition(SqlAlterTableDetachPartition node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableDetachPartition(SqlAlterTableDetachPartition node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAlterTableRename
    /// <summary>
    /// Request number 28: table renames are alter-table actions. This is the category path that
    /// SqlAlterRename, at number 24, does not take.
    /// </summary>
    [DelegateRequest(28, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableRename(SqlAlterTableRename node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableRename(SqlAlterTableRename node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableRename(SqlAlterTableRename node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableRename(SqlAlterTableRename node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableRename(SqlAlterTableRename node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlDropTableAction
    /// <summary>
    /// Request number 29: SqlDropTableAction forwards to AlterTableAction rather than to
    /// DropTableElement. Overriding the drop-element handlers therefore does not affect this node
    /// type.
    /// </summary>
    [DelegateRequest(29, VisitorRequest.Visit)]
    protected virtual void VisitDropTableAction(SqlDropTableAction node, TContext ctx)
    {
        // Here the whole drop action is visited through the generic alter-table-action path. Any
        // table elements it drops are visited through their own handlers, such as numbers 17 to
        // 19, when they appear as separate nodes.
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropTableAction(SqlDropTableAction node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropTableAction(SqlDropTableAction node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropTableAction(SqlDropTableAction node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropTableAction(SqlDropTableAction node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlOwnerTo
    /// <summary>
    /// Request number 30: the owner-change node is forwarded to AlterTableAction in every phase,
    /// like the other table-level actions in this group.
    /// </summary>
    [DelegateRequest(30, VisitorRequest.Visit)]
    protected virtual void VisitOwnerTo(SqlOwnerTo node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOwnerTo(SqlOwnerTo node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOwnerTo(SqlOwnerTo node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOwnerTo(SqlOwnerTo node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOwnerTo(SqlOwnerTo node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }
    #endregion
    #region SqlAddAttributeElement
    /// <summary>
    /// Request number 31: added attribute elements go to the Compound handlers, as numbers 20 and
    /// 24 do, rather than to an alter-table category.
    /// </summary>
    [DelegateRequest(31, VisitorRequest.Visit)]
    protected virtual void VisitAddAttributeElement(SqlAddAttributeElement node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddAttributeElement(SqlAddAttributeElement node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddAttributeElement(SqlAddAttributeElement node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddAttributeElement(SqlAddAttributeElement node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddAttributeElement(SqlAddAttributeElement node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region SqlDropAttributeElement
    /// <summary>
    /// Request number 32 handles dropped attribute elements exactly like added ones at number 31.
    /// Both use the Compound category and have no shared drop-specific category of their own.
    /// </summary>
    [DelegateRequest(32, VisitorRequest.Visit)]
    protected virtual void VisitDropAttributeElement(SqlDropAttributeElement node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropAttributeElement(SqlDropAttributeElement node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropAttributeElement(SqlDropAttributeElement node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropAttributeElement(SqlDropAttributeElement node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropAttributeElement(SqlDropAttributeElement node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region SqlAlterTypeStatement
    /// <summary>
    /// Request number 33 moves from table actions to whole statements. The type-alter statement
    /// forwards to the AlterStatement handlers, which are also the targets for numbers 34 and 35.
    /// </summary>
    [DelegateRequest(33, VisitorRequest.Visit)]
    protected virtual void VisitAlterTypeStatement(SqlAlterTypeStatement node, TContext ctx)
    {
        // Routing this to VisitAlterStatement lets statement-level logic for every alter statement
        // live in one override. Type-specific work still belongs in an override of this method.
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTypeStatement(SqlAlterTypeStatement node, TContext ctx)
    {
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTypeStatement(SqlAlterTypeStatement node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTypeStatement(SqlAlterTypeStatement node, TContext ctx)
    {
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTypeStatement(SqlAlterTypeStatement node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }
    #endregion
    #region SqlAlterIndex
    /// <summary>
    /// Request number 34: index alter statements use the same AlterStatement forwarding in all five
    /// phases.
    /// </summary>
    [DelegateRequest(34, VisitorRequest.Visit)]
    protected virtual void VisitAlterIndex(SqlAlterIndex node, TContext ctx)
    {
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterIndex(SqlAlterIndex node, TContext ctx)
    {
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterIndex(SqlAlterIndex node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterIndex(SqlAlterIndex node, TContext ctx)
    {
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterIndex(SqlAlterIndex node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }
    #endregion
    #region SqlAlterSynonym
    /// <summary>
    /// Request number 35: the synonym alter statement forwards its Visit and BeforeChildren
    /// callbacks to the AlterStatement handlers of the same phase.
    /// </summary>
    [DelegateRequest(35, VisitorRequest.Visit)]
    protected virtual void VisitAlterSynonym(SqlAlterSynonym node, TContext ctx)
    {
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSynonym(SqlAlterSynonym node, TContext ctx)
    {
        // As in every handler in this file, the node is not inspected or changed before the call.
        // Whatever BeforeChildrenAlterStatement does to the context is the only effect of this
        // method.
        BeforeChildrenAlterStatement(node, ctx);
    }
    #endregion
}
