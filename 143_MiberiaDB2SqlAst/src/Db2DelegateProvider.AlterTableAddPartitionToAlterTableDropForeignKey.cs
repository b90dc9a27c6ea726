/*
 * Maps each DB2-specific ALTER TABLE node type onto a handler that already exists for a more
 * general node, so these DB2 nodes get the generic handling by default. Every method is tagged
 * with a DelegateRequest attribute with 1 as its first value, a second value shared by all
 * handlers of one node type (14 through 29 here), and a VisitorRequest kind: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. Each method does one thing: it passes the
 * node and context to the inherited handler of the same kind, and the context is never touched.
 * Because all of them are virtual, a subclass can override any single node and kind.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast;

public abstract partial class Db2DelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// An add-partition node entering is handled as a plain ALTER TABLE action. The explicit cast
    /// to the ANSI action type makes overload resolution pick a handler that takes that type,
    /// instead of whichever overload best matches the DB2 type.
    /// </summary>
    [DelegateRequest(1, 14, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAddPartition(Db2AlterTableAddPartition node, TContext ctx)
    {
        this.EnterNodeAlterTableAction((AnsiSql.AST.SqlAlterTableAction)node, ctx);
    }

    /// <summary>
    /// Unlike the enter hook above, this call passes the node uncast, so the compiler binds it to
    /// whichever ExitNodeAlterTableAction overload best matches Db2AlterTableAddPartition. If a
    /// DB2-typed overload is added later, exit could take a different path than enter.
    /// </summary>
    [DelegateRequest(1, 14, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAddPartition(Db2AlterTableAddPartition node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Add-period nodes share the request number 15 across all five of their handlers. Each handler
    /// reuses the generic ALTER TABLE action handler of the same kind, so nothing here is specific
    /// to periods.
    /// </summary>
    [DelegateRequest(1, 15, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAddPeriod(Db2AlterTableAddPeriod node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Forwards the before-children step unchanged. Overriding only this method lets a subclass
    /// change this one step for add-period nodes while the other four keep the action-level
    /// behaviour.
    /// </summary>
    [DelegateRequest(1, 15, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAddPeriod(Db2AlterTableAddPeriod node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Matches the before-children hook above: both go to the action family, so any pairing the
    /// action handlers rely on stays intact for this node.
    /// </summary>
    [DelegateRequest(1, 15, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAddPeriod(Db2AlterTableAddPeriod node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 15, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAddPeriod(Db2AlterTableAddPeriod node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Exit always goes to the same action family as enter, so work started on enter by the action
    /// handlers is finished here for add-period nodes as well.
    /// </summary>
    [DelegateRequest(1, 15, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAddPeriod(Db2AlterTableAddPeriod node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Add-restrict nodes use request number 16 and, like add-period, fall through to the generic
    /// action handlers for all five kinds.
    /// </summary>
    [DelegateRequest(1, 16, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAddRestrict(Db2AlterTableAddRestrict node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    /// <summary>
    /// If a subclass overrides this hook without calling the base, the action-level before-children
    /// handling no longer runs for add-restrict nodes.
    /// </summary>
    [DelegateRequest(1, 16, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAddRestrict(Db2AlterTableAddRestrict node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 16, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAddRestrict(Db2AlterTableAddRestrict node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 16, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAddRestrict(Db2AlterTableAddRestrict node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 16, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAddRestrict(Db2AlterTableAddRestrict node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Add-security-policy nodes use request number 17. Each kind forwards to the action handler of
    /// the same kind, with no DB2-specific behaviour in the default path.
    /// </summary>
    [DelegateRequest(1, 17, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAddSecurityPolicy(Db2AlterTableAddSecurityPolicy node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAddSecurityPolicy(Db2AlterTableAddSecurityPolicy node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAddSecurityPolicy(Db2AlterTableAddSecurityPolicy node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 17, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAddSecurityPolicy(Db2AlterTableAddSecurityPolicy node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 17, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAddSecurityPolicy(Db2AlterTableAddSecurityPolicy node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Add-versioning nodes use request number 18 and follow the same generic action mapping as the
    /// other "add" nodes in this file.
    /// </summary>
    [DelegateRequest(1, 18, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAddVersioning(Db2AlterTableAddVersioning node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAddVersioning(Db2AlterTableAddVersioning node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAddVersioning(Db2AlterTableAddVersioning node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Enter and exit for versioning nodes both stay in the action family, so a subclass that
    /// overrides only one of them breaks that symmetry for this node type.
    /// </summary>
    [DelegateRequest(1, 18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAddVersioning(Db2AlterTableAddVersioning node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAddVersioning(Db2AlterTableAddVersioning node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Alter-check nodes use request number 19 and, unlike most nodes here, are sent to the
    /// AlterTableAlterKeyword handlers rather than the plain action handlers. Handling written for
    /// that keyword family therefore applies to them.
    /// </summary>
    [DelegateRequest(1, 19, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAlterCheck(Db2AlterTableAlterCheck node, TContext ctx)
    {
        this.VisitAlterTableAlterKeyword(node, ctx);
    }

    /// <summary>
    /// Before-children for alter-check stays in the AlterKeyword family, the same family used by
    /// the Visit hook above.
    /// </summary>
    [DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAlterCheck(Db2AlterTableAlterCheck node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAlterKeyword(node, ctx);
    }

    [DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAlterCheck(Db2AlterTableAlterCheck node, TContext ctx)
    {
        this.AfterChildrenAlterTableAlterKeyword(node, ctx);
    }

    [DelegateRequest(1, 19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAlterCheck(Db2AlterTableAlterCheck node, TContext ctx)
    {
        this.EnterNodeAlterTableAlterKeyword(node, ctx);
    }

    [DelegateRequest(1, 19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAlterCheck(Db2AlterTableAlterCheck node, TContext ctx)
    {
        this.ExitNodeAlterTableAlterKeyword(node, ctx);
    }

    /// <summary>
    /// Alter-constraint nodes use request number 20 and go to the plain action handlers, not the
    /// AlterKeyword family used by alter-check and alter-foreign-key. Moving them would change
    /// which inherited logic runs for them.
    /// </summary>
    [DelegateRequest(1, 20, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAlterConstraint(Db2AlterTableAlterConstraint node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAlterConstraint(Db2AlterTableAlterConstraint node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAlterConstraint(Db2AlterTableAlterConstraint node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAlterConstraint(Db2AlterTableAlterConstraint node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAlterConstraint(Db2AlterTableAlterConstraint node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Alter-foreign-key nodes use request number 21 and join alter-check in the AlterKeyword
    /// family for all five kinds.
    /// </summary>
    [DelegateRequest(1, 21, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAlterForeignKey(Db2AlterTableAlterForeignKey node, TContext ctx)
    {
        this.VisitAlterTableAlterKeyword(node, ctx);
    }

    [DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAlterForeignKey(Db2AlterTableAlterForeignKey node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAlterKeyword(node, ctx);
    }

    [DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAlterForeignKey(Db2AlterTableAlterForeignKey node, TContext ctx)
    {
        this.AfterChildrenAlterTableAlterKeyword(node, ctx);
    }

    /// <summary>
    /// Enter and exit both go to the AlterKeyword handlers, so the keyword-level enter and exit
    /// work brackets this node the same way it brackets alter-check.
    /// </summary>
    [DelegateRequest(1, 21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAlterForeignKey(Db2AlterTableAlterForeignKey node, TContext ctx)
    {
        this.EnterNodeAlterTableAlterKeyword(node, ctx);
    }

    [DelegateRequest(1, 21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAlterForeignKey(Db2AlterTableAlterForeignKey node, TContext ctx)
    {
        this.ExitNodeAlterTableAlterKeyword(node, ctx);
    }

    /// <summary>
    /// Append nodes use request number 22. All five hooks cast the node to the ANSI action type
    /// before forwarding, which pins each call to the handler that accepts that type.
    /// </summary>
    [DelegateRequest(1, 22, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAppend(Db2AlterTableAppend node, TContext ctx)
    {
        this.VisitAlterTableAction((AnsiSql.AST.SqlAlterTableAction)node, ctx);
    }

    /// <summary>
    /// The same cast as in the Visit hook. Dropping it here but not elsewhere could send
    /// before-children to a different overload than the other kinds.
    /// </summary>
    [DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAppend(Db2AlterTableAppend node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction((AnsiSql.AST.SqlAlterTableAction)node, ctx);
    }

    [DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAppend(Db2AlterTableAppend node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction((AnsiSql.AST.SqlAlterTableAction)node, ctx);
    }

    [DelegateRequest(1, 22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAppend(Db2AlterTableAppend node, TContext ctx)
    {
        this.EnterNodeAlterTableAction((AnsiSql.AST.SqlAlterTableAction)node, ctx);
    }

    [DelegateRequest(1, 22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAppend(Db2AlterTableAppend node, TContext ctx)
    {
        this.ExitNodeAlterTableAction((AnsiSql.AST.SqlAlterTableAction)node, ctx);
    }

    /// <summary>
    /// Attach-partition nodes use request number 23 and forward to a method with the same name. The
    /// cast to the ANSI attach-partition type is what makes the call bind to the inherited overload
    /// that takes that type. Without it, overload resolution would pick this DB2 method again and
    /// it would call itself until the stack overflows.
    /// </summary>
    [DelegateRequest(1, 23, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAttachPartition(Db2AlterTableAttachPartition node, TContext ctx)
    {
        this.VisitAlterTableAttachPartition((AnsiSql.AST.SqlAlterTableAttachPartition)node, ctx);
    }

    /// <summary>
    /// As in the Visit hook, the cast is required. Without it this call would resolve back to this
    /// same method and recurse endlessly.
    /// </summary>
    [DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAttachPartition(Db2AlterTableAttachPartition node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAttachPartition((AnsiSql.AST.SqlAlterTableAttachPartition)node, ctx);
    }

    [DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAttachPartition(Db2AlterTableAttachPartition node, TContext ctx)
    {
        this.AfterChildrenAlterTableAttachPartition((AnsiSql.AST.SqlAlterTableAttachPartition)node, ctx);
    }

    [DelegateRequest(1, 23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAttachPartition(Db2AlterTableAttachPartition node, TContext ctx)
    {
        this.EnterNodeAlterTableAttachPartition((AnsiSql.AST.SqlAlterTableAttachPartition)node, ctx);
    }

    /// <summary>
    /// The exit hook also relies on the cast to reach the ANSI overload rather than itself.
    /// </summary>
    [DelegateRequest(1, 23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAttachPartition(Db2AlterTableAttachPartition node, TContext ctx)
    {
        this.ExitNodeAlterTableAttachPartition((AnsiSql.AST.SqlAlterTableAttachPartition)node, ctx);
    }

    /// <summary>
    /// Compress nodes use request number 24 and take the generic action route for all five kinds,
    /// passing the node uncast.
    /// </summary>
    [DelegateRequest(1, 24, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableCompress(Db2AlterTableCompress node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableCompress(Db2AlterTableCompress node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableCompress(Db2AlterTableCompress node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableCompress(Db2AlterTableCompress node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableCompress(Db2AlterTableCompress node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Data-capture nodes use request number 25, again reusing the generic action handlers of each
    /// kind unchanged.
    /// </summary>
    [DelegateRequest(1, 25, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDataCapture(Db2AlterTableDataCapture node, TContext ctx)
    {
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableDataCapture(Db2AlterTableDataCapture node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableDataCapture(Db2AlterTableDataCapture node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableDataCapture(Db2AlterTableDataCapture node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableDataCapture(Db2AlterTableDataCapture node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Detach-partition nodes use request number 26 and follow the same pattern as
    /// attach-partition. Each hook calls its same-named overload with the node cast to the ANSI
    /// detach-partition type, and that cast is what prevents self-recursion.
    /// </summary>
    [DelegateRequest(1, 26, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDetachPartition(Db2AlterTableDetachPartition node, TContext ctx)
    {
        this.VisitAlterTableDetachPartition((AnsiSql.AST.SqlAlterTableDetachPartition)node, ctx);
    }

    /// <summary>
    /// Removing this cast would make the method resolve to itself and recurse, as with the
    /// attach-partition hooks.
    /// </summary>
    [DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableDetachPartition(Db2AlterTableDetachPartition node, TContext ctx)
    {
        this.BeforeChildrenAlterTableDetachPartition((AnsiSql.AST.SqlAlterTableDetachPartition)node, ctx);
    }

    [DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableDetachPartition(Db2AlterTableDetachPartition node, TContext ctx)
    {
        this.AfterChildrenAlterTableDetachPartition((AnsiSql.AST.SqlAlterTableDetachPartition)node, ctx);
    }

    [DelegateRequest(1, 26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableDetachPartition(Db2AlterTableDetachPartition node, TContext ctx)
    {
        this.EnterNodeAlterTableDetachPartition((AnsiSql.AST.SqlAlterTableDetachPartition)node, ctx);
    }

    /// <summary>
    /// Exit uses the same cast-to-ANSI forwarding as the other detach-partition hooks, so the
    /// inherited detach handling runs for all five kinds.
    /// </summary>
    [DelegateRequest(1, 26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableDetachPartition(Db2AlterTableDetachPartition node, TContext ctx)
    {
        this.ExitNodeAlterTableDetachPartition((AnsiSql.AST.SqlAlterTableDetachPartition)node, ctx);
    }

    /// <summary>
    /// Drop-constraint-name nodes use request number 27 and are handled as generic
    /// drop-table-element nodes rather than as ALTER TABLE actions. The DropTableElement handlers
    /// of each kind receive them.
    /// </summary>
    [DelegateRequest(1, 27, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropConstraintName(Db2AlterTableDropConstraintName node, TContext ctx)
    {
        this.VisitDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableDropConstraintName(Db2AlterTableDropConstraintName node, TContext ctx)
    {
        this.BeforeChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableDropConstraintName(Db2AlterTableDropConstraintName node, TContext ctx)
    {
        this.AfterChildrenDropTableElement(node, ctx);
    }

    /// <summary>
    /// Enter and exit both stay in the DropTableElement family, so element-level bookkeeping opened
    /// on enter is closed for this node too.
    /// </summary>
    [DelegateRequest(1, 27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableDropConstraintName(Db2AlterTableDropConstraintName node, TContext ctx)
    {
        this.EnterNodeDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableDropConstraintName(Db2AlterTableDropConstraintName node, TContext ctx)
    {
        this.ExitNodeDropTableElement(node, ctx);
    }

    /// <summary>
    /// Drop-distribution nodes use request number 28 and reuse the same DropTableElement handlers
    /// as constraint-name drops.
    /// </summary>
    [DelegateRequest(1, 28, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropDistribution(Db2AlterTableDropDistribution node, TContext ctx)
    {
        this.VisitDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableDropDistribution(Db2AlterTableDropDistribution node, TContext ctx)
    {
        this.BeforeChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableDropDistribution(Db2AlterTableDropDistribution node, TContext ctx)
    {
        this.AfterChildrenDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableDropDistribution(Db2AlterTableDropDistribution node, TContext ctx)
    {
        this.EnterNodeDropTableElement(node, ctx);
    }

    [DelegateRequest(1, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableDropDistribution(Db2AlterTableDropDistribution node, TContext ctx)
    {
        this.ExitNodeDropTableElement(node, ctx);
    }

    /// <summary>
    /// Drop-foreign-key nodes use request number 29 and go to the DropTableElement handler. This
    /// differs from alter-foreign-key, which uses the AlterKeyword family, so the two foreign-key
    /// nodes get different inherited handling.
    /// </summary>
    [DelegateRequest(1, 29, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropForeignKey(Db2AlterTableDropForeignKey node, TContext ctx)
    {
        this.VisitDropTableElement(node, ctx);
    }
}
