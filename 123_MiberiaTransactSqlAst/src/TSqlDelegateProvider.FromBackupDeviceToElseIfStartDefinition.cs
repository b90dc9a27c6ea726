/*
 * Supplies default phase handlers for a range of T-SQL syntax tree node types, mostly parts of
 * restore statements, as one slice of the partial generic provider class. No handler here does any
 * work of its own: each passes its node and the caller's context to the handler for the same phase
 * on a broader node kind, such as Compound, RestoreOption, RestoreRecoveryOption, Stat or
 * CacheIdentityOption. Some routes take more than one hop: a move-to-sequence option goes through
 * the restore-option handler and then, by that handler's default, to the compound handler. A pages
 * restore goes through the database-base handler to the statement handler. The context is passed
 * along unchanged at every hop, so whatever state it carries is seen by the whole chain.
 * Overriding a broad handler changes every type routed to it, while overriding a specific one
 * changes only that type.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    // These attributes just prevent the code coverage tool to read this file
    [DelegateProviderRootAttribute(1, 609)]
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The five handlers of one node type share the same first two DelegateRequest arguments
        /// and differ only in the phase named by the third. The first argument matches the first
        /// number on the class attribute above.
        /// </summary>
        [DelegateRequest(1, 356, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromBackupDevice(TSqlFromBackupDevice node, TContext ctx)
        {
            // A from-backup-device node has no before-children logic of its own. It goes to the
            // compound handler, so an override of BeforeChildrenCompound also runs here unless
            // this method is overridden without calling base.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 356, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromBackupDevice(TSqlFromBackupDevice node, TContext ctx)
        {
            // The after-children phase takes the same route. An override that wants its own logic
            // and also the shared compound logic must call base, or the compound handler is
            // skipped for this node type.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 356, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromBackupDevice(TSqlFromBackupDevice node, TContext ctx)
        {
            // Enter and exit are routed like the child phases, so all phases of this node type end
            // up in the matching compound handler.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 356, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromBackupDevice(TSqlFromBackupDevice node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Move-to nodes use the next number pair and send all five phases straight to the compound
        /// handlers, by the same route as the backup device above.
        /// </summary>
        [DelegateRequest(1, 357, VisitorRequest.Visit)]
        protected virtual void VisitMoveTo(TSqlMoveTo node, TContext ctx)
        {
            // Because of this single hop, a subclass that needs to tell move-to nodes apart from
            // other compound nodes has to override this method and not VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 357, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMoveTo(TSqlMoveTo node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 357, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMoveTo(TSqlMoveTo node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 357, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMoveTo(TSqlMoveTo node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 357, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMoveTo(TSqlMoveTo node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Move-to-sequence nodes go to the restore-option handlers instead of going straight to
        /// compound. Each call therefore takes two hops by default: first the RestoreOption
        /// handler, then the Compound one.
        /// </summary>
        [DelegateRequest(1, 358, VisitorRequest.Visit)]
        protected virtual void VisitMoveToSequence(TSqlMoveToSequence node, TContext ctx)
        {
            // An override of VisitRestoreOption intercepts this node. VisitCompound runs for it
            // only if that override still calls base.
            VisitRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 358, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMoveToSequence(TSqlMoveToSequence node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 358, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMoveToSequence(TSqlMoveToSequence node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 358, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMoveToSequence(TSqlMoveToSequence node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 358, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMoveToSequence(TSqlMoveToSequence node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 359, VisitorRequest.Visit)]
        protected virtual void VisitPointInTimeWithOption(TSqlPointInTimeWithOption node, TContext ctx)
        {
            // Point-in-time options follow the restore-option route, so they share every
            // customisation made to the restore-option handlers with the other option types listed
            // there.
            VisitRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 359, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPointInTimeWithOption(TSqlPointInTimeWithOption node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 359, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPointInTimeWithOption(TSqlPointInTimeWithOption node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 359, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePointInTimeWithOption(TSqlPointInTimeWithOption node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 359, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePointInTimeWithOption(TSqlPointInTimeWithOption node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 360, VisitorRequest.Visit)]
        protected virtual void VisitRecoveryOptionKeyword(TSqlRecoveryOptionKeyword node, TContext ctx)
        {
            // Recovery option keywords go to the RestoreRecoveryOption handlers, not the
            // RestoreOption ones. An override of the restore-option handlers does not affect them.
            VisitRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 360, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecoveryOptionKeyword(TSqlRecoveryOptionKeyword node, TContext ctx)
        {
            // The standby clause further down uses this same RestoreRecoveryOption route, so one
            // override of the broader handler covers both node types.
            BeforeChildrenRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 360, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecoveryOptionKeyword(TSqlRecoveryOptionKeyword node, TContext ctx)
        {
            AfterChildrenRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 360, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecoveryOptionKeyword(TSqlRecoveryOptionKeyword node, TContext ctx)
        {
            EnterNodeRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 360, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecoveryOptionKeyword(TSqlRecoveryOptionKeyword node, TContext ctx)
        {
            ExitNodeRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 361, VisitorRequest.Visit)]
        protected virtual void VisitRestoreBody(TSqlRestoreBody node, TContext ctx)
        {
            // The restore body takes a single hop to the compound handler. It does not pass
            // through any restore-option or statement handler.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 361, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreBody(TSqlRestoreBody node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 361, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreBody(TSqlRestoreBody node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 361, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreBody(TSqlRestoreBody node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 361, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreBody(TSqlRestoreBody node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 362, VisitorRequest.Visit)]
        protected virtual void VisitRestoreDatabaseBase(TSqlRestoreDatabaseBase node, TContext ctx)
        {
            // The explicit cast makes the call bind by the static type SqlStat rather than
            // TSqlRestoreDatabaseBase, and every phase of this type casts the same way before
            // forwarding.
            VisitStat((SqlStat)node, ctx);
        }

        [DelegateRequest(1, 362, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreDatabaseBase(TSqlRestoreDatabaseBase node, TContext ctx)
        {
            // The statement handlers are the end of this type's route here, so an override of any
            // Stat phase also runs for the database-base nodes and for anything routed through
            // them.
            BeforeChildrenStat((SqlStat)node, ctx);
        }

        [DelegateRequest(1, 362, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreDatabaseBase(TSqlRestoreDatabaseBase node, TContext ctx)
        {
            AfterChildrenStat((SqlStat)node, ctx);
        }

        [DelegateRequest(1, 362, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreDatabaseBase(TSqlRestoreDatabaseBase node, TContext ctx)
        {
            EnterNodeStat((SqlStat)node, ctx);
        }

        [DelegateRequest(1, 362, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreDatabaseBase(TSqlRestoreDatabaseBase node, TContext ctx)
        {
            ExitNodeStat((SqlStat)node, ctx);
        }

        [DelegateRequest(1, 363, VisitorRequest.Visit)]
        protected virtual void VisitRestoreDatabasePages(TSqlRestoreDatabasePages node, TContext ctx)
        {
            // A pages restore is routed two levels deep: it goes to VisitRestoreDatabaseBase,
            // whose default casts to SqlStat and calls VisitStat. Overriding the database-base
            // handler therefore also intercepts pages restores.
            VisitRestoreDatabaseBase(node, ctx);
        }

        [DelegateRequest(1, 363, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreDatabasePages(TSqlRestoreDatabasePages node, TContext ctx)
        {
            BeforeChildrenRestoreDatabaseBase(node, ctx);
        }

        [DelegateRequest(1, 363, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreDatabasePages(TSqlRestoreDatabasePages node, TContext ctx)
        {
            AfterChildrenRestoreDatabaseBase(node, ctx);
        }

        [DelegateRequest(1, 363, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreDatabasePages(TSqlRestoreDatabasePages node, TContext ctx)
        {
            // The enter phase of a pages restore reaches EnterNodeStat only through
            // EnterNodeRestoreDatabaseBase. If a subclass overrides that middle handler and drops
            // the base call, the chain stops there.
            EnterNodeRestoreDatabaseBase(node, ctx);
        }

        [DelegateRequest(1, 363, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreDatabasePages(TSqlRestoreDatabasePages node, TContext ctx)
        {
            ExitNodeRestoreDatabaseBase(node, ctx);
        }

        [DelegateRequest(1, 364, VisitorRequest.Visit)]
        protected virtual void VisitRestoreOption(TSqlRestoreOption node, TContext ctx)
        {
            // VisitRestoreOption is the shared target for six node types in this file:
            // move-to-sequence, point-in-time, option keyword, keyword-equals, stats and
            // service-broker. Changing its behaviour changes all six unless they are overridden
            // individually.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 364, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreOption(TSqlRestoreOption node, TContext ctx)
        {
            // Each restore-option phase then forwards to the same compound phase, so the option
            // types reach the compound handlers one hop later than the direct compound users.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 364, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreOption(TSqlRestoreOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 364, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreOption(TSqlRestoreOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 364, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreOption(TSqlRestoreOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 365, VisitorRequest.Visit)]
        protected virtual void VisitRestoreOptionKeyword(TSqlRestoreOptionKeyword node, TContext ctx)
        {
            // Plain option keywords forward every phase to the restore-option handlers without any
            // processing of their own.
            VisitRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 365, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreOptionKeyword(TSqlRestoreOptionKeyword node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 365, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreOptionKeyword(TSqlRestoreOptionKeyword node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 365, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreOptionKeyword(TSqlRestoreOptionKeyword node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 365, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreOptionKeyword(TSqlRestoreOptionKeyword node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 366, VisitorRequest.Visit)]
        protected virtual void VisitRestoreOptionKeywordEquals(TSqlRestoreOptionKeywordEquals node, TContext ctx)
        {
            // Keyword-equals options share the keyword route. Telling the two apart needs an
            // override of these specific handlers, because the shared handler receives them both
            // as TSqlRestoreOption.
            VisitRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 366, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreOptionKeywordEquals(TSqlRestoreOptionKeywordEquals node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 366, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreOptionKeywordEquals(TSqlRestoreOptionKeywordEquals node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 366, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreOptionKeywordEquals(TSqlRestoreOptionKeywordEquals node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 366, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreOptionKeywordEquals(TSqlRestoreOptionKeywordEquals node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 367, VisitorRequest.Visit)]
        protected virtual void VisitRestoreOptionStats(TSqlRestoreOptionStats node, TContext ctx)
        {
            // Stats options likewise arrive at the restore-option handler typed only as
            // TSqlRestoreOption, so anything specific to stats has to be handled here.
            VisitRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 367, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreOptionStats(TSqlRestoreOptionStats node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 367, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreOptionStats(TSqlRestoreOptionStats node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 367, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreOptionStats(TSqlRestoreOptionStats node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 367, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreOptionStats(TSqlRestoreOptionStats node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 368, VisitorRequest.Visit)]
        protected virtual void VisitRestoreVerifyOnly(TSqlRestoreVerifyOnly node, TContext ctx)
        {
            // Verify-only statements call VisitStat without the cast used by the database-base
            // handlers. The call binds by TSqlRestoreVerifyOnly's own static type and never passes
            // through the database-base handlers.
            VisitStat(node, ctx);
        }

        [DelegateRequest(1, 368, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreVerifyOnly(TSqlRestoreVerifyOnly node, TContext ctx)
        {
            // The other verify-only phases also call the Stat handlers directly. Overriding the
            // database-base handlers has no effect on this statement type.
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 368, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreVerifyOnly(TSqlRestoreVerifyOnly node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 368, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreVerifyOnly(TSqlRestoreVerifyOnly node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(1, 368, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreVerifyOnly(TSqlRestoreVerifyOnly node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        [DelegateRequest(1, 369, VisitorRequest.Visit)]
        protected virtual void VisitServiceBrokerWithOption(TSqlServiceBrokerWithOption node, TContext ctx)
        {
            // Service-broker options reuse the restore-option route, the sixth and last option
            // type in this file to do so.
            VisitRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 369, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenServiceBrokerWithOption(TSqlServiceBrokerWithOption node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 369, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenServiceBrokerWithOption(TSqlServiceBrokerWithOption node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 369, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeServiceBrokerWithOption(TSqlServiceBrokerWithOption node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 369, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeServiceBrokerWithOption(TSqlServiceBrokerWithOption node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }

        [DelegateRequest(1, 370, VisitorRequest.Visit)]
        protected virtual void VisitStandByClause(TSqlStandByClause node, TContext ctx)
        {
            // Standby clauses share the recovery-option route with the recovery keyword above, not
            // the general restore-option route.
            VisitRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 370, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStandByClause(TSqlStandByClause node, TContext ctx)
        {
            BeforeChildrenRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 370, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStandByClause(TSqlStandByClause node, TContext ctx)
        {
            AfterChildrenRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 370, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStandByClause(TSqlStandByClause node, TContext ctx)
        {
            EnterNodeRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 370, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStandByClause(TSqlStandByClause node, TContext ctx)
        {
            ExitNodeRestoreRecoveryOption(node, ctx);
        }

        [DelegateRequest(1, 371, VisitorRequest.Visit)]
        protected virtual void VisitWithRestoreOption(TSqlWithRestoreOption node, TContext ctx)
        {
            // This node goes straight to compound and does not pass through VisitRestoreOption.
            // Overrides of the restore-option handlers never see it, whatever the type name
            // suggests.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 371, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithRestoreOption(TSqlWithRestoreOption node, TContext ctx)
        {
            // All its phases skip the restore-option level in the same way, so they stay
            // consistent with the visit phase.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 371, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithRestoreOption(TSqlWithRestoreOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 371, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithRestoreOption(TSqlWithRestoreOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 371, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithRestoreOption(TSqlWithRestoreOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 372, VisitorRequest.Visit)]
        protected virtual void VisitDefaultCache(TSqlDefaultCache node, TContext ctx)
        {
            // The default-cache node is cast to SqlCacheIdentityOption before forwarding, so the
            // call binds by that shared option type. Every phase of this type uses the same cast.
            VisitCacheIdentityOption((SqlCacheIdentityOption)node, ctx);
        }

        [DelegateRequest(1, 372, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultCache(TSqlDefaultCache node, TContext ctx)
        {
            BeforeChildrenCacheIdentityOption((SqlCacheIdentityOption)node, ctx);
        }

        [DelegateRequest(1, 372, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultCache(TSqlDefaultCache node, TContext ctx)
        {
            AfterChildrenCacheIdentityOption((SqlCacheIdentityOption)node, ctx);
        }

        [DelegateRequest(1, 372, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultCache(TSqlDefaultCache node, TContext ctx)
        {
            // Enter and exit go to the CacheIdentityOption handlers too. Overriding those broader
            // handlers changes this node type unless its own handlers are overridden.
            EnterNodeCacheIdentityOption((SqlCacheIdentityOption)node, ctx);
        }

        [DelegateRequest(1, 372, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultCache(TSqlDefaultCache node, TContext ctx)
        {
            ExitNodeCacheIdentityOption((SqlCacheIdentityOption)node, ctx);
        }

        /// <summary>
        /// The else-if start definition uses the number pair that follows the default cache's. Its
        /// visit phase goes to the compound handler.
        /// </summary>
        [DelegateRequest(1, 373, VisitorRequest.Visit)]
        protected virtual void VisitElseIfStartDefinition(TSqlElseIfStartDefinition node, TContext ctx)
        {
            // As with the other compound users, an override here has to call base if the shared
            // compound handling should still run for this node.
            VisitCompound(node, ctx);
        }

    } // class TSqlDelegateProvider

} // namespace Miberia.Transact.Sql.Ast
