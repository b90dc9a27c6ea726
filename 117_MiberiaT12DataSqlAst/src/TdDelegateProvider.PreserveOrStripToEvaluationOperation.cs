#pragma warning disable 1591

namespace Miberia.T12Data.Sql.Ast;
public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The exit handler for TdPreserveOrStrip hands the node to ExitNodeCompound. Any exit logic a
    /// subclass puts in ExitNodeCompound therefore also runs for this node, unless this method is
    /// overridden without calling base.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 887, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePreserveOrStrip(Miberia.T12Data.Sql.Ast.TdPreserveOrStrip node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdXmlFunction is routed to the Expr handlers rather than the Compound ones. These calls bind
    /// only because TdXmlFunction converts to the node type the Expr handlers accept. If its base
    /// type changes, all five forwarding calls for it have to be retargeted.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 888, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitXmlFunction(Miberia.T12Data.Sql.Ast.TdXmlFunction node, TContext ctx)
    { this.VisitExpr(node, ctx); }
    /// <summary>
    /// An override that adds XML-specific work before the children are handled can call
    /// base.BeforeChildrenXmlFunction to keep the inherited Expr behavior. Leaving that call out
    /// drops whatever BeforeChildrenExpr does for this node.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 888, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlFunction(Miberia.T12Data.Sql.Ast.TdXmlFunction node, TContext ctx)
    { this.BeforeChildrenExpr(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 888, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlFunction(Miberia.T12Data.Sql.Ast.TdXmlFunction node, TContext ctx)
    { this.AfterChildrenExpr(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 888, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlFunction(Miberia.T12Data.Sql.Ast.TdXmlFunction node, TContext ctx)
    { this.EnterNodeExpr(node, ctx); }
    /// <summary>
    /// The exit phase mirrors EnterNodeXmlFunction by forwarding to ExitNodeExpr. Overriding only
    /// one of the pair leaves the other on the Expr default, so paired setup and teardown logic
    /// should be overridden together.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 888, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlFunction(Miberia.T12Data.Sql.Ast.TdXmlFunction node, TContext ctx)
    { this.ExitNodeExpr(node, ctx); }
    /// <summary>
    /// All five TdJsonAccess handlers share 889 as the second attribute argument, one above the 888
    /// used for TdXmlFunction. Within a node type, only the third argument tells the handlers
    /// apart.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 889, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitJsonAccess(Miberia.T12Data.Sql.Ast.TdJsonAccess node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    /// <summary>
    /// This forwards to BeforeChildrenCompound through this, so virtual dispatch applies. If a
    /// subclass overrides BeforeChildrenCompound, a TdJsonAccess node reaches that override even
    /// though this method is untouched.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 889, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonAccess(Miberia.T12Data.Sql.Ast.TdJsonAccess node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 889, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonAccess(Miberia.T12Data.Sql.Ast.TdJsonAccess node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 889, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonAccess(Miberia.T12Data.Sql.Ast.TdJsonAccess node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 889, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonAccess(Miberia.T12Data.Sql.Ast.TdJsonAccess node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdJsonArrayStepElement follows the same Compound routing as TdJsonAccess. Each of its phases
    /// ends in the matching Compound handler with the node unchanged, and nothing ties the two
    /// types together beyond that shared target.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 890, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitJsonArrayStepElement(Miberia.T12Data.Sql.Ast.TdJsonArrayStepElement node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 890, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonArrayStepElement(Miberia.T12Data.Sql.Ast.TdJsonArrayStepElement node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 890, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonArrayStepElement(Miberia.T12Data.Sql.Ast.TdJsonArrayStepElement node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// Enter and exit for TdJsonArrayStepElement both land in the Compound handlers. A subclass
    /// that tracks nesting in the context by pushing on enter and popping on exit keeps the two in
    /// balance by overriding both or neither.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 890, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonArrayStepElement(Miberia.T12Data.Sql.Ast.TdJsonArrayStepElement node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 890, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonArrayStepElement(Miberia.T12Data.Sql.Ast.TdJsonArrayStepElement node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdBaseIsolatedLoading is routed to the Stat handlers, the same as TdBaseQueryLogging and
    /// TdLoggingBase further down. Logic shared by statement nodes can go in the Stat handlers and
    /// still apply here.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 891, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBaseIsolatedLoading(Miberia.T12Data.Sql.Ast.TdBaseIsolatedLoading node, TContext ctx)
    { this.VisitStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 891, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBaseIsolatedLoading(Miberia.T12Data.Sql.Ast.TdBaseIsolatedLoading node, TContext ctx)
    { this.BeforeChildrenStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 891, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBaseIsolatedLoading(Miberia.T12Data.Sql.Ast.TdBaseIsolatedLoading node, TContext ctx)
    { this.AfterChildrenStat(node, ctx); }
    /// <summary>
    /// EnterNodeStat receives the TdBaseIsolatedLoading node as is. A Stat-level override that
    /// needs the concrete type has to test for it itself, because this forwarding step passes no
    /// type information along.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 891, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBaseIsolatedLoading(Miberia.T12Data.Sql.Ast.TdBaseIsolatedLoading node, TContext ctx)
    { this.EnterNodeStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 891, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBaseIsolatedLoading(Miberia.T12Data.Sql.Ast.TdBaseIsolatedLoading node, TContext ctx)
    { this.ExitNodeStat(node, ctx); }
    /// <summary>
    /// TdQueryLoggingLimitCondition is routed to the Compound handlers, not the Stat ones. An
    /// override of VisitStat therefore does not affect it, even though the statement handlers
    /// nearby use Stat.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 892, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingLimitCondition(Miberia.T12Data.Sql.Ast.TdQueryLoggingLimitCondition node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 892, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingLimitCondition(Miberia.T12Data.Sql.Ast.TdQueryLoggingLimitCondition node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 892, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingLimitCondition(Miberia.T12Data.Sql.Ast.TdQueryLoggingLimitCondition node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 892, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingLimitCondition(Miberia.T12Data.Sql.Ast.TdQueryLoggingLimitCondition node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 892, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingLimitCondition(Miberia.T12Data.Sql.Ast.TdQueryLoggingLimitCondition node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdLogAccessObject follows the Compound routing. Its five handlers keep the same
    /// phase-to-phase mapping, with Visit to VisitCompound and BeforeChildren to
    /// BeforeChildrenCompound, and the other three phases likewise.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 893, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLogAccessObject(Miberia.T12Data.Sql.Ast.TdLogAccessObject node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 893, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogAccessObject(Miberia.T12Data.Sql.Ast.TdLogAccessObject node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 893, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogAccessObject(Miberia.T12Data.Sql.Ast.TdLogAccessObject node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 893, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogAccessObject(Miberia.T12Data.Sql.Ast.TdLogAccessObject node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 893, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogAccessObject(Miberia.T12Data.Sql.Ast.TdLogAccessObject node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// The name LoggingFrecuency matches the TdLoggingFrecuency node type it takes. The handler
    /// names and the type name have to stay in step with each other, since each method passes its
    /// node on to the Compound handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 894, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLoggingFrecuency(Miberia.T12Data.Sql.Ast.TdLoggingFrecuency node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 894, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingFrecuency(Miberia.T12Data.Sql.Ast.TdLoggingFrecuency node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 894, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingFrecuency(Miberia.T12Data.Sql.Ast.TdLoggingFrecuency node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 894, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingFrecuency(Miberia.T12Data.Sql.Ast.TdLoggingFrecuency node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 894, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingFrecuency(Miberia.T12Data.Sql.Ast.TdLoggingFrecuency node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdBeginQueryLoggingOption uses the Compound routing. Overriding VisitBeginQueryLoggingOption
    /// without calling base stops VisitCompound from running for this node, while its other four
    /// phases keep their defaults.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 895, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBeginQueryLoggingOption(Miberia.T12Data.Sql.Ast.TdBeginQueryLoggingOption node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 895, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginQueryLoggingOption(Miberia.T12Data.Sql.Ast.TdBeginQueryLoggingOption node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 895, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginQueryLoggingOption(Miberia.T12Data.Sql.Ast.TdBeginQueryLoggingOption node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 895, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginQueryLoggingOption(Miberia.T12Data.Sql.Ast.TdBeginQueryLoggingOption node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 895, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginQueryLoggingOption(Miberia.T12Data.Sql.Ast.TdBeginQueryLoggingOption node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdQueryCaptureWithOption is handled the same way as the other option nodes here: each phase
    /// forwards to the matching Compound handler, with attribute number 896.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 896, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureWithOption(Miberia.T12Data.Sql.Ast.TdQueryCaptureWithOption node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 896, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureWithOption(Miberia.T12Data.Sql.Ast.TdQueryCaptureWithOption node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 896, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureWithOption(Miberia.T12Data.Sql.Ast.TdQueryCaptureWithOption node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 896, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureWithOption(Miberia.T12Data.Sql.Ast.TdQueryCaptureWithOption node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 896, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureWithOption(Miberia.T12Data.Sql.Ast.TdQueryCaptureWithOption node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdBaseQueryLogging is routed to the Stat handlers. Under default behavior, a Stat-level
    /// override applies to it as well as to TdBaseIsolatedLoading and TdLoggingBase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 897, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBaseQueryLogging(Miberia.T12Data.Sql.Ast.TdBaseQueryLogging node, TContext ctx)
    { this.VisitStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 897, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBaseQueryLogging(Miberia.T12Data.Sql.Ast.TdBaseQueryLogging node, TContext ctx)
    { this.BeforeChildrenStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 897, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBaseQueryLogging(Miberia.T12Data.Sql.Ast.TdBaseQueryLogging node, TContext ctx)
    { this.AfterChildrenStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 897, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBaseQueryLogging(Miberia.T12Data.Sql.Ast.TdBaseQueryLogging node, TContext ctx)
    { this.EnterNodeStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 897, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBaseQueryLogging(Miberia.T12Data.Sql.Ast.TdBaseQueryLogging node, TContext ctx)
    { this.ExitNodeStat(node, ctx); }
    /// <summary>
    /// TdLoggingBase also forwards to Stat, not to TdBaseQueryLogging's handlers. Overriding
    /// VisitBaseQueryLogging therefore leaves this node type unchanged.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 898, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLoggingBase(Miberia.T12Data.Sql.Ast.TdLoggingBase node, TContext ctx)
    { this.VisitStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 898, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingBase(Miberia.T12Data.Sql.Ast.TdLoggingBase node, TContext ctx)
    { this.BeforeChildrenStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 898, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingBase(Miberia.T12Data.Sql.Ast.TdLoggingBase node, TContext ctx)
    { this.AfterChildrenStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 898, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingBase(Miberia.T12Data.Sql.Ast.TdLoggingBase node, TContext ctx)
    { this.EnterNodeStat(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 898, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingBase(Miberia.T12Data.Sql.Ast.TdLoggingBase node, TContext ctx)
    { this.ExitNodeStat(node, ctx); }
    /// <summary>
    /// TdQueryLoggingOn goes to the Compound handlers, unlike the Stat-routed logging statements
    /// above. It is affected only by Compound-level overrides and its own handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 899, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingOn(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 899, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingOn(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 899, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingOn(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 899, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingOn(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 899, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingOn(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// TdOperations is routed to Compound. It is not connected to the BinaryOperation and
    /// EvaluationOperation chain that follows: overriding VisitBinaryOperation does not reach it.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 900, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitOperations(Miberia.T12Data.Sql.Ast.TdOperations node, TContext ctx)
    { this.VisitCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 900, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperations(Miberia.T12Data.Sql.Ast.TdOperations node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 900, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperations(Miberia.T12Data.Sql.Ast.TdOperations node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 900, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperations(Miberia.T12Data.Sql.Ast.TdOperations node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 900, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperations(Miberia.T12Data.Sql.Ast.TdOperations node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }
    /// <summary>
    /// With no overrides, visiting a TdComparisonOperation runs VisitComparisonOperation, then
    /// VisitEvaluationOperation, then VisitBinaryOperation, and finally VisitExpr. That is three
    /// forwarding hops, and a subclass can intercept any of them.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 901, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitComparisonOperation(Miberia.T12Data.Sql.Ast.TdComparisonOperation node, TContext ctx)
    { this.VisitEvaluationOperation(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 901, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenComparisonOperation(Miberia.T12Data.Sql.Ast.TdComparisonOperation node, TContext ctx)
    { this.BeforeChildrenEvaluationOperation(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 901, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenComparisonOperation(Miberia.T12Data.Sql.Ast.TdComparisonOperation node, TContext ctx)
    { this.AfterChildrenEvaluationOperation(node, ctx); }
    /// <summary>
    /// The enter phase follows the same chain as Visit. An override of EnterNodeEvaluationOperation
    /// changes entry for both evaluation and comparison nodes, while TdCalculationOperation
    /// bypasses it and goes straight to BinaryOperation.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 901, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeComparisonOperation(Miberia.T12Data.Sql.Ast.TdComparisonOperation node, TContext ctx)
    { this.EnterNodeEvaluationOperation(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 901, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeComparisonOperation(Miberia.T12Data.Sql.Ast.TdComparisonOperation node, TContext ctx)
    { this.ExitNodeEvaluationOperation(node, ctx); }
    /// <summary>
    /// TdBinaryOperation is the shared step between the operation types and Expr. Its handlers
    /// forward to the Expr handlers, so an override here affects binary, calculation, evaluation
    /// and comparison operations at once.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 902, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBinaryOperation(Miberia.T12Data.Sql.Ast.TdBinaryOperation node, TContext ctx)
    { this.VisitExpr(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 902, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBinaryOperation(Miberia.T12Data.Sql.Ast.TdBinaryOperation node, TContext ctx)
    { this.BeforeChildrenExpr(node, ctx); }
    /// <summary>
    /// AfterChildrenBinaryOperation is reached from AfterChildrenCalculationOperation and
    /// AfterChildrenComparisonOperation (the latter through AfterChildrenEvaluationOperation).
    /// Logic placed here therefore runs for all of those nodes unless a more specific handler is
    /// overridden without calling base.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 902, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBinaryOperation(Miberia.T12Data.Sql.Ast.TdBinaryOperation node, TContext ctx)
    { this.AfterChildrenExpr(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 902, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBinaryOperation(Miberia.T12Data.Sql.Ast.TdBinaryOperation node, TContext ctx)
    { this.EnterNodeExpr(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 902, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBinaryOperation(Miberia.T12Data.Sql.Ast.TdBinaryOperation node, TContext ctx)
    { this.ExitNodeExpr(node, ctx); }
    /// <summary>
    /// TdCalculationOperation forwards to the BinaryOperation handlers, two hops from Expr. For
    /// example, VisitCalculationOperation calls VisitBinaryOperation, which calls VisitExpr. The
    /// node must convert to TdBinaryOperation for these calls to bind.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 903, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCalculationOperation(Miberia.T12Data.Sql.Ast.TdCalculationOperation node, TContext ctx)
    { this.VisitBinaryOperation(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 903, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalculationOperation(Miberia.T12Data.Sql.Ast.TdCalculationOperation node, TContext ctx)
    { this.BeforeChildrenBinaryOperation(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 903, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalculationOperation(Miberia.T12Data.Sql.Ast.TdCalculationOperation node, TContext ctx)
    { this.AfterChildrenBinaryOperation(node, ctx); }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 903, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalculationOperation(Miberia.T12Data.Sql.Ast.TdCalculationOperation node, TContext ctx)
    { this.EnterNodeBinaryOperation(node, ctx); }
    /// <summary>
    /// The exit phase for calculation nodes ends in ExitNodeExpr through ExitNodeBinaryOperation.
    /// An override of either one changes exit handling for this node.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 903, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalculationOperation(Miberia.T12Data.Sql.Ast.TdCalculationOperation node, TContext ctx)
    { this.ExitNodeBinaryOperation(node, ctx); }
    /// <summary>
    /// TdEvaluationOperation also forwards to BinaryOperation, and the comparison handlers above
    /// call into these methods. Overriding VisitEvaluationOperation therefore changes how both
    /// evaluation and comparison nodes are visited.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 904, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitEvaluationOperation(Miberia.T12Data.Sql.Ast.TdEvaluationOperation node, TContext ctx)
    { this.VisitBinaryOperation(node, ctx); }
    /// <summary>
    /// BeforeChildrenComparisonOperation calls this method, which passes the node on to
    /// BeforeChildrenBinaryOperation and then to BeforeChildrenExpr. Work that must happen before
    /// the children of evaluation and comparison nodes, but not calculation nodes, belongs here.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 904, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEvaluationOperation(Miberia.T12Data.Sql.Ast.TdEvaluationOperation node, TContext ctx)
    { this.BeforeChildrenBinaryOperation(node, ctx); }
}
#pragma warning restore 1591
