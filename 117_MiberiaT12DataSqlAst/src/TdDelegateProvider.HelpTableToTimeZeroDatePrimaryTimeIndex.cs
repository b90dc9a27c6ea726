/*
 * Supplies per-phase visitor handlers for a range of AST node types, such as help statements,
 * index and primary-time-index clauses, implicit concatenation and include keywords. Each handler
 * carries a DelegateRequest attribute that pairs a number with one visitor phase: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. Each handler passes the node and the
 * context unchanged to the same phase's handler for a broader node kind, such as Stat, Compound,
 * Expr, IncludeOrExcludeKeyword, IndexDefinition or BaseOrPrimaryIndex. Because every handler is
 * virtual, a derived provider can override one phase for one node type and let every other node
 * fall through to the broader handler.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// All handlers for TdHelpTable share the number 511, and only the phase differs. A group
        /// of handlers for one node type keeps one number across its phases, and each node type
        /// here has its own number.
        /// </summary>
        [DelegateRequest(511, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpTable(TdHelpTable node, TContext ctx)
        {
           // Forwarding to the Stat handler means TdHelpTable gets the same after-children
           // treatment as any other statement. An override that does not call this, or base, drops
           // that shared handling for help-table nodes only.
           AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// Entering a TdHelpTable node is handled exactly as entering a generic statement.
        /// </summary>
        [DelegateRequest(511, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpTable(TdHelpTable node, TContext ctx)
        {
           // Both the node and ctx go through unchanged, so anything the Stat handler records in
           // the context is also recorded for help-table nodes.
           EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// The exit phase also routes to the Stat handler, matching the enter phase above. An
        /// override of just one of the two would make help tables handled asymmetrically on the way
        /// in and out.
        /// </summary>
        [DelegateRequest(511, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpTable(TdHelpTable node, TContext ctx)
        {
           ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// TdHelpVolatileTable uses its own number, 512, but its handlers route to Stat just like
        /// TdHelpTable's, so by default the two help statements behave alike.
        /// </summary>
        [DelegateRequest(512, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitHelpVolatileTable(TdHelpVolatileTable node, TContext ctx)
        {
           // With no override, visiting a help-volatile-table node is the same as visiting any
           // statement.
           VisitStat(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for this node maps to BeforeChildrenStat. Customising it here affects
        /// only TdHelpVolatileTable and leaves TdHelpTable alone.
        /// </summary>
        [DelegateRequest(512, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpVolatileTable(TdHelpVolatileTable node, TContext ctx)
        {
           BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// AfterChildren phase for help-volatile-table nodes, delegated to the statement handler.
        /// </summary>
        [DelegateRequest(512, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpVolatileTable(TdHelpVolatileTable node, TContext ctx)
        {
           AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// EnterNode phase for help-volatile-table nodes, delegated to the statement handler.
        /// </summary>
        [DelegateRequest(512, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpVolatileTable(TdHelpVolatileTable node, TContext ctx)
        {
           EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// ExitNode phase for help-volatile-table nodes. Keep it paired with EnterNode if either is
        /// overridden.
        /// </summary>
        [DelegateRequest(512, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpVolatileTable(TdHelpVolatileTable node, TContext ctx)
        {
           ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// TdIdentOrNotNamed is treated as a plain compound node under number 513. No handler here
        /// inspects its identifier or unnamed state, so any such distinction must come from an
        /// override.
        /// </summary>
        [DelegateRequest(513, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIdentOrNotNamed(TdIdentOrNotNamed node, TContext ctx)
        {
           // Routing to VisitCompound means a change to the Compound handlers reaches this node
           // type, along with every other type in this class that routes to Compound.
           VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for TdIdentOrNotNamed follows the compound default.
        /// </summary>
        [DelegateRequest(513, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdentOrNotNamed(TdIdentOrNotNamed node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for TdIdentOrNotNamed follows the compound default.
        /// </summary>
        [DelegateRequest(513, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdentOrNotNamed(TdIdentOrNotNamed node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for TdIdentOrNotNamed follows the compound default.
        /// </summary>
        [DelegateRequest(513, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdentOrNotNamed(TdIdentOrNotNamed node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for TdIdentOrNotNamed follows the compound default.
        /// </summary>
        [DelegateRequest(513, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdentOrNotNamed(TdIdentOrNotNamed node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdImplicitConcatenation, number 514, is the only type here that routes to the Expr
        /// handlers, so expression-level processing applies to it and statement or compound
        /// processing does not.
        /// </summary>
        [DelegateRequest(514, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitImplicitConcatenation(TdImplicitConcatenation node, TContext ctx)
        {
           // Calling VisitExpr keeps implicit concatenation indistinguishable from any other
           // expression unless this method is overridden.
           VisitExpr(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for implicit concatenation uses the expression handler for the same
        /// phase.
        /// </summary>
        [DelegateRequest(514, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImplicitConcatenation(TdImplicitConcatenation node, TContext ctx)
        {
           BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// AfterChildren for implicit concatenation uses the expression handler for the same phase.
        /// </summary>
        [DelegateRequest(514, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImplicitConcatenation(TdImplicitConcatenation node, TContext ctx)
        {
           AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// EnterNode for implicit concatenation uses the expression handler.
        /// </summary>
        [DelegateRequest(514, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImplicitConcatenation(TdImplicitConcatenation node, TContext ctx)
        {
           EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// ExitNode for implicit concatenation uses the expression handler.
        /// </summary>
        [DelegateRequest(514, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImplicitConcatenation(TdImplicitConcatenation node, TContext ctx)
        {
           ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdIncludeKeyword, number 515, routes to the IncludeOrExcludeKeyword handlers, which sit
        /// between this node and any more general handling. Overriding those shared handlers
        /// affects this keyword and any other node that routes through them.
        /// </summary>
        [DelegateRequest(515, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIncludeKeyword(TdIncludeKeyword node, TContext ctx)
        {
           // Visit phase for the include keyword goes to the include-or-exclude handler.
           VisitIncludeOrExcludeKeyword(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for the include keyword goes to the include-or-exclude handler.
        /// </summary>
        [DelegateRequest(515, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeKeyword(TdIncludeKeyword node, TContext ctx)
        {
           BeforeChildrenIncludeOrExcludeKeyword(node, ctx);
        }

        /// <summary>
        /// AfterChildren for the include keyword goes to the include-or-exclude handler.
        /// </summary>
        [DelegateRequest(515, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeKeyword(TdIncludeKeyword node, TContext ctx)
        {
           AfterChildrenIncludeOrExcludeKeyword(node, ctx);
        }

        /// <summary>
        /// EnterNode for the include keyword goes to the include-or-exclude handler.
        /// </summary>
        [DelegateRequest(515, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeKeyword(TdIncludeKeyword node, TContext ctx)
        {
           EnterNodeIncludeOrExcludeKeyword(node, ctx);
        }

        /// <summary>
        /// ExitNode for the include keyword goes to the include-or-exclude handler.
        /// </summary>
        [DelegateRequest(515, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeKeyword(TdIncludeKeyword node, TContext ctx)
        {
           ExitNodeIncludeOrExcludeKeyword(node, ctx);
        }

        /// <summary>
        /// TdIndent, number 516, is another compound node. Every phase below forwards to the
        /// matching Compound handler.
        /// </summary>
        [DelegateRequest(516, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIndent(TdIndent node, TContext ctx)
        {
           // By default, visiting a TdIndent node is the same as visiting a generic compound node.
           VisitCompound(node, ctx);
        }

        [DelegateRequest(516, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndent(TdIndent node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for TdIndent maps to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(516, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndent(TdIndent node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(516, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndent(TdIndent node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for TdIndent maps to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(516, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndent(TdIndent node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdColumnsPrimaryTimeIndex, number 517, routes to Compound, not to IndexDefinition.
        /// Overriding the IndexDefinition handlers therefore does not reach this node, even though
        /// TdPrimaryTimeIndex below does route there.
        /// </summary>
        [DelegateRequest(517, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitColumnsPrimaryTimeIndex(TdColumnsPrimaryTimeIndex node, TContext ctx)
        {
           // Compound-level visit for the columns part of a primary time index.
           VisitCompound(node, ctx);
        }

        [DelegateRequest(517, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnsPrimaryTimeIndex(TdColumnsPrimaryTimeIndex node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for the columns part uses the compound default.
        /// </summary>
        [DelegateRequest(517, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnsPrimaryTimeIndex(TdColumnsPrimaryTimeIndex node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(517, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnsPrimaryTimeIndex(TdColumnsPrimaryTimeIndex node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for the columns part uses the compound default.
        /// </summary>
        [DelegateRequest(517, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnsPrimaryTimeIndex(TdColumnsPrimaryTimeIndex node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdDropIndexDefinition, number 518, routes straight to the IndexDefinition handlers. It
        /// shares that default with TdNoPrimaryIndex and TdPrimaryTimeIndex.
        /// </summary>
        [DelegateRequest(518, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropIndexDefinition(TdDropIndexDefinition node, TContext ctx)
        {
           // Visit for a drop-index definition runs the generic index-definition visit.
           VisitIndexDefinition(node, ctx);
        }

        [DelegateRequest(518, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropIndexDefinition(TdDropIndexDefinition node, TContext ctx)
        {
           BeforeChildrenIndexDefinition(node, ctx);
        }

        /// <summary>
        /// AfterChildren for a drop-index definition runs the generic index-definition handler.
        /// </summary>
        [DelegateRequest(518, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropIndexDefinition(TdDropIndexDefinition node, TContext ctx)
        {
           AfterChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(518, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropIndexDefinition(TdDropIndexDefinition node, TContext ctx)
        {
           EnterNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// ExitNode for a drop-index definition runs the generic index-definition handler.
        /// </summary>
        [DelegateRequest(518, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropIndexDefinition(TdDropIndexDefinition node, TContext ctx)
        {
           ExitNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// TdIndex, number 519, routes to BaseOrPrimaryIndex rather than directly to
        /// IndexDefinition. An override of the BaseOrPrimaryIndex handlers therefore reaches
        /// TdIndex, TdPrimaryAMP and TdPrimaryIndex together.
        /// </summary>
        [DelegateRequest(519, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIndex(TdIndex node, TContext ctx)
        {
           // Visit for TdIndex uses the base-or-primary-index handler.
           VisitBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(519, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndex(TdIndex node, TContext ctx)
        {
           BeforeChildrenBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// AfterChildren for TdIndex uses the base-or-primary-index handler.
        /// </summary>
        [DelegateRequest(519, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndex(TdIndex node, TContext ctx)
        {
           AfterChildrenBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(519, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndex(TdIndex node, TContext ctx)
        {
           EnterNodeBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// ExitNode for TdIndex uses the base-or-primary-index handler.
        /// </summary>
        [DelegateRequest(519, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndex(TdIndex node, TContext ctx)
        {
           ExitNodeBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// TdNoPrimaryIndex, number 520, uses the IndexDefinition handlers. From the handlers'
        /// point of view it is an index definition, even though it asserts that no primary index
        /// exists.
        /// </summary>
        [DelegateRequest(520, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNoPrimaryIndex(TdNoPrimaryIndex node, TContext ctx)
        {
           // Visit for TdNoPrimaryIndex falls through to the index-definition visit.
           VisitIndexDefinition(node, ctx);
        }

        [DelegateRequest(520, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoPrimaryIndex(TdNoPrimaryIndex node, TContext ctx)
        {
           BeforeChildrenIndexDefinition(node, ctx);
        }

        /// <summary>
        /// AfterChildren for TdNoPrimaryIndex falls through to the index-definition handler.
        /// </summary>
        [DelegateRequest(520, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoPrimaryIndex(TdNoPrimaryIndex node, TContext ctx)
        {
           AfterChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(520, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoPrimaryIndex(TdNoPrimaryIndex node, TContext ctx)
        {
           EnterNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// ExitNode for TdNoPrimaryIndex falls through to the index-definition handler.
        /// </summary>
        [DelegateRequest(520, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoPrimaryIndex(TdNoPrimaryIndex node, TContext ctx)
        {
           ExitNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// TdPrimaryAMP, number 521, shares the BaseOrPrimaryIndex route with TdIndex and
        /// TdPrimaryIndex.
        /// </summary>
        [DelegateRequest(521, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrimaryAMP(TdPrimaryAMP node, TContext ctx)
        {
           // Visit for TdPrimaryAMP uses the base-or-primary-index handler.
           VisitBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(521, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrimaryAMP(TdPrimaryAMP node, TContext ctx)
        {
           BeforeChildrenBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(521, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrimaryAMP(TdPrimaryAMP node, TContext ctx)
        {
           AfterChildrenBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(521, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrimaryAMP(TdPrimaryAMP node, TContext ctx)
        {
           EnterNodeBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// ExitNode for TdPrimaryAMP uses the base-or-primary-index handler.
        /// </summary>
        [DelegateRequest(521, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrimaryAMP(TdPrimaryAMP node, TContext ctx)
        {
           ExitNodeBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// TdPrimaryIndex, number 522, goes through BaseOrPrimaryIndex, while TdPrimaryTimeIndex
        /// below goes to IndexDefinition. The two primary-index kinds therefore reach different
        /// handler chains by default.
        /// </summary>
        [DelegateRequest(522, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrimaryIndex(TdPrimaryIndex node, TContext ctx)
        {
           // Visit for TdPrimaryIndex uses the base-or-primary-index handler.
           VisitBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(522, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrimaryIndex(TdPrimaryIndex node, TContext ctx)
        {
           BeforeChildrenBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(522, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrimaryIndex(TdPrimaryIndex node, TContext ctx)
        {
           AfterChildrenBaseOrPrimaryIndex(node, ctx);
        }

        [DelegateRequest(522, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrimaryIndex(TdPrimaryIndex node, TContext ctx)
        {
           EnterNodeBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// ExitNode for TdPrimaryIndex uses the base-or-primary-index handler.
        /// </summary>
        [DelegateRequest(522, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrimaryIndex(TdPrimaryIndex node, TContext ctx)
        {
           ExitNodeBaseOrPrimaryIndex(node, ctx);
        }

        /// <summary>
        /// TdPrimaryTimeIndex, number 523, routes to IndexDefinition. Its sub-clauses (columns,
        /// time bucket, time code, time series, time zero date) each route to Compound instead.
        /// </summary>
        [DelegateRequest(523, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPrimaryTimeIndex(TdPrimaryTimeIndex node, TContext ctx)
        {
           // Visit for the primary time index as a whole runs the index-definition visit.
           VisitIndexDefinition(node, ctx);
        }

        [DelegateRequest(523, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrimaryTimeIndex(TdPrimaryTimeIndex node, TContext ctx)
        {
           BeforeChildrenIndexDefinition(node, ctx);
        }

        /// <summary>
        /// AfterChildren for the primary time index as a whole runs the index-definition handler.
        /// </summary>
        [DelegateRequest(523, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrimaryTimeIndex(TdPrimaryTimeIndex node, TContext ctx)
        {
           AfterChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(523, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrimaryTimeIndex(TdPrimaryTimeIndex node, TContext ctx)
        {
           EnterNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// ExitNode for the primary time index as a whole runs the index-definition handler.
        /// </summary>
        [DelegateRequest(523, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrimaryTimeIndex(TdPrimaryTimeIndex node, TContext ctx)
        {
           ExitNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// TdTimeBucketPrimaryTimeIndex, number 524, is a compound sub-clause of the primary time
        /// index.
        /// </summary>
        [DelegateRequest(524, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimeBucketPrimaryTimeIndex(TdTimeBucketPrimaryTimeIndex node, TContext ctx)
        {
           // Compound-level visit for the time-bucket part.
           VisitCompound(node, ctx);
        }

        [DelegateRequest(524, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeBucketPrimaryTimeIndex(TdTimeBucketPrimaryTimeIndex node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(524, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeBucketPrimaryTimeIndex(TdTimeBucketPrimaryTimeIndex node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(524, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeBucketPrimaryTimeIndex(TdTimeBucketPrimaryTimeIndex node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for the time-bucket part uses the compound default.
        /// </summary>
        [DelegateRequest(524, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeBucketPrimaryTimeIndex(TdTimeBucketPrimaryTimeIndex node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdTimeCodePrimaryTimeIndex, number 525, uses the Compound handlers for every phase here.
        /// </summary>
        [DelegateRequest(525, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimeCodePrimaryTimeIndex(TdTimeCodePrimaryTimeIndex node, TContext ctx)
        {
           // Compound-level visit for the time-code part.
           VisitCompound(node, ctx);
        }

        [DelegateRequest(525, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeCodePrimaryTimeIndex(TdTimeCodePrimaryTimeIndex node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(525, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeCodePrimaryTimeIndex(TdTimeCodePrimaryTimeIndex node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(525, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeCodePrimaryTimeIndex(TdTimeCodePrimaryTimeIndex node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for the time-code part uses the compound default.
        /// </summary>
        [DelegateRequest(525, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeCodePrimaryTimeIndex(TdTimeCodePrimaryTimeIndex node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdTimeSeriesPrimaryTimeIndex, number 526, uses the Compound handlers for every phase
        /// here.
        /// </summary>
        [DelegateRequest(526, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimeSeriesPrimaryTimeIndex(TdTimeSeriesPrimaryTimeIndex node, TContext ctx)
        {
           // Compound-level visit for the time-series part.
           VisitCompound(node, ctx);
        }

        [DelegateRequest(526, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeSeriesPrimaryTimeIndex(TdTimeSeriesPrimaryTimeIndex node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(526, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeSeriesPrimaryTimeIndex(TdTimeSeriesPrimaryTimeIndex node, TContext ctx)
        {
           AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(526, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeSeriesPrimaryTimeIndex(TdTimeSeriesPrimaryTimeIndex node, TContext ctx)
        {
           EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for the time-series part uses the compound default.
        /// </summary>
        [DelegateRequest(526, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeSeriesPrimaryTimeIndex(TdTimeSeriesPrimaryTimeIndex node, TContext ctx)
        {
           ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdTimeZeroDatePrimaryTimeIndex, number 527, follows the same compound routing as the
        /// other primary-time-index sub-clauses.
        /// </summary>
        [DelegateRequest(527, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimeZeroDatePrimaryTimeIndex(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx)
        {
           // Visit for the time-zero-date part uses the compound default, and ctx passes through
           // unchanged.
           VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for TdTimeZeroDatePrimaryTimeIndex maps to BeforeChildrenCompound, the
        /// last handler in this class.
        /// </summary>
        [DelegateRequest(527, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZeroDatePrimaryTimeIndex(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx)
        {
           BeforeChildrenCompound(node, ctx);
        }
    }
}
