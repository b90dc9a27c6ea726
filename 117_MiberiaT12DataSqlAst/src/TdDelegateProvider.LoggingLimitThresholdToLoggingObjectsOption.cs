/*
 * Routes visitor callbacks for nineteen node types to the handler of a broader group of the same
 * callback kind, so shared behaviour is written once per group. Every method has a DelegateRequest
 * attribute: the first argument is 1, the second is shared by all handlers of one node type and
 * rises by one per type, and the third names the VisitorRequest kind. Each body passes its node
 * and context unchanged to the group handler: log-access object, logging frequency, begin-query
 * logging option, or query logging limit condition. No state is kept here; everything a traversal
 * needs travels in TContext.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The exit callback for a logging limit threshold goes to the query logging limit condition
    /// handler, not to a handler of its own name. Overriding ExitNodeQueryLoggingLimitCondition
    /// therefore also changes what happens when a threshold node is exited. Override this method
    /// instead to change threshold nodes alone.
    /// </summary>
    [DelegateRequest(1, 267, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingLimitThreshold(
        TdLoggingLimitThreshold node,
        TContext ctx)
        => ExitNodeQueryLoggingLimitCondition(node, ctx);

    /// <summary>
    /// Request number 268 links the five LogAccessAuthorization handlers, Visit through ExitNode,
    /// to one node type. Each sends the node to the LogAccessObject handler of the same kind. A
    /// subclass that overrides one of them replaces the shared behaviour for authorization nodes
    /// only. It must call base to keep the group behaviour as well, since the base body does
    /// nothing else.
    /// </summary>
    [DelegateRequest(1, 268, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessAuthorization(
        TdLogAccessAuthorization node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    /// <summary>
    /// Before-children work for authorization nodes is whatever BeforeChildrenLogAccessObject does.
    /// Keeping this method separate from the AfterChildren one lets a subclass change one side of
    /// the children without touching the other.
    /// </summary>
    [DelegateRequest(1, 268, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessAuthorization(
        TdLogAccessAuthorization node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 268, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessAuthorization(
        TdLogAccessAuthorization node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 268, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessAuthorization(
        TdLogAccessAuthorization node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    /// <summary>
    /// The exit handler follows the same rule as the other four. If the enter and exit overrides
    /// must pair up, for example pushing and popping something in ctx, both must be overridden
    /// together or both left to the group.
    /// </summary>
    [DelegateRequest(1, 268, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessAuthorization(
        TdLogAccessAuthorization node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Database nodes use request number 269. Like the authorization handlers, all five forward to
    /// the LogAccessObject group, so an override of VisitLogAccessObject reaches database nodes
    /// unless VisitLogAccessDatabase is overridden too.
    /// </summary>
    [DelegateRequest(1, 269, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessDatabase(
        TdLogAccessDatabase node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessDatabase(
        TdLogAccessDatabase node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessDatabase(
        TdLogAccessDatabase node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessDatabase(
        TdLogAccessDatabase node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 269, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessDatabase(
        TdLogAccessDatabase node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Function nodes use request number 270 and share the LogAccessObject handlers with the other
    /// log-access kinds. Function-specific handling goes in an override here.
    /// </summary>
    [DelegateRequest(1, 270, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessFunction(
        TdLogAccessFunction node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessFunction(
        TdLogAccessFunction node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessFunction(
        TdLogAccessFunction node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessFunction(
        TdLogAccessFunction node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 270, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessFunction(
        TdLogAccessFunction node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Function-mapping nodes (number 271) forward straight to the LogAccessObject handlers, not to
    /// the LogAccessFunction ones. An override of VisitLogAccessFunction has no effect on mapping
    /// nodes; the change has to be made here as well.
    /// </summary>
    [DelegateRequest(1, 271, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessFunctionMapping(
        TdLogAccessFunctionMapping node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessFunctionMapping(
        TdLogAccessFunctionMapping node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessFunctionMapping(
        TdLogAccessFunctionMapping node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessFunctionMapping(
        TdLogAccessFunctionMapping node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 271, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessFunctionMapping(
        TdLogAccessFunctionMapping node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Macro nodes use request number 272. The body adds nothing beyond the forward, so with no
    /// override a macro node is handled exactly like any other log-access object.
    /// </summary>
    [DelegateRequest(1, 272, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessMacro(
        TdLogAccessMacro node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessMacro(
        TdLogAccessMacro node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessMacro(
        TdLogAccessMacro node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessMacro(
        TdLogAccessMacro node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 272, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessMacro(
        TdLogAccessMacro node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Procedure nodes (number 273) reach the LogAccessObject group through these five forwards.
    /// They are told apart only by the attribute number, so moving or copying one of these methods
    /// without its attribute would break that link.
    /// </summary>
    [DelegateRequest(1, 273, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessProcedure(
        TdLogAccessProcedure node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessProcedure(
        TdLogAccessProcedure node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessProcedure(
        TdLogAccessProcedure node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessProcedure(
        TdLogAccessProcedure node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 273, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessProcedure(
        TdLogAccessProcedure node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Table nodes use request number 274. For example, during a visit a TdLogAccessTable arrives
    /// at VisitLogAccessTable and goes on, with the same ctx, to VisitLogAccessObject. Any result
    /// there is left in ctx, since nothing is returned.
    /// </summary>
    [DelegateRequest(1, 274, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessTable(
        TdLogAccessTable node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessTable(
        TdLogAccessTable node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessTable(
        TdLogAccessTable node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessTable(
        TdLogAccessTable node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 274, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessTable(
        TdLogAccessTable node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Type nodes use request number 275 and follow the same five-way forwarding to the log-access
    /// object group.
    /// </summary>
    [DelegateRequest(1, 275, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessType(
        TdLogAccessType node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessType(
        TdLogAccessType node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessType(
        TdLogAccessType node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessType(
        TdLogAccessType node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 275, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessType(
        TdLogAccessType node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// User nodes use request number 276. Their handlers forward to the same group as tables and
    /// databases, so code in VisitLogAccessObject that needs to know the concrete kind must check
    /// the node it receives.
    /// </summary>
    [DelegateRequest(1, 276, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessUser(
        TdLogAccessUser node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessUser(
        TdLogAccessUser node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessUser(
        TdLogAccessUser node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessUser(
        TdLogAccessUser node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 276, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessUser(
        TdLogAccessUser node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// View nodes use request number 277, the last of the log-access kinds. Numbers 268 through 277
    /// all lead to the LogAccessObject handlers, and the ten node kinds can be split apart by
    /// overriding their own methods here.
    /// </summary>
    [DelegateRequest(1, 277, VisitorRequest.Visit)]
    protected virtual void VisitLogAccessView(
        TdLogAccessView node,
        TContext ctx)
        => VisitLogAccessObject(node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessView(
        TdLogAccessView node,
        TContext ctx)
        => BeforeChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessView(
        TdLogAccessView node,
        TContext ctx)
        => AfterChildrenLogAccessObject(node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessView(
        TdLogAccessView node,
        TContext ctx)
        => EnterNodeLogAccessObject(node, ctx);

    [DelegateRequest(1, 277, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessView(
        TdLogAccessView node,
        TContext ctx)
        => ExitNodeLogAccessObject(node, ctx);

    /// <summary>
    /// Each-frequency nodes start a second group: number 278 and its handlers forward to the
    /// LoggingFrecuency handlers, under the spelling used by those method names.
    /// </summary>
    [DelegateRequest(1, 278, VisitorRequest.Visit)]
    protected virtual void VisitLoggingFrecuencyEach(
        TdLoggingFrecuencyEach node,
        TContext ctx)
        => VisitLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingFrecuencyEach(
        TdLoggingFrecuencyEach node,
        TContext ctx)
        => BeforeChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingFrecuencyEach(
        TdLoggingFrecuencyEach node,
        TContext ctx)
        => AfterChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingFrecuencyEach(
        TdLoggingFrecuencyEach node,
        TContext ctx)
        => EnterNodeLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 278, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingFrecuencyEach(
        TdLoggingFrecuencyEach node,
        TContext ctx)
        => ExitNodeLoggingFrecuency(node, ctx);

    /// <summary>
    /// First-frequency nodes (number 279) share the LoggingFrecuency handlers with the Each,
    /// FirstAndLast and Last kinds.
    /// </summary>
    [DelegateRequest(1, 279, VisitorRequest.Visit)]
    protected virtual void VisitLoggingFrecuencyFirst(
        TdLoggingFrecuencyFirst node,
        TContext ctx)
        => VisitLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingFrecuencyFirst(
        TdLoggingFrecuencyFirst node,
        TContext ctx)
        => BeforeChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingFrecuencyFirst(
        TdLoggingFrecuencyFirst node,
        TContext ctx)
        => AfterChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingFrecuencyFirst(
        TdLoggingFrecuencyFirst node,
        TContext ctx)
        => EnterNodeLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 279, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingFrecuencyFirst(
        TdLoggingFrecuencyFirst node,
        TContext ctx)
        => ExitNodeLoggingFrecuency(node, ctx);

    /// <summary>
    /// FirstAndLast nodes (number 280) go directly to the LoggingFrecuency handlers, not through
    /// the First or Last handlers. Overriding VisitLoggingFrecuencyFirst or
    /// VisitLoggingFrecuencyLast therefore does not affect them.
    /// </summary>
    [DelegateRequest(1, 280, VisitorRequest.Visit)]
    protected virtual void VisitLoggingFrecuencyFirstAndLast(
        TdLoggingFrecuencyFirstAndLast node,
        TContext ctx)
        => VisitLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 280, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingFrecuencyFirstAndLast(
        TdLoggingFrecuencyFirstAndLast node,
        TContext ctx)
        => BeforeChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 280, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingFrecuencyFirstAndLast(
        TdLoggingFrecuencyFirstAndLast node,
        TContext ctx)
        => AfterChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 280, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingFrecuencyFirstAndLast(
        TdLoggingFrecuencyFirstAndLast node,
        TContext ctx)
        => EnterNodeLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 280, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingFrecuencyFirstAndLast(
        TdLoggingFrecuencyFirstAndLast node,
        TContext ctx)
        => ExitNodeLoggingFrecuency(node, ctx);

    /// <summary>
    /// Last-frequency nodes use request number 281, the last of the frequency kinds. Numbers 278
    /// through 281 all end at the LoggingFrecuency handlers.
    /// </summary>
    [DelegateRequest(1, 281, VisitorRequest.Visit)]
    protected virtual void VisitLoggingFrecuencyLast(
        TdLoggingFrecuencyLast node,
        TContext ctx)
        => VisitLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 281, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingFrecuencyLast(
        TdLoggingFrecuencyLast node,
        TContext ctx)
        => BeforeChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 281, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingFrecuencyLast(
        TdLoggingFrecuencyLast node,
        TContext ctx)
        => AfterChildrenLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 281, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingFrecuencyLast(
        TdLoggingFrecuencyLast node,
        TContext ctx)
        => EnterNodeLoggingFrecuency(node, ctx);

    [DelegateRequest(1, 281, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingFrecuencyLast(
        TdLoggingFrecuencyLast node,
        TContext ctx)
        => ExitNodeLoggingFrecuency(node, ctx);

    /// <summary>
    /// Detailed-stats-usage option nodes (number 282) start a third group and forward to the
    /// BeginQueryLoggingOption handlers of the same kind.
    /// </summary>
    [DelegateRequest(1, 282, VisitorRequest.Visit)]
    protected virtual void VisitLoggingDetailedStatsUsageOption(
        TdLoggingDetailedStatsUsageOption node,
        TContext ctx)
        => VisitBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 282, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingDetailedStatsUsageOption(
        TdLoggingDetailedStatsUsageOption node,
        TContext ctx)
        => BeforeChildrenBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 282, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingDetailedStatsUsageOption(
        TdLoggingDetailedStatsUsageOption node,
        TContext ctx)
        => AfterChildrenBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 282, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingDetailedStatsUsageOption(
        TdLoggingDetailedStatsUsageOption node,
        TContext ctx)
        => EnterNodeBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 282, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingDetailedStatsUsageOption(
        TdLoggingDetailedStatsUsageOption node,
        TContext ctx)
        => ExitNodeBeginQueryLoggingOption(node, ctx);

    /// <summary>
    /// Keyword option nodes use request number 283. Sharing the BeginQueryLoggingOption handlers
    /// means option-wide handling written once there also covers this kind.
    /// </summary>
    [DelegateRequest(1, 283, VisitorRequest.Visit)]
    protected virtual void VisitLoggingKeywordOption(
        TdLoggingKeywordOption node,
        TContext ctx)
        => VisitBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 283, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingKeywordOption(
        TdLoggingKeywordOption node,
        TContext ctx)
        => BeforeChildrenBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 283, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingKeywordOption(
        TdLoggingKeywordOption node,
        TContext ctx)
        => AfterChildrenBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 283, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingKeywordOption(
        TdLoggingKeywordOption node,
        TContext ctx)
        => EnterNodeBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 283, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingKeywordOption(
        TdLoggingKeywordOption node,
        TContext ctx)
        => ExitNodeBeginQueryLoggingOption(node, ctx);

    /// <summary>
    /// Lock option nodes use request number 284 and forward to the BeginQueryLoggingOption handlers
    /// in the same way as the keyword and detailed-stats options.
    /// </summary>
    [DelegateRequest(1, 284, VisitorRequest.Visit)]
    protected virtual void VisitLoggingLockOption(
        TdLoggingLockOption node,
        TContext ctx)
        => VisitBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 284, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingLockOption(
        TdLoggingLockOption node,
        TContext ctx)
        => BeforeChildrenBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 284, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingLockOption(
        TdLoggingLockOption node,
        TContext ctx)
        => AfterChildrenBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 284, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingLockOption(
        TdLoggingLockOption node,
        TContext ctx)
        => EnterNodeBeginQueryLoggingOption(node, ctx);

    [DelegateRequest(1, 284, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingLockOption(
        TdLoggingLockOption node,
        TContext ctx)
        => ExitNodeBeginQueryLoggingOption(node, ctx);

    /// <summary>
    /// Objects option nodes use request number 285 and are routed like the other begin-query
    /// logging options, with the node and ctx passed through unchanged.
    /// </summary>
    [DelegateRequest(1, 285, VisitorRequest.Visit)]
    protected virtual void VisitLoggingObjectsOption(
        TdLoggingObjectsOption node,
        TContext ctx)
        => VisitBeginQueryLoggingOption(node, ctx);

    /// <summary>
    /// Before-children work for an objects option is whatever BeforeChildrenBeginQueryLoggingOption
    /// does for every option kind. Override here to add anything that applies to objects options
    /// only.
    /// </summary>
    [DelegateRequest(1, 285, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingObjectsOption(
        TdLoggingObjectsOption node,
        TContext ctx)
        => BeforeChildrenBeginQueryLoggingOption(node, ctx);

    /// <summary>
    /// After-children handling for objects options also falls through to the shared option handler.
    /// A subclass overriding it should call base if the option-wide after-children work must still
    /// happen.
    /// </summary>
    [DelegateRequest(1, 285, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingObjectsOption(
        TdLoggingObjectsOption node,
        TContext ctx)
        => AfterChildrenBeginQueryLoggingOption(node, ctx);
}
