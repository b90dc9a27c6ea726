/*
 * Supplies overridable per-node-type hooks for a PostgreSQL syntax tree visitor, with one method
 * per node type and visitor phase, each tagged with a DelegateRequest attribute naming that
 * VisitorRequest phase. No hook does any work of its own: each forwards the node and the context
 * to the hook of the same phase for a broader node kind, such as a compound node, a table option,
 * index parameters, a subquery clause, a partition bound spec, a for-values-or-default node or a
 * table-like clause option. A derived provider can override one specific hook to change only that
 * node type, or override the broader hook to change every node type routed into it. The context is
 * passed through unchanged, so any state a traversal shares lives in TContext and in whatever the
 * broader hooks do with it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {                
        /// <summary>
        /// Ends handling of a partition-by element by handing it to the compound exit hook. The
        /// explicit cast to SqlCompound fixes the argument's compile-time type, so overload
        /// resolution binds to the ExitNodeCompound overload that takes SqlCompound.
        /// </summary>
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionByElement(PgPartitionByElement node, TContext ctx)
            => ExitNodeCompound((SqlCompound)node, ctx);

		/// <summary>
		/// Tablespace nodes are treated as plain compounds in all five phases. Overriding one of
		/// these methods changes only tablespace handling, while overriding the compound hook also
		/// changes every other node type here that forwards to it.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitTableSpace(PgTableSpace node, TContext ctx)
			=> VisitCompound((SqlCompound)node, ctx);

		/// <summary>
		/// When overriding, keep this hook consistent with its AfterChildren counterpart below.
		/// Whichever of the pair is not overridden still reaches the compound hook, so any paired
		/// work done there would run on only one side.
		/// </summary>
		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableSpace(PgTableSpace node, TContext ctx)
			=> BeforeChildrenCompound((SqlCompound)node, ctx);

		/// <summary>
		/// Counterpart of the BeforeChildren tablespace hook above; both cast to SqlCompound, so
		/// both bind to the same overload family.
		/// </summary>
		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableSpace(PgTableSpace node, TContext ctx)
			=> AfterChildrenCompound((SqlCompound)node, ctx);

		/// <summary>
		/// EnterNode and ExitNode form a second pair for the same node. Like the children pair,
		/// they route to the compound hooks under the same cast.
		/// </summary>
		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableSpace(PgTableSpace node, TContext ctx)
			=> EnterNodeCompound((SqlCompound)node, ctx);

		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableSpace(PgTableSpace node, TContext ctx)
			=> ExitNodeCompound((SqlCompound)node, ctx);

		/// <summary>
		/// Using nodes follow the same pattern as tablespace nodes: five phases, each with an
		/// explicit cast to SqlCompound before forwarding to the matching compound hook.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitUsing(PgUsing node, TContext ctx)
			=> VisitCompound((SqlCompound)node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsing(PgUsing node, TContext ctx)
			=> BeforeChildrenCompound((SqlCompound)node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsing(PgUsing node, TContext ctx)
			=> AfterChildrenCompound((SqlCompound)node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsing(PgUsing node, TContext ctx)
			=> EnterNodeCompound((SqlCompound)node, ctx);

		/// <summary>
		/// Closes the using-node pattern; an override here still leaves the other four phases of
		/// the same node going to the compound hooks.
		/// </summary>
		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsing(PgUsing node, TContext ctx)
			=> ExitNodeCompound((SqlCompound)node, ctx);

        /// <summary>
        /// PgWithClause forwards to the WithTableOption hooks without a cast, so the call compiles
        /// only if the node converts implicitly to that hook's parameter type. The WITH and WITHOUT
        /// clause kinds share one behaviour unless one of these methods is overridden.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitWithClause(PgWithClause node, TContext ctx)
            => VisitWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithClause(PgWithClause node, TContext ctx)
            => BeforeChildrenWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithClause(PgWithClause node, TContext ctx)
            => AfterChildrenWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithClause(PgWithClause node, TContext ctx)
            => EnterNodeWithTableOption(node, ctx);

        /// <summary>
        /// Exit hook for the with clause; it lands on the same ExitNodeWithTableOption that the
        /// without clause uses below.
        /// </summary>
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithClause(PgWithClause node, TContext ctx)
            => ExitNodeWithTableOption(node, ctx);

        /// <summary>
        /// The without clause reuses exactly the same WithTableOption hooks as the with clause. A
        /// handler that needs to tell the two apart must override here, or test the node's runtime
        /// type inside the shared hook.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitWithOutClause(PgWithOutClause node, TContext ctx)
            => VisitWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithOutClause(PgWithOutClause node, TContext ctx)
            => BeforeChildrenWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithOutClause(PgWithOutClause node, TContext ctx)
            => AfterChildrenWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithOutClause(PgWithOutClause node, TContext ctx)
            => EnterNodeWithTableOption(node, ctx);

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithOutClause(PgWithOutClause node, TContext ctx)
            => ExitNodeWithTableOption(node, ctx);

        /// <summary>
        /// Include, using and with index parameters all land on the IndexParameters hooks. An
        /// override of one of those shared hooks therefore affects all three node kinds at once.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitIncludeParameter(PgIncludeParameter node, TContext ctx)
            => VisitIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeParameter(PgIncludeParameter node, TContext ctx)
            => BeforeChildrenIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeParameter(PgIncludeParameter node, TContext ctx)
            => AfterChildrenIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeParameter(PgIncludeParameter node, TContext ctx)
            => EnterNodeIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeParameter(PgIncludeParameter node, TContext ctx)
            => ExitNodeIndexParameters(node, ctx);

        /// <summary>
        /// Same routing as the include parameter above, so a derived provider sees using parameters
        /// through the shared IndexParameters hooks unless it overrides these methods.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitUsingParameter(PgUsingParameter node, TContext ctx)
            => VisitIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingParameter(PgUsingParameter node, TContext ctx)
            => BeforeChildrenIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingParameter(PgUsingParameter node, TContext ctx)
            => AfterChildrenIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingParameter(PgUsingParameter node, TContext ctx)
            => EnterNodeIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingParameter(PgUsingParameter node, TContext ctx)
            => ExitNodeIndexParameters(node, ctx);

        /// <summary>
        /// Third and last node kind routed to the IndexParameters hooks in this set.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitWithParameter(PgWithParameter node, TContext ctx)
            => VisitIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithParameter(PgWithParameter node, TContext ctx)
            => BeforeChildrenIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithParameter(PgWithParameter node, TContext ctx)
            => AfterChildrenIndexParameters(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithParameter(PgWithParameter node, TContext ctx)
            => EnterNodeIndexParameters(node, ctx);

        /// <summary>
        /// Exit phase of the with parameter, forwarding to the shared index-parameters exit hook
        /// like its two siblings.
        /// </summary>
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithParameter(PgWithParameter node, TContext ctx)
            => ExitNodeIndexParameters(node, ctx);

		/// <summary>
		/// Subquery-based table content is handled as a subquery clause in all five phases, so
		/// behaviour defined for AsSubqueryClause applies here unchanged.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitAsSubqueryTableContent(PgAsSubqueryTableContent node, TContext ctx)
			=> VisitAsSubqueryClause(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAsSubqueryTableContent(PgAsSubqueryTableContent node, TContext ctx)
			=> BeforeChildrenAsSubqueryClause(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAsSubqueryTableContent(PgAsSubqueryTableContent node, TContext ctx)
			=> AfterChildrenAsSubqueryClause(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAsSubqueryTableContent(PgAsSubqueryTableContent node, TContext ctx)
			=> EnterNodeAsSubqueryClause(node, ctx);

		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAsSubqueryTableContent(PgAsSubqueryTableContent node, TContext ctx)
			=> ExitNodeAsSubqueryClause(node, ctx);

		/// <summary>
		/// Unlike the tablespace and using hooks, the bound expression is passed without a cast.
		/// Overload resolution then works from the static type PgBoundExpr, which must convert
		/// implicitly to a parameter type of a VisitCompound overload.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitBoundExpr(PgBoundExpr node, TContext ctx)
			=> VisitCompound(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBoundExpr(PgBoundExpr node, TContext ctx)
			=> BeforeChildrenCompound(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBoundExpr(PgBoundExpr node, TContext ctx)
			=> AfterChildrenCompound(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBoundExpr(PgBoundExpr node, TContext ctx)
			=> EnterNodeCompound(node, ctx);

		/// <summary>
		/// Exit hook for the bound expression, again forwarding with no cast to the compound
		/// family.
		/// </summary>
		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBoundExpr(PgBoundExpr node, TContext ctx)
			=> ExitNodeCompound(node, ctx);

        /// <summary>
        /// The outer from-to bound spec goes to the shared PartitionBoundySpec hooks, while its
        /// body below is handled as a plain compound. An override of the partition-bound hooks
        /// therefore does not reach the body node.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitBoundSpecFromTo(PgBoundSpecFromTo node, TContext ctx)
            => VisitPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBoundSpecFromTo(PgBoundSpecFromTo node, TContext ctx)
            => BeforeChildrenPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBoundSpecFromTo(PgBoundSpecFromTo node, TContext ctx)
            => AfterChildrenPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBoundSpecFromTo(PgBoundSpecFromTo node, TContext ctx)
            => EnterNodePartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBoundSpecFromTo(PgBoundSpecFromTo node, TContext ctx)
            => ExitNodePartitionBoundySpec(node, ctx);

		/// <summary>
		/// The from-to body skips the partition-bound hooks and goes straight to the compound
		/// hooks, so it gets generic compound handling.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitBoundSpecFromToBody(PgBoundSpecFromToBody node, TContext ctx)
			=> VisitCompound(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBoundSpecFromToBody(PgBoundSpecFromToBody node, TContext ctx)
			=> BeforeChildrenCompound(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBoundSpecFromToBody(PgBoundSpecFromToBody node, TContext ctx)
			=> AfterChildrenCompound(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBoundSpecFromToBody(PgBoundSpecFromToBody node, TContext ctx)
			=> EnterNodeCompound(node, ctx);

		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBoundSpecFromToBody(PgBoundSpecFromToBody node, TContext ctx)
			=> ExitNodeCompound(node, ctx);

        /// <summary>
        /// The IN bound spec shares the PartitionBoundySpec hooks with the from-to and WITH bound
        /// specs.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitBoundSpecIn(PgBoundSpecIn node, TContext ctx)
            => VisitPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBoundSpecIn(PgBoundSpecIn node, TContext ctx)
            => BeforeChildrenPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBoundSpecIn(PgBoundSpecIn node, TContext ctx)
            => AfterChildrenPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBoundSpecIn(PgBoundSpecIn node, TContext ctx)
            => EnterNodePartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBoundSpecIn(PgBoundSpecIn node, TContext ctx)
            => ExitNodePartitionBoundySpec(node, ctx);

        /// <summary>
        /// Last of the three bound spec kinds; all three reach the same PartitionBoundySpec hooks
        /// for each phase.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitBoundSpecWith(PgBoundSpecWith node, TContext ctx)
            => VisitPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBoundSpecWith(PgBoundSpecWith node, TContext ctx)
            => BeforeChildrenPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBoundSpecWith(PgBoundSpecWith node, TContext ctx)
            => AfterChildrenPartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBoundSpecWith(PgBoundSpecWith node, TContext ctx)
            => EnterNodePartitionBoundySpec(node, ctx);

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBoundSpecWith(PgBoundSpecWith node, TContext ctx)
            => ExitNodePartitionBoundySpec(node, ctx);

		/// <summary>
		/// The default node shares the ForValuesOrDefault hooks with the for-values node below.
		/// Both kinds therefore behave the same unless one of these hooks is overridden.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitDefault(PgDefault node, TContext ctx)
			=> VisitForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefault(PgDefault node, TContext ctx)
			=> BeforeChildrenForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefault(PgDefault node, TContext ctx)
			=> AfterChildrenForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefault(PgDefault node, TContext ctx)
			=> EnterNodeForValuesOrDefault(node, ctx);

		/// <summary>
		/// Exit hook for the default node, landing on the same ExitNodeForValuesOrDefault as the
		/// for-values exit hook.
		/// </summary>
		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefault(PgDefault node, TContext ctx)
			=> ExitNodeForValuesOrDefault(node, ctx);

		/// <summary>
		/// Exclude elements get generic compound handling in every phase, with no cast, like the
		/// bound expression hooks.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitExcludeElement(PgExcludeElement node, TContext ctx)
			=> VisitCompound(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExcludeElement(PgExcludeElement node, TContext ctx)
			=> BeforeChildrenCompound(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExcludeElement(PgExcludeElement node, TContext ctx)
			=> AfterChildrenCompound(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExcludeElement(PgExcludeElement node, TContext ctx)
			=> EnterNodeCompound(node, ctx);

		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExcludeElement(PgExcludeElement node, TContext ctx)
			=> ExitNodeCompound(node, ctx);

		/// <summary>
		/// For-values nodes route to the same ForValuesOrDefault hooks as the default node above.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitForValues(PgForValues node, TContext ctx)
			=> VisitForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForValues(PgForValues node, TContext ctx)
			=> BeforeChildrenForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForValues(PgForValues node, TContext ctx)
			=> AfterChildrenForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForValues(PgForValues node, TContext ctx)
			=> EnterNodeForValuesOrDefault(node, ctx);

		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForValues(PgForValues node, TContext ctx)
			=> ExitNodeForValuesOrDefault(node, ctx);

		/// <summary>
		/// Like options are handled as table-like clause options in all five phases, so behaviour
		/// defined for TableLikeClauseOption covers them too.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitLikeOption(PgLikeOption node, TContext ctx)
			=> VisitTableLikeClauseOption(node, ctx);

		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLikeOption(PgLikeOption node, TContext ctx)
			=> BeforeChildrenTableLikeClauseOption(node, ctx);

		[DelegateRequest(VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLikeOption(PgLikeOption node, TContext ctx)
			=> AfterChildrenTableLikeClauseOption(node, ctx);

		[DelegateRequest(VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLikeOption(PgLikeOption node, TContext ctx)
			=> EnterNodeTableLikeClauseOption(node, ctx);

		/// <summary>
		/// Exit hook for like options, forwarding to the table-like clause option exit hook.
		/// </summary>
		[DelegateRequest(VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLikeOption(PgLikeOption node, TContext ctx)
			=> ExitNodeTableLikeClauseOption(node, ctx);

		/// <summary>
		/// The nulls clause is treated as a plain compound and passed without a cast, so binding
		/// depends on the static type PgNullsClause.
		/// </summary>
		[DelegateRequest(VisitorRequest.Visit)]
		protected virtual void VisitNullsClause(PgNullsClause node, TContext ctx)
			=> VisitCompound(node, ctx);

		/// <summary>
		/// Before-children hook for the nulls clause. Like every hook in this set, it only
		/// delegates, so overriding it is the way to give this node its own behaviour in this
		/// phase.
		/// </summary>
		[DelegateRequest(VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNullsClause(PgNullsClause node, TContext ctx)
			=> BeforeChildrenCompound(node, ctx);

	}
}
