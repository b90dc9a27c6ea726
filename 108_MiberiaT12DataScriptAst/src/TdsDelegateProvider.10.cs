using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Util;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class  TdsDelegateProvider<TContext>
    : TdDelegateProvider<TContext>
{

    #region class TdsFLQuoteSetRecordKeyword

    /// <summary>
    /// The quote keyword inside a set-record clause forwards to the generic Keyword hooks, not to
    /// any set-record hook. Overriding the set-record hooks does not reach it.
    /// </summary>
    [DelegateRequest(typeof(TdsFLQuoteSetRecordKeyword), VisitorRequest.Visit)]
    protected virtual void VisitFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    /// <summary>
    /// BeforeChildren and AfterChildren bracket the child walk of this keyword. Both forward to the
    /// matching Keyword hooks, so overriding only one of them leaves the other pair unchanged.
    /// </summary>
    [DelegateRequest(typeof(TdsFLQuoteSetRecordKeyword), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLQuoteSetRecordKeyword), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode pass to the Keyword hooks of the same request. If one side of a pair
    /// is overridden without the other, any state pushed on enter may be left unbalanced on exit.
    /// </summary>
    [DelegateRequest(typeof(TdsFLQuoteSetRecordKeyword), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLQuoteSetRecordKeyword), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLQuoteSetRecordKeyword(TdsFLQuoteSetRecordKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLQuoteSetRecordOption

    /// <summary>
    /// Quote and trim options forward to the FLSetRecordOption hooks, not straight to a general
    /// kind. An override of VisitFLSetRecordOption therefore also runs for these nodes, unless this
    /// hook is overridden too. The same holds for each of the five requests below.
    /// </summary>
    [DelegateRequest(typeof(TdsFLQuoteSetRecordOption), VisitorRequest.Visit)]
    protected virtual void VisitFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => VisitFLSetRecordOption(node, ctx);

    /// <summary>
    /// BeforeChildren for a quote option goes through the set-record option hook. Any
    /// child-ordering logic placed there also applies to quote options.
    /// </summary>
    [DelegateRequest(typeof(TdsFLQuoteSetRecordOption), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => BeforeChildrenFLSetRecordOption(node, ctx);

    [DelegateRequest(typeof(TdsFLQuoteSetRecordOption), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => AfterChildrenFLSetRecordOption(node, ctx);

    /// <summary>
    /// EnterNode for a quote option also passes to the set-record option hook. Keep it paired with
    /// ExitNode below when overriding either one.
    /// </summary>
    [DelegateRequest(typeof(TdsFLQuoteSetRecordOption), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => EnterNodeFLSetRecordOption(node, ctx);

    [DelegateRequest(typeof(TdsFLQuoteSetRecordOption), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLQuoteSetRecordOption(TdsFLQuoteSetRecordOption node, TContext ctx)
        => ExitNodeFLSetRecordOption(node, ctx);

    #endregion

    #region class TdsFLSetRecord

    /// <summary>
    /// The set-record statement forwards to the Stat hooks, while its options above forward to
    /// FLSetRecordOption. A statement node and its option nodes therefore reach different general
    /// handlers.
    /// </summary>
    [DelegateRequest(typeof(TdsFLSetRecord), VisitorRequest.Visit)]
    protected virtual void VisitFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => VisitStat(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecord), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecord), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode of the set-record statement forward to the Stat pair. Overriding
    /// either one without calling the base skips the general statement handling for that step.
    /// </summary>
    [DelegateRequest(typeof(TdsFLSetRecord), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => EnterNodeStat(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecord), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLSetRecord(TdsFLSetRecord node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLSetRecordKeyword

    /// <summary>
    /// The bare set-record keyword is handled as a plain keyword. It shares the Keyword hooks with
    /// the quote, trim, date form and define keywords in this region set.
    /// </summary>
    [DelegateRequest(typeof(TdsFLSetRecordKeyword), VisitorRequest.Visit)]
    protected virtual void VisitFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecordKeyword), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecordKeyword), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecordKeyword), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLSetRecordKeyword), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLSetRecordKeyword(TdsFLSetRecordKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLTrimSetRecordKeyword

    /// <summary>
    /// The trim keyword forwards to the generic Keyword hooks, just as the quote keyword does.
    /// </summary>
    [DelegateRequest(typeof(TdsFLTrimSetRecordKeyword), VisitorRequest.Visit)]
    protected virtual void VisitFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLTrimSetRecordKeyword), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLTrimSetRecordKeyword), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLTrimSetRecordKeyword), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLTrimSetRecordKeyword), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLTrimSetRecordKeyword(TdsFLTrimSetRecordKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLTrimSetRecordOption

    /// <summary>
    /// Like the quote option, the trim option forwards to the FLSetRecordOption hooks. Code placed
    /// on the shared set-record option hook covers both option kinds at once. Override this hook
    /// only when trim needs to behave differently.
    /// </summary>
    [DelegateRequest(typeof(TdsFLTrimSetRecordOption), VisitorRequest.Visit)]
    protected virtual void VisitFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => VisitFLSetRecordOption(node, ctx);

    /// <summary>
    /// BeforeChildren for a trim option goes through the shared set-record option hook, just as the
    /// quote option does.
    /// </summary>
    [DelegateRequest(typeof(TdsFLTrimSetRecordOption), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => BeforeChildrenFLSetRecordOption(node, ctx);

    [DelegateRequest(typeof(TdsFLTrimSetRecordOption), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => AfterChildrenFLSetRecordOption(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode for a trim option both pass to the set-record option hooks.
    /// Overriding one without the other breaks their pairing.
    /// </summary>
    [DelegateRequest(typeof(TdsFLTrimSetRecordOption), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => EnterNodeFLSetRecordOption(node, ctx);

    [DelegateRequest(typeof(TdsFLTrimSetRecordOption), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLTrimSetRecordOption(TdsFLTrimSetRecordOption node, TContext ctx)
        => ExitNodeFLSetRecordOption(node, ctx);

    #endregion

    #region class TdsAcctid

    /// <summary>
    /// The account id node forwards to the Compound hooks rather than the Stat hooks.
    /// Statement-level handling in VisitStat does not run for it unless this hook is overridden.
    /// </summary>
    [DelegateRequest(typeof(TdsAcctid), VisitorRequest.Visit)]
    protected virtual void VisitAcctid(TdsAcctid node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(typeof(TdsAcctid), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAcctid(TdsAcctid node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsAcctid), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAcctid(TdsAcctid node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsAcctid), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAcctid(TdsAcctid node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    [DelegateRequest(typeof(TdsAcctid), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAcctid(TdsAcctid node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLAxsmod

    /// <summary>
    /// The access module node forwards to the Stat hooks.
    /// </summary>
    [DelegateRequest(typeof(TdsFLAxsmod), VisitorRequest.Visit)]
    protected virtual void VisitFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => VisitStat(node, ctx);

    [DelegateRequest(typeof(TdsFLAxsmod), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLAxsmod), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLAxsmod), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    [DelegateRequest(typeof(TdsFLAxsmod), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLAxsmod(TdsFLAxsmod node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLBeginLoading

    /// <summary>
    /// Begin loading is a statement and forwards to the Stat hooks.
    /// </summary>
    [DelegateRequest(typeof(TdsFLBeginLoading), VisitorRequest.Visit)]
    protected virtual void VisitFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => VisitStat(node, ctx);

    [DelegateRequest(typeof(TdsFLBeginLoading), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLBeginLoading), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLBeginLoading), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    [DelegateRequest(typeof(TdsFLBeginLoading), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLBeginLoading(TdsFLBeginLoading node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLCheckPoint

    /// <summary>
    /// The checkpoint node is treated as a compound, not a statement. It shares the Compound hooks
    /// with the checkpoint-or-indicators, comma null-if, data encryption and delimiter-or-literal
    /// nodes.
    /// </summary>
    [DelegateRequest(typeof(TdsFLCheckPoint), VisitorRequest.Visit)]
    protected virtual void VisitFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCheckPoint), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCheckPoint), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode of a checkpoint forward to the Compound pair.
    /// </summary>
    [DelegateRequest(typeof(TdsFLCheckPoint), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    [DelegateRequest(typeof(TdsFLCheckPoint), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLCheckPoint(TdsFLCheckPoint node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLCheckPointOrIndicators

    /// <summary>
    /// The checkpoint-or-indicators node forwards to the Compound hooks. Overriding
    /// VisitFLCheckPoint does not reach it, because the two hooks are independent.
    /// </summary>
    [DelegateRequest(typeof(TdsFLCheckPointOrIndicators), VisitorRequest.Visit)]
    protected virtual void VisitFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCheckPointOrIndicators), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCheckPointOrIndicators), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCheckPointOrIndicators), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    [DelegateRequest(typeof(TdsFLCheckPointOrIndicators), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLCheckPointOrIndicators(TdsFLCheckPointOrIndicators node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLClear

    /// <summary>
    /// The clear node forwards to the Stat hooks.
    /// </summary>
    [DelegateRequest(typeof(TdsFLClear), VisitorRequest.Visit)]
    protected virtual void VisitFLClear(TdsFLClear node, TContext ctx)
        => VisitStat(node, ctx);

    [DelegateRequest(typeof(TdsFLClear), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLClear(TdsFLClear node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLClear), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLClear(TdsFLClear node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLClear), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLClear(TdsFLClear node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    [DelegateRequest(typeof(TdsFLClear), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLClear(TdsFLClear node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLCommaNullIf

    /// <summary>
    /// The comma null-if node is a compound. Its hooks pass to the Compound hooks unchanged.
    /// </summary>
    [DelegateRequest(typeof(TdsFLCommaNullIf), VisitorRequest.Visit)]
    protected virtual void VisitFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCommaNullIf), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCommaNullIf), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLCommaNullIf), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    [DelegateRequest(typeof(TdsFLCommaNullIf), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLCommaNullIf(TdsFLCommaNullIf node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLDataEncryption

    /// <summary>
    /// The data encryption node forwards to the Compound hooks.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDataEncryption), VisitorRequest.Visit)]
    protected virtual void VisitFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLDataEncryption), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLDataEncryption), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLDataEncryption), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    
    [DelegateRequest(typeof(TdsFLDataEncryption), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDataEncryption(TdsFLDataEncryption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    #endregion

    #region class TdsFLDateForm

    /// <summary>
    /// The date form node is a statement and forwards to the Stat hooks. Its keyword below forwards
    /// to the Keyword hooks instead.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDateForm), VisitorRequest.Visit)]
    protected virtual void VisitFLDateForm(TdsFLDateForm node, TContext ctx)
        => VisitStat(node, ctx);

    [DelegateRequest(typeof(TdsFLDateForm), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDateForm(TdsFLDateForm node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLDateForm), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDateForm(TdsFLDateForm node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLDateForm), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDateForm(TdsFLDateForm node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    [DelegateRequest(typeof(TdsFLDateForm), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDateForm(TdsFLDateForm node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLDateFormKeyword

    /// <summary>
    /// The date form keyword goes to the Keyword hooks, separately from the date form statement
    /// that holds it.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDateFormKeyword), VisitorRequest.Visit)]
    protected virtual void VisitFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLDateFormKeyword), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLDateFormKeyword), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLDateFormKeyword), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);
    
    [DelegateRequest(typeof(TdsFLDateFormKeyword), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDateFormKeyword(TdsFLDateFormKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLDefineKeyword

    /// <summary>
    /// The define keyword forwards to the Keyword hooks. The define statement below forwards to the
    /// Stat hooks, so the two are reached through different general handlers.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDefineKeyword), VisitorRequest.Visit)]
    protected virtual void VisitFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => VisitKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLDefineKeyword), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLDefineKeyword), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => AfterChildrenKeyword(node, ctx);

    [DelegateRequest(typeof(TdsFLDefineKeyword), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => EnterNodeKeyword(node, ctx);
    
    [DelegateRequest(typeof(TdsFLDefineKeyword), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDefineKeyword(TdsFLDefineKeyword node, TContext ctx)
        => ExitNodeKeyword(node, ctx);

    #endregion

    #region class TdsFLDefineStatement

    /// <summary>
    /// The define statement is a Stat. An override of VisitStat runs for it unless this hook is
    /// overridden.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDefineStatement), VisitorRequest.Visit)]
    protected virtual void VisitFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => VisitStat(node, ctx);

    [DelegateRequest(typeof(TdsFLDefineStatement), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => BeforeChildrenStat(node, ctx);

    [DelegateRequest(typeof(TdsFLDefineStatement), VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => AfterChildrenStat(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode of a define statement forward to the Stat pair.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDefineStatement), VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => EnterNodeStat(node, ctx);
    
    [DelegateRequest(typeof(TdsFLDefineStatement), VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDefineStatement(TdsFLDefineStatement node, TContext ctx)
        => ExitNodeStat(node, ctx);

    #endregion

    #region class TdsFLDelimiterOrLiteral

    /// <summary>
    /// The delimiter-or-literal node forwards to the Compound hooks.
    /// </summary>
    [DelegateRequest(typeof(TdsFLDelimiterOrLiteral), VisitorRequest.Visit)]
    protected virtual void VisitFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(typeof(TdsFLDelimiterOrLiteral), VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    #endregion

}
