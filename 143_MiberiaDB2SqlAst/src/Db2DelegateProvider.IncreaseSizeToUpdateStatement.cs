/*
 * Routes visitor callbacks for eighteen Db2 node types to the handlers of the broader node kind
 * each one belongs to. Each type gets five virtual hooks: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode, each tagged with a DelegateRequest attribute that names its visitor
 * phase. Every hook passes the node and the shared context unchanged to the same-phase handler for
 * Compound, TablespaceBodyOption, CreateTablespaceMode, ManagedBy or UpdateTarget. As a result,
 * these nodes behave like their general kind unless a subclass overrides one of their specific
 * hooks. The closing VisitUpdateStatement hook is the one exception: it defers to the base class
 * implementation instead of a general-kind handler.
 */
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast;


public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The five hooks of one node type form a set. Visit carries only its phase in the attribute,
    /// while the four traversal-phase hooks also carry 1 and a per-type value. The call goes
    /// through a virtual method on this, so a subclass override of VisitCompound also changes how
    /// IncreaseSize is visited. Overriding VisitIncreaseSize alone leaves the other compound nodes
    /// untouched.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitIncreaseSize(Db2IncreaseSize node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// All four phase hooks of IncreaseSize carry the same pair 1, 396. Across this file the second
    /// value rises by one per node type, from 396 here to 413 for UpdateQueryTargetName, and no two
    /// types share a value.
    /// </summary>
    [DelegateRequest(1, 396, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIncreaseSize(Db2IncreaseSize node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren mirrors BeforeChildren: both forward to the compound handler of the same
    /// phase. Whatever the compound handlers expect to happen between those two calls therefore
    /// holds for IncreaseSize too.
    /// </summary>
    [DelegateRequest(1, 396, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIncreaseSize(Db2IncreaseSize node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode forward the same way. The ctx object travels unchanged through every
    /// hook, so any state the compound handlers read or write in it is shared with the rest of the
    /// traversal.
    /// </summary>
    [DelegateRequest(1, 396, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIncreaseSize(Db2IncreaseSize node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    /// <summary>
    /// Keep each hook paired with the handler of the same phase. Sending ExitNode to an EnterNode
    /// handler would run the entry logic twice for this node type and never run its exit logic.
    /// </summary>
    [DelegateRequest(1, 396, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIncreaseSize(Db2IncreaseSize node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// InDatabasePartitionGroup is the first of five types here that route to the
    /// TablespaceBodyOption handlers. Overhead, PageSizeClause, PrefetchSize and Transferrate are
    /// the other four, so an override of those handlers reaches all five.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitInDatabasePartitionGroup(Db2InDatabasePartitionGroup node, TContext ctx) => this.VisitTablespaceBodyOption(node, ctx);

    /// <summary>
    /// Uses 397, the value right after IncreaseSize, on each of its four phase hooks.
    /// </summary>
    [DelegateRequest(1, 397, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInDatabasePartitionGroup(Db2InDatabasePartitionGroup node, TContext ctx) =>
       this.BeforeChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 397, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInDatabasePartitionGroup(Db2InDatabasePartitionGroup node, TContext ctx) =>
       this.AfterChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 397, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInDatabasePartitionGroup(Db2InDatabasePartitionGroup node, TContext ctx) =>
        this.EnterNodeTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 397, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInDatabasePartitionGroup(Db2InDatabasePartitionGroup node, TContext ctx) =>
        this.ExitNodeTablespaceBodyOption(node, ctx);
    /// <summary>
    /// InitialSize reuses the compound handlers for all five phases and has no handling of its own.
    /// IncreaseSize, Maxsize, OnDBPartitionsClause, SizeAttributes, StorageGroup and
    /// SystemContainer do the same.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitInitialSize(Db2InitialSize node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// Value 398 is shared by the four phase hooks of InitialSize only.
    /// </summary>
    [DelegateRequest(1, 398, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInitialSize(Db2InitialSize node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 398, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInitialSize(Db2InitialSize node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 398, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInitialSize(Db2InitialSize node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 398, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInitialSize(Db2InitialSize node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// LargeOrRegularMode and SystemUserTemporary are the only two types in this file that forward
    /// to the CreateTablespaceMode handlers, so both are visited exactly as that general kind.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitLargeOrRegularMode(Db2LargeOrRegularMode node, TContext ctx) => this.VisitCreateTablespaceMode(node, ctx);

    /// <summary>
    /// Value 399 marks all four phase hooks of LargeOrRegularMode.
    /// </summary>
    [DelegateRequest(1, 399, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLargeOrRegularMode(Db2LargeOrRegularMode node, TContext ctx) =>
       this.BeforeChildrenCreateTablespaceMode(node, ctx);

    [DelegateRequest(1, 399, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLargeOrRegularMode(Db2LargeOrRegularMode node, TContext ctx) =>
       this.AfterChildrenCreateTablespaceMode(node, ctx);

    [DelegateRequest(1, 399, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLargeOrRegularMode(Db2LargeOrRegularMode node, TContext ctx) =>
        this.EnterNodeCreateTablespaceMode(node, ctx);

    [DelegateRequest(1, 399, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLargeOrRegularMode(Db2LargeOrRegularMode node, TContext ctx) =>
        this.ExitNodeCreateTablespaceMode(node, ctx);
    /// <summary>
    /// ManagedByAutomaticStorage, ManagedByDatabase and ManagedBySystem all forward to the
    /// ManagedBy handlers. The three are treated alike until one of their own hooks is overridden.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitManagedByAutomaticStorage(Db2ManagedByAutomaticStorage node, TContext ctx) => this.VisitManagedBy(node, ctx);

    /// <summary>
    /// ManagedByAutomaticStorage takes 400, ManagedByDatabase takes 401 and ManagedBySystem takes
    /// 402, one value per type.
    /// </summary>
    [DelegateRequest(1, 400, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenManagedByAutomaticStorage(Db2ManagedByAutomaticStorage node, TContext ctx) =>
       this.BeforeChildrenManagedBy(node, ctx);

    [DelegateRequest(1, 400, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenManagedByAutomaticStorage(Db2ManagedByAutomaticStorage node, TContext ctx) =>
       this.AfterChildrenManagedBy(node, ctx);

    [DelegateRequest(1, 400, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeManagedByAutomaticStorage(Db2ManagedByAutomaticStorage node, TContext ctx) =>
        this.EnterNodeManagedBy(node, ctx);

    [DelegateRequest(1, 400, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeManagedByAutomaticStorage(Db2ManagedByAutomaticStorage node, TContext ctx) =>
        this.ExitNodeManagedBy(node, ctx);
    /// <summary>
    /// Second of the three ManagedBy variants. It forwards to VisitManagedBy, just as
    /// ManagedByAutomaticStorage does.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitManagedByDatabase(Db2ManagedByDatabase node, TContext ctx) => this.VisitManagedBy(node, ctx);

    [DelegateRequest(1, 401, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenManagedByDatabase(Db2ManagedByDatabase node, TContext ctx) =>
       this.BeforeChildrenManagedBy(node, ctx);

    [DelegateRequest(1, 401, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenManagedByDatabase(Db2ManagedByDatabase node, TContext ctx) =>
       this.AfterChildrenManagedBy(node, ctx);

    [DelegateRequest(1, 401, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeManagedByDatabase(Db2ManagedByDatabase node, TContext ctx) =>
        this.EnterNodeManagedBy(node, ctx);

    [DelegateRequest(1, 401, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeManagedByDatabase(Db2ManagedByDatabase node, TContext ctx) =>
        this.ExitNodeManagedBy(node, ctx);
    /// <summary>
    /// Last of the three ManagedBy variants. A subclass that needs to tell it apart from the other
    /// two must override this hook rather than VisitManagedBy.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitManagedBySystem(Db2ManagedBySystem node, TContext ctx) => this.VisitManagedBy(node, ctx);

    [DelegateRequest(1, 402, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenManagedBySystem(Db2ManagedBySystem node, TContext ctx) =>
       this.BeforeChildrenManagedBy(node, ctx);

    [DelegateRequest(1, 402, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenManagedBySystem(Db2ManagedBySystem node, TContext ctx) =>
       this.AfterChildrenManagedBy(node, ctx);

    [DelegateRequest(1, 402, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeManagedBySystem(Db2ManagedBySystem node, TContext ctx) =>
        this.EnterNodeManagedBy(node, ctx);

    [DelegateRequest(1, 402, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeManagedBySystem(Db2ManagedBySystem node, TContext ctx) =>
        this.ExitNodeManagedBy(node, ctx);
    /// <summary>
    /// Maxsize goes back to the compound handlers, like InitialSize and IncreaseSize. These three
    /// hooks sit next to each other only through the alphabetical order of their type names.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitMaxsize(Db2Maxsize node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// Value 403 here. The values follow the alphabetical order of the type names, whichever
    /// general handler a type uses.
    /// </summary>
    [DelegateRequest(1, 403, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaxsize(Db2Maxsize node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 403, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaxsize(Db2Maxsize node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 403, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaxsize(Db2Maxsize node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 403, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaxsize(Db2Maxsize node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// OnDBPartitionsClause is handled purely as a compound node in every phase.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitOnDBPartitionsClause(Db2OnDBPartitionsClause node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// Value 404 is shared by its four phase hooks.
    /// </summary>
    [DelegateRequest(1, 404, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOnDBPartitionsClause(Db2OnDBPartitionsClause node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 404, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOnDBPartitionsClause(Db2OnDBPartitionsClause node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 404, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOnDBPartitionsClause(Db2OnDBPartitionsClause node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 404, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOnDBPartitionsClause(Db2OnDBPartitionsClause node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// Overhead is the second TablespaceBodyOption node. Its five hooks forward to that kind's
    /// handlers in the matching phases.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitOverhead(Db2Overhead node, TContext ctx) => this.VisitTablespaceBodyOption(node, ctx);

    /// <summary>
    /// Value 405 for Overhead.
    /// </summary>
    [DelegateRequest(1, 405, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOverhead(Db2Overhead node, TContext ctx) =>
       this.BeforeChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 405, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOverhead(Db2Overhead node, TContext ctx) =>
       this.AfterChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 405, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOverhead(Db2Overhead node, TContext ctx) =>
        this.EnterNodeTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 405, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOverhead(Db2Overhead node, TContext ctx) =>
        this.ExitNodeTablespaceBodyOption(node, ctx);
    /// <summary>
    /// PageSizeClause also forwards to the TablespaceBodyOption handlers. An override placed here
    /// affects only PageSizeClause nodes.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitPageSizeClause(Db2PageSizeClause node, TContext ctx) => this.VisitTablespaceBodyOption(node, ctx);

    /// <summary>
    /// Value 406 for PageSizeClause.
    /// </summary>
    [DelegateRequest(1, 406, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPageSizeClause(Db2PageSizeClause node, TContext ctx) =>
       this.BeforeChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 406, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPageSizeClause(Db2PageSizeClause node, TContext ctx) =>
       this.AfterChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 406, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePageSizeClause(Db2PageSizeClause node, TContext ctx) =>
        this.EnterNodeTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 406, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePageSizeClause(Db2PageSizeClause node, TContext ctx) =>
        this.ExitNodeTablespaceBodyOption(node, ctx);
    /// <summary>
    /// PrefetchSize is the fourth of the five TablespaceBodyOption nodes in this file.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitPrefetchSize(Db2PrefetchSize node, TContext ctx) => this.VisitTablespaceBodyOption(node, ctx);

    /// <summary>
    /// Value 407 for PrefetchSize.
    /// </summary>
    [DelegateRequest(1, 407, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrefetchSize(Db2PrefetchSize node, TContext ctx) =>
       this.BeforeChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 407, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrefetchSize(Db2PrefetchSize node, TContext ctx) =>
       this.AfterChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 407, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrefetchSize(Db2PrefetchSize node, TContext ctx) =>
        this.EnterNodeTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 407, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrefetchSize(Db2PrefetchSize node, TContext ctx) =>
        this.ExitNodeTablespaceBodyOption(node, ctx);
    /// <summary>
    /// SizeAttributes is visited as a plain compound node.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitSizeAttributes(Db2SizeAttributes node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// Value 408 for SizeAttributes.
    /// </summary>
    [DelegateRequest(1, 408, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSizeAttributes(Db2SizeAttributes node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 408, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSizeAttributes(Db2SizeAttributes node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 408, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSizeAttributes(Db2SizeAttributes node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 408, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSizeAttributes(Db2SizeAttributes node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// StorageGroup forwards to VisitCompound. Changing general compound behaviour belongs in that
    /// handler, while StorageGroup-only behaviour belongs in an override of this hook.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitStorageGroup(Db2StorageGroup node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// Value 409 for StorageGroup.
    /// </summary>
    [DelegateRequest(1, 409, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStorageGroup(Db2StorageGroup node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 409, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStorageGroup(Db2StorageGroup node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 409, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStorageGroup(Db2StorageGroup node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 409, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStorageGroup(Db2StorageGroup node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// SystemContainer is the last of the seven compound-routed types here.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitSystemContainer(Db2SystemContainer node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// Value 410 for SystemContainer.
    /// </summary>
    [DelegateRequest(1, 410, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemContainer(Db2SystemContainer node, TContext ctx) =>
       this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 410, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemContainer(Db2SystemContainer node, TContext ctx) =>
       this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 410, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemContainer(Db2SystemContainer node, TContext ctx) =>
        this.EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 410, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemContainer(Db2SystemContainer node, TContext ctx) =>
        this.ExitNodeCompound(node, ctx);
    /// <summary>
    /// SystemUserTemporary is the second CreateTablespaceMode node, alongside LargeOrRegularMode.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitSystemUserTemporary(Db2SystemUserTemporary node, TContext ctx) => this.VisitCreateTablespaceMode(node, ctx);

    /// <summary>
    /// Value 411 for SystemUserTemporary.
    /// </summary>
    [DelegateRequest(1, 411, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemUserTemporary(Db2SystemUserTemporary node, TContext ctx) =>
       this.BeforeChildrenCreateTablespaceMode(node, ctx);

    [DelegateRequest(1, 411, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemUserTemporary(Db2SystemUserTemporary node, TContext ctx) =>
       this.AfterChildrenCreateTablespaceMode(node, ctx);

    [DelegateRequest(1, 411, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemUserTemporary(Db2SystemUserTemporary node, TContext ctx) =>
        this.EnterNodeCreateTablespaceMode(node, ctx);

    [DelegateRequest(1, 411, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemUserTemporary(Db2SystemUserTemporary node, TContext ctx) =>
        this.ExitNodeCreateTablespaceMode(node, ctx);
    /// <summary>
    /// Transferrate is the last TablespaceBodyOption node in this file.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitTransferrate(Db2Transferrate node, TContext ctx) => this.VisitTablespaceBodyOption(node, ctx);

    /// <summary>
    /// Value 412 for Transferrate.
    /// </summary>
    [DelegateRequest(1, 412, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTransferrate(Db2Transferrate node, TContext ctx) =>
       this.BeforeChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 412, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTransferrate(Db2Transferrate node, TContext ctx) =>
       this.AfterChildrenTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 412, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTransferrate(Db2Transferrate node, TContext ctx) =>
        this.EnterNodeTablespaceBodyOption(node, ctx);

    [DelegateRequest(1, 412, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTransferrate(Db2Transferrate node, TContext ctx) =>
        this.ExitNodeTablespaceBodyOption(node, ctx);
    /// <summary>
    /// UpdateQueryTargetName is the only type here routed to the UpdateTarget handlers, so its
    /// hooks behave like those of any other update target.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitUpdateQueryTargetName(Db2UpdateQueryTargetName node, TContext ctx) => this.VisitUpdateTarget(node, ctx);

    /// <summary>
    /// Value 413 for UpdateQueryTargetName, the highest in this file.
    /// </summary>
    [DelegateRequest(1, 413, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateQueryTargetName(Db2UpdateQueryTargetName node, TContext ctx) =>
       this.BeforeChildrenUpdateTarget(node, ctx);

    [DelegateRequest(1, 413, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateQueryTargetName(Db2UpdateQueryTargetName node, TContext ctx) =>
       this.AfterChildrenUpdateTarget(node, ctx);

    [DelegateRequest(1, 413, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateQueryTargetName(Db2UpdateQueryTargetName node, TContext ctx) =>
        this.EnterNodeUpdateTarget(node, ctx);

    [DelegateRequest(1, 413, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateQueryTargetName(Db2UpdateQueryTargetName node, TContext ctx) =>
        this.ExitNodeUpdateTarget(node, ctx);
    /// <summary>
    /// This call must go through base rather than this. Because node is a Db2UpdateStatement,
    /// this.VisitUpdateStatement(node, ctx) would bind to this same, more specific overload and
    /// call itself without end. Through base, the call reaches the implementation in
    /// SqlDelegateProvider or whatever that class inherits. This hook declares a new overload
    /// rather than overriding one.
    /// </summary>
    [DelegateRequest (VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatement(Db2UpdateStatement node, TContext ctx) => base.VisitUpdateStatement(node, ctx);
}
