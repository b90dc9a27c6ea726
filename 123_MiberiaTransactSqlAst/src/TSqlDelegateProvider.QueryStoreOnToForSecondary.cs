using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>
/// This class is used to visit and transform the AST nodes of a T-SQL query.
/// </summary>
/// <typeparam name="TContext">The type of the context object that holds the user data and the transformation context.</typeparam>
public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Exit method for query store on definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 51, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreOn(TSqlQueryStoreOn node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for query store options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 52, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreOption(TSqlQueryStoreOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for query store options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 52, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreOption(TSqlQueryStoreOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for query store options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 52, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreOption(TSqlQueryStoreOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for query store options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 52, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreOption(TSqlQueryStoreOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for query store options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 52, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreOption(TSqlQueryStoreOption node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for recovery options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 53, VisitorRequest.Visit)]
    protected virtual void VisitRecoveryOption(TSqlRecoveryOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for recovery options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 53, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecoveryOption(TSqlRecoveryOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for recovery options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 53, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecoveryOption(TSqlRecoveryOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for recovery options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 53, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecoveryOption(TSqlRecoveryOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for recovery options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 53, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecoveryOption(TSqlRecoveryOption node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for remote data archive options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 54, VisitorRequest.Visit)]
    protected virtual void VisitRemoteDataArchiveOption(TSqlRemoteDataArchiveOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for remote data archive options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 54, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRemoteDataArchiveOption(TSqlRemoteDataArchiveOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for remote data archive options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 54, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRemoteDataArchiveOption(TSqlRemoteDataArchiveOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for remote data archive options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 54, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRemoteDataArchiveOption(TSqlRemoteDataArchiveOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for remote data archive options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 54, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRemoteDataArchiveOption(TSqlRemoteDataArchiveOption node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for remote data archive options server definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 55, VisitorRequest.Visit)]
    protected virtual void VisitRemoteDataArchiveServer(TSqlRemoteDataArchiveServer node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for remote data archive options server definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 55, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRemoteDataArchiveServer(TSqlRemoteDataArchiveServer node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for remote data archive options server definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 55, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRemoteDataArchiveServer(TSqlRemoteDataArchiveServer node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for remote data archive options server definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 55, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRemoteDataArchiveServer(TSqlRemoteDataArchiveServer node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for remote data archive options server definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 55, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRemoteDataArchiveServer(TSqlRemoteDataArchiveServer node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for server credential options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 56, VisitorRequest.Visit)]
    protected virtual void VisitServerCredential(TSqlServerCredential node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for server credential options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 56, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenServerCredential(TSqlServerCredential node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for server credential options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 56, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenServerCredential(TSqlServerCredential node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for server credential options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 56, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeServerCredential(TSqlServerCredential node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for server credential options definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 56, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeServerCredential(TSqlServerCredential node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for encryption option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 57, VisitorRequest.Visit)]
    protected virtual void VisitSetEncryptionOption(TSqlSetEncryptionOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for encryption option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 57, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetEncryptionOption(TSqlSetEncryptionOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for encryption option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 57, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetEncryptionOption(TSqlSetEncryptionOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for encryption option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 57, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetEncryptionOption(TSqlSetEncryptionOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for encryption option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 57, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetEncryptionOption(TSqlSetEncryptionOption node, TContext ctx) => ExitNodeCompound(node, ctx);
    
    /// <summary>
    /// Visit method for on/off parameter definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 58, VisitorRequest.Visit)]
    protected virtual void VisitSetKeywordOnOff(TSqlSetKeywordOnOff node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for on/off parameter definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 58, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetKeywordOnOff(TSqlSetKeywordOnOff node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for on/off parameter definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 58, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetKeywordOnOff(TSqlSetKeywordOnOff node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for on/off parameter definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 58, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetKeywordOnOff(TSqlSetKeywordOnOff node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for on/off parameter definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 58, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetKeywordOnOff(TSqlSetKeywordOnOff node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for keyword option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 59, VisitorRequest.Visit)]
    protected virtual void VisitSetKeywordOption(TSqlSetKeywordOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for keyword option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 59, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetKeywordOption(TSqlSetKeywordOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for keyword option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 59, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetKeywordOption(TSqlSetKeywordOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for keyword option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 59, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetKeywordOption(TSqlSetKeywordOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for keyword option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 59, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetKeywordOption(TSqlSetKeywordOption node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for suspend for snapshot definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 60, VisitorRequest.Visit)]
    protected virtual void VisitSuspendForSnapshot(TSqlSuspendForSnapshot node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for suspend for snapshot definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 60, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSuspendForSnapshot(TSqlSuspendForSnapshot node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for suspend for snapshot definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 60, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSuspendForSnapshot(TSqlSuspendForSnapshot node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for suspend for snapshot definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 60, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSuspendForSnapshot(TSqlSuspendForSnapshot node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for suspend for snapshot definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 60, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSuspendForSnapshot(TSqlSuspendForSnapshot node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for target recovert time definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 61, VisitorRequest.Visit)]
    protected virtual void VisitTargetRecoveryTime(TSqlTargetRecoveryTime node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for target recovert time definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 61, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTargetRecoveryTime(TSqlTargetRecoveryTime node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for target recovert time definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 61, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTargetRecoveryTime(TSqlTargetRecoveryTime node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for target recovert time definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 61, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTargetRecoveryTime(TSqlTargetRecoveryTime node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for target recovert time definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 61, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTargetRecoveryTime(TSqlTargetRecoveryTime node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for two-digit year definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 62, VisitorRequest.Visit)]
    protected virtual void VisitTwoDigitYear(TSqlTwoDigitYear node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for two-digit year definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 62, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTwoDigitYear(TSqlTwoDigitYear node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for two-digit year definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 62, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTwoDigitYear(TSqlTwoDigitYear node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for two-digit year definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 62, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTwoDigitYear(TSqlTwoDigitYear node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for two-digit year definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 62, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTwoDigitYear(TSqlTwoDigitYear node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for alter database definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 63, VisitorRequest.Visit)]
    protected virtual void VisitAlterDatabase(TSqlAlterDatabase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// BeforeChildren method for alter database definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 63, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterDatabase(TSqlAlterDatabase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// AfterChildren method for alter database definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 63, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterDatabase(TSqlAlterDatabase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// Enter method for alter database definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 63, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterDatabase(TSqlAlterDatabase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// Exit method for alter database definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 63, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterDatabase(TSqlAlterDatabase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
    
    /// <summary>
    /// Visit method for alter database collate definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 64, VisitorRequest.Visit)]
    protected virtual void VisitAlterDatabaseCollateName(TSqlAlterDatabaseCollateName node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for alter database collate definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 64, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterDatabaseCollateName(TSqlAlterDatabaseCollateName node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for alter database collate definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 64, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterDatabaseCollateName(TSqlAlterDatabaseCollateName node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for alter database collate definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 64, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterDatabaseCollateName(TSqlAlterDatabaseCollateName node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for alter database collate  definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 64, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterDatabaseCollateName(TSqlAlterDatabaseCollateName node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for alter database scoped definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 65, VisitorRequest.Visit)]
    protected virtual void VisitAlterDatabaseScoped(TSqlAlterDatabaseScoped node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// BeforeChildren method for alter database scoped definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 65, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterDatabaseScoped(TSqlAlterDatabaseScoped node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// AfterChildren method for alter database scoped definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 65, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterDatabaseScoped(TSqlAlterDatabaseScoped node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// Enter method for alter database scoped definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 65, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterDatabaseScoped(TSqlAlterDatabaseScoped node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// Exit method for alter database scoped definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 65, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterDatabaseScoped(TSqlAlterDatabaseScoped node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// Visit method for alter scoped set value definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 66, VisitorRequest.Visit)]
    protected virtual void VisitAlterScopedSetValue(TSqlAlterScopedSetValue node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for alter scoped set value definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterScopedSetValue(TSqlAlterScopedSetValue node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for alter scoped set value definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterScopedSetValue(TSqlAlterScopedSetValue node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for alter scoped set value definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 66, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterScopedSetValue(TSqlAlterScopedSetValue node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for alter scoped set value definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 66, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterScopedSetValue(TSqlAlterScopedSetValue node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for clear cache definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 67, VisitorRequest.Visit)]
    protected virtual void VisitClearProcedureCache(TSqlClearProcedureCache node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for clear cache definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClearProcedureCache(TSqlClearProcedureCache node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for clear cache definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClearProcedureCache(TSqlClearProcedureCache node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for clear cache definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 67, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClearProcedureCache(TSqlClearProcedureCache node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for clear cache definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 67, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClearProcedureCache(TSqlClearProcedureCache node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for db user access option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 68, VisitorRequest.Visit)]
    protected virtual void VisitDbUserAccessOption(TSqlDbUserAccessOption node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for db user access option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDbUserAccessOption(TSqlDbUserAccessOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for db user access option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDbUserAccessOption(TSqlDbUserAccessOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Enter method for db user access option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 68, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDbUserAccessOption(TSqlDbUserAccessOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit method for db user access option definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 68, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDbUserAccessOption(TSqlDbUserAccessOption node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Visit method for option secondary definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 69, VisitorRequest.Visit)]
    protected virtual void VisitForSecondary(TSqlForSecondary node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren method for option secondary definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForSecondary(TSqlForSecondary node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren method for option secondary definition
    /// </summary>
    /// <param name="node">The node to visit.</param>
    /// <param name="ctx">The context being handled.</param>
    [DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForSecondary(TSqlForSecondary node, TContext ctx) => AfterChildrenCompound(node, ctx);
}
