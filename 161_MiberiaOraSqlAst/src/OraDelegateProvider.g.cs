using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region OraDeleteDisableEnableAllKeyword. Id: 1215.
        /// <summary>
        /// AfterChildrenDeleteDisableEnableAllKeyword visitor method. Delegate request 1215/4.
        /// </summary>
        [DelegateRequest(1215, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteDisableEnableAllKeyword(OraDeleteDisableEnableAllKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDeleteDisableEnableAllKeyword node entry method. Delegate request 1215/8.
        /// </summary>
        [DelegateRequest(1215, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteDisableEnableAllKeyword(OraDeleteDisableEnableAllKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDeleteDisableEnableAllKeyword exit node method. Delegate request 1215/16.
        /// </summary>
        [DelegateRequest(1215, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteDisableEnableAllKeyword(OraDeleteDisableEnableAllKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDeleteDisableEnableKeyword. Id: 1216.
        /// <summary>
        /// VisitDeleteDisableEnableKeyword visitor method. Delegate request 1216/2.
        /// </summary>
        [DelegateRequest(1216, VisitorRequest.Visit)]
        protected virtual void VisitDeleteDisableEnableKeyword(OraDeleteDisableEnableKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDeleteDisableEnableKeyword visitor method. Delegate request 1216/1.
        /// </summary>
        [DelegateRequest(1216, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteDisableEnableKeyword(OraDeleteDisableEnableKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDeleteDisableEnableKeyword visitor method. Delegate request 1216/4.
        /// </summary>
        [DelegateRequest(1216, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteDisableEnableKeyword(OraDeleteDisableEnableKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDeleteDisableEnableKeyword node entry method. Delegate request 1216/8.
        /// </summary>
        [DelegateRequest(1216, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteDisableEnableKeyword(OraDeleteDisableEnableKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDeleteDisableEnableKeyword exit node method. Delegate request 1216/16.
        /// </summary>
        [DelegateRequest(1216, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteDisableEnableKeyword(OraDeleteDisableEnableKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDirectNodirectIOKeyword. Id: 1217.
        /// <summary>
        /// VisitDirectNodirectIOKeyword visitor method. Delegate request 1217/2.
        /// </summary>
        [DelegateRequest(1217, VisitorRequest.Visit)]
        protected virtual void VisitDirectNodirectIOKeyword(OraDirectNodirectIOKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDirectNodirectIOKeyword visitor method. Delegate request 1217/1.
        /// </summary>
        [DelegateRequest(1217, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDirectNodirectIOKeyword(OraDirectNodirectIOKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDirectNodirectIOKeyword visitor method. Delegate request 1217/4.
        /// </summary>
        [DelegateRequest(1217, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDirectNodirectIOKeyword(OraDirectNodirectIOKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDirectNodirectIOKeyword node entry method. Delegate request 1217/8.
        /// </summary>
        [DelegateRequest(1217, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDirectNodirectIOKeyword(OraDirectNodirectIOKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDirectNodirectIOKeyword exit node method. Delegate request 1217/16.
        /// </summary>
        [DelegateRequest(1217, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDirectNodirectIOKeyword(OraDirectNodirectIOKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDmlDdlQueryKeyword. Id: 1218.
        /// <summary>
        /// VisitDmlDdlQueryKeyword visitor method. Delegate request 1218/2.
        /// </summary>
        [DelegateRequest(1218, VisitorRequest.Visit)]
        protected virtual void VisitDmlDdlQueryKeyword(OraDmlDdlQueryKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDmlDdlQueryKeyword visitor method. Delegate request 1218/1.
        /// </summary>
        [DelegateRequest(1218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDmlDdlQueryKeyword(OraDmlDdlQueryKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDmlDdlQueryKeyword visitor method. Delegate request 1218/4.
        /// </summary>
        [DelegateRequest(1218, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDmlDdlQueryKeyword(OraDmlDdlQueryKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDmlDdlQueryKeyword node entry method. Delegate request 1218/8.
        /// </summary>
        [DelegateRequest(1218, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDmlDdlQueryKeyword(OraDmlDdlQueryKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDmlDdlQueryKeyword exit node method. Delegate request 1218/16.
        /// </summary>
        [DelegateRequest(1218, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDmlDdlQueryKeyword(OraDmlDdlQueryKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDNFSDisableDirectoryKeyword. Id: 1219.
        /// <summary>
        /// VisitDNFSDisableDirectoryKeyword visitor method. Delegate request 1219/2.
        /// </summary>
        [DelegateRequest(1219, VisitorRequest.Visit)]
        protected virtual void VisitDNFSDisableDirectoryKeyword(OraDNFSDisableDirectoryKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDNFSDisableDirectoryKeyword visitor method. Delegate request 1219/1.
        /// </summary>
        [DelegateRequest(1219, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDNFSDisableDirectoryKeyword(OraDNFSDisableDirectoryKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDNFSDisableDirectoryKeyword visitor method. Delegate request 1219/4.
        /// </summary>
        [DelegateRequest(1219, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDNFSDisableDirectoryKeyword(OraDNFSDisableDirectoryKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDNFSDisableDirectoryKeyword node entry method. Delegate request 1219/8.
        /// </summary>
        [DelegateRequest(1219, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDNFSDisableDirectoryKeyword(OraDNFSDisableDirectoryKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDNFSDisableDirectoryKeyword exit node method. Delegate request 1219/16.
        /// </summary>
        [DelegateRequest(1219, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDNFSDisableDirectoryKeyword(OraDNFSDisableDirectoryKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDnfsSkipDateCacheKeyword. Id: 1220.
        /// <summary>
        /// VisitDnfsSkipDateCacheKeyword visitor method. Delegate request 1220/2.
        /// </summary>
        [DelegateRequest(1220, VisitorRequest.Visit)]
        protected virtual void VisitDnfsSkipDateCacheKeyword(OraDnfsSkipDateCacheKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDnfsSkipDateCacheKeyword visitor method. Delegate request 1220/1.
        /// </summary>
        [DelegateRequest(1220, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDnfsSkipDateCacheKeyword(OraDnfsSkipDateCacheKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDnfsSkipDateCacheKeyword visitor method. Delegate request 1220/4.
        /// </summary>
        [DelegateRequest(1220, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDnfsSkipDateCacheKeyword(OraDnfsSkipDateCacheKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDnfsSkipDateCacheKeyword node entry method. Delegate request 1220/8.
        /// </summary>
        [DelegateRequest(1220, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDnfsSkipDateCacheKeyword(OraDnfsSkipDateCacheKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDnfsSkipDateCacheKeyword exit node method. Delegate request 1220/16.
        /// </summary>
        [DelegateRequest(1220, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDnfsSkipDateCacheKeyword(OraDnfsSkipDateCacheKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDnfsSkipDateCacheReadsizeKeyword. Id: 1221.
        /// <summary>
        /// VisitDnfsSkipDateCacheReadsizeKeyword visitor method. Delegate request 1221/2.
        /// </summary>
        [DelegateRequest(1221, VisitorRequest.Visit)]
        protected virtual void VisitDnfsSkipDateCacheReadsizeKeyword(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDnfsSkipDateCacheReadsizeKeyword visitor method. Delegate request 1221/1.
        /// </summary>
        [DelegateRequest(1221, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDnfsSkipDateCacheReadsizeKeyword(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDnfsSkipDateCacheReadsizeKeyword visitor method. Delegate request 1221/4.
        /// </summary>
        [DelegateRequest(1221, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDnfsSkipDateCacheReadsizeKeyword(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDnfsSkipDateCacheReadsizeKeyword node entry method. Delegate request 1221/8.
        /// </summary>
        [DelegateRequest(1221, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDnfsSkipDateCacheReadsizeKeyword(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDnfsSkipDateCacheReadsizeKeyword exit node method. Delegate request 1221/16.
        /// </summary>
        [DelegateRequest(1221, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDnfsSkipDateCacheReadsizeKeyword(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraDropPreserveKeyword. Id: 1222.
        /// <summary>
        /// VisitDropPreserveKeyword visitor method. Delegate request 1222/2.
        /// </summary>
        [DelegateRequest(1222, VisitorRequest.Visit)]
        protected virtual void VisitDropPreserveKeyword(OraDropPreserveKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenDropPreserveKeyword visitor method. Delegate request 1222/1.
        /// </summary>
        [DelegateRequest(1222, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropPreserveKeyword(OraDropPreserveKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenDropPreserveKeyword visitor method. Delegate request 1222/4.
        /// </summary>
        [DelegateRequest(1222, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropPreserveKeyword(OraDropPreserveKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeDropPreserveKeyword node entry method. Delegate request 1222/8.
        /// </summary>
        [DelegateRequest(1222, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropPreserveKeyword(OraDropPreserveKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeDropPreserveKeyword exit node method. Delegate request 1222/16.
        /// </summary>
        [DelegateRequest(1222, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropPreserveKeyword(OraDropPreserveKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraEditioningOrNonEditionableKeyword. Id: 1223.
        /// <summary>
        /// VisitEditioningOrNonEditionableKeyword visitor method. Delegate request 1223/2.
        /// </summary>
        [DelegateRequest(1223, VisitorRequest.Visit)]
        protected virtual void VisitEditioningOrNonEditionableKeyword(OraEditioningOrNonEditionableKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenEditioningOrNonEditionableKeyword visitor method. Delegate request 1223/1.
        /// </summary>
        [DelegateRequest(1223, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEditioningOrNonEditionableKeyword(OraEditioningOrNonEditionableKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenEditioningOrNonEditionableKeyword visitor method. Delegate request 1223/4.
        /// </summary>
        [DelegateRequest(1223, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEditioningOrNonEditionableKeyword(OraEditioningOrNonEditionableKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeEditioningOrNonEditionableKeyword node entry method. Delegate request 1223/8.
        /// </summary>
        [DelegateRequest(1223, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEditioningOrNonEditionableKeyword(OraEditioningOrNonEditionableKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeEditioningOrNonEditionableKeyword exit node method. Delegate request 1223/16.
        /// </summary>
        [DelegateRequest(1223, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEditioningOrNonEditionableKeyword(OraEditioningOrNonEditionableKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraEnableDisableForceKeyword. Id: 1224.
        /// <summary>
        /// VisitEnableDisableForceKeyword visitor method. Delegate request 1224/2.
        /// </summary>
        [DelegateRequest(1224, VisitorRequest.Visit)]
        protected virtual void VisitEnableDisableForceKeyword(OraEnableDisableForceKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenEnableDisableForceKeyword visitor method. Delegate request 1224/1.
        /// </summary>
        [DelegateRequest(1224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnableDisableForceKeyword(OraEnableDisableForceKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenEnableDisableForceKeyword visitor method. Delegate request 1224/4.
        /// </summary>
        [DelegateRequest(1224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnableDisableForceKeyword(OraEnableDisableForceKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeEnableDisableForceKeyword node entry method. Delegate request 1224/8.
        /// </summary>
        [DelegateRequest(1224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnableDisableForceKeyword(OraEnableDisableForceKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeEnableDisableForceKeyword exit node method. Delegate request 1224/16.
        /// </summary>
        [DelegateRequest(1224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnableDisableForceKeyword(OraEnableDisableForceKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraEnforcedTrustedKeyword. Id: 1225.
        /// <summary>
        /// VisitEnforcedTrustedKeyword visitor method. Delegate request 1225/2.
        /// </summary>
        [DelegateRequest(1225, VisitorRequest.Visit)]
        protected virtual void VisitEnforcedTrustedKeyword(OraEnforcedTrustedKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenEnforcedTrustedKeyword visitor method. Delegate request 1225/1.
        /// </summary>
        [DelegateRequest(1225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnforcedTrustedKeyword(OraEnforcedTrustedKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenEnforcedTrustedKeyword visitor method. Delegate request 1225/4.
        /// </summary>
        [DelegateRequest(1225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnforcedTrustedKeyword(OraEnforcedTrustedKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeEnforcedTrustedKeyword node entry method. Delegate request 1225/8.
        /// </summary>
        [DelegateRequest(1225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnforcedTrustedKeyword(OraEnforcedTrustedKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeEnforcedTrustedKeyword exit node method. Delegate request 1225/16.
        /// </summary>
        [DelegateRequest(1225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnforcedTrustedKeyword(OraEnforcedTrustedKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraErrorCodeErrorIndexKeyword. Id: 1226.
        /// <summary>
        /// VisitErrorCodeErrorIndexKeyword visitor method. Delegate request 1226/2.
        /// </summary>
        [DelegateRequest(1226, VisitorRequest.Visit)]
        protected virtual void VisitErrorCodeErrorIndexKeyword(OraErrorCodeErrorIndexKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenErrorCodeErrorIndexKeyword visitor method. Delegate request 1226/1.
        /// </summary>
        [DelegateRequest(1226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorCodeErrorIndexKeyword(OraErrorCodeErrorIndexKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenErrorCodeErrorIndexKeyword visitor method. Delegate request 1226/4.
        /// </summary>
        [DelegateRequest(1226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorCodeErrorIndexKeyword(OraErrorCodeErrorIndexKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeErrorCodeErrorIndexKeyword node entry method. Delegate request 1226/8.
        /// </summary>
        [DelegateRequest(1226, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorCodeErrorIndexKeyword(OraErrorCodeErrorIndexKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeErrorCodeErrorIndexKeyword exit node method. Delegate request 1226/16.
        /// </summary>
        [DelegateRequest(1226, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorCodeErrorIndexKeyword(OraErrorCodeErrorIndexKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraErrorNullDefaultKeyword. Id: 1227.
        /// <summary>
        /// VisitErrorNullDefaultKeyword visitor method. Delegate request 1227/2.
        /// </summary>
        [DelegateRequest(1227, VisitorRequest.Visit)]
        protected virtual void VisitErrorNullDefaultKeyword(OraErrorNullDefaultKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenErrorNullDefaultKeyword visitor method. Delegate request 1227/1.
        /// </summary>
        [DelegateRequest(1227, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorNullDefaultKeyword(OraErrorNullDefaultKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenErrorNullDefaultKeyword visitor method. Delegate request 1227/4.
        /// </summary>
        [DelegateRequest(1227, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorNullDefaultKeyword(OraErrorNullDefaultKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeErrorNullDefaultKeyword node entry method. Delegate request 1227/8.
        /// </summary>
        [DelegateRequest(1227, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorNullDefaultKeyword(OraErrorNullDefaultKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeErrorNullDefaultKeyword exit node method. Delegate request 1227/16.
        /// </summary>
        [DelegateRequest(1227, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorNullDefaultKeyword(OraErrorNullDefaultKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraExtendNoExtendKeyword. Id: 1228.
        /// <summary>
        /// VisitExtendNoExtendKeyword visitor method. Delegate request 1228/2.
        /// </summary>
        [DelegateRequest(1228, VisitorRequest.Visit)]
        protected virtual void VisitExtendNoExtendKeyword(OraExtendNoExtendKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenExtendNoExtendKeyword visitor method. Delegate request 1228/1.
        /// </summary>
        [DelegateRequest(1228, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendNoExtendKeyword(OraExtendNoExtendKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenExtendNoExtendKeyword visitor method. Delegate request 1228/4.
        /// </summary>
        [DelegateRequest(1228, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendNoExtendKeyword(OraExtendNoExtendKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeExtendNoExtendKeyword node entry method. Delegate request 1228/8.
        /// </summary>
        [DelegateRequest(1228, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendNoExtendKeyword(OraExtendNoExtendKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeExtendNoExtendKeyword exit node method. Delegate request 1228/16.
        /// </summary>
        [DelegateRequest(1228, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendNoExtendKeyword(OraExtendNoExtendKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraFirstAllKeyword. Id: 1229.
        /// <summary>
        /// VisitFirstAllKeyword visitor method. Delegate request 1229/2.
        /// </summary>
        [DelegateRequest(1229, VisitorRequest.Visit)]
        protected virtual void VisitFirstAllKeyword(OraFirstAllKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenFirstAllKeyword visitor method. Delegate request 1229/1.
        /// </summary>
        [DelegateRequest(1229, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFirstAllKeyword(OraFirstAllKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenFirstAllKeyword visitor method. Delegate request 1229/4.
        /// </summary>
        [DelegateRequest(1229, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFirstAllKeyword(OraFirstAllKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeFirstAllKeyword node entry method. Delegate request 1229/8.
        /// </summary>
        [DelegateRequest(1229, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFirstAllKeyword(OraFirstAllKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeFirstAllKeyword exit node method. Delegate request 1229/16.
        /// </summary>
        [DelegateRequest(1229, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFirstAllKeyword(OraFirstAllKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraFirstOrLastKeyword. Id: 1230.
        /// <summary>
        /// VisitFirstOrLastKeyword visitor method. Delegate request 1230/2.
        /// </summary>
        [DelegateRequest(1230, VisitorRequest.Visit)]
        protected virtual void VisitFirstOrLastKeyword(OraFirstOrLastKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenFirstOrLastKeyword visitor method. Delegate request 1230/1.
        /// </summary>
        [DelegateRequest(1230, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFirstOrLastKeyword(OraFirstOrLastKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenFirstOrLastKeyword visitor method. Delegate request 1230/4.
        /// </summary>
        [DelegateRequest(1230, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFirstOrLastKeyword(OraFirstOrLastKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeFirstOrLastKeyword node entry method. Delegate request 1230/8.
        /// </summary>
        [DelegateRequest(1230, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFirstOrLastKeyword(OraFirstOrLastKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeFirstOrLastKeyword exit node method. Delegate request 1230/16.
        /// </summary>
        [DelegateRequest(1230, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFirstOrLastKeyword(OraFirstOrLastKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraFollowsPrecedesKeyword. Id: 1231.
        /// <summary>
        /// VisitFollowsPrecedesKeyword visitor method. Delegate request 1231/2.
        /// </summary>
        [DelegateRequest(1231, VisitorRequest.Visit)]
        protected virtual void VisitFollowsPrecedesKeyword(OraFollowsPrecedesKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenFollowsPrecedesKeyword visitor method. Delegate request 1231/1.
        /// </summary>
        [DelegateRequest(1231, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFollowsPrecedesKeyword(OraFollowsPrecedesKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenFollowsPrecedesKeyword visitor method. Delegate request 1231/4.
        /// </summary>
        [DelegateRequest(1231, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFollowsPrecedesKeyword(OraFollowsPrecedesKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNodeFollowsPrecedesKeyword node entry method. Delegate request 1231/8.
        /// </summary>
        [DelegateRequest(1231, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFollowsPrecedesKeyword(OraFollowsPrecedesKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNodeFollowsPrecedesKeyword exit node method. Delegate request 1231/16.
        /// </summary>
        [DelegateRequest(1231, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFollowsPrecedesKeyword(OraFollowsPrecedesKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }
        #endregion

        #region OraForceValidateKeyword. Id: 1232.
        /// <summary>
        /// VisitForceValidateKeyword visitor method. Delegate request 1232/2.
        /// </summary>
        [DelegateRequest(1232, VisitorRequest.Visit)]
        protected virtual void VisitForceValidateKeyword(OraForceValidateKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenForceValidateKeyword visitor method. Delegate request 1232/1.
        /// </summary>
        [DelegateRequest(1232, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForceValidateKeyword(OraForceValidateKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
        /// <summary>
        /// AfterChildrenForceValidateKeyword visitor method. Delegate request 1232/4.
        /// </summary>
        [DelegateRequest(1232, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForceValidateKeyword(OraForceValidateKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        #endregion
    }
}
