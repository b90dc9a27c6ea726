/*
 * Routes visitor callbacks for nineteen script AST node types to the handler of a broader node
 * group, so node types without behavior of their own reuse that group's logic. Each node type gets
 * up to five protected virtual hooks (Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode), and each hook carries a DelegateRequest attribute that names a TdsConstants entry and
 * a VisitorRequest kind. Every hook passes its node and ctx straight to the matching group method:
 * Keyword for five node types, FLSetRecordOption for two, Stat for six and Compound for six. A
 * subclass can override one hook to change one node type in one phase, and every other phase and
 * node type keeps forwarding.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class  TdsDelegateProvider<TContext>
    : TdDelegateProvider<TContext>
{

    #region class TdsFLQuoteSetRecordKeyword

    /// <summary>
    /// Visit hook for TdsFLQuoteSetRecordKeyword, which hands the node to VisitKeyword. The node
    /// therefore gets the shared keyword behavior until a subclass overrides this method. For
    /// example, overriding VisitKeyword changes the Visit phase of five node types in this file
    /// (FLQuoteSetRecordKeyword, FLSetRecordKeyword, FLTrimSetRecordKeyword, FLDateFormKeyword and
    /// FLDefineKeyword), while overriding only this method changes just this one.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenKeyword. An override that leaves out the base call drops the
    /// shared keyword logic for this phase and this node type only.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// AfterChildren is a separate VisitorRequest kind from BeforeChildren, so overriding one of
    /// them leaves the other still forwarding to the keyword handler.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// Passes ctx through unchanged to EnterNodeKeyword, so anything that handler records in the
    /// context is what later hooks receive.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// All five attributes in this region share their first two arguments and differ only in the
    /// VisitorRequest value, which is what keeps each hook bound to its own phase.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLQuoteSetRecordOption

    /// <summary>
    /// Forwards to the FLSetRecordOption group rather than to Keyword. TdsFLTrimSetRecordOption
    /// below forwards to the same group, so overriding VisitFLSetRecordOption changes both option
    /// nodes at once.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => VisitFLSetRecordOption(node, ctx);

    /// <summary>
    /// BeforeChildren for the quote option delegates to BeforeChildrenFLSetRecordOption, which is
    /// the same target the trim option uses.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => BeforeChildrenFLSetRecordOption(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenFLSetRecordOption. To give the quote option its own handling after
    /// its children, override this method and call base only if the shared step is still wanted.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => AfterChildrenFLSetRecordOption(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeFLSetRecordOption, passing the node as given so the group handler works
    /// on the concrete option instance.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => EnterNodeFLSetRecordOption(node, ctx);

    /// <summary>
    /// ExitNode hook for the quote option. Its constant, _FLQuoteSetRecordOption, must match the
    /// node type, or the request is tagged to the wrong node.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLQuoteSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => ExitNodeFLSetRecordOption(node, ctx);

    #endregion

    #region class TdsFLSetRecord

    /// <summary>
    /// Visit hook for TdsFLSetRecord, forwarded to VisitStat. Five other node types in this file
    /// also forward their Visit to VisitStat: FLAxsmod, FLBeginLoading, FLClear, FLDateForm and
    /// FLDefineStatement.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecord, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => VisitStat(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenStat, so any shared Stat preparation before children also runs for
    /// this node.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecord, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenStat. Overriding this method without a base call skips that shared
    /// step for this node type alone.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecord, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeStat, passing the same node and context.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecord, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => EnterNodeStat(node, ctx);

    /// <summary>
    /// ExitNode hook for TdsFLSetRecord, which hands off to ExitNodeStat as the other four hooks of
    /// this region do.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecord, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLSetRecordKeyword

    /// <summary>
    /// This keyword node has its own Visit hook even though it only calls VisitKeyword, so it can
    /// be customized without affecting the quote and trim keyword variants.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenKeyword, with the node and context unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenKeyword, keeping this node's post-children behavior the same as the
    /// other keywords' until it is overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeKeyword. Each keyword node type has a separate hook, so the three
    /// SetRecord keyword nodes can diverge independently.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Forwards to ExitNodeKeyword, which ends the group of five keyword delegations for
    /// TdsFLSetRecordKeyword.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLTrimSetRecordKeyword

    /// <summary>
    /// Visit hook for the trim keyword, forwarded to VisitKeyword exactly like the quote and plain
    /// SetRecord keywords above.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenKeyword. An override here affects only TdsFLTrimSetRecordKeyword
    /// nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenKeyword for the trim keyword.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeKeyword, passing ctx as received.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Forwards to ExitNodeKeyword. The _FLTrimSetRecordKeyword constant ties the hook to this node
    /// type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordKeyword, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLTrimSetRecordOption

    /// <summary>
    /// Visit hook for the trim option, routed to VisitFLSetRecordOption. This is the second of the
    /// two node types in this file that use that group.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => VisitFLSetRecordOption(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenFLSetRecordOption, so quote and trim options share this phase
    /// unless one of them is overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => BeforeChildrenFLSetRecordOption(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenFLSetRecordOption for the trim option.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => AfterChildrenFLSetRecordOption(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeFLSetRecordOption, with the node and context unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => EnterNodeFLSetRecordOption(node, ctx);

    /// <summary>
    /// Forwards to ExitNodeFLSetRecordOption. Overriding this hook leaves the quote option's
    /// ExitNode hook untouched.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLTrimSetRecordOption, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => ExitNodeFLSetRecordOption(node, ctx);

    #endregion

    #region class TdsAcctid

    /// <summary>
    /// TdsAcctid is routed to the Compound group, not to Stat. FLCheckPoint,
    /// FLCheckPointOrIndicators, FLCommaNullIf, FLDataEncryption and FLDelimiterOrLiteral in this
    /// file take the same route.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Acctid, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAcctid(TdsAcctid node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound, so shared compound handling before children applies to
    /// this node.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Acctid, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAcctid(TdsAcctid node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenCompound. An override that omits the base call skips the shared
    /// compound step for TdsAcctid only.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Acctid, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAcctid(TdsAcctid node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeCompound, passing ctx through unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Acctid, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAcctid(TdsAcctid node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeCompound, which completes the five Compound delegations for TdsAcctid.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._Acctid, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAcctid(TdsAcctid node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLAxsmod

    /// <summary>
    /// Visit hook for TdsFLAxsmod, forwarded to VisitStat and so treated like the other Stat node
    /// types here.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLAxsmod, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => VisitStat(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenStat for this node.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLAxsmod, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenStat. To add node-specific work while keeping the shared step, call
    /// base from the override.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLAxsmod, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeStat with the node and context as given.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLAxsmod, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeStat. The _FLAxsmod constant binds this hook to TdsFLAxsmod.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLAxsmod, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLBeginLoading

    /// <summary>
    /// TdsFLBeginLoading is routed to the Stat group, so VisitStat defines its default Visit
    /// behavior.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLBeginLoading, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => VisitStat(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLBeginLoading, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenStat, so this node shares its post-children handling with the other
    /// Stat nodes until it is overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLBeginLoading, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLBeginLoading, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeStat, passing ctx unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLBeginLoading, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLCheckPoint

    /// <summary>
    /// TdsFLCheckPoint uses the Compound group, the same as TdsFLCheckPointOrIndicators just below,
    /// so overriding VisitCompound changes both together.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPoint, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPoint, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenCompound for the checkpoint node.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPoint, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeCompound, with the node and context unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPoint, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeCompound. An override here affects only TdsFLCheckPoint.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPoint, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLCheckPointOrIndicators

    /// <summary>
    /// TdsFLCheckPointOrIndicators has its own hooks separate from TdsFLCheckPoint, although both
    /// default to the same Compound handlers.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPointOrIndicators, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPointOrIndicators, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenCompound, so this node keeps the shared behavior until this hook is
    /// overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPointOrIndicators, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPointOrIndicators, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeCompound, tied to _FLCheckPointOrIndicators by the attribute.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCheckPointOrIndicators, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLClear

    /// <summary>
    /// TdsFLClear falls back to VisitStat, so it shares its Visit behavior with the other Stat
    /// nodes in this file.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLClear, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLClear(TdsFLClear node, TContext ctx)
        => VisitStat(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLClear, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLClear(TdsFLClear node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenStat for TdsFLClear.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLClear, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLClear(TdsFLClear node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeStat, passing ctx as received.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLClear, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLClear(TdsFLClear node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeStat. Changing this hook leaves the other Stat nodes' ExitNode behavior
    /// as it is.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLClear, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLClear(TdsFLClear node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLCommaNullIf

    /// <summary>
    /// TdsFLCommaNullIf is routed to the Compound group, so VisitCompound supplies its default
    /// Visit behavior.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCommaNullIf, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCommaNullIf, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCommaNullIf, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeCompound, with the node and context unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCommaNullIf, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeCompound. The _FLCommaNullIf constant binds this hook to the node type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLCommaNullIf, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLDataEncryption

    /// <summary>
    /// TdsFLDataEncryption uses the Compound handlers, so VisitCompound supplies its default Visit
    /// behavior.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDataEncryption, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDataEncryption, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenCompound for TdsFLDataEncryption.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDataEncryption, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeCompound, passing ctx through unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDataEncryption, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeCompound. Overriding this hook affects only this node type in the
    /// ExitNode phase.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDataEncryption, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLDateForm

    /// <summary>
    /// TdsFLDateForm is a Stat node, while TdsFLDateFormKeyword below is routed to Keyword, so the
    /// two take different default paths.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateForm, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLDateForm(TdsFLDateForm node, TContext ctx)
        => VisitStat(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateForm, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDateForm(TdsFLDateForm node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenStat for TdsFLDateForm.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateForm, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDateForm(TdsFLDateForm node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeStat, with the node and context unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateForm, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDateForm(TdsFLDateForm node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeStat, tied to _FLDateForm by the attribute.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateForm, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDateForm(TdsFLDateForm node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLDateFormKeyword

    /// <summary>
    /// Keyword counterpart of TdsFLDateForm, routed to VisitKeyword rather than to VisitStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateFormKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenKeyword.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateFormKeyword, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenKeyword for TdsFLDateFormKeyword.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateFormKeyword, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeKeyword, passing ctx as received.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateFormKeyword, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeKeyword. An override changes only this keyword node type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDateFormKeyword, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLDefineKeyword

    /// <summary>
    /// TdsFLDefineKeyword goes to the Keyword handlers, while TdsFLDefineStatement below goes to
    /// the Stat handlers.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineKeyword, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenKeyword.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineKeyword, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenKeyword for TdsFLDefineKeyword.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineKeyword, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeKeyword, with the node and context unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineKeyword, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeKeyword, tied to _FLDefineKeyword by the attribute.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineKeyword, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLDefineStatement

    /// <summary>
    /// TdsFLDefineStatement is handled as a Stat node, so VisitStat supplies its default Visit
    /// behavior.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineStatement, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => VisitStat(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineStatement, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenStat for TdsFLDefineStatement.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineStatement, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeStat, passing ctx through unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineStatement, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    /// <summary>
    /// Forwards to ExitNodeStat, which completes the six Stat-routed node types in this file.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDefineStatement, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLDelimiterOrLiteral

    /// <summary>
    /// TdsFLDelimiterOrLiteral is routed to the Compound group. This region declares two hooks,
    /// Visit and BeforeChildren.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDelimiterOrLiteral, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound, the last of the two requests this region registers for
    /// TdsFLDelimiterOrLiteral.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, TdsConstants._FLDelimiterOrLiteral, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    #endregion

}
