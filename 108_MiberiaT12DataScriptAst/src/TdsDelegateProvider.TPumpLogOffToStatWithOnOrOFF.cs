using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// TdsDelegateProvider base class.
    /// </summary>
    public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
    {

        #region TdsTPumpLogOff


        /// <summary>
        /// The first two attribute arguments are the same for every hook of one node kind. The
        /// third picks the traversal step, so each kind has up to five hooks with one number.
        /// Copying a hook without changing that number would register it under the wrong node kind.
        /// </summary>
        [DelegateRequest(2, 434, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpLogOff 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpLogOff(TdsTPumpLogOff node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpLogOff() since ExitNodeStat
            //is the closer ancestor with implementations.
            ExitNodeStat(node, ctx);
        }
        #endregion

        #region TdsTPumpLogOn


        /// <summary>
        /// Log-on goes through VisitStat rather than straight to VisitCompound. A subclass that
        /// overrides only VisitStat therefore also changes how log-on nodes are handled.
        /// </summary>
        [DelegateRequest(2, 435, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpLogOn 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpLogOn(TdsTPumpLogOn node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpLogOn() since VisitStat
            //is the closer ancestor with implementations.
            VisitStat(node, ctx);
        }

        /// <summary>
        /// This follows the same two-step chain as Visit: BeforeChildrenStat first, then
        /// BeforeChildrenCompound by default.
        /// </summary>
        [DelegateRequest(2, 435, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpLogOn 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpLogOn(TdsTPumpLogOn node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpLogOn() since BeforeChildrenStat
            //is the closer ancestor with implementations.
            BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenStat, which keeps the statement-level after-children
        /// behaviour for this kind.
        /// </summary>
        [DelegateRequest(2, 435, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpLogOn 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpLogOn(TdsTPumpLogOn node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpLogOn() since AfterChildrenStat
            //is the closer ancestor with implementations.
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeStat. Any subclass logic on statement entry also runs for
        /// log-on nodes unless this hook is overridden.
        /// </summary>
        [DelegateRequest(2, 435, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpLogOn 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpLogOn(TdsTPumpLogOn node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpLogOn() since EnterNodeStat
            //is the closer ancestor with implementations.
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeStat. It mirrors the enter hook so that entry and exit go
        /// through the same ancestor.
        /// </summary>
        [DelegateRequest(2, 435, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpLogOn 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpLogOn(TdsTPumpLogOn node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpLogOn() since ExitNodeStat
            //is the closer ancestor with implementations.
            ExitNodeStat(node, ctx);
        }
        #endregion

        #region TdsTPumpLogTable


        /// <summary>
        /// Log-table is routed through the statement handlers, not straight to the compound ones.
        /// An override of VisitStat reaches it too.
        /// </summary>
        [DelegateRequest(2, 436, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpLogTable 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpLogTable(TdsTPumpLogTable node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpLogTable() since VisitStat
            //is the closer ancestor with implementations.
            VisitStat(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenStat, which keeps it in line with the other
        /// statement-derived kinds.
        /// </summary>
        [DelegateRequest(2, 436, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpLogTable 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpLogTable(TdsTPumpLogTable node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpLogTable() since BeforeChildrenStat
            //is the closer ancestor with implementations.
            BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenStat.
        /// </summary>
        [DelegateRequest(2, 436, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpLogTable 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpLogTable(TdsTPumpLogTable node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpLogTable() since AfterChildrenStat
            //is the closer ancestor with implementations.
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeStat, so any statement-entry logic also applies here.
        /// </summary>
        [DelegateRequest(2, 436, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpLogTable 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpLogTable(TdsTPumpLogTable node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpLogTable() since EnterNodeStat
            //is the closer ancestor with implementations.
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeStat, pairing with the enter hook above.
        /// </summary>
        [DelegateRequest(2, 436, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpLogTable 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpLogTable(TdsTPumpLogTable node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpLogTable() since ExitNodeStat
            //is the closer ancestor with implementations.
            ExitNodeStat(node, ctx);
        }
        #endregion

        #region TdsTPumpMacroDB


        /// <summary>
        /// Unlike the log statements, this kind skips the statement handlers and goes straight to
        /// VisitCompound. An override of VisitStat does not reach it.
        /// </summary>
        [DelegateRequest(2, 437, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpMacroDB 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpMacroDB(TdsTPumpMacroDB node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpMacroDB() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards directly to BeforeChildrenCompound and bypasses BeforeChildrenStat.
        /// </summary>
        [DelegateRequest(2, 437, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpMacroDB 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpMacroDB(TdsTPumpMacroDB node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpMacroDB() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards directly to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 437, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpMacroDB 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpMacroDB(TdsTPumpMacroDB node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpMacroDB() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards directly to EnterNodeCompound. Statement-level entry logic is not applied.
        /// </summary>
        [DelegateRequest(2, 437, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpMacroDB 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpMacroDB(TdsTPumpMacroDB node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpMacroDB() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards directly to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 437, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpMacroDB 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpMacroDB(TdsTPumpMacroDB node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpMacroDB() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpNoAtomicUpsert


        /// <summary>
        /// This kind goes straight to the compound handlers, not through VisitStat.
        /// </summary>
        [DelegateRequest(2, 438, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpNoAtomicUpsert 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpNoAtomicUpsert(TdsTPumpNoAtomicUpsert node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpNoAtomicUpsert() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound without the statement layer.
        /// </summary>
        [DelegateRequest(2, 438, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpNoAtomicUpsert 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpNoAtomicUpsert(TdsTPumpNoAtomicUpsert node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpNoAtomicUpsert() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 438, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpNoAtomicUpsert 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpNoAtomicUpsert(TdsTPumpNoAtomicUpsert node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpNoAtomicUpsert() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 438, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpNoAtomicUpsert 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpNoAtomicUpsert(TdsTPumpNoAtomicUpsert node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpNoAtomicUpsert() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 438, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpNoAtomicUpsert 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpNoAtomicUpsert(TdsTPumpNoAtomicUpsert node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpNoAtomicUpsert() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpNoMonitor


        /// <summary>
        /// This kind is handled as a compound node, so statement-level overrides skip it.
        /// </summary>
        [DelegateRequest(2, 439, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpNoMonitor 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpNoMonitor(TdsTPumpNoMonitor node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpNoMonitor() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 439, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpNoMonitor 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpNoMonitor(TdsTPumpNoMonitor node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpNoMonitor() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 439, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpNoMonitor 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpNoMonitor(TdsTPumpNoMonitor node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpNoMonitor() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 439, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpNoMonitor 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpNoMonitor(TdsTPumpNoMonitor node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpNoMonitor() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 439, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpNoMonitor 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpNoMonitor(TdsTPumpNoMonitor node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpNoMonitor() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpNullIf


        /// <summary>
        /// Null-if goes through the statement handlers like the log statements, not straight to the
        /// compound ones as most settings here do.
        /// </summary>
        [DelegateRequest(2, 440, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpNullIf 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpNullIf(TdsTPumpNullIf node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpNullIf() since VisitStat
            //is the closer ancestor with implementations.
            VisitStat(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenStat.
        /// </summary>
        [DelegateRequest(2, 440, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpNullIf 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpNullIf(TdsTPumpNullIf node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpNullIf() since BeforeChildrenStat
            //is the closer ancestor with implementations.
            BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenStat.
        /// </summary>
        [DelegateRequest(2, 440, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpNullIf 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpNullIf(TdsTPumpNullIf node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpNullIf() since AfterChildrenStat
            //is the closer ancestor with implementations.
            AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeStat, so statement-entry logic applies to this kind.
        /// </summary>
        [DelegateRequest(2, 440, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpNullIf 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpNullIf(TdsTPumpNullIf node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpNullIf() since EnterNodeStat
            //is the closer ancestor with implementations.
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeStat.
        /// </summary>
        [DelegateRequest(2, 440, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpNullIf 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpNullIf(TdsTPumpNullIf node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpNullIf() since ExitNodeStat
            //is the closer ancestor with implementations.
            ExitNodeStat(node, ctx);
        }
        #endregion

        #region TdsTPumpPack


        /// <summary>
        /// This goes straight to the compound handlers, bypassing VisitStat.
        /// </summary>
        [DelegateRequest(2, 441, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpPack 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpPack(TdsTPumpPack node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpPack() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 441, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpPack 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpPack(TdsTPumpPack node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpPack() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 441, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpPack 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpPack(TdsTPumpPack node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpPack() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 441, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpPack 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpPack(TdsTPumpPack node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpPack() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 441, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpPack 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpPack(TdsTPumpPack node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpPack() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpPackMaximum


        /// <summary>
        /// This is handled as a compound node by default, the same as the pack setting above it.
        /// </summary>
        [DelegateRequest(2, 442, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpPackMaximum 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpPackMaximum(TdsTPumpPackMaximum node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpPackMaximum() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 442, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpPackMaximum 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpPackMaximum(TdsTPumpPackMaximum node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpPackMaximum() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 442, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpPackMaximum 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpPackMaximum(TdsTPumpPackMaximum node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpPackMaximum() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 442, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpPackMaximum 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpPackMaximum(TdsTPumpPackMaximum node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpPackMaximum() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 442, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpPackMaximum 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpPackMaximum(TdsTPumpPackMaximum node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpPackMaximum() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpRate


        /// <summary>
        /// This goes straight to VisitCompound. An override of VisitStat does not affect it.
        /// </summary>
        [DelegateRequest(2, 443, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpRate 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpRate(TdsTPumpRate node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpRate() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 443, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpRate 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpRate(TdsTPumpRate node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpRate() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 443, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpRate 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpRate(TdsTPumpRate node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpRate() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 443, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpRate 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpRate(TdsTPumpRate node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpRate() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 443, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpRate 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpRate(TdsTPumpRate node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpRate() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpRetryTimes


        /// <summary>
        /// This is handled as a compound node by default.
        /// </summary>
        [DelegateRequest(2, 444, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpRetryTimes 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpRetryTimes(TdsTPumpRetryTimes node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpRetryTimes() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 444, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpRetryTimes 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpRetryTimes(TdsTPumpRetryTimes node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpRetryTimes() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 444, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpRetryTimes 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpRetryTimes(TdsTPumpRetryTimes node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpRetryTimes() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 444, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpRetryTimes 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpRetryTimes(TdsTPumpRetryTimes node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpRetryTimes() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 444, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpRetryTimes 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpRetryTimes(TdsTPumpRetryTimes node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpRetryTimes() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpRobust


        /// <summary>
        /// This goes straight to the compound handlers.
        /// </summary>
        [DelegateRequest(2, 445, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpRobust 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpRobust(TdsTPumpRobust node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpRobust() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 445, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpRobust 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpRobust(TdsTPumpRobust node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpRobust() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 445, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpRobust 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpRobust(TdsTPumpRobust node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpRobust() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 445, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpRobust 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpRobust(TdsTPumpRobust node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpRobust() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 445, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpRobust 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpRobust(TdsTPumpRobust node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpRobust() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpSerialize


        /// <summary>
        /// This is handled as a compound node by default, bypassing the statement handlers.
        /// </summary>
        [DelegateRequest(2, 446, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpSerialize 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpSerialize(TdsTPumpSerialize node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpSerialize() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 446, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpSerialize 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpSerialize(TdsTPumpSerialize node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpSerialize() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 446, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpSerialize 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpSerialize(TdsTPumpSerialize node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpSerialize() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 446, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpSerialize 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpSerialize(TdsTPumpSerialize node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpSerialize() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 446, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpSerialize 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpSerialize(TdsTPumpSerialize node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpSerialize() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpSleep


        /// <summary>
        /// This goes straight to VisitCompound.
        /// </summary>
        [DelegateRequest(2, 447, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpSleep 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpSleep(TdsTPumpSleep node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpSleep() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 447, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpSleep 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpSleep(TdsTPumpSleep node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpSleep() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 447, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpSleep 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpSleep(TdsTPumpSleep node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpSleep() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 447, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpSleep 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpSleep(TdsTPumpSleep node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpSleep() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 447, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpSleep 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpSleep(TdsTPumpSleep node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpSleep() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTPumpTenacity


        /// <summary>
        /// This is handled as a compound node by default.
        /// </summary>
        [DelegateRequest(2, 448, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTPumpTenacity 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTPumpTenacity(TdsTPumpTenacity node, TContext ctx)
        {
            //Safe default semantics for VisitTPumpTenacity() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 448, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTPumpTenacity 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTPumpTenacity(TdsTPumpTenacity node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTPumpTenacity() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 448, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTPumpTenacity 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTPumpTenacity(TdsTPumpTenacity node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTPumpTenacity() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 448, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTPumpTenacity 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTPumpTenacity(TdsTPumpTenacity node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTPumpTenacity() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 448, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTPumpTenacity 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTPumpTenacity(TdsTPumpTenacity node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTPumpTenacity() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsTpumpUnit


        /// <summary>
        /// This unit node falls back to the unit handlers, not to the statement or compound ones.
        /// Overrides of VisitStat or VisitCompound do not reach it.
        /// </summary>
        [DelegateRequest(2, 449, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitTpumpUnit 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitTpumpUnit(TdsTpumpUnit node, TContext ctx)
        {
            //Safe default semantics for VisitTpumpUnit() since VisitUnit
            //is the closer ancestor with implementations.
            VisitUnit(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenUnit.
        /// </summary>
        [DelegateRequest(2, 449, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenTpumpUnit 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenTpumpUnit(TdsTpumpUnit node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenTpumpUnit() since BeforeChildrenUnit
            //is the closer ancestor with implementations.
            BeforeChildrenUnit(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenUnit.
        /// </summary>
        [DelegateRequest(2, 449, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenTpumpUnit 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenTpumpUnit(TdsTpumpUnit node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenTpumpUnit() since AfterChildrenUnit
            //is the closer ancestor with implementations.
            AfterChildrenUnit(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeUnit.
        /// </summary>
        [DelegateRequest(2, 449, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeTpumpUnit 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeTpumpUnit(TdsTpumpUnit node, TContext ctx)
        {
            //Safe default semantics for EnterNodeTpumpUnit() since EnterNodeUnit
            //is the closer ancestor with implementations.
            EnterNodeUnit(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeUnit.
        /// </summary>
        [DelegateRequest(2, 449, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeTpumpUnit 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeTpumpUnit(TdsTpumpUnit node, TContext ctx)
        {
            //Safe default semantics for ExitNodeTpumpUnit() since ExitNodeUnit
            //is the closer ancestor with implementations.
            ExitNodeUnit(node, ctx);
        }
        #endregion

        #region TdsExport


        /// <summary>
        /// Export falls back to the StatWithPoint handlers, a different chain from the one behind
        /// VisitStat here. Overriding VisitStat therefore does not change how export nodes are
        /// handled.
        /// </summary>
        [DelegateRequest(2, 498, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitExport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitExport(TdsExport node, TContext ctx)
        {
            //Safe default semantics for VisitExport() since VisitStatWithPoint
            //is the closer ancestor with implementations.
            VisitStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 498, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenExport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenExport(TdsExport node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenExport() since BeforeChildrenStatWithPoint
            //is the closer ancestor with implementations.
            BeforeChildrenStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 498, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenExport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenExport(TdsExport node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenExport() since AfterChildrenStatWithPoint
            //is the closer ancestor with implementations.
            AfterChildrenStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 498, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeExport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeExport(TdsExport node, TContext ctx)
        {
            //Safe default semantics for EnterNodeExport() since EnterNodeStatWithPoint
            //is the closer ancestor with implementations.
            EnterNodeStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 498, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeExport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeExport(TdsExport node, TContext ctx)
        {
            //Safe default semantics for ExitNodeExport() since ExitNodeStatWithPoint
            //is the closer ancestor with implementations.
            ExitNodeStatWithPoint(node, ctx);
        }
        #endregion

        #region TdsImport


        /// <summary>
        /// Import shares export's fallback chain through StatWithPoint. A change there affects both
        /// kinds.
        /// </summary>
        [DelegateRequest(2, 499, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitImport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitImport(TdsImport node, TContext ctx)
        {
            //Safe default semantics for VisitImport() since VisitStatWithPoint
            //is the closer ancestor with implementations.
            VisitStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 499, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenImport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenImport(TdsImport node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenImport() since BeforeChildrenStatWithPoint
            //is the closer ancestor with implementations.
            BeforeChildrenStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 499, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenImport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenImport(TdsImport node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenImport() since AfterChildrenStatWithPoint
            //is the closer ancestor with implementations.
            AfterChildrenStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 499, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeImport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeImport(TdsImport node, TContext ctx)
        {
            //Safe default semantics for EnterNodeImport() since EnterNodeStatWithPoint
            //is the closer ancestor with implementations.
            EnterNodeStatWithPoint(node, ctx);
        }

        /// <summary>
        /// This forwards to ExitNodeStatWithPoint.
        /// </summary>
        [DelegateRequest(2, 499, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeImport 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeImport(TdsImport node, TContext ctx)
        {
            //Safe default semantics for ExitNodeImport() since ExitNodeStatWithPoint
            //is the closer ancestor with implementations.
            ExitNodeStatWithPoint(node, ctx);
        }
        #endregion

        #region TdsStat


        /// <summary>
        /// VisitStat is itself a fallback target: the log-off, log-on, log-table and null-if hooks
        /// in this file all forward to it, so an override here changes those kinds too unless they
        /// are overridden themselves. Its default passes the node on to VisitCompound.
        /// </summary>
        [DelegateRequest(2, 500, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitStat 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitStat(TdsStat node, TContext ctx)
        {
            //Safe default semantics for VisitStat() since VisitCompound
            //is the closer ancestor with implementations.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildrenStat forwards to BeforeChildrenCompound. It is in turn the default for the
        /// statement-derived kinds above, so behaviour added here spreads to them.
        /// </summary>
        [DelegateRequest(2, 500, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenStat 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenStat(TdsStat node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenStat() since BeforeChildrenCompound
            //is the closer ancestor with implementations.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildrenStat is the shared after-children fallback for the statement-derived kinds.
        /// Its default ends in AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 500, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenStat 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenStat(TdsStat node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenStat() since AfterChildrenCompound
            //is the closer ancestor with implementations.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNodeStat is reached both for plain statement nodes and, through their defaults, for
        /// the log-off, log-on, log-table and null-if nodes. Code placed here runs for all of them.
        /// </summary>
        [DelegateRequest(2, 500, VisitorRequest.EnterNode)]
        /// <summary>
        /// Default implementation of EnterNodeStat 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void EnterNodeStat(TdsStat node, TContext ctx)
        {
            //Safe default semantics for EnterNodeStat() since EnterNodeCompound
            //is the closer ancestor with implementations.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNodeStat is the shared exit fallback for the same statement-derived kinds.
        /// Overriding it affects every one of them that keeps its default exit hook.
        /// </summary>
        [DelegateRequest(2, 500, VisitorRequest.ExitNode)]
        /// <summary>
        /// Default implementation of ExitNodeStat 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void ExitNodeStat(TdsStat node, TContext ctx)
        {
            //Safe default semantics for ExitNodeStat() since ExitNodeCompound
            //is the closer ancestor with implementations.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region TdsStatWithOnOrOFF


        /// <summary>
        /// This kind falls back to the StatWithSet handlers. Only the Visit, BeforeChildren and
        /// AfterChildren hooks are declared for it in this class.
        /// </summary>
        [DelegateRequest(2, 501, VisitorRequest.Visit)]
        /// <summary>
        /// Default implementation of VisitStatWithOnOrOFF 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void VisitStatWithOnOrOFF(TdsStatWithOnOrOFF node, TContext ctx)
        {
            //Safe default semantics for VisitStatWithOnOrOFF() since VisitStatWithSet
            //is the closer ancestor with implementations.
            VisitStatWithSet(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenStatWithSet.
        /// </summary>
        [DelegateRequest(2, 501, VisitorRequest.BeforeChildren)]
        /// <summary>
        /// Default implementation of BeforeChildrenStatWithOnOrOFF 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void BeforeChildrenStatWithOnOrOFF(TdsStatWithOnOrOFF node, TContext ctx)
        {
            //Safe default semantics for BeforeChildrenStatWithOnOrOFF() since BeforeChildrenStatWithSet
            //is the closer ancestor with implementations.
            BeforeChildrenStatWithSet(node, ctx);
        }

        /// <summary>
        /// This forwards to AfterChildrenStatWithSet.
        /// </summary>
        [DelegateRequest(2, 501, VisitorRequest.AfterChildren)]
        /// <summary>
        /// Default implementation of AfterChildrenStatWithOnOrOFF 
        /// </summary>
        /// <param name="node">The node to be visited.</param>
        protected virtual void AfterChildrenStatWithOnOrOFF(TdsStatWithOnOrOFF node, TContext ctx)
        {
            //Safe default semantics for AfterChildrenStatWithOnOrOFF() since AfterChildrenStatWithSet
            //is the closer ancestor with implementations.
            AfterChildrenStatWithSet(node, ctx);
        }
        #endregion
    }
}
