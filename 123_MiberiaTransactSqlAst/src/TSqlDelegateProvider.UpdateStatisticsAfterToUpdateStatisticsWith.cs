/*
 * Routes visitor callbacks for three T-SQL UPDATE STATISTICS node types to the base provider's
 * shared compound-node handlers. Each method carries a DelegateRequest attribute naming one
 * visitor phase: Visit, EnterNode, BeforeChildren, AfterChildren or ExitNode. It forwards the node
 * and context to the Compound method for that phase. These nodes therefore get the same treatment
 * as any other compound node unless a subclass overrides a handler. Handlers of one node type
 * share the same number pair in the attribute, and each node type's pair differs from the others.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The value 642 links these handlers to TSqlUpdateStatisticsAfterName, and only the phase
        /// argument tells them apart.
        /// </summary>
        [DelegateRequest(1, 642, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateStatisticsAfterName(TSqlUpdateStatisticsAfterName node, TContext ctx)
        {
            // This call keeps the generic compound behaviour, so an override that leaves it out
            // loses that behaviour for this node type.
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 642, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateStatisticsAfterName(TSqlUpdateStatisticsAfterName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 642, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateStatisticsAfterName(TSqlUpdateStatisticsAfterName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 642, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateStatisticsAfterName(TSqlUpdateStatisticsAfterName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The value 643 groups the TSqlUpdateStatisticsWithOptions handlers, which start here with
        /// the Visit phase.
        /// </summary>
        [DelegateRequest(1, 643, VisitorRequest.Visit)]
        protected virtual void VisitUpdateStatisticsWithOptions(TSqlUpdateStatisticsWithOptions node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 643, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateStatisticsWithOptions(TSqlUpdateStatisticsWithOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 643, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateStatisticsWithOptions(TSqlUpdateStatisticsWithOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 643, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateStatisticsWithOptions(TSqlUpdateStatisticsWithOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 643, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateStatisticsWithOptions(TSqlUpdateStatisticsWithOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// TSqlUpdateStatisticsWithValue follows the same forwarding pattern under 644, with one
        /// handler for each visitor phase.
        /// </summary>
        [DelegateRequest(1, 644, VisitorRequest.Visit)]
        protected virtual void VisitUpdateStatisticsWithValue(TSqlUpdateStatisticsWithValue node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 644, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateStatisticsWithValue(TSqlUpdateStatisticsWithValue node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 644, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateStatisticsWithValue(TSqlUpdateStatisticsWithValue node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 644, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateStatisticsWithValue(TSqlUpdateStatisticsWithValue node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 644, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateStatisticsWithValue(TSqlUpdateStatisticsWithValue node, TContext ctx)
        {
            // ExitNode is the last phase handled for this node, and like the others it only
            // delegates, passing ctx straight through.
            ExitNodeCompound(node, ctx);
        }
    }
}
