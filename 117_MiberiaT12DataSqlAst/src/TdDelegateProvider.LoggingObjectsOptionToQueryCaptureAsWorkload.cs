/*
 * Routes each visitor phase for a set of query-logging and query-capture syntax nodes to the
 * handler of a broader node category, so these nodes reuse that category's behavior unless a
 * subclass overrides them. Each method is protected virtual and carries a DelegateRequest
 * attribute that pairs a number with a VisitorRequest phase. Each one passes the node and context
 * unchanged to a handler in one of these families: BeginQueryLoggingOption, Compound,
 * QueryCaptureWithOption, LoggingBase, Stat, BaseQueryLogging or Keyword. No method here keeps
 * state or returns a value, so anything gathered during a walk lives in the TContext passed along.
 */
namespace Miberia.T12Data.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The number 285 tags this handler and its ExitNode twin below, and both take
    /// TdLoggingObjectsOption. Throughout this file, the handlers for one node type share one
    /// number and differ only in their VisitorRequest phase.
    /// </summary>
    [DelegateRequest(285, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingObjectsOption(TdLoggingObjectsOption node, TContext ctx)
    {
        // Because the method is virtual, a subclass that overrides it replaces this forwarding. To
        // keep the shared BeginQueryLoggingOption behavior for this node, the override must call
        // base or EnterNodeBeginQueryLoggingOption itself.
        this.EnterNodeBeginQueryLoggingOption(node, ctx);
    }

    /// <summary>
    /// Both this handler and the EnterNode handler above forward to the same category. If the base
    /// enter/exit pair carries state between its two calls through ctx, overriding only one side of
    /// this pair can break that hand-off.
    /// </summary>
    [DelegateRequest(285, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingObjectsOption(TdLoggingObjectsOption node, TContext ctx)
    {
        this.ExitNodeBeginQueryLoggingOption(node, ctx);
    }

    /// <summary>
    /// Group 286 covers all five phases for TdLoggingXmlPlanOption. Each phase goes to the
    /// same-named phase of the BeginQueryLoggingOption handlers, so the XML plan option is treated
    /// exactly like the logging-objects option above unless one of these methods is overridden.
    /// </summary>
    [DelegateRequest(286, VisitorRequest.Visit)]
    protected virtual void VisitLoggingXmlPlanOption(TdLoggingXmlPlanOption node, TContext ctx)
    {
        // This shows the phase-for-phase rule every method here follows: a Visit on an XML plan
        // option ends in VisitBeginQueryLoggingOption, and a BeforeChildren ends in
        // BeforeChildrenBeginQueryLoggingOption. No method in this file maps one phase onto a
        // different one.
        this.VisitBeginQueryLoggingOption(node, ctx);
    }

    [DelegateRequest(286, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingXmlPlanOption(TdLoggingXmlPlanOption node, TContext ctx)
    {
        this.BeforeChildrenBeginQueryLoggingOption(node, ctx);
    }

    [DelegateRequest(286, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingXmlPlanOption(TdLoggingXmlPlanOption node, TContext ctx)
    {
        this.AfterChildrenBeginQueryLoggingOption(node, ctx);
    }

    [DelegateRequest(286, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingXmlPlanOption(TdLoggingXmlPlanOption node, TContext ctx)
    {
        this.EnterNodeBeginQueryLoggingOption(node, ctx);
    }

    [DelegateRequest(286, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingXmlPlanOption(TdLoggingXmlPlanOption node, TContext ctx)
    {
        this.ExitNodeBeginQueryLoggingOption(node, ctx);
    }

    /// <summary>
    /// TdNoColumns gets no category of its own and falls back to the generic Compound handlers.
    /// TdBegingQueryLoggingWithOptions, TdByUsers, TdForConstraint, TdOnLogAccessObjects and
    /// TdQueryCaptureAsWorkload do the same.
    /// </summary>
    [DelegateRequest(287, VisitorRequest.Visit)]
    protected virtual void VisitNoColumns(TdNoColumns node, TContext ctx)
    {
        // Overriding VisitCompound in a subclass reaches this node and every other type that
        // forwards to Compound. Overriding VisitNoColumns changes only this node type, so use the
        // narrower override when a change must not spread.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(287, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoColumns(TdNoColumns node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(287, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoColumns(TdNoColumns node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(287, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoColumns(TdNoColumns node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(287, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoColumns(TdNoColumns node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Groups 288 and 289 both route into the QueryCaptureWithOption handlers. As a result, the
    /// detailed-stat-usage option and the verbose option behave the same and differ only if one of
    /// their own methods is overridden.
    /// </summary>
    [DelegateRequest(288, VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureDetailedStatUsageOption(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
    {
        // This method passes ctx on without reading or replacing it. Any effect on the context
        // therefore comes from the QueryCaptureWithOption handler it calls.
        this.VisitQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(288, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureDetailedStatUsageOption(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
    {
        this.BeforeChildrenQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(288, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureDetailedStatUsageOption(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
    {
        this.AfterChildrenQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(288, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureDetailedStatUsageOption(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
    {
        this.EnterNodeQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(288, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureDetailedStatUsageOption(TdQueryCaptureDetailedStatUsageOption node, TContext ctx)
    {
        this.ExitNodeQueryCaptureWithOption(node, ctx);
    }

    /// <summary>
    /// Group 289 uses the same five-phase mapping as group 288, with TdQueryCaptureVerboseOption as
    /// the node type.
    /// </summary>
    [DelegateRequest(289, VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureVerboseOption(TdQueryCaptureVerboseOption node, TContext ctx)
    {
        this.VisitQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(289, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureVerboseOption(TdQueryCaptureVerboseOption node, TContext ctx)
    {
        this.BeforeChildrenQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(289, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureVerboseOption(TdQueryCaptureVerboseOption node, TContext ctx)
    {
        this.AfterChildrenQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(289, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureVerboseOption(TdQueryCaptureVerboseOption node, TContext ctx)
    {
        this.EnterNodeQueryCaptureWithOption(node, ctx);
    }

    [DelegateRequest(289, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureVerboseOption(TdQueryCaptureVerboseOption node, TContext ctx)
    {
        this.ExitNodeQueryCaptureWithOption(node, ctx);
    }

    /// <summary>
    /// Unlike the option nodes above, this node forwards to the Compound handlers rather than to
    /// the BeginQueryLoggingOption handlers. Overrides of the option handlers therefore do not
    /// affect it.
    /// </summary>
    [DelegateRequest(290, VisitorRequest.Visit)]
    protected virtual void VisitBegingQueryLoggingWithOptions(TdBegingQueryLoggingWithOptions node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(290, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBegingQueryLoggingWithOptions(TdBegingQueryLoggingWithOptions node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(290, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBegingQueryLoggingWithOptions(TdBegingQueryLoggingWithOptions node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(290, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBegingQueryLoggingWithOptions(TdBegingQueryLoggingWithOptions node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(290, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBegingQueryLoggingWithOptions(TdBegingQueryLoggingWithOptions node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Groups 291 and 295 both forward to the LoggingBase handlers, so begin-logging and
    /// end-logging nodes share one behavior. A change to any LoggingBase phase affects both.
    /// </summary>
    [DelegateRequest(291, VisitorRequest.Visit)]
    protected virtual void VisitBeginLogging(TdBeginLogging node, TContext ctx)
    {
        // Trace: a Visit on a TdBeginLogging node calls this method, which calls VisitLoggingBase
        // with the same node and ctx. An override of VisitBeginLogging that does not call base
        // skips VisitLoggingBase for this node only; TdEndLogging still reaches it.
        this.VisitLoggingBase(node, ctx);
    }

    [DelegateRequest(291, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginLogging(TdBeginLogging node, TContext ctx)
    {
        this.BeforeChildrenLoggingBase(node, ctx);
    }

    [DelegateRequest(291, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginLogging(TdBeginLogging node, TContext ctx)
    {
        this.AfterChildrenLoggingBase(node, ctx);
    }

    [DelegateRequest(291, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginLogging(TdBeginLogging node, TContext ctx)
    {
        this.EnterNodeLoggingBase(node, ctx);
    }

    [DelegateRequest(291, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginLogging(TdBeginLogging node, TContext ctx)
    {
        this.ExitNodeLoggingBase(node, ctx);
    }

    /// <summary>
    /// Groups 292, 296 and 298 forward to the Stat handlers. Begin-capture, end-capture and
    /// flush-query-logging nodes therefore take the general statement path rather than a
    /// capture-specific or logging-specific one.
    /// </summary>
    [DelegateRequest(292, VisitorRequest.Visit)]
    protected virtual void VisitBeginQueryCapture(TdBeginQueryCapture node, TContext ctx)
    {
        // This method does no work of its own before or after forwarding. An override that adds
        // work controls whether that work runs before or after the Stat handler by where it places
        // the base call.
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(292, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginQueryCapture(TdBeginQueryCapture node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(292, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginQueryCapture(TdBeginQueryCapture node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(292, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginQueryCapture(TdBeginQueryCapture node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(292, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginQueryCapture(TdBeginQueryCapture node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// Groups 293 and 297 send begin and end query logging to the BaseQueryLogging handlers. These
    /// are separate from the LoggingBase handlers used by groups 291 and 295, so each pair can be
    /// customized without touching the other.
    /// </summary>
    [DelegateRequest(293, VisitorRequest.Visit)]
    protected virtual void VisitBeginQueryLogging(TdBeginQueryLogging node, TContext ctx)
    {
        // Overriding VisitBaseQueryLogging changes this node and TdEndQueryLogging together.
        // Overriding VisitBeginQueryLogging changes only this one.
        this.VisitBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(293, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginQueryLogging(TdBeginQueryLogging node, TContext ctx)
    {
        this.BeforeChildrenBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(293, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginQueryLogging(TdBeginQueryLogging node, TContext ctx)
    {
        this.AfterChildrenBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(293, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginQueryLogging(TdBeginQueryLogging node, TContext ctx)
    {
        this.EnterNodeBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(293, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginQueryLogging(TdBeginQueryLogging node, TContext ctx)
    {
        this.ExitNodeBaseQueryLogging(node, ctx);
    }

    /// <summary>
    /// TdByUsers is another Compound fallback. Its five handlers map phase for phase onto the
    /// Compound handlers, just like TdNoColumns.
    /// </summary>
    [DelegateRequest(294, VisitorRequest.Visit)]
    protected virtual void VisitByUsers(TdByUsers node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(294, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByUsers(TdByUsers node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(294, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByUsers(TdByUsers node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(294, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeByUsers(TdByUsers node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(294, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeByUsers(TdByUsers node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 295 mirrors group 291 handler for handler; only the node type, TdEndLogging, differs.
    /// </summary>
    [DelegateRequest(295, VisitorRequest.Visit)]
    protected virtual void VisitEndLogging(TdEndLogging node, TContext ctx)
    {
        this.VisitLoggingBase(node, ctx);
    }

    [DelegateRequest(295, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndLogging(TdEndLogging node, TContext ctx)
    {
        this.BeforeChildrenLoggingBase(node, ctx);
    }

    [DelegateRequest(295, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndLogging(TdEndLogging node, TContext ctx)
    {
        this.AfterChildrenLoggingBase(node, ctx);
    }

    [DelegateRequest(295, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndLogging(TdEndLogging node, TContext ctx)
    {
        this.EnterNodeLoggingBase(node, ctx);
    }

    [DelegateRequest(295, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndLogging(TdEndLogging node, TContext ctx)
    {
        this.ExitNodeLoggingBase(node, ctx);
    }

    /// <summary>
    /// Group 296 mirrors group 292 with TdEndQueryCapture as the node type. Both still land in the
    /// same Stat handlers.
    /// </summary>
    [DelegateRequest(296, VisitorRequest.Visit)]
    protected virtual void VisitEndQueryCapture(TdEndQueryCapture node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(296, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndQueryCapture(TdEndQueryCapture node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(296, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndQueryCapture(TdEndQueryCapture node, TContext ctx)
    {
        // Trace: an AfterChildren on a TdEndQueryCapture node reaches this method and then
        // AfterChildrenStat. The same Stat method also runs for TdBeginQueryCapture and
        // TdFlushQueryLogging.
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(296, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndQueryCapture(TdEndQueryCapture node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(296, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndQueryCapture(TdEndQueryCapture node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// Group 297 mirrors group 293 with TdEndQueryLogging, forwarding each phase to the matching
    /// BaseQueryLogging handler.
    /// </summary>
    [DelegateRequest(297, VisitorRequest.Visit)]
    protected virtual void VisitEndQueryLogging(TdEndQueryLogging node, TContext ctx)
    {
        this.VisitBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(297, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndQueryLogging(TdEndQueryLogging node, TContext ctx)
    {
        this.BeforeChildrenBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(297, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndQueryLogging(TdEndQueryLogging node, TContext ctx)
    {
        this.AfterChildrenBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(297, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndQueryLogging(TdEndQueryLogging node, TContext ctx)
    {
        this.EnterNodeBaseQueryLogging(node, ctx);
    }

    [DelegateRequest(297, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndQueryLogging(TdEndQueryLogging node, TContext ctx)
    {
        this.ExitNodeBaseQueryLogging(node, ctx);
    }

    /// <summary>
    /// TdFlushOptionsKeyword is the only node type here routed to the Keyword handlers. Its number,
    /// 866, stands apart from the 285 to 301 run used by the other groups.
    /// </summary>
    [DelegateRequest(866, VisitorRequest.Visit)]
    protected virtual void VisitFlushOptionsKeyword(TdFlushOptionsKeyword node, TContext ctx)
    {
        // This keyword node is treated like any other keyword through VisitKeyword. Overriding
        // VisitKeyword therefore changes it together with every keyword type that forwards there.
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(866, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFlushOptionsKeyword(TdFlushOptionsKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(866, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFlushOptionsKeyword(TdFlushOptionsKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(866, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFlushOptionsKeyword(TdFlushOptionsKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(866, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFlushOptionsKeyword(TdFlushOptionsKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TdFlushQueryLogging goes to the Stat handlers, not to LoggingBase or BaseQueryLogging.
    /// Changes to the logging categories do not reach it through this path.
    /// </summary>
    [DelegateRequest(298, VisitorRequest.Visit)]
    protected virtual void VisitFlushQueryLogging(TdFlushQueryLogging node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(298, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFlushQueryLogging(TdFlushQueryLogging node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(298, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFlushQueryLogging(TdFlushQueryLogging node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(298, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFlushQueryLogging(TdFlushQueryLogging node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(298, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFlushQueryLogging(TdFlushQueryLogging node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// TdForConstraint is another Compound fallback, using group 299 for all five phases.
    /// </summary>
    [DelegateRequest(299, VisitorRequest.Visit)]
    protected virtual void VisitForConstraint(TdForConstraint node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(299, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForConstraint(TdForConstraint node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(299, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForConstraint(TdForConstraint node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(299, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForConstraint(TdForConstraint node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(299, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForConstraint(TdForConstraint node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdOnLogAccessObjects uses group 300 and forwards each phase to the matching Compound
    /// handler.
    /// </summary>
    [DelegateRequest(300, VisitorRequest.Visit)]
    protected virtual void VisitOnLogAccessObjects(TdOnLogAccessObjects node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(300, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOnLogAccessObjects(TdOnLogAccessObjects node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(300, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOnLogAccessObjects(TdOnLogAccessObjects node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(300, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOnLogAccessObjects(TdOnLogAccessObjects node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(300, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOnLogAccessObjects(TdOnLogAccessObjects node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdQueryCaptureAsWorkload forwards to the Compound handlers, not to the
    /// QueryCaptureWithOption handlers used by the capture options in groups 288 and 289.
    /// </summary>
    [DelegateRequest(301, VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureAsWorkload(TdQueryCaptureAsWorkload node, TContext ctx)
    {
        // VisitCompound here receives the same node and ctx as this method. Any Compound-level
        // override therefore also covers this workload node.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(301, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureAsWorkload(TdQueryCaptureAsWorkload node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Like every handler in this file, this one returns nothing. Its only effect is whatever
    /// AfterChildrenCompound does with the node and ctx.
    /// </summary>
    [DelegateRequest(301, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureAsWorkload(TdQueryCaptureAsWorkload node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
}
