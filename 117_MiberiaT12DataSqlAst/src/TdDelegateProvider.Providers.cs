/*
 * Routes several dialect-specific AST node types to the hooks of a broader node kind, so a visitor
 * built on this provider handles each of them as that kind unless a derived class overrides it.
 * Every method carries a DelegateRequest attribute. The attribute names one request kind: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. It also carries a number that is the same
 * for all hooks of one node type. Each hook does no work of its own: it passes the same node and
 * context to the hook of the same request kind on the parent kind, such as alter statement,
 * compound, statement, expression or as-clause. Because every forwarding call goes through this, a
 * derived provider can override one specific hook to change one node type, or a parent hook to
 * change every type that forwards to it.
 */
namespace Miberia.T12Data.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TdAlterHashIndex hooks forward to the alter-statement hooks. A derived override of one of
    /// them that skips the base call stops the matching alter-statement hook from running for
    /// hash-index nodes.
    /// </summary>
    [DelegateRequest(1, 400, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterHashIndex(TdAlterHashIndex node, TContext ctx)
    {
        this.AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 400, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterHashIndex(TdAlterHashIndex node, TContext ctx)
    {
        // Each request kind reaches the same kind on the parent, so EnterNode and ExitNode stay
        // paired. Work a derived provider starts in EnterNodeAlterStatement for this node is
        // matched by an ExitNodeAlterStatement call for the same node.
        this.EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 400, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterHashIndex(TdAlterHashIndex node, TContext ctx)
    {
        this.ExitNodeAlterStatement(node, ctx);
    }
    /// <summary>
    /// The second attribute argument is 401 on all five TdAlterJoinIndex hooks, and 400 on the
    /// TdAlterHashIndex hooks above. It follows the node type, while the third argument follows the
    /// request kind.
    /// </summary>
    [DelegateRequest(1, 401, VisitorRequest.Visit)]
    protected virtual void VisitAlterJoinIndex(TdAlterJoinIndex node, TContext ctx)
    {
        this.VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 401, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterJoinIndex(TdAlterJoinIndex node, TContext ctx)
    {
        this.BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 401, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterJoinIndex(TdAlterJoinIndex node, TContext ctx)
    {
        this.AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 401, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterJoinIndex(TdAlterJoinIndex node, TContext ctx)
    {
        this.EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 401, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterJoinIndex(TdAlterJoinIndex node, TContext ctx)
    {
        this.ExitNodeAlterStatement(node, ctx);
    }
    /// <summary>
    /// Colocation alter nodes take the same route as the other alter statements: each of the five
    /// request kinds lands on the AlterStatement hook of that kind.
    /// </summary>
    [DelegateRequest(1, 402, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableMapColocation(TdAlterTableMapColocation node, TContext ctx)
    {
        this.VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 402, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableMapColocation(TdAlterTableMapColocation node, TContext ctx)
    {
        this.BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 402, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableMapColocation(TdAlterTableMapColocation node, TContext ctx)
    {
        this.AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 402, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableMapColocation(TdAlterTableMapColocation node, TContext ctx)
    {
        this.EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 402, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableMapColocation(TdAlterTableMapColocation node, TContext ctx)
    {
        this.ExitNodeAlterStatement(node, ctx);
    }
    /// <summary>
    /// TdAlterTableToCurrent forwards to the alter-statement hooks. The
    /// AlterTableToCurrentWithValue hooks used by the delete and insert nodes below are not reached
    /// from here.
    /// </summary>
    [DelegateRequest(1, 403, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableToCurrent(TdAlterTableToCurrent node, TContext ctx)
    {
        this.VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 403, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableToCurrent(TdAlterTableToCurrent node, TContext ctx)
    {
        this.BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 403, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableToCurrent(TdAlterTableToCurrent node, TContext ctx)
    {
        this.AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 403, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableToCurrent(TdAlterTableToCurrent node, TContext ctx)
    {
        this.EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 403, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableToCurrent(TdAlterTableToCurrent node, TContext ctx)
    {
        this.ExitNodeAlterStatement(node, ctx);
    }
    /// <summary>
    /// TdAlterTableWithDelete forwards to the AlterTableToCurrentWithValue hooks rather than the
    /// alter-statement hooks. A derived override of those hooks therefore also covers delete nodes,
    /// and where they lead next is set by their own definitions.
    /// </summary>
    [DelegateRequest(1, 404, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableWithDelete(TdAlterTableWithDelete node, TContext ctx)
    {
        // No cast is needed here because the target method has a different name from this one, so
        // the call cannot bind back to this hook.
        this.VisitAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 404, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableWithDelete(TdAlterTableWithDelete node, TContext ctx)
    {
        this.BeforeChildrenAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 404, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableWithDelete(TdAlterTableWithDelete node, TContext ctx)
    {
        this.AfterChildrenAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 404, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableWithDelete(TdAlterTableWithDelete node, TContext ctx)
    {
        this.EnterNodeAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 404, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableWithDelete(TdAlterTableWithDelete node, TContext ctx)
    {
        this.ExitNodeAlterTableToCurrentWithValue(node, ctx);
    }
    /// <summary>
    /// Insert nodes share the delete nodes' targets. A derived override of any
    /// AlterTableToCurrentWithValue hook sees both types and must test the runtime type if it has
    /// to tell them apart.
    /// </summary>
    [DelegateRequest(1, 405, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableWithInsert(TdAlterTableWithInsert node, TContext ctx)
    {
        this.VisitAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableWithInsert(TdAlterTableWithInsert node, TContext ctx)
    {
        this.BeforeChildrenAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableWithInsert(TdAlterTableWithInsert node, TContext ctx)
    {
        this.AfterChildrenAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableWithInsert(TdAlterTableWithInsert node, TContext ctx)
    {
        this.EnterNodeAlterTableToCurrentWithValue(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableWithInsert(TdAlterTableWithInsert node, TContext ctx)
    {
        this.ExitNodeAlterTableToCurrentWithValue(node, ctx);
    }
    /// <summary>
    /// TdAlterZone is handled as an alter statement, while TdAlterZoneAction below is handled as a
    /// compound. Overrides of the alter-statement hooks therefore see TdAlterZone nodes but not
    /// TdAlterZoneAction nodes.
    /// </summary>
    [DelegateRequest(1, 406, VisitorRequest.Visit)]
    protected virtual void VisitAlterZone(TdAlterZone node, TContext ctx)
    {
        this.VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterZone(TdAlterZone node, TContext ctx)
    {
        this.BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterZone(TdAlterZone node, TContext ctx)
    {
        this.AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterZone(TdAlterZone node, TContext ctx)
    {
        this.EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterZone(TdAlterZone node, TContext ctx)
    {
        this.ExitNodeAlterStatement(node, ctx);
    }
    /// <summary>
    /// TdAlterZoneAction, TdAsDataType, TdAsDeferredLocator, TdAssignNumber and TdAutoCompress all
    /// forward to the compound hooks. One override of, for example, EnterNodeCompound reaches all
    /// five types, along with any other type that forwards there.
    /// </summary>
    [DelegateRequest(1, 407, VisitorRequest.Visit)]
    protected virtual void VisitAlterZoneAction(TdAlterZoneAction node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterZoneAction(TdAlterZoneAction node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterZoneAction(TdAlterZoneAction node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterZoneAction(TdAlterZoneAction node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterZoneAction(TdAlterZoneAction node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// TdAsClause reuses the names of the generic as-clause hooks and overloads them by parameter
    /// type. An override of VisitAsClause must state the parameter type to pick which of the two it
    /// replaces.
    /// </summary>
    [DelegateRequest(1, 408, VisitorRequest.Visit)]
    protected virtual void VisitAsClause(TdAsClause node, TContext ctx)
    {
        // The cast to SqlAsClause is required. Without it the call would bind to this same method,
        // since TdAsClause is the more specific match, and each visit would recurse until the
        // stack overflows.
        this.VisitAsClause((SqlAsClause)node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsClause(TdAsClause node, TContext ctx)
    {
        // The same cast guards every hook of this type. Removing it from any one of them turns
        // that hook into unbounded recursion.
        this.BeforeChildrenAsClause((SqlAsClause)node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsClause(TdAsClause node, TContext ctx)
    {
        this.AfterChildrenAsClause((SqlAsClause)node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsClause(TdAsClause node, TContext ctx)
    {
        this.EnterNodeAsClause((SqlAsClause)node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsClause(TdAsClause node, TContext ctx)
    {
        this.ExitNodeAsClause((SqlAsClause)node, ctx);
    }
    [DelegateRequest(1, 409, VisitorRequest.Visit)]
    protected virtual void VisitAsDataType(TdAsDataType node, TContext ctx)
    {
        // The cast to SqlCompound makes the compiler bind the overload whose parameter is
        // SqlCompound. At run time this is the same virtual call the uncast compound hooks make,
        // as long as no more specific VisitCompound overload applies.
        this.VisitCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsDataType(TdAsDataType node, TContext ctx)
    {
        this.BeforeChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsDataType(TdAsDataType node, TContext ctx)
    {
        this.AfterChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsDataType(TdAsDataType node, TContext ctx)
    {
        this.EnterNodeCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsDataType(TdAsDataType node, TContext ctx)
    {
        this.ExitNodeCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// Deferred-locator nodes follow the same cast-and-forward pattern as TdAsDataType, so
    /// overrides of the compound hooks run for them too.
    /// </summary>
    [DelegateRequest(1, 410, VisitorRequest.Visit)]
    protected virtual void VisitAsDeferredLocator(TdAsDeferredLocator node, TContext ctx)
    {
        this.VisitCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsDeferredLocator(TdAsDeferredLocator node, TContext ctx)
    {
        this.BeforeChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsDeferredLocator(TdAsDeferredLocator node, TContext ctx)
    {
        this.AfterChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsDeferredLocator(TdAsDeferredLocator node, TContext ctx)
    {
        this.EnterNodeCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsDeferredLocator(TdAsDeferredLocator node, TContext ctx)
    {
        this.ExitNodeCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// TdAssignmentStat forwards to the statement hooks.
    /// </summary>
    [DelegateRequest(1, 411, VisitorRequest.Visit)]
    protected virtual void VisitAssignmentStat(TdAssignmentStat node, TContext ctx)
    {
        // The explicit SqlStat cast binds the SqlStat overload of VisitStat, in the same way the
        // SqlCompound casts above bind the compound overload.
        this.VisitStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignmentStat(TdAssignmentStat node, TContext ctx)
    {
        this.BeforeChildrenStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignmentStat(TdAssignmentStat node, TContext ctx)
    {
        this.AfterChildrenStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignmentStat(TdAssignmentStat node, TContext ctx)
    {
        this.EnterNodeStat((SqlStat)node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignmentStat(TdAssignmentStat node, TContext ctx)
    {
        this.ExitNodeStat((SqlStat)node, ctx);
    }
    /// <summary>
    /// TdAssignNumber passes node without a cast, so the compiler picks the compound overload from
    /// the node's static type.
    /// </summary>
    [DelegateRequest(1, 412, VisitorRequest.Visit)]
    protected virtual void VisitAssignNumber(TdAssignNumber node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignNumber(TdAssignNumber node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignNumber(TdAssignNumber node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignNumber(TdAssignNumber node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignNumber(TdAssignNumber node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 413, VisitorRequest.Visit)]
    protected virtual void VisitAtNameExpr(TdAtNameExpr node, TContext ctx)
    {
        // This calls this, not base. An override of VisitExpr in a class derived from this
        // provider therefore also runs for TdAtNameExpr nodes, as the other node types here
        // reach overrides of their parent hooks.
        this.VisitExpr(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtNameExpr(TdAtNameExpr node, TContext ctx)
    {
        // As in the visit hook, this reaches any derived override of BeforeChildrenExpr for this
        // node type.
        this.BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtNameExpr(TdAtNameExpr node, TContext ctx)
    {
        // The call is virtual, so derived overrides of AfterChildrenExpr also see TdAtNameExpr
        // nodes.
        this.AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtNameExpr(TdAtNameExpr node, TContext ctx)
    {
        // The call is virtual, so a derived override of EnterNodeExpr is reached from here.
        this.EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtNameExpr(TdAtNameExpr node, TContext ctx)
    {
        // The call is virtual, so derived overrides of ExitNodeExpr also run for this node type.
        this.ExitNodeExpr(node, ctx);
    }
    /// <summary>
    /// Auto-compress nodes are treated as compounds at every request kind, so they carry no
    /// handling of their own unless a derived provider overrides these hooks.
    /// </summary>
    [DelegateRequest(1, 414, VisitorRequest.Visit)]
    protected virtual void VisitAutoCompress(TdAutoCompress node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAutoCompress(TdAutoCompress node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAutoCompress(TdAutoCompress node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAutoCompress(TdAutoCompress node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAutoCompress(TdAutoCompress node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// TdBeginEndRequest is routed to the statement hooks without a cast, unlike TdAssignmentStat.
    /// The two bind the same overload whenever the only applicable Stat overload takes SqlStat.
    /// </summary>
    [DelegateRequest(1, 415, VisitorRequest.Visit)]
    protected virtual void VisitBeginEndRequest(TdBeginEndRequest node, TContext ctx)
    {
        // A derived override of VisitStat runs for begin/end request nodes through this call, just
        // as it does for assignment statements.
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginEndRequest(TdBeginEndRequest node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginEndRequest(TdBeginEndRequest node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginEndRequest(TdBeginEndRequest node, TContext ctx)
    {
        // The EnterNode request for this node type also ends at the statement hook, so entry
        // handling written for statements applies here.
        this.EnterNodeStat(node, ctx);
    }
}
