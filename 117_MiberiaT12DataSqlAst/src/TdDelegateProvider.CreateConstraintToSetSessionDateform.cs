/*
 * Sends visitor callbacks for a set of SQL syntax nodes (constraint creation, query band settings,
 * function trace options, isolation level acronyms, session and request keywords, and session
 * settings) to the handlers of a broader node category. Each node type has a group of protected
 * virtual handlers, one for each visitor phase named in its DelegateRequest attribute: Visit,
 * EnterNode, BeforeChildren, AfterChildren or ExitNode. Each handler passes the same node and
 * context, unchanged, to the handler for the same phase of a more general category, such as
 * statement, alter statement or isolation level. Code written for the general category therefore
 * also runs for these nodes, and a derived provider can override one phase of one node type alone.
 * These handlers keep no state of their own; the context argument is the only thing carried along.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Every handler in one node type's group carries the same first two attribute arguments and
    /// differs only in the third, the visitor phase, so a new phase handler for an existing node
    /// must reuse that pair.
    /// </summary>
    [DelegateRequest(1, 354, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateConstraint(TdCreateConstraint node, TContext ctx)
    {
        // Before a create-constraint node's children are walked, the node gets the same handling
        // as an alter statement; an override here replaces that handling unless it calls the base
        // method.
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateConstraint(TdCreateConstraint node, TContext ctx)
    {
        // Matches the before-children step above, since both phases go to the alter statement
        // handlers; overriding only one of the two splits this node's handling between specific
        // and general code.
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateConstraint(TdCreateConstraint node, TContext ctx)
    {
        // Entry into the node goes through the alter statement path as well, so anything that
        // handler records in the context is recorded for create-constraint nodes too.
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateConstraint(TdCreateConstraint node, TContext ctx)
    {
        // Exit mirrors entry: both use the alter statement handlers, so a change to one of those
        // general handlers changes this node's behavior as well.
        ExitNodeAlterStatement(node, ctx);
    }

    /// <summary>
    /// Session-scoped and transaction-scoped query band nodes, in this group and the next, both go
    /// to the same set-query-band handlers, so a change there affects both kinds.
    /// </summary>
    [DelegateRequest(1, 355, VisitorRequest.Visit)]
    protected virtual void VisitForSessionSetQueryBand(TdForSessionSetQueryBand node, TContext ctx)
    {
        // The node is passed on as-is; the set-query-band handler gets the concrete session node
        // and the caller's own context.
        VisitForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForSessionSetQueryBand(TdForSessionSetQueryBand node, TContext ctx)
    {
        BeforeChildrenForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForSessionSetQueryBand(TdForSessionSetQueryBand node, TContext ctx)
    {
        // The after-children phase follows the same forwarding pattern as the other phases, so
        // each of the five phases reaches the set-query-band handler of the same name.
        AfterChildrenForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForSessionSetQueryBand(TdForSessionSetQueryBand node, TContext ctx)
    {
        EnterNodeForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForSessionSetQueryBand(TdForSessionSetQueryBand node, TContext ctx)
    {
        ExitNodeForSetQueryBand(node, ctx);
    }

    /// <summary>
    /// The transaction-scoped query band group is built the same way as the session group above and
    /// targets the identical set-query-band handlers.
    /// </summary>
    [DelegateRequest(1, 356, VisitorRequest.Visit)]
    protected virtual void VisitForTransactionSetQueryBand(TdForTransactionSetQueryBand node, TContext ctx)
    {
        // To give transaction query bands their own visit logic, override this method; changing
        // VisitForSetQueryBand would also alter session query bands.
        VisitForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 356, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForTransactionSetQueryBand(TdForTransactionSetQueryBand node, TContext ctx)
    {
        BeforeChildrenForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 356, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForTransactionSetQueryBand(TdForTransactionSetQueryBand node, TContext ctx)
    {
        AfterChildrenForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 356, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForTransactionSetQueryBand(TdForTransactionSetQueryBand node, TContext ctx)
    {
        // Entry goes to the shared set-query-band handler, the same one the session variant
        // reaches on entry.
        EnterNodeForSetQueryBand(node, ctx);
    }

    [DelegateRequest(1, 356, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForTransactionSetQueryBand(TdForTransactionSetQueryBand node, TContext ctx)
    {
        ExitNodeForSetQueryBand(node, ctx);
    }

    /// <summary>
    /// Both function trace option nodes, enabled here and off in the next group, go to the function
    /// trace option handlers for each phase.
    /// </summary>
    [DelegateRequest(1, 357, VisitorRequest.Visit)]
    protected virtual void VisitFunctionTraceOptionEnabled(TdFunctionTraceOptionEnabled node, TContext ctx)
    {
        // Visiting an enabled trace option runs exactly the general trace option visit, with no
        // extra handling for the enabled case.
        VisitFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 357, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionTraceOptionEnabled(TdFunctionTraceOptionEnabled node, TContext ctx)
    {
        BeforeChildrenFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 357, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionTraceOptionEnabled(TdFunctionTraceOptionEnabled node, TContext ctx)
    {
        AfterChildrenFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 357, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionTraceOptionEnabled(TdFunctionTraceOptionEnabled node, TContext ctx)
    {
        // Entry goes to the general trace option handler, just as it does for the off variant
        // below, so the two only differ once one of them is overridden.
        EnterNodeFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 357, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionTraceOptionEnabled(TdFunctionTraceOptionEnabled node, TContext ctx)
    {
        ExitNodeFunctionTraceOption(node, ctx);
    }

    /// <summary>
    /// The off variant reuses the same five general trace option handlers as the enabled variant
    /// above.
    /// </summary>
    [DelegateRequest(1, 358, VisitorRequest.Visit)]
    protected virtual void VisitFunctionTraceOptionOff(TdFunctionTraceOptionOff node, TContext ctx)
    {
        // Visiting an off trace option runs the general trace option visit, the same call the
        // enabled variant makes.
        VisitFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 358, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionTraceOptionOff(TdFunctionTraceOptionOff node, TContext ctx)
    {
        BeforeChildrenFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 358, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionTraceOptionOff(TdFunctionTraceOptionOff node, TContext ctx)
    {
        AfterChildrenFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 358, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionTraceOptionOff(TdFunctionTraceOptionOff node, TContext ctx)
    {
        EnterNodeFunctionTraceOption(node, ctx);
    }

    [DelegateRequest(1, 358, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionTraceOptionOff(TdFunctionTraceOptionOff node, TContext ctx)
    {
        ExitNodeFunctionTraceOption(node, ctx);
    }

    /// <summary>
    /// Both isolation level acronym nodes, read uncommitted here and serializable in the next
    /// group, go to the general isolation level handlers.
    /// </summary>
    [DelegateRequest(1, 359, VisitorRequest.Visit)]
    protected virtual void VisitIsolationLevelReadUncommitedAcronym(TdIsolationLevelReadUncommitedAcronym node, TContext ctx)
    {
        // Visiting this acronym node runs only the general isolation level visit; nothing here
        // depends on which acronym was written.
        VisitIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 359, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolationLevelReadUncommitedAcronym(TdIsolationLevelReadUncommitedAcronym node, TContext ctx)
    {
        BeforeChildrenIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 359, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolationLevelReadUncommitedAcronym(TdIsolationLevelReadUncommitedAcronym node, TContext ctx)
    {
        AfterChildrenIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 359, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolationLevelReadUncommitedAcronym(TdIsolationLevelReadUncommitedAcronym node, TContext ctx)
    {
        // Entry into the acronym node goes to the general isolation level entry handler, with the
        // same context the visitor supplied.
        EnterNodeIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 359, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolationLevelReadUncommitedAcronym(TdIsolationLevelReadUncommitedAcronym node, TContext ctx)
    {
        ExitNodeIsolationLevel(node, ctx);
    }

    /// <summary>
    /// The serializable acronym group mirrors the read uncommitted group above, phase for phase.
    /// </summary>
    [DelegateRequest(1, 360, VisitorRequest.Visit)]
    protected virtual void VisitIsolationLevelSerializableAcronym(TdIsolationLevelSerializableAcronym node, TContext ctx)
    {
        // Visiting the serializable acronym runs the same general isolation level visit as the
        // read uncommitted acronym does.
        VisitIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 360, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolationLevelSerializableAcronym(TdIsolationLevelSerializableAcronym node, TContext ctx)
    {
        BeforeChildrenIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 360, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolationLevelSerializableAcronym(TdIsolationLevelSerializableAcronym node, TContext ctx)
    {
        AfterChildrenIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 360, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolationLevelSerializableAcronym(TdIsolationLevelSerializableAcronym node, TContext ctx)
    {
        EnterNodeIsolationLevel(node, ctx);
    }

    [DelegateRequest(1, 360, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolationLevelSerializableAcronym(TdIsolationLevelSerializableAcronym node, TContext ctx)
    {
        ExitNodeIsolationLevel(node, ctx);
    }

    /// <summary>
    /// The request keyword and the session keyword in the next group share the session-or-request
    /// keyword handlers, so those handlers receive both.
    /// </summary>
    [DelegateRequest(1, 361, VisitorRequest.Visit)]
    protected virtual void VisitRequestKeyword(TdRequestKeyword node, TContext ctx)
    {
        // Visiting a request keyword runs the shared keyword visit; to act only on request
        // keywords, override this method.
        VisitSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 361, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRequestKeyword(TdRequestKeyword node, TContext ctx)
    {
        BeforeChildrenSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 361, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRequestKeyword(TdRequestKeyword node, TContext ctx)
    {
        AfterChildrenSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 361, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRequestKeyword(TdRequestKeyword node, TContext ctx)
    {
        EnterNodeSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 361, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRequestKeyword(TdRequestKeyword node, TContext ctx)
    {
        ExitNodeSessionOrRequestKeyword(node, ctx);
    }

    /// <summary>
    /// The session keyword group has the same shape as the request keyword group above, forwarding
    /// each phase to the shared keyword handlers.
    /// </summary>
    [DelegateRequest(1, 362, VisitorRequest.Visit)]
    protected virtual void VisitSessionKeyword(TdSessionKeyword node, TContext ctx)
    {
        // Visiting a session keyword runs the shared keyword visit, the same call the request
        // keyword makes.
        VisitSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 362, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSessionKeyword(TdSessionKeyword node, TContext ctx)
    {
        BeforeChildrenSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 362, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSessionKeyword(TdSessionKeyword node, TContext ctx)
    {
        AfterChildrenSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 362, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSessionKeyword(TdSessionKeyword node, TContext ctx)
    {
        EnterNodeSessionOrRequestKeyword(node, ctx);
    }

    [DelegateRequest(1, 362, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSessionKeyword(TdSessionKeyword node, TContext ctx)
    {
        ExitNodeSessionOrRequestKeyword(node, ctx);
    }

    /// <summary>
    /// The set query band statement goes straight to the generic statement handlers, unlike the
    /// session and transaction query band nodes above, which go to the set-query-band handlers.
    /// </summary>
    [DelegateRequest(1, 363, VisitorRequest.Visit)]
    protected virtual void VisitSetQueryBand(TdSetQueryBand node, TContext ctx)
    {
        // Visiting this node runs the generic statement visit, so statement-level logic applies to
        // it without any query-band-specific step.
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 363, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetQueryBand(TdSetQueryBand node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 363, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetQueryBand(TdSetQueryBand node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 363, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetQueryBand(TdSetQueryBand node, TContext ctx)
    {
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 363, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetQueryBand(TdSetQueryBand node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// From here to the end, each session setting node (account, calendar, collation, constraint,
    /// database, dateform) forwards every phase to the generic statement handlers.
    /// </summary>
    [DelegateRequest(1, 364, VisitorRequest.Visit)]
    protected virtual void VisitSetSessionAccount(TdSetSessionAccount node, TContext ctx)
    {
        // Visiting a session account setting runs the generic statement visit with the caller's
        // node and context unchanged.
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 364, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetSessionAccount(TdSetSessionAccount node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 364, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetSessionAccount(TdSetSessionAccount node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 364, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetSessionAccount(TdSetSessionAccount node, TContext ctx)
    {
        // Entry goes to the generic statement entry handler, so a change to statement entry
        // reaches this node and every other session setting that forwards there.
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 364, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetSessionAccount(TdSetSessionAccount node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The calendar setting forwards all of its phases to the same statement handlers used by the
    /// account setting above.
    /// </summary>
    [DelegateRequest(1, 365, VisitorRequest.Visit)]
    protected virtual void VisitSetSessionCalendar(TdSetSessionCalendar node, TContext ctx)
    {
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 365, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetSessionCalendar(TdSetSessionCalendar node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 365, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetSessionCalendar(TdSetSessionCalendar node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 365, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetSessionCalendar(TdSetSessionCalendar node, TContext ctx)
    {
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 365, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetSessionCalendar(TdSetSessionCalendar node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The collation setting follows the same statement forwarding as the other session settings in
    /// this file.
    /// </summary>
    [DelegateRequest(1, 366, VisitorRequest.Visit)]
    protected virtual void VisitSetSessionCollation(TdSetSessionCollation node, TContext ctx)
    {
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 366, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetSessionCollation(TdSetSessionCollation node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 366, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetSessionCollation(TdSetSessionCollation node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 366, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetSessionCollation(TdSetSessionCollation node, TContext ctx)
    {
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 366, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetSessionCollation(TdSetSessionCollation node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The session constraint setting also forwards to the statement handlers, even though the
    /// create-constraint node at the top of the file uses the alter statement handlers instead.
    /// </summary>
    [DelegateRequest(1, 367, VisitorRequest.Visit)]
    protected virtual void VisitSetSessionConstraint(TdSetSessionConstraint node, TContext ctx)
    {
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 367, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetSessionConstraint(TdSetSessionConstraint node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 367, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetSessionConstraint(TdSetSessionConstraint node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 367, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetSessionConstraint(TdSetSessionConstraint node, TContext ctx)
    {
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 367, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetSessionConstraint(TdSetSessionConstraint node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The database setting forwards each phase to the generic statement handlers, like the other
    /// session settings.
    /// </summary>
    [DelegateRequest(1, 368, VisitorRequest.Visit)]
    protected virtual void VisitSetSessionDataBase(TdSetSessionDataBase node, TContext ctx)
    {
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 368, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetSessionDataBase(TdSetSessionDataBase node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 368, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetSessionDataBase(TdSetSessionDataBase node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 368, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetSessionDataBase(TdSetSessionDataBase node, TContext ctx)
    {
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 368, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetSessionDataBase(TdSetSessionDataBase node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The dateform setting's Visit phase goes to the generic statement visit, in line with the
    /// other session setting nodes above.
    /// </summary>
    [DelegateRequest(1, 369, VisitorRequest.Visit)]
    protected virtual void VisitSetSessionDateform(TdSetSessionDateform node, TContext ctx)
    {
        VisitStat(node, ctx);
    }
}
